namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table PardakhtChequeUS: set the fields, then Insert.</summary>
    public static class PardakhtChequeUS
    {
        public static long PardakhtChequeUS_chequePK, PardakhtChequeUS_fpCode, PardakhtChequeUS_pardakhtPK;

        public static void Reset()
        {
            Record.Reset(typeof(PardakhtChequeUS), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(PardakhtChequeUS), null, conString);
        }
    }
}
