namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsToJob: set the fields, then Insert.</summary>
    public class ContactsToJob
    {
        public long ContactsToJob_contactPK, ContactsToJob_fpCode, ContactsToJob_jobPK;

        public void Reset()
        {
            Record.Reset(typeof(ContactsToJob), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsToJob), this, conString);
        }
    }
}
