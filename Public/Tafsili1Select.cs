namespace Public
{
    /// <summary>Detail account picker, level 1: the tafsili1 accounts linked to moeenPK.</summary>
    public class Tafsili1Select : AccountSelect
    {
        public Tafsili1Select(string source, long moeenPK)
            : this(source, moeenPK, string.Empty)
        {
        }

        public Tafsili1Select(string source, long moeenPK, string access)
            : base(source, "tafsili1", access, "انتخاب تفصیلی 1")
        {
            FillChildren("moeen", moeenPK);
        }
    }
}
