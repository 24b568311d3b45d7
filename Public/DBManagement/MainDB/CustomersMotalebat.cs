/*
 * Builds one CustomersMotalebat row in static fields shared by the whole process, so only one such
 * row can be prepared at a time before Insert sends it.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CustomersMotalebat: set the fields, then Insert.</summary>
    public static class CustomersMotalebat
    {
        public static long CustomersMotalebat_customerPK, CustomersMotalebat_fpCode, CustomersMotalebat_userPK;

        public static void Reset()
        {
            Record.Reset(typeof(CustomersMotalebat), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CustomersMotalebat), null, conString);
        }
    }
}
