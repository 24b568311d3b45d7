using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace CRM
{
    partial class MizKar
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Adds a tab whose panel holds content filling it.</summary>
        private static void AddTab(DevComponents.DotNetBar.TabControl tabs, TabItem item, TabControlPanel panel, string name, string text, params Control[] content)
        {
            item.Name = name;
            item.Text = text;
            panel.Dock = DockStyle.Fill;
            panel.Controls.AddRange(content);
            tabs.Controls.Add(panel);
            panel.TabItem = item;
            tabs.Tabs.Add(item);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx1 = new PanelEx();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.calendar1 = new WindowsFormsControlLibrary1.Calendar();
            this.calendar2 = new WindowsFormsControlLibrary1.Calendar();
            this.superTabControl1 = new SuperTabControl();
            this.superTabItem1 = new SuperTabItem();
            this.superTabItem2 = new SuperTabItem();
            this.superTabItem3 = new SuperTabItem();
            this.superTabItem4 = new SuperTabItem();
            this.superTabItem5 = new SuperTabItem();
            this.superTabItem6 = new SuperTabItem();
            this.superTabControlPanel1 = new SuperTabControlPanel();
            this.superTabControlPanel2 = new SuperTabControlPanel();
            this.superTabControlPanel3 = new SuperTabControlPanel();
            this.superTabControlPanel4 = new SuperTabControlPanel();
            this.superTabControlPanel5 = new SuperTabControlPanel();
            this.superTabControlPanel6 = new SuperTabControlPanel();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.tabControl3 = new DevComponents.DotNetBar.TabControl();
            this.tabItem1 = new TabItem();
            this.tabItem2 = new TabItem();
            this.tabItem3 = new TabItem();
            this.tabItem4 = new TabItem();
            this.tabItem6 = new TabItem();
            this.shenavarListTabItem = new TabItem();
            this.shenavarEtmamShodehTabItem = new TabItem();
            this.shenavarManagementListTabItem = new TabItem();
            this.shenavarCardTabItem = new TabItem();
            this.tabControlPanel1 = new TabControlPanel();
            this.tabControlPanel2 = new TabControlPanel();
            this.tabControlPanel3 = new TabControlPanel();
            this.tabControlPanel4 = new TabControlPanel();
            this.tabControlPanel5 = new TabControlPanel();
            this.tabControlPanel6 = new TabControlPanel();
            this.tabControlPanel7 = new TabControlPanel();
            this.tabControlPanel8 = new TabControlPanel();
            this.tabControlPanel9 = new TabControlPanel();
            this.leadList1 = new WindowsFormsControlLibrary1.CRM1.Lead.LeadList();
            this.leadCard21 = new WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2();
            this.leadManagement11 = new WindowsFormsControlLibrary1.CRM1.Lead.LeadManagement1();
            this.appointmentMain11 = new WindowsFormsControlLibrary1.CRM1.Appointment.AppointmentMain1();
            this.carTable1 = new WindowsFormsControlLibrary1.CarTable();
            // The open list is made last: CRMRequestsList._instance, which the request windows refresh, is then the open list.
            this.crmRequestsList2 = new WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestsList();
            this.crmRequestsList1 = new WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestsList();
            this.crmRequestManagement11 = new WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestManagement1();
            this.reqCard21 = new WindowsFormsControlLibrary1.CRM1.Requests.Card.ReqCard2();
            this.pishFactorQuick1 = new WindowsFormsControlLibrary1.KF.PishFactorQuick();
            this.pishFactorForooshList1 = new WindowsFormsControlLibrary1.KF.PishFactorForooshList();
            this.customerHistory1 = new WindowsFormsControlLibrary1.CustomerHistory();
            this.splitter1 = new Splitter();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.tik1 = new DataGridViewCheckBoxColumn();
            this.type1 = new DataGridViewTextBoxColumn();
            this.code1 = new DataGridViewTextBoxColumn();
            this.name1 = new DataGridViewTextBoxColumn();
            this.tel1 = new DataGridViewTextBoxColumn();
            this.mobile1 = new DataGridViewTextBoxColumn();
            this.melliCode1 = new DataGridViewTextBoxColumn();
            this.eqtesadiCode1 = new DataGridViewTextBoxColumn();
            this.shenaseMelli1 = new DataGridViewTextBoxColumn();
            this.address1 = new DataGridViewTextBoxColumn();
            this.used1 = new DataGridViewTextBoxColumn();
            this.description = new DataGridViewTextBoxColumn();
            this.pk1 = new DataGridViewTextBoxColumn();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton5 = new ToolStripLabel("جستجو:");
            this.CustomerSearchBox = new ToolStripTextBox();
            this.toolStripButton3 = new ToolStripSeparator();
            this.toolStripButton2 = new ToolStripDropDownButton("نوع");
            this.leadBtn = new ToolStripMenuItem("سرنخ");
            this.shenasaeeBtn = new ToolStripMenuItem("مخاطب");
            this.customerBtn = new ToolStripMenuItem("مشتری");
            this.toolStripLabel1 = new ToolStripDropDownButton("جستجو در");
            this.دراشخاصToolStripMenuItem1 = new ToolStripMenuItem("در اشخاص");
            this.درتاریخچهToolStripMenuItem = new ToolStripMenuItem("در تاریخچه");
            this.toolStripButton4 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton("0");
            this.toolStripButton9 = new ToolStripButton("0");
            this.toolStripButton11 = new ToolStripButton("0");
            this.toolStripButton13 = new ToolStripButton("0");
            this.statusStrip1 = new StatusStrip();
            this.progressBar1 = new ToolStripProgressBar();
            this.toolStrip2 = new ToolStrip();
            this.searchBoxShenavarTxt = new ToolStripTextBox();
            this.SuspendLayout();
            // 
            // panelEx1: the user and the period
            // 
            this.label1.Text = "کاربر:";
            this.label3.Text = "از تاریخ:";
            this.label4.Text = "تا تاریخ:";
            this.label1.AutoSize = this.label2.AutoSize = this.label3.AutoSize = this.label4.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(900, 12);
            this.label2.Location = new System.Drawing.Point(780, 12);
            this.label3.Location = new System.Drawing.Point(700, 12);
            this.calendar1.Location = new System.Drawing.Point(480, 4);
            this.label4.Location = new System.Drawing.Point(420, 12);
            this.calendar2.Location = new System.Drawing.Point(200, 4);
            this.calendar1.Size = this.calendar2.Size = new System.Drawing.Size(210, 32);
            this.panelEx1.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.calendar1, this.label4, this.calendar2 });
            this.panelEx1.Dock = DockStyle.Top;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(1000, 40);
            // 
            // leads
            // 
            this.leadList1.Dock = this.leadCard21.Dock = this.leadManagement11.Dock = DockStyle.Fill;
            this.tabControl2.Dock = DockStyle.Fill;
            this.tabControl2.Name = "tabControl2";
            AddTab(this.tabControl2, this.tabItem4, this.tabControlPanel4, "tabItem4", "لیست سرنخ ها", this.leadList1);
            AddTab(this.tabControl2, this.tabItem6, this.tabControlPanel6, "tabItem6", "کارت سرنخ ها", this.leadCard21);
            AddTab(this.tabControl2, this.tabItem1, this.tabControlPanel1, "tabItem1", "مدیریت سرنخ ها", this.leadManagement11);
            this.tabItem1.Visible = false;
            AddTab(this.superTabControl1, this.superTabItem1, this.superTabControlPanel1, "superTabItem1", "سرنخ ها", this.tabControl2);
            // 
            // appointments
            // 
            this.appointmentMain11.Dock = DockStyle.Fill;
            AddTab(this.superTabControl1, this.superTabItem2, this.superTabControlPanel2, "superTabItem2", "قرار ملاقات", this.appointmentMain11);
            // 
            // contact search
            // 
            this.type1.HeaderText = "نوع";
            this.code1.HeaderText = "کد";
            this.name1.HeaderText = "نام";
            this.tel1.HeaderText = "تلفن";
            this.mobile1.HeaderText = "موبایل";
            this.melliCode1.HeaderText = "کد ملی";
            this.eqtesadiCode1.HeaderText = "کد اقتصادی";
            this.shenaseMelli1.HeaderText = "شناسه ملی";
            this.address1.HeaderText = "آدرس";
            this.used1.HeaderText = "استفاده شده در";
            this.description.HeaderText = "توضیحات";
            this.pk1.Visible = false;
            DataGridViewColumn[] columns = { this.tik1, this.type1, this.code1, this.name1, this.tel1, this.mobile1, this.melliCode1, this.eqtesadiCode1, this.shenaseMelli1, this.address1, this.used1, this.description, this.pk1 };
            string[] names = { "tik1", "type1", "code1", "name1", "tel1", "mobile1", "melliCode1", "eqtesadiCode1", "shenaseMelli1", "address1", "used1", "description", "pk1" };
            for (int i = 0; i < columns.Length; i++)
                columns[i].Name = names[i];
            this.grid1.Columns.AddRange(columns);
            this.grid1.AllowUserToAddRows = false;
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.Name = "grid1";
            this.grid1.RowHeadersVisible = false;
            this.grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid1.MouseDoubleClick += new MouseEventHandler(this.grid1_MouseDoubleClick);
            this.grid1.CellClick += (s, e) => { if (e.RowIndex >= 0) Grid1_SingleSelect(); };
            this.splitter1.Dock = DockStyle.Bottom;
            this.customerHistory1.Dock = DockStyle.Bottom;
            this.customerHistory1.Height = 180;
            this.CustomerSearchBox.Name = "CustomerSearchBox";
            this.CustomerSearchBox.TextBox.MinimumSize = new System.Drawing.Size(250, 0);
            this.CustomerSearchBox.Enter += new System.EventHandler(this.CustomerSearchBox_Enter);
            this.CustomerSearchBox.Leave += new System.EventHandler(this.CustomerSearchBox_Leave);
            this.CustomerSearchBox.Click += new System.EventHandler(this.CustomerSearchBox_Click);
            this.CustomerSearchBox.TextChanged += new System.EventHandler(this.CustomerSearchBox_TextChanged);
            this.leadBtn.Click += new System.EventHandler(this.leadBtn_Click);
            this.shenasaeeBtn.Click += new System.EventHandler(this.shenasaeeBtn_Click);
            this.customerBtn.Click += new System.EventHandler(this.customerBtn_Click);
            this.toolStripButton2.DropDownItems.AddRange(new ToolStripItem[] { this.leadBtn, this.shenasaeeBtn, this.customerBtn });
            this.دراشخاصToolStripMenuItem1.Click += (s, e) => { searchType = "contacts"; Grid1_Refresh(CustomerSearchBox.Text.Trim()); };
            this.درتاریخچهToolStripMenuItem.Click += (s, e) => { searchType = "history"; Grid1_Refresh(CustomerSearchBox.Text.Trim()); };
            this.toolStripLabel1.DropDownItems.AddRange(new ToolStripItem[] { this.دراشخاصToolStripMenuItem1, this.درتاریخچهToolStripMenuItem });
            this.toolStripButton6.ToolTipText = "همه";
            this.toolStripButton9.ToolTipText = "سرنخ";
            this.toolStripButton11.ToolTipText = "مخاطب";
            this.toolStripButton13.ToolTipText = "مشتری";
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton5, this.CustomerSearchBox, this.toolStripButton3, this.toolStripButton2, this.toolStripLabel1, this.toolStripButton4, this.toolStripButton6, this.toolStripButton9, this.toolStripButton11, this.toolStripButton13 });
            this.toolStrip1.Name = "toolStrip1";
            this.progressBar1.Visible = false;
            this.statusStrip1.Items.Add(this.progressBar1);
            AddTab(this.superTabControl1, this.superTabItem3, this.superTabControlPanel3, "superTabItem3", "جستجوی اشخاص", this.grid1, this.splitter1, this.customerHistory1, this.toolStrip1, this.statusStrip1);
            // 
            // cartable
            // 
            this.carTable1.Dock = DockStyle.Fill;
            AddTab(this.superTabControl1, this.superTabItem4, this.superTabControlPanel4, "superTabItem4", "کارتابل", this.carTable1);
            // 
            // listener requests
            // 
            this.searchBoxShenavarTxt.Name = "searchBoxShenavarTxt";
            this.searchBoxShenavarTxt.TextBox.MinimumSize = new System.Drawing.Size(250, 0);
            this.toolStrip2.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("جستجو:"), this.searchBoxShenavarTxt });
            this.crmRequestsList1.Dock = this.crmRequestsList2.Dock = this.crmRequestManagement11.Dock = this.reqCard21.Dock = DockStyle.Fill;
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            AddTab(this.tabControl1, this.shenavarListTabItem, this.tabControlPanel2, "shenavarListTabItem", "درخواست های باز", this.crmRequestsList1);
            AddTab(this.tabControl1, this.shenavarEtmamShodehTabItem, this.tabControlPanel7, "shenavarEtmamShodehTabItem", "درخواست های انجام شده", this.crmRequestsList2);
            AddTab(this.tabControl1, this.shenavarManagementListTabItem, this.tabControlPanel3, "shenavarManagementListTabItem", "مدیریت درخواست ها", this.crmRequestManagement11);
            AddTab(this.tabControl1, this.shenavarCardTabItem, this.tabControlPanel5, "shenavarCardTabItem", "کارت درخواست ها", this.reqCard21);
            this.shenavarManagementListTabItem.Visible = false;
            AddTab(this.superTabControl1, this.superTabItem5, this.superTabControlPanel5, "superTabItem5", "درخواست های شنونده", this.tabControl1, this.toolStrip2);
            // 
            // pre-invoices
            // 
            this.pishFactorQuick1.Dock = this.pishFactorForooshList1.Dock = DockStyle.Fill;
            this.tabControl3.Dock = DockStyle.Fill;
            this.tabControl3.Name = "tabControl3";
            AddTab(this.tabControl3, this.tabItem2, this.tabControlPanel8, "tabItem2", "پیش فاکتور سریع", this.pishFactorQuick1);
            AddTab(this.tabControl3, this.tabItem3, this.tabControlPanel9, "tabItem3", "لیست پیش فاکتورها", this.pishFactorForooshList1);
            AddTab(this.superTabControl1, this.superTabItem6, this.superTabControlPanel6, "superTabItem6", "پیش فاکتور", this.tabControl3);
            this.superTabControl1.Dock = DockStyle.Fill;
            this.superTabControl1.Name = "superTabControl1";
            // 
            // MizKar
            // 
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.superTabControl1);
            this.Controls.Add(this.panelEx1);
            this.Name = "MizKar";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "میز کار";
            this.Load += new System.EventHandler(this.MizKar_Load);
            this.Shown += new System.EventHandler(this.MizKar_Shown);
            this.ResumeLayout(false);
        }
    }
}
