/*
 * Buffers one SHBody row in static fields; Reset zeroes the numbers and blanks the strings, then
 * Insert writes every field as one row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SHBody: set the fields, then Insert.</summary>
    public static class SHBody
    {
        public static long SHBody_bedBes, SHBody_headerPK, SHBody_kol, SHBody_moeen, SHBody_status, SHBody_tafsili1,
            SHBody_tafsili2, SHBody_tafsili3, SHBody_tafsili4, SHBody_type;
        /// <summary>
        /// Only the part after the underscore is used, and its case is kept, so SHBody_FPCode
        /// becomes column [FPCode].
        /// </summary>
        public static int SHBody_FPCode, SHBody_radif;
        public static double SHBody_bedehkar, SHBody_bestankar;
        public static string SHBody_atf, SHBody_description, SHBody_shenavar;

        public static void Reset()
        {
            Record.Reset(typeof(SHBody), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SHBody), null, conString);
        }
    }
}
