/*
 * Keeps one ContactsHAPajhoohesh row in static fields and hands this class's type to Record.Reset
 * and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHAPajhoohesh: set the fields, then Insert.</summary>
    public static class ContactsHAPajhoohesh
    {
        public static long ContactsHAPajhoohesh_contactPK, ContactsHAPajhoohesh_fpCode, ContactsHAPajhoohesh_HAPajhooheshCode;
        /// <summary>
        /// All four descriptive columns, the date included, are strings; any never assigned stay
        /// null.
        /// </summary>
        public static string ContactsHAPajhoohesh_HAPajhooheshDate, ContactsHAPajhoohesh_HAPajhooheshDescription,
            ContactsHAPajhoohesh_HAPajhooheshName, ContactsHAPajhoohesh_HAPajhooheshType;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHAPajhoohesh), null);
        }

        /// <summary>
        /// Returns Record.Insert's result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHAPajhoohesh), null, conString);
        }
    }
}
