namespace Khazaneh
{
    /// <summary>An own cheque bounced (bargashtChequeUs), shown by its key.</summary>
    public class BargashtChequeUs : ChequeDocument
    {
        public BargashtChequeUs(long pk)
            : base("bargashtChequeUs", "برگشت چک خودمان", pk)
        {
        }
    }
}
