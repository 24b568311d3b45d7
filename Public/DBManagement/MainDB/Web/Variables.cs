namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table Variables of the web shop database: set the fields, then Insert.</summary>
    public static class Variables
    {
        public static string Variables_key, Variables_major, Variables_minor, Variables_val, Variables_val1;

        public static void Reset()
        {
            Record.Reset(typeof(Variables), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Variables), null, conString);
        }
    }
}
