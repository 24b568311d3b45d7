using Public;
using Public.DBManagement;

namespace Khazaneh
{
    /// <summary>Bank interest paid into a bank account (varizSoodeBanki).</summary>
    public class VarizSoodeBanki : BankDeposit
    {
        public VarizSoodeBanki()
            : base("varizSoodeBanki", "واریز سود بانکی", false)
        {
        }

        /// <summary>The table has no fiscal period column: its numbers run on across periods.</summary>
        protected override long NextCode()
        {
            return Class1.maxNumberWithoutFPCode("code", "varizSoodeBanki");
        }

        protected override long Save(long code, string date, string time, long bankPK, long sandoqPK, double price)
        {
            return MainAction.Execute("insert into varizSoodeBanki (code, date, time, bank, price) values (@code, @date, @time, @bank, @price)",
                PublicVars.publicConString, "@code", code, "@date", date, "@time", time, "@bank", bankPK, "@price", price);
        }
    }
}
