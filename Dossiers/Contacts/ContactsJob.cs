namespace Dossiers.Contacts
{
    /// <summary>The jobs a contact may be ticked with.</summary>
    public class ContactsJob : Dossiers.NameList
    {
        public ContactsJob()
            : base("contactsJob", "Jobs", false, null)
        {
        }
    }
}
