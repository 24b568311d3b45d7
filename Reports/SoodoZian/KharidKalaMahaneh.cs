namespace Reports.SoodoZian
{
    /// <summary>A product's purchases per month.</summary>
    public class KharidKalaMahaneh : PeriodReport
    {
        public KharidKalaMahaneh(long productPK) : base("خرید ماهانه", productPK, "kharid", 1, false) { }
    }
}
