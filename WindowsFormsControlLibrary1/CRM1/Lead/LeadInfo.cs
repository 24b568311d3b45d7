using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Lead
{
    /// <summary>The lead of a campaign task: its details, and a button that defines the lead as a contact (Dossiers.Contacts.ContactsSimple1 converts it and hands the new state back through contactPK1, type1 and SetToolStripButton1Status).</summary>
    public class LeadInfo : UserControl
    {
        public static LeadInfo _instance;
        public long contactPK1;
        public string type1 = string.Empty;
        readonly TextBox textBox1;
        readonly ToolStripButton toolStripButton1;

        public LeadInfo()
        {
            _instance = this;
            textBox1 = new TextBox { Name = "textBox1", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
            toolStripButton1 = new ToolStripButton("ثبت به عنوان مخاطب") { Name = "toolStripButton1" };
            toolStripButton1.Click += toolStripButton1_Click;
            ToolStrip toolStrip1 = new ToolStrip { Dock = DockStyle.Top };
            toolStrip1.Items.Add(toolStripButton1);
            Controls.Add(textBox1);
            Controls.Add(toolStrip1);
        }

        /// <summary>Shows the contact contactPK1 and takes its type from the database.</summary>
        public void GetInfo()
        {
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk", "@pk", contactPK1);
            if (dt.Rows.Count == 0)
                return;
            DataRow r = dt.Rows[0];
            type1 = r["type"].ToString();
            textBox1.Text = (r["HAFamily"] + " " + r["HAName"] + " " + r["HOName"]).Trim() + Environment.NewLine + "موبایل: " + r["haMobile"] + "   تلفن: " + r["HAWorkTel"] + Environment.NewLine + "آدرس: " + r["HAWorkAddress"] + Environment.NewLine + r["description"];
            SetToolStripButton1Status();
        }

        /// <summary>Only a lead can still be defined as a contact.</summary>
        public void SetToolStripButton1Status()
        {
            toolStripButton1.Enabled = type1 == "lead";
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Dossiers.Contacts.ContactsSimple1.GetNewContactSource = "lead";
            Dossiers.Contacts.ContactsSimple1.GetFormSource = "tarhkar";
            Dossiers.Contacts.ContactsSimple1.GetNewContactOldPK = contactPK1;
            new Dossiers.Contacts.ContactsSimple1("shenasaee").ShowDialog();
        }
    }
}
