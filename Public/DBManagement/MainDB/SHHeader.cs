/*
 * Keeps one SHHeader row in static fields that Reset clears and Insert writes as one parameterized
 * row.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SHHeader: set the fields, then Insert.</summary>
    public static class SHHeader
    {
        public static long SHHeader_code, SHHeader_hesabdariCode, SHHeader_mabna, SHHeader_status, SHHeader_type;
        public static int SHHeader_FPCode;
        /// <summary>
        /// Date and time are plain strings; nothing here formats or checks them.
        /// </summary>
        public static string SHHeader_date, SHHeader_description, SHHeader_shenavar, SHHeader_time;

        public static void Reset()
        {
            Record.Reset(typeof(SHHeader), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SHHeader), null, conString);
        }
    }
}
