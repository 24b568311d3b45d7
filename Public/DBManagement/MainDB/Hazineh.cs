/*
 * Holds one Hazineh row in static fields shared process-wide: call Reset, fill the fields, then
 * Insert, which sends each field as a parameter to table [Hazineh].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Hazineh: set the fields, then Insert.</summary>
    public static class Hazineh
    {
        public static long Hazineh_bardashtPK, Hazineh_bedKol, Hazineh_bedMoeen, Hazineh_bedTafsili1, Hazineh_bedTafsili2,
            Hazineh_bedTafsili3, Hazineh_bedTafsili4, Hazineh_besKol, Hazineh_besMoeen, Hazineh_besTafsili1, Hazineh_besTafsili2,
            Hazineh_besTafsili3, Hazineh_besTafsili4, Hazineh_code, Hazineh_fishCode, Hazineh_fpCode, Hazineh_hazinehPK,
            Hazineh_pardakhtPK;
        public static double Hazineh_price;
        /// <summary>
        /// String fields start null until the first Reset, which sets them to empty strings; after
        /// that, an unset one is inserted as an empty string.
        /// </summary>
        public static string Hazineh_bardashtName, Hazineh_date, Hazineh_description, Hazineh_hazinehName, Hazineh_shenavar,
            Hazineh_time;

        public static void Reset()
        {
            Record.Reset(typeof(Hazineh), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Hazineh), null, conString);
        }
    }
}
