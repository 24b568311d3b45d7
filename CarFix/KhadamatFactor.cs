/*
 * Declares the state and controls of a Windows Forms window, along with three constructors and a
 * few column-navigation helpers. Static fields hold values that every instance of the window
 * shares, and any code can reach them. Instance fields hold the flags, keys, lists and data tables
 * that each window uses for itself. Each constructor stores the values it is given before it calls
 * InitializeComponent. The navigation helpers look up visible columns in grid1 or grid2. The two
 * step helpers choose the grid by the string in wichGridFocus, while the two last-column helpers
 * each work on one fixed grid. All four return 0 when they find no match.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using Telerik.WinControls.Data;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// These public static fields belong to the class and not to any one window. A value
        /// assigned here stays in place after a window closes and is seen by every later instance,
        /// so code that reads them should assign them first. None has an initializer, so the
        /// reference types start as null, visitorPK starts at 0 and motoriPardakht starts at false.
        /// </summary>
        public static Stream dataStream;
        public static string deleteDescription;
        public static string depoCode;
        public static string depoPk;
        public static string hazinehDescription;
        public static long visitorPK;
        public static string motoriName;
        public static string motoriTel;
        public static bool motoriPardakht;

        /// <summary>
        /// These three public static strings are shared across all instances in the same way as the
        /// fields above. Each is null until some code assigns it.
        /// </summary>
        public static string productCode;
        public static string productName;
        public static string productPk;
        /// <summary>
        /// These private flags have no initializer, so each starts as false. grid1Empty therefore
        /// starts false, while grid2Empty further down is set to true.
        /// </summary>
        private bool focusToGrid;
        private bool goEdit;
        private bool goNew;
        private bool goAgain1;
        private bool grid1Empty;
        /// <summary>
        /// status starts as an empty string rather than null, so it can be compared or concatenated
        /// before anything assigns it.
        /// </summary>
        private string status = string.Empty;
        private bool checkDataStatus;
        /// <summary>
        /// factorType is set by the first two constructors only. When the window is built with just
        /// a key, factorType stays null.
        /// </summary>
        private string factorType;
        /// <summary>
        /// wichFocus and wichCol start as empty strings, not null, so string comparisons on them
        /// work before the first assignment.
        /// </summary>
        private string wichFocus = string.Empty;
        private string wichCol = string.Empty;
        /// <summary>
        /// Both long keys start at 0 because they have no initializer.
        /// </summary>
        private long headerPK;
        private long uPK;
        /// <summary>
        /// These are non-generic ArrayLists, so they store items as object. Reading an item back
        /// needs a cast, and a value type such as long is boxed when it is added. Both lists are
        /// created empty with each window.
        /// </summary>
        private System.Collections.ArrayList residHavalehPK1 = new System.Collections.ArrayList();
        private System.Collections.ArrayList delPK = new System.Collections.ArrayList();
        /// <summary>
        /// Like status, this date text starts as an empty string rather than null.
        /// </summary>
        private string residHavalehDate = string.Empty;
        /// <summary>
        /// The three DataTables are created empty, with no columns, when the window is constructed.
        /// Any schema has to be added before rows can be filled in. The third is declared with its
        /// fully qualified type name, but it is the same System.Data.DataTable type as the other
        /// two.
        /// </summary>
        private DataTable takhfifatProductTbl = new DataTable();
        private DataTable takhfifatKhadamatTbl = new DataTable();
        private System.Data.DataTable takhfifatTbl = new System.Data.DataTable();
        /// <summary>
        /// This is a generic list of long keys, created empty with each window. Unlike the
        /// ArrayLists above, it needs no casting or boxing.
        /// </summary>
        private List<long> takhfifatListTbl = new List<long>();
        /// <summary>
        /// This array has no initializer, so it is null until assigned. combo1PK further down, by
        /// contrast, starts as an empty list, so it can be used at once.
        /// </summary>
        private long[] combo2PK;
        /// <summary>
        /// takhPK holds its key as text and starts empty, unlike the numeric key fields, which
        /// start at 0.
        /// </summary>
        private string takhPK = string.Empty;
        /// <summary>
        /// changeColWidth is set explicitly to false, which is the same as the default value for
        /// bool.
        /// </summary>
        private bool changeColWidth = false;
        /// <summary>
        /// quantity is a double and starts at 0.
        /// </summary>
        private double quantity = 0;
        private bool d = true;
        /// <summary>
        /// showType is set only by the first constructor and stays null when either of the other
        /// two is used.
        /// </summary>
        private string showType;
        /// <summary>
        /// This list of long keys starts empty, so Add and Count work on it right away.
        /// </summary>
        private List<long> combo1PK = new List<long>();
        /// <summary>
        /// dPK starts at 0. The second and third constructors overwrite it with their argument, and
        /// the first constructor leaves it at 0.
        /// </summary>
        private long dPK = 0;
        /// <summary>
        /// lastBedehi is a double and starts at 0.
        /// </summary>
        private double lastBedehi = 0;
        /// <summary>
        /// firstTime starts true.
        /// </summary>
        private bool firstTime = true;

        private StiReport st = new StiReport();

        private StiViewerControl vi = new StiViewerControl();
        /// <summary>
        /// getNextVisibleColIndex and getPrevVisibleColIndex read this field to choose a grid. Only
        /// the exact, case-sensitive values "grid1" and "grid2" select one. Any other value,
        /// including the empty string it starts with, makes both methods return 0.
        /// </summary>
        private string wichGridFocus = string.Empty;
        /// <summary>
        /// grid2Empty starts true, while grid1Empty starts false.
        /// </summary>
        private bool grid2Empty = true;
        /// <summary>
        /// These two flags have no explicit initializer, so dontShowAnyBox starts false, just as
        /// evsaLiaDoInsert does, which is set to false outright.
        /// </summary>
        private bool dontShowAnyBox;
        private bool evsaLiaDoInsert = false;
        /// <summary>
        /// modelPK and brandPK are numeric keys and start at 0.
        /// </summary>
        private long modelPK = 0;
        private long brandPK = 0;

        /// <summary>
        /// minForooshPriceState starts false, and color starts as an empty string.
        /// </summary>
        private bool minForooshPriceState;
        private string color = string.Empty;

        /// <summary>
        /// From here down, the fields hold the window's container, controls, grid columns and menu
        /// items. None of them has an initializer, so each one is null until it is assigned, and
        /// nothing else here creates them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// MasterTemplate is a Telerik RadGridView. The grids used by the navigation helpers, grid1
        /// and grid2, are DotNetBar DataGridViewX controls instead.
        /// </summary>
        private Telerik.WinControls.UI.RadGridView MasterTemplate;
        /// <summary>
        /// getNextVisibleColIndex, getPrevVisibleColIndex and getLastVisibleColIndexGrid1 read
        /// grid1's Columns collection by position. Adding, removing or reordering its columns
        /// therefore changes the indexes those methods return.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Label label2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton6;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private NumericTextBox.NTextBox nTextBox2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label label12;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton8;
        private System.Windows.Forms.ToolStripLabel toolStripButton9;
        private System.Windows.Forms.ToolStripTextBox toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripButton11;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripSeparator toolStripButton15;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton16;
        /// <summary>
        /// Several menu item fields have Persian identifiers. C# allows Unicode letters in names,
        /// so these are ordinary identifiers and must be spelled exactly as they are written
        /// wherever they are used.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem معرفیکالاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem معرفیانبارToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem سودیازیاناینخطToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton18;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.Label label22;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label23;
        private NumericTextBox.NTextBox nTextBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label13;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        /// <summary>
        /// getNextVisibleColIndex, getPrevVisibleColIndex and getLastVisibleColIndexGrid2 read
        /// grid2's columns by index, in the same way that grid1's columns are read.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx2;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton7;
        private System.Windows.Forms.ToolStripMenuItem فروشلوازمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem اجرتدستمزدToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripSeparator toolStripButton21;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripButton22;
        private System.Windows.Forms.ToolStripButton toolStripButton26;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton23;
        private System.Windows.Forms.ToolStripMenuItem فراخوانیحوالهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فراخوانیخودکارحوالهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فراخوانیخدماتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فراخوانیخودکارخدماتToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label24;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem کاردکسیککالاToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton24;
        private System.Windows.Forms.ToolStripButton toolStripButton28;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ToolStripButton toolStripButton25;
        private System.Windows.Forms.ToolStripSeparator toolStripButton27;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem دریافتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem پرداختToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem خریدToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem برگشتازخریدToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem برگشتازفروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ثبتهزینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem سایردرآمدهاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem واریزسودبانکیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem جابجاییبینصندوقوبانکToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem سندحسابداریToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ToolStripButton toolStripButton30;
        private System.Windows.Forms.ToolStripSeparator toolStripButton29;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        /// <summary>
        /// grid3 is not handled by any of the navigation helpers. They recognise only grid1 and
        /// grid2.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik3;
        private System.Windows.Forms.DataGridViewTextBoxColumn name3;
        private System.Windows.Forms.DataGridViewTextBoxColumn time3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk3;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private System.Windows.Forms.ToolStripMenuItem تخفیفاتToolStripMenuItem;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem سابقهفاکتورToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton31;
        private System.Windows.Forms.ToolStripMenuItem انتخابطرحToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem بدونطرحتخفیفToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.ToolStripButton toolStripButton34;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButton32;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton14;
        private System.Windows.Forms.ToolStripMenuItem print1Page;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem print1PageAF;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem print1PageBrand;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem print3Page;
        private System.Windows.Forms.ToolStripMenuItem چاپکاملToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator ssToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چاپفاکتورمجموعToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem چاپفاکتورلوازمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem چاپفاکتورخدماتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem PrintProductBtn;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem PrintDaraeeBtn;
        private System.Windows.Forms.ToolStripMenuItem چاپToolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem daghiPrintBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        /// <summary>
        /// These are grid column objects. The navigation helpers see columns only through each
        /// grid's Columns collection, in display-index order, and they test each column's Visible
        /// property. Hiding one of these columns makes the helpers skip it.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn product;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn brand1;
        private System.Windows.Forms.DataGridViewTextBoxColumn depo;
        private System.Windows.Forms.DataGridViewTextBoxColumn unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn bigUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn littleUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice2;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifat;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifatPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice23;
        private System.Windows.Forms.DataGridViewComboBoxColumn af;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice3;
        private System.Windows.Forms.DataGridViewTextBoxColumn visitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewCheckBoxColumn daghi;
        private System.Windows.Forms.DataGridViewCheckBoxColumn bforooshm;
        private System.Windows.Forms.DataGridViewTextBoxColumn bforooshmquantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifType;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn anbarPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn vahedPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn afpercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn quan;
        private System.Windows.Forms.DataGridViewTextBoxColumn minForooshPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn canSaveZeroPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mostarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart1Percent;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart2Percent;
        private System.Windows.Forms.DataGridViewTextBoxColumn mabnaUniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn product1;
        private System.Windows.Forms.DataGridViewTextBoxColumn littleUnitQuantity1;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice1_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice2_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifat1;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice23_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifatPercent1;
        private System.Windows.Forms.DataGridViewComboBoxColumn af1;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice3_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tamirkar;
        private System.Windows.Forms.DataGridViewTextBoxColumn sherkatPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn tamirkarPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn description1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifType1;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited1;
        private System.Windows.Forms.DataGridViewTextBoxColumn column1_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk1;
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaPK1;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPercent1;
        private System.Windows.Forms.DataGridViewTextBoxColumn quan1;
        private System.Windows.Forms.DataGridViewTextBoxColumn sahmSherkat;
        private System.Windows.Forms.DataGridViewTextBoxColumn sahmPeymankar;
        private System.Windows.Forms.DataGridViewCheckBoxColumn bforooshm1;
        private System.Windows.Forms.DataGridViewTextBoxColumn bforooshmquantity1;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart2Percent1;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart1Percent1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.Label label32;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label35;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ToolStripMenuItem قفلفاکتورToolStripMenuItem;
        private ToolStripMenuItem اینفاکتورراقفلکنToolStripMenuItem;
        private ToolStripMenuItem اینفاکتوررابازکنToolStripMenuItem;
        private ToolStripMenuItem قفلکردنفاکتورهابهصورتگروهیToolStripMenuItem;

        /// <summary>
        /// This constructor stores factorType and showType before calling InitializeComponent, so
        /// both are already set while the controls are being created. dPK is left at 0.
        /// </summary>
        public KhadamatFactor(string factorType, string showType)
        {
            this.factorType = factorType;
            this.showType = showType;
            InitializeComponent();
        }

        /// <summary>
        /// This constructor stores a key and factorType before InitializeComponent runs. showType
        /// stays null.
        /// </summary>
        public KhadamatFactor(long dPK, string factorType)
        {
            this.factorType = factorType;
            this.dPK = dPK;
            InitializeComponent();
        }

        /// <summary>
        /// This constructor stores only the key. factorType and showType both stay null, so any
        /// code that compares them must allow for null.
        /// </summary>
        public KhadamatFactor(long dPK)
        {
            this.dPK = dPK;
            InitializeComponent();
        }

        /// <summary>
        /// This method returns the index of the first visible column after currentColIndex in the
        /// grid named by wichGridFocus. It returns 0 when no later column is visible, so moving
        /// past the last visible column wraps to index 0, whether or not column 0 is itself
        /// visible. For example, with visible columns 0, 2 and 5, an input of 2 returns 5 and an
        /// input of 5 returns 0. An input of -1 starts the scan at index 0.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {
            // The value 0 is kept when nothing matches, including when wichGridFocus names neither
            // grid or when currentColIndex is at or past the last column. Callers cannot tell this
            // fallback apart from a real match on column 0.
            int nextVisibleColIndex = 0;
            if (wichGridFocus == "grid1")
            {
                // The loop stops at Columns.Count, so an input at or beyond the last index never
                // runs it and leaves the result at 0.
                for (int i = currentColIndex + 1; i < grid1.Columns.Count; i++)
                {
                    if (grid1.Columns[i].Visible)
                    {
                        nextVisibleColIndex = i;
                        // The loop breaks on the first visible column it finds, which makes the
                        // result the nearest visible column to the right, not the last one.
                        break;
                    }
                }
            }

            // This is a separate if rather than an else. wichGridFocus can equal only one string
            // at a time, though, so at most one of the two scans runs.
            if (wichGridFocus == "grid2")
            {
                for (int i = currentColIndex + 1; i < grid2.Columns.Count; i++)
                {
                    if (grid2.Columns[i].Visible)
                    {
                        nextVisibleColIndex = i;
                        break;
                    }
                }
            }
            return nextVisibleColIndex;
        }

        /// <summary>
        /// This method returns the index of the nearest visible column before currentColIndex in
        /// the grid named by wichGridFocus. The loop condition is i &gt; 0, so column 0 is never
        /// tested, and 0 is returned whenever no visible column lies between index 1 and
        /// currentColIndex - 1. For example, with visible columns 0, 2 and 5, an input of 5 returns
        /// 2, and an input of 2 tests only index 1 and then returns 0.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex)
        {
            int prevVisibleColIndex = 0;
            if (wichGridFocus == "grid1")
            {
                // The loop starts at currentColIndex - 1, so inputs of 0 or 1 skip it and return
                // 0. currentColIndex must not exceed the column count, because the loop would then
                // read Columns at an index past the end of the collection.
                for (int i = currentColIndex - 1; i > 0; i--)
                {
                    if (grid1.Columns[i].Visible)
                    {
                        prevVisibleColIndex = i;
                        break;
                    }
                }
            }

            // This branch mirrors the grid1 branch, using grid2's columns under the same rules. If
            // wichGridFocus names neither grid, the method returns 0.
            if (wichGridFocus == "grid2")
            {
                for (int i = currentColIndex - 1; i > 0; i--)
                {
                    if (grid2.Columns[i].Visible)
                    {
                        prevVisibleColIndex = i;
                        break;
                    }
                }
            }

            return prevVisibleColIndex;
        }

        /// <summary>
        /// This method scans every column of grid1 and keeps the last visible index it meets, so it
        /// returns the highest visible index. Unlike the two step methods, it ignores
        /// wichGridFocus. When grid1 has no columns or none is visible, it returns 0. For example,
        /// with visible columns 0, 2 and 5 out of 7, it returns 5.
        /// </summary>
        public int getLastVisibleColIndexGrid1()
        {
            int index = 0;
            // The loop has no break, so each later visible column overwrites index. The final
            // value is therefore the right-most visible column, not the first.
            for (int i = 0; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Visible)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// This method works the same way on grid2: it returns grid2's highest visible column
        /// index, or 0 when there is none, whatever wichGridFocus holds.
        /// </summary>
        public int getLastVisibleColIndexGrid2()
        {
            int index = 0;
            // As in the grid1 version, the loop runs through all columns without stopping early,
            // so the last visible one found becomes the result.
            for (int i = 0; i < grid2.Columns.Count; i++)
            {
                if (grid2.Columns[i].Visible)
                {
                    index = i;
                }
            }
            return index;
        }

    }
}
