/*
 * Stores one ProductsAvvaleDore row in shared static fields. Reset zeroes all nine, the caller
 * sets them, and Insert writes every one as a parameter of one insert into [ProductsAvvaleDore].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductsAvvaleDore: set the fields, then Insert.</summary>
    public static class ProductsAvvaleDore
    {
        public static long ProductsAvvaleDore_arzPK, ProductsAvvaleDore_depoPK, ProductsAvvaleDore_fpCode,
            ProductsAvvaleDore_productPK;
        /// <summary>
        /// No price is derived from another here; each is inserted as set.
        /// </summary>
        public static double ProductsAvvaleDore_arzPrice, ProductsAvvaleDore_price, ProductsAvvaleDore_quantity,
            ProductsAvvaleDore_uniqPrice, ProductsAvvaleDore_uniqPriceArzi;

        public static void Reset()
        {
            Record.Reset(typeof(ProductsAvvaleDore), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductsAvvaleDore), null, conString);
        }
    }
}
