using System.Collections.Generic;
using System.Windows.Forms;

namespace Tolid
{
    partial class TolidFormule
    {
        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1, toolStripButton8, toolStripButton3, toolStripButton10, toolStripButton5, toolStripButton9;
        private Panel panel1;
        private Label label1, label2, label3, label4, label5, label6, label7;
        private TextBox textBox1, textBox2;
        private NumericTextBox.NTextBox nTextBox1, nTextBox2, nTextBox3, nTextBox5;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private CheckBox checkBox1;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private ProgressBar progressBar1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1, grid2;

        /// <summary>Set by FormuleList: the formula to load (and, once loaded, the one saved or deleted).</summary>
        public static long sanadPK1;
        /// <summary>Set by ProductSearch1("TolidFormule"): the final product chosen.</summary>
        public static long productPK;
        public static string productCode = string.Empty, productName = string.Empty, serialNo = string.Empty;
        string status = "new";
        long firstCode, loadedPK;
        bool firstLoad, checkDataStatus = true;
        string wichFocus2 = string.Empty;
        List<long> deletedRowsBodyPK = new List<long>();
        List<long> deletedRowsReplacePK = new List<long>();
        List<tolidFormuleBody> tolidFormuleBody = new List<tolidFormuleBody>();

        public TolidFormule()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton("جدید");
            this.toolStripButton8 = new ToolStripButton("ذخیره");
            this.toolStripButton3 = new ToolStripButton("حذف");
            this.toolStripButton10 = new ToolStripButton("لیست");
            this.toolStripButton5 = new ToolStripButton("جایگزین بالا");
            this.toolStripButton9 = new ToolStripButton("جایگزین پایین");
            this.panel1 = new Panel();
            this.label1 = new Label { Text = "کد", Location = new System.Drawing.Point(880, 10), AutoSize = true };
            this.label2 = new Label { Text = "عنوان", Location = new System.Drawing.Point(880, 40), AutoSize = true };
            this.label3 = new Label { Text = "محصول نهایی", Location = new System.Drawing.Point(880, 70), AutoSize = true };
            this.label4 = new Label { Text = "انبار", Location = new System.Drawing.Point(880, 100), AutoSize = true };
            this.label5 = new Label { Text = "مقدار", Location = new System.Drawing.Point(480, 10), AutoSize = true };
            this.label6 = new Label { Text = "سربار", Location = new System.Drawing.Point(480, 40), AutoSize = true };
            this.label7 = new Label { Text = "حقوق", Location = new System.Drawing.Point(480, 70), AutoSize = true };
            this.nTextBox5 = new NumericTextBox.NTextBox { Name = "nTextBox5", Mode = NumericTextBox.NTextBox.TextBoxMode.IntNumber, Location = new System.Drawing.Point(700, 7), Size = new System.Drawing.Size(170, 24), TabIndex = 0 };
            this.textBox1 = new TextBox { Name = "textBox1", Location = new System.Drawing.Point(600, 37), Size = new System.Drawing.Size(270, 24), TabIndex = 1 };
            this.textBox2 = new TextBox { Name = "textBox2", Location = new System.Drawing.Point(600, 67), Size = new System.Drawing.Size(230, 24), TabIndex = 2, ReadOnly = true, Tag = string.Empty };
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX1", Text = "...", Location = new System.Drawing.Point(836, 67), Size = new System.Drawing.Size(34, 24), TabIndex = 3 };
            this.radDropDownList1 = new Telerik.WinControls.UI.RadDropDownList { Name = "radDropDownList1", Location = new System.Drawing.Point(600, 97), Size = new System.Drawing.Size(270, 24), TabIndex = 4 };
            this.nTextBox1 = new NumericTextBox.NTextBox { Name = "nTextBox1", Mode = NumericTextBox.NTextBox.TextBoxMode.IntNumber, Location = new System.Drawing.Point(300, 7), Size = new System.Drawing.Size(170, 24), TabIndex = 5 };
            this.nTextBox2 = new NumericTextBox.NTextBox { Name = "nTextBox2", Mode = NumericTextBox.NTextBox.TextBoxMode.IntNumber, Location = new System.Drawing.Point(300, 37), Size = new System.Drawing.Size(170, 24), TabIndex = 6 };
            this.nTextBox3 = new NumericTextBox.NTextBox { Name = "nTextBox3", Mode = NumericTextBox.NTextBox.TextBoxMode.IntNumber, Location = new System.Drawing.Point(300, 67), Size = new System.Drawing.Size(170, 24), TabIndex = 7 };
            this.checkBox1 = new CheckBox { Name = "checkBox1", Text = "فعال", Location = new System.Drawing.Point(300, 97), AutoSize = true, TabIndex = 8 };
            this.progressBar1 = new ProgressBar { Name = "progressBar1", Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(200, 20), Visible = false };
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.grid2 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid2)).BeginInit();
            this.SuspendLayout();
            // toolStrip1
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.toolStripButton8, this.toolStripButton3, this.toolStripButton10, this.toolStripButton5, this.toolStripButton9 });
            this.toolStrip1.Name = "toolStrip1";
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // panel1
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.label4, this.label5, this.label6, this.label7, this.nTextBox5, this.textBox1, this.textBox2, this.buttonX1, this.radDropDownList1, this.nTextBox1, this.nTextBox2, this.nTextBox3, this.checkBox1, this.progressBar1 });
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(960, 130);
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.radDropDownList1.Enter += new System.EventHandler(this.radDropDownList1_Enter);
            this.radDropDownList1.Leave += new System.EventHandler(this.radDropDownList1_Leave);
            // grid1: the formula's materials
            this.grid1.Name = "grid1";
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.Columns.Add("rowNo", "ردیف");
            this.grid1.Columns.Add("code", "کد کالا");
            this.grid1.Columns.Add("name", "نام کالا");
            this.grid1.Columns.Add("serial", "سریال");
            this.grid1.Columns.Add("unit", "واحد");
            this.grid1.Columns.Add("depo", "انبار");
            this.grid1.Columns.Add("quan", "مقدار");
            this.grid1.Columns.Add("description", "توضیحات");
            this.grid1.RowEnter += new DataGridViewCellEventHandler(this.grid1_RowEnter);
            this.grid1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grid1_ColumnHeaderMouseClick);
            this.grid1.CellEndEdit += new DataGridViewCellEventHandler(this.grid1_CellEndEdit);
            this.grid1.SelectionChanged += new System.EventHandler(this.grid1_SelectionChanged);
            this.grid1.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.grid1_UserDeletingRow);
            // grid2: the substitutes of the current material, by priority
            this.grid2.Name = "grid2";
            this.grid2.Dock = DockStyle.Bottom;
            this.grid2.AllowUserToAddRows = false;
            this.grid2.Height = 200;
            this.grid2.Columns.Add("rowNo2", "اولویت");
            this.grid2.Columns.Add("code2", "کد کالای جایگزین");
            this.grid2.Columns.Add("product2", "نام کالا");
            this.grid2.Columns.Add("unit2", "واحد");
            this.grid2.Columns.Add("depo2", "انبار");
            this.grid2.Columns.Add("quan2", "مقدار");
            this.grid2.Columns.Add("description2", "توضیحات");
            this.grid2.RowEnter += new DataGridViewCellEventHandler(this.grid2_RowEnter);
            this.grid2.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grid2_ColumnHeaderMouseClick);
            this.grid2.CellEnter += new DataGridViewCellEventHandler(this.grid2_CellEnter);
            this.grid2.CellEndEdit += new DataGridViewCellEventHandler(this.grid2_CellEndEdit);
            this.grid2.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.grid2_UserDeletingRow);
            foreach (string c in new[] { "rowNo", "name", "serial", "unit", "depo" })
                this.grid1.Columns[c].ReadOnly = true;
            foreach (string c in new[] { "rowNo2", "product2", "unit2", "depo2" })
                this.grid2.Columns[c].ReadOnly = true;
            foreach (DataGridViewColumn c in this.grid1.Columns)
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            foreach (DataGridViewColumn c in this.grid2.Columns)
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            // TolidFormule
            this.ClientSize = new System.Drawing.Size(960, 600);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.grid2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TolidFormule";
            this.Text = "فرمول ساخت";
            this.RightToLeft = RightToLeft.Yes;
            this.Load += new System.EventHandler(this.TolidFormule_Load);
            this.Activated += new System.EventHandler(this.TolidFormule_Activated);
            this.SizeChanged += new System.EventHandler(this.TolidFormule_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
