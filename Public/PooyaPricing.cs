namespace Public
{
    /// <summary>Dynamic pricing: the sale percent over the last purchase price (products.forooshPercentLastKharid) of every product.</summary>
    public class PooyaPricing : ForooshPricing
    {
        public PooyaPricing() : base("forooshPercentLastKharid", "قیمت گذاری پویا")
        {
        }
    }
}
