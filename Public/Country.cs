namespace Public
{
    /// <summary>The list of countries (table country) that contacts pick from.</summary>
    public class Country : ListEditor
    {
        public Country() : base("کشور", "country", null, null, false, false)
        {
        }
    }
}
