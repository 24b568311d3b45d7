/*
 * Each instance is one row; Reset zeroes its numbers and blanks date and shenavar, and Insert
 * writes every field under its own name, e.g. formulePK to [formulePK].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table TolidDastoorHeader: set the fields, then Insert.</summary>
    public class TolidDastoorHeader
    {
        public long code, depoPK, formulePK, fpCode, productPK;
        public double formuleQuantity, quantity;
        public string date, shenavar;

        public void Reset()
        {
            Record.Reset(typeof(TolidDastoorHeader), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(TolidDastoorHeader), this, conString);
        }
    }
}
