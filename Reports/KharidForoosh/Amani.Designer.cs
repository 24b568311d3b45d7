using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Reports.KharidForoosh
{
    partial class Amani
    {
        private System.ComponentModel.IContainer components = null;
        private string cQry = string.Empty;
        private string contactsQry = string.Empty;
        private string productQry = string.Empty;
        private DataTable retCustomer = new DataTable();
        private DataTable retProduct = new DataTable();
        private FlowLayoutPanel panel1;
        private FlowLayoutPanel panel2;
        private FlowLayoutPanel panel3;
        private SplitContainer split1;
        private System.Windows.Forms.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic1;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private ProgressBar progressBar1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private TextBox searchBox1;
        private TextBox searchBox3;
        private ToolStripButton toolStripButton6;
        private Label label11;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label17;
        private Label label25;
        private Label label27;
        private Label label28;
        private Label label30;
        private Label label31;

        public Amani()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            calendar1 = new WindowsFormsControlLibrary1.Calendar();
            calendar2 = new WindowsFormsControlLibrary1.Calendar();
            comboBoxPublic1 = new WindowsFormsControlLibrary1.ComboBoxPublic();
            comboBoxPublic2 = new WindowsFormsControlLibrary1.ComboBoxPublic();
            radioButton1 = new RadioButton { Text = "همه", AutoSize = true, Checked = true };
            radioButton2 = new RadioButton { Text = "دریافتی", AutoSize = true };
            radioButton3 = new RadioButton { Text = "پرداختی", AutoSize = true };
            buttonX1 = new DevComponents.DotNetBar.ButtonX { Text = "نمایش" };
            buttonX1.Click += buttonX1_Click;
            progressBar1 = new ProgressBar { Visible = false };
            panel1.Controls.AddRange(new Control[] { new Label { Text = "از تاریخ", AutoSize = true }, calendar1, new Label { Text = "تا تاریخ", AutoSize = true }, calendar2,
                comboBoxPublic1, comboBoxPublic2, radioButton1, radioButton2, radioButton3, buttonX1, progressBar1 });

            grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid2 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid3 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid4 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ReportLayout.Cols(grid1, "productpk", "code:کد", "product:کالا", "serial:سریال", "damani:دریافتی", "priced:مبلغ دریافتی", "pamani:پرداختی", "pricep:مبلغ پرداختی", "status:وضعیت");
            ReportLayout.Cols(grid2, "customerpk", "code2:کد", "customer2:طرف حساب", "damani2:دریافتی", "priced2:مبلغ دریافتی", "pamani2:پرداختی", "pricep2:مبلغ پرداختی", "status2:وضعیت");
            ReportLayout.Cols(grid3, "factorPK3", "customerPK3", "type3:نوع", "factor3:فاکتور", "date3:تاریخ", "customer3:طرف حساب", "damani3:دریافتی", "damaniPrice3:مبلغ دریافتی",
                "pamani3:پرداختی", "pamaniPrice3:مبلغ پرداختی", "status3:وضعیت");
            ReportLayout.Cols(grid4, "factorPK4", "productPK4", "type4:نوع", "factor4:فاکتور", "date4:تاریخ", "product4:کالا", "serial4:سریال", "damani4:دریافتی", "damaniP4:مبلغ دریافتی",
                "pamani4:پرداختی", "pamaniP4:مبلغ پرداختی", "status4:وضعیت");
            grid1.MouseClick += grid1_MouseClick;
            grid1.KeyDown += grid1_KeyDown;
            grid2.MouseClick += (s, e) => Grid2_Select();
            searchBox1 = new TextBox { Dock = DockStyle.Top };
            searchBox1.Enter += searchBox1_Enter;
            searchBox1.Leave += searchBox1_Leave;
            searchBox1.Click += searchBox1_Click;
            searchBox1.TextChanged += searchBox1_TextChanged;
            searchBox1.KeyDown += searchBox1_KeyDown;
            searchBox3 = new TextBox { Dock = DockStyle.Top };
            searchBox3.Enter += searchBox3_Enter;
            searchBox3.Leave += searchBox3_Leave;
            searchBox3.TextChanged += searchBox3_TextChanged;
            searchBox3.KeyDown += searchBox3_KeyDown;
            toolStripButton6 = new ToolStripButton("Excel", null, toolStripButton6_Click);

            tabControl1 = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill };
            TabPage page1 = ReportLayout.Page("بر اساس کالا", grid1, null);
            page1.Controls.Add(searchBox1);
            tabControl1.TabPages.Add(page1);
            tabControl1.TabPages.Add(ReportLayout.Page("بر اساس طرف حساب", grid2, null));

            label11 = new Label();
            label12 = new Label();
            label14 = new Label();
            label15 = new Label();
            label17 = new Label { AutoSize = true };
            label25 = new Label { AutoSize = true };
            label27 = new Label();
            label28 = new Label();
            label30 = new Label();
            label31 = new Label();
            panel2 = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            ReportLayout.Total(panel2, "دریافتی:", label15);
            ReportLayout.Total(panel2, "مبلغ:", label14);
            ReportLayout.Total(panel2, "پرداختی:", label12);
            ReportLayout.Total(panel2, "مبلغ:", label11);
            panel2.Controls.Add(label17);
            panel3 = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            ReportLayout.Total(panel3, "دریافتی:", label31);
            ReportLayout.Total(panel3, "مبلغ:", label30);
            ReportLayout.Total(panel3, "پرداختی:", label28);
            ReportLayout.Total(panel3, "مبلغ:", label27);
            panel3.Controls.Add(label25);

            tabControl2 = new DevComponents.DotNetBar.TabControl { Dock = DockStyle.Fill };
            tabItem4 = new DevComponents.DotNetBar.TabItem { Name = "tabItem4", Text = "فاکتورهای کالا" };
            tabItem5 = new DevComponents.DotNetBar.TabItem { Name = "tabItem5", Text = "فاکتورهای طرف حساب" };
            tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel { Dock = DockStyle.Fill };
            tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel { Dock = DockStyle.Fill };
            tabControlPanel4.Controls.Add(grid3);
            tabControlPanel4.Controls.Add(searchBox3);
            tabControlPanel4.Controls.Add(ReportLayout.Strip(toolStripButton6));
            tabControlPanel4.Controls.Add(panel2);
            tabControlPanel5.Controls.Add(grid4);
            tabControlPanel5.Controls.Add(panel3);
            tabControl2.Controls.Add(tabControlPanel4);
            tabControl2.Controls.Add(tabControlPanel5);
            tabControl2.Tabs.Add(tabItem4);
            tabControl2.Tabs.Add(tabItem5);
            tabControlPanel4.TabItem = tabItem4;
            tabControlPanel5.TabItem = tabItem5;

            split1 = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split1.Panel1.Controls.Add(tabControl1);
            split1.Panel2.Controls.Add(tabControl2);
            Controls.Add(split1);
            Controls.Add(panel1);
            ClientSize = new System.Drawing.Size(1000, 640);
            RightToLeft = RightToLeft.Yes;
            Text = "گزارش امانی";
            Load += Amani_Load;
            Shown += Amani_Shown;
        }

        /// <summary>Consignment balance of each chosen product: quantities and amounts received (damani) and given (pamani), for the chosen customers.</summary>
        private void Grid1_Refresh()
        {
            FillBalances(grid1, retProduct, "productPK", "factorBody.productPK", contactsQry, "", new[] { "productpk", "code", "product", "serial", "damani", "priced", "pamani", "pricep", "status" },
                new[] { "productPK", "productCode", "productName", "serial" });
        }

        /// <summary>Consignment balance of each chosen customer, for the chosen products.</summary>
        private void Grid2_Refresh()
        {
            FillBalances(grid2, retCustomer, "customerPK", "factorHeader.customerPK", productQry, "2", new[] { "customerpk", "code2", "customer2", "damani2", "priced2", "pamani2", "pricep2", "status2" },
                new[] { "customerPK", "customerCode", "customerName" });
        }

        private void FillBalances(DataGridView grid, DataTable ret, string key, string groupBy, string filter, string n, string[] cols, string[] retCols)
        {
            grid.Rows.Clear();
            DataTable sums = MainAction.PublicSelectParams("select " + groupBy + " as k, factorHeader.factorType, sum(factorBody.quantity) as q, sum(factorBody.totalPrice3) as p"
                + " from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorHeader.fpCode = @fp and factorHeader.date >= @d1 and factorHeader.date <= @d2"
                + " and factorHeader.factorType in ('pamani', 'damani')" + filter + " group by " + groupBy + ", factorHeader.factorType",
                "@fp", PublicVars.fpCode, "@d1", calendar1.GetDate() + " 00:00:00", "@d2", calendar2.GetDate() + " 23:59:59");
            foreach (DataRow row in ret.Rows)
            {
                foreach (DataRow sum in sums.Select("k = " + row[key]))
                {
                    string t = sum["factorType"].ToString() == "damani" ? "d" : "p";
                    row[t == "d" ? "damani" : "pamani"] = Convert.ToDouble(sum["q"]);
                    row["price" + t] = Convert.ToDouble(sum["p"]);
                }
                if (Convert.ToDouble(row["damani"]) == 0 && Convert.ToDouble(row["pamani"]) == 0)
                {
                    continue;
                }
                int i = grid.Rows.Add();
                for (int c = 0; c < retCols.Length; c++)
                {
                    grid[cols[c], i].Value = row[retCols[c]];
                }
                grid["damani" + n, i].Value = row["damani"];
                grid["priced" + n, i].Value = Class1.money(row["priced"]);
                grid["pamani" + n, i].Value = row["pamani"];
                grid["pricep" + n, i].Value = Class1.money(row["pricep"]);
                double rest = Convert.ToDouble(row["damani"]) - Convert.ToDouble(row["pamani"]);
                grid["status" + n, i].Value = rest == 0 ? string.Empty : Math.Abs(rest) + (rest > 0 ? "   گرفته ایم" : "   داده ایم");
            }
        }
    }
}
