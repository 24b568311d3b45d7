/*
 * Holds one KFColsWidth row as static fields shared by all callers. Every field is a long or an
 * int, so Reset sets them all to 0, and Insert writes them as one parameterized row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table KFColsWidth: set the fields, then Insert.</summary>
    public static class KFColsWidth
    {
        public static long KFColsWidth_fpCode, KFColsWidth_userPK;
        public static int KFColsWidth_af, KFColsWidth_afPrice, KFColsWidth_arz, KFColsWidth_arzPrice, KFColsWidth_bForooshM,
            KFColsWidth_bForooshMQuantity, KFColsWidth_bigUnitQuantity, KFColsWidth_btUniqPrice, KFColsWidth_depo,
            KFColsWidth_description, KFColsWidth_feature, KFColsWidth_hazineh, KFColsWidth_littleUnitQuantity,
            KFColsWidth_mostarName, KFColsWidth_product, KFColsWidth_productCode, KFColsWidth_serial, KFColsWidth_tahvil,
            KFColsWidth_takhfifPrice, KFColsWidth_totalPrice1, KFColsWidth_totalPrice2, KFColsWidth_totalPrice25,
            KFColsWidth_totalPrice3, KFColsWidth_totalQuantity, KFColsWidth_uniqPrice, KFColsWidth_uniqPriceArzi, KFColsWidth_unit,
            KFColsWidth_visitor;

        public static void Reset()
        {
            Record.Reset(typeof(KFColsWidth), null);
        }

        /// <summary>
        /// Any field not set since Reset goes in as 0.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(KFColsWidth), null, conString);
        }
    }
}
