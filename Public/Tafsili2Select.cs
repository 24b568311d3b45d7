namespace Public
{
    /// <summary>Detail account picker, level 2: the tafsili2 accounts linked to tafsili1PK.</summary>
    public class Tafsili2Select : AccountSelect
    {
        public Tafsili2Select(string source, long tafsili1PK)
            : this(source, tafsili1PK, string.Empty)
        {
        }

        public Tafsili2Select(string source, long tafsili1PK, string access)
            : base(source, "tafsili2", access, "انتخاب تفصیلی 2")
        {
            FillChildren("tafsili1", tafsili1PK);
        }
    }
}
