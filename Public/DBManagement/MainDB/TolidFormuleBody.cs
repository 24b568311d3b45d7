/*
 * Each instance holds one row, read through its public instance fields; no name has an underscore,
 * so IndexOf gives -1 and the whole name becomes the column.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table TolidFormuleBody: set the fields, then Insert.</summary>
    public class TolidFormuleBody
    {
        public long depoPK, fpCode, headerPK, productCode, productPK, unitPK;
        public double bigUnitQuantity, littleUnitQuantity, quan, unitPKBig, unitScale, unitScaleBig;
        /// <summary>
        /// Reset sets all eight strings to empty, not null.
        /// </summary>
        public string depoName, description, productName, productSerial, unitName, unitNameBig, unitType, unitTypeBig;

        public void Reset()
        {
            Record.Reset(typeof(TolidFormuleBody), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(TolidFormuleBody), this, conString);
        }
    }
}
