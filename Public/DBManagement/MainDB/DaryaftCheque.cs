namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table DaryaftCheque: set the fields, then Insert.</summary>
    public static class DaryaftCheque
    {
        public static long DaryaftCheque_chequePK, DaryaftCheque_daryaftPK, DaryaftCheque_fpCode;

        public static void Reset()
        {
            Record.Reset(typeof(DaryaftCheque), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(DaryaftCheque), null, conString);
        }
    }
}
