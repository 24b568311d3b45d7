/*
 * Opens the shared list editor on the CarBadaneh table, titled for the body.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Body checklist (CarBadaneh).</summary>
    public class CarBadaneh : CarDossierEditor
    {
        public CarBadaneh()
            : base("CarBadaneh", "بدنه")
        {
        }
    }
}
