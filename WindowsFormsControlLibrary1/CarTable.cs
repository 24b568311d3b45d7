/*
 * Lists the current user's unfinished tasks of the current fiscal period that belong to no
 * campaign, and lets the user close the selected one. GetInfoLoad fills the grid and starts the
 * timer, and every tick calls GetInfoLoad again. The done button writes the chosen task and
 * reloads the grid. The host must call GetInfoLoad once to begin the refresh cycle and
 * CloseEveryThing to end it.
 */
using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>The user's cartable: the documents other users sent (CRMTasks outside any campaign, see UserManagement.UsersList1), refreshed each minute; a button marks the chosen one done.</summary>
    public class CarTable : UserControl
    {
        readonly DataGridView grid1;
        readonly Button buttonX1;
        /// <summary>
        /// 60000 ms gives one refresh a minute, but only after GetInfoLoad has started the timer.
        /// </summary>
        readonly Timer timer1 = new Timer { Interval = 60000 };

        public CarTable()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // Columns exist only after binding, so the pk column is hidden on each binding
            // completion.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("pk")) { grid1.Columns["pk"].Visible = false; } };
            buttonX1 = new Button { Name = "buttonX1", Dock = DockStyle.Bottom, Height = 35, Text = "انجام شد" };
            buttonX1.Click += buttonX1_Click;
            timer1.Tick += (s, e) => GetInfoLoad();
            Controls.Add(grid1);
            Controls.Add(buttonX1);
        }

        public void GetInfoLoad()
        {
            // A tarhKarPK of null or 0 marks a task outside any campaign. The left join keeps
            // tasks that have no contact, with an empty name. Each name part passes through ifnull
            // because concatenating a null with || makes the whole name null.
            grid1.DataSource = MainAction.PublicSelectParams("select CRMTasks.pk, CRMTasks.createDateTime as [تاریخ], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [طرف حساب], CRMTasks.description as [شرح] from CRMTasks left join contacts on contacts.pk = CRMTasks.contactPK where ifnull(CRMTasks.finished, 0) = 0 and ifnull(CRMTasks.tarhKarPK, 0) = 0 and CRMTasks.userPK = @u and CRMTasks.FpCode = @fp order by CRMTasks.pk desc",
                "@u", PublicVars.userPK, "@fp", PublicVars.fpCode);
            timer1.Start();
        }

        /// <summary>Stops the refresh when the host window closes.</summary>
        public void CloseEveryThing()
        {
            timer1.Stop();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Without a selected row there is nothing to close.
            if (grid1.CurrentRow == null)
                return;
            // The pk comes from the hidden column of the current row, and erjaDateTime records
            // when the task was marked done.
            MainAction.Execute("update CRMTasks set finished = 1, erjaDateTime = @t where pk = @pk", PublicVars.publicConString,
                "@t", Class1.GetCurrentDate() + " " + Class1.GetCurrentTime(), "@pk", grid1["pk", grid1.CurrentRow.Index].Value);
            // Reloading drops the task from the grid, because the query lists only unfinished
            // tasks.
            GetInfoLoad();
        }
    }
}
