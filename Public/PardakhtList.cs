using System;
using System.Data;

namespace Public
{
    /// <summary>List of the pardakht documents of this fiscal period; the chosen one goes to Khazaneh.Pardakht.pardakhtListPK, which Pardakht opens when it is activated again.</summary>
    public class PardakhtList : PickerForm
    {
        public PardakhtList(string source)
        {
            Text = "لیست پرداخت";
            Fill("select pardakht.pk, pardakht.code, substr(pardakht.date, 1, 10) as date, " + ContactName + " as customer"
                + " from pardakht left join contacts on contacts.pk = pardakht.customerPK where pardakht.fpCode = @fp order by pardakht.code desc", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            DialogData.SetCaller(Convert.ToInt64(row["pk"]), "Khazaneh.Pardakht.pardakhtListPK");
            return true;
        }
    }
}
