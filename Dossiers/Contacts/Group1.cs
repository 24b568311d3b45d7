namespace Dossiers.Contacts
{
    /// <summary>The first-level groups of contacts.</summary>
    public class Group1 : Dossiers.NameList
    {
        public Group1()
            : base("contactsGroups1", "Group 1", true, null)
        {
        }
    }
}
