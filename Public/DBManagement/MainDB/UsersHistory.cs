/*
 * Buffers one UsersHistory row in shared static fields; Reset clears them and Insert writes all
 * seven as one row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table UsersHistory: set the fields, then Insert.</summary>
    public static class UsersHistory
    {
        public static long UsersHistory_fpCode, UsersHistory_userPK;
        /// <summary>
        /// Date and time are strings stored as given.
        /// </summary>
        public static string UsersHistory_date, UsersHistory_description, UsersHistory_source, UsersHistory_time,
            UsersHistory_userName;

        public static void Reset()
        {
            Record.Reset(typeof(UsersHistory), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(UsersHistory), null, conString);
        }
    }
}
