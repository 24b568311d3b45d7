namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table NS: set the fields, then Insert.</summary>
    public static class NS
    {
        public static long NS_depoPK, NS_fpCode, NS_productPK;
        public static double NS_quantity;

        public static void Reset()
        {
            Record.Reset(typeof(NS), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(NS), null, conString);
        }
    }
}
