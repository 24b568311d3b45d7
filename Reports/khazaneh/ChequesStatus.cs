using Public;

namespace Reports.khazaneh
{
    /// <summary>Every cheque a party gave us or we gave it, with its due date and state.</summary>
    public class ChequesStatus : GridReport
    {
        public ChequesStatus(long contactPK)
            : this("وضعیت چکها", contactPK, string.Empty)
        {
        }

        protected ChequesStatus(string caption, long contactPK, string filter)
            : base(caption + " - " + Class1.GetCustomerName(contactPK))
        {
            Load += delegate
            {
                FillReport("select number, sarresidDate, price, state, case when dahandeh = @c then 'دریافتی' else 'پرداختی' end as kind, description from cheque"
                    + " where fpCode = @fp and (dahandeh = @c or girandeh = @c)" + filter + " order by sarresidDate", "@fp", PublicVars.fpCode, "@c", contactPK);
            };
        }
    }
}
