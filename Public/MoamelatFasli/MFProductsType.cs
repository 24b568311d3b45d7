namespace Public.MoamelatFasli
{
    /// <summary>The product types of the seasonal-transactions report (table MFProductsType); products store the type's code.</summary>
    public class MFProductsType : ListEditor
    {
        public MFProductsType() : base("نوع کالا", "MFProductsType", null, null, true, true)
        {
        }
    }
}
