/*
 * Keeps one CarFactorReceptionAssign row, three long fields, in static fields and hands this
 * class's type to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CarFactorReceptionAssign: set the fields, then Insert.</summary>
    public static class CarFactorReceptionAssign
    {
        /// <summary>
        /// Static longs never assigned read as 0.
        /// </summary>
        public static long CarFactorReceptionAssign_factorPK, CarFactorReceptionAssign_fpCode,
            CarFactorReceptionAssign_receptionPK;

        public static void Reset()
        {
            Record.Reset(typeof(CarFactorReceptionAssign), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CarFactorReceptionAssign), null, conString);
        }
    }
}
