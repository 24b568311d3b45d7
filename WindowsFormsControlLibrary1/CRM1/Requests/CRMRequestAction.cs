/*
 * Lets a user work one listener request, which is a CRMTasksShenavar row. The constructor builds
 * the window and loads the task together with its contact's type and request name. It then fills
 * the read-only contact text and the note box. The toolbar button opens the contacts dialog for
 * the task's contact. The finish button saves the note, marks the task done and asks
 * CRMRequestsList to reload when that window is open. The static _instance is replaced by each new
 * window, so it points at the one constructed last.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Requests
{
    /// <summary>Handles one listener request: shows its contact, defines a lead as a contact (Dossiers.Contacts.ContactsSimple1 hands the new state back through contactPK1, type1 and SetToolStripButton1Status), and finishes the request with the user's note.</summary>
    public class CRMRequestAction : Form
    {
        /// <summary>
        /// Assigned by every constructor run, so when two windows are open it refers to the newer
        /// one.
        /// </summary>
        public static CRMRequestAction _instance;
        /// <summary>
        /// Loaded from the task's row. When the task is not found it keeps its default of 0, and
        /// type1 stays empty.
        /// </summary>
        public long contactPK1;
        public string type1 = string.Empty;
        readonly long requestTaskPK;
        readonly TextBox textBox1, textBox2;
        readonly ToolStripButton toolStripButton1;
        readonly Button buttonX1;

        public CRMRequestAction(long requestTaskPK)
        {
            _instance = this;
            this.requestTaskPK = requestTaskPK;
            Text = "درخواست شنونده";
            Size = new System.Drawing.Size(500, 400);
            StartPosition = FormStartPosition.CenterScreen;
            RightToLeft = RightToLeft.Yes;
            // KeyPreview lets the form's KeyDown see Escape even while a text box has focus.
            KeyPreview = true;
            textBox1 = new TextBox { Name = "textBox1", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
            textBox2 = new TextBox { Name = "textBox2", Dock = DockStyle.Bottom, Multiline = true, Height = 80 };
            buttonX1 = new Button { Name = "buttonX1", Dock = DockStyle.Bottom, Height = 35, Text = "پایان درخواست" };
            toolStripButton1 = new ToolStripButton("ثبت به عنوان مخاطب") { Name = "toolStripButton1" };
            buttonX1.Click += buttonX1_Click;
            toolStripButton1.Click += toolStripButton1_Click;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            // textBox1 is added first so that, as the Fill control, it takes the space left over
            // once the tool strip, the note box and the button have docked.
            Controls.Add(textBox1);
            Controls.Add(textBox2);
            Controls.Add(buttonX1);
            ToolStrip toolStrip1 = new ToolStrip { Dock = DockStyle.Top };
            toolStrip1.Items.Add(toolStripButton1);
            Controls.Add(toolStrip1);
            // The inner join on contacts returns no row for a task whose contact row is missing.
            // The left join on the request keeps the task when its request is missing, leaving
            // requestName as DBNull, which prints as empty.
            DataTable dt = MainAction.PublicSelectParams("select CRMTasksShenavar.*, CRMShenavarRequest.name as requestName, contacts.type from CRMTasksShenavar inner join contacts on contacts.pk = CRMTasksShenavar.contactPK left join CRMShenavarRequest on CRMShenavarRequest.pk = CRMTasksShenavar.requestPK where CRMTasksShenavar.pk = @pk", "@pk", requestTaskPK);
            // With no row the fields keep their defaults and ShowContact is not called.
            if (dt.Rows.Count > 0)
            {
                contactPK1 = Convert.ToInt64(dt.Rows[0]["contactPK"]);
                type1 = dt.Rows[0]["type"].ToString();
                textBox2.Text = dt.Rows[0]["description"].ToString();
                // Example: session 3 of a request named R gives the caption "جلسه 3 R".
                ShowContact("جلسه " + dt.Rows[0]["session"] + " " + dt.Rows[0]["requestName"]);
            }
        }

        void ShowContact(string request)
        {
            // The contact is reread by contactPK1 rather than taken from the task query, so it
            // shows the contact as it is stored now.
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk", "@pk", contactPK1);
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                // Trim only removes spaces at the ends: an empty family and HOName turn " Ali "
                // into "Ali". DBNull parts print as empty.
                textBox1.Text = request + Environment.NewLine + (r["HAFamily"] + " " + r["HAName"] + " " + r["HOName"]).Trim() + Environment.NewLine + "موبایل: " + r["haMobile"] + "   تلفن: " + r["HAWorkTel"] + Environment.NewLine + "آدرس: " + r["HAWorkAddress"];
            }
            // Called even when the contact row is missing, so the button still follows type1.
            SetToolStripButton1Status();
        }

        /// <summary>Only a lead can still be defined as a contact.</summary>
        public void SetToolStripButton1Status()
        {
            // An exact, case-sensitive match: an empty type or any other value disables the
            // button.
            toolStripButton1.Enabled = type1 == "lead";
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The three static settings are assigned before the dialog is built. ShowDialog then
            // blocks this window until the contacts dialog closes.
            Dossiers.Contacts.ContactsSimple1.GetNewContactSource = "lead";
            Dossiers.Contacts.ContactsSimple1.GetFormSource = "shenavar";
            Dossiers.Contacts.ContactsSimple1.GetNewContactOldPK = contactPK1;
            new Dossiers.Contacts.ContactsSimple1("shenasaee").ShowDialog();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // A blank or all-space note stops the finish and puts focus back in the note box.
            if (textBox2.Text.Trim() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی، لطفا نتیجه را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox2.Focus();
                return;
            }
            // ifnull keeps an existing createDateTime and writes the current date and time, joined
            // by a space, only when it is null. userPK is overwritten with the finishing user.
            MainAction.Execute("update CRMTasksShenavar set finished = 1, description = @d, userPK = @u, createDateTime = ifnull(createDateTime, @t) where pk = @pk", PublicVars.publicConString,
                "@d", textBox2.Text.Trim(), "@u", PublicVars.userPK, "@t", Class1.GetCurrentDate() + " " + Class1.GetCurrentTime(), "@pk", requestTaskPK);
            Class1.SuccessMessage();
            // The requests list is asked to reload only when its window exists.
            if (CRMRequestsList._instance != null)
                CRMRequestsList._instance.GetInfo("", false, "");
            Close();
        }
    }
}
