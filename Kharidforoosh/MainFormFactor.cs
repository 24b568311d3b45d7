/*
 * Holds the state of the factor form, both per instance and shared across the class, along with
 * three constructors and helpers that find visible columns in grid1. Each constructor stores
 * factorType, showType or dPK and then calls InitializeComponent, so those values are set before
 * the controls are built. The column helpers scan grid1.Columns by position and fall back to 0
 * when no suitable column exists, so a result of 0 does not prove that column 0 is visible.
 * GetFirstVisibleColIndex writes its answer into firstVisibleColIndex, while the other three
 * helpers return theirs to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.SqlClient;
using Telerik.WinControls.UI;
using DevComponents.DotNetBar.Controls;
using WindowsFormsControlLibrary1;
using System.Security.Cryptography;
using Stimulsoft.Report;

namespace Kharidforoosh {
    public partial class MainFormFactor : Form {
        /// <summary>
        /// goNew and goEdit are independent booleans that both start false, so a new instance holds
        /// neither flag until other code sets one.
        /// </summary>
        private bool goNew = false;

        private bool goEdit = false;

        /// <summary>
        /// This key and the other long keys below start at 0, so 0 is what any of them holds before
        /// it is first assigned.
        /// </summary>
        private long winFactorPK = 0;

        /// <summary>
        /// Starts as an empty string rather than null, so string members can be called on it at
        /// once; the public static strings below have no initializer and start null instead.
        /// </summary>
        private string residHavalehDate = "";

        /// <summary>
        /// A double, so fractional quantities fit, but sums of doubles can carry binary rounding
        /// error, as when 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        private double quantity = 0;

        private bool focusToGrid = false;

        /// <summary>
        /// wichCol and wichFocus both start as empty strings, not null, so comparing them with a
        /// string works before any assignment.
        /// </summary>
        private string wichCol = "";

        private bool d = true;

        /// <summary>
        /// The public static fields from here on belong to the class, not to one form. A value
        /// written through one open form is seen by every other instance, and it stays after the
        /// form is closed.
        /// </summary>
        public static string productPk;

        /// <summary>
        /// Like every public static field here without an initializer, productCode starts null,
        /// while the static longs start at 0 and the static bools at false.
        /// </summary>
        public static string productCode;

        public static string productName;

        public static string featurePK;

        /// <summary>
        /// featurePK and featurePKS differ only by the final S and are two separate static strings;
        /// writing one leaves the other unchanged.
        /// </summary>
        public static string featurePKS;

        public static string depoPk;

        public static string depoCode;

        public static long residHavalehPK;

        public static long visitorPK;

        public static long residHavalehPK1;

        public static string motoriName;

        public static string motoriTel;

        public static bool motoriPardakht;

        private string factorType;

        /// <summary>
        /// combo1PK stays null until it is assigned. The two lists below start empty instead.
        /// </summary>
        private long[] combo1PK;

        /// <summary>
        /// A generic List&lt;long&gt;, so values come back typed and need no cast, unlike the
        /// ArrayList fields further down.
        /// </summary>
        private List<long> combo2PK = new List<long>();

        private List<long> combo2Code = new List<long>();

        /// <summary>
        /// goAgain1 has no initializer, so it starts false, the same as the flags that are set to
        /// false explicitly.
        /// </summary>
        private bool goAgain1;

        private string showType;

        public static string ashkhasName;

        public static string hazinehDescription;

        public static bool hasPermitToDeleteFactor;

        /// <summary>
        /// status starts as an empty string, while mandeh on the next line has no initializer and
        /// starts null, so the two differ on first read.
        /// </summary>
        private string status = "";

        private string mandeh;

        private bool checkDataStatus = false;

        private string wichFocus = "";

        private long headerPK = 0;

        /// <summary>
        /// ArrayList stores its items as object, so long keys added here are boxed and must be cast
        /// back when read, and nothing in the type stops duplicates or mixed item types;
        /// deletedRowsPK below is built the same way.
        /// </summary>
        private ArrayList delPK = new ArrayList();

        public static string deleteDescription;

        public static long relatedFactorPK;

        public static long relatedFactorCode;

        public static string relatedFactorType;

        /// <summary>
        /// Two of the three constructors assign dPK from their argument; the other keeps this
        /// starting value of 0.
        /// </summary>
        private long dPK = 0;

        /// <summary>
        /// A double like quantity, starting at 0, so the same floating-point rounding applies to
        /// any sum built on it.
        /// </summary>
        private double lastBedehi = 0;

        /// <summary>
        /// Unlike most flags in this class, firstTime starts true.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// The report and the viewer are created by field initializers. They exist before the
        /// constructor body and InitializeComponent run.
        /// </summary>
        private StiReport st = new StiReport();

        /// <summary>
        /// Because these are field initializers, each MainFormFactor instance gets its own report
        /// and its own viewer control, and the form never shares them.
        /// </summary>
        private Stimulsoft.Report.Viewer.StiViewerControl vi = new Stimulsoft.Report.Viewer.StiViewerControl();

        /// <summary>
        /// dontDoActions and dontDoActionWhenSaving are separate flags, and both start false.
        /// </summary>
        private bool dontDoActions = false;

        private bool dontDoActionWhenSaving = false;

        /// <summary>
        /// firstFactorNo, firstCustomer and firstCustomerName start as 0, 0 and an empty string.
        /// </summary>
        private long firstFactorNo = 0;

        private long firstCustomer = 0;

        private string firstCustomerName = "";

        /// <summary>
        /// residHavalehStatus and residHavalehStatus1 both start as empty strings, not null.
        /// </summary>
        private string residHavalehStatus = "";

        private string residHavalehStatus1 = "";

        /// <summary>
        /// A private bool named close; C# is case-sensitive, so this name does not clash with the
        /// inherited Form.Close method.
        /// </summary>
        private bool close = false;

        /// <summary>
        /// userCanSubmitFactor starts true, so it allows submission until other code sets it false.
        /// </summary>
        private bool userCanSubmitFactor = true;

        private long uPK = 0;

        /// <summary>
        /// This holds 0 until GetFirstVisibleColIndex runs, so before then it points at column 0
        /// even if that column is hidden.
        /// </summary>
        int firstVisibleColIndex = 0;

        /// <summary>
        /// Like firstVisibleColIndex above, this field and the ones down to LastWindowState have no
        /// access modifier, which in a class means private.
        /// </summary>
        ArrayList deletedRowsPK = new ArrayList();

        /// <summary>
        /// minForooshPriceState starts false.
        /// </summary>
        bool minForooshPriceState = false;

        long oldCustomerPK = 0;

        /// <summary>
        /// None of the three constructors sets this flag, so it is still false when any constructor
        /// returns.
        /// </summary>
        bool formLoadedCompletely = false;

        /// <summary>
        /// factorUserQuery starts as an empty string rather than null.
        /// </summary>
        string factorUserQuery = "";


        /// <summary>
        /// newFactorCode and newFactorDate are declared together and start as 0 and an empty
        /// string.
        /// </summary>
        long newFactorCode = 0;
        string newFactorDate = "";

        /// <summary>
        /// Starts as FormWindowState.Minimized rather than Normal, which is the enum's zero value
        /// and what the field would hold without an initializer.
        /// </summary>
        FormWindowState LastWindowState = FormWindowState.Minimized;

        /// <summary>
        /// Starts null, and none of the three constructors assigns it directly before calling
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// None of the control fields from here down has an initializer, so each is null until
        /// assigned, and the column helpers below throw NullReferenceException if they run while
        /// grid1 is still null.
        /// </summary>
        private Telerik.WinControls.UI.RadGridView MasterTemplate;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private NumericTextBox.NTextBox nTextBox2;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.ToolStripSeparator toolStripButton11;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton12;
        private System.Windows.Forms.ToolStripMenuItem ConvertToForooshBtn;
        private System.Windows.Forms.ToolStripMenuItem ConvertToKharidBtn;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripSeparator toolStripButton15;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton16;
        /// <summary>
        /// Field names in Persian script are legal C# identifiers because the language accepts
        /// Unicode letters in names, so they must be referenced exactly as written.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem معرفیکالاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem معرفیانبارToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Label label17;
        private NumericTextBox.NTextBox nTextBox3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ToolStripMenuItem سودیازیاناینخطToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton18;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton14;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateBtn;
        private System.Windows.Forms.ToolStripMenuItem daraeeA4LandscapeBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortratePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daraeeA4LandscapePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem simpleA4PortrateBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA4PortratePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton20;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.ToolStripMenuItem Simplea4Landscape2;
        private System.Windows.Forms.ToolStripMenuItem Simplea4LandscapePrint2;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem3;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripButton8;
        private System.Windows.Forms.ToolStripLabel toolStripButton9;
        private System.Windows.Forms.ToolStripTextBox toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateWithSerialBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortratePrintWithSerialBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripButton22;
        private System.Windows.Forms.ToolStripSeparator toolStripButton25;
        private System.Windows.Forms.ToolStripLabel toolStripButton24;
        private System.Windows.Forms.ToolStripButton toolStripButton26;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem وضعیتبدهکارییابستانکاریشخصToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem depoOutBtn;
        private System.Windows.Forms.ToolStripMenuItem مشخصاتکالاToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.ToolStripSeparator toolStripButton27;
        private System.Windows.Forms.ToolStripButton toolStripButton28;
        private System.Windows.Forms.ToolStripMenuItem صورتحسابشخصToolStripMenuItem;
        private System.Windows.Forms.TextBox comboBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ToolStripMenuItem دریکنگاهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateWithSerialBtnLandScape;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateWithSerialBtnLandScape1;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem5;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem سابقهفاکتورToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton29;
        private System.Windows.Forms.ToolStripButton toolStripButton30;
        private System.Windows.Forms.ToolStripSeparator toolStripButton31;
        private System.Windows.Forms.ToolStripButton toolStripButton32;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton23;
        private System.Windows.Forms.ToolStripMenuItem residBtn;
        private System.Windows.Forms.ToolStripMenuItem havalehBtn;
        private System.Windows.Forms.ToolStripMenuItem darkhastKharidBtn;
        private System.Windows.Forms.ToolStripMenuItem PrintCustomizeBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToBForooshBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToBKharidBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToDAmaniBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToPAmaniBtn;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private System.Windows.Forms.Label label11;
        private NumericTextBox.NTextBox hesabdariCodeTxt;
        private System.Windows.Forms.ToolStripSeparator toolStripButton33;
        private System.Windows.Forms.ToolStripButton toolStripButton45;
        private System.Windows.Forms.ToolStripButton toolStripButton44;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, so code in that
        /// handler cannot touch this form's controls directly.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private System.Windows.Forms.Label label12;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem دریافتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem پرداختToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem خریدToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem برگشتازخریدToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem برگشتازفروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ثبتهزینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem سایردرآمدهاToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem جابجاییبینصندوقوبانکToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem سندحسابداریToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton34;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton19;
        private System.Windows.Forms.ToolStripMenuItem اکسلToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem خروجیدستهایToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label quantityTotalPriceLbl;
        private System.Windows.Forms.Label totalPrice1TotalPriceLbl;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label takhfifTotalPriceLbl;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label totalPrice2TotalPriceLbl;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label afTotalPriceLbl;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ToolStripMenuItem cRMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ضخصیسازیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem4;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private System.Windows.Forms.Label label27;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label29;
        private DevComponents.DotNetBar.SuperTooltip superTooltip2;
        private System.Windows.Forms.ToolStripMenuItem بهپیشفاکتورفروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fishPrintBtn1;
        private System.Windows.Forms.ToolStripMenuItem FishPrintBtn;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem ابعاداستانداردصفحهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem حساببهحسابToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ورودیازاکسلToolStripMenuItem;
        /// <summary>
        /// Setting a ToolStripProgressBar's Value outside its Minimum to Maximum range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ToolStripMenuItem معرفیکالاToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem معرفیخدماتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem کاربرثبتکنندهفاکتورToolStripMenuItem;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ToolStripSeparator toolStripButton35;
        private System.Windows.Forms.ToolStripLabel bigText;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox barCodeTxt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        /// <summary>
        /// The column helpers below work by position in grid1.Columns, not by these field names, so
        /// reordering or hiding any of these columns changes the indexes they return.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn radif;
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn product;
        private System.Windows.Forms.DataGridViewTextBoxColumn feature;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn mostarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn depo;
        private System.Windows.Forms.DataGridViewTextBoxColumn unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn bigUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn littleUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn quan;
        private System.Windows.Forms.DataGridViewTextBoxColumn arz;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPriceArzi;
        private System.Windows.Forms.DataGridViewTextBoxColumn arzPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice2;
        private System.Windows.Forms.DataGridViewComboBoxColumn af;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice25;
        private System.Windows.Forms.DataGridViewTextBoxColumn hazineh;
        private System.Windows.Forms.DataGridViewTextBoxColumn btUniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice3;
        private System.Windows.Forms.DataGridViewTextBoxColumn visitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn user;
        private System.Windows.Forms.DataGridViewTextBoxColumn sherkatPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn tamirkarPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tahvil;
        private System.Windows.Forms.DataGridViewCheckBoxColumn bforooshM;
        private System.Windows.Forms.DataGridViewTextBoxColumn bforooshMQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifType;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn anbarPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn vahedPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn afpercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn minForooshPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn canSaveZeroPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart1Percent;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPart2Percent;
        private System.Windows.Forms.DataGridViewTextBoxColumn oldQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn productType;
        private System.Windows.Forms.DataGridViewTextBoxColumn mabnaUniqPrice;
        private System.Windows.Forms.ToolStripMenuItem فاکتورهایارسالشدهدرتلگرامToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem تبدیلفاکتوربهعکسToolStripMenuItem;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private DevComponents.DotNetBar.PanelEx panelEx12;
        private System.Windows.Forms.ToolStripMenuItem simpleA5Portrate2Btn;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortratePrint2Btn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem شخصیسازیToolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem LockFactorBtn;
        private System.Windows.Forms.ToolStripMenuItem DoLockBtn;
        private System.Windows.Forms.ToolStripMenuItem قفلکردنفاکتورهابهصورتگروهیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem اینفاکتوررابازکنToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox1;


        /// <summary>
        /// This constructor sets the factor type and the show type, and dPK stays 0. The fields are
        /// assigned before InitializeComponent, so their values are already in place while the
        /// controls are built.
        /// </summary>
        public MainFormFactor(string factorType, string showType) {

            // The this. prefix is required because the parameter has the same name as the field
            // and would otherwise shadow it.
            this.factorType = factorType;
            this.showType = showType;

            // Each overload ends with this call, and none chains to another through this(...), so
            // shared setup added later has to go into all three.
            InitializeComponent();
        }
        /// <summary>
        /// This constructor sets dPK and factorType. showType stays null, so code that reads it
        /// must allow for null.
        /// </summary>
        public MainFormFactor(long dPK, string factorType) {
            this.factorType = factorType;
            // The parameter dPK hides the field of the same name, so the field is reached through
            // this.
            this.dPK = dPK;
            InitializeComponent();
        }
        /// <summary>
        /// Only dPK is set here. factorType and showType both stay null, and code that reads them
        /// must allow for that.
        /// </summary>
        public MainFormFactor(long dPK) {
            this.dPK = dPK;
            InitializeComponent();
        }

        /// <summary>
        /// Stores the lowest index of a visible column in firstVisibleColIndex. If no column is
        /// visible, the field keeps its previous value. That value is 0 until this method first
        /// finds a visible column.
        /// </summary>
        private void GetFirstVisibleColIndex() {
            // The break ends the scan at the first visible match; with columns 0 and 1 hidden and
            // column 2 visible, the field becomes 2.
            for (int i = 0; i < grid1.Columns.Count; i++) {
                if (grid1.Columns[i].Visible) {
                    firstVisibleColIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the index of the first visible column to the right of currentColIndex, or 0 when
        /// no later column is visible. With columns 0 to 5 and column 3 hidden, an input of 2 gives
        /// 4. An input of 5 gives 0 because the loop never runs, so moving right past the last
        /// visible column lands on index 0, whether or not column 0 is visible.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex) {
            int output = 0;
            // The loop stops one short of Count because each pass tests column i + 1. An input of
            // -1 makes the first test fall on column 0.
            for (int i = currentColIndex; i < grid1.Columns.Count - 1; i++) {
                // currentColIndex must be at least -1, because -2 would read column -1 and the
                // collection indexer would throw ArgumentOutOfRangeException.
                if (grid1.Columns[i + 1].Visible) {
                    output = i + 1;
                    break;
                }
            }

            // This is still 0 when no visible column was found after currentColIndex.
            return output;
        }
        /// <summary>
        /// Returns the index of the nearest visible column to the left of currentColIndex, or 0
        /// when none is found. With column 3 hidden and column 2 visible, an input of 4 gives 2. An
        /// input of 0 or 1 gives 0 without testing any column.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex) {
            int output = 0;
            // Because of i > 0, column 0 is never tested. It is the fallback result whether it is
            // visible or hidden, so the returned index can be a hidden column.
            for (int i = currentColIndex - 1; i > 0; i--) {
                // currentColIndex must be at most Count, because a larger value starts i past the
                // last column and the indexer would throw; an input equal to Count starts at the
                // last column.
                if (grid1.Columns[i].Visible) {
                    output = i;
                    break;
                }
            }

            // This is still 0 when no visible column lies between 1 and currentColIndex - 1.
            return output;
        }
        /// <summary>
        /// Returns the highest index among the visible columns, or 0 when no column is visible.
        /// With 8 columns where 6 and 7 are hidden and 5 is visible, the result is 5.
        /// </summary>
        public int getLastVisibleColIndex() {
            int output = 0;
            // The scan never breaks early. Every column is checked, and each visible one
            // overwrites the previous result.
            for (int i = 0; i < grid1.Columns.Count; i++) {
                // With zero columns the loop body never runs, so the method returns 0 both for an
                // empty grid and when column 0 is the only visible column.
                if (grid1.Columns[i].Visible) {
                    output = i;
                }
            }

            return output;

        }
    }
}
