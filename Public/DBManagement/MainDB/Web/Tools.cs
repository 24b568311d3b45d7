namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table Tools of the web shop database: set the fields, then Insert.</summary>
    public static class Tools
    {
        public static long Tools_toolPK, Tools_toolRadif;
        public static string Tools_place, Tools_toolName, Tools_toolTitle, Tools_toolType;

        public static void Reset()
        {
            Record.Reset(typeof(Tools), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Tools), null, conString);
        }
    }
}
