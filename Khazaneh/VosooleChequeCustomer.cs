namespace Khazaneh
{
    /// <summary>A customer's cheque collected (VosooleChequeCustomer), shown by its key.</summary>
    public class VosooleChequeCustomer : ChequeDocument
    {
        public VosooleChequeCustomer(long pk)
            : base("VosooleChequeCustomer", "وصول چک مشتری", pk)
        {
        }
    }
}
