/*
 * Keeps one CylaNoWidth row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoWidth: set the fields, then Insert.</summary>
    public static class CylaNoWidth
    {
        public static long CylaNoWidth_fpCode, CylaNoWidth_order, CylaNoWidth_productPK;
        /// <summary>
        /// widthNum is a double while width is a string; neither is derived from the other here.
        /// </summary>
        public static double CylaNoWidth_widthNum;
        public static string CylaNoWidth_width;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoWidth), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoWidth), null, conString);
        }
    }
}
