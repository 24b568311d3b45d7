/*
 * Edits the lead named by leadPK or defines a new one. Load fills the campaign box with the active
 * campaigns of the current fpCode and, for an existing lead, fills the text boxes; a campaign can
 * be chosen only for a new lead. Saving updates the contacts row or inserts a new one. When a
 * campaign is chosen for a new lead, it calls AddToTarhKar, which records the membership and may
 * open a first task.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

namespace CRM.Lead
{
    /// <summary>Defines or edits a lead (a contacts row of type 'lead', code 0, fpCode 0); a new lead can join a campaign, which gives it a task at the campaign's first stage.</summary>
    public partial class LeadDefine : Form
    {
        /// <summary>The lead to edit, set by the caller before ShowDialog; 0 defines a new one.</summary>
        public static long leadPK = 0;

        public LeadDefine()
        {
            InitializeComponent();
        }

        private void LeadDefine_Load(object sender, EventArgs e)
        {
            Text = Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
            comboBox1.DisplayMember = "name";
            comboBox1.ValueMember = "pk";
            comboBox1.DataSource = MainAction.PublicSelectParams("select pk, name from CRMTarhKar where active = 1 and fpCode = @fp order by name", "@fp", PublicVars.fpCode);
            // Nothing is selected at first, so a new lead joins a campaign only if the user picks
            // one.
            comboBox1.SelectedIndex = -1;
            comboBox1.Enabled = leadPK == 0;
            // The boxes are filled only when leadPK names a contacts row of type 'lead'.
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk and type = 'lead'", "@pk", leadPK);
            if (dt.Rows.Count > 0)
            {
                textBox1.Text = dt.Rows[0]["HAName"].ToString();
                textBox2.Text = dt.Rows[0]["HAFamily"].ToString();
                textBox3.Text = dt.Rows[0]["HOName"].ToString();
                textBox4.Text = dt.Rows[0]["haMobile"].ToString();
                textBox5.Text = dt.Rows[0]["HAWorkTel"].ToString();
                textBox6.Text = dt.Rows[0]["HAWorkAddress"].ToString();
                textBox7.Text = dt.Rows[0]["description"].ToString();
            }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // A lead needs a family name or a company name; a first name alone is refused.
            if (textBox2.Text.Trim() == string.Empty && textBox3.Text.Trim() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی، لطفا نام خانوادگی یا نام شرکت را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox2.Focus();
                return;
            }
            string now = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
            // One parameter list serves both the update and the insert. @now holds the date only
            // and is stored as createDate, while now, with the time, goes to the task.
            object[] values = { "@n", textBox1.Text.Trim(), "@f", textBox2.Text.Trim(), "@c", textBox3.Text.Trim(), "@m", textBox4.Text.Trim(), "@t", textBox5.Text.Trim(),
                "@a", textBox6.Text.Trim(), "@d", textBox7.Text.Trim(), "@u", PublicVars.userPK, "@now", Class1.GetCurrentDate(), "@pk", leadPK };
            if (leadPK > 0)
            {
                MainAction.Execute("update contacts set HAName = @n, HAFamily = @f, HOName = @c, haMobile = @m, HAWorkTel = @t, HAWorkAddress = @a, description = @d where pk = @pk", PublicVars.publicConString, values);
            }
            else
            {
                // The value Execute returns is used as the new lead's pk for the campaign link and
                // task.
                long pk = MainAction.Execute("insert into contacts (type, code, fpCode, relatedcrmContact, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, HAName, HAFamily, HOName, haMobile, HAWorkTel, HAWorkAddress, description, createUserPK, createDate) values ('lead', 0, 0, 0, 0, 0, 0, 0, 0, 0, @n, @f, @c, @m, @t, @a, @d, @u, @now)", PublicVars.publicConString, values);
                // Only this insert branch reads the campaign box, and the box is disabled when
                // editing.
                if (comboBox1.SelectedIndex != -1)
                    AddToTarhKar(pk, Convert.ToInt64(comboBox1.SelectedValue), now);
            }
            Class1.SuccessMessage();
            Close();
        }

        /// <summary>The lead joins the campaign, with a task at its first stage for one of that stage's users (the current user when among them), starting now.</summary>
        void AddToTarhKar(long contactPK, long tarhKarPK, string now)
        {
            Class1 cs = new Class1();
            // level[0] is the first stage's pk, or empty when the campaign has none.
            string[] level = cs.GetCRMFirstLevelOfTarhkarInfo(tarhKarPK);
            // The current user comes first among the stage's active users, then the lowest
            // CRMLevelsUsers pk.
            DataTable users = MainAction.PublicSelectParams("select userPK from CRMLevelsUsers where levelPK = @l and active = 1 order by userPK = @u desc, pk limit 1", "@l", level[0], "@u", PublicVars.userPK);
            // The membership row is written before the checks below, so the lead joins the
            // campaign even when no task can be made.
            MainAction.Execute("insert into CRMTarhKarContacts (contactPK, tarhkarPK) values (@c, @t)", PublicVars.publicConString, "@c", contactPK, "@t", tarhKarPK);
            if (level[0] == string.Empty || users.Rows.Count == 0)
                return;
            MainDB.CRMTasks task = new MainDB.CRMTasks();
            task.CRMTasks_contactPK = contactPK;
            task.CRMTasks_createDateTime = now;
            task.CRMTasks_startDateTime = now;
            task.CRMTasks_description = textBox7.Text.Trim();
            task.CRMTasks_FpCode = PublicVars.fpCode;
            task.CRMTasks_levelPK = Convert.ToInt64(level[0]);
            task.CRMTasks_tarhKarPK = tarhKarPK;
            task.CRMTasks_userPK = Convert.ToInt64(users.Rows[0]["userPK"]);
            int deadTimeDays = cs.GetCRMLevelDeadTimeDays(task.CRMTasks_levelPK);
            // With 0 deadline days deadTime stays empty; with 3, the deadline is now plus 3 days.
            task.CRMTasks_deadTime = deadTimeDays == 0 ? string.Empty : cs.AddDaysToDate(now, deadTimeDays);
            task.Insert(PublicVars.publicConString);
        }

        private void LeadDefine_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
            // F2 saves just as the button does, and KeyPreview makes it work from any box.
            if (e.KeyCode == Keys.F2)
                buttonX1.PerformClick();
        }
    }
}
