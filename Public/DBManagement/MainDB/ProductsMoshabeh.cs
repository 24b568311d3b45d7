/*
 * Keeps one ProductsMoshabeh row, holding two product keys, in static fields that Reset clears and
 * Insert writes as one row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductsMoshabeh: set the fields, then Insert.</summary>
    public static class ProductsMoshabeh
    {
        public static long ProductsMoshabeh_fpCode, ProductsMoshabeh_productMoshabehPK, ProductsMoshabeh_productPK;
        /// <summary>
        /// Reset sets this to an empty string, not null.
        /// </summary>
        public static string ProductsMoshabeh_description;

        public static void Reset()
        {
            Record.Reset(typeof(ProductsMoshabeh), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductsMoshabeh), null, conString);
        }
    }
}
