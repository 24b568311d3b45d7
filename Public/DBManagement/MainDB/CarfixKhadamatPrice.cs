/*
 * Keeps one CarfixKhadamatPrice row in static fields and hands this class's type to Record.Reset
 * and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CarfixKhadamatPrice: set the fields, then Insert.</summary>
    public static class CarfixKhadamatPrice
    {
        public static long CarfixKhadamatPrice_fpCode, CarfixKhadamatPrice_khedmatPK, CarfixKhadamatPrice_modelPK;
        /// <summary>
        /// price is kept as a double, so a value like 120000.5 is held with its fraction.
        /// </summary>
        public static double CarfixKhadamatPrice_price;

        public static void Reset()
        {
            Record.Reset(typeof(CarfixKhadamatPrice), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CarfixKhadamatPrice), null, conString);
        }
    }
}
