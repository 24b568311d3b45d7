namespace Reports.SoodoZian
{
    /// <summary>A product's sales per month.</summary>
    public class ForooshKalaMahaneh : PeriodReport
    {
        public ForooshKalaMahaneh(long productPK) : base("فروش ماهانه", productPK, "foroosh", 1, false) { }
    }
}
