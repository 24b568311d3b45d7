namespace Public
{
    /// <summary>ProductsSelect over the services (products of type 4).</summary>
    public class KhadamatSelect1 : ProductsSelect
    {
        public KhadamatSelect1(string mode)
            : base(mode, "select pk, code, name, serialNo, barCode from products where fpCode = @fp and type = 4 order by code")
        {
            Text = "انتخاب خدمات";
        }
    }
}
