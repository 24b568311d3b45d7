/*
 * Keeps one ContactActionHistoryTiks row in static fields and hands this class's type to
 * Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactActionHistoryTiks: set the fields, then Insert.</summary>
    public static class ContactActionHistoryTiks
    {
        /// <summary>
        /// sanadPK and sanadPK1 are separate longs; each reads 0 until assigned.
        /// </summary>
        public static long ContactActionHistoryTiks_customerPK, ContactActionHistoryTiks_fpCode, ContactActionHistoryTiks_sanadPK,
            ContactActionHistoryTiks_sanadPK1;
        /// <summary>
        /// The only string field; null until assigned.
        /// </summary>
        public static string ContactActionHistoryTiks_source;

        public static void Reset()
        {
            Record.Reset(typeof(ContactActionHistoryTiks), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactActionHistoryTiks), null, conString);
        }
    }
}
