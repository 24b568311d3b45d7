using System;
using System.Data;
using Public;

namespace Khazaneh
{
    /// <summary>List of the loans (vam) of this fiscal period; the chosen loan's pk goes to the caller's vamPK (tag "daryaft": Daryaft.vamPK).</summary>
    public class VamList : PickerForm
    {
        readonly string tag;

        public VamList(string tag)
        {
            this.tag = tag;
            Text = "لیست وامها";
            Fill("select vam.pk, vam.pk as number, " + ContactName + " as customer from vam left join contacts on contacts.pk = vam.contactPK where vam.fpCode = @fp order by vam.pk desc",
                "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            if (tag == "daryaft")
                Daryaft.vamPK = Convert.ToInt64(row["pk"]);
            return true;
        }
    }
}
