/*
 * Opens the shared list editor on the CarMotori table, titled for the engine.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Engine checklist (CarMotori).</summary>
    public class CarMotori : CarDossierEditor
    {
        public CarMotori()
            : base("CarMotori", "موتور")
        {
        }
    }
}
