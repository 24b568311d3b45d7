namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SettingPublic1: set the fields, then Insert.</summary>
    public static class SettingPublic1
    {
        public static long SettingPublic1_createBarcodeAutoforProducts, SettingPublic1_fpCode;

        public static void Reset()
        {
            Record.Reset(typeof(SettingPublic1), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SettingPublic1), null, conString);
        }
    }
}
