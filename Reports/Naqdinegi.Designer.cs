using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Reports
{
    partial class Naqdinegi
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel panel1;
        private FlowLayoutPanel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private ProgressBar progressBar1;
        private Label label5;
        private Label label9;
        private Label label11;
        private Label label17;
        private Label label19;
        private Label label22;
        private Label label25;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid5;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripTextBox toolStripTextBox2;
        private ToolStripTextBox toolStripTextBox3;
        private ToolStripTextBox toolStripTextBox4;
        private ToolStripTextBox toolStripTextBox5;
        private ToolStripTextBox toolStripTextBox6;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton7;
        private ToolStripButton toolStripButton8;
        private ToolStripButton toolStripButton9;
        private ToolStripButton toolStripButton11;
        private ToolStripButton toolStripButton13;
        private ToolStripButton toolStripButton14;

        public Naqdinegi()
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
            panel2 = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            tabControl1 = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill };
            calendar1 = new WindowsFormsControlLibrary1.Calendar();
            calendar2 = new WindowsFormsControlLibrary1.Calendar();
            calendar2.KeyDown += calendar2_KeyDown;
            checkBox1 = new CheckBox { Text = "چکهای دریافتی", AutoSize = true, Checked = true };
            checkBox2 = new CheckBox { Text = "چکهای پرداختی", AutoSize = true, Checked = true };
            radDropDownList1 = new Telerik.WinControls.UI.RadDropDownList { Width = 150 };
            radDropDownList1.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = "همه مشتریان", Tag = "all" });
            radDropDownList1.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = "اشخاص", Tag = "ashkhas" });
            buttonX1 = new DevComponents.DotNetBar.ButtonX { Text = "محاسبه" };
            buttonX1.Click += buttonX1_Click;
            progressBar1 = new ProgressBar { Visible = false };
            panel1.Controls.AddRange(new Control[] { new Label { Text = "از تاریخ", AutoSize = true }, calendar1, new Label { Text = "تا تاریخ", AutoSize = true }, calendar2, checkBox1, checkBox2, radDropDownList1, buttonX1, progressBar1 });
            label5 = new Label();
            label9 = new Label();
            label11 = new Label();
            label17 = new Label();
            label19 = new Label();
            label22 = new Label();
            label25 = new Label();
            ReportLayout.Total(panel2, "طلب از اشخاص:", label22);
            ReportLayout.Total(panel2, "چکهای دریافتی:", label5);
            ReportLayout.Total(panel2, "جمع طلب:", label19);
            ReportLayout.Total(panel2, "بدهی به اشخاص:", label25);
            ReportLayout.Total(panel2, "چکهای پرداختی:", label11);
            ReportLayout.Total(panel2, "جمع بدهی:", label17);
            ReportLayout.Total(panel2, "خالص:", label9);
            grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid2 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid3 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid4 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid5 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            grid6 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ReportLayout.Cols(grid1, "customer:طرف حساب");
            ReportLayout.Cols(grid2, "pk2", "chequeNo2:شماره چک", "sarresid2:سررسید", "dahandeh2:دهنده", "price2:مبلغ");
            ReportLayout.Cols(grid3, "customer3:طرف حساب");
            ReportLayout.Cols(grid4, "pk4", "chequeNo4:شماره چک", "sarresid4:سررسید", "girandeh4:گیرنده", "price4:مبلغ");
            ReportLayout.Cols(grid5, "pk5", "code5:کد", "name5:نام", "price5:مبلغ");
            ReportLayout.Cols(grid6, "pk6", "code6:کد", "name6:نام", "price6:مبلغ");
            toolStripTextBox1 = FilterBox(toolStripTextBox1_TextChanged, toolStripTextBox1_Enter, toolStripTextBox1_Leave);
            toolStripTextBox2 = FilterBox(toolStripTextBox2_TextChanged, toolStripTextBox2_Enter, toolStripTextBox2_Leave);
            toolStripTextBox2.Click += toolStripTextBox2_Click;
            toolStripTextBox3 = FilterBox(toolStripTextBox3_TextChanged, toolStripTextBox3_Enter, toolStripTextBox3_Leave);
            toolStripTextBox4 = FilterBox(toolStripTextBox4_TextChanged, toolStripTextBox4_Enter, toolStripTextBox4_Leave);
            toolStripTextBox5 = FilterBox(toolStripTextBox5_TextChanged, toolStripTextBox5_Enter, toolStripTextBox5_Leave);
            toolStripTextBox6 = FilterBox(toolStripTextBox6_TextChanged, toolStripTextBox6_Enter, toolStripTextBox6_Leave);
            toolStripButton2 = new ToolStripButton("Excel", null, toolStripButton2_Click);
            toolStripButton3 = new ToolStripButton("چاپ", null, toolStripButton3_Click);
            toolStripButton4 = new ToolStripButton("Excel", null, toolStripButton4_Click);
            toolStripButton7 = new ToolStripButton("Excel", null, toolStripButton7_Click);
            toolStripButton8 = new ToolStripButton("جمع", null, toolStripButton8_Click);
            toolStripButton9 = new ToolStripButton("Excel", null, toolStripButton9_Click);
            toolStripButton11 = new ToolStripButton("Excel", null, toolStripButton11_Click);
            toolStripButton13 = new ToolStripButton("Excel", null, toolStripButton13_Click);
            toolStripButton14 = new ToolStripButton("جمع", null, toolStripButton14_Click);
            tabControl1.TabPages.Add(ReportLayout.Page("بدهکاران", grid5, ReportLayout.Strip(toolStripTextBox5, toolStripButton2, toolStripButton8, toolStripButton3)));
            tabControl1.TabPages.Add(ReportLayout.Page("بستانکاران", grid6, ReportLayout.Strip(toolStripTextBox6, toolStripButton4, toolStripButton14)));
            tabControl1.TabPages.Add(ReportLayout.Page("چکهای دریافتی", grid2, ReportLayout.Strip(toolStripTextBox2, toolStripButton9)));
            tabControl1.TabPages.Add(ReportLayout.Page("چکهای پرداختی", grid4, ReportLayout.Strip(toolStripTextBox3, toolStripButton11)));
            tabControl1.TabPages.Add(ReportLayout.Page("فاکتورهای فروش", grid1, ReportLayout.Strip(toolStripTextBox1, toolStripButton7)));
            tabControl1.TabPages.Add(ReportLayout.Page("فاکتورهای خرید", grid3, ReportLayout.Strip(toolStripTextBox4, toolStripButton13)));
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Controls.Add(panel2);
            ClientSize = new System.Drawing.Size(900, 560);
            RightToLeft = RightToLeft.Yes;
            Text = "نقدینگی";
            Load += Naqdinegi_Load;
        }

        private static ToolStripTextBox FilterBox(EventHandler textChanged, EventHandler enter, EventHandler leave)
        {
            ToolStripTextBox box = new ToolStripTextBox();
            box.TextChanged += textChanged;
            box.Enter += enter;
            box.Leave += leave;
            return box;
        }

        /// <summary>Totals what the parties of grid5 owe us into label22 (buttonX1 clicks it after Grid56_Refresh).</summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            label22.Tag = SumPrices(grid5, "price5");
            label22.Text = Class1.money(label22.Tag.ToString());
        }

        /// <summary>Totals what we owe the parties of grid6 into label25.</summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            label25.Tag = SumPrices(grid6, "price6");
            label25.Text = Class1.money(label25.Tag.ToString());
        }

        private static double SumPrices(DataGridView grid, string column)
        {
            double sum = 0;
            foreach (DataGridViewRow row in grid.Rows)
            {
                sum += Convert.ToDouble(row.Cells[column].Tag);
            }
            return sum;
        }

        /// <summary>Cheques received from parties (dahandeh) and not yet settled, maturing in the range; their sum goes to label5.</summary>
        private void Grid2_Refresh()
        {
            label5.Tag = FillCheques(grid2, "2", "dahandeh");
            label5.Text = Class1.money(label5.Tag.ToString());
        }

        /// <summary>Cheques given to parties (girandeh) and not yet settled, maturing in the range; their sum goes to label11.</summary>
        private void Grid4_Refresh()
        {
            label11.Tag = FillCheques(grid4, "4", "girandeh");
            label11.Text = Class1.money(label11.Tag.ToString());
        }

        private double FillCheques(DataGridView grid, string n, string party)
        {
            DataTable dt = MainAction.PublicSelectParams("select cheque.pk, cheque.number, cheque.sarresidDate, cheque.price, " + ReportLayout.ContactName
                + " as name from cheque inner join contacts on contacts.pk = cheque." + party + " where cheque.fpCode = @fp and (cheque.state is null or cheque.state not in (3, 4, 5))"
                + " and cheque.sarresidDate >= @d1 and cheque.sarresidDate <= @d2 order by cheque.sarresidDate",
                "@fp", PublicVars.fpCode, "@d1", calendar1.GetDate(), "@d2", calendar2.GetDate() + " 23:59:59");
            double sum = 0;
            grid.Rows.Clear();
            foreach (DataRow row in dt.Rows)
            {
                int i = grid.Rows.Add();
                grid["pk" + n, i].Value = row["pk"];
                grid["chequeNo" + n, i].Value = row["number"].ToString();
                grid["sarresid" + n, i].Value = row["sarresidDate"].ToString();
                grid[party + n, i].Value = row["name"].ToString();
                grid["price" + n, i].Value = Class1.money(row["price"].ToString());
                sum += Convert.ToDouble(row["price"]);
            }
            return sum;
        }
    }
}
