/*
 * One instance per row; Reset clears only this object's fields, and Insert writes all ten under
 * their own names, e.g. sarbar to [sarbar].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table TolidFormuleHeader: set the fields, then Insert.</summary>
    public class TolidFormuleHeader
    {
        public long active, code, depoPK, fpCode, productPK;
        public double hoquq, quantity, sarbar;
        public string date, name;

        public void Reset()
        {
            Record.Reset(typeof(TolidFormuleHeader), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(TolidFormuleHeader), this, conString);
        }
    }
}
