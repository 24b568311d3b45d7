/*
 * Keeps one ContactsHOProjects row in static fields and hands this class's type to Record.Reset
 * and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHOProjects: set the fields, then Insert.</summary>
    public static class ContactsHOProjects
    {
        public static long ContactsHOProjects_ContactPK, ContactsHOProjects_fpCode, ContactsHOProjects_HOProjectCode;
        /// <summary>
        /// Start and end dates are strings, so nothing here checks their order; the caller decides
        /// their format.
        /// </summary>
        public static string ContactsHOProjects_HOProjectDescription, ContactsHOProjects_HOProjectEndDate,
            ContactsHOProjects_HOProjectKarfarmaName, ContactsHOProjects_HOProjectName, ContactsHOProjects_HOProjectStartDate,
            ContactsHOProjects_HOProjectType;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHOProjects), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHOProjects), null, conString);
        }
    }
}
