/*
 * Holds one ProductToPlace row in four static long fields; Reset zeroes them all, and Insert
 * writes all four as the columns depoPK, fpCode, placePK and productPK.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductToPlace: set the fields, then Insert.</summary>
    public static class ProductToPlace
    {
        public static long ProductToPlace_depoPK, ProductToPlace_fpCode, ProductToPlace_placePK, ProductToPlace_productPK;

        public static void Reset()
        {
            Record.Reset(typeof(ProductToPlace), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductToPlace), null, conString);
        }
    }
}
