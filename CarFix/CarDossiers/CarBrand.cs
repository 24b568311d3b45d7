/*
 * Opens the shared list editor on carBrand and also writes each description into its name column.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Car brands (carBrand).</summary>
    public class CarBrand : CarDossierEditor
    {
        public CarBrand()
            : base("carBrand", "برند خودرو", true)
        {
        }
    }
}
