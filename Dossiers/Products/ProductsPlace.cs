namespace Dossiers.Products
{
    /// <summary>The shelf places of goods in each warehouse (depoPK), each under a parent place (0 at the top).</summary>
    public class ProductsPlace : Dossiers.NameList
    {
        public ProductsPlace()
            : base("productPlaceGroupLevel", "Places", true, null, "name", "parent", "depoPK")
        {
        }
    }
}
