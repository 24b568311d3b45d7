namespace Public.DBManagement.MainDB.DalriRia
{
    /// <summary>A row of table Products of the DalriRia database: set the fields, then Insert.</summary>
    public static class Products
    {
        public static long Products_active, Products_code, Products_fpCode, Products_owner, Products_pkHesabdari;
        public static string Products_name, Products_serial;

        public static void Reset()
        {
            Record.Reset(typeof(Products), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Products), null, conString);
        }
    }
}
