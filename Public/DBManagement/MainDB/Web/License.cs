namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table License of the web shop database: set the fields, then Insert.</summary>
    public static class License
    {
        public static string License_description;

        public static void Reset()
        {
            Record.Reset(typeof(License), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(License), null, conString);
        }
    }
}
