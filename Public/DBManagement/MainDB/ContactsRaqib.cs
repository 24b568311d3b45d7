namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsRaqib: set the fields, then Insert.</summary>
    public class ContactsRaqib
    {
        public long ContactsRaqib_contactPK, ContactsRaqib_FpCode, ContactsRaqib_raqibPK;

        public void Reset()
        {
            Record.Reset(typeof(ContactsRaqib), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsRaqib), this, conString);
        }
    }
}
