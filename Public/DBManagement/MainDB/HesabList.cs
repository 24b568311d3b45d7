/*
 * Each instance holds its own HesabList row, and Record reads only its public instance fields.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table HesabList: set the fields, then Insert.</summary>
    public class HesabList
    {
        public long fpCode, kolPK, moeenPK, sanadPK, tafsili1PK, tafsili2PK, tafsili3PK, tafsili4PK;
        public double price;
        public string source;

        public void Reset()
        {
            Record.Reset(typeof(HesabList), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(HesabList), this, conString);
        }
    }
}
