/*
 * Keeps one CylaNoFactorBody row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoFactorBody: set the fields, then Insert.</summary>
    public static class CylaNoFactorBody
    {
        public static long CylaNoFactorBody_bodyPK, CylaNoFactorBody_fpCode;
        /// <summary>
        /// a and b are doubles, so values like 1.75 keep their fraction.
        /// </summary>
        public static double CylaNoFactorBody_a, CylaNoFactorBody_b;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoFactorBody), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoFactorBody), null, conString);
        }
    }
}
