namespace CarFix.CarDossiers
{
    /// <summary>Car models (carModel), each of a brand.</summary>
    public class CarModel : CarDossierEditor
    {
        public CarModel()
            : base("carModel", "مدل خودرو", false, "carBrand", "brandPK")
        {
        }
    }
}
