using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick
    {
        private System.ComponentModel.IContainer components = null;

        // State of the form: "new" or "edit", the invoice kind, the loaded invoice and what the save reads.
        string status = "new";
        string factorType = "pishfactorquick";
        long fpCode;
        long headerPK;
        long firstFactorNo;
        string firstCustomerName = string.Empty;
        string wichCol = "nothing";
        string wichContactTxt = "name";
        bool d;
        bool goNew, goEdit, checkDataStatus, dontDoActionWhenSaving;
        bool hasPermitToEditFactor;
        string hazinehDescription = string.Empty;
        string ashkhasName = string.Empty;
        DataTable shenavarTbl = new DataTable();
        List<object> deletedRowsPK = new List<object>();
        long exPK;
        string exType = string.Empty;
        string residHavalehStatus = string.Empty;
        string residHavalehDate = string.Empty;

        private DevComponents.DotNetBar.Controls.DataGridViewX grid2, grid4, grid5;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1, toolStripButton2, toolStripButton12, toolStripButton16;
        private ToolStripSplitButton toolStripButton14;
        private ToolStripMenuItem simpleA5PortrateBtn, simpleA5PortrateWithSerialBtn, simpleA5PortrateWithSerialBtnLandScape,
            daraeeA4LandscapeBtn, simpleA4PortrateBtn, Simplea4Landscape2, PrintCustomizeBtn;
        private ToolStripMenuItem simpleA5PortratePrintBtn, simpleA5PortratePrintWithSerialBtn, simpleA5PortrateWithSerialBtnLandScape1,
            daraeeA4LandscapePrintBtn, simpleA4PortratePrintBtn, Simplea4LandscapePrint2;
        private ContextMenuStrip contextMenuStrip1;
        private Panel panelTop, panelBottom;
        private TextBox nameTxt, familyTxt, companyTxt, mobileTxt, telTxt, addressTxt, textBox1, textBox2, textBox3;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private NumericTextBox.NTextBox nTextBox1, nTextBox2, nTextBox4;
        private Calendar calendar1, calendar2;
        private ComboBox comboBox3, comboBox5;
        private Label label9, label25;
        private DevComponents.DotNetBar.ButtonX buttonX2;

        public PishFactorQuick()
        {
            InitializeComponent();
        }

        static ToolStripMenuItem Item(string text, EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text);
            if (click != null)
                m.Click += click;
            return m;
        }

        /// <summary>One print layout: a menu of print, watermark, header and customise; the layout item's Checked marks the default.</summary>
        static ToolStripMenuItem Layout(string text, out ToolStripMenuItem layout, ToolStripMenuItem print, EventHandler watermark, EventHandler header, EventHandler customize)
        {
            layout = new ToolStripMenuItem(text);
            layout.DropDownItems.AddRange(new ToolStripItem[] { print, Item("تنظیم پس زمینه", watermark), Item("تنظیم سربرگ", header), Item("شخصی سازی", customize) });
            return layout;
        }

        static Control At(Control c, string name, int x, int y, int w, int h)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            return c;
        }

        static Label Caption(string text, int x, int y)
        {
            return new Label { Text = text, Location = new Point(x, y), Size = new Size(70, 20), TextAlign = ContentAlignment.MiddleRight };
        }

        static DevComponents.DotNetBar.Controls.DataGridViewX Grid(string name, params string[] cols)
        {
            var g = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = name, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            for (int i = 0; i < cols.Length; i += 2)
                g.Columns.Add(cols[i], cols[i + 1]);
            return g;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            toolStripButton1 = new ToolStripButton("جدید");
            toolStripButton1.Click += (s, e) => StartGetInfo();
            toolStripButton2 = new ToolStripButton("ثبت");
            toolStripButton2.Click += toolStripButton2_Click;
            toolStripButton12 = new ToolStripButton("متن های پانویس");
            toolStripButton12.Click += toolStripButton12_Click;
            toolStripButton16 = new ToolStripButton("") { Visible = false };
            toolStripButton16.Click += toolStripButton16_Click;
            simpleA5PortratePrintBtn = Item("چاپ", simpleA5PortratePrintBtn_Click);
            simpleA5PortratePrintWithSerialBtn = Item("چاپ", simpleA5PortratePrintWithSerialBtn_Click);
            simpleA5PortrateWithSerialBtnLandScape1 = Item("چاپ", simpleA5PortrateWithSerialBtnLandScape1_Click);
            daraeeA4LandscapePrintBtn = Item("چاپ", daraeeA4LandscapePrintBtn_Click);
            simpleA4PortratePrintBtn = Item("چاپ", simpleA4PortratePrintBtn_Click);
            Simplea4LandscapePrint2 = Item("چاپ", Simplea4LandscapePrint2_Click);
            PrintCustomizeBtn = Item("چاپ سفارشی", PrintCustomizeBtn_Click);
            toolStripButton14 = new ToolStripSplitButton("چاپ");
            toolStripButton14.ButtonClick += toolStripButton14_ButtonClick;
            toolStripButton14.DropDownItems.AddRange(new ToolStripItem[] {
                Layout("A5 ساده", out simpleA5PortrateBtn, simpleA5PortratePrintBtn, تنظیمپسزمینهToolStripMenuItem_Click, toolStripMenuItem3_Click, ضخصیسازیToolStripMenuItem_Click),
                Layout("A5 با سریال", out simpleA5PortrateWithSerialBtn, simpleA5PortratePrintWithSerialBtn, تنظیمپسزمینهToolStripMenuItem4_Click, toolStripMenuItem5_Click, شخصیسازیToolStripMenuItem_Click),
                Layout("A5 با سریال افقی", out simpleA5PortrateWithSerialBtnLandScape, simpleA5PortrateWithSerialBtnLandScape1, تنظیمپسزمینهToolStripMenuItem5_Click, toolStripMenuItem6_Click, شخصیسازیToolStripMenuItem1_Click),
                Layout("A4 افقی دارایی", out daraeeA4LandscapeBtn, daraeeA4LandscapePrintBtn, تنظیمپسزمینهToolStripMenuItem1_Click, toolStripMenuItem7_Click, شخصیسازیToolStripMenuItem2_Click),
                Layout("A4 ساده", out simpleA4PortrateBtn, simpleA4PortratePrintBtn, تنظیمپسزمینهToolStripMenuItem2_Click, toolStripMenuItem8_Click, شخصیسازیToolStripMenuItem3_Click),
                Layout("A4 افقی", out Simplea4Landscape2, Simplea4LandscapePrint2, تنظیمپسزمینهToolStripMenuItem3_Click, toolStripMenuItem9_Click, شخصیسازیToolStripMenuItem4_Click),
                PrintCustomizeBtn });
            toolStrip1 = new ToolStrip();
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripButton2, toolStripButton14, toolStripButton12, toolStripButton16 });

            panelTop = new Panel { Dock = DockStyle.Top, Height = 122 };
            nameTxt = (TextBox)At(new TextBox(), "nameTxt", 620, 6, 120, 22);
            familyTxt = (TextBox)At(new TextBox(), "familyTxt", 420, 6, 120, 22);
            companyTxt = (TextBox)At(new TextBox(), "companyTxt", 220, 6, 120, 22);
            mobileTxt = (TextBox)At(new TextBox(), "mobileTxt", 620, 34, 120, 22);
            telTxt = (TextBox)At(new TextBox(), "telTxt", 420, 34, 120, 22);
            radDropDownList1 = (Telerik.WinControls.UI.RadDropDownList)At(new Telerik.WinControls.UI.RadDropDownList(), "radDropDownList1", 220, 34, 120, 22);
            addressTxt = (TextBox)At(new TextBox(), "addressTxt", 220, 62, 520, 22);
            nTextBox1 = (NumericTextBox.NTextBox)At(new NumericTextBox.NTextBox(), "nTextBox1", 10, 6, 120, 22);
            calendar2 = (Calendar)At(new Calendar(), "calendar2", 10, 32, 120, 42);
            calendar2.Tag = string.Empty;
            calendar1 = (Calendar)At(new Calendar(), "calendar1", 10, 76, 120, 42);
            textBox1 = (TextBox)At(new TextBox(), "textBox1", 220, 90, 520, 22);
            textBox1.Enter += textBox1_Enter;
            textBox1.Leave += textBox1_Leave;
            nameTxt.TextChanged += nameTxt_TextChanged;
            familyTxt.TextChanged += familyTxt_TextChanged;
            familyTxt.ImeModeChanged += familyTxt_ImeModeChanged;
            companyTxt.TextChanged += companyTxt_TextChanged;
            nameTxt.Enter += (s, e) => wichContactTxt = "name";
            familyTxt.Enter += (s, e) => wichContactTxt = "family";
            companyTxt.Enter += (s, e) => wichContactTxt = "company";
            radDropDownList1.Enter += radDropDownList1_Enter;
            panelTop.Controls.AddRange(new Control[] { nameTxt, familyTxt, companyTxt, mobileTxt, telTxt, radDropDownList1, addressTxt, nTextBox1, calendar2, calendar1, textBox1,
                Caption("نام", 740, 6), Caption("نام خانوادگی", 540, 6), Caption("شرکت", 340, 6), Caption("موبایل", 740, 34), Caption("تلفن", 540, 34),
                Caption("آدرس", 740, 62), Caption("شرح", 740, 90), Caption("شماره", 130, 6), Caption("تاریخ", 130, 48), Caption("تسویه", 130, 92) });

            grid4 = Grid("grid4", "pk4", "pk", "name4", "نام", "mobile4", "موبایل");
            At(grid4, "grid4", 420, 30, 320, 120);
            grid4.Columns["pk4"].Visible = false;
            grid4.Visible = false;
            grid4.KeyDown += grid4_KeyDown;
            grid4.KeyUp += grid4_KeyUp;
            grid4.MouseDoubleClick += grid4_MouseDoubleClick;

            panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 120 };
            comboBox3 = (ComboBox)At(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "comboBox3", 620, 6, 120, 22);
            comboBox3.Items.AddRange(new object[] { "مبلغ", "درصد" });
            comboBox3.SelectedIndex = 0;
            nTextBox2 = (NumericTextBox.NTextBox)At(new NumericTextBox.NTextBox(), "nTextBox2", 490, 6, 120, 22);
            comboBox5 = (ComboBox)At(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "comboBox5", 620, 34, 120, 22);
            comboBox5.Items.AddRange(new object[] { "بدون هزینه", "مبلغ", "درصد" });
            comboBox5.SelectedIndex = 0;
            nTextBox4 = (NumericTextBox.NTextBox)At(new NumericTextBox.NTextBox(), "nTextBox4", 490, 34, 120, 22);
            nTextBox4.KeyDown += nTextBox4_KeyDown;
            nTextBox2.TextChanged += (s, e) => CalcTotal();
            nTextBox4.TextChanged += (s, e) => CalcTotal();
            nTextBox4.Enter += nTextBox4_Enter;
            buttonX2 = (DevComponents.DotNetBar.ButtonX)At(new DevComponents.DotNetBar.ButtonX { Text = "شرح هزینه" }, "buttonX2", 400, 34, 84, 22);
            buttonX2.Click += buttonX2_Click;
            label25 = (Label)At(new Label { Text = "0", Tag = 0 }, "label25", 290, 34, 100, 22);
            label9 = (Label)At(new Label { Text = "0", Tag = 0, Font = new Font(Font, FontStyle.Bold) }, "label9", 290, 6, 190, 22);
            textBox2 = (TextBox)At(new TextBox(), "textBox2", 490, 62, 250, 22);
            textBox2.Enter += textBox2_Enter;
            textBox2.Leave += textBox2_Leave;
            grid5 = Grid("grid5", "pk5", "pk", "title5", "متن پانویس");
            At(grid5, "grid5", 10, 6, 270, 80);
            grid5.Columns["pk5"].Visible = false;
            grid5.MouseClick += grid5_MouseClick;
            grid5.KeyDown += grid5_KeyDown;
            textBox3 = (TextBox)At(new TextBox(), "textBox3", 10, 90, 270, 22);
            panelBottom.Controls.AddRange(new Control[] { comboBox3, nTextBox2, comboBox5, nTextBox4, buttonX2, label25, label9, textBox2, grid5, textBox3,
                Caption("تخفیف", 740, 6), Caption("هزینه", 740, 34), Caption("توضیح", 740, 62) });

            grid2 = Grid("grid2", "pk2", "pk", "code2", "شماره", "date2", "تاریخ", "customer2", "مشتری");
            grid2.Dock = DockStyle.Right;
            grid2.Width = 260;
            grid2.Columns["pk2"].Visible = false;
            grid2.CellContentClick += grid2_CellContentClick;
            grid2.MouseClick += grid2_MouseClick;
            grid2.KeyDown += grid2_KeyDown;

            contextMenuStrip1 = new ContextMenuStrip(components);
            contextMenuStrip1.Items.Add(Item("تغییر نام کالا", تغییرنامکالاToolStripMenuItem_Click));
            grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = "grid1", Dock = DockStyle.Fill, ContextMenuStrip = contextMenuStrip1 };
            radif = new DataGridViewTextBoxColumn { Name = "radif", HeaderText = "ردیف", ReadOnly = true, Width = 40 };
            product = new DataGridViewTextBoxColumn { Name = "product", HeaderText = "کالا", Width = 200 };
            unit = new DataGridViewTextBoxColumn { Name = "unit", HeaderText = "واحد", ReadOnly = true };
            totalPrice1 = new DataGridViewTextBoxColumn { Name = "totalPrice1", HeaderText = "جمع", ReadOnly = true };
            totalPrice3 = new DataGridViewTextBoxColumn { Name = "totalPrice3", HeaderText = "مبلغ کل", ReadOnly = true };
            pk = new DataGridViewTextBoxColumn { Name = "pk", Visible = false };
            kalaPK = new DataGridViewTextBoxColumn { Name = "kalaPK", Visible = false };
            vahedPK = new DataGridViewTextBoxColumn { Name = "vahedPK", Visible = false };
            canSaveZeroPrice = new DataGridViewTextBoxColumn { Name = "canSaveZeroPrice", Visible = false };
            grid1.Columns.AddRange(new DataGridViewColumn[] { radif, product, unit });
            string[] shown = { "quan", "تعداد", "uniqPrice", "فی" };
            for (int i = 0; i < shown.Length; i += 2)
                grid1.Columns.Add(shown[i], shown[i + 1]);
            grid1.Columns.Add(totalPrice1);
            string[] more = { "takhfiftype", "نوع تخفیف (1 مبلغ، 2 درصد)", "takhfifPrice", "تخفیف", "totalPrice2", "پس از تخفیف", "afpercent", "درصد ارزش افزوده", "afPrice", "ارزش افزوده" };
            for (int i = 0; i < more.Length; i += 2)
                grid1.Columns.Add(more[i], more[i + 1]);
            grid1.Columns.Add(totalPrice3);
            grid1.Columns.Add("description", "شرح");
            grid1.Columns.AddRange(new DataGridViewColumn[] { pk, kalaPK, vahedPK, canSaveZeroPrice });
            foreach (string hidden in new[] { "af", "bigUnitQuantity", "littleUnitQuantity", "afPart1Percent", "afPart2Percent", "minForooshPrice", "kharidPrice", "sood", "edited" })
                grid1.Columns[grid1.Columns.Add(hidden, hidden)].Visible = false;
            grid1.CellEnter += grid1_CellEnter;
            grid1.CellLeave += grid1_CellLeave;
            // Worked out after the edit is committed: Mono makes the typed new row anew once its edit ends.
            grid1.CellEndEdit += (s, e) => BeginInvoke(new Action<int, string>(CalcRow), e.RowIndex, grid1.Columns[e.ColumnIndex].Name);
            grid1.RowEnter += grid1_RowEnter;
            grid1.KeyPress += grid1_KeyPress;
            grid1.UserDeletingRow += (s, e) => { if (e.Row.Cells["pk"].Value != null) deletedRowsPK.Add(e.Row.Cells["pk"].Value); };
            grid1.UserDeletedRow += (s, e) => CalcTotal();

            grid3 = Grid("grid3", "name3", "کالا");
            At(grid3, "grid3", 300, 150, 250, 100);
            grid3.Visible = false;
            grid3.VisibleChanged += grid3_VisibleChanged;

            Controls.Add(grid4);
            Controls.Add(grid3);
            Controls.Add(grid1);
            Controls.Add(grid2);
            Controls.Add(panelBottom);
            Controls.Add(panelTop);
            Controls.Add(toolStrip1);
            grid4.BringToFront();
            grid3.BringToFront();
            Name = "MainFormFactor"; // the name its prints read their watermark under
            RightToLeft = RightToLeft.Yes;
            Size = new Size(1000, 560);
            KeyPress += PishFactorQuick_KeyPress;
            ResumeLayout(false);
            PerformLayout();
        }

        private DataGridViewTextBoxColumn radif;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
