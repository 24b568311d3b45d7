namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Mehler: set the fields, then Insert.</summary>
    public static class Mehler
    {
        public static long Mehler_fpCode;
        public static double Mehler_price;
        public static string Mehler_name;

        public static void Reset()
        {
            Record.Reset(typeof(Mehler), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Mehler), null, conString);
        }
    }
}
