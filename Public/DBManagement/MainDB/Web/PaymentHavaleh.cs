namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table PaymentHavaleh of the web shop database: set the fields, then Insert.</summary>
    public static class PaymentHavaleh
    {
        public static long PaymentHavaleh_hesabdariPK;
        public static string PaymentHavaleh_bank, PaymentHavaleh_card, PaymentHavaleh_name;

        public static void Reset()
        {
            Record.Reset(typeof(PaymentHavaleh), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(PaymentHavaleh), null, conString);
        }
    }
}
