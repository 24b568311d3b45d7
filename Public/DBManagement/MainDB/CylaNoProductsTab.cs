/*
 * Keeps one CylaNoProductsTab row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoProductsTab: set the fields, then Insert.</summary>
    public static class CylaNoProductsTab
    {
        /// <summary>
        /// Static longs never assigned read 0.
        /// </summary>
        public static long CylaNoProductsTab_fpCode, CylaNoProductsTab_productPK;
        /// <summary>
        /// Thirteen double columns; kablQuantity is a double too, so a whole value such as 4 is
        /// held as 4.0, and sood keeps fractions.
        /// </summary>
        public static double CylaNoProductsTab_anker, CylaNoProductsTab_engineer, CylaNoProductsTab_etesalat,
            CylaNoProductsTab_haml, CylaNoProductsTab_height, CylaNoProductsTab_jooshkari, CylaNoProductsTab_kabl,
            CylaNoProductsTab_kablQuantity, CylaNoProductsTab_peres, CylaNoProductsTab_separi, CylaNoProductsTab_sood,
            CylaNoProductsTab_soorakhkari, CylaNoProductsTab_width;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoProductsTab), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoProductsTab), null, conString);
        }
    }
}
