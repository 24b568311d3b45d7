/*
 * Each instance holds one row with the unit, quantity and name fields of TolidFormuleBody, but it
 * has bodyPK and priority where that class has headerPK; Record uses every field name whole as its
 * column.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table TolidFormuleReplace: set the fields, then Insert.</summary>
    public class TolidFormuleReplace
    {
        public long bodyPK, depoPK, fpCode, priority, productCode, productPK, unitPK;
        public double bigUnitQuantity, littleUnitQuantity, quan, unitPKBig, unitScale, unitScaleBig;
        public string depoName, description, productName, productSerial, unitName, unitNameBig, unitType, unitTypeBig;

        public void Reset()
        {
            Record.Reset(typeof(TolidFormuleReplace), this);
        }

        /// <summary>
        /// Fields left unset since Reset go in as 0 or an empty string.
        /// </summary>
        public long Insert(string conString)
        {
            return Record.Insert(typeof(TolidFormuleReplace), this, conString);
        }
    }
}
