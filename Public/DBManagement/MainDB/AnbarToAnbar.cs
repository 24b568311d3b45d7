/*
 * Keeps one AnbarToAnbar row in static fields and hands this class's type, with a null instance,
 * to Record.Reset and Record.Insert along with the connection string.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table AnbarToAnbar: set the fields, then Insert.</summary>
    public static class AnbarToAnbar
    {
        /// <summary>
        /// Static fields are one copy per process, so every caller building this row shares these
        /// values.
        /// </summary>
        public static long AnbarToAnbar_depoDestination, AnbarToAnbar_depoSource, AnbarToAnbar_fpCode, AnbarToAnbar_productPK,
            AnbarToAnbar_radif, AnbarToAnbar_sanadNo;
        public static double AnbarToAnbar_quantity, AnbarToAnbar_totalPrice, AnbarToAnbar_uniqPrice;
        public static string AnbarToAnbar_date, AnbarToAnbar_rowDescription, AnbarToAnbar_shenavar, AnbarToAnbar_time,
            AnbarToAnbar_totalDescription;

        public static void Reset()
        {
            Record.Reset(typeof(AnbarToAnbar), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(AnbarToAnbar), null, conString);
        }
    }
}
