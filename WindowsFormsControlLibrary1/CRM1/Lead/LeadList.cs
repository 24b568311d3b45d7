/*
 * Shows a grid of the user's open campaign tasks, built from TasksSql, the query that LeadCard2
 * also extends. GetInfoLoad sets the start of the range and loads. GetInfo reuses the stored start
 * with a new end. A double-click on a data row opens LeadAction for that row's task pk.
 */
using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Lead
{
    /// <summary>The user's open campaign tasks (CRMTasks) that start in a period; a double-click opens the task's action window.</summary>
    public class LeadList : UserControl
    {
        /// <summary>
        /// This field is set by each constructor call, so it points at the latest list built.
        /// </summary>
        public static LeadList _instance;
        /// <summary>The open campaign tasks of user @u in period @fp, with the lead, campaign and stage names.</summary>
        public const string TasksSql = "select CRMTasks.pk, trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [سرنخ], contacts.haMobile as [موبایل], CRMTarhKar.name as [طرح کار], CRMLevels.name as [مرحله], CRMTasks.startDateTime as [شروع], CRMTasks.deadTime as [مهلت], CRMTasks.fori, CRMTasks.description as [توضیحات] from CRMTasks inner join contacts on contacts.pk = CRMTasks.contactPK inner join CRMTarhKar on CRMTarhKar.pk = CRMTasks.tarhKarPK left join CRMLevels on CRMLevels.pk = CRMTasks.levelPK where ifnull(CRMTasks.finished, 0) = 0 and CRMTasks.userPK = @u and CRMTasks.FpCode = @fp";
        readonly DataGridView grid1;
        /// <summary>
        /// Callers add " and ..." conditions and an ORDER BY after this query, so it must end
        /// inside its WHERE clause. The inner joins drop tasks that have no contact or no campaign.
        /// </summary>
        string fromDateTime = "1300/01/01 00:00:00";

        public LeadList()
        {
            _instance = this;
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The pk and fori columns exist only once a table is bound, so they are checked for
            // and then hidden after each binding.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("pk")) { grid1.Columns["pk"].Visible = false; grid1.Columns["fori"].Visible = false; } };
            grid1.CellDoubleClick += grid1_CellDoubleClick;
            Controls.Add(grid1);
        }

        public void GetInfoLoad(long userPK, string fromDateTime, string toDateTime)
        {
            this.fromDateTime = fromDateTime;
            GetInfo(userPK, toDateTime);
        }

        /// <summary>Lists the tasks that start from the period's beginning up to toDateTime.</summary>
        public void GetInfo(long userPK, string toDateTime)
        {
            // With fori sorted descending, tasks marked 1 come ahead of those marked 0, and each
            // group runs by start time.
            grid1.DataSource = MainAction.PublicSelectParams(TasksSql + " and CRMTasks.startDateTime between @f and @t order by CRMTasks.fori desc, CRMTasks.startDateTime",
                "@u", userPK, "@fp", PublicVars.fpCode, "@f", fromDateTime, "@t", toDateTime);
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header row gives RowIndex -1 and is ignored.
            if (e.RowIndex >= 0)
                new CRM.Lead.LeadAction(Convert.ToInt64(grid1["pk", e.RowIndex].Value)).Show();
        }
    }
}
