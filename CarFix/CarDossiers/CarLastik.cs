/*
 * Opens the shared list editor on the CarLastik table, titled for tyres.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Tyres checklist (CarLastik).</summary>
    public class CarLastik : CarDossierEditor
    {
        public CarLastik()
            : base("CarLastik", "لاستیک ها")
        {
        }
    }
}
