/*
 * Opens the shared list editor on the carClass table of classes.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Car classes (carClass).</summary>
    public class CarClass : CarDossierEditor
    {
        public CarClass()
            : base("carClass", "کلاس خودرو")
        {
        }
    }
}
