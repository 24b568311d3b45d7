/*
 * Keeps one ContactsHAChild row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHAChild: set the fields, then Insert.</summary>
    public static class ContactsHAChild
    {
        /// <summary>
        /// Static longs never assigned read as 0.
        /// </summary>
        public static long ContactsHAChild_ContactPK, ContactsHAChild_fpCode, ContactsHAChild_HAChildCode;
        /// <summary>
        /// HAChildNationalCode is a string, so a code such as 0012345678 keeps its leading zeros.
        /// </summary>
        public static string ContactsHAChild_HAChildBirthDate, ContactsHAChild_HAChildBirthPlace, ContactsHAChild_HAChildGender,
            ContactsHAChild_HAChildName, ContactsHAChild_HAChildNationalCode;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHAChild), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHAChild), null, conString);
        }
    }
}
