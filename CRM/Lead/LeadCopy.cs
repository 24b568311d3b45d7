/*
 * Copies or moves a lead from one work plan to another by inserting a new CRMTasks row under the
 * chosen plan, user, start date and time. The constructor records the source plan, contact,
 * current user, source task and description. Load fills the plan list, and picking a plan fills
 * the user list from that plan's first level, keeping that level's info in l for the save step.
 * The save button validates the choices and rejects a plan the contact already belongs to or one
 * that ends before the chosen date. It then inserts the task, and for a move it also removes the
 * old plan membership and closes the old task.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DevComponents.DotNetBar;

namespace CRM.Lead
{
    public partial class LeadCopy : Form
    {
        /// <summary>
        /// The source identifiers are stored before InitializeComponent runs and are only read
        /// later, by the save handler.
        /// </summary>
        public LeadCopy(long oldTarhKarPK,long oldContactPK,long currentUserPK,long oldTaskPK,string oldDescription)
        {
            this.oldTarhKarPK = oldTarhKarPK;
            this.oldContactPK = oldContactPK;
            this.currentUserPK = currentUserPK;
            this.oldTaskPK = oldTaskPK;
            this.oldDescription = oldDescription;
            InitializeComponent();
           
        }
        /// <summary>
        /// Builds one item for each active plan of the current fpCode, ordered by name, and appends
        /// it to whatever radDropDownList1 already holds. If no rows come back, the list stays
        /// empty and save stops at the plan check.
        /// </summary>
        private void Rad1_Refresh()
        {
            #region Rad1
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from crmTarhKar where active = 1 and fpCode = " + Public.PublicVars.fpCode + " order by name");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        RadListDataItem item1 = new RadListDataItem();

                        item1.Value = dt.Rows[i]["name"].ToString().Trim();
                        item1.Text = dt.Rows[i]["name"].ToString().Trim();
                        // The plan pk is kept as a string in Tag; every later use converts it back
                        // with Convert.ToInt64.
                        item1.Tag = dt.Rows[i]["pk"].ToString();
                        Font f1 = new Font("b traffic", 12, FontStyle.Bold);
                        item1.Font = f1;
                        radDropDownList1.Items.Add(item1);
                    }
                }
            }

            #endregion Rad1
            
        }
        private void LeadTransfer_Load(object sender, EventArgs e)
        {
            // The caption becomes the designer title followed by "-", the fp name, "-" and the
            // user name.
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;

            Rad1_Refresh();
            // Index 0 is the first designer item, whose Tag is "copy", so copy is the default
            // operation.
            radDropDownList3.SelectedIndex = 0;
            radDropDownList3.Focus();
        }


        private long oldTarhKarPK = 0;
        private long oldContactPK = 0;
        private long currentUserPK = 0;
        private long oldTaskPK = 0;
        private string oldDescription = string.Empty;
        /// <summary>
        /// Receives the array returned by GetCRMFirstLevelOfTarhkarInfo for the chosen plan. Only
        /// l[0] is read, as the first level's pk, and it drives the user list, the task's levelPK
        /// and the deadline days. Its elements stay null until a plan has been selected.
        /// </summary>
        private string[] l = new string[3];
        /// <summary>
        /// Nothing happens until the user confirms; answering No leaves the form open and
        /// unchanged.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {

            DialogResult d;
            d = MessageBox.Show("آیا مطمئن هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            if (d == DialogResult.Yes)
            {
                // An empty date or time is filled with the current one first, so the expiry query
                // and startDateTime below always get both parts.
                if (calendar1.GetDate() == string.Empty)
                {
                    calendar1.SetDate(Public.Class1.GetCurrentDate());
                }
                if (time1.GetTime() == string.Empty)
                {
                    time1.SetTime(Public.Class1.GetCurrentTime());
                }
                // The selections are checked in the order operation, plan, user, and the first
                // missing one ends the handler.
                if (this.radDropDownList3.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی، لطفا نوع عملیات را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    this.radDropDownList1.Focus();
                    return;
                }
                if (this.radDropDownList1.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی، لطفا طرح کار جدید را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    this.radDropDownList1.Focus();
                    return;
                }
                if (this.radDropDownList2.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی، لطفا کاربر مورد نظر را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    this.radDropDownList2.Focus();
                    return;
                }
                //------------ اگر این سرنخ عضو طرح کاری است که دارد کپی یا انتقال داده می شود 
                {
                    DataTable dt = new DataTable();
                    // The contact counts as already in the target plan if it has a row in
                    // CRMTarhKarContacts or in CRMTasks for that plan, and either match aborts the
                    // save.
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from CRMTarhKarContacts where contactPK = " + oldContactPK + " and tarhKarPK = " + Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag));
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("این سرنخ در حال حاضر عضو طرح کاری است که انتخاب کرده اید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        this.radDropDownList1.Focus();
                        return;
                    }
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from CRMTasks where contactPK = " + oldContactPK + " and tarhKarPK = " + Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag));
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("این سرنخ در حال حاضر عضو طرح کاری است که انتخاب کرده اید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        this.radDropDownList1.Focus();
                        return;
                    }
                }
                //------------ بررسی اینکه تاریخی که وارد شده از تاریخ انقضاء طرح کار جدید کمتر باشد و در غیر این صورت اخطار به کاربر 
                {
                    DataTable dt = new DataTable();
                    // A row comes back only when the target plan's etmamDate is earlier than the
                    // chosen date. Any row therefore means the start date is past the plan's end,
                    // and the save stops with focus on the date.
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from CRMTarhKar where etmamDate < '" + calendar1.GetDate().Replace("'", "''") + "' and  PK = " + Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag));
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("تاریخی که وارد کرده اید از تاریخ انقضاء این طرح کار بیشتر است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        this.calendar1.Focus();
                        return;
                    }
                }
                // The urgent checkbox is turned into 1 or 0 for the task's fori field.
                long c = 0;
                if (this.checkBox1.Checked == true)
                {
                    c = 1;
                }
                else
                {
                    c = 0;
                }
                Public.Class1 cs = new Public.Class1();
                // Copy: the new task starts unfinished and is assigned to the chosen plan, the
                // plan's first level l[0] and the chosen user. Its description names the source
                // plan and the acting user, then adds a newline and the old description. Trim
                // drops the trailing newline when oldDescription is empty.
                if (this.radDropDownList3.SelectedItem.Tag.ToString() == "copy")
                {
                    Public.DBManagement.MainDB.CRMTasks c_task = new Public.DBManagement.MainDB.CRMTasks();
                    c_task.CRMTasks_contactPK = oldContactPK;
                    c_task.CRMTasks_createDateTime = Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime();
                    c_task.CRMTasks_description = ("کپی شده از طرح کار " + cs.GetCRMTarhkarName(oldTarhKarPK) + " توسط " + Public.Class1.GetUserName(currentUserPK) + System.Environment.NewLine + oldDescription).Trim();
                    c_task.CRMTasks_finished = 0;
                    c_task.CRMTasks_fori = c;
                    c_task.CRMTasks_FpCode = Public.PublicVars.fpCode;
                    c_task.CRMTasks_levelPK = Convert.ToInt64(this.l[0]);
                    c_task.CRMTasks_startDateTime = this.calendar1.GetDate() + " " + this.time1.GetTime();
                    c_task.CRMTasks_tarhKarPK = Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag);
                    c_task.CRMTasks_userPK = Convert.ToInt64(this.radDropDownList2.SelectedItem.Tag);
                    c_task.CRMTasks_copiedOrMoved = "copy";
                    // A level deadline of 0 days means the task gets no deadline (empty string).
                    // Otherwise the days are added to the start date and time; for example, 3 days
                    // makes the deadline three days after the chosen start.
                    int deadTimeDays = cs.GetCRMLevelDeadTimeDays(Convert.ToInt64(this.l[0]));
                    if (deadTimeDays == 0)
                    {
                        c_task.CRMTasks_deadTime = string.Empty;
                    }
                    else
                    {
                        c_task.CRMTasks_deadTime = cs.AddDaysToDate(this.calendar1.GetDate() + " " + this.time1.GetTime(), deadTimeDays);
                    }
                    c_task.Insert(Public.PublicVars.publicConString);
                }
                // Move: inserts the same kind of task, tagged "move". It then deletes the
                // contact's membership in the old plan. If there was a source task (oldTaskPK >
                // 0), that task is marked finished, and its erja fields record the new user, level
                // and plan, along with a note naming both plans. When oldTaskPK is 0, only the
                // membership is removed.
                if (this.radDropDownList3.SelectedItem.Tag.ToString() == "move")
                {
                    Public.DBManagement.MainDB.CRMTasks c_task = new Public.DBManagement.MainDB.CRMTasks();
                    c_task.CRMTasks_contactPK = oldContactPK;
                    c_task.CRMTasks_createDateTime = Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime();
                    c_task.CRMTasks_description = ("انتقال داده شده از طرح کار " + cs.GetCRMTarhkarName(oldTarhKarPK) + " توسط " + Public.Class1.GetUserName(currentUserPK) + System.Environment.NewLine + oldDescription).Trim();
                    c_task.CRMTasks_finished = 0;
                    c_task.CRMTasks_fori = c;
                    c_task.CRMTasks_FpCode = Public.PublicVars.fpCode;
                    c_task.CRMTasks_levelPK = Convert.ToInt64(this.l[0]);
                    c_task.CRMTasks_startDateTime = this.calendar1.GetDate() + " " + this.time1.GetTime();
                    c_task.CRMTasks_tarhKarPK = Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag);
                    c_task.CRMTasks_userPK = Convert.ToInt64(this.radDropDownList2.SelectedItem.Tag);
                    c_task.CRMTasks_copiedOrMoved = "move";
                    int deadTimeDays = cs.GetCRMLevelDeadTimeDays(Convert.ToInt64(this.l[0]));
                    if (deadTimeDays == 0)
                    {
                        c_task.CRMTasks_deadTime = string.Empty;
                    }
                    else
                    {
                        c_task.CRMTasks_deadTime = cs.AddDaysToDate(this.calendar1.GetDate() + " " + this.time1.GetTime(), deadTimeDays);
                    }
                    c_task.Insert(Public.PublicVars.publicConString);
                    Public.DBManagement.MainAction.PublicIUD("delete from CRMTarhKarContacts where contactPK = " + oldContactPK + " and tarhkarPK = " + oldTarhKarPK);
                    if (oldTaskPK > 0)
                    {
                        // Single quotes in the note are doubled so they stay inside the SQL string
                        // literal.
                        Public.DBManagement.MainAction.PublicIUD("update crmtasks set finished = 1,erjaDateTime = '" + Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime() + "',erjaUserPK = " + Convert.ToInt64(this.radDropDownList2.SelectedItem.Tag) + ",erjaLevelPK = " + Convert.ToInt64(this.l[0]) + ",erjaTarhkarPK = " + Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag) + ",erjaDescription = '" + ("انتقال داده شده از طرح کار " + cs.GetCRMTarhkarName(oldTarhKarPK) + " به طرح کار " + cs.GetCRMTarhkarName(Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag)) + " توسط " + Public.Class1.GetUserName(currentUserPK) + System.Environment.NewLine + oldDescription).Trim().Replace("'", "''") + "' where PK = " + oldTaskPK);
                    }
                    
                }
                // After saving, the lead list and the lead card are refreshed through their static
                // _instance fields, so both must be set when this runs.
                Public.Class1.SuccessMessage();
                WindowsFormsControlLibrary1.CRM1.Lead.LeadList._instance.GetInfo(Public.PublicVars.userPK, Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime());
                WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2._instance.GetInfo();
                // A move also closes the LeadAction form before this form closes.
                if (this.radDropDownList3.SelectedItem.Tag.ToString() == "move")
                {
                    LeadAction._instance.Close();
                }
                this.Close();
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Each time the selected plan changes, the user list is rebuilt for that plan's first
        /// level.
        /// </summary>
        private void radDropDownList1_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            Public.Class1 cs = new Public.Class1();
            this.l = new string[3];
            this.l = cs.GetCRMFirstLevelOfTarhkarInfo(Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag));
            // The user list is cleared first so users from the previously chosen plan are not left
            // behind. If l[0] is null or empty, the list stays empty and save stops at the user
            // check.
            this.radDropDownList2.Items.Clear();
            if (this.l[0]!= null)
            {
                if (this.l[0] != string.Empty)
                {
                    DataTable dt = new DataTable();
                    Public.DBManagement.MainAction ma = new Public.DBManagement.MainAction();
                    // Only users whose CRMLevelsUsers link to this level is active are listed.
                    dt = ma.PublicSelectThread("select users.pk as userPK,* from CRMLevelsUsers inner join users on users.pk = CRMLevelsUsers.userPK where levelPK = " + this.l[0] + " and CRMLevelsUsers.active = 1",Public.PublicVars.publicConString);
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            RadListDataItem item1 = new RadListDataItem();
                            // The shown text is the name and family joined by a space and trimmed,
                            // so a blank family leaves just the name.
                            item1.Value = (dt.Rows[i]["name"].ToString().Trim() + " " + dt.Rows[i]["family"].ToString().Trim()).Trim();
                            item1.Text = (dt.Rows[i]["name"].ToString().Trim() + " " + dt.Rows[i]["family"].ToString().Trim()).Trim();
                            // The Tag holds the user pk, which becomes the new task's userPK and,
                            // on a move, the old task's erjaUserPK.
                            item1.Tag = dt.Rows[i]["userpk"].ToString();
                            Font f1 = new Font("b traffic", 12, FontStyle.Bold);
                            item1.Font = f1;
                            radDropDownList2.Items.Add(item1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pressing Enter moves focus forward through the fields in this order: operation, plan,
        /// user, date, time, urgent, save button.
        /// </summary>
        private void radDropDownList3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.radDropDownList1.Focus();
            }
        }

        private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.radDropDownList2.Focus();
            }
        }

        private void radDropDownList2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.calendar1.Focus();
            }
        }

        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.time1.Focus();
            }
        }

        private void time1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.checkBox1.Focus();
            }
        }

        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.buttonX1.Focus();
            }
        }

        /// <summary>
        /// Because KeyPreview is set, the form sees keys before the focused control. Escape closes
        /// the form without saving.
        /// </summary>
        private void LeadCopy_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            // F2 behaves exactly like clicking save, confirmation prompt included.
            if (e.KeyCode == Keys.F2)
            {
                this.buttonX1.PerformClick();
            }
        }

    }
}
