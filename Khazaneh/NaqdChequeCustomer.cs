namespace Khazaneh
{
    /// <summary>A customer's cheque cashed (naqdChequeCustomer), shown by its key.</summary>
    public class NaqdChequeCustomer : ChequeDocument
    {
        public NaqdChequeCustomer(long pk)
            : base("naqdChequeCustomer", "نقد کردن چک مشتری", pk)
        {
        }
    }
}
