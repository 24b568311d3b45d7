/*
 * Keeps one Cheque row in static fields and hands this class's type, with null as the instance, to
 * Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Cheque: set the fields, then Insert.</summary>
    public static class Cheque
    {
        public static long Cheque_bank, Cheque_dahandeh, Cheque_fpCode, Cheque_girandeh, Cheque_sourcePK;
        public static double Cheque_price;
        /// <summary>
        /// number and sarresidDate are strings, so a number such as 0042 keeps its leading zeros.
        /// </summary>
        public static string Cheque_description, Cheque_hesab, Cheque_number, Cheque_poshtNo, Cheque_sarresidDate, Cheque_shobe,
            Cheque_source, Cheque_state;

        public static void Reset()
        {
            Record.Reset(typeof(Cheque), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Cheque), null, conString);
        }
    }
}
