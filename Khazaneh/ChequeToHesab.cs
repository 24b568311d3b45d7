namespace Khazaneh
{
    /// <summary>A customer's cheque put into a bank account (chequeToHesab), shown by its key.</summary>
    public class ChequeToHesab : ChequeDocument
    {
        public ChequeToHesab(long pk)
            : base("chequeToHesab", "خواباندن چک به حساب", pk)
        {
        }
    }
}
