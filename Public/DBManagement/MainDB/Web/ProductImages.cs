namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table ProductImages of the web shop database: set the fields, then Insert.</summary>
    public static class ProductImages
    {
        public static long ProductImages_productPK;
        public static string ProductImages_address, ProductImages_altText, ProductImages_fileName;

        public static void Reset()
        {
            Record.Reset(typeof(ProductImages), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(ProductImages), null, conString);
        }
    }
}
