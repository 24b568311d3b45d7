/*
 * Keeps one CylaNoFactorHeader row in static fields, grouped as longs, doubles and strings, and
 * passes this class's type with a null instance to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoFactorHeader: set the fields, then Insert.</summary>
    public static class CylaNoFactorHeader
    {
        /// <summary>
        /// The three picture code fields are longs, so a picture never assigned reads 0.
        /// </summary>
        public static long CylaNoFactorHeader_fpCode, CylaNoFactorHeader_headerPK, CylaNoFactorHeader_picture1Code,
            CylaNoFactorHeader_picture2Code, CylaNoFactorHeader_picture3Code;
        /// <summary>
        /// Twelve double columns, hnZaribSood among them, keep fractional values such as 1.15.
        /// </summary>
        public static double CylaNoFactorHeader_hamlNasb, CylaNoFactorHeader_hnBar, CylaNoFactorHeader_hnDay,
            CylaNoFactorHeader_hnFood, CylaNoFactorHeader_hnJarsaqil, CylaNoFactorHeader_hnOther, CylaNoFactorHeader_hnPerson,
            CylaNoFactorHeader_hnSalary, CylaNoFactorHeader_hnTransport, CylaNoFactorHeader_hnZaribSood,
            CylaNoFactorHeader_noorPardazi, CylaNoFactorHeader_noorPardaziB;
        /// <summary>
        /// Fifteen string columns, pishFactorCode and pCode included, so those codes are text
        /// rather than numbers.
        /// </summary>
        public static string CylaNoFactorHeader_factorType, CylaNoFactorHeader_information, CylaNoFactorHeader_khadamatDescription,
            CylaNoFactorHeader_mPerson, CylaNoFactorHeader_parcheType, CylaNoFactorHeader_pardakht, CylaNoFactorHeader_pCode,
            CylaNoFactorHeader_pishFactorCode, CylaNoFactorHeader_poosheshSazeh, CylaNoFactorHeader_subject,
            CylaNoFactorHeader_taahod, CylaNoFactorHeader_taeed, CylaNoFactorHeader_tahiyeh, CylaNoFactorHeader_tahvil,
            CylaNoFactorHeader_zemanat;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoFactorHeader), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoFactorHeader), null, conString);
        }
    }
}
