namespace Public
{
    /// <summary>The cities (table city) of each province.</summary>
    public class City : ListEditor
    {
        public City() : base("شهر", "city", "ostanPK", "select pk, name from ostan order by name", false, false)
        {
        }
    }
}
