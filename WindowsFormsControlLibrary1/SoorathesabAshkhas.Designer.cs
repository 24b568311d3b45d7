using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas
    {
        private System.ComponentModel.IContainer components = null;

        // State of the statement: the party, the date range, the host form's name (for column widths).
        string contactPK = "0";
        string firstDate = "1300/01/01";
        string secondDate = "1450/01/01";
        string hfName = "";
        int viewMode = 0;
        string showMode = "tik";
        long currentPosition = 0;
        bool doChangeColWidth = false;
        List<object> selected = new List<object>();
        List<object> selected1 = new List<object>();
        DataTable tbl = new DataTable();
        DataTable tbl1 = new DataTable();
        double totalKharid = 0;
        double totalTakhfifatTotalKharid = 0;

        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private ToolStrip toolStrip1;
        private ToolStripSplitButton toolStripButton3;
        private ToolStripButton toolStripButton5, toolStripButton7, toolStripButton9, toolStripButton11;
        private ToolStripButton pishfactorShowBtn, orderShowBtn;
        private ToolStripDropDownButton toolStripButton13;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem showCheques, toolStripMenuItem1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar ProgressBar1;
        private Panel panelTop, panelBottom;
        private TextBox textBox1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private Label label1, label3, label6, label8, label10, label11, label12;
        private Label totalBedLBL, totalBesLBL, totalMandehLBL;

        public SoorathesabAshkhas()
        {
            InitializeComponent();
        }

        static ToolStripMenuItem Item(string text, EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text);
            m.Click += click;
            return m;
        }

        static Label Lbl(string name, string text, int x, int y, int w)
        {
            return new Label { Name = name, Text = text, Location = new Point(x, y), Size = new Size(w, 20), TextAlign = ContentAlignment.MiddleRight };
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            toolStrip1 = new ToolStrip();
            contextMenuStrip1 = new ContextMenuStrip(components);
            statusStrip1 = new StatusStrip();
            panelTop = new Panel { Dock = DockStyle.Top, Height = 34 };
            panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 50 };
            SuspendLayout();

            toolStripButton3 = new ToolStripSplitButton("چاپ");
            toolStripButton3.ButtonClick += toolStripButton3_ButtonClick;
            toolStripButton5 = new ToolStripButton("Excel");
            toolStripButton5.Click += toolStripButton5_Click;
            toolStripButton7 = new ToolStripButton("Word");
            toolStripButton7.Click += toolStripButton7_Click;
            toolStripButton9 = new ToolStripButton("ایمیل");
            toolStripButton9.Click += toolStripButton9_Click;
            toolStripButton11 = new ToolStripButton("مخفی کردن");
            toolStripButton11.Click += toolStripButton11_Click;
            pishfactorShowBtn = new ToolStripButton("پیش فاکتورها") { Checked = true };
            pishfactorShowBtn.Click += pishfactorShowBtn_Click;
            orderShowBtn = new ToolStripButton("سفارش ها") { Checked = true };
            orderShowBtn.Click += orderShowBtn_Click;
            toolStripButton13 = new ToolStripDropDownButton("ایجاد");
            toolStripButton13.DropDownItems.AddRange(new ToolStripItem[] {
                Item("دریافت", دریافتToolStripMenuItem_Click),
                Item("پرداخت", پرداختToolStripMenuItem_Click),
                Item("خرید", خریدToolStripMenuItem_Click),
                Item("فروش", فروشToolStripMenuItem_Click),
                Item("برگشت از خرید", برگشتازخریدToolStripMenuItem_Click),
                Item("برگشت از فروش", برگشتازفروشToolStripMenuItem_Click),
                Item("ثبت هزینه", ثبتهزینهToolStripMenuItem_Click),
                Item("سایر درآمدها", سایردرآمدهاToolStripMenuItem_Click),
                Item("واریز سود بانکی", واریزسودبانکیToolStripMenuItem_Click),
                Item("جابجایی بین صندوق و بانک", جابجاییبینصندوقوبانکToolStripMenuItem_Click),
                Item("سند حسابداری", سندحسابداریToolStripMenuItem_Click) });
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton3, toolStripButton5, toolStripButton7, toolStripButton9,
                toolStripButton11, pishfactorShowBtn, orderShowBtn, toolStripButton13 });

            showCheques = Item("نمایش شماره چک ها", showCheques_Click);
            toolStripMenuItem1 = Item("وضعیت چک ها", toolStripMenuItem1_Click);
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                Item("همه را تیک بزن", همهراتیکبزنToolStripMenuItem_Click),
                Item("همه تیک ها را بردار", همهتیکهارابردارToolStripMenuItem_Click),
                Item("تیک ها را جابجا کن", تیکهاراجابجاکنToolStripMenuItem_Click),
                Item("جمع بدهکارهای انتخاب شده", جمعبدهکارهایانتخابشدهToolStripMenuItem_Click),
                Item("جمع بستانکارهای انتخاب شده", جمعبستانکارهایانتخابشدهToolStripMenuItem_Click),
                Item("همه خطوط را نشان بده", همهخطوطرانشانبدهToolStripMenuItem_Click),
                Item("خطوط بدهکار را مخفی کن", خطوطبدهکاررامخفیکنToolStripMenuItem_Click),
                Item("خطوط بستانکار را مخفی کن", خطوطبستانکاررامخفیکنToolStripMenuItem_Click),
                Item("خطوط بدهکار را نشان بده", خطوطبدهکاررانشانبدهToolStripMenuItem_Click),
                Item("خطوط بستانکار را نشان بده", خطوطبستانکاررانشانبدهToolStripMenuItem_Click),
                Item("تغییر تاریخ یا ساعت سند", تغییرتاریخیاساعتسندToolStripMenuItem_Click),
                Item("کلی", کلیToolStripMenuItem_Click),
                showCheques, toolStripMenuItem1 });

            toolStripStatusLabel1 = new ToolStripStatusLabel("در حال دریافت اطلاعات ...") { Visible = false };
            ProgressBar1 = new ToolStripProgressBar();
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, ProgressBar1 });

            textBox1 = new TextBox { Name = "textBox1", Location = new Point(8, 6), Size = new Size(200, 22) };
            textBox1.Enter += textBox1_Enter;
            textBox1.KeyDown += textBox1_KeyDown;
            textBox1.Leave += textBox1_Leave;
            textBox1.TextChanged += textBox1_TextChanged;
            buttonX1 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX1", Text = "برداشتن تیک ها", Location = new Point(214, 5), Size = new Size(110, 24) };
            buttonX1.Click += buttonX1_Click;
            label6 = Lbl("label6", "", 330, 7, 300);
            label3 = Lbl("label3", "", 640, 7, 300);
            panelTop.Controls.AddRange(new Control[] { textBox1, buttonX1, label6, label3 });

            totalBedLBL = Lbl("totalBedLBL", "0", 8, 4, 120);
            totalBesLBL = Lbl("totalBesLBL", "0", 134, 4, 120);
            totalMandehLBL = Lbl("totalMandehLBL", "0", 260, 4, 120);
            label1 = Lbl("label1", "", 386, 4, 80);
            label8 = Lbl("label8", "0", 472, 4, 120);
            label8.Click += label8_Click;
            label10 = Lbl("label10", "0", 8, 26, 120);
            label11 = Lbl("label11", "0", 134, 26, 120);
            label12 = Lbl("label12", "0", 260, 26, 120);
            panelBottom.Controls.AddRange(new Control[] { totalBedLBL, totalBesLBL, totalMandehLBL, label1, label8, label10, label11, label12 });

            grid1.Name = "grid1";
            grid1.Dock = DockStyle.Fill;
            grid1.AllowUserToAddRows = false;
            grid1.AllowUserToDeleteRows = false;
            grid1.ReadOnly = true;
            grid1.RowHeadersVisible = false;
            grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid1.ContextMenuStrip = contextMenuStrip1;
            grid1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "tik", HeaderText = "", Width = 30 });
            string[,] cols = { { "radif", "ردیف" }, { "code", "شماره" }, { "baseCode", "شماره مبنا" }, { "date", "تاریخ" },
                { "description", "شرح" }, { "uniqPrice", "فی" }, { "bedehkar", "بدهکار" }, { "bestankar", "بستانکار" },
                { "mandeh", "مانده" }, { "pk", "pk" }, { "pk1", "pk1" }, { "source", "source" }, { "exType", "exType" }, { "exPK", "exPK" } };
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                grid1.Columns.Add(cols[i, 0], cols[i, 1]);
                grid1.Columns[cols[i, 0]].Visible = i < 9;
            }
            grid1.Columns["description"].Width = 300;
            grid1.ColumnHeaderMouseClick += grid1_ColumnHeaderMouseClick;
            grid1.ColumnWidthChanged += grid1_ColumnWidthChanged;
            grid1.KeyDown += grid1_KeyDown;
            grid1.MouseDoubleClick += grid1_MouseDoubleClick;

            Controls.Add(grid1);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Name = "SoorathesabAshkhas";
            RightToLeft = RightToLeft.Yes;
            Size = new Size(900, 500);
            Load += SoorathesabAshkhas_Load;
            KeyDown += SoorathesabAshkhas_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
