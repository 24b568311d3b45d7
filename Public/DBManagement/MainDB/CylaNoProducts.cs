/*
 * Keeps one CylaNoProducts row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoProducts: set the fields, then Insert.</summary>
    public static class CylaNoProducts
    {
        /// <summary>
        /// Four long columns; any never assigned read 0.
        /// </summary>
        public static long CylaNoProducts_fabricPriceEuroPK, CylaNoProducts_formTypePK, CylaNoProducts_fpCode,
            CylaNoProducts_productPK;
        /// <summary>
        /// Seven double columns, length and width among them, keep fractions such as 2.5.
        /// </summary>
        public static double CylaNoProducts_fabrication_m2, CylaNoProducts_iron1, CylaNoProducts_length, CylaNoProducts_price2,
            CylaNoProducts_priceAccessories, CylaNoProducts_surfaceFactor, CylaNoProducts_width;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoProducts), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoProducts), null, conString);
        }
    }
}
