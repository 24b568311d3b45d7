/*
 * Keeps one CylaNoFactorExtraItems row in static fields and hands this class's type to
 * Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoFactorExtraItems: set the fields, then Insert.</summary>
    public static class CylaNoFactorExtraItems
    {
        public static long CylaNoFactorExtraItems_factorPK, CylaNoFactorExtraItems_fpCode;
        /// <summary>
        /// price is a double and name a string; never assigned, they read 0.0 and null.
        /// </summary>
        public static double CylaNoFactorExtraItems_price;
        public static string CylaNoFactorExtraItems_name;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoFactorExtraItems), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoFactorExtraItems), null, conString);
        }
    }
}
