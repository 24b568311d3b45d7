/*
 * Keeps one pending FactorBody row in public static fields, so every caller shares a single row
 * buffer. Reset clears that buffer, and Insert writes it through Record, which maps each field to
 * the column named after its first underscore. Call Reset before filling the fields, or values
 * left from an earlier row are inserted again.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table FactorBody: set the fields, then Insert.</summary>
    public static class FactorBody
    {
        public static long FactorBody_af, FactorBody_arzPK, FactorBody_canSaveZeroPrice, FactorBody_carFixUserPK, FactorBody_daghi,
            FactorBody_depo2PK, FactorBody_depoPK, FactorBody_featurePK, FactorBody_fpCode, FactorBody_headerCode,
            FactorBody_mostarPK, FactorBody_productPK, FactorBody_radif, FactorBody_tahvil, FactorBody_takhfifPrice,
            FactorBody_takhfifType, FactorBody_totalPrice1, FactorBody_totalPrice2, FactorBody_totalPrice3, FactorBody_uniqPrice,
            FactorBody_unitPK, FactorBody_userPK;
        public static double FactorBody_afPart1Percent, FactorBody_afPart2Percent, FactorBody_afPercent, FactorBody_afPrice,
            FactorBody_arzPrice, FactorBody_bigUnitquantity, FactorBody_btUniqPrice, FactorBody_carFixSherkatPercent,
            FactorBody_carFixTamirkarPercent, FactorBody_hazineh, FactorBody_kharidPrice, FactorBody_littleUnitQuantity,
            FactorBody_minForooshPrice, FactorBody_mojoodi, FactorBody_quantity, FactorBody_sood, FactorBody_takhfifat,
            FactorBody_totalPrice23, FactorBody_totalPrice25, FactorBody_uniqPrice2, FactorBody_uniqPriceArzi;
        public static string FactorBody_created, FactorBody_createdDate, FactorBody_description, FactorBody_edited,
            FactorBody_editedDate, FactorBody_mostarName, FactorBody_recordType, FactorBody_takhfifatPercent, FactorBody_visitors;

        /// <summary>
        /// Sets the long and double fields to 0 and the string fields to empty strings rather than
        /// null.
        /// </summary>
        public static void Reset()
        {
            Record.Reset(typeof(FactorBody), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(FactorBody), null, conString);
        }
    }
}
