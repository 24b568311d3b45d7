/*
 * Prepares one Daryaft row in static fields shared by all callers; Insert writes all seventeen
 * fields to table [Daryaft], whether they were set or not.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Daryaft: set the fields, then Insert.</summary>
    public static class Daryaft
    {
        public static long Daryaft_bankBank, Daryaft_code, Daryaft_customerPK, Daryaft_fpCode, Daryaft_relatedFactorPK,
            Daryaft_sandoqPK, Daryaft_userPKCreate;
        public static double Daryaft_asnad, Daryaft_bankPrice, Daryaft_naqd, Daryaft_takhfifPrice;
        public static string Daryaft_createDate, Daryaft_date, Daryaft_naqdDescription, Daryaft_relatedFactorSource,
            Daryaft_shenavar, Daryaft_time;

        public static void Reset()
        {
            Record.Reset(typeof(Daryaft), null);
        }

        /// <summary>
        /// Without a Reset first, fields keep the values of the previous row, and those go into the
        /// new row too.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Daryaft), null, conString);
        }
    }
}
