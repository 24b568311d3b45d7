/*
 * Edits the brand table's name and code in this fiscal period.
 */
namespace Dossiers.Product
{
    /// <summary>The brands of goods.</summary>
    public class Brand : Dossiers.NameList
    {
        public Brand()
            : base("brand", "Brand", true, null, "name", "code")
        {
        }
    }
}
