/*
 * Each instance holds its own row, so several can exist at once; no field name has an underscore,
 * so each whole name is used as its column, e.g. headerPK to [headerPK].
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table TolidDastoorBody: set the fields, then Insert.</summary>
    public class TolidDastoorBody
    {
        public long accepted, depoPK, finalQuantity, fpCode, headerPK, isReplace, mojoodQuantity, productPK, quantity, unitPK;
        public string littleUnitString;

        public void Reset()
        {
            Record.Reset(typeof(TolidDastoorBody), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(TolidDastoorBody), this, conString);
        }
    }
}
