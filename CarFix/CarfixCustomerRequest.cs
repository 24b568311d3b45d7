/*
 * Shows the three request texts of one carreception row in a read-only, scrolling text box that
 * fills the control. Callers set the pk with SetReceptionPK and then call StartGetInfo. In the
 * other order, StartGetInfo loads the earlier pk, or pk 0 before any pk is set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>Shows what the customer asked for in a reception: the owner's complaint, the expert's finding and the work order.</summary>
    public class CarfixCustomerRequest : UserControl
    {
        private readonly TextBox text = new TextBox();
        private long receptionPK;

        public CarfixCustomerRequest()
        {
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            Controls.Add(text);
        }

        public void SetReceptionPK(long receptionPK)
        {
            this.receptionPK = receptionPK;
        }

        public void StartGetInfo()
        {
            DataTable dt = MainAction.PublicSelectParams("select malekProb, karshenasProb, dastoorkar from carreception where pk = @pk", "@pk", receptionPK);
            // An unknown pk clears the box. Otherwise the three fields are joined one per line and
            // trimmed, so empty fields at the end leave no blank lines, but an empty middle field
            // still leaves one.
            text.Text = dt.Rows.Count == 0 ? string.Empty
                : string.Join(Environment.NewLine, new[] { dt.Rows[0]["malekProb"].ToString(), dt.Rows[0]["karshenasProb"].ToString(), dt.Rows[0]["dastoorkar"].ToString() }).Trim();
        }
    }
}
