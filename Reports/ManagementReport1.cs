/*
 * Hosts a management-report window. On load it appends the fpName and userName values to the
 * title, reads the companyFP start and end dates for the current fpCode, and fills empty date
 * pickers with fixed defaults. It also restores this user's saved window size from the formSize
 * table. Outside code sets the two date/time bounds through PutDateTime1 and PutDateTime2, which
 * put the date in a calendar and the time string in that calendar's Tag. A side list switches the
 * main tab control by item Tag, two checkboxes pick the product type a combo box loads, and a
 * layout helper places the summary panel's children in right-to-left rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Reports
{
    public partial class ManagementReport1 : Form
    {
        /// <summary>
        /// Holds the most recently constructed form, so other code can reach it without a reference
        /// being passed in; each new instance overwrites the previous value.
        /// </summary>
        public static ManagementReport1 _instance;
        public ManagementReport1()
        {
            // Assigned before InitializeComponent, so any code that reaches the form through
            // _instance while the designer setup is still running sees controls that have not been
            // created yet.
            _instance = this;
            InitializeComponent();
        }
        /// <summary>
        /// Thirteen MngRep1 instances are built by field initializers. These run before the
        /// constructor body, so each one exists before _instance is set and before
        /// InitializeComponent runs.
        /// </summary>
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep11=new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep12 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep13 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep14 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep15 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep16 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep17 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep18 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep19 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep110 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep111 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep112 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        WindowsFormsControlLibrary1.KF.Reports1.MngRep1 MngRep113 = new WindowsFormsControlLibrary1.KF.Reports1.MngRep1();
        /// <summary>
        /// Filled on load with the datestart and dateend columns of the companyFP row whose code
        /// equals Public.PublicVars.fpCode; until then it is an empty table with no columns.
        /// </summary>
        DataTable fpDates = new DataTable();
        /// <summary>
        /// Gates the saved-size restore in the load handler; the handler sets it to true
        /// immediately before testing it, so the restore block runs on each load.
        /// </summary>
        private bool doChangeColWidth = false;
        /// <summary>
        /// Sets the first bound. The date goes into calendar1 and the time string goes into
        /// calendar1.Tag, the same slot the load handler fills with "00:00:00" when the date is
        /// empty. If this is called before load with a non-empty date, the load defaults leave it
        /// in place.
        /// </summary>
        public void PutDateTime1(string date, string time)
        {
            calendar1.SetDate(date);
            calendar1.Tag = time;
        }
        /// <summary>
        /// Counterpart of PutDateTime1 for calendar2: the date goes into the calendar and the time
        /// string into its Tag, and a non-empty date set before load survives the load defaults.
        /// </summary>
        public void PutDateTime2(string date, string time)
        {
            calendar2.SetDate(date);
            calendar2.Tag = time;
        }
        /// <summary>
        /// Maps the two checkboxes to the product type comboBoxPublic28 should list, then reloads
        /// it. The four conditions are mutually exclusive, so exactly one SetProductType call runs.
        /// checkBox19 alone gives "product", checkBox18 alone gives "khadamat", and both checked or
        /// both clear give "all".
        /// </summary>
        private void SetProductTypeKF()
        {
            if (checkBox19.Checked && checkBox18.Checked == false)
            {
                comboBoxPublic28.SetProductType("product");
            }
            if (checkBox19.Checked == false && checkBox18.Checked)
            {
                comboBoxPublic28.SetProductType("khadamat");
            }
            if (checkBox19.Checked && checkBox18.Checked)
            {
                comboBoxPublic28.SetProductType("all");
            }
            if (checkBox19.Checked == false && checkBox18.Checked == false)
            {
                comboBoxPublic28.SetProductType("all");
            }
            // Runs after whichever type was chosen, so the reload always sees the type just set.
            comboBoxPublic28.startLoadInfo("products");
        }
        private void ManagementReport1_Load(object sender, EventArgs e)
        {
            // Joins with '-' separators: a title "X" with fpName "A" and userName "B" becomes
            // "X-A-B".
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            // The code value is concatenated straight into the SQL text, so fpCode must already
            // form a valid literal there for the query to run; the result replaces the empty table
            // created at construction.
            fpDates = Public.DBManagement.MainAction.PublicSelect("select datestart,dateend from companyFP where code = " + Public.PublicVars.fpCode);
            calendar1.HideCaptions();
            calendar2.HideCaptions();
            // Selects the first entry of each drop-down on load, so each list needs at least one
            // item by this point.
            radDropDownList1.SelectedIndex = 0;
            radDropDownList2.SelectedIndex = 0;
            // Only an empty calendar gets the fixed default, so a date already placed by
            // PutDateTime1 or PutDateTime2 before load is kept. When the default is applied, the
            // Tag time is also reset to "00:00:00".
            if (calendar1.GetDate() == string.Empty)
            { calendar1.SetDate("1300/01/01"); calendar1.Tag = "00:00:00"; }
            if (calendar2.GetDate() == string.Empty)
            { calendar2.SetDate("1450/01/01"); calendar2.Tag = "00:00:00"; }
            doChangeColWidth = true;
            if(doChangeColWidth)
            {
                DataTable dtSize = new DataTable();
                // Looks up the saved size for this userPK, this fpCode and the fixed source
                // 'managementreport1'; if several rows match, only the first is used, and with no
                // rows the designer size stays.
                dtSize = Public.DBManagement.MainAction.PublicSelect("select * from formSize where userPK = " + Public.PublicVars.userPK + " and fpCode = " + Public.PublicVars.fpCode + " and source = 'managementreport1'");
                if (dtSize.Rows.Count > 0)
                {
                    // Convert.ToInt16 throws OverflowException for stored values above 32767 or
                    // below -32768, and nothing in this handler catches it.
                    this.Width = Convert.ToInt16(dtSize.Rows[0]["WIDTH"]);
                    this.Height = Convert.ToInt16(dtSize.Rows[0]["height"]);
                    // Re-centres after both dimensions are applied, so the restored size is
                    // centred on screen instead of extending from the old top-left corner.
                    CenterToScreen();
                }
                // The table is only needed for the two reads above, so it is released before the
                // handler returns.
                dtSize.Dispose();
            }
        }
        /// <summary>
        /// Switches tabControl1 to the tab whose name equals the selected item's Tag ("totalView",
        /// "kf" or "crm"); any other Tag leaves the current tab showing. When the selection is
        /// cleared, SelectedItem or its Tag can be null. The resulting exception is swallowed by
        /// the empty catch, so nothing changes.
        /// </summary>
        private void radListView1_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                if (radListView1.SelectedItem.Tag.ToString() == "totalView")
                {
                    tabControl1.SelectedTab = tabControl1.Tabs["totalView"];
                }
                if (radListView1.SelectedItem.Tag.ToString() == "kf")
                {
                    tabControl1.SelectedTab = tabControl1.Tabs["kf"];
                }
                if (radListView1.SelectedItem.Tag.ToString() == "crm")
                {
                    tabControl1.SelectedTab = tabControl1.Tabs["crm"];
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Places every child of panelEx7 in rows from the right edge leftward, with 20-pixel gaps
        /// horizontally and vertically. It starts 20 pixels from the top. Any exception abandons
        /// the layout part way, leaving controls already moved where they were put.
        /// </summary>
        private void ReOrderTotalViewControls()
        {
            try
            {
                // Integer division: an 800-pixel panel gives 4 per row. A panel narrower than 180
                // gives 0, the next line then divides by zero, and the catch abandons the whole
                // layout before anything moves.
                int buttonPerRow = panelEx7.Width / 180;
                int rowCount = panelEx7.Controls.Count / buttonPerRow;
                // Starts at the right edge: with width 800 and a first control 150 wide, the first
                // control goes at left 630. An empty panel makes Controls[0] throw here, which the
                // catch also absorbs.
                int startLeft = panelEx7.Width - panelEx7.Controls[0].Width - 20;
                int top = 20;
                int buttonCounter = 0;
                for (int i = 0; i < panelEx7.Controls.Count; i++)
                {
                    // After buttonPerRow placements, moves down by the current control's height
                    // plus 20 and returns to the right edge. With 4 per row and controls 40 high,
                    // the fifth control starts the second row at top 80 and left 630.
                    if (buttonCounter == buttonPerRow)
                    {
                        top = top + panelEx7.Controls[i].Height + 20;
                        startLeft = panelEx7.Width - panelEx7.Controls[i].Width - 20;
                        buttonCounter = 0;
                    }
                    panelEx7.Controls[i].Left = startLeft;
                    panelEx7.Controls[i].Top = top;
                    // Steps left by the first control's width plus 20 for every control, so
                    // columns line up only when all children share that width. Continuing the
                    // example, the lefts in a row go 630, 460, 290, 120.
                    startLeft = startLeft - panelEx7.Controls[0].Width - 20;
                    buttonCounter = buttonCounter + 1;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Controls declared for the form follow. The methods above touch calendar1, calendar2,
        /// radListView1, tabControl1, panelEx7, checkBox18, checkBox19, comboBoxPublic28 and the
        /// two drop-down lists; InitializeComponent creates them.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private Label label4;
        /// <summary>
        /// Second date bound: set by PutDateTime2 or defaulted to "1450/01/01" on load, with its
        /// time string held in Tag rather than in the calendar itself.
        /// </summary>
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private Label label3;
        /// <summary>
        /// First date bound: set by PutDateTime1 or defaulted to "1300/01/01" on load, with its
        /// time string held in Tag.
        /// </summary>
        private WindowsFormsControlLibrary1.Calendar calendar1;
        /// <summary>
        /// The Tag strings of its items choose tabs of tabControl1 by name in
        /// radListView1_SelectedItemChanged, so changing an item's Tag changes which tab it opens.
        /// </summary>
        private Telerik.WinControls.UI.RadListView radListView1;
        /// <summary>
        /// Tabs are looked up by the names "totalView", "kf" and "crm", matching the three TabItem
        /// fields declared just below. Renaming a tab without updating the lookup strings leaves
        /// its list item doing nothing.
        /// </summary>
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem totalView;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem kf;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem crm;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        /// <summary>
        /// Its children are arranged by ReOrderTotalViewControls in rows of Width / 180 controls
        /// each, right to left. A width under 180 stops the arrangement entirely.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar progressBar1;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripTextBox textBox1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton4;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DataGridViewTextBoxColumn factorCode;
        private DataGridViewTextBoxColumn factorType;
        private DataGridViewTextBoxColumn factorDate;
        private DataGridViewTextBoxColumn customerCode;
        private DataGridViewTextBoxColumn customerName;
        private DataGridViewTextBoxColumn customerType;
        private DataGridViewTextBoxColumn city;
        private DataGridViewTextBoxColumn productCode;
        private DataGridViewTextBoxColumn product;
        private DataGridViewTextBoxColumn depo;
        private DataGridViewTextBoxColumn bigUnitQuantity;
        private DataGridViewTextBoxColumn littleUnitQuantity;
        private DataGridViewTextBoxColumn quantity;
        private DataGridViewTextBoxColumn uniqPrice;
        private DataGridViewTextBoxColumn totalPrice1;
        private DataGridViewTextBoxColumn takhfif;
        private DataGridViewTextBoxColumn totalPrice2;
        private DataGridViewTextBoxColumn af;
        private DataGridViewTextBoxColumn totalPrice25;
        private DataGridViewTextBoxColumn hazineh;
        private DataGridViewTextBoxColumn totalPrice3;
        private DataGridViewTextBoxColumn takhfifTotal;
        private DataGridViewTextBoxColumn hazinehTotal;
        private DataGridViewTextBoxColumn tasviyehDate;
        private DataGridViewTextBoxColumn uniqPriceArzi;
        private DataGridViewTextBoxColumn ArzPrice;
        private DataGridViewTextBoxColumn shasiNo;
        private DataGridViewTextBoxColumn pelak;
        private DataGridViewTextBoxColumn model;
        private DataGridViewTextBoxColumn factorDescription;
        private DataGridViewTextBoxColumn soodPrice;
        private DataGridViewTextBoxColumn soodPercent;
        private DataGridViewTextBoxColumn factorPK;
        private DataGridViewTextBoxColumn productPK;
        private DataGridViewTextBoxColumn customerPK;
        private DataGridViewTextBoxColumn depoPK;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cardexOneProductBtn;
        private ToolStripMenuItem oneViewBtn;
        private ToolStripMenuItem soorathesabCustomerBtn;
        private ToolStripMenuItem szFactorBtn;
        private Label totalSZLbl;
        private Label label22;
        private Label totalTakhfifbuttonLbl;
        private Label label9;
        private Label totalHazinehRowLbl;
        private Label label18;
        private Label totalTotalPrice3Lbl;
        private Label label16;
        private Label totalTakhfifRowLbl;
        private Label label14;
        private Label afLbl;
        private Label label23;
        private Label totalTotalPrice2Lbl;
        private Label label25;
        private Label totalTotalPrice1Lbl;
        private Label label27;
        private Label totalQuantityLbl;
        private Label label29;
        private Label totalFinalPriceLbl;
        private Label label31;
        private Label label32;
        private Label label33;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel10;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private CheckBox checkBox15;
        private CheckBox checkBox7;
        private CheckBox checkBox6;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        private CheckBox checkBox14;
        private CheckBox checkBox13;
        private CheckBox checkBox12;
        private CheckBox checkBox11;
        private CheckBox checkBox10;
        private CheckBox checkBox9;
        private CheckBox checkBox8;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private DevComponents.DotNetBar.PanelEx panelEx12;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private TextBox textBox3;
        private Label label7;
        private TextBox textBox2;
        private Label label17;
        private TextBox textBox4;
        private Label label10;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic13;
        private Label label15;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic12;
        private Label label13;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic11;
        private Label label24;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic10;
        private Label label26;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic9;
        private Label label28;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic5;
        private Label label30;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic16;
        private Label label34;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic15;
        private Label label35;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic14;
        private Label label36;
        private CheckBox checkBox5;
        private CheckBox checkBox4;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic8;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic7;
        private Label label37;
        private Label label38;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic6;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic4;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic3;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic2;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic1;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private CheckBox checkBox1;
        private Label label43;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.TabControl tabControl5;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel12;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.PanelEx panelEx14;
        private DevComponents.DotNetBar.PanelEx panelEx13;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private DevComponents.DotNetBar.TabControl tabControl6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel15;
        private DevComponents.DotNetBar.TabItem six;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel14;
        private DevComponents.DotNetBar.TabItem fasl;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel13;
        private DevComponents.DotNetBar.TabItem month;
        private DevComponents.DotNetBar.PanelEx panelEx16;
        private DevComponents.DotNetBar.PanelEx panelEx15;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton5;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton6;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DataGridViewTextBoxColumn pk2;
        private DataGridViewCheckBoxColumn tik2;
        private DataGridViewTextBoxColumn name2;
        private DataGridViewTextBoxColumn startDate2;
        private DataGridViewTextBoxColumn endDate2;
        private DevComponents.DotNetBar.PanelEx panelEx18;
        private DevComponents.DotNetBar.PanelEx panelEx17;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private DataGridViewTextBoxColumn pk4;
        private DataGridViewCheckBoxColumn tik4;
        private DataGridViewTextBoxColumn name4;
        private DataGridViewTextBoxColumn startDate4;
        private DataGridViewTextBoxColumn endDate4;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private DataGridViewTextBoxColumn pk3;
        private DataGridViewCheckBoxColumn tik3;
        private DataGridViewTextBoxColumn name3;
        private DataGridViewTextBoxColumn startDate3;
        private DataGridViewTextBoxColumn endDate3;
        private ToolStrip toolStrip3;
        private ToolStripButton toolStripButton8;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton9;
        private DevComponents.DotNetBar.PanelEx panelEx22;
        private DevComponents.DotNetBar.PanelEx panelEx21;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private DevComponents.DotNetBar.PanelEx panelEx20;
        private DevComponents.DotNetBar.PanelEx panelEx19;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic17;
        private Label label1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid5;
        private DevComponents.DotNetBar.PanelEx panelEx24;
        private DevComponents.DotNetBar.PanelEx panelEx23;
        private Label label5;
        private Label label2;
        private Label label6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        /// <summary>
        /// Set to its first entry when the form loads, replacing whatever index the designer left.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DataGridViewTextBoxColumn dateName5;
        private DataGridViewTextBoxColumn userName5;
        private DataGridViewTextBoxColumn price5;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private Label label11;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic19;
        private Label label8;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic18;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic22;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic23;
        private Label label20;
        private Label label21;
        private CheckBox checkBox16;
        private CheckBox checkBox17;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic20;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic21;
        private Label label12;
        private Label label19;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic24;
        private Label label44;
        private DevComponents.DotNetBar.TabControl tabControl7;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel17;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic25;
        private Label label47;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic26;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic27;
        private Label label48;
        private Label label49;
        /// <summary>
        /// Together with checkBox19 it selects the product type in SetProductTypeKF; this box
        /// checked alone selects "khadamat".
        /// </summary>
        private CheckBox checkBox18;
        /// <summary>
        /// Checked alone it selects "product" in SetProductTypeKF; checked together with checkBox18
        /// it selects "all".
        /// </summary>
        private CheckBox checkBox19;
        /// <summary>
        /// Receives the product type and the "products" reload from SetProductTypeKF.
        /// </summary>
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic28;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic29;
        private Label label50;
        private Label label51;
        private Label label52;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic30;
        private Label label53;
        private WindowsFormsControlLibrary1.ComboBoxPublic comboBoxPublic31;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.PanelEx panelEx29;
        private DevComponents.DotNetBar.TabControl tabControl8;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel18;
        private DevComponents.DotNetBar.PanelEx panelEx30;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private DevComponents.DotNetBar.PanelEx panelEx31;
        private ToolStrip toolStrip4;
        private ToolStripButton toolStripButton10;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton11;
        private DevComponents.DotNetBar.TabItem tabItem10;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel19;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid8;
        private DevComponents.DotNetBar.TabItem tabItem11;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel20;
        private DevComponents.DotNetBar.PanelEx panelEx32;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid7;
        private DevComponents.DotNetBar.PanelEx panelEx33;
        private ToolStrip toolStrip5;
        private ToolStripButton toolStripButton12;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton13;
        private DevComponents.DotNetBar.TabItem tabItem12;
        private DevComponents.DotNetBar.PanelEx panelEx34;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private DevComponents.DotNetBar.TabItem tabItem13;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel16;
        private DevComponents.DotNetBar.PanelEx panelEx25;
        private DevComponents.DotNetBar.PanelEx panelEx26;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid9;
        private DevComponents.DotNetBar.PanelEx panelEx27;
        private Label label45;
        private Label label46;
        private DevComponents.DotNetBar.PanelEx panelEx28;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private DevComponents.DotNetBar.TabItem tabItem9;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel21;
        private DevComponents.DotNetBar.PanelEx panelEx35;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart2;
        private DevComponents.DotNetBar.PanelEx panelEx36;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        /// <summary>
        /// Like radDropDownList1, set to its first entry when the form loads.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private Label label55;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private DevComponents.DotNetBar.TabItem tabItem14;
        private DataGridViewTextBoxColumn pk6;
        private DataGridViewCheckBoxColumn tik6;
        private DataGridViewTextBoxColumn name6;
        private DataGridViewTextBoxColumn startDate6;
        private DataGridViewTextBoxColumn endDate6;
        private DataGridViewTextBoxColumn pk8;
        private DataGridViewCheckBoxColumn tik8;
        private DataGridViewTextBoxColumn name8;
        private DataGridViewTextBoxColumn startDate8;
        private DataGridViewTextBoxColumn endDate8;
        private DataGridViewTextBoxColumn pk7;
        private DataGridViewCheckBoxColumn tik7;
        private DataGridViewTextBoxColumn name7;
        private DataGridViewTextBoxColumn startDate7;
        private DataGridViewTextBoxColumn endDate7;
        private DataGridViewTextBoxColumn dateName9;
        private DataGridViewTextBoxColumn price9;
        private CheckBox checkBox20;
        private CheckBox checkBox21;
        private CheckBox checkBox22;
        private CheckBox checkBox23;
        /// <summary>
        /// Starts null; nothing in this file assigns it.
        /// </summary>
        private IContainer components = null;
    }
}
