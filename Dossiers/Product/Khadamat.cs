/*
 * Shows the products of type 4 for the current PublicVars.fpCode in grid1. It also loads the
 * lookup lists the form needs: unit-scale combinations in comboBox2, records from the arz table in
 * radDropDownList1, and the group tree in treeView1. Products_Load sets up everything: it checks
 * access, picks the list font, fills the lists and then shows or hides tabs and controls by lock
 * level and settings. Parallel arrays such as combo2PK store the database pk for each combo item
 * at the same index. When focusToGrid is set, ProcessCmdKey takes over Return and the arrow keys
 * to move the current cell of grid2. The tree helpers either check the nodes whose Tag matches a
 * pk, or collect the Tags of checked nodes into mfGroupCode.
 */
using DBManagement = Public.DBManagement;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Public;
using DevComponents.DotNetBar;

namespace Dossiers.Product
{
    public partial class Khadamat : Form
    {
        #region Variables

        /// <summary>
        /// Only the second constructor sets this, before InitializeComponent runs; with the
        /// parameterless constructor it stays 0.
        /// </summary>
        private long dPK = 0;
        private bool d = true;
        private long[] combo1PK;
        /// <summary>
        /// Holds the pk of comboBox2 item i at index i, filled by combo2Refresh; the match holds
        /// only while the combo items and this array are built together from the same query.
        /// </summary>
        private long[] combo2PK;
        private long[] combo5PK;
        private long[] combo6PK;
        private string txtFind = string.Empty;
        /// <summary>
        /// These ids and codes are static, so every Khadamat instance shares one copy, and a value
        /// set from one form is seen by all the others.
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
        private long newPK = 0;
        String wichCol = string.Empty;
        int f = 0, k = 0, bf = 0, bk = 0, tf = 0, tk = 0, tbf = 0, tbk = 0, aff = 0, afk = 0, afbf = 0, kLevel = 0,
            tfLevel = 0, tkLevel = 0, tbfLevel = 0, tbkLevel = 0, affLevel = 0, afkLevel = 0, afbfLevel = 0;
        long fKol = 0, fMoeen = 0, fTafsili1 = 0, fTafsili2 = 0, fTafsili3 = 0, fTafsili4 = 0,
            kKol = 0, kMoeen = 0, kTafsili1 = 0, kTafsili2 = 0, kTafsili3 = 0, kTafsili4 = 0,
            bfKol = 0, bfMoeen = 0, bfTafsili1 = 0, bfTafsili2 = 0, bfTafsili3 = 0, bfTafsili4 = 0,
            bkKol = 0, bkMoeen = 0, bkTafsili1 = 0, bkTafsili2 = 0, bkTafsili3 = 0, bkTafsili4 = 0,
            tfKol = 0, tfMoeen = 0, tfTafsili1 = 0, tfTafsili2 = 0, tfTafsili3 = 0, tfTafsili4 = 0,
            tbfKol = 0, tbfMoeen = 0, tbfTafsili1 = 0, tbfTafsili2 = 0, tbfTafsili3 = 0, tbfTafsili4 = 0,
            tkKol = 0, tkMoeen = 0, tkTafsili1 = 0, tkTafsili2 = 0, tkTafsili3 = 0, tkTafsili4 = 0,
            tbkKol = 0, tbkMoeen = 0, tbkTafsili1 = 0, tbkTafsili2 = 0, tbkTafsili3 = 0, tbkTafsili4 = 0,
            affKol = 0, affMoeen = 0, affTafsili1 = 0, affTafsili2 = 0, affTafsili3 = 0, affTafsili4 = 0,
            afbfKol = 0, afbfMoeen = 0, afbfTafsili1 = 0, afbfTafsili2 = 0, afbfTafsili3 = 0, afbfTafsili4 = 0,
            afkKol = 0, afkMoeen = 0, afkTafsili1 = 0, afkTafsili2 = 0, afkTafsili3 = 0, afkTafsili4 = 0,
            afbkKol = 0, afbkMoeen = 0, afbkTafsili1 = 0, afbkTafsili2 = 0, afbkTafsili3 = 0;
        int afbk = 0, afbkLevel = 0;
        long afbkTafsili4 = 0;
        string wichGrid = string.Empty;
        /// <summary>
        /// PrintRecursive3 appends the Tag string of each checked tree node here; the shown code
        /// never clears it, so repeated walks add more entries.
        /// </summary>
        System.Collections.ArrayList mfGroupCode = new System.Collections.ArrayList();
        /// <summary>
        /// While this is true, ProcessCmdKey handles Return and the arrow keys for grid2 instead of
        /// passing them to the base form.
        /// </summary>
        bool focusToGrid = false;
        string firstName = string.Empty;
        string oldBarcode = string.Empty;
        string status = string.Empty;
        long groupCode = 0;
        long oldCode = 0;
        double oldMinForooshPrice = 0;
        bool afterSelect = false;
        /// <summary>
        /// When nonzero, grid1_Refresh moves the current cell to the row whose pk equals this
        /// value.
        /// </summary>
        long selectedPK = 0;
        string searchMode = string.Empty;
        double lastPrice = 0;
        long lastArzPK = 0;
        double lastArzPrice = 0;
        double lastUniqPriceArzi = 0;
        System.Collections.ArrayList wordsInSentence = new System.Collections.ArrayList();
        bool beNew = true;

        #endregion

        #region Controls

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
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem1;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox checkBox1;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem بروزرسانیToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripButton8;
        private Telerik.WinControls.UI.RadGridView MasterTemplate;
        private Telerik.WinControls.UI.RadGridView radGridView1;
        private Telerik.WinControls.UI.RadGridView radGridView2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label27;
        private Telerik.WinControls.UI.RadGridView radGridView3;
        private System.Windows.Forms.ToolStripMenuItem گذاشتنگروهدرنامکالاToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem دریکنگاهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem گردشیککالاToolStripMenuItem;
        private System.Windows.Forms.Label label28;
        private NumericTextBox.NTextBox nTextBox2;
        private System.Windows.Forms.Label label36;
        private DevComponents.DotNetBar.ButtonX buttonX17;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private System.Windows.Forms.CheckBox checkBox3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox textBox6;
        private NumericTextBox.NTextBox nTextBox6;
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
        private System.Windows.Forms.DataGridViewTextBoxColumn barcode5;
        private DevComponents.DotNetBar.ButtonX buttonX19;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX buttonX22;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private WindowsFormsControlLibrary1.PublicCode publicCode1;
        private System.Windows.Forms.Label label47;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private WindowsFormsControlLibrary1.ProductsVisitorSetting productsVisitorSetting1;
        private DevComponents.DotNetBar.TabItem tabItem11;
        private DevComponents.DotNetBar.ButtonX buttonX20;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton13;
        private System.Windows.Forms.ToolStripMenuItem خروجیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ورودیToolStripMenuItem;
        private NumericTextBox.NTextBox nTextBox10;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label48;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private System.Windows.Forms.ToolStripMenuItem اختصاصگروهیکالاهابهدستههاToolStripMenuItem;
        private System.Windows.Forms.RichTextBox textBox1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private NumericTextBox.NTextBox nTextBox13;
        private NumericTextBox.NTextBox nTextBox12;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label53;
        private NumericTextBox.NTextBox nTextBox14;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.ToolStripMenuItem تبدیلکالاهایمتفرقهانتخابشدهبهکالاهایاصلیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator line1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem نمایشبافونتانگلیسیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem نمایشبافونتفارسیToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik1;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn barcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn name6;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNo6;
        private System.Windows.Forms.DataGridViewTextBoxColumn barCode6;
        private System.Windows.Forms.DataGridViewTextBoxColumn description6;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        public Khadamat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores dPK before InitializeComponent, so the value is already set when the designer
        /// code runs.
        /// </summary>
        public Khadamat(long dPK)
        {
            this.dPK = dPK;
            InitializeComponent();
        }

        #endregion

        #region Functions

        #region getSiblings
        /// <summary>
        /// Scans grid2 columns to the right of the current one and returns the first visible index.
        /// It returns 0 when none is found, so 0 also means "no later column". Example: five
        /// columns with column 3 hidden: from 2 the result is 4, and from 4 it is 0.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {
            int nextColIndex = 0;

            for (int i = currentColIndex + 1; i < grid2.Columns.Count; i++)
            {
                if (grid2.Columns[i].Visible == true)
                {
                    nextColIndex = i;

                    break;
                }
            }

            return nextColIndex;
        }
        /// <summary>
        /// Scans left down to column 1 for a visible column. Column 0 is never tested but is also
        /// the fallback result. Example: from 3 with columns 1 and 2 hidden, the loop finds nothing
        /// and returns 0.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex)
        {
            int prevColIndex = 0;

            for (int i = currentColIndex - 1; i > 0; i--)
            {
                if (grid2.Columns[i].Visible == true)
                {
                    prevColIndex = i;

                    break;
                }
            }

            return prevColIndex;
        }
        #endregion

        #region Tree

        /// <summary>
        /// Starts PrintRecursive2 on every root node, so every node in the tree whose Tag matches
        /// placePK gets checked.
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
        /// Starts PrintRecursive3 on every root node so the checked nodes of the whole tree are
        /// gathered into mfGroupCode.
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
        /// Compares the node's Tag as a string. A match is checked and its parents are expanded so
        /// it can be seen. Nodes that do not match are not unchecked, and the walk continues into
        /// children even after a match. A node with a null Tag would throw here.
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
        /// Walks in pre-order, adding a parent's Tag before its children's. It does not filter
        /// duplicates, so a Tag shared by two checked nodes is added twice.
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

        #region CmdKey
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (focusToGrid)
            {
                // Only these two message codes are handled; every other message, and every key not
                // listed below, goes to the base class.
                if (msg.Msg == 0x100 || msg.Msg == 0x104)
                {
                    switch (keyData)
                    {
                        case Keys.Return:
                            try
                            {
                                // c counts the visible columns of grid2; it is compared with the
                                // new column index after the move.
                                int c = 0;

                                for (int i = 0; i < grid2.Columns.Count; i++)
                                {
                                    if (grid2.Columns[i].Visible == true)
                                    {
                                        c++;
                                    }
                                }

                                int index = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);

                                // An index of 0 means no visible column follows, so Return wraps
                                // to column 0 of the next row instead of staying on the same row.
                                if (index == 0)
                                {
                                    grid2.CurrentCell = grid2[index, grid2.CurrentCell.RowIndex + 1];
                                }
                                else
                                {
                                    grid2.CurrentCell = grid2[index, grid2.CurrentCell.RowIndex];
                                }

                                // If the column reached equals the visible-column count plus one,
                                // the cell jumps again to column 0 of the next row.
                                if (grid2.CurrentCell.ColumnIndex == c + 1)
                                {
                                    grid2.CurrentCell = grid2[0, grid2.CurrentCell.RowIndex + 1];
                                }
                            }
                            catch
                            {
                            }

                            // The key is reported as handled even when the move threw, for example
                            // past the last row, so Return never reaches the grid's own handling.
                            return true;
                        // Right moves to the previous visible column and Left to the next one.
                        // From the last visible column, Left gets 0 back and lands on column 0 of
                        // the same row.
                        case Keys.Right:
                            try
                            {
                                int index = getPrevVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                grid2.CurrentCell = grid2[index, grid2.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            return true;
                        case Keys.Left:
                            try
                            {
                                int index = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                grid2.CurrentCell = grid2[index, grid2.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }
                            return true;
                        case Keys.Up:
                            try
                            {
                                // From row 0 this asks for row -1, which throws; the catch leaves
                                // the current cell where it was.
                                grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex - 1];
                            }
                            catch
                            {
                            }
                            return true;
                        case Keys.Down:
                            try
                            {
                                grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex + 1];
                            }
                            catch
                            {
                            }
                            return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region grid1

        /// <summary>
        /// Rebuilds grid1 from the given query. That query must return the columns pk, code, name,
        /// serial, barcode and type, because each is read by name.
        /// </summary>
        private void grid1_Refresh(string query)
        {
            if (query == string.Empty)
            {
                // An empty query means the default list: type 4 products of the current fpCode,
                // sorted by name.
                query = "select pk,code,name,serialNo as serial,barcode,type from Products where (type = 4) and fpCode = " + PublicVars.fpCode + " order by name";
            }

            // Clearing first keeps rows from an earlier load from staying below the new ones.
            grid1.Rows.Clear();

            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect(query);
            if (dt.Rows.Count > 0)
            {
                // All rows are added in one call and then filled by the counter i, so the grid
                // rows and the table rows share the same index.
                grid1.Rows.Add(dt.Rows.Count);

                int i = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    grid1["pk", i].Value = dt.Rows[i]["pk"];
                    grid1["code", i].Value = Convert.ToInt64(dt.Rows[i]["code"]);
                    grid1["name", i].Value = dt.Rows[i]["name"];
                    grid1["serial", i].Value = dt.Rows[i]["serial"];
                    grid1["barcode", i].Value = dt.Rows[i]["barcode"];
                    grid1["type", i].Value = dt.Rows[i]["type"];

                    // Types 1 and 3 get white and light pink rows. The default query returns only
                    // type 4, so these colors appear only for a query that returns those types.
                    if (grid1["type", i].Value != null)
                    {
                        if (grid1["type", i].Value.ToString() == "1")
                        {
                            grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                        }
                        if (grid1["type", i].Value.ToString() == "3")
                        {
                            grid1.Rows[i].DefaultCellStyle.BackColor = Color.LightPink;
                        }
                    }

                    i++;
                }

                // Every row is checked, so if more than one row has selectedPK, the last one
                // becomes the current cell.
                if (selectedPK != 0)
                {
                    for (int c = 0; c < grid1.Rows.Count; c++)
                    {
                        if(Convert.ToInt64(grid1.Rows[c].Cells["pk"].Value) == selectedPK)
                        {
                            grid1.CurrentCell = grid1["name", c];
                        }
                    }
                }
            }

            // The header shows the row count, for example 37 rows gives "(37)"; an empty result
            // still updates it to "(0)".
            grid1.Columns["name"].HeaderText = "نام خدمت (" + grid1.Rows.Count.ToString() + ")";
        }

        /// <summary>
        /// Only type "4" rows are reset to white; rows of other types keep their color. A null type
        /// value would throw on ToString.
        /// </summary>
        private void SetRowColor(int rowIndex)
        {
            if (grid1["type", rowIndex].Value.ToString() == "4")
            {
                grid1.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        #endregion

        #region ProductScale

        /// <summary>
        /// Adds one comboBox2 item per ProductsScale row of the current fpCode, ordered by bigUnit.
        /// Each item needs three ProductsUnits lookups to turn the unit pks into names.
        /// </summary>
        private void combo2Refresh()
        {
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from ProductsScale where fpCode = " + PublicVars.fpCode + " order by bigUnit");
            // Sized to the scale rows so combo2PK[i] lines up with the i-th item added below.
            combo2PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataTable dt1 = new DataTable();
                dt1 = DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " + dt.Rows[i]["bigUnit"]);
                DataTable dt2 = new DataTable();
                dt2 = DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " + dt.Rows[i]["littleUnit"]);
                DataTable dt3 = new DataTable();
                dt3 = DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " + dt.Rows[i]["thirdUnit"]);
                // Each unit lookup must return a row, or Rows[0] throws. Example text: units box,
                // pack and piece with scales 12, 6 and 1 give "box(12) - pack(6) - piece(1)".
                comboBox2.Items.Add(dt1.Rows[0]["name"] + "(" + dt.Rows[i]["bigScale"] + ") - " + dt2.Rows[0]["name"] + "(" + dt.Rows[i]["littleScale"] + ") - " + dt3.Rows[0]["name"] + "(" + dt.Rows[i]["thirdScale"] + ")");
                combo2PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        #endregion

        #region radItemCollection

        /// <summary>
        /// Binds the names of type 4 products in the given group to radGridView3 and places it to
        /// the right of treeView1.
        /// </summary>
        private void RadGrid3_Refresh(long groupCode)
        {
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select Name from products where fpCode = " + PublicVars.fpCode + " and type = 4 and  [group] = " + groupCode);
            // Any row count, zero included, passes this test, so the grid is rebound even when the
            // group has no products.
            if (dt.Rows.Count >= 0)
            {
                radGridView3.DataSource = dt;
            }

            // X is the tree's left edge plus its width, and Y stays as it was. Example: tree at X
            // 10 with width 200 puts the grid at X 210, with a fixed width of 125.
            radGridView3.Location = new Point(Convert.ToInt16(treeView1.Location.X) + Convert.ToInt16(treeView1.Width), radGridView3.Location.Y);
            radGridView3.Width = 125;
        }

        #endregion

        #region radDropDowmList
        /// <summary>
        /// Appends one item per arz record of the current fpCode, sorted by name; the list is not
        /// cleared first, so each call adds the full set again.
        /// </summary>
        private void Rad1_Refresh()
        {
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from arz where fpCode = " + PublicVars.fpCode + " order by name  ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem li = new Telerik.WinControls.UI.RadListDataItem();
                    // The record pk is kept in Tag, so code that reads the selection has to take
                    // the id from Tag, not from the shown text.
                    li.Tag = dt.Rows[i]["pk"];
                    li.Text = dt.Rows[i]["name"].ToString();
                    // A new Tahoma 12 font object is made for each item rather than shared between
                    // items.
                    Font myFont = new Font("tahoma", 12, FontStyle.Regular);
                    li.Font = myFont;
                    radDropDownList1.Items.Add(li);
                }
            }
        }

        #endregion

        #region ClipboardManagment
        /// <summary>
        /// After a drop into textBox1, if the character before the caret is not a space, a space is
        /// pasted at the caret to keep the dropped text from joining the word before it.
        /// </summary>
        private void textBox1_DragDrop(object sender, EventArgs e)
        {
            // SelectionStart > 0 keeps Substring from reading before the start of the text.
            if (textBox1.SelectionStart > 0 && textBox1.Text.Substring(textBox1.SelectionStart - 1, 1) != " ")
            {
                textBox1.Select(textBox1.SelectionStart, 0);
                // Pasting through the clipboard replaces whatever the user had copied with a
                // single space.
                Clipboard.SetText(" ");
                textBox1.Paste();
            }
        }
        #endregion

        #endregion

        #region Events


        #region Form

        /// <summary>
        /// Runs the whole setup. Any exception shows only its message, and the form stays open with
        /// whatever had loaded up to that point.
        /// </summary>
        private void Products_Load(object sender, EventArgs e)
        {
            try
            {
                // The handler takes EventArgs, and the DragEventHandler delegate accepts it
                // because DragEventArgs derives from EventArgs.
                textBox1.DragDrop += new DragEventHandler(textBox1_DragDrop);
                // The title gets the current fpName and userName added, each after a dash.
                Text += "-" + PublicVars.fpName + "-" + PublicVars.userName;

                #region CheckSetting

                // Close is requested here, and the rest of this handler is skipped so no list is
                // loaded.
                if (!Class1.HasAccess("khadamat"))
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                    return;
                }

                #endregion

                // Loads the saved list font into PublicVars.productsListFont. Only "tahoma" and "b
                // traffic" change grid1's font; any other value leaves the designer font.
                PublicVars.GetProductsListFont();

                if (PublicVars.productsListFont == "tahoma")
                {
                    PublicVars.setProductsListFont("tahoma");
                    Font myFont = new Font("tahoma", 10, FontStyle.Regular);
                    grid1.Font = myFont;
                }
                if (PublicVars.productsListFont == "b traffic")
                {
                    PublicVars.setProductsListFont("b traffic");
                    Font myFont = new Font("b traffic", 10, FontStyle.Bold);
                    grid1.Font = myFont;
                }
                // The arz list is filled before the first item is selected, and selection is
                // skipped when the table is empty so index 0 is never set on an empty list.
                Rad1_Refresh();
                if(radDropDownList1.Items.Count > 0)
                {
                    radDropDownList1.SelectedIndex = 0;
                }

                publicCode1.source = "khadamat";

                #region tabControlPanel11

                // Either lock level 19 or having no lock shows tabItem11; otherwise it keeps the
                // visibility set in the designer.
                if (Class1.DetermineLockLevel(19))//ProductsVisitorSetting
                {
                    tabItem11.Visible = true;
                }
                if (!PublicVars.hasLock)
                {
                    tabItem11.Visible = true;
                }

                #endregion

                #region checkbox1

                // With a lock, checkBox1 shows only for lock level "5"; without a lock it always
                // shows.
                if (PublicVars.hasLock)
                {
                    if (PublicVars.lockLevel == "5")
                    {
                        checkBox1.Visible = true;
                    }
                    else
                    {
                        checkBox1.Visible = false;
                    }
                }
                else
                {
                    checkBox1.Visible = true;
                }

                #endregion
                           
                searchMode = "1";

                // Fills the scale combo before selecting its first item. The selection is skipped
                // for an empty list, because setting index 0 on an empty combo throws.
                combo2Refresh();
                if (comboBox2.Items.Count > 0)
                {
                    comboBox2.SelectedIndex = 0;
                }

                // An empty string makes grid1_Refresh use its default query for type 4 products.
                grid1_Refresh("");
                tv_Refresh();
                treeView1.ExpandAll();

                DataTable dt = new DataTable();
                DBManagement.MainAction ma = new DBManagement.MainAction();

                #region memo

                // The showForooshInProducts setting decides whether tabItem3 in tabControl2 is
                // shown or hidden.
                if (PublicVars.showForooshInProducts)
                {
                    tabControl2.Tabs["tabItem3"].Visible = true;
                }
                else
                {
                    tabControl2.Tabs["tabItem3"].Visible = false;
                }

                #endregion

                Class1.SetLanguageToPersian();
            }
            catch (Exception er)
            {
                // Only the exception message is shown. No cleanup happens, so lists filled before
                // the failure stay as they are.
                MessageBox.Show(er.Message);
            }
        }

        #endregion

        #endregion
    }
}
