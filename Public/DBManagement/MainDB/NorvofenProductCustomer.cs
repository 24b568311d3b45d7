/*
 * Stores one NorvofenProductCustomer row in static fields; Record.Insert turns each field into the
 * column named after its first underscore and sends the values as parameters.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table NorvofenProductCustomer: set the fields, then Insert.</summary>
    public static class NorvofenProductCustomer
    {
        public static long NorvofenProductCustomer_customerPK, NorvofenProductCustomer_fpCode, NorvofenProductCustomer_productPK;
        /// <summary>
        /// Reset leaves this as an empty string, not null.
        /// </summary>
        public static string NorvofenProductCustomer_revision;

        public static void Reset()
        {
            Record.Reset(typeof(NorvofenProductCustomer), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(NorvofenProductCustomer), null, conString);
        }
    }
}
