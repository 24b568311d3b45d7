/*
 * Works one row of CRMTasks in a window. The constructor keeps the task key, and Load reads the
 * task with its campaign and stage names, then fills the lead panel and the header. Finishing and
 * referring both run FinishTask, which may insert the next stage's task, marks this one finished,
 * refreshes any open lead list and card, and closes. Copy or move runs LeadCopy as a modal dialog,
 * and this window then closes if the task is finished by then.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

namespace CRM.Lead
{
    /// <summary>Works one campaign task (CRMTasks) of a lead: shows the lead, finishes the task, refers it to the campaign's next stage, or copies or moves the lead to another campaign (LeadCopy).</summary>
    public partial class LeadAction : Form
    {
        public static LeadAction _instance;
        private long taskPK;
        /// <summary>
        /// The task row read in Load, with tarhKarName, levelName and radif added; it is null until
        /// Load finds the row, and every button handler reads it.
        /// </summary>
        private DataRow task;

        public LeadAction(long taskPK)
        {
            _instance = this;
            this.taskPK = taskPK;
            InitializeComponent();
        }

        private void LeadAction_Load(object sender, EventArgs e)
        {
            Text = Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
            // radif falls back to 0 when the task has no matching stage, so a referral from it
            // goes to the campaign's first stage with radif above 0.
            DataTable dt = MainAction.PublicSelectParams("select CRMTasks.*, CRMTarhKar.name as tarhKarName, CRMLevels.name as levelName, ifnull(CRMLevels.radif, 0) as radif from CRMTasks left join CRMTarhKar on CRMTarhKar.pk = CRMTasks.tarhKarPK left join CRMLevels on CRMLevels.pk = CRMTasks.levelPK where CRMTasks.pk = @pk", "@pk", taskPK);
            if (dt.Rows.Count == 0)
            {
                Close();
                return;
            }
            task = dt.Rows[0];
            leadInfo1.contactPK1 = Convert.ToInt64(task["contactPK"]);
            leadInfo1.GetInfo();
            label1.Text = task["tarhKarName"] + " - " + task["levelName"] + "   شروع: " + task["startDateTime"] + "   مهلت: " + task["deadTime"] + Environment.NewLine + task["description"];
        }

        /// <summary>Closes the task with the user's result; with a next stage, also gives the lead a task there for one of its users.</summary>
        void FinishTask(bool toNextLevel)
        {
            // Both finishing and referring require a result. It becomes the closed task's
            // erjaDescription and, on referral, the new task's description.
            if (textBox1.Text.Trim() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی، لطفا نتیجه پیگیری را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox1.Focus();
                return;
            }
            string now = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
            long levelPK = 0, userPK = 0;
            if (toNextLevel)
            {
                // Takes the lowest radif above this task's, among stages of the same campaign that
                // have an active user; the inner join skips stages without one. Within that stage
                // the current user comes first, then the lowest CRMLevelsUsers pk. Example: from
                // radif 2, if stage 3 has no active user and stage 5 has the current user, the new
                // task goes to stage 5 and the current user.
                DataTable dt = MainAction.PublicSelectParams("select CRMLevels.pk, CRMLevelsUsers.userPK from CRMLevels inner join CRMLevelsUsers on CRMLevelsUsers.levelPK = CRMLevels.pk and CRMLevelsUsers.active = 1 where CRMLevels.tarhKarPK = @t and CRMLevels.radif > @r order by CRMLevels.radif, CRMLevelsUsers.userPK = @u desc, CRMLevelsUsers.pk limit 1",
                    "@t", task["tarhKarPK"], "@r", task["radif"], "@u", PublicVars.userPK);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("این طرح کار مرحله بعدی با کاربر فعال ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                levelPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                userPK = Convert.ToInt64(dt.Rows[0]["userPK"]);
                Class1 cs = new Class1();
                MainDB.CRMTasks next = new MainDB.CRMTasks();
                next.CRMTasks_contactPK = Convert.ToInt64(task["contactPK"]);
                next.CRMTasks_createDateTime = now;
                next.CRMTasks_startDateTime = now;
                next.CRMTasks_description = textBox1.Text.Trim();
                next.CRMTasks_FpCode = PublicVars.fpCode;
                next.CRMTasks_levelPK = levelPK;
                next.CRMTasks_tarhKarPK = Convert.ToInt64(task["tarhKarPK"]);
                next.CRMTasks_userPK = userPK;
                int deadTimeDays = cs.GetCRMLevelDeadTimeDays(levelPK);
                // A stage with 0 deadline days leaves deadTime empty; otherwise the deadline is
                // now plus that many days.
                next.CRMTasks_deadTime = deadTimeDays == 0 ? string.Empty : cs.AddDaysToDate(now, deadTimeDays);
                next.Insert(PublicVars.publicConString);
            }
            // The next task is inserted before this one is marked finished. When only finishing,
            // levelPK, userPK and erjaTarhkarPK stay 0.
            MainAction.Execute("update CRMTasks set finished = 1, erjaDateTime = @now, erjaDescription = @d, erjaLevelPK = @l, erjaUserPK = @u, erjaTarhkarPK = @t where pk = @pk", PublicVars.publicConString,
                "@now", now, "@d", textBox1.Text.Trim(), "@l", levelPK, "@u", userPK, "@t", toNextLevel ? task["tarhKarPK"] : 0, "@pk", taskPK);
            Class1.SuccessMessage();
            RefreshLists();
            Close();
        }

        static void RefreshLists()
        {
            // Each list is refreshed only when its instance exists; the lead list gets the current
            // user and the current date-time.
            if (WindowsFormsControlLibrary1.CRM1.Lead.LeadList._instance != null)
                WindowsFormsControlLibrary1.CRM1.Lead.LeadList._instance.GetInfo(PublicVars.userPK, Class1.GetCurrentDate() + " " + Class1.GetCurrentTime());
            if (WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2._instance != null)
                WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2._instance.GetInfo();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            FinishTask(false);
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            FinishTask(true);
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until LeadCopy returns; LeadCopy gets the campaign, lead, current
            // user, this task and its description.
            new LeadCopy(Convert.ToInt64(task["tarhKarPK"]), Convert.ToInt64(task["contactPK"]), PublicVars.userPK, taskPK, task["description"].ToString()).ShowDialog();
            // Mono drops LeadCopy's Close of this window while its dialog runs; a move has closed the task, so the window closes here.
            if (!IsDisposed && Convert.ToInt64(MainAction.PublicScalarParams("select ifnull(finished, 0) from CRMTasks where pk = @pk", "@pk", taskPK)) == 1)
                Close();
        }

        private void LeadAction_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape closes it whichever control has focus.
            if (e.KeyCode == Keys.Escape)
                Close();
        }
    }
}
