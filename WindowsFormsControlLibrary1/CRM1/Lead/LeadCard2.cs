/*
 * Rebuilds a panel of task buttons on each fill. It extends LeadList.TasksSql with a start at or
 * before a given moment and puts fori tasks first. GetInfoLoad stores the user. GetInfo reuses
 * that stored user with the current date and time, so until GetInfoLoad runs it queries with
 * userPK 0. _instance points at the most recently built card panel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Lead
{
    /// <summary>The user's campaign tasks that are due now, one card each (red when urgent or past the deadline); a click opens the task's action window.</summary>
    public class LeadCard2 : UserControl
    {
        public static LeadCard2 _instance;
        readonly FlowLayoutPanel panel1;
        long userPK;

        public LeadCard2()
        {
            _instance = this;
            panel1 = new FlowLayoutPanel { Name = "panel1", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(panel1);
        }

        public void GetInfoLoad(long userPK, string nowDateTime)
        {
            this.userPK = userPK;
            Fill(nowDateTime);
        }

        public void GetInfo()
        {
            Fill(Class1.GetCurrentDate() + " " + Class1.GetCurrentTime());
        }

        void Fill(string nowDateTime)
        {
            // Old cards are removed first, so repeated fills never stack duplicates.
            panel1.Controls.Clear();
            DataTable dt = MainAction.PublicSelectParams(LeadList.TasksSql + " and CRMTasks.startDateTime <= @t order by CRMTasks.fori desc, CRMTasks.startDateTime",
                "@u", userPK, "@fp", PublicVars.fpCode, "@t", nowDateTime);
            foreach (DataRow row in dt.Rows)
            {
                string dead = row["مهلت"].ToString();
                Button card = new Button { Size = new Size(220, 90), Tag = row["pk"], Text = row["سرنخ"] + Environment.NewLine + row["طرح کار"] + " - " + row["مرحله"] + Environment.NewLine + row["شروع"] };
                // The deadline and now are compared as strings, which orders them by time only
                // when both use the same fixed-width format. An empty deadline never turns the
                // card red, but fori "1" always does.
                if (row["fori"].ToString() == "1" || (dead != string.Empty && string.CompareOrdinal(dead, nowDateTime) < 0))
                    card.BackColor = Color.LightCoral;
                // The task pk travels in the button's Tag and is read back from the sender when
                // clicked.
                card.Click += (s, e) => new CRM.Lead.LeadAction(Convert.ToInt64(((Button)s).Tag)).Show();
                panel1.Controls.Add(card);
            }
        }
    }
}
