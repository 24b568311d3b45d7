namespace Khazaneh
{
    /// <summary>An own cheque paid by the bank (vosooleChequeUS), shown by its key.</summary>
    public class VosooleChequeUs : ChequeDocument
    {
        public VosooleChequeUs(long pk)
            : base("vosooleChequeUS", "وصول چک خودمان", pk)
        {
        }
    }
}
