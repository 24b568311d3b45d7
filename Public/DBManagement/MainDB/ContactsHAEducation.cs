/*
 * Keeps one ContactsHAEducation row in static fields; Reset and Insert give Record this class's
 * type and null, since no instance exists.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHAEducation: set the fields, then Insert.</summary>
    public static class ContactsHAEducation
    {
        public static long ContactsHAEducation_contactPK, ContactsHAEducation_fpCode, ContactsHAEducation_HAEducationCode;
        /// <summary>
        /// Every column after the three longs is a string, including HAEducationMoaddel and
        /// HAEducationHasDaneshnameh, so they reach Record as text, and any never assigned are
        /// null.
        /// </summary>
        public static string ContactsHAEducation_HAEducationDegree, ContactsHAEducation_HAEducationEndDate,
            ContactsHAEducation_HAEducationGerayesh, ContactsHAEducation_HAEducationHasDaneshnameh,
            ContactsHAEducation_HAEducationMoaddel, ContactsHAEducation_HAEducationReshteh,
            ContactsHAEducation_HAEducationStartDate, ContactsHAEducation_HAEducationUniversityName;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHAEducation), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHAEducation), null, conString);
        }
    }
}
