namespace Dossiers.Products
{
    /// <summary>The features goods may have, each under a feature header (headerPK).</summary>
    public class Features : Dossiers.NameList
    {
        public Features()
            : base("features", "Features", true, null, "name", "headerPK")
        {
        }
    }
}
