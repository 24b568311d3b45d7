/*
 * Keeps one CarQC row in static fields, the largest group being longs, and passes this class's
 * type with a null instance to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CarQC: set the fields, then Insert.</summary>
    public static class CarQC
    {
        /// <summary>
        /// Static longs never assigned read as 0 when Insert runs.
        /// </summary>
        public static long CarQC_callCustomerCallerUser, CarQC_callCustomerEmail, CarQC_CallCustomerHomeTel,
            CarQC_callCustomerMobile, CarQC_CallCustomerRespUser, CarQC_callCustomerWorkTel, CarQC_cleanIN, CarQC_cleanOut,
            CarQC_farmanRookesh, CarQC_fixFirtsVisit, CarQC_fpCode, CarQC_Peygiri, CarQC_QCManager, CarQC_Quiz, CarQC_receptionPK,
            CarQC_seatRookesh, CarQC_setAyeneh, CarQC_setRadio, CarQC_setSeat, CarQC_setWatch, CarQC_tahvilKarkard,
            CarQC_tahvilUser;
        /// <summary>
        /// anotherPrice is the only double in this row.
        /// </summary>
        public static double CarQC_anotherPrice;
        /// <summary>
        /// Dates and times here are strings, so their format is whatever the caller assigns;
        /// strings never assigned are null, not empty.
        /// </summary>
        public static string CarQC_anotherProducts, CarQC_anotherWorks, CarQC_callCustomerDate, CarQC_callCustomerDescription,
            CarQC_CallCustomerTime, CarQC_changeTahvilDate, CarQC_changeTahvilTime, CarQC_endDate, CarQC_endTime,
            CarQC_fixFirtsVisitDescription, CarQC_peygiriDate, CarQC_peygiriPerson, CarQC_peygiriTime, CarQC_quizNo,
            CarQC_tahvilDate, CarQC_tahvilParking, CarQC_tahvilTime;

        public static void Reset()
        {
            Record.Reset(typeof(CarQC), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CarQC), null, conString);
        }
    }
}
