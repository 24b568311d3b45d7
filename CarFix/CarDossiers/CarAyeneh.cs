/*
 * Opens the shared list editor on the CarAyeneh table, titled for mirrors.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Mirrors checklist (CarAyeneh).</summary>
    public class CarAyeneh : CarDossierEditor
    {
        public CarAyeneh()
            : base("CarAyeneh", "آینه ها")
        {
        }
    }
}
