/*
 * Holds one SHCoding row as 74 static long fields: fpCode, productPK, and twelve groups of six
 * (Kol, Moeen, Tafsili1 to Tafsili4) for the prefixes afbf, afbk, aff, afk, bForoosh, bkharid,
 * foroosh, kharid, tbForoosh, tbKharid, tForoosh and tKharid. Reset sets all 74 to 0, and Insert
 * sends each as its own column and parameter in a single insert, so any group left unset after
 * Reset is stored as zeros.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SHCoding: set the fields, then Insert.</summary>
    public static class SHCoding
    {
        /// <summary>
        /// Column names keep the prefix and its case after the first underscore, so
        /// SHCoding_bkharidMoeen goes to [bkharidMoeen] and SHCoding_bForooshMoeen to
        /// [bForooshMoeen]; renaming a field renames the column Insert targets.
        /// </summary>
        public static long SHCoding_afbfKol, SHCoding_afbfMoeen, SHCoding_afbfTafsili1, SHCoding_afbfTafsili2,
            SHCoding_afbfTafsili3, SHCoding_afbfTafsili4, SHCoding_afbkKol, SHCoding_afbkMoeen, SHCoding_afbkTafsili1,
            SHCoding_afbkTafsili2, SHCoding_afbkTafsili3, SHCoding_afbkTafsili4, SHCoding_affKol, SHCoding_affMoeen,
            SHCoding_affTafsili1, SHCoding_affTafsili2, SHCoding_affTafsili3, SHCoding_affTafsili4, SHCoding_afkKol,
            SHCoding_afkMoeen, SHCoding_afkTafsili1, SHCoding_afkTafsili2, SHCoding_afkTafsili3, SHCoding_afkTafsili4,
            SHCoding_bForooshKol, SHCoding_bForooshMoeen, SHCoding_bForooshTafsili1, SHCoding_bForooshTafsili2,
            SHCoding_bForooshTafsili3, SHCoding_bForooshTafsili4, SHCoding_bkharidKol, SHCoding_bkharidMoeen,
            SHCoding_bkharidTafsili1, SHCoding_bkharidTafsili2, SHCoding_bkharidTafsili3, SHCoding_bkharidTafsili4,
            SHCoding_forooshKol, SHCoding_forooshMoeen, SHCoding_forooshTafsili1, SHCoding_forooshTafsili2,
            SHCoding_forooshTafsili3, SHCoding_forooshTafsili4, SHCoding_fpCode, SHCoding_kharidKol, SHCoding_kharidMoeen,
            SHCoding_kharidTafsili1, SHCoding_kharidTafsili2, SHCoding_kharidTafsili3, SHCoding_kharidTafsili4, SHCoding_productPK,
            SHCoding_tbForooshKol, SHCoding_tbForooshMoeen, SHCoding_tbForooshTafsili1, SHCoding_tbForooshTafsili2,
            SHCoding_tbForooshTafsili3, SHCoding_tbForooshTafsili4, SHCoding_tbKharidKol, SHCoding_tbKharidMoeen,
            SHCoding_tbKharidTafsili1, SHCoding_tbKharidTafsili2, SHCoding_tbKharidTafsili3, SHCoding_tbKharidTafsili4,
            SHCoding_tForooshKol, SHCoding_tForooshMoeen, SHCoding_tForooshTafsili1, SHCoding_tForooshTafsili2,
            SHCoding_tForooshTafsili3, SHCoding_tForooshTafsili4, SHCoding_tKharidKol, SHCoding_tKharidMoeen,
            SHCoding_tKharidTafsili1, SHCoding_tKharidTafsili2, SHCoding_tKharidTafsili3, SHCoding_tKharidTafsili4;

        public static void Reset()
        {
            Record.Reset(typeof(SHCoding), null);
        }

        /// <summary>
        /// The statement lists 74 bracketed columns and 74 @ names in matching order, because both
        /// lists grow in the same loop.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SHCoding), null, conString);
        }
    }
}
