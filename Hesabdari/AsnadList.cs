using System.Data;
using Public;

namespace Hesabdari
{
    /// <summary>The vouchers of the fiscal period (F11 in SanadHesabdari); the chosen number goes to SanadHesabdari.sanadCode, which the form opens when it is activated again.</summary>
    public class AsnadList : PickerForm
    {
        public AsnadList()
        {
            Text = "لیست اسناد حسابداری";
            Fill("select shHeader.pk, shHeader.code, shHeader.mabna, shHeader.date, SanadType.name as type, shHeader.description from shHeader left join SanadType on SanadType.code = shHeader.type"
                + " where shHeader.fpCode = @fp order by shHeader.code", "@fp", PublicVars.fpCode);
            grid1.Columns["mabna"].HeaderText = "مبنا";
            grid1.Columns["type"].HeaderText = "نوع";
            grid1.Columns["description"].HeaderText = "شرح";
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            SanadHesabdari.sanadCode = row["code"].ToString();
            return true;
        }
    }
}
