namespace Dossiers.Product
{
    /// <summary>The group tree of goods (type 1) or services (type 4): each group names its parent group's pk (0 at the top).</summary>
    public class ProductsGroup : Dossiers.NameList
    {
        public ProductsGroup(int type)
            : base("productGroupLevel", "Groups", true, "type = " + type, "name", "parent")
        {
        }
    }
}
