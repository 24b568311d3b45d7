/*
 * Code behind a Windows Forms payment screen that collects cash, bank and cheque amounts in three
 * grids. combo2_Refresh and combo3_Refresh load bank names from the bank1 table into comboBox2 and
 * comboBox3, limited to the banks the current user may use. Each load also fills a long array in
 * the same order as the combo items, so a combo's SelectedIndex can be turned into a bank pk.
 * submit2 checks the cheque input fields and writes one row into grid2, keeping the bank pk and
 * the plain amount in cell Tags and the display text in cell Values. The totalling methods read
 * those Tags, and SetShenavarElements collects the person, bank and sandoq pks and passes them to
 * tShenavar1. combo3_Refresh must have filled combo3PK before submit2 runs, because submit2
 * indexes combo3PK with comboBox3.SelectedIndex.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Data;
using DevComponents.DotNetBar;

namespace Khazaneh
{
    public partial class Pardakht : Form
    {
        #region vars

        /// <summary>
        /// Of the constructors shown, only Pardakht(int) sets this, so it stays 0 when the form is
        /// built any other way.
        /// </summary>
        long dCode = 0;

        /// <summary>
        /// Set by Pardakht(long) and Pardakht(long, string[]); the other two constructors leave it
        /// at 0.
        /// </summary>
        long dPK = 0;

        string status = string.Empty;

        /// <summary>
        /// Only the two-argument constructor assigns this array, so with every other constructor it
        /// stays null.
        /// </summary>
        string[] ashkhasType;

        System.Collections.ArrayList deletedCheques1 = new System.Collections.ArrayList();
        System.Collections.ArrayList deletedCheques2 = new System.Collections.ArrayList();

        long pardakhtPK = 0;

        /// <summary>
        /// Holds the bank pk for each comboBox2 item, in the same order, so combo2PK[i] is the pk
        /// behind comboBox2.Items[i].
        /// </summary>
        long[] combo2PK;
        /// <summary>
        /// Read by SetShenavarElements through comboBox4.SelectedIndex, so it must stay in the same
        /// order as comboBox4's items.
        /// </summary>
        long[] combo4PK;
        /// <summary>
        /// Holds the bank pk for each comboBox3 item, filled by combo3_Refresh; submit2 reads it to
        /// store a cheque's bank pk in the bank2 cell Tag.
        /// </summary>
        long[] combo3PK;

        double bedBesStatus = 0;

        string wichCom = "";

        #endregion

        /// <summary>
        /// These fields are static, so they belong to the type and not to one form instance: a
        /// value written through one Pardakht can be read by every other Pardakht and by outside
        /// code until it is overwritten.
        /// </summary>
        public static string customerName;
        public static long customerPK;

        public static long chequePK;
        public static string chequeNumber;

        public static long pardakhtListPK;

        public static System.Collections.ArrayList chequesPK;
        public static System.Collections.ArrayList chequesNumber;

        public static string description;
        public static string source;

        public static bool autoClose;

        string sanadCode = string.Empty;
        long oldCustomerPK = 0;
        long oldSandoqPK = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// submit2 checks this for "new" (append a grid2 row) or "edit" (overwrite the current
        /// row); any other value skips both the duplicate checks and the row write.
        /// </summary>
        private string chequeStatus;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label12;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private System.Windows.Forms.Label label11;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private NumericTextBox.NTextBox nTextBox5;
        private System.Windows.Forms.Label label10;
        private DevComponents.DotNetBar.TabItem asnad1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private NumericTextBox.NTextBox nTextBox3;
        private System.Windows.Forms.Label label4;
        private NumericTextBox.NTextBox nTextBox2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.Label label3;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem naqd;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private System.Windows.Forms.ComboBox comboBox2;
        private DevComponents.DotNetBar.TabItem bank;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private NumericTextBox.NTextBox nTextBox6;
        private System.Windows.Forms.Label label13;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label16;
        private NumericTextBox.NTextBox nTextBox7;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label18;
        private WindowsFormsControlLibrary1.Calendar calendar3;
        private DevComponents.DotNetBar.TabItem asnad2;
        private NumericTextBox.NTextBox nTextBox8;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.Label label8;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem takhfif;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel7;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton5;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem صورتحسابشخصToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator ssToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem25;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label25;
        private WindowsFormsControlLibrary1.TShenavar tShenavar1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ToolStripMenuItem راسچکهاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فرمراسگیریچکهاToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator بToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private DevComponents.DotNetBar.ButtonX buttonX13;
        private DevComponents.DotNetBar.ButtonX buttonX12;
        private DevComponents.DotNetBar.ButtonX buttonX11;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private NumericTextBox.NTextBox nTextBox9;
        private System.Windows.Forms.Label label27;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private DevComponents.DotNetBar.ButtonX buttonX16;
        private System.Windows.Forms.Label label28;
        private NumericTextBox.NTextBox factorCodeTxt;
        private NumericTextBox.NTextBox naqdiHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private System.Windows.Forms.Label label29;
        private NumericTextBox.NTextBox asnadHesabdariCustomerCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX17;
        private System.Windows.Forms.Label label30;
        private NumericTextBox.NTextBox asnadHesabdariUSCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private System.Windows.Forms.Label label31;
        private NumericTextBox.NTextBox bankHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX18;
        private System.Windows.Forms.Label label32;
        private NumericTextBox.NTextBox takhfifHesabdariCodeTxt;
        private DevComponents.DotNetBar.ButtonX buttonX19;
        private System.Windows.Forms.Label label33;
        private DevComponents.DotNetBar.ButtonX buttonX20;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TextBox chequeDescriptionTxt;
        private System.Windows.Forms.Label label34;
        private NumericTextBox.NTextBox nTextBox10;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank3;
        private System.Windows.Forms.DataGridViewTextBoxColumn karmozd3;
        private System.Windows.Forms.DataGridViewTextBoxColumn price3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem فرمراسچکToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.DataGridViewTextBoxColumn checkNo2;
        private System.Windows.Forms.DataGridViewTextBoxColumn hesabNo2;
        private System.Windows.Forms.DataGridViewTextBoxColumn sarresidDate2;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank2;
        private System.Windows.Forms.DataGridViewTextBoxColumn price2;
        private System.Windows.Forms.DataGridViewTextBoxColumn poshtNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn chequeDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk2;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited2;
        private System.Windows.Forms.DataGridViewTextBoxColumn state2;
        private System.Windows.Forms.DataGridViewTextBoxColumn lock2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.DataGridViewTextBoxColumn checkNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn hesabNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn sarresidDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank1;
        private System.Windows.Forms.DataGridViewTextBoxColumn shobe;
        private System.Windows.Forms.DataGridViewTextBoxColumn price;
        private System.Windows.Forms.DataGridViewTextBoxColumn poshtNo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn chequeDescription1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited;
        private System.Windows.Forms.DataGridViewTextBoxColumn state;

        /// <summary>
        /// Builds the form with dPK and dCode both left at 0.
        /// </summary>
        public Pardakht()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Stores the long key before the controls are created.
        /// </summary>
        public Pardakht(long dPK)
        {
            this.dPK = dPK;
            this.InitializeComponent();
        }

        /// <summary>
        /// Overload resolution picks this constructor for an int argument and Pardakht(long) for a
        /// long one: new Pardakht(5) fills dCode, while new Pardakht(5L) fills dPK.
        /// </summary>
        public Pardakht(int dCode)
        {
            this.dCode = dCode;
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets both the key and the ashkhasType array before the controls are created.
        /// </summary>
        public Pardakht(long dPK, string[] ashkhasType)
        {
            this.ashkhasType = ashkhasType;
            this.dPK = dPK;
            this.InitializeComponent();
        }

        /// <summary>
        /// Reloads comboBox2 with the current fiscal code's banks, ordered by priority and then
        /// name, and rebuilds combo2PK to match. The WHERE suffix is made from the user's permitted
        /// bank list, unless the nobody-has-access-default check returns true, in which case no
        /// bank filter is added.
        /// </summary>
        private void combo2_Refresh()
        {
            string tempStr = string.Empty;
            // When this returns true, tempStr stays empty and every bank1 row for the fpCode is
            // listed.
            if (Public.Class1.UserHasBankAccess_NobodyHasAccessDefault())
            {
            }
            else
            {
                System.Collections.ArrayList banksPK = new System.Collections.ArrayList();
                banksPK = Public.Class1.UserHasBankAccess_BankList(Public.PublicVars.userPK);
                // An empty permission list adds " and 1 = 0", which no row satisfies, so the user
                // sees no banks at all.
                if (banksPK.Count == 0)
                    tempStr = " and 1 = 0";
                else if (banksPK.Count == 1)
                    tempStr = " and pk = " + banksPK[0];
                else
                {
                    // Several permitted banks are ORed together inside parentheses so they do not
                    // bind to the fpCode condition; for example, pks 3 and 7 give " and ( pk = 3
                    // or pk = 7)".
                    tempStr = " and (";
                    for (int i = 0; i < banksPK.Count; i++)
                    {
                        if (i == 0)
                            tempStr += " pk = " + banksPK[i];
                        else
                            tempStr += " or pk = " + banksPK[i];
                    }
                    tempStr += ")";
                }
            }

            // The items are cleared before the query. If the query returns no rows, the method
            // returns with an empty combo and combo2PK still holding whatever it held before.
            comboBox2.Items.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where fpCode = " + Public.PublicVars.fpCode + " " + tempStr + " order by priority,name");
            if (dt.Rows.Count < 1)
                return;
            combo2PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox2.Items.Add(dt.Rows[i]["name"].ToString());
                // The array slot uses the same i as the item just added, which keeps the two in
                // the same order.
                combo2PK[i] = System.Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Builds a list of [kind, pk] pairs for tShenavar1: "ashkhas" for the chosen person,
        /// "bank" for each bank used in grid3 and grid2, and "sandoq" for the selected comboBox4
        /// entry. It first calls UnTikaShenavarGroupItems for three groups, then hands the whole
        /// list to SetManual in one call.
        /// </summary>
        private void SetShenavarElements()
        {
            Public.Class1 tempClass = new Public.Class1();
            this.tShenavar1.UnTikaShenavarGroupItems(Public.Class1.ShenavarGroups.ErtebatSms);
            this.tShenavar1.UnTikaShenavarGroupItems(Public.Class1.ShenavarGroups.Hesabdari);
            this.tShenavar1.UnTikaShenavarGroupItems(Public.Class1.ShenavarGroups.MaliAndBank);
            System.Collections.Generic.List<string[]> groups = new System.Collections.Generic.List<string[]>();
            // A non-empty textBox5 is taken to mean its Tag holds the person pk; a null Tag here
            // would throw on ToString.
            if (this.textBox5.Text != string.Empty)
            {
                string[] temp = new string[2];
                temp[0] = "ashkhas";
                temp[1] = textBox5.Tag.ToString();
                groups.Add(temp);
            }
            if (grid3.Rows.Count > 0)
            {
                foreach (System.Windows.Forms.DataGridViewRow row in grid3.Rows)
                {
                    // A bank cell is skipped when its Tag is null, empty or "0". No duplicates are
                    // removed, so two rows on the same bank add two identical "bank" pairs.
                    if (row.Cells["bank3"].Tag != null)
                    {
                        if (row.Cells["bank3"].Tag.ToString() != string.Empty)
                        {
                            if (row.Cells["bank3"].Tag.ToString() != "0")
                            {
                                string[] temp = new string[2];
                                temp[0] = "bank";
                                temp[1] = row.Cells["bank3"].Tag.ToString();
                                groups.Add(temp);
                            }
                        }
                    }
                }
            }
            if (grid2.Rows.Count > 0)
            {
                foreach (System.Windows.Forms.DataGridViewRow row in grid2.Rows)
                {
                    if (row.Cells["bank2"].Tag != null)
                    {
                        if (row.Cells["bank2"].Tag.ToString() != string.Empty)
                        {
                            if (row.Cells["bank2"].Tag.ToString() != "0")
                            {
                                string[] temp = new string[2];
                                temp[0] = "bank";
                                temp[1] = row.Cells["bank2"].Tag.ToString();
                                groups.Add(temp);
                            }
                        }
                    }
                }
            }
            // The sandoq pair is added only when the nTextBox1 amount is above zero and comboBox4
            // has a selection; its pk comes from combo4PK at the same index.
            if (System.Convert.ToDouble(this.nTextBox1.SimpleText) > 0)
            {
                if (this.comboBox4.SelectedIndex != -1)
                {
                    string[] temp = new string[2];
                    temp[0] = "sandoq";
                    temp[1] = this.combo4PK[this.comboBox4.SelectedIndex].ToString();
                    groups.Add(temp);
                }
            }
            this.tShenavar1.SetManual(groups);
        }

        /// <summary>
        /// Adds each grid1 row's price Tag to the number already in nTextBox2 and writes the result
        /// back after every row. For example, a box holding 100 with rows tagged 20 and 30 shows
        /// 120 and then 150. A null Tag converts to 0.
        /// </summary>
        private void TotalPriceCheck()
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
                this.nTextBox2.Text = System.Convert.ToString(System.Convert.ToDouble(this.nTextBox2.SimpleText) + System.Convert.ToDouble(this.grid1["price", i].Tag));
        }

        /// <summary>
        /// Works the same way as TotalPriceCheck, but for grid2's price2 Tags and nTextBox6: each
        /// row's value is added to the box's current number in turn.
        /// </summary>
        private void TotalPriceCheck1()
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
                this.nTextBox6.Text = System.Convert.ToString(System.Convert.ToDouble(this.nTextBox6.SimpleText) + System.Convert.ToDouble(this.grid2["price2", i].Tag));
        }

        /// <summary>
        /// Same bank-permission filter and loading as combo2_Refresh, but it fills comboBox3 and
        /// combo3PK, which submit2 uses for the cheque's bank.
        /// </summary>
        void combo3_Refresh()
        {
            string tempStr = "";
            if (Public.Class1.UserHasBankAccess_NobodyHasAccessDefault())
            { }
            else
            {
                System.Collections.ArrayList banksPK = new System.Collections.ArrayList();
                banksPK = Public.Class1.UserHasBankAccess_BankList(Public.PublicVars.userPK);
                if (banksPK.Count == 0)
                    tempStr = " and 1 = 0";
                else if (banksPK.Count == 1)
                    tempStr = " and pk = " + banksPK[0];
                else
                {
                    tempStr = " and (";
                    for (int i = 0; i < banksPK.Count; i++)
                    {
                        if (i == 0)
                            tempStr += " pk = " + banksPK[i];
                        else
                            tempStr += " or pk = " + banksPK[i];
                    }
                    tempStr += ")";
                }
            }

            this.comboBox3.Items.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where fpCode = " + Public.PublicVars.fpCode + " " + tempStr + " order by priority,name");
            if (dt.Rows.Count < 1)
                return;
            combo3PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                this.comboBox3.Items.Add(dt.Rows[i]["name"].ToString());
                combo3PK[i] = System.Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Checks the cheque fields in order: number, account number, due date, bank, then the
        /// duplicate checks, then the amount. The first failure shows a warning, focuses the
        /// control where one is set, and returns before grid2 is touched. On success it appends or
        /// overwrites one grid2 row, clears the inputs and refreshes the grid2 total. Exceptions
        /// anywhere inside are shown as a message box.
        /// </summary>
        void submit2()
        {
            #region chequeSubmit
            try
            {
                if (this.textBox8.Text == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا شماره چک را وارد نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.textBox8.Focus();
                    return;
                }
                if (this.textBox7.Text == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا شماره حساب را وارد نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.textBox7.Focus();
                    return;
                }
                if (this.textBox3.Text == string.Empty)
                    this.textBox3.Text = "";
                if (this.calendar3.GetDate() == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا تاریخ سررسید چک را وارد نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.calendar3.Focus();
                    return;
                }
                if (this.comboBox3.SelectedIndex == -1)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا بانک چک را مشخص نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.comboBox3.Focus();
                    return;
                }
                // Only new cheques are checked against the database: a cheque row with the same
                // trimmed number and the same bank pk in this fiscal code counts as already
                // registered.
                if (this.chequeStatus == "new")
                {
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // Single quotes in the number are doubled so they stay inside the SQL string
                    // literal, and the bank pk comes from combo3PK at comboBox3's selected index.
                    dt = Public.DBManagement.MainAction.PublicSelect
                        ("select pk from cheque where fpCode = " + Public.PublicVars.fpCode + " and number = '" + this.textBox8.Text.Trim().Replace("'", "''") + "' and bank = " + this.combo3PK[this.comboBox3.SelectedIndex]);
                    if (dt.Rows.Count > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("این چک قبلا ثبت شده است", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                if (this.chequeStatus == "new")
                {
                    // Checks the cheques already staged in grid2 by number and due date. The bank
                    // is not part of this check, so the same number and date on another bank is
                    // still rejected.
                    for (int i = 0; i < this.grid2.Rows.Count; i++)
                    {
                        if (this.grid2["checkNo2", i].Value.ToString().Trim() == this.textBox8.Text.Trim() && this.grid2["sarresiddate2", i].Value.ToString() == this.calendar3.GetDate())
                        {
                            System.Windows.Forms.MessageBox.Show("این چک در لیست زیر ثبت شده"
                                                                                , "توجه"
                                                                                , System.Windows.Forms.MessageBoxButtons.OK
                                                                                , System.Windows.Forms.MessageBoxIcon.Asterisk
                                                                                , System.Windows.Forms.MessageBoxDefaultButton.Button1
                                                                                , System.Windows.Forms.MessageBoxOptions.RightAlign);
                            this.textBox8.Focus();
                            return;
                        }
                    }
                }
                if (this.nTextBox7.Text == string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا مبلغ چک را وارد نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.nTextBox7.Focus();
                    return;
                }
                if (System.Convert.ToDouble(this.nTextBox7.SimpleText) == 0)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا مبلغ چک را وارد نمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.nTextBox7.Focus();
                    return;
                }

                // The edit branches write to this index. It stays 0 unless grid2 has more than one
                // row; with exactly one row, 0 is that row anyway.
                int currrentRow = 0;
                if (this.grid2.Rows.Count > 1)
                    currrentRow = this.grid2.CurrentCell.RowIndex;

                // A new cheque is appended as the last row, and each column is filled through
                // Rows.Count - 1.
                if (this.chequeStatus == "new")
                {
                    this.grid2.Rows.Add();
                    this.grid2["checkNo2", this.grid2.Rows.Count - 1].Value = this.textBox8.Text.Trim();
                    this.grid2["hesabNo2", this.grid2.Rows.Count - 1].Value = this.textBox7.Text.Trim();
                    this.grid2["poshtNo", this.grid2.Rows.Count - 1].Value = this.textBox3.Text.Trim();
                    this.grid2["chequeDescription", this.grid2.Rows.Count - 1].Value = this.chequeDescriptionTxt.Text.Trim();
                    this.grid2["sarresidDate2", this.grid2.Rows.Count - 1].Value = this.calendar3.GetDate();
                    // The bank cell keeps the pk in Tag and the shown name in Value;
                    // SetShenavarElements and the tShenavar block below read the Tag.
                    this.grid2["bank2", this.grid2.Rows.Count - 1].Tag = this.combo3PK[this.comboBox3.SelectedIndex];
                    this.grid2["bank2", this.grid2.Rows.Count - 1].Value = this.comboBox3.SelectedItem;
                    // The price cell keeps the plain numeric text in Tag, which is what the
                    // totalling methods convert, and the formatted text in Value for display.
                    this.grid2["price2", this.grid2.Rows.Count - 1].Tag = this.nTextBox7.SimpleText;
                    this.grid2["price2", this.grid2.Rows.Count - 1].Value = this.nTextBox7.Text.Trim();
                    this.grid2["edited2", this.grid2.Rows.Count - 1].Value = "add";
                }
                else if (this.chequeStatus == "edit" && this.grid2["state2", this.grid2.CurrentCell.RowIndex].Value == null)
                {
                    // This branch handles a current row whose state2 cell is empty. The row is
                    // overwritten in place and still marked "add".
                    this.grid2["checkNo2", currrentRow].Value = this.textBox8.Text.Trim();
                    this.grid2["hesabNo2", currrentRow].Value = this.textBox7.Text.Trim();
                    this.grid2["poshtNo", currrentRow].Value = this.textBox3.Text.Trim();
                    this.grid2["chequeDescription", currrentRow].Value = this.chequeDescriptionTxt.Text.Trim();
                    this.grid2["sarresidDate2", currrentRow].Value = this.calendar3.GetDate();
                    this.grid2["bank2", currrentRow].Tag = this.combo3PK[this.comboBox3.SelectedIndex];
                    this.grid2["bank2", currrentRow].Value = this.comboBox3.SelectedItem;
                    this.grid2["price2", currrentRow].Tag = this.nTextBox7.SimpleText;
                    this.grid2["price2", currrentRow].Value = this.nTextBox7.Text.Trim();
                    this.grid2["edited2", currrentRow].Value = "add";
                    this.comboBox3.Tag = "-1";
                    // Only this edit branch switches chequeStatus back to "new", so the next
                    // submit appends a row instead of overwriting this one.
                    this.chequeStatus = "new";
                }
                else if (this.chequeStatus == "edit" && this.grid2["state2", this.grid2.CurrentCell.RowIndex].Value != null)
                {
                    // This branch handles a current row whose state2 cell has a value. The row is
                    // overwritten and marked "edited", and chequeStatus stays "edit".
                    this.grid2["checkNo2", currrentRow].Value = this.textBox8.Text.Trim();
                    this.grid2["hesabNo2", currrentRow].Value = this.textBox7.Text.Trim();
                    this.grid2["poshtNo", currrentRow].Value = this.textBox3.Text.Trim();
                    this.grid2["chequeDescription", currrentRow].Value = this.chequeDescriptionTxt.Text.Trim();
                    this.grid2["sarresidDate2", currrentRow].Value = this.calendar3.GetDate();
                    this.grid2["bank2", currrentRow].Tag = this.combo3PK[this.comboBox3.SelectedIndex];
                    this.grid2["bank2", currrentRow].Value = this.comboBox3.SelectedItem;
                    this.grid2["price2", currrentRow].Tag = this.nTextBox7.SimpleText;
                    this.grid2["price2", currrentRow].Value = this.nTextBox7.Text.Trim();
                    this.grid2["edited2", currrentRow].Value = "edited";
                    this.comboBox3.Tag = "-1";
                }
                // Passes tShenavar1 a single bank pair taken from the last grid2 row's bank Tag.
                // If that lookup fails, for example on an empty grid or a null Tag, the empty
                // catch ignores it and the submit goes on.
                try
                {
                    string[] temp = new string[2];
                    temp[0] = "bank";
                    temp[1] = grid2["bank2", grid2.Rows.Count - 1].Tag.ToString();
                    System.Collections.Generic.List<string[]> groups = new System.Collections.Generic.List<string[]>();
                    groups.Add(temp);
                    this.tShenavar1.SetManual(groups);
                }
                catch
                {
                }
                try
                {
                    this.textBox8.Text = (System.Convert.ToDouble(this.textBox8.Text) + 1).ToString();
                }
                catch
                {
                    this.textBox8.Text = string.Empty;
                }

                // After a new cheque, the current cell moves to the added row. Column-name lookup
                // in a DataGridView ignores case, so "checkno2" finds the checkNo2 column.
                if (this.chequeStatus == "new")
                    this.grid2.CurrentCell = this.grid2["checkno2", this.grid2.Rows.Count - 1];

                // The cheque input fields are emptied for the next entry, but comboBox3 keeps its
                // selection, so several cheques on the same bank need no new bank choice.
                this.textBox3.Text = string.Empty;
                this.textBox8.Text = string.Empty;
                this.nTextBox7.Text = string.Empty;
                this.calendar3.ClearDate();
                this.chequeDescriptionTxt.Text = string.Empty;

                this.comboBox3.Focus();

                // Called after the row is written, so it sees the values just added or changed.
                TotalPriceGrid2();
            }
            catch (Exception a)
            {
                // Any exception from validation, conversion or grid access ends up here as a plain
                // message box, and the fields are left as they were at that point.
                System.Windows.Forms.MessageBox.Show(a.Message);
            }
            #endregion
        }

        /// <summary>
        /// Queues a new-payment SMS for each mobile number of the customer on payment sanadPK. It
        /// does nothing unless this fiscal code's SettingSMS row has pardakhtNew set to "1" and a
        /// smsPattern row exists for part 'pardakhtNew'.
        /// </summary>
        void SendSMSNew(long sanadPK, long fpCode)
        {
            #region sendSMSNew
            System.Data.DataTable dtSMSSetting = new System.Data.DataTable();
            dtSMSSetting = Public.DBManagement.MainAction.PublicSelect("select * from SettingSMS where fpCode= " + fpCode);
            // With no settings row, the method returns without any message.
            if (dtSMSSetting.Rows.Count < 1)
                return;
            // The flag is compared as text, so only the exact string "1" enables sending.
            if (dtSMSSetting.Rows[0]["pardakhtNew"].ToString() == "1")
            {
                System.Data.DataTable dtPattern = new System.Data.DataTable();
                dtPattern = Public.DBManagement.MainAction.PublicSelect("select * from smsPattern where part = 'pardakhtNew' and fpCode = " + fpCode);
                // Sending is enabled but there is no pattern, so the user is warned and nothing is
                // queued.
                if (dtPattern.Rows.Count < 1)
                {
                    System.Windows.Forms.MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                    return;
                }
                System.Data.DataTable dtMobile = new System.Data.DataTable();
                // sanadPK must name an existing pardakht row of this fpCode, because Rows[0] is
                // read below without a row-count check.
                dtMobile = Public.DBManagement.MainAction.PublicSelect("select customerPK from pardakht where pk = " + sanadPK + " and fpCode = " + fpCode);
                string[] smsMobiles = Public.Class1.GetCustomerMobileArray(System.Convert.ToInt64(dtMobile.Rows[0]["customerPK"]));
                // Each number gets one SendSMSToBuffer call, all using the first pattern row's
                // text. If GetCustomerMobileArray returns an empty array, nothing is queued.
                for (int i = 0; i < smsMobiles.Length; i++)
                {
                    Public.Class1 tempClass = new Public.Class1();
                    tempClass.SendSMSToBuffer("pardakhtNewSM", "pardakhtNew", System.Convert.ToInt64(dtMobile.Rows[0]["customerPK"]), sanadPK, dtPattern.Rows[0]["pattern"].ToString(), smsMobiles[i], 0, fpCode);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sums the price3 Tag of every grid3 row from zero and writes the total to nTextBox3. For
        /// example, rows tagged 1500 and 250 give "1750"; a null Tag counts as 0.
        /// </summary>
        void CalcGrid3TotalPrice()
        {
            double tempStr = 0;
            for (int i = 0; i < grid3.Rows.Count; i++)
            {
                tempStr += System.Convert.ToDouble(grid3["price3", i].Tag);
            }
            nTextBox3.Text = tempStr.ToString();
        }

        /// <summary>
        /// Copies the absolute value of label23.Tag into nTextBox9's Tag and text, then focuses the
        /// box; for example, -2500 becomes 2500. A null Tag converts to 0. A non-numeric Tag
        /// throws, the empty catch swallows it, and nTextBox9 is left unchanged.
        /// </summary>
        void SendBedBesToKartkhan()
        {
            try
            {
                Public.Class1 tempClass = new Public.Class1();

                // The Tag receives the boxed double itself, and the text comes from that double's
                // ToString, so both hold the same number.
                this.nTextBox9.Tag = System.Math.Abs(System.Convert.ToDouble(this.label23.Tag));
                this.nTextBox9.Text = this.nTextBox9.Tag.ToString();
                this.nTextBox9.Focus();
            }
            catch
            {
            }
        }
    }
}
