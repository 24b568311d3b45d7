/*
 * Holds one Products row in static fields shared process-wide; Insert writes all of them to table
 * [Products] in the database that conString names.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Products: set the fields, then Insert.</summary>
    public static class Products
    {
        /// <summary>
        /// Column names keep the spelling after the first underscore, so Products_FPCode goes to
        /// [FPCode] and Products_defualtDepo to [defualtDepo].
        /// </summary>
        public static long Products_af, Products_arzPK, Products_brand2PK, Products_brandPK, Products_canSaveZeroPrice,
            Products_code, Products_defualtDepo, Products_depo, Products_FPCode, Products_group, Products_isGuarantee,
            Products_lastForooshTime, Products_maliatCode, Products_mfProductTypeCode, Products_scale, Products_type,
            Products_vahedPK;
        public static double Products_afAvarez, Products_afMaliat, Products_avaleDoreQuantity, Products_avaleDoreUniqPrice,
            Products_buyPrice, Products_forooshPercentLastKharid, Products_lastKharidProductSood,
            Products_lastKharidProductSoodArzi, Products_minForooshPrice, Products_minForooshPriceArz, Products_ns,
            Products_sahmPeymankar, Products_sahmSherkat, Products_salePrice;
        public static string Products_barCode, Products_description, Products_name, Products_publicCode, Products_serialNo;

        public static void Reset()
        {
            Record.Reset(typeof(Products), null);
        }

        /// <summary>
        /// The table name comes from Type.Name alone, so this class and DalriRia.Products both
        /// insert into [Products], and only conString tells them apart.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Products), null, conString);
        }
    }
}
