/*
 * Keeps one PardakhtBank row in shared static fields that Reset zeroes and Insert writes as a
 * single parameterized row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table PardakhtBank: set the fields, then Insert.</summary>
    public static class PardakhtBank
    {
        public static long PardakhtBank_bankPK, PardakhtBank_fpCode, PardakhtBank_pardakhtPK;
        /// <summary>
        /// Both amounts are inserted as set, with no rounding here.
        /// </summary>
        public static double PardakhtBank_karmozd, PardakhtBank_price;

        public static void Reset()
        {
            Record.Reset(typeof(PardakhtBank), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(PardakhtBank), null, conString);
        }
    }
}
