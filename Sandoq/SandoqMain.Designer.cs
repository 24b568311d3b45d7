using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Sandoq
{
    partial class SandoqMain
    {
        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4;
        private Panel panel1, panel2, panelButtons;
        private DevComponents.DotNetBar.ButtonX buttonX1, buttonX2, buttonX3, buttonX4, buttonX5, buttonX6, buttonX7, buttonX8, buttonX9, buttonX10, buttonX11, buttonX12, buttonX13, buttonX14, buttonX15, buttonX16, buttonX17, buttonX18, buttonX19, buttonX20, buttonX21, buttonX22, buttonX23, buttonX24, buttonX25, buttonX26, buttonX27, buttonX28, buttonX29, buttonX30, buttonX31, buttonX32, buttonX33, buttonX34, buttonX35, buttonX36, buttonX37, buttonX38, buttonX39, buttonX40, buttonX41, buttonX42, buttonX43, buttonX44, buttonX45, buttonX47, buttonX48, buttonX49;
        private DevComponents.DotNetBar.ButtonX buttonX46, buttonX72;
        private NumericTextBox.NTextBox nTextBox1, nTextBox2, nTextBox3, nTextBox4, nTextBox5, nTextBox6, bankPriceTXT, naqdPriceTXT;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1, grid2, grid3;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList5, radDropDownList1;
        private ComboBox comboBox1;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private TextBox textBox1, textBox2;
        private Label label1;
        private Stimulsoft.Report.StiReport st;
        private Stimulsoft.Report.Viewer.StiViewerControl vi;

        /// <summary>Set by the caller before ShowDialog: the sandoq invoice (factorHeader pk) to open for editing; 0 for a new sale.</summary>
        public static long dPK;
        string status = "new";
        long headerPK;
        double afPercent;
        long dailyCode;
        string focus = string.Empty;
        string productQuery = string.Empty;
        string sandoqMode = string.Empty;
        /// <summary>The card amount per bank (bankPK, price) of this sale.</summary>
        DataTable bankPrices = new DataTable();
        /// <summary>The contacts' pks in the order of comboBox1's items.</summary>
        List<long> combo1PK = new List<long>();

        public SandoqMain()
        {
            InitializeComponent();
            bankPrices.Columns.Add("bankPK", typeof(long));
            bankPrices.Columns.Add("price", typeof(string));
        }

        private DevComponents.DotNetBar.ButtonX QuickButton(int place)
        {
            DevComponents.DotNetBar.ButtonX b = new DevComponents.DotNetBar.ButtonX();
            b.Location = new System.Drawing.Point(4 + (place % 8) * 92, 4 + (place / 8) * 44);
            b.Size = new System.Drawing.Size(88, 40);
            b.Click += new System.EventHandler(this.quickButton_Click);
            this.panelButtons.Controls.Add(b);
            return b;
        }

        private NumericTextBox.NTextBox Amount(string name, string caption, int y, bool readOnly)
        {
            NumericTextBox.NTextBox t = new NumericTextBox.NTextBox { Name = name, Mode = NumericTextBox.NTextBox.TextBoxMode.IntNumber, Location = new System.Drawing.Point(10, y), Size = new System.Drawing.Size(150, 24), ReadOnly = readOnly, Text = "0" };
            this.panel2.Controls.Add(new Label { Text = caption, Location = new System.Drawing.Point(165, y + 3), AutoSize = true });
            this.panel2.Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton("فاکتور جدید") { Name = "toolStripButton1" };
            this.toolStripSplitButton1 = new ToolStripSplitButton("حذف ردیف") { Name = "toolStripSplitButton1" };
            this.toolStripDropDownButton1 = new ToolStripDropDownButton("چاپ");
            this.toolStripMenuItem2 = new ToolStripMenuItem("چاپ رسید") { Name = "toolStripMenuItem2" };
            this.toolStripMenuItem3 = new ToolStripMenuItem("تنظیم واترمارک") { Name = "toolStripMenuItem3" };
            this.toolStripMenuItem4 = new ToolStripMenuItem("تنظیم فونت") { Name = "toolStripMenuItem4" };
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem2, this.toolStripMenuItem3, this.toolStripMenuItem4 });
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.toolStripSplitButton1, this.toolStripDropDownButton1 });
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_Click);
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            this.st = new Stimulsoft.Report.StiReport();
            this.vi = new Stimulsoft.Report.Viewer.StiViewerControl { Visible = false };
            // panel1: customer, date, barcode and search
            this.panel1 = new Panel { Dock = DockStyle.Top, Height = 40, Name = "panel1" };
            this.comboBox1 = new ComboBox { Name = "comboBox1", Location = new System.Drawing.Point(700, 8), Size = new System.Drawing.Size(240, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            this.calendar2 = new WindowsFormsControlLibrary1.Calendar { Name = "calendar2", Location = new System.Drawing.Point(480, 4) };
            this.textBox1 = new TextBox { Name = "textBox1", Location = new System.Drawing.Point(250, 8), Size = new System.Drawing.Size(200, 24) };
            this.textBox2 = new TextBox { Name = "textBox2", Location = new System.Drawing.Point(10, 8), Size = new System.Drawing.Size(200, 24) };
            this.panel1.Controls.AddRange(new Control[] { this.comboBox1, this.calendar2, this.textBox1, this.textBox2, this.vi });
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.Enter += new System.EventHandler(this.textBox2_Enter);
            this.textBox2.Leave += new System.EventHandler(this.textBox2_Leave);
            // panel2: the amounts, cash box, bank and the payment split
            this.panel2 = new Panel { Dock = DockStyle.Right, Width = 260, Name = "panel2" };
            this.nTextBox1 = Amount("nTextBox1", "جمع", 10, true);
            this.nTextBox2 = Amount("nTextBox2", "تخفیف", 40, false);
            this.nTextBox3 = Amount("nTextBox3", "خدمات", 70, false);
            this.nTextBox4 = Amount("nTextBox4", "حمل", 100, false);
            this.nTextBox5 = Amount("nTextBox5", "ارزش افزوده", 130, true);
            this.nTextBox6 = Amount("nTextBox6", "قابل پرداخت", 160, true);
            this.radDropDownList5 = new Telerik.WinControls.UI.RadDropDownList { Name = "radDropDownList5", Location = new System.Drawing.Point(10, 200), Size = new System.Drawing.Size(150, 24) };
            this.radDropDownList1 = new Telerik.WinControls.UI.RadDropDownList { Name = "radDropDownList1", Location = new System.Drawing.Point(10, 230), Size = new System.Drawing.Size(150, 24) };
            this.panel2.Controls.Add(new Label { Text = "صندوق", Location = new System.Drawing.Point(165, 203), AutoSize = true });
            this.panel2.Controls.Add(new Label { Text = "بانک", Location = new System.Drawing.Point(165, 233), AutoSize = true });
            this.panel2.Controls.Add(this.radDropDownList5);
            this.panel2.Controls.Add(this.radDropDownList1);
            this.bankPriceTXT = Amount("bankPriceTXT", "مبلغ کارت", 260, false);
            // The card amount goes to the POS as plain digits (buttonX46 parses its SimpleText).
            this.bankPriceTXT.DigitGroup = false;
            this.naqdPriceTXT = Amount("naqdPriceTXT", "مبلغ نقد", 290, false);
            this.label1 = new Label { Name = "label1", Location = new System.Drawing.Point(10, 320), Size = new System.Drawing.Size(240, 40) };
            this.buttonX46 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX46", Text = "ارسال به کارتخوان", Location = new System.Drawing.Point(10, 365), Size = new System.Drawing.Size(240, 36) };
            this.buttonX72 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX72", Text = "ثبت فاکتور", Location = new System.Drawing.Point(10, 405), Size = new System.Drawing.Size(240, 44) };
            this.panel2.Controls.AddRange(new Control[] { this.label1, this.buttonX46, this.buttonX72 });
            this.radDropDownList5.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownList5_SelectedIndexChanged);
            this.radDropDownList5.KeyDown += new KeyEventHandler(this.radDropDownList5_KeyDown);
            this.radDropDownList1.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownList1_SelectedIndexChanged);
            this.radDropDownList1.KeyDown += new KeyEventHandler(this.radDropDownList1_KeyDown);
            this.bankPriceTXT.KeyDown += new KeyEventHandler(this.bankPriceTXT_KeyDown);
            this.bankPriceTXT.Enter += new System.EventHandler(this.bankPriceTXT_Enter);
            this.bankPriceTXT.Leave += new System.EventHandler(this.bankPriceTXT_Leave);
            this.bankPriceTXT.TextChanged += new System.EventHandler(this.bankPriceTXT_TextChanged);
            this.naqdPriceTXT.Enter += new System.EventHandler(this.naqdPriceTXT_Enter);
            this.naqdPriceTXT.Leave += new System.EventHandler(this.naqdPriceTXT_Leave);
            this.naqdPriceTXT.TextChanged += new System.EventHandler(this.naqdPriceTXT_TextChanged);
            this.nTextBox2.TextChanged += new System.EventHandler(this.amounts_TextChanged);
            this.nTextBox3.TextChanged += new System.EventHandler(this.amounts_TextChanged);
            this.nTextBox4.TextChanged += new System.EventHandler(this.amounts_TextChanged);
            this.buttonX46.Click += new System.EventHandler(this.buttonX46_Click);
            this.buttonX72.Click += new System.EventHandler(this.buttonX72_Click);
            // grid3: product groups; panelButtons: the group's quick product buttons
            this.grid3 = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = "grid3", Dock = DockStyle.Left, Width = 160, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.grid3.Columns.Add("pk", "pk");
            this.grid3.Columns.Add("name", "گروه");
            this.grid3.Columns["pk"].Visible = false;
            this.grid3.SelectionChanged += new System.EventHandler(this.grid3_SelectionChanged);
            this.panelButtons = new Panel { Dock = DockStyle.Top, Height = 272, Name = "panelButtons", AutoScroll = true };
            this.buttonX1 = QuickButton(0);
            this.buttonX2 = QuickButton(1);
            this.buttonX3 = QuickButton(2);
            this.buttonX4 = QuickButton(3);
            this.buttonX5 = QuickButton(4);
            this.buttonX6 = QuickButton(5);
            this.buttonX7 = QuickButton(6);
            this.buttonX8 = QuickButton(7);
            this.buttonX9 = QuickButton(8);
            this.buttonX10 = QuickButton(9);
            this.buttonX11 = QuickButton(10);
            this.buttonX12 = QuickButton(11);
            this.buttonX13 = QuickButton(12);
            this.buttonX14 = QuickButton(13);
            this.buttonX15 = QuickButton(14);
            this.buttonX16 = QuickButton(15);
            this.buttonX17 = QuickButton(16);
            this.buttonX18 = QuickButton(17);
            this.buttonX19 = QuickButton(18);
            this.buttonX20 = QuickButton(19);
            this.buttonX21 = QuickButton(20);
            this.buttonX22 = QuickButton(21);
            this.buttonX23 = QuickButton(22);
            this.buttonX24 = QuickButton(23);
            this.buttonX25 = QuickButton(24);
            this.buttonX26 = QuickButton(25);
            this.buttonX27 = QuickButton(26);
            this.buttonX28 = QuickButton(27);
            this.buttonX29 = QuickButton(28);
            this.buttonX30 = QuickButton(29);
            this.buttonX31 = QuickButton(30);
            this.buttonX32 = QuickButton(31);
            this.buttonX33 = QuickButton(32);
            this.buttonX34 = QuickButton(33);
            this.buttonX35 = QuickButton(34);
            this.buttonX36 = QuickButton(35);
            this.buttonX37 = QuickButton(36);
            this.buttonX38 = QuickButton(37);
            this.buttonX39 = QuickButton(38);
            this.buttonX40 = QuickButton(39);
            this.buttonX41 = QuickButton(40);
            this.buttonX42 = QuickButton(41);
            this.buttonX43 = QuickButton(42);
            this.buttonX44 = QuickButton(43);
            this.buttonX45 = QuickButton(44);
            this.buttonX47 = QuickButton(45);
            this.buttonX48 = QuickButton(46);
            this.buttonX49 = QuickButton(47);
            // grid1: products; grid2: the invoice lines
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = "grid1", Dock = DockStyle.Left, Width = 260, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.grid1.Columns.Add("pk", "pk");
            this.grid1.Columns.Add("name", "کالا");
            this.grid1.Columns.Add("serialNo", "سریال");
            this.grid1.Columns["pk"].Visible = false;
            this.grid1.MouseDoubleClick += new MouseEventHandler(this.grid1_MouseDoubleClick);
            this.grid1.KeyDown += new KeyEventHandler(this.grid1_KeyDown);
            this.grid2 = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = "grid2", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            this.grid2.Columns.Add("pk2", "pk");
            this.grid2.Columns.Add("name2", "کالا");
            this.grid2.Columns.Add("quantity2", "تعداد");
            this.grid2.Columns.Add("uniqPrice2", "فی");
            this.grid2.Columns.Add("uniqpriceWOutTakhfif", "فی بدون تخفیف");
            this.grid2.Columns.Add("takhfifPercent2", "درصد تخفیف");
            this.grid2.Columns.Add("takhfifPrice2", "مبلغ تخفیف");
            this.grid2.Columns.Add("totalPrice1_2", "مبلغ کل");
            this.grid2.Columns.Add("totalPrice2", "مبلغ پس از تخفیف");
            this.grid2.Columns["pk2"].Visible = false;
            this.grid2.Columns["uniqpriceWOutTakhfif"].Visible = false;
            this.grid2.CellEnter += new DataGridViewCellEventHandler(this.grid2_CellEnter);
            // SandoqMain
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.grid2);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.grid3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SandoqMain";
            this.Text = "صندوق فروشگاهی";
            this.RightToLeft = RightToLeft.Yes;
            this.Load += new System.EventHandler(this.SandoqMain_Load);
            this.Shown += new System.EventHandler(this.SandoqMain_Shown);
        }
    }
}
