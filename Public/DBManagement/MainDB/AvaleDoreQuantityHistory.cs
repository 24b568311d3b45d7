/*
 * Keeps one AvaleDoreQuantityHistory row in static fields; Reset and Insert pass the type with a
 * null instance, since static fields need no object.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table AvaleDoreQuantityHistory: set the fields, then Insert.</summary>
    public static class AvaleDoreQuantityHistory
    {
        /// <summary>
        /// price is a long, so assigning a double such as arzPrice to it needs an explicit cast
        /// that truncates, e.g. (long)99.7 gives 99.
        /// </summary>
        public static long AvaleDoreQuantityHistory_arzPK, AvaleDoreQuantityHistory_depoPK, AvaleDoreQuantityHistory_fpCode,
            AvaleDoreQuantityHistory_price, AvaleDoreQuantityHistory_productPK, AvaleDoreQuantityHistory_userPK;
        public static double AvaleDoreQuantityHistory_arzPrice, AvaleDoreQuantityHistory_uniqPriceArzi;
        public static string AvaleDoreQuantityHistory_date, AvaleDoreQuantityHistory_description,
            AvaleDoreQuantityHistory_quantity;

        public static void Reset()
        {
            Record.Reset(typeof(AvaleDoreQuantityHistory), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(AvaleDoreQuantityHistory), null, conString);
        }
    }
}
