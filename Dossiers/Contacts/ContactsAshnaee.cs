namespace Dossiers.Contacts
{
    /// <summary>The ways a contact may have heard of the business.</summary>
    public class ContactsAshnaee : Dossiers.NameList
    {
        public ContactsAshnaee()
            : base("contactsAshnaee", "Ashnaee", false, null)
        {
        }
    }
}
