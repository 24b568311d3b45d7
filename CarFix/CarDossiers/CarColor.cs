/*
 * Opens the shared list editor on the carColor table of colours.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Car colours (carColor).</summary>
    public class CarColor : CarDossierEditor
    {
        public CarColor()
            : base("carColor", "رنگ خودرو")
        {
        }
    }
}
