/*
 * Shows every user's campaign tasks in the current fpCode, both finished and open. StartGetInfo
 * only stores the range and GetInfo runs the query, so StartGetInfo has to be called first. Until
 * then, both bounds are null.
 */
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Lead
{
    /// <summary>The managers' view: the campaign tasks of every user that start in a period, open and finished.</summary>
    public class LeadManagement1 : UserControl
    {
        readonly DataGridView grid1;
        string fromDateTime, toDateTime;

        public LeadManagement1()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            Controls.Add(grid1);
        }

        public void StartGetInfo(string fromDateTime, string toDateTime)
        {
            this.fromDateTime = fromDateTime;
            this.toDateTime = toDateTime;
        }

        public void GetInfo()
        {
            // Only finished = 1 is labelled done; 0 or NULL shows as open. The left join on users
            // keeps tasks whose user row is gone, with an empty user name. The inner joins drop
            // tasks that have no contact or campaign. The bounds are compared as text, so callers
            // must pass the full date-time format.
            grid1.DataSource = MainAction.PublicSelectParams("select trim(ifnull(users.name, '') || ' ' || ifnull(users.family, '')) as [کاربر], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [سرنخ], CRMTarhKar.name as [طرح کار], CRMLevels.name as [مرحله], CRMTasks.startDateTime as [شروع], CRMTasks.deadTime as [مهلت], case when CRMTasks.finished = 1 then 'انجام شده' else 'باز' end as [وضعیت], CRMTasks.description as [توضیحات] from CRMTasks inner join contacts on contacts.pk = CRMTasks.contactPK inner join CRMTarhKar on CRMTarhKar.pk = CRMTasks.tarhKarPK left join CRMLevels on CRMLevels.pk = CRMTasks.levelPK left join users on users.pk = CRMTasks.userPK where CRMTasks.FpCode = @fp and CRMTasks.startDateTime between @f and @t order by CRMTasks.startDateTime",
                "@fp", PublicVars.fpCode, "@f", fromDateTime, "@t", toDateTime);
        }
    }
}
