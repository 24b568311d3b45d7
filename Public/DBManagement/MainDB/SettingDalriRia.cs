namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table settingDalriRia (the shop's login, trade and database of a fiscal period): set the fields, then Insert.</summary>
    public class SettingDalriRia
    {
        public long fpCode;
        public string dbName, ip, password, userName;

        public void Reset()
        {
            Record.Reset(typeof(SettingDalriRia), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(SettingDalriRia), this, conString);
        }
    }
}
