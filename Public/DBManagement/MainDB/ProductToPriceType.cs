/*
 * Buffers one ProductToPriceType row in static fields; Insert maps each field to the column after
 * its first underscore, so ProductToPriceType_priceTypeCode goes to [priceTypeCode].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductToPriceType: set the fields, then Insert.</summary>
    public static class ProductToPriceType
    {
        public static long ProductToPriceType_code, ProductToPriceType_fpCode, ProductToPriceType_priceTypeCode,
            ProductToPriceType_productCode;
        /// <summary>
        /// Reset sets these doubles to 0, and Insert sends them unchanged.
        /// </summary>
        public static double ProductToPriceType_price, ProductToPriceType_takhfifPercent, ProductToPriceType_takhfifPrice;

        public static void Reset()
        {
            Record.Reset(typeof(ProductToPriceType), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductToPriceType), null, conString);
        }
    }
}
