/*
 * Collects one HesabActionHistory row in static fields; Reset blanks them and Insert sends all ten
 * as parameters of a single insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table HesabActionHistory: set the fields, then Insert.</summary>
    public static class HesabActionHistory
    {
        public static long HesabActionHistory_fpCode, HesabActionHistory_kol, HesabActionHistory_moeen, HesabActionHistory_sanadPK,
            HesabActionHistory_sourcePK, HesabActionHistory_sourceType, HesabActionHistory_tafsili1, HesabActionHistory_userPK;
        public static string HesabActionHistory_item, HesabActionHistory_source;

        public static void Reset()
        {
            Record.Reset(typeof(HesabActionHistory), null);
        }

        /// <summary>
        /// Column names come from the text after the first underscore, so
        /// HesabActionHistory_sanadPK goes to [sanadPK].
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(HesabActionHistory), null, conString);
        }
    }
}
