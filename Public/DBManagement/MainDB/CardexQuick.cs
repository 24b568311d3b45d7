/*
 * Keeps one CardexQuick row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CardexQuick: set the fields, then Insert.</summary>
    public static class CardexQuick
    {
        public static long CardexQuick_depoPK, CardexQuick_fpCode, CardexQuick_productPK;
        /// <summary>
        /// A double, so fractional quantities such as 0.25 are kept.
        /// </summary>
        public static double CardexQuick_remainQuantity;

        public static void Reset()
        {
            Record.Reset(typeof(CardexQuick), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CardexQuick), null, conString);
        }
    }
}
