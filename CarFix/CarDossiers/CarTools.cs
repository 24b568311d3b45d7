namespace CarFix.CarDossiers
{
    /// <summary>Tools left with the car (CarTools), ticked in the reception.</summary>
    public class CarTools : CarDossierEditor
    {
        public CarTools()
            : base("CarTools", "لوازم همراه خودرو")
        {
        }
    }
}
