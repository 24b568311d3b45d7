namespace Khazaneh
{
    /// <summary>An own cheque paid in cash (naqdChequeUS), shown by its key.</summary>
    public class NaqdChequeUs : ChequeDocument
    {
        public NaqdChequeUs(long pk)
            : base("naqdChequeUS", "نقد کردن چک خودمان", pk)
        {
        }
    }
}
