/*
 * Product maintenance form that keeps a depot list, a tree of storage places per depot and several
 * product grids, plus many key and code fields for its other handlers. Combo5_Refresh fills
 * comboBox5 with depots and rebuilds combo5PK in step with it. tv2_Refresh and SetMF both read
 * combo5PK at comboBox5.SelectedIndex, so Combo5_Refresh must run and a depot be selected before
 * either. tv2_Refresh builds treeView2 from that depot's place rows, and SetMF then ticks the
 * places linked to the product selected in grid1. CallRecursive3 gathers every ticked node's Tag
 * into mfGroupCode. ProcessCmdKey moves the current cell of grid2 with the arrow and Return keys
 * while focusToGrid is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using WindowsFormsControlLibrary1;
using Sandoq;
using System.Drawing.Printing;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using MainForm;
using Microsoft.Office.Interop.Excel;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        #region Class Members

        #region Private Members

        /// <summary>
        /// Holds the value given to the Products(long) constructor; the parameterless constructor
        /// leaves it 0.
        /// </summary>
        long dPK = 0;
        long[] combo1PK;
        long[] combo2PK;
        long[] combo3PK;
        /// <summary>
        /// Rebuilt by Combo5_Refresh so that combo5PK[i] is the pk of the depo row shown as
        /// comboBox5 item i. tv2_Refresh and SetMF index it with comboBox5.SelectedIndex, so it
        /// must stay the same length and order as the combo items.
        /// </summary>
        long[] combo5PK;
        long[] combo6PK;
        string txtFind;
        bool d = true;
        string wichCol = string.Empty;
        long newPK = 0;

        /// <summary>
        /// PrintRecursive3 appends the Tag string of every checked treeView2 node here. Neither it
        /// nor CallRecursive3 clears the list, so repeated walks keep adding entries, duplicates
        /// included, unless a caller clears it first.
        /// </summary>
        System.Collections.ArrayList mfGroupCode = new ArrayList();

        /// <summary>
        /// While true, ProcessCmdKey takes over the plain arrow keys and Return to move grid2's
        /// current cell; while false, those keys go to the base form handling.
        /// </summary>
        bool focusToGrid = false;


        int f = 0;
        int k = 0;
        int bf = 0;
        int bk = 0;


        int tf = 0;
        int tk = 0;
        int tbf = 0;
        int tbk = 0;

        int aff = 0;
        int afk = 0;
        int afbf = 0;
        int kLevel = 0;
        int tfLevel = 0;
        int tkLevel = 0;
        int tbfLevel = 0;
        int tbkLevel = 0;
        int affLevel = 0;
        int afkLevel = 0;
        int afbfLevel = 0;
        /// <summary>
        /// One group of six long fields per prefix, each starting at zero. The afbk group on the
        /// last line declares only five; its sixth, afbkTafsili4, is declared further down next to
        /// afbk and afbkLevel.
        /// </summary>
        long fKol = 0, fMoeen = 0, fTafsili1 = 0, fTafsili2 = 0, fTafsili3 = 0, fTafsili4 = 0;
        long kKol = 0, kMoeen = 0, kTafsili1 = 0, kTafsili2 = 0, kTafsili3 = 0, kTafsili4 = 0;
        long bfKol = 0, bfMoeen = 0, bfTafsili1 = 0, bfTafsili2 = 0, bfTafsili3 = 0, bfTafsili4 = 0;
        long bkKol = 0, bkMoeen = 0, bkTafsili1 = 0, bkTafsili2 = 0, bkTafsili3 = 0, bkTafsili4 = 0;
        long tfKol = 0, tfMoeen = 0, tfTafsili1 = 0, tfTafsili2 = 0, tfTafsili3 = 0, tfTafsili4 = 0;
        long tbfKol = 0, tbfMoeen = 0, tbfTafsili1 = 0, tbfTafsili2 = 0, tbfTafsili3 = 0, tbfTafsili4 = 0;
        long tkKol = 0, tkMoeen = 0, tkTafsili1 = 0, tkTafsili2 = 0, tkTafsili3 = 0, tkTafsili4 = 0;
        long tbkKol = 0, tbkMoeen = 0, tbkTafsili1 = 0, tbkTafsili2 = 0, tbkTafsili3 = 0, tbkTafsili4 = 0;
        long affKol = 0, affMoeen = 0, affTafsili1 = 0, affTafsili2 = 0, affTafsili3 = 0, affTafsili4 = 0;
        long afbfKol = 0, afbfMoeen = 0, afbfTafsili1 = 0, afbfTafsili2 = 0, afbfTafsili3 = 0, afbfTafsili4 = 0;
        long afkKol = 0, afkMoeen = 0, afkTafsili1 = 0, afkTafsili2 = 0, afkTafsili3 = 0, afkTafsili4 = 0;
        long afbkKol = 0, afbkMoeen = 0, afbkTafsili1 = 0, afbkTafsili2 = 0, afbkTafsili3 = 0;


        string wichGrid;
        /// <summary>
        /// Static, so each value is shared by every Products instance and can be read or set from
        /// other classes without an instance; a value written by one form stays visible to the next
        /// one opened in the same process.
        /// </summary>
        public static long kolPK;
        public static long moeenPK;
        public static long tafsili1PK;
        public static long tafsili2PK;
        public static long tafsili3PK;
        public static long tafsili4PK;

        public static long kolCode;
        public static long moeenCode;
        public static long tafsili1Code;
        public static long tafsili2Code;
        public static long tafsili3Code;
        public static long tafsili4Code;


        string status = string.Empty;

        long groupCode = 0;

        bool afterSelect = false;

        long selectedPK = 0;

        string searchMode = string.Empty;

        int afbk = 0;
        int afbkLevel = 0;
        long afbkTafsili4 = 0;

        double firstAvaleDoreQuantity = 0;
        double firstDepoPK = 0;
        string firstName = string.Empty;
        string oldBarcode = string.Empty;
        long oldCode = 0;
        double oldMinForooshPrice = 0;

        /// <summary>
        /// Starts as an empty table with no columns or rows.
        /// </summary>
        System.Data.DataTable avaleDoreHistory = new System.Data.DataTable();


        double lastQuantity = 0;
        double lastPrice = 0;
        double lastDepo = 0;
        long lastArzPK = 0;
        double lastArzPrice = 0;
        double lastUniqPriceArzi = 0;

        bool firstEnterforAvaleDoreHistory = false;

        /// <summary>
        /// Starts empty; its items are untyped objects, as with mfGroupCode.
        /// </summary>
        System.Collections.ArrayList wordsInSentence = new ArrayList();

        bool beNew = true;

        #endregion

        #region Controls

        /// <summary>
        /// treeView1 and treeView2 are public, so code outside this form can reach them; the
        /// methods here work on grid1, grid2, comboBox5 and treeView2.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.Label label6;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton5;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem1;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label29;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label30;
        private NumericTextBox.NTextBox nTextBox5;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox comboBox3;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItem4;
        public System.Windows.Forms.TreeView treeView2;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem بروزرسانیToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private Telerik.WinControls.UI.RadGridView MasterTemplate;
        private Telerik.WinControls.UI.RadGridView radGridView1;
        private Telerik.WinControls.UI.RadGridView radGridView2;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label27;
        private Telerik.WinControls.UI.RadGridView radGridView3;
        private System.Windows.Forms.ToolStripMenuItem گذاشتنگروهدرنامکالاToolStripMenuItem1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem دریکنگاهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem گردشیککالاToolStripMenuItem;
        private System.Windows.Forms.Label label28;
        private NumericTextBox.NTextBox nTextBox2;
        private DevComponents.DotNetBar.ButtonX buttonX16;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.Label label36;
        private DevComponents.DotNetBar.ButtonX buttonX17;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private NumericTextBox.NTextBox nTextBox3;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private Telerik.WinControls.UI.RadGridView grid3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox textBox6;
        private NumericTextBox.NTextBox nTextBox6;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label40;
        private NumericTextBox.NTextBox nTextBox7;
        private DevComponents.Editors.IntegerInput integerInput1;
        private System.Windows.Forms.Label label42;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.DataGridViewTextBoxColumn type2;
        private System.Windows.Forms.DataGridViewTextBoxColumn price2;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPercent2;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPrice2;
        private System.Windows.Forms.DataGridViewTextBoxColumn help;
        private System.Windows.Forms.DataGridViewTextBoxColumn code2;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private System.Windows.Forms.TextBox textBox3;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid5;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private DevComponents.DotNetBar.ButtonX buttonX18;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label43;
        private DevComponents.DotNetBar.TabItem tabItem9;
        private NumericTextBox.NTextBox nTextBox8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private DevComponents.DotNetBar.ButtonX buttonX19;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private DevComponents.DotNetBar.ButtonX buttonX21;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private NumericTextBox.NTextBox nTextBox9;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX buttonX22;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private WindowsFormsControlLibrary1.PublicCode publicCode1;
        private System.Windows.Forms.Label label47;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private WindowsFormsControlLibrary1.ProductsVisitorSetting productsVisitorSetting1;
        private DevComponents.DotNetBar.TabItem tabItem11;
        private DevComponents.DotNetBar.ButtonX buttonX20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton13;
        private System.Windows.Forms.ToolStripMenuItem خروجیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ورودیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ورودیاولدورهکالاهاToolStripMenuItem;
        private NumericTextBox.NTextBox nTextBox10;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label48;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private NumericTextBox.NTextBox nTextBox11;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label50;
        private DevComponents.DotNetBar.ButtonX buttonX23;
        private System.Windows.Forms.ToolStripMenuItem اختصاصگروهیکالاهابهدستههاToolStripMenuItem;
        private System.Windows.Forms.RichTextBox textBox1;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Label label52;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private NumericTextBox.NTextBox nTextBox13;
        private NumericTextBox.NTextBox nTextBox12;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label53;
        private Telerik.WinControls.UI.RadDropDownList comboBox4;
        private DevComponents.DotNetBar.ButtonX buttonX24;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label55;
        private DevComponents.DotNetBar.ButtonX buttonX25;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton18;
        private System.Windows.Forms.ToolStripMenuItem قیمتگذاریثابتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem قیمتگذاریپویاToolStripMenuItem;
        private NumericTextBox.NTextBox nTextBox14;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.ToolStripMenuItem تبدیلکالاهایمتفرقهانتخابشدهبهکالاهایاصلیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator line1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem نمایشبافونتانگلیسیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem نمایشبافونتفارسیToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private NumericTextBox.NTextBox nTextBox15;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.DataGridViewTextBoxColumn name6;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNo6;
        private System.Windows.Forms.DataGridViewTextBoxColumn barCode6;
        private System.Windows.Forms.DataGridViewTextBoxColumn description6;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik1;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn barcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantity1;
        private System.Windows.Forms.DataGridViewTextBoxColumn depo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk1;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem کپیبهکلیپبوردToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem کالاهایتکراریToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem تبدیلکالایانتخابشدهبهخدمتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ورودیواصلاحاطلاعاتکالاهایثبتشدهToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator تالتToolStripMenuItem;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.PanelEx panelEx12;
        private DevComponents.DotNetBar.PanelEx panelEx15;
        private DevComponents.DotNetBar.PanelEx panelEx14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private DevComponents.DotNetBar.PanelEx panelEx13;
        private DevComponents.DotNetBar.PanelEx panelEx18;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid8;
        private System.Windows.Forms.Splitter splitter2;
        private DevComponents.DotNetBar.PanelEx panelEx17;
        private System.Windows.Forms.Splitter splitter1;
        private DevComponents.DotNetBar.PanelEx panelEx16;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid7;
        private DevComponents.DotNetBar.PanelEx panelEx20;
        private DevComponents.DotNetBar.PanelEx panelEx19;
        private DevComponents.DotNetBar.PanelEx panelEx22;
        private System.Windows.Forms.TextBox textBox10;
        private DevComponents.DotNetBar.PanelEx panelEx21;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private DevComponents.DotNetBar.PanelEx panelEx24;
        private DevComponents.DotNetBar.PanelEx panelEx23;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private NumericTextBox.NTextBox nTextBox16;
        private System.Windows.Forms.Label label13;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.Label label14;
        private NumericTextBox.NTextBox nTextBox17;
        private DevComponents.DotNetBar.PanelEx panelEx25;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn active8;
        private System.Windows.Forms.DataGridViewTextBoxColumn name8;
        private System.Windows.Forms.DataGridViewTextBoxColumn price8;
        private System.Windows.Forms.DataGridViewTextBoxColumn arz8;
        private System.Windows.Forms.DataGridViewTextBoxColumn arzPrice8;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik7;
        private System.Windows.Forms.DataGridViewTextBoxColumn group7;
        private System.Windows.Forms.DataGridViewTextBoxColumn feature7;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk7;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel10;
        private DevComponents.DotNetBar.TabItem tabItem10;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private WindowsFormsControlLibrary1.Brand3 brand31;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.DataGridViewTextBoxColumn barcode5;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private System.Windows.Forms.Label label15;

        #endregion

        #endregion

        #region Constractor

        /// <summary>
        /// Leaves dPK at its default of 0.
        /// </summary>
        public Products()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores dPK before InitializeComponent, so the value is already set while the components
        /// are being set up.
        /// </summary>
        public Products(long dPK)
        {
            this.dPK = dPK;
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region getNextVisibleColIndex
        /// <summary>
        /// Scans grid2's columns to the right of currentColIndex and returns the first visible one,
        /// or 0 when none is visible. ProcessCmdKey treats 0 as "wrap to the first column".
        /// Example: with columns 0 to 5 and only 0, 2 and 5 visible, a call with 2 returns 5 and a
        /// call with 5 returns 0.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {

            // 0 is the fallback result when the loop finds no visible column.
            int cIndex = 0;
            for (int i = currentColIndex + 1; i < grid2.Columns.Count; i++)
            {
                if (grid2.Columns[i].Visible)
                {
                    cIndex = i;
                    break;
                }

            }

            return cIndex;
        }
        #endregion

        #region getPrevVisibleColIndex

        /// <summary>
        /// Walks leftwards from currentColIndex - 1 and returns the first visible column index.
        /// Because the loop stops at i &gt; 0, column 0 is never tested and is the result whenever
        /// no column in between is visible, even if column 0 itself is hidden. Example: with only
        /// 0, 2 and 5 visible, 5 gives 2 and 2 gives 0.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex)
        {
            int cIndex = 0;
            for (int i = currentColIndex - 1; i > 0; i--)
            {
                if (grid2.Columns[i].Visible)
                {
                    cIndex = i;
                    break;
                }

            }

            return cIndex;
        }

        #endregion

        #region SetMF

        /// <summary>
        /// Ticks the treeView2 nodes of the places stored for the product in grid1's current row
        /// and the selected depot. The tree is collapsed first, so after the walk only branches
        /// holding a ticked node are expanded by EnsureVisible. Nodes ticked by an earlier call are
        /// not unticked here.
        /// </summary>
        private void SetMF()
        {
            treeView2.CollapseAll();
            System.Data.DataTable dt = new System.Data.DataTable();

            // Needs a current cell in grid1 and a valid comboBox5 selection with combo5PK filled.
            // The query is built by joining fpCode, the depot pk and the row's pk cell into the
            // SQL text.
            if (grid1.Rows.Count > 0)
                dt = MainAction.PublicSelect("select * from productToPlace where fpCode = " + Public.PublicVars.fpCode + " and depoPK = " + combo5PK[comboBox5.SelectedIndex] + " and productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
            else
                return;

            // No stored places for this product means nothing gets ticked, and the tree stays
            // collapsed.
            if (dt.Rows.Count < 1)
                return;
            // Each place row starts a separate walk over the whole tree. The work is therefore the
            // number of rows times the number of nodes.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CallRecursive2(treeView2, dt.Rows[i]["placePK"].ToString());
            }


        }


        /// <summary>
        /// Starts PrintRecursive2 on every root of the given tree, so every node at any depth is
        /// compared with placePK.
        /// </summary>
        private void CallRecursive2(TreeView treeView, string placePK)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive2(n, placePK);
            }
        }


        /// <summary>
        /// Starts PrintRecursive3 on every root, adding the Tags of all checked nodes to
        /// mfGroupCode in pre-order: roots in tree order, each node before its children.
        /// </summary>
        private void CallRecursive3(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive3(n);
            }
        }


        /// <summary>
        /// Matches on the string form of Tag, which tv2_Refresh sets to the place pk text. A match
        /// is checked and its ancestors are expanded by EnsureVisible. The walk goes on into the
        /// children after a match, so every node carrying that Tag gets checked.
        /// </summary>
        private void PrintRecursive2(TreeNode treeNode, string placePK)
        {
            if (treeNode.Tag.ToString() == placePK)
            {
                treeNode.Checked = true;
                treeNode.EnsureVisible();
            }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive2(tn, placePK);
            }
        }

        /// <summary>
        /// A checked child is collected even when its parent is unchecked, because the children are
        /// visited whatever the parent's state.
        /// </summary>
        private void PrintRecursive3(TreeNode treeNode)
        {
            if (treeNode.Checked)
            {
                mfGroupCode.Add(treeNode.Tag.ToString());

            }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive3(tn);
            }
        }

        #endregion

        #region ProccessCmdKey

        /// <summary>
        /// Handles grid2 navigation only when focusToGrid is set and the message is one of the two
        /// codes tested. keyData carries the modifier keys, so Shift or Ctrl with an arrow matches
        /// no case and goes to the base handler. Each handled key returns true, so the key is
        /// consumed even when the move fails.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {

            #region if(focusToGrid)

            if (focusToGrid)
            {
                if (msg.Msg == 0x0100 || msg.Msg == 0x0104)
                {

                    switch (keyData)
                    {
                        case System.Windows.Forms.Keys.Down:
                            {
                                try
                                {
                                    // At the last row the indexer throws for the missing row, and
                                    // the empty catch leaves the cell where it was. The same catch
                                    // covers a null CurrentCell.
                                    grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex + 1];
                                }
                                catch
                                {

                                }

                                return true;

                            }
                        case System.Windows.Forms.Keys.Up:
                            {
                                try
                                {
                                    // At the first row, RowIndex - 1 is -1, so the indexer throws
                                    // and the empty catch swallows it.
                                    grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex - 1];
                                }
                                catch
                                {

                                }

                                return true;
                            }

                        // Left moves to the next higher visible column. From the last visible
                        // column getNextVisibleColIndex returns 0, so the cursor wraps to column 0
                        // of the same row.
                        case System.Windows.Forms.Keys.Left:
                            {
                                try
                                {
                                    int temp = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);


                                    grid2.CurrentCell = grid2[temp, grid2.CurrentCell.RowIndex];
                                }
                                catch
                                {
                                }

                                return true;
                            }
                        // Right moves to the next lower visible column through
                        // getPrevVisibleColIndex, ending at column 0.
                        case System.Windows.Forms.Keys.Right:
                            {
                                try
                                {

                                    int temp = getPrevVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                    grid2.CurrentCell = grid2[temp, grid2.CurrentCell.RowIndex];
                                }
                                catch
                                {

                                }

                                return true;
                            }

                        case System.Windows.Forms.Keys.Return:
                            {

                                try
                                {

                                    // Counts the visible columns, which the check below uses to
                                    // decide when to move down a row.
                                    int visivleColumnCount = 0;
                                    for (int i = 0; i < grid2.Columns.Count; i++)
                                    {
                                        if (grid2.Columns[i].Visible)
                                            visivleColumnCount += 1;
                                    }


                                    int tempIndex = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                    // 0 means no visible column lies to the right, so Return goes
                                    // on to column 0 of the next row. On the last row the indexer
                                    // throws, and the empty catch leaves the cell unchanged.
                                    if (tempIndex == 0)
                                    {
                                        grid2.CurrentCell = grid2[tempIndex, grid2.CurrentCell.RowIndex + 1];
                                    }
                                    else
                                    {
                                        grid2.CurrentCell = grid2[tempIndex, grid2.CurrentCell.RowIndex];
                                    }

                                    // Compares a column index with the visible count plus one.
                                    // Example: seven columns with 1 and 3 hidden give a count of
                                    // 5. Return from column 5 lands on column 6, 6 equals 5 + 1,
                                    // so the cursor jumps on to column 0 of the next row.
                                    if (grid2.CurrentCell.ColumnIndex == visivleColumnCount + 1)
                                    {
                                        grid2.CurrentCell = grid2[0, grid2.CurrentCell.RowIndex + 1];
                                    }

                                }
                                catch
                                {

                                }

                                return true;
                            }
                    }
                }
            }

            #endregion

            // Any other key, or any key while focusToGrid is false, gets the normal form handling.
            return base.ProcessCmdKey(ref msg, keyData);

        }

        #endregion

        #region Combo5_Refresh


        /// <summary>
        /// Clears comboBox5 and refills it with the depots of the current fpCode. combo5PK is
        /// rebuilt in the same order, so each item index maps to its depot pk.
        /// </summary>
        private void Combo5_Refresh()
        {
            comboBox5.Items.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();

            dt = MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode);
            // With no depots the combo is left empty, and combo5PK keeps whatever array it held
            // before.
            if (dt.Rows.Count < 1)
                return;

            combo5PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox5.Items.Add(dt.Rows[i]["name"].ToString());
                combo5PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        #endregion


        #region tv2_Refresh

        /// <summary>
        /// Rebuilds treeView2 from the place-group rows of the selected depot. Rows with parent 0
        /// become roots; every other row is passed to Find2 together with each existing root. Any
        /// exception, such as no depot selected or combo5PK not yet filled, is swallowed by the
        /// outer catch, leaving the tree cleared or partly built.
        /// </summary>
        public void tv2_Refresh()
        {
            try
            {
                treeView2.Nodes.Clear();

                System.Data.DataTable dtmainTypeGroup = new System.Data.DataTable();
                // Ordering by pk fixes the order in which nodes are created. Only nodes already in
                // treeView2 are handed to Find2, so a parent row with a higher pk than its child
                // has no node yet when the child is processed.
                dtmainTypeGroup = MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + PublicVars.fpCode + " and depopk = " + combo5PK[comboBox5.SelectedIndex] + " order by pk");
                System.Data.DataTable dt = new System.Data.DataTable();

                // The three text columns hold pk, name and parent as strings, read below by
                // position as row[0], row[1] and row[2].
                dt.Columns.Add("c1");
                dt.Columns.Add("c2");
                dt.Columns.Add("c3");

                DataRow newrow = dt.NewRow();
                for (int i = 0; i < dtmainTypeGroup.Rows.Count; i++)
                {
                    newrow = dt.NewRow();
                    newrow[0] = dtmainTypeGroup.Rows[i]["pk"].ToString();
                    newrow[1] = dtmainTypeGroup.Rows[i]["name"].ToString();
                    newrow[2] = dtmainTypeGroup.Rows[i]["parent"].ToString();
                    dt.Rows.Add(newrow);
                }

                foreach (DataRow row in dt.Rows)
                {
                    TreeNode newlevelcode = new TreeNode(row[1].ToString());
                    // The Tag is the place pk that PrintRecursive2 later compares with
                    // productToPlace.placePK.
                    newlevelcode.Tag = row[0];

                    // The parent value is trimmed and parsed. A value that cannot be parsed
                    // throws, and the outer catch ends the build at that row.
                    long parent = Convert.ToInt64(row[2].ToString().Trim());
                    if (parent != 0)
                    {
                        // Find2 is called once for each root, with the parent pk as a string.
                        foreach (TreeNode node in treeView2.Nodes)
                        {
                            Find2(node, newlevelcode, parent.ToString());

                        }
                    }
                    else
                        treeView2.Nodes.Add(newlevelcode);
                }
                // Sorts the nodes by their text, so the displayed order no longer follows the pk
                // order used to build them.
                treeView2.Sort();

                for (int i = 0; i < treeView2.Nodes.Count; i++)
                {
                    // Only the top-level nodes get the PowderBlue background; child nodes keep the
                    // default.
                    treeView2.Nodes[i].BackColor = System.Drawing.Color.PowderBlue;
                }

                // Leaves the tree fully collapsed; SetMF collapses it again before expanding the
                // branches of the nodes it ticks.
                treeView2.CollapseAll();
            }
            catch { }
        }

        #endregion

        #endregion

    }
}
