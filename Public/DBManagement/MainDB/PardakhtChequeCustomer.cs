/*
 * Holds the three keys of one PardakhtChequeCustomer row in static fields; Reset sets them to 0,
 * and Insert writes all three, mapped to [chequePK], [fpCode] and [pardakhtPK].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table PardakhtChequeCustomer: set the fields, then Insert.</summary>
    public static class PardakhtChequeCustomer
    {
        public static long PardakhtChequeCustomer_chequePK, PardakhtChequeCustomer_fpCode, PardakhtChequeCustomer_pardakhtPK;

        public static void Reset()
        {
            Record.Reset(typeof(PardakhtChequeCustomer), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(PardakhtChequeCustomer), null, conString);
        }
    }
}
