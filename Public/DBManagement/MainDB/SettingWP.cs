namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SettingWP: set the fields, then Insert.</summary>
    public class SettingWP
    {
        public long fpCode;
        public string dbName, ip, password, userName;

        public void Reset()
        {
            Record.Reset(typeof(SettingWP), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(SettingWP), this, conString);
        }
    }
}
