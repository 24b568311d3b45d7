namespace Reports.SoodoZian
{
    /// <summary>A product's profit per half-year.</summary>
    public class SZNimsalKala : PeriodReport
    {
        public SZNimsalKala(long productPK) : base("سود و زیان شش ماهه", productPK, "foroosh", 6, true) { }
    }
}
