namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoSize: set the fields, then Insert.</summary>
    public static class CylaNoSize
    {
        public static long CylaNoSize_fpCode, CylaNoSize_lengthPK, CylaNoSize_productPK, CylaNoSize_val, CylaNoSize_widthPK;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoSize), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoSize), null, conString);
        }
    }
}
