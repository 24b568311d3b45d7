namespace CarFix.CarDossiers
{
    /// <summary>The quality-check list of the services (CarKhadamatQC).</summary>
    public class KhadamatQC : CarDossierEditor
    {
        public KhadamatQC()
            : base("CarKhadamatQC", "چک لیست کنترل کیفیت خدمات")
        {
        }
    }
}
