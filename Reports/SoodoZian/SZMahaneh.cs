namespace Reports.SoodoZian
{
    /// <summary>A product's profit per month.</summary>
    public class SZMahaneh : PeriodReport
    {
        public SZMahaneh(long productPK) : base("سود و زیان ماهانه", productPK, "foroosh", 1, true) { }
    }
}
