namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SD2Factor: set the fields, then Insert.</summary>
    public static class SD2Factor
    {
        public static long SD2Factor_factorPK, SD2Factor_fpCode, SD2Factor_sdPK;

        public static void Reset()
        {
            Record.Reset(typeof(SD2Factor), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SD2Factor), null, conString);
        }
    }
}
