/*
 * Buffers one NorvofenBazoo row in static fields and inserts them all at once through Record; call
 * Reset first, or unset prices carry over from the last row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table NorvofenBazoo: set the fields, then Insert.</summary>
    public static class NorvofenBazoo
    {
        public static long NorvofenBazoo_boxProductPK, NorvofenBazoo_fpCode, NorvofenBazoo_hamlProductPK,
            NorvofenBazoo_motorProductPK, NorvofenBazoo_productPK;
        /// <summary>
        /// Nothing here computes a total from its parts; each price goes in exactly as the caller
        /// set it, or 0.0 after Reset.
        /// </summary>
        public static double NorvofenBazoo_boxPrice, NorvofenBazoo_hamlPrice, NorvofenBazoo_motorPrice, NorvofenBazoo_parchePrice,
            NorvofenBazoo_parcheScalePrice, NorvofenBazoo_parcheTotalPrice, NorvofenBazoo_sazahScalePrice,
            NorvofenBazoo_sazehPrice, NorvofenBazoo_sazehTotalPrice, NorvofenBazoo_totalPrice;

        public static void Reset()
        {
            Record.Reset(typeof(NorvofenBazoo), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(NorvofenBazoo), null, conString);
        }
    }
}
