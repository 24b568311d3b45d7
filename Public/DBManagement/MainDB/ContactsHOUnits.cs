/*
 * Keeps one ContactsHOUnits row in static fields and hands this class's type to Record.Reset and
 * Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ContactsHOUnits: set the fields, then Insert.</summary>
    public static class ContactsHOUnits
    {
        /// <summary>
        /// Static longs never assigned read as 0.
        /// </summary>
        public static long ContactsHOUnits_contactPK, ContactsHOUnits_fpCode, ContactsHOUnits_HOUnitsCode;
        /// <summary>
        /// HOUnitsDakheli and HOUnitsTel are strings, so digits keep any leading zeros.
        /// </summary>
        public static string ContactsHOUnits_HOUnitsAddress, ContactsHOUnits_HOUnitsDakheli, ContactsHOUnits_HOUnitsDescription,
            ContactsHOUnits_HOUnitsManagerName, ContactsHOUnits_HOUnitsName, ContactsHOUnits_HOUnitsTel;

        public static void Reset()
        {
            Record.Reset(typeof(ContactsHOUnits), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ContactsHOUnits), null, conString);
        }
    }
}
