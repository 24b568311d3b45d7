/*
 * Declares part of a Windows Forms window that is built around a DevComponents grid, grid1, and
 * keeps its working state in the many fields below. The shown methods do two jobs. ProcessCmdKey
 * takes over Enter and the arrow keys while focusToGrid is set, and moves grid1's current cell by
 * column index. It relies on the visible-column helpers, so hidden columns are skipped and Enter
 * wraps to the next row. combo2_Refresh reloads comboBox2 from a query string and keeps combo2PK
 * as a parallel array of row keys. The constructors store the key and type strings passed in
 * before InitializeComponent builds the controls.
 */
using Public.DBManagement;
using Public;
using Hesabdari;
using Kharidforoosh;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        private bool goNew;
        /// <summary>
        /// Filled by the constructors. The (factorType, showType) overload sets both, the (dPK,
        /// factorType) overload sets factorType alone, and the dPK-only overload leaves both null.
        /// </summary>
        private string factorType,
            showType;
        private bool goEdit = false;
        private double quantity = 0;
        /// <summary>
        /// Gates ProcessCmdKey. While this is false, every key goes straight to the base handler,
        /// so Enter and the arrows keep the grid's default behaviour.
        /// </summary>
        private bool focusToGrid = false;
        string imageSource = string.Empty;
        string defSource = string.Empty;
        string wichCol = string.Empty;
        bool isBusy = true;
        string status = string.Empty;
        bool checkDataStatus = false;
        string wichFocus = string.Empty;
        long headerPK = 0;
        /// <summary>
        /// Public static fields like this one belong to the class, not to one form instance. Every
        /// open MainFormFactor and any other class reading them share a single value, so a second
        /// window of this form overwrites what the first stored.
        /// </summary>
        public static string productPk;
        public static string productCode;
        public static string depoPk;
        public static string depoCode;
        public static long residHavalehPK;
        public static long residHavalehPK1;
        public static string motoriName;
        public static string motoriTel;
        public static bool motoriPardakht;
        private long[] combo1PK;
        /// <summary>
        /// combo2PK[i] holds the PK of the row whose text is comboBox2.Items[i], as filled by
        /// combo2_Refresh. It stays null until a refresh returns at least one row.
        /// </summary>
        private long[] combo2PK;
        /// <summary>
        /// Non-generic ArrayLists store their elements as object, so reading a key back needs a
        /// cast or a Convert call.
        /// </summary>
        System.Collections.ArrayList delPK = new System.Collections.ArrayList();
        /// <summary>
        /// Record key passed to the (dPK, ...) constructors. It stays 0 when the form is opened
        /// through the (factorType, showType) constructor.
        /// </summary>
        long DocumentPK = 0;
        double lastBedehi = 0;
        private bool goAgain1;
        bool firstTime = true;
        /// <summary>
        /// Both Stimulsoft objects are created by field initializers, which run for every
        /// constructor before its body and before InitializeComponent. Each form instance therefore
        /// owns its own report and viewer.
        /// </summary>
        Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
        Stimulsoft.Report.Viewer.StiViewerControl reportViewer = new Stimulsoft.Report.Viewer.StiViewerControl();
        public static string ashkhasName;
        bool dontDoActions = false;
        bool dontDoActionWhenSaving = false;
        long firstFactorNo = 0;
        string residHavalehStatus = string.Empty;
        string residHavalehStatus1 = string.Empty;
        public static string hazinehDescription;
        bool close = false;
        bool userCanSubmitFactor = true;
        long uPK = 0;
        public static bool hasPermitToDeleteFactor;
        /// <summary>
        /// Cached result of GetFirstVisibleColIndex. The Enter handler recomputes it right before
        /// reading it, so a column shown or hidden since the last key press is taken into account.
        /// If no column is visible, the field keeps its previous value.
        /// </summary>
        int firstVisibleColIndex = 0;
        System.Collections.ArrayList deletedRowsPK = new System.Collections.ArrayList();

        /// <summary>
        /// Used when no existing record key is given, so DocumentPK keeps its field value 0. Both
        /// strings are stored before InitializeComponent, so they are already set if building the
        /// controls raises a handler that reads them.
        /// </summary>
        public MainFormFactor(string factorType, string showType)
        {
            this.factorType = factorType;
            this.showType = showType;

            InitializeComponent();
        }
        /// <summary>
        /// Stores the record key and the type string before the controls are built. showType stays
        /// null with this overload.
        /// </summary>
        public MainFormFactor(long dPK, string factorType)
        {
            this.factorType = factorType;
            this.DocumentPK = dPK;
            InitializeComponent();
        }
        /// <summary>
        /// Only the key is set here. factorType and showType stay null, so any code reading them
        /// after this constructor sees null.
        /// </summary>
        public MainFormFactor(long dPK)
        {
            this.DocumentPK = dPK;

            InitializeComponent();
        }

        /// <summary>
        /// Scans columns from index 0 and writes the first visible index into firstVisibleColIndex
        /// instead of returning it. Example: with columns 0 and 1 hidden and column 2 visible, the
        /// field becomes 2. With no visible column the loop ends without writing, and the old value
        /// remains.
        /// </summary>
        private void GetFirstVisibleColIndex()
        {
            for (int i = 0; i < this.grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Visible == true)
                {
                    firstVisibleColIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Looks for the nearest visible column strictly to the right of currentColIndex; on pass i
        /// it tests column i + 1. Example: current 3, column 4 hidden and column 5 visible gives 5.
        /// The result starts at 0 and changes only when a visible column is found. The Enter
        /// handler treats a result of 0 as the signal to continue on the next row.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {
            int nextVisibleColIndex = 0;
            for (int i = currentColIndex; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i + 1].Visible == true)
                {
                    nextVisibleColIndex = (i + 1);
                    break;
                }
            }

            return nextVisibleColIndex;
        }
        /// <summary>
        /// Walks left from currentColIndex - 1 down to index 1 and returns the first visible column
        /// it meets. The condition i &gt; 0 means column 0 is never tested, and 0 is returned when
        /// nothing between 1 and currentColIndex - 1 is visible. Example: current 5, column 4
        /// hidden and column 3 visible gives 3. Current 1 gives 0 without any test.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex)
        {
            int nextVisibleColIndex = 0;
            for (int i = currentColIndex - 1; i > 0; i--)
            {
                if (grid1.Columns[i].Visible == true)
                {
                    nextVisibleColIndex = (i);
                    break;
                }
            }

            return nextVisibleColIndex;
        }
        /// <summary>
        /// Scans every column and overwrites the result on each visible one, so the highest visible
        /// index wins. Example: visibility flags [true, false, true, false] give 2. With no visible
        /// column it returns 0.
        /// </summary>
        public int getLastVisibleColIndex()
        {
            int nextVisibleColIndex = 0;
            for (int i = 0; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Visible == true)
                {
                    nextVisibleColIndex = (i);
                }
            }

            return nextVisibleColIndex;
        }
        /// <summary>
        /// Intercepts keys before grid1 handles them, but only while focusToGrid is true. keyData
        /// carries modifier flags, so Shift+Enter or Ctrl+Left match no case below and fall through
        /// to the base handler unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (focusToGrid)
            {
                // 0x100 and 0x104 are the Win32 WM_KEYDOWN and WM_SYSKEYDOWN codes. Key-up and
                // character messages are never taken over here.
                if (msg.Msg == 0x100 || msg.Msg == 0x104)
                {
                    switch (keyData)
                    {
                        // Moves like a typing cursor: to the next visible column on the same row,
                        // or from the last visible column to the first visible column of the next
                        // row. Example: visible columns 1, 2 and 5 with the current cell at column
                        // 5, row 3 moves to column 1, row 4.
                        case Keys.Return:
                            try
                            {
                                int visibles = 0;

                                for (int i = 0; i < grid1.Columns.Count; i++)
                                {
                                    if (grid1.Columns[i].Visible == true)
                                    {
                                        visibles++;
                                    }
                                }

                                // getLastVisibleColIndex is recomputed on every Enter press, so
                                // columns hidden or shown at run time are respected.
                                if (grid1.CurrentCell.ColumnIndex == getLastVisibleColIndex())
                                {
                                    GetFirstVisibleColIndex();
                                    grid1.CurrentCell = grid1[firstVisibleColIndex, grid1.CurrentCell.RowIndex + 1];
                                }
                                else
                                {
                                    int nextVisibleCol = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);

                                    // A 0 result is taken to mean there is no further visible
                                    // column. The cell then moves to column 0 of the next row, not
                                    // to firstVisibleColIndex.
                                    if (nextVisibleCol == 0)
                                    {
                                        grid1.CurrentCell = grid1[nextVisibleCol, grid1.CurrentCell.RowIndex + 1];
                                    }
                                    else
                                    {
                                        grid1.CurrentCell = grid1[nextVisibleCol, grid1.CurrentCell.RowIndex];
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // This return is reached even when a move threw and the catch
                            // swallowed the exception, so Enter is always consumed while
                            // focusToGrid is set. The grid never runs its own Enter handling, and
                            // on the last row, where row + 1 does not exist, the cell simply stays
                            // put.
                            return true;
                        // Right arrow goes to the previous, lower-index visible column and Left to
                        // the next, higher-index one. This is the reverse of the usual
                        // left-to-right mapping.
                        case Keys.Right:
                            try
                            {
                                int prevVisibleCol = getPrevVisibleColIndex(grid1.CurrentCell.ColumnIndex);

                                // From the first visible column, getPrevVisibleColIndex returns 0,
                                // so the target becomes column 0 of the same row whether or not
                                // that column is visible. The catch absorbs any failure from that.
                                grid1.CurrentCell = grid1[prevVisibleCol, grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            return true;
                        // Uses the same helper as Enter but never wraps. A 0 result moves to
                        // column 0 of the current row rather than to the next row.
                        case Keys.Left:
                            try
                            {
                                int nextVisibleCol = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);

                                grid1.CurrentCell = grid1[nextVisibleCol, grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            return true;
                        // Keeps the column and steps one row. On row 0 the index -1 makes the grid
                        // indexer throw, the catch absorbs it, and the cell does not move. Down
                        // behaves the same way on the last row.
                        case Keys.Up:
                            try
                            {
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex - 1];
                            }
                            catch
                            {
                            }

                            return true;
                        case Keys.Down:
                            try
                            {
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex + 1];
                            }
                            catch
                            {
                            }

                            return true;
                    }
                }
            }

            // Every key not handled above, and every key while focusToGrid is false, gets the
            // normal form and control processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Rebuilds comboBox2 from the rows returned for query. The result must supply code, date
        /// and PK columns, plus hafamily, haname and honame when the display setting is false.
        /// combo2PK is reallocated to the row count, so the item at index i and combo2PK[i]
        /// describe the same row, and a selected index maps to its key through combo2PK.
        /// </summary>
        private void combo2_Refresh(string query)
        {
            // Items are cleared before the query runs. An empty result therefore leaves the list
            // empty, while combo2PK keeps the array from an earlier refresh that did return rows,
            // now longer than the item count.
            comboBox2.Items.Clear();

            DataTable dt = new DataTable();

            // The setting is read once per refresh, not once per row.
            bool showCustomerName = GetShowCustomerNameInFactorsList();
            dt = MainAction.PublicSelect(query);
            if (dt.Rows.Count > 0)
            {
                combo2PK = new long[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // When the setting returns true, each item is just code and date joined by " -
                    // ". When it is false, the three name columns are appended after another " -
                    // ", separated by single spaces. Example: code 12, date text D and name parts
                    // A, B, C give "12 - D - A B C".
                    if (showCustomerName == true)
                    {
                        comboBox2.Items.Add(dt.Rows[i]["code"].ToString() + " - " + dt.Rows[i]["date"].ToString());

                    }
                    else
                    {
                        comboBox2.Items.Add(dt.Rows[i]["code"].ToString() + " - " + dt.Rows[i]["date"].ToString() + " - " + dt.Rows[i]["hafamily"].ToString() + " " + dt.Rows[i]["haname"].ToString() + " " + dt.Rows[i]["honame"].ToString());

                    }
                    // Convert.ToInt64 throws for a DBNull or non-numeric PK. That would stop the
                    // refresh midway, with comboBox2 and combo2PK only partly filled.
                    combo2PK[i] = Convert.ToInt64(dt.Rows[i]["PK"]);
                }
            }
        }
        private string mandeh;
        /// <summary>
        /// A Telerik RadGridView, separate from grid1. The key handling in this file does not touch
        /// it.
        /// </summary>
        private Telerik.WinControls.UI.RadGridView MasterTemplate;
        /// <summary>
        /// The grid that ProcessCmdKey and the column-index helpers steer. Everything they do
        /// depends on its column order and on each column's Visible flag.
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
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        /// <summary>
        /// Filled by combo2_Refresh, whose item order matches combo2PK index for index.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panel1;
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
        private System.Windows.Forms.ToolStripSeparator toolStripButton11;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton12;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripSeparator toolStripButton15;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton16;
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
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton14;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateBtn;
        private System.Windows.Forms.ToolStripMenuItem daraeeA4LandscapeBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortratePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daraeeA4LandscapePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleA4PortrateBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA4PortratePrintBtn;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton20;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.ToolStripMenuItem Simplea4Landscape2;
        private System.Windows.Forms.ToolStripMenuItem Simplea4LandscapePrint2;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem2;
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
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem3;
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
        private System.Windows.Forms.ToolStripMenuItem depoOuta4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem depoOuta5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem مشخصاتکالاToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.ToolStripSeparator toolStripButton27;
        private System.Windows.Forms.ToolStripButton toolStripButton28;
        private System.Windows.Forms.ToolStripMenuItem صورتحسابشخصToolStripMenuItem;
        /// <summary>
        /// Declared as a plain TextBox, so it has a Text property but no Items collection, unlike
        /// comboBox2.
        /// </summary>
        private System.Windows.Forms.TextBox comboBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ToolStripMenuItem دریکنگاهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فروشآخرToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem خریدآخرToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateWithSerialBtnLandScape;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortrateWithSerialBtnLandScape1;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem4;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem a5PortrateSelneRelBtn;
        private System.Windows.Forms.ToolStripMenuItem simpleA5PortratePrintBtnSelneRel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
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
        private NumericTextBox.NTextBox nTextBox5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ToolStripMenuItem PrintCustomizeBtn;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx1;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx5;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx4;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label26;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label13;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private DevComponents.DotNetBar.Controls.Line line1;
        private DevComponents.DotNetBar.ButtonX buttonX11;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevComponents.DotNetBar.Controls.Line line2;
        private System.Windows.Forms.Label label15;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private System.Windows.Forms.PictureBox pictureBox2;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton33;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton toolStripButton35;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButton34;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripButton toolStripButton36;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStrip toolStrip7;
        private System.Windows.Forms.ToolStripButton toolStripButton37;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private System.Windows.Forms.ToolStrip toolStrip9;
        private System.Windows.Forms.ToolStripButton toolStripButton39;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx7;
        private DevComponents.DotNetBar.TabItem tabItem11;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel10;
        private System.Windows.Forms.ToolStrip toolStrip8;
        private System.Windows.Forms.ToolStripButton toolStripButton38;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx6;
        private DevComponents.DotNetBar.TabItem tabItem10;
        private DevComponents.DotNetBar.TabItem tabItem9;
        /// <summary>
        /// The navigation code sees these grid columns only by index and Visible flag. Hiding,
        /// showing or reordering any of them changes where Enter and the arrow keys land.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn product;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExtraColumnA;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExtraColumnB;
        private System.Windows.Forms.DataGridViewTextBoxColumn mostarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn depo;
        private System.Windows.Forms.DataGridViewTextBoxColumn unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn bigUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn littleUnitQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn quan;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPriceArzi;
        private System.Windows.Forms.DataGridViewTextBoxColumn arzPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn uniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice2;
        /// <summary>
        /// A combo-box column. Enter and the arrows still move through it like any text column,
        /// because the handlers look only at column indices.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn VatColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn afPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice25;
        private System.Windows.Forms.DataGridViewTextBoxColumn hazineh;
        private System.Windows.Forms.DataGridViewTextBoxColumn btUniqPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice3;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewTextBoxColumn takhfifType;
        private System.Windows.Forms.DataGridViewTextBoxColumn edited;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn PrimaryKeyColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kalaPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn anbarPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn vahedPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn afpercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn minForooshPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn canSaveZeroPrice;
        private System.Windows.Forms.Label label33;
        /// <summary>
        /// A Telerik RadDropDownList, not a DotNetBar ComboBoxEx like comboBoxEx1, so its item and
        /// selection API differs from the other combo boxes.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList comboBoxEx2;
        private NumericTextBox.NTextBox nTextBox7;
        private System.Windows.Forms.Label label34;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel12;
        private DevComponents.DotNetBar.TabItem tabItem12;
        private NumericTextBox.NTextBox nTextBox26;
        private NumericTextBox.NTextBox nTextBox28;
        private System.Windows.Forms.Label label36;
        private NumericTextBox.NTextBox nTextBox8;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label39;
        private NumericTextBox.NTextBox nTextBox10;
        private System.Windows.Forms.Label label38;
        private NumericTextBox.NTextBox nTextBox9;
        private System.Windows.Forms.Label label48;
        private NumericTextBox.NTextBox nTextBox19;
        private System.Windows.Forms.Label label47;
        private NumericTextBox.NTextBox nTextBox18;
        private System.Windows.Forms.Label label46;
        private NumericTextBox.NTextBox nTextBox17;
        private System.Windows.Forms.Label label45;
        private NumericTextBox.NTextBox nTextBox16;
        private System.Windows.Forms.Label label44;
        private NumericTextBox.NTextBox nTextBox15;
        private System.Windows.Forms.Label label43;
        private NumericTextBox.NTextBox nTextBox14;
        private System.Windows.Forms.Label label42;
        private NumericTextBox.NTextBox nTextBox13;
        private System.Windows.Forms.Label label41;
        private NumericTextBox.NTextBox nTextBox12;
        private System.Windows.Forms.Label label40;
        private NumericTextBox.NTextBox nTextBox11;
        private System.Windows.Forms.Label label49;
        private NumericTextBox.NTextBox nTextBox6;
        private System.Windows.Forms.Label label50;
        private NumericTextBox.NTextBox nTextBox21;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ToolStripSeparator toolStripButton40;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton41;
        private System.Windows.Forms.ToolStripMenuItem پیامکToolStripMenuItem;
        private WindowsFormsControlLibrary1.Time time1;
        private System.Windows.Forms.Label label51;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx2;
        private System.Windows.Forms.Label label185;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem CopyToBForooshBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToBKharidBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToDAmaniBtn;
        private System.Windows.Forms.ToolStripMenuItem CopyToPAmaniBtn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel13;
        private DevComponents.DotNetBar.TabItem tabItem13;
        /// <summary>
        /// A second DataGridViewX. ProcessCmdKey steers only grid1, so this grid keeps the default
        /// key handling.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private System.Windows.Forms.ToolStrip toolStrip10;
        private System.Windows.Forms.ToolStripButton toolStripButton43;
        private System.Windows.Forms.DataGridViewTextBoxColumn name3;
        private System.Windows.Forms.DataGridViewTextBoxColumn price3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk3;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label52;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel14;
        private System.Windows.Forms.ToolStrip toolStrip11;
        private System.Windows.Forms.ToolStripButton toolStripButton42;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx8;
        private DevComponents.DotNetBar.TabItem tabItem14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton toolStripButton44;
        private System.Windows.Forms.ToolStripButton toolStripButton45;
        private System.ComponentModel.IContainer components = null;
    }
}
