namespace Dossiers.Products
{
    /// <summary>Puts goods of this fiscal period into groups: each row is a good and the pk of its group.</summary>
    public class ProductsToGroup : Dossiers.NameList
    {
        public ProductsToGroup()
            : base("products", "Goods to groups", true, null, "name", "group")
        {
        }
    }
}
