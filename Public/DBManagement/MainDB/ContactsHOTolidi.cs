/*
 * Keeps one ContactsHOTolidi row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHOTolidi: set the fields, then Insert.</summary>
    public static class ContactsHOTolidi
    {
        public static long ContactsHOTolidi_ContactPK, ContactsHOTolidi_fpCode, ContactsHOTolidi_HOTolidiCode;
        /// <summary>
        /// Seven string columns, two of them addresses, each passed on as the caller set it and
        /// null until assigned.
        /// </summary>
        public static string ContactsHOTolidi_HOTolidiEmail, ContactsHOTolidi_HOTolidiFax, ContactsHOTolidi_HOTolidiKargahAddress,
            ContactsHOTolidi_HOTolidiManagerName, ContactsHOTolidi_HOTolidiName, ContactsHOTolidi_HOTolidiOfficeAddress,
            ContactsHOTolidi_HOTolidiTel;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHOTolidi), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHOTolidi), null, conString);
        }
    }
}
