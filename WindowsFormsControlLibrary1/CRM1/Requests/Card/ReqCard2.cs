using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Requests.Card
{
    /// <summary>The open listener requests of the user (and those no user has taken yet) of a period, one card each; a click opens the request's action window.</summary>
    public class ReqCard2 : UserControl
    {
        readonly FlowLayoutPanel panel1;

        public ReqCard2()
        {
            panel1 = new FlowLayoutPanel { Name = "panel1", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(panel1);
        }

        public void GetInfoLoad(long userPK, string fromDateTime, string toDateTime)
        {
            panel1.Controls.Clear();
            DataTable dt = MainAction.PublicSelectParams(CRMRequestsList.RequestsSql + " and ifnull(CRMTasksShenavar.finished, 0) = 0 and ifnull(CRMTasksShenavar.userPK, 0) in (0, @u) order by CRMTasksShenavar.pk",
                "@f", fromDateTime, "@t", toDateTime, "@u", userPK);
            foreach (DataRow row in dt.Rows)
            {
                Button card = new Button { Size = new Size(220, 90), Tag = row["pk"], Text = row["مخاطب"] + Environment.NewLine + row["درخواست"] + Environment.NewLine + row["موبایل"] };
                card.Click += (s, e) => new CRMRequestAction(Convert.ToInt64(((Button)s).Tag)).Show();
                panel1.Controls.Add(card);
            }
        }
    }
}
