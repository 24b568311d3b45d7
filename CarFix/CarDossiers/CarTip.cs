/*
 * Opens the shared list editor on the carTip table of trims.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Car trims (carTip).</summary>
    public class CarTip : CarDossierEditor
    {
        public CarTip()
            : base("carTip", "تیپ خودرو")
        {
        }
    }
}
