namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table Rules of the web shop database: set the fields, then Insert.</summary>
    public static class Rules
    {
        public static long Rules_active;
        public static string Rules_description, Rules_name, Rules_type;

        public static void Reset()
        {
            Record.Reset(typeof(Rules), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Rules), null, conString);
        }
    }
}
