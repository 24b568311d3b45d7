namespace Public
{
    /// <summary>Detail account picker, level 3: the tafsili3 accounts linked to tafsili2PK.</summary>
    public class Tafsili3Select : AccountSelect
    {
        public Tafsili3Select(string source, long tafsili2PK)
            : this(source, tafsili2PK, string.Empty)
        {
        }

        public Tafsili3Select(string source, long tafsili2PK, string access)
            : base(source, "tafsili3", access, "انتخاب تفصیلی 3")
        {
            FillChildren("tafsili2", tafsili2PK);
        }
    }
}
