namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table PishFactorRH: set the fields, then Insert.</summary>
    public static class PishFactorRH
    {
        public static long PishFactorRH_fpCode, PishFactorRH_pishfactorPK, PishFactorRH_rhPK;

        public static void Reset()
        {
            Record.Reset(typeof(PishFactorRH), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(PishFactorRH), null, conString);
        }
    }
}
