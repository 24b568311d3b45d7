/*
 * Prepares one Pardakht row in static fields; Insert writes all eighteen fields to table
 * [Pardakht], so call Reset first to clear the previous row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Pardakht: set the fields, then Insert.</summary>
    public static class Pardakht
    {
        public static long Pardakht_bankBank, Pardakht_code, Pardakht_customerPK, Pardakht_fpCode, Pardakht_relatedFactorPK,
            Pardakht_sandoqPK, Pardakht_userPKCreate;
        /// <summary>
        /// Reset sets these doubles to 0.0, and they go in unchanged; asnad1 and asnad2 become the
        /// separate columns [asnad1] and [asnad2].
        /// </summary>
        public static double Pardakht_asnad1, Pardakht_asnad2, Pardakht_bankPrice, Pardakht_naqd, Pardakht_takhfifPrice;
        public static string Pardakht_createDate, Pardakht_date, Pardakht_naqdDescription, Pardakht_relatedFactorSource,
            Pardakht_shenavar, Pardakht_time;

        public static void Reset()
        {
            Record.Reset(typeof(Pardakht), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Pardakht), null, conString);
        }
    }
}
