using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class Order
    {
        private System.ComponentModel.IContainer components = null;

        // The order being written: "new" or "edit", its header row, the customer, the fiscal period and where it was started from.
        internal string status = "new";
        internal long orderPK;
        internal long orderCode;
        internal string orderDate = string.Empty;
        internal long customerPK1;
        internal long fpCode1 = Public.PublicVars.fpCode;
        internal string sourceForm = "order";
        internal string exType = string.Empty;
        internal long exPK;
        internal List<object> deletedRowsPK = new List<object>();

        internal DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        internal TextBox textBox1;
        private TextBox searchBox;
        internal Label totalPriceLbl;
        internal DevComponents.DotNetBar.ButtonX buttonX1, buttonX2;
        private ToolStrip toolStrip1;
        internal ToolStripButton toolStripButton1, toolStripButton3, toolStripButton4, toolStripButton6, toolStripButton17, toolStripButton34, toolStripButton44, toolStripButton45;
        private Panel panelBottom;

        public Order()
        {
            InitializeComponent();
        }

        static ToolStripButton Button(string text, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.Click += click;
            return b;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            toolStripButton1 = Button("جدید", toolStripButton1_Click);
            toolStripButton3 = Button("لیست سفارش ها", toolStripButton3_Click);
            toolStripButton4 = Button("Excel", toolStripButton4_Click);
            toolStripButton34 = Button("درج خط", toolStripButton34_Click);
            toolStripButton6 = Button("حذف خط", toolStripButton6_Click);
            toolStripButton44 = Button("بالا", toolStripButton44_Click);
            toolStripButton45 = Button("پایین", toolStripButton45_Click);
            toolStripButton17 = Button("F5", toolStripButton17_Click);
            searchBox = new TextBox { Name = "searchBox", Width = 150 };
            searchBox.TextChanged += searchBox_TextChanged;
            toolStrip1 = new ToolStrip();
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripButton3, toolStripButton4, toolStripButton34, toolStripButton6,
                toolStripButton44, toolStripButton45, toolStripButton17, new ToolStripLabel("جستجو"), new ToolStripControlHost(searchBox) });

            grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX { Name = "grid1", Dock = DockStyle.Fill };
            string[] cols = { "radif", "ردیف", "kalaCode", "کد کالا", "product", "کالا", "serial", "سریال", "quan", "تعداد", "uniqPrice", "فی",
                "takhfifPrice", "تخفیف", "totalPrice3", "مبلغ کل", "mostarName", "نام مستر", "description", "شرح" };
            for (int i = 0; i < cols.Length; i += 2)
                grid1.Columns.Add(cols[i], cols[i + 1]);
            grid1.Columns["radif"].ReadOnly = grid1.Columns["product"].ReadOnly = grid1.Columns["totalPrice3"].ReadOnly = true;
            foreach (string hidden in new[] { "pk", "kalaPK", "vahedPK", "edited", "bigUnitQuantity", "littleUnitQuantity", "uniqPrice2", "takhfiftype", "af", "afpercent", "afPrice",
                "totalPrice1", "totalPrice2", "totalPrice25", "anbarPK", "visitor", "btUniqPrice", "arzPrice", "uniqPriceArzi", "hazineh", "canSaveZeroPrice", "minForooshPrice", "mojoodi" })
                grid1.Columns[grid1.Columns.Add(hidden, hidden)].Visible = false;
            // Worked out after the edit is committed: Mono makes the typed new row anew once its edit ends.
            grid1.CellEndEdit += (s, e) => BeginInvoke(new Action<int, string>(CalcRow), e.RowIndex, grid1.Columns[e.ColumnIndex].Name);

            panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 64 };
            textBox1 = new TextBox { Name = "textBox1", Location = new Point(330, 6), Size = new Size(400, 22) };
            textBox1.Enter += textBox1_Enter;
            textBox1.Leave += textBox1_Leave;
            totalPriceLbl = new Label { Name = "totalPriceLbl", Location = new Point(330, 34), Size = new Size(200, 22), Tag = string.Empty };
            buttonX1 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX1", Text = "ثبت", Location = new Point(10, 6), Size = new Size(100, 24) };
            buttonX1.Click += buttonX1_Click;
            buttonX2 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX2", Text = "ارسال برای تایید", Location = new Point(116, 6), Size = new Size(120, 24) };
            buttonX2.Click += buttonX2_Click;
            panelBottom.Controls.AddRange(new Control[] { textBox1, totalPriceLbl, buttonX1, buttonX2,
                new Label { Text = "شرح", Location = new Point(736, 6), Size = new Size(60, 22) }, new Label { Text = "جمع", Location = new Point(536, 34), Size = new Size(60, 22) } });

            Controls.Add(grid1);
            Controls.Add(panelBottom);
            Controls.Add(toolStrip1);
            Name = "Order";
            RightToLeft = RightToLeft.Yes;
            Size = new Size(900, 450);
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
