namespace Public.DBManagement.MainDB.DalriRia
{
    /// <summary>A row of table ProductToGroup of the DalriRia database: set the fields, then Insert.</summary>
    public static class ProductToGroup
    {
        public static long ProductToGroup_group2PK, ProductToGroup_productPK;

        public static void Reset()
        {
            Record.Reset(typeof(ProductToGroup), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductToGroup), null, conString);
        }
    }
}
