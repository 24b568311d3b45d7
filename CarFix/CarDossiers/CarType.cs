/*
 * Opens the shared list editor on carType and also writes each description into its name column.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Car types (carType).</summary>
    public class CarType : CarDossierEditor
    {
        public CarType()
            : base("carType", "نوع خودرو", true)
        {
        }
    }
}
