namespace Dossiers.Contacts
{
    /// <summary>The second-level groups of contacts, each under a first-level group (group1PK).</summary>
    public class Group2 : Dossiers.NameList
    {
        public Group2()
            : base("contactsGroups2", "Group 2", true, null, "name", "group1PK")
        {
        }
    }
}
