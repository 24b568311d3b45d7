/*
 * Opens the shared list editor on the carBimeh table of insurers.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Insurers (carBimeh).</summary>
    public class CarBimeh : CarDossierEditor
    {
        public CarBimeh()
            : base("carBimeh", "بیمه")
        {
        }
    }
}
