/*
 * Keeps one ContactsHONamayandegi row in static fields and hands this class's type, with null as
 * the instance, to Record for Reset and Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHONamayandegi: set the fields, then Insert.</summary>
    public static class ContactsHONamayandegi
    {
        /// <summary>
        /// Static longs never assigned read as 0.
        /// </summary>
        public static long ContactsHONamayandegi_ContactPK, ContactsHONamayandegi_fpCode, ContactsHONamayandegi_HONamayandegiCode;
        /// <summary>
        /// Seven string columns, Email, Fax, Tel and URL among them, each null until assigned.
        /// </summary>
        public static string ContactsHONamayandegi_HONamayandegiAddress, ContactsHONamayandegi_HONamayandegiEmail,
            ContactsHONamayandegi_HONamayandegiFax, ContactsHONamayandegi_HONamayandegiManagerName,
            ContactsHONamayandegi_HONamayandegiName, ContactsHONamayandegi_HONamayandegiTel,
            ContactsHONamayandegi_HONamayandegiURL;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHONamayandegi), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHONamayandegi), null, conString);
        }
    }
}
