namespace Dossiers.Product
{
    /// <summary>The price types of goods (type 1) or services (type 4).</summary>
    public class PriceType : Dossiers.NameList
    {
        public PriceType(int type)
            : base("priceType", "Price types", true, "type = " + type, "name", "code")
        {
        }
    }
}
