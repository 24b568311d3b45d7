/*
 * Buffers one FactorHeader row in shared static fields and writes it through Record. Reset zeroes
 * and blanks the fields, the caller sets the ones it needs, and Insert sends every field as one
 * parameterized insert into table [FactorHeader]. Because the state is static, only one row can be
 * built at a time, and a skipped Reset carries the previous row's values into the next insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table FactorHeader: set the fields, then Insert.</summary>
    public static class FactorHeader
    {
        /// <summary>
        /// The FACTORHEADER_ prefix differs in case from the class name, but only the text after
        /// the first underscore is used, so FACTORHEADER_customerPK maps to column [customerPK].
        /// </summary>
        public static long FACTORHEADER_active, FACTORHEADER_afTypeAll, FACTORHEADER_carReceptionPK, FACTORHEADER_code,
            FACTORHEADER_customerPK, FACTORHEADER_dailyCode, FACTORHEADER_darkhastCode, FACTORHEADER_defDepo, FACTORHEADER_exPK,
            FACTORHEADER_fpCode, FACTORHEADER_hazinehType, FACTORHEADER_isZayeatHazineh, FACTORHEADER_motoriPardakht,
            FACTORHEADER_PanevisPK, FACTORHEADER_projectPK, FACTORHEADER_takhfifTypeAll, FACTORHEADER_userPK,
            FACTORHEADER_webSiteFactorPK, FACTORHEADER_zayeatKol, FACTORHEADER_zayeatMoeen, FACTORHEADER_zayeatTafsili1,
            FACTORHEADER_zayeatTafsili2, FACTORHEADER_zayeatTafsili3, FACTORHEADER_zayeatTafsili4;
        public static double FACTORHEADER_afPercent, FACTORHEADER_afPrice, FACTORHEADER_hamlPrice, FACTORHEADER_hazinehPrice,
            FACTORHEADER_hazinehValue, FACTORHEADER_servicePrice, FACTORHEADER_takhfifPriceAll;
        public static string FACTORHEADER_address, FACTORHEADER_ashkhasName, FACTORHEADER_baseCode, FACTORHEADER_created,
            FACTORHEADER_createdDate, FACTORHEADER_darkhastNo, FACTORHEADER_date, FACTORHEADER_description, FACTORHEADER_edited,
            FACTORHEADER_editedDate, FACTORHEADER_eqtesadiCode, FACTORHEADER_exType, FACTORHEADER_factorType,
            FACTORHEADER_hazinehDescription, FACTORHEADER_motoriName, FACTORHEADER_motoriTel, FACTORHEADER_nationalCode,
            FACTORHEADER_PanevisText, FACTORHEADER_relatedFactor, FACTORHEADER_shenavar, FACTORHEADER_smTasviyeh,
            FACTORHEADER_takhfifat, FACTORHEADER_tasviyehDate, FACTORHEADER_TaxAction, FACTORHEADER_TaxFactorType,
            FACTORHEADER_tel, FACTORHEADER_time, FACTORHEADER_type;

        public static void Reset()
        {
            Record.Reset(typeof(FactorHeader), null);
        }

        /// <summary>
        /// Returns whatever MainAction.Execute gives for the generated insert; fields left unset
        /// since Reset still go in as 0 or an empty string.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(FactorHeader), null, conString);
        }
    }
}
