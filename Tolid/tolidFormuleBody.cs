using System.Collections.Generic;

namespace Tolid
{
    /// <summary>A material line of a production formula with its substitutes; pk is 0 until saved.</summary>
    public class tolidFormuleBody
    {
        public long pk, productPK, productCode, depoPK, unitPK;
        public string productName, productSerial, depoName, unitType, unitName, unitTypeBig, unitNameBig, description;
        public double unitScale, unitPKBig, unitScaleBig, bigUnitQuantity, littleUnitQuantity, quan;
        public List<tolidFormuleReplace> tolidFormuleReplace = new List<tolidFormuleReplace>();
    }
}
