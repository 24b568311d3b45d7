/*
 * Holds one Daramad row in process-wide static fields: call Reset, set the fields needed, then
 * Insert, which writes every field as a column through Record.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Daramad: set the fields, then Insert.</summary>
    public static class Daramad
    {
        public static long Daramad_bedKol, Daramad_bedMoeen, Daramad_bedTafsili1, Daramad_bedTafsili2, Daramad_bedTafsili3,
            Daramad_bedTafsili4, Daramad_besKol, Daramad_besMoeen, Daramad_besTafsili1, Daramad_besTafsili2, Daramad_besTafsili3,
            Daramad_besTafsili4, Daramad_code, Daramad_daramadPK, Daramad_daryaftPK, Daramad_fishCode, Daramad_fpCode,
            Daramad_varizPK;
        public static double Daramad_price;
        public static string Daramad_daramadName, Daramad_date, Daramad_description, Daramad_shenavar, Daramad_time,
            Daramad_varizName;

        public static void Reset()
        {
            // String fields become empty and the long and double fields zero.
            Record.Reset(typeof(Daramad), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Daramad), null, conString);
        }
    }
}
