namespace Khazaneh
{
    /// <summary>A customer's cheque bounced (bargashtchequeCustomer), shown by its key.</summary>
    public class BargashtChequeCustomer : ChequeDocument
    {
        public BargashtChequeCustomer(long pk)
            : base("bargashtchequeCustomer", "برگشت چک مشتری", pk)
        {
        }
    }
}
