/*
 * Keeps one ContactsHASavabeq row in static fields and passes this class's type with a null
 * instance to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHASavabeq: set the fields, then Insert.</summary>
    public static class ContactsHASavabeq
    {
        public static long ContactsHASavabeq_ContactPK, ContactsHASavabeq_fpCode, ContactsHASavabeq_HASavabeqCode;
        /// <summary>
        /// Ten string columns; HASavabeqSalary and HASavabeqTel are among them, so both are passed
        /// on as text.
        /// </summary>
        public static string ContactsHASavabeq_HASavabeqAddress, ContactsHASavabeq_HASavabeqDescription,
            ContactsHASavabeq_HASavabeqEllat, ContactsHASavabeq_HASavabeqEndDate, ContactsHASavabeq_HASavabeqManagerName,
            ContactsHASavabeq_HASavabeqName, ContactsHASavabeq_HASavabeqSalary, ContactsHASavabeq_HASavabeqSemat,
            ContactsHASavabeq_HASavabeqStartDate, ContactsHASavabeq_HASavabeqTel;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHASavabeq), null);
        }

        /// <summary>
        /// Returns Record.Insert's long result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHASavabeq), null, conString);
        }
    }
}
