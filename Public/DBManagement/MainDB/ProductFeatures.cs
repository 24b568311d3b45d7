/*
 * Each instance holds its own ProductFeatures row; the field names have no underscore, so each is
 * used whole as its column and parameter name.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table ProductFeatures: set the fields, then Insert.</summary>
    public class ProductFeatures
    {
        public long active, arzPK, fpCode, productPK;
        public double arzPrice, minForooshPrice;
        /// <summary>
        /// Reset makes featurePK an empty string, not null.
        /// </summary>
        public string featurePK;

        public void Reset()
        {
            Record.Reset(typeof(ProductFeatures), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(ProductFeatures), this, conString);
        }
    }
}
