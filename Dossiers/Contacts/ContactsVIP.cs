namespace Dossiers.Contacts
{
    /// <summary>The VIP levels a contact may be given.</summary>
    public class ContactsVIP : Dossiers.NameList
    {
        public ContactsVIP()
            : base("contactsVIP", "VIP", true, null)
        {
        }
    }
}
