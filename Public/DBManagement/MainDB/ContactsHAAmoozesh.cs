/*
 * Keeps one ContactsHAAmoozesh row in static fields and passes this class's type with a null
 * instance to Record for Reset and Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHAAmoozesh: set the fields, then Insert.</summary>
    public static class ContactsHAAmoozesh
    {
        public static long ContactsHAAmoozesh_contactPK, ContactsHAAmoozesh_fpCode, ContactsHAAmoozesh_HAAmoozeshCode;
        /// <summary>
        /// Dates and HAAmoozeshNomreh are strings, passed on as the caller typed them.
        /// </summary>
        public static string ContactsHAAmoozesh_HAAmoozeshEndDate, ContactsHAAmoozesh_HAAmoozeshInstitueName,
            ContactsHAAmoozesh_HAAmoozeshName, ContactsHAAmoozesh_HAAmoozeshNomreh, ContactsHAAmoozesh_HAAmoozeshStartDate;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHAAmoozesh), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHAAmoozesh), null, conString);
        }
    }
}
