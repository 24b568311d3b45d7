namespace Reports.SoodoZian
{
    /// <summary>The suppliers who sold a product to us (purchase invoices).</summary>
    public class CustomersSaleProduct : GridReport
    {
        public CustomersSaleProduct(long productPK)
            : base("فروشندگان کالا")
        {
            Load += delegate { CustomersBuyProduct.FillCustomers(this, productPK, "kharid"); };
        }
    }
}
