namespace Reports.SoodoZian
{
    /// <summary>A product's profit per quarter.</summary>
    public class SZFasliKala : PeriodReport
    {
        public SZFasliKala(long productPK) : base("سود و زیان فصلی", productPK, "foroosh", 3, true) { }
    }
}
