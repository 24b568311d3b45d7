namespace Public
{
    /// <summary>Detail account picker, level 4: the tafsili4 accounts linked to tafsili3PK.</summary>
    public class Tafsili4Select : AccountSelect
    {
        public Tafsili4Select(string source, long tafsili3PK)
            : this(source, tafsili3PK, string.Empty)
        {
        }

        public Tafsili4Select(string source, long tafsili3PK, string access)
            : base(source, "tafsili4", access, "انتخاب تفصیلی 4")
        {
            FillChildren("tafsili3", tafsili3PK);
        }
    }
}
