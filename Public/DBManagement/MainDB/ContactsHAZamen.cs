/*
 * Keeps one ContactsHAZamen row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHAZamen: set the fields, then Insert.</summary>
    public static class ContactsHAZamen
    {
        public static long ContactsHAZamen_ContactPK, ContactsHAZamen_fpCode, ContactsHAZamen_HAZamenCode;
        /// <summary>
        /// HAZamenNationalCode and HAZamenTel are strings, so leading zeros such as in 021 are
        /// kept.
        /// </summary>
        public static string ContactsHAZamen_HAZamenAddress, ContactsHAZamen_HAZamenDescription, ContactsHAZamen_HAZamenMadrak,
            ContactsHAZamen_HAZamenName, ContactsHAZamen_HAZamenNationalCode, ContactsHAZamen_HAZamenTel;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHAZamen), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHAZamen), null, conString);
        }
    }
}
