namespace Public.DBManagement.MainDB.DalriRia
{
    /// <summary>A row of table ProductToProperty of the DalriRia database: set the fields, then Insert.</summary>
    public static class ProductToProperty
    {
        public static long ProductToProperty_mainProperty, ProductToProperty_productPK, ProductToProperty_propertyPK;
        public static string ProductToProperty_name;

        public static void Reset()
        {
            Record.Reset(typeof(ProductToProperty), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductToProperty), null, conString);
        }
    }
}
