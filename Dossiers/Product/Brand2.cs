namespace Dossiers.Product
{
    /// <summary>The second brand list of goods.</summary>
    public class Brand2 : Dossiers.NameList
    {
        public Brand2()
            : base("brand2", "Brand 2", true, null, "name", "code")
        {
        }
    }
}
