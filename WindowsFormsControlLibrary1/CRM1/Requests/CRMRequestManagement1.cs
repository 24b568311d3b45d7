/*
 * Shows the listener requests of a date range to managers in a read-only grid. It reuses
 * CRMRequestsList.RequestsSql with the range bound to @f and @t, adds a status column and sorts by
 * pk, highest first.
 */
using System.Windows.Forms;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Requests
{
    /// <summary>The managers' view: every listener request of a period, open and finished.</summary>
    public class CRMRequestManagement1 : UserControl
    {
        readonly DataGridView grid1;

        public CRMRequestManagement1()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // Columns are generated during binding, so the pk column can only be hidden after each
            // binding completes.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("pk")) { grid1.Columns["pk"].Visible = false; } };
            Controls.Add(grid1);
        }

        public void StartGetInfo(string fromDateTime, string toDateTime)
        {
            // Replace puts the status column before every " from CRMTasksShenavar" in the shared
            // query. finished = 1 shows as done, and any other value, null included, shows as
            // open.
            grid1.DataSource = MainAction.PublicSelectParams(CRMRequestsList.RequestsSql.Replace(" from CRMTasksShenavar", ", case when CRMTasksShenavar.finished = 1 then 'انجام شده' else 'باز' end as [وضعیت] from CRMTasksShenavar") + " order by CRMTasksShenavar.pk desc",
                "@f", fromDateTime, "@t", toDateTime);
        }
    }
}
