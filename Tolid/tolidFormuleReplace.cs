namespace Tolid
{
    /// <summary>A substitute of a formula line, used in place of the line's material by priority (1 first); pk is 0 until saved.</summary>
    public class tolidFormuleReplace
    {
        public long pk, productPK, productCode, depoPK, unitPK, priority;
        public string productName, productSerial, depoName, unitType, unitName, unitTypeBig, unitNameBig, description;
        public double unitScale, unitPKBig, unitScaleBig, bigUnitQuantity, littleUnitQuantity, quan;
    }
}
