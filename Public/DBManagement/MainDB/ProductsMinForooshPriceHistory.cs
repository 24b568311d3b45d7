/*
 * Holds one ProductsMinForooshPriceHistory row in static fields; Reset clears them and Insert
 * writes them as one row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductsMinForooshPriceHistory: set the fields, then Insert.</summary>
    public static class ProductsMinForooshPriceHistory
    {
        public static long ProductsMinForooshPriceHistory_fpCode, ProductsMinForooshPriceHistory_productPK;
        public static double ProductsMinForooshPriceHistory_price;
        /// <summary>
        /// Date and time are plain strings inserted as given; Reset makes them empty strings, not
        /// null.
        /// </summary>
        public static string ProductsMinForooshPriceHistory_date, ProductsMinForooshPriceHistory_time;

        public static void Reset()
        {
            Record.Reset(typeof(ProductsMinForooshPriceHistory), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductsMinForooshPriceHistory), null, conString);
        }
    }
}
