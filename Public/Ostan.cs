namespace Public
{
    /// <summary>The provinces (table ostan) of each country.</summary>
    public class Ostan : ListEditor
    {
        public Ostan() : base("استان", "ostan", "countryPK", "select pk, name from country order by name", false, false)
        {
        }
    }
}
