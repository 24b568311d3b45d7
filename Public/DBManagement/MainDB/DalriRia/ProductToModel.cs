namespace Public.DBManagement.MainDB.DalriRia
{
    /// <summary>A row of table ProductToModel of the DalriRia database: set the fields, then Insert.</summary>
    public class ProductToModel
    {
        public long modelCode, productPK;

        public void Reset()
        {
            Record.Reset(typeof(ProductToModel), this);
        }

        public long Insert(string conString)
        {
            return Record.Insert(typeof(ProductToModel), this, conString);
        }
    }
}
