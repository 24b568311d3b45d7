namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SettingWeb: set the fields, then Insert.</summary>
    public static class SettingWeb
    {
        public static long SettingWeb_contactGroup1, SettingWeb_contactGroup2, SettingWeb_depoPK, SettingWeb_fpCode;

        public static void Reset()
        {
            Record.Reset(typeof(SettingWeb), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SettingWeb), null, conString);
        }
    }
}
