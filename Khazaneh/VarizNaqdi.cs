/*
 * Records cash moved from a cash box into a bank account: Save inserts the row under the current
 * fiscal period, then posts its voucher.
 */
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    /// <summary>Cash moved from a cash box into a bank account (VarizNaqdi), with its voucher.</summary>
    public class VarizNaqdi : BankDeposit
    {
        public VarizNaqdi()
            : base("VarizNaqdi", "جابجایی بین صندوق و بانک", true)
        {
        }

        protected override long Save(long code, string date, string time, long bankPK, long sandoqPK, double price)
        {
            long pk = MainAction.Execute("insert into VarizNaqdi (code, date, time, fpCode, bankPK, sandoqPK, price) values (@code, @date, @time, @fp, @bank, @sandoq, @price)",
                PublicVars.publicConString, "@code", code, "@date", date, "@time", time, "@fp", PublicVars.fpCode, "@bank", bankPK, "@sandoq", sandoqPK, "@price", price);
            // The voucher is posted after the insert because it needs the new row's pk; it is
            // passed an empty shenavar.
            SodooreAsnad.VarizNaqdi(pk, Class1.MakeStringToShenavar(string.Empty), PublicVars.fpCode);
            return pk;
        }
    }
}
