/*
 * Keeps one CylaNoLength row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoLength: set the fields, then Insert.</summary>
    public static class CylaNoLength
    {
        public static long CylaNoLength_fpCode, CylaNoLength_order, CylaNoLength_productPK;
        /// <summary>
        /// lengthNum is a double while length is a string; neither is derived from the other here.
        /// </summary>
        public static double CylaNoLength_lengthNum;
        public static string CylaNoLength_length;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoLength), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoLength), null, conString);
        }
    }
}
