using System;
using System.Data;

namespace Public
{
    /// <summary>List of the daryaft documents of this fiscal period; the chosen one goes to Khazaneh.Daryaft.daryaftListPK, which Daryaft opens when it is activated again.</summary>
    public class DaryaftList : PickerForm
    {
        public DaryaftList(string source)
        {
            Text = "لیست دریافت";
            Fill("select daryaft.pk, daryaft.code, substr(daryaft.date, 1, 10) as date, " + ContactName + " as customer"
                + " from daryaft left join contacts on contacts.pk = daryaft.customerPK where daryaft.fpCode = @fp order by daryaft.code desc", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            DialogData.SetCaller(Convert.ToInt64(row["pk"]), "Khazaneh.Daryaft.daryaftListPK");
            return true;
        }
    }
}
