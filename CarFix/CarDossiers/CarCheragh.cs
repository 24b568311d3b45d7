/*
 * Opens the shared list editor on the Carcheragh table, titled for lights.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Lights checklist (Carcheragh).</summary>
    public class CarCheragh : CarDossierEditor
    {
        public CarCheragh()
            : base("Carcheragh", "چراغ ها")
        {
        }
    }
}
