/*
 * Prepares one DaryaftBank row in static fields; call Reset between rows, since Insert writes
 * every field, including any left over from the row before.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table DaryaftBank: set the fields, then Insert.</summary>
    public static class DaryaftBank
    {
        public static long DaryaftBank_bankPK, DaryaftBank_daryaftPK, DaryaftBank_fpCode;
        public static double DaryaftBank_price;

        public static void Reset()
        {
            Record.Reset(typeof(DaryaftBank), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(DaryaftBank), null, conString);
        }
    }
}
