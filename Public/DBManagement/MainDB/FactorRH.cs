namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table FactorRH: set the fields, then Insert.</summary>
    public static class FactorRH
    {
        public static long FactorRH_factorPK, FactorRH_fpCode, FactorRH_rhPK;

        public static void Reset()
        {
            Record.Reset(typeof(FactorRH), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(FactorRH), null, conString);
        }
    }
}
