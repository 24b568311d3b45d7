/*
 * Keeps one CarFactorKhadamatInfo row in static fields and hands this class's type to Record.Reset
 * and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CarFactorKhadamatInfo: set the fields, then Insert.</summary>
    public static class CarFactorKhadamatInfo
    {
        /// <summary>
        /// totalPrice is a long while the sahm prices are doubles, so a computed total needs a cast
        /// that truncates: (long)1500.8 is 1500.
        /// </summary>
        public static long CarFactorKhadamatInfo_factorPK, CarFactorKhadamatInfo_fpCode, CarFactorKhadamatInfo_khedmatPK,
            CarFactorKhadamatInfo_totalPrice;
        public static double CarFactorKhadamatInfo_sahmPeymankarPercent, CarFactorKhadamatInfo_sahmPeymankarPrice,
            CarFactorKhadamatInfo_sahmSherkatPercent, CarFactorKhadamatInfo_sahmSherkatPrice;

        public static void Reset()
        {
            Record.Reset(typeof(CarFactorKhadamatInfo), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CarFactorKhadamatInfo), null, conString);
        }
    }
}
