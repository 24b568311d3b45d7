using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;

namespace Khazaneh
{
    /// <summary>The cheques of a document (chequeListPK, set before the form opens) with their average due date (ras), weighted by amount and counted from the document's date.</summary>
    public class RasCheque : PickerForm
    {
        public static ArrayList chequeListPK = new ArrayList();
        readonly string date;

        public RasCheque(string date)
        {
            this.date = date;
            Text = "راس چکها";
            Shown += delegate { ShowCheques(); };
        }

        void ShowCheques()
        {
            List<object> p = new List<object> { "@fp", PublicVars.fpCode };
            Fill("select pk, number, sarresidDate as date, price from cheque where fpCode = @fp and pk in (" + InList(chequeListPK, "@c", p) + ") order by sarresidDate", p.ToArray());
            Label ras = new Label { Dock = DockStyle.Bottom, Height = 28, Text = "راس چکها : " + Class1.GetRasCheque(table, date) };
            Controls.Add(ras);
        }
    }
}
