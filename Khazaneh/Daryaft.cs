/*
 * Handles the cheque part of a receipt form and the keyboard flow around it. Enter and Leave
 * handlers highlight the focused field in yellow, switch the tab control to the page that matches
 * each amount box, and some of them call CalcTotalPrice. KeyDown handlers chain focus through the
 * entry fields so data can be typed without a mouse. When the account number is left, earlier
 * cheque rows are looked up to preselect the bank and offer known shobe values. submit validates
 * the fields and then appends or overwrites a grid1 row depending on chequeStatus. TotalPriceCheck
 * then writes the sum of grid1's price tags into nTextBox2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Public.DBManagement;
using WindowsFormsControlLibrary1;
using UserManagement;
using Hesabdari;



namespace Khazaneh
{
    public partial class Daryaft : Form
    {
        #region "variables"
        /// <summary>
        /// Read in submit as combo1PK[comboBox1.SelectedIndex], so its order must match comboBox1's
        /// items one for one; otherwise the bank1 tag gets another bank's key or the index runs
        /// past the array.
        /// </summary>
        private long[] combo1PK;
        private long[] combo2PK;
        private long[] combo3PK;
        private string[] ashkhasType;
        /// <summary>
        /// Set to "checkNo", "hesabNo" or "shobe" when the Down key moves focus from the matching
        /// entry box into grid1 or listBox1, recording which field the user came from.
        /// </summary>
        private string wichCom;
        /// <summary>
        /// These static fields are shared by every Daryaft instance, so a value set by one form
        /// stays visible to any other instance until it is overwritten.
        /// </summary>
        public static string customerName;
        public static long customerPK;
        public static string source;
        public static string description;
        public static bool autoClose;
        public static long daryaftListPK;
        /// <summary>
        /// Decides what submit does with the entered cheque: "new" appends a grid1 row, and "edit"
        /// overwrites the current row and then switches back to "new". With any other value submit
        /// adds nothing to the grid but still clears the entry fields.
        /// </summary>
        private string chequeStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private NumericTextBox.NTextBox nTextBox2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private NumericTextBox.NTextBox nTextBox3;
        private System.Windows.Forms.Label label4;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem naqd;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem asnad;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem bank;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label7;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBox1;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.ComboBox comboBox2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private NumericTextBox.NTextBox nTextBox5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private NumericTextBox.NTextBox nTextBox6;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.ToolStripSeparator toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel6;
        private NumericTextBox.NTextBox nTextBox7;
        private System.Windows.Forms.Label label19;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem takhfif;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton5;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.ComboBox listBox1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem مشاهدهتاریخچهToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem مشاهدهصورتحسابToolStripMenuItem;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ToolStripSeparator تتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem اصلاحچکToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator تتاToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label21;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.Label label22;
        private WindowsFormsControlLibrary1.TShenavar tShenavar1;
        private System.Windows.Forms.Label label23;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton7;
        private System.Windows.Forms.ToolStripMenuItem راسچکهاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فرمراسچکToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private DevComponents.DotNetBar.ButtonX buttonX13;
        private DevComponents.DotNetBar.ButtonX buttonX12;
        private DevComponents.DotNetBar.ButtonX buttonX11;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private NumericTextBox.NTextBox nTextBox8;
        private System.Windows.Forms.Label label25;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private DevComponents.DotNetBar.ButtonX buttonX16;
        private System.Windows.Forms.Label label27;
        private NumericTextBox.NTextBox factorCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private System.Windows.Forms.Label label26;
        private NumericTextBox.NTextBox naqdiHesabdariCodeTxt;
        private NumericTextBox.NTextBox asnadHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX17;
        private System.Windows.Forms.Label label28;
        private NumericTextBox.NTextBox bankHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX18;
        private System.Windows.Forms.Label label29;
        private NumericTextBox.NTextBox takhfifHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX19;
        private System.Windows.Forms.Label label30;
        private DevComponents.DotNetBar.ButtonX buttonX20;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton2;
        private System.Windows.Forms.TextBox chequeDescriptionTxt;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank2;
        private System.Windows.Forms.DataGridViewTextBoxColumn price2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.DataGridViewTextBoxColumn checkNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn hesabNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn sarresidDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank1;
        private System.Windows.Forms.DataGridViewTextBoxColumn shobe;
        private System.Windows.Forms.DataGridViewTextBoxColumn price;
        private System.Windows.Forms.DataGridViewTextBoxColumn poshtNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn chequeDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn state;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        /// <summary>
        /// Stays 0 unless the dPK or the dPK/ashkhasType constructor supplies a value.
        /// </summary>
        private long dPK = 0;
        private long daryaftPK = 0;
        private System.Collections.ArrayList deletedCheques = new System.Collections.ArrayList();
        private double bedBesStatus = 0;
        string sanadCode = string.Empty;
        private long oldCustomerPK = 0;
        private long oldSandoqPK = 0;
        /// <summary>
        /// Stays 0 unless the double constructor supplies it.
        /// </summary>
        private double defPrice = 0;
        private System.ComponentModel.IContainer components = null;
        #endregion
        public Daryaft()
        {
            InitializeComponent();
        }
        /// <summary>
        /// dPK is assigned before InitializeComponent, so it is already set while the designer code
        /// runs.
        /// </summary>
        public Daryaft(long dPK)
        {
            this.dPK = dPK;
            InitializeComponent();
        }
        /// <summary>
        /// defPrice is stored before InitializeComponent; dPK keeps its default of 0 here.
        /// </summary>
        public Daryaft(double defPrice)
        {
            this.defPrice = defPrice;
            InitializeComponent();
        }
        /// <summary>
        /// Both values are stored before InitializeComponent; ashkhasType is left null by every
        /// other constructor.
        /// </summary>
        public Daryaft(long dPK, string[] ashkhasType)
        {
            this.dPK = dPK;
            this.ashkhasType = ashkhasType;
            InitializeComponent();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
        private void tabControl1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Focusing the cash amount switches tabControl1 to the naqd page, and SelectAll lets a new
        /// amount replace the old one as it is typed.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = this.tabControl1.Tabs["naqd"];
            nTextBox1.BackColor = Color.Yellow;
            nTextBox1.Focus();
            nTextBox1.SelectAll();
        }
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.Focus();
            textBox1.BackColor = Color.Yellow;
        }
        /// <summary>
        /// Shows the asnad page. It does not select the text, so the total written here by
        /// TotalPriceCheck stays unselected.
        /// </summary>
        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = this.tabControl1.Tabs["asnad"];
            nTextBox2.BackColor = Color.Yellow;
            nTextBox2.Focus();
        }
        /// <summary>
        /// Same pattern as nTextBox1_Enter, for the bank page.
        /// </summary>
        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = this.tabControl1.Tabs["bank"];
            nTextBox3.BackColor = Color.Yellow;
            nTextBox3.Focus();
            nTextBox3.SelectAll();
        }
        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }
        private void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;
        }
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.Yellow;
        }
        /// <summary>
        /// listBox1 only has items when textBox3_Leave found more than one distinct shobe for the
        /// account, so the drop-down appears only when there is a real choice.
        /// </summary>
        private void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;
            if (listBox1.Items.Count > 0)
            {
                listBox1.Visible = true;
            }
        }
        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }
        /// <summary>
        /// Leaving the cash amount calls CalcTotalPrice so the amount just typed is taken into
        /// account; nTextBox3_Leave does the same for the bank amount.
        /// </summary>
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
            this.CalcTotalPrice();
        }
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }
        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }
        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
            this.CalcTotalPrice();
        }
        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }
        /// <summary>
        /// Uses the account number to prefill the cheque fields from earlier cheque rows. The text
        /// is trimmed and single quotes are doubled so it can sit inside the SQL string literal.
        /// </summary>
        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;

            DataTable dt = new System.Data.DataTable();
            // Only the first matching row's bank key is used; its name from bank2 is then selected
            // in comboBox1.
            dt = MainAction.PublicSelect("select bank from cheque where hesab = '" + this.textBox3.Text.Trim().Replace("'", "''") + "'");
            if (dt.Rows.Count >= 1)
            {
                DataTable dt2 = new System.Data.DataTable();
                dt2 = MainAction.PublicSelect("select name from bank2 where pk = " + dt.Rows[0]["bank"]);
                if (dt2.Rows.Count >= 1)
                {
                    comboBox1.SelectedItem = dt2.Rows[0]["name"].ToString();
                }
            }

            // Three outcomes by distinct shobe count. None clears listBox1. One is copied straight
            // into textBox4. Several are loaded into listBox1 for textBox4_Enter to show; for
            // example, two earlier cheques from branches A and B give a two-item list and leave
            // textBox4 untouched.
            dt = MainAction.PublicSelect("select distinct shobe from cheque where hesab = '" + this.textBox3.Text.Trim().Replace("'", "''") + "'");
            if (dt.Rows.Count < 1)
            {
                listBox1.Items.Clear();
            }
            else
            {
                if (dt.Rows.Count == 1)
                {
                    this.textBox4.Text = dt.Rows[0]["shobe"].ToString();
                    listBox1.Items.Clear();
                }
                else
                {
                    listBox1.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        listBox1.Items.Add(dt.Rows[i]["shobe"].ToString());
                    }

                }
            }
        }
        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;
        }
        /// <summary>
        /// The list stays visible when focus has moved into it, so a shobe can still be picked.
        /// Otherwise it is hidden along with the field.
        /// </summary>
        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
            if (listBox1.Focused)
            {
            }
            else
                listBox1.Visible = false;
        }
        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
        }
        /// <summary>
        /// Return from the cash amount moves on to comboBox3.
        /// </summary>
        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
                comboBox3.Focus();
        }
        /// <summary>
        /// Down goes to comboBox3 only when the cash amount is above zero; a zero amount skips
        /// ahead to the cheque total.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (Convert.ToDouble(nTextBox1.SimpleText) > 0)
                    comboBox3.Focus();
                else
                    nTextBox2.Focus();
            }
            // F4 fills the cash amount with the absolute value held in label18.Tag, so a negative
            // stored balance is entered as a positive amount. The key is ignored while the tag is
            // null or empty.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label18.Tag) != string.Empty)
            {
                nTextBox1.Tag = Math.Abs(Convert.ToDouble(label18.Tag));
                nTextBox1.Text = nTextBox1.Tag.ToString();
                nTextBox1.Focus();
            }
            // F3 takes label34's text up to the first space, strips thousands separators and uses
            // the absolute value; for example "1,250,000 xyz" becomes 1250000. Tag is set first,
            // and Text is then copied from it.
            if (e.KeyCode == Keys.F3)
            {
                if (label34.Text != string.Empty)
                {
                    nTextBox1.Tag = Math.Abs(Convert.ToDouble(label34.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox1.Text = nTextBox1.Tag.ToString();
                    nTextBox1.Focus();
                }
            }
        }

        /// <summary>
        /// Up goes back to nTextBox7, while Return or Down moves to buttonX1.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                nTextBox7.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                buttonX1.Focus();
            }
        }
        /// <summary>
        /// Left or Return enters the cheque fields at textBox2, and Up and Down move between the
        /// amount boxes.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                nTextBox1.Focus();
            }
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Return)
            {
                textBox2.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                nTextBox3.Focus();
            }
        }
        /// <summary>
        /// Return moves to comboBox2 and selects its first entry. The empty catch stops an empty
        /// comboBox2 from raising an exception when index 0 is set.
        /// </summary>
        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboBox2.Focus();
                try
                {
                    comboBox2.SelectedIndex = 0;
                }
                catch { }
            }
            if (e.KeyCode == Keys.Up)
                nTextBox2.Focus();
            if (e.KeyCode == Keys.Down)
            {
                nTextBox7.Focus();
                nTextBox7.Select();
            }
        }
        /// <summary>
        /// Down jumps into grid1 and records "checkNo" in wichCom; Return and Up both continue to
        /// textBox3.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid1.Focus();
                wichCom = "checkNo";
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up)
            {
                textBox3.Focus();
            }
        }
        /// <summary>
        /// Down jumps into grid1 and records "hesabNo"; Return and Up continue to textBox6.
        /// </summary>
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid1.Focus();
                wichCom = "hesabNo";
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up)
            {
                textBox6.Focus();
            }
        }
        /// <summary>
        /// Return or Up moves from the due date to chequeDescriptionTxt.
        /// </summary>
        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up)
                chequeDescriptionTxt.Focus();
        }
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox4.Focus();
            }
        }
        /// <summary>
        /// Down enters listBox1 when it holds shobe values and grid1 otherwise. wichCom becomes
        /// "shobe" either way.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (listBox1.Items.Count > 0)
                {
                    listBox1.Enabled = true;
                    listBox1.Focus();
                    listBox1.Select();
                }
                else
                    grid1.Focus();
                wichCom = "shobe";
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up)
            {
                nTextBox4.Focus();
            }
        }
        /// <summary>
        /// Turns the entry fields into one grid1 row. It validates first, then fills or overwrites
        /// a row according to chequeStatus, clears the fields and recomputes the cheque total. Any
        /// failed check shows a message, focuses the offending field and returns before the grid is
        /// touched.
        /// </summary>
        private void submit()
        {
            try
            {
                // Row index that the edit branches overwrite.
                int a;

                #region "validation"
                if (this.textBox2.Text == string.Empty)
                {
                    MessageBox.Show("لطفا شماره چک را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox2.Focus();
                    return;
                }
                if (this.textBox3.Text == string.Empty)
                {
                    MessageBox.Show("لطفا شماره حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox3.Focus();
                    return;
                }
                if (calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("لطفا تاریخ سررسید چک را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    calendar2.Focus();
                    return;
                }
                if (comboBox1.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا بانک چک را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    comboBox1.Focus();
                    return;
                }
                if (textBox4.Text == string.Empty)
                    textBox4.Text = "";

                if (chequeDescriptionTxt.Text == string.Empty)
                    chequeDescriptionTxt.Text = "";
                if (textBox6.Text == string.Empty)
                    textBox6.Text = "";
                // Rejects a missing or zero amount. The numeric check runs only after the empty
                // check, because the || operator short-circuits.
                if (nTextBox4.Text == string.Empty || Convert.ToDouble(nTextBox4.Text.Trim()) == 0)
                {
                    MessageBox.Show("لطفا مبلغ چک را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    nTextBox4.Focus();
                    return;
                }
                // Duplicate check for new cheques only: a row with the same trimmed cheque number
                // and the same due date blocks the add. The same number with a different due date
                // is accepted.
                if (chequeStatus == "new")
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (grid1["checkNo", i].Value.ToString().Trim() == textBox2.Text.Trim() && grid1["sarresiddate", i].Value.ToString() == calendar2.GetDate())
                        {
                            MessageBox.Show("این چک در لیست زیر ثبت شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            textBox2.Focus();
                            return;
                        }
                    }
                }
                #endregion

                if (textBox4.Tag == null)
                    textBox4.Text = "0";

                #region "fill datagrid"

                // a stays 0 unless the grid has more than one row; with exactly one row, row 0 is
                // that row anyway.
                a = 0;
                if (grid1.Rows.Count > 1)
                    a = grid1.CurrentCell.RowIndex;
                // After Rows.Add every cell is written at index Rows.Count - 1. The bank1 tag
                // keeps the bank's key from combo1PK, and the price tag keeps the plain number
                // from SimpleText while Value shows the typed text. TotalPriceCheck sums those
                // price tags.
                if (chequeStatus == "new")
                {
                    grid1.Rows.Add();
                    grid1["checkNo", grid1.Rows.Count - 1].Value = textBox2.Text.Trim();
                    grid1["hesabNo", grid1.Rows.Count - 1].Value = textBox3.Text.Trim();
                    grid1["sarresidDate", grid1.Rows.Count - 1].Value = calendar2.GetDate();
                    grid1["bank1", grid1.Rows.Count - 1].Tag = combo1PK[comboBox1.SelectedIndex];
                    grid1["bank1", grid1.Rows.Count - 1].Value = comboBox1.SelectedItem;
                    grid1["shobe", grid1.Rows.Count - 1].Tag = textBox4.Text;
                    grid1["shobe", grid1.Rows.Count - 1].Value = textBox4.Text;
                    grid1["poshtNo", grid1.Rows.Count - 1].Value = textBox6.Text;
                    grid1["chequeDescription", grid1.Rows.Count - 1].Value = chequeDescriptionTxt.Text.Trim();
                    grid1["price", grid1.Rows.Count - 1].Tag = nTextBox4.SimpleText;
                    grid1["price", grid1.Rows.Count - 1].Value = nTextBox4.Text.Trim();
                    grid1["edited", grid1.Rows.Count - 1].Value = "add";
                }
                else if (chequeStatus == "edit" && grid1["state", grid1.CurrentCell.RowIndex].Value == null)
                {
                    grid1["checkNo", a].Value = textBox2.Text.Trim();
                    grid1["hesabNo", a].Value = textBox3.Text.Trim();
                    grid1["sarresidDate", a].Value = calendar2.GetDate();
                    grid1["bank1", a].Tag = combo1PK[comboBox1.SelectedIndex];
                    grid1["bank1", a].Value = comboBox1.SelectedItem;
                    grid1["shobe", a].Tag = textBox4.Text;
                    grid1["shobe", a].Value = textBox4.Text;
                    grid1["poshtNo", a].Value = textBox6.Text;
                    grid1["chequeDescription", a].Value = chequeDescriptionTxt.Text.Trim();
                    grid1["price", a].Tag = nTextBox4.SimpleText;
                    grid1["price", a].Value = nTextBox4.Text.Trim();
                    grid1["edited", a].Value = "add";

                    // Both edit branches set comboBox1.Tag to "-1" and return chequeStatus to
                    // "new", so the next submit appends again unless edit mode is entered once
                    // more.
                    comboBox1.Tag = "-1";
                    this.chequeStatus = "new";
                }

                else if (chequeStatus == "edit" && grid1["state", grid1.CurrentCell.RowIndex].Value != null)
                {
                    grid1["checkNo", a].Value = textBox2.Text.Trim();
                    grid1["hesabNo", a].Value = textBox3.Text.Trim();
                    grid1["sarresidDate", a].Value = calendar2.GetDate();
                    grid1["bank1", a].Tag = combo1PK[comboBox1.SelectedIndex];
                    grid1["bank1", a].Value = comboBox1.SelectedItem;
                    grid1["shobe", a].Tag = textBox4.Text;
                    grid1["shobe", a].Value = textBox4.Text;
                    grid1["poshtNo", a].Value = textBox6.Text;
                    grid1["chequeDescription", a].Value = chequeDescriptionTxt.Text.Trim();
                    grid1["price", a].Tag = nTextBox4.SimpleText;
                    grid1["price", a].Value = nTextBox4.Text.Trim();
                    grid1["edited", a].Value = "edited";
                    comboBox1.Tag = "-1";
                    this.chequeStatus = "new";
                }
                // After an append, the current cell moves to the new last row, so a later edit
                // through a starts from there.
                if (chequeStatus == "new")
                    grid1.CurrentCell = grid1["checkno", grid1.Rows.Count - 1];
                #endregion

                #region "clear controls"
                // The fields are cleared and focus returns to the cheque number, ready for the
                // next cheque. TotalPriceCheck then writes the new sum into nTextBox2.
                textBox2.Text = string.Empty;
                textBox3.Text = string.Empty;
                textBox4.Text = string.Empty;
                textBox6.Text = string.Empty;
                nTextBox4.Text = string.Empty;
                chequeDescriptionTxt.Text = string.Empty;
                this.calendar2.ClearDate();
                textBox2.Focus();
                TotalPriceCheck();
                #endregion
            }
            catch (Exception r)
            {
                MessageBox.Show(r.Message);
            }
        }
        private void TotalPriceCheck()
        {
            nTextBox2.Text = "0";
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                nTextBox2.Text = Convert.ToString(Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(grid1["price", i].Tag));
            }
        }
    }
}
