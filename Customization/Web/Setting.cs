/*
 * Runs a settings window: it keeps some working state in fields, highlights the focused input and
 * moves focus on Enter, and fills a company and fiscal-period drop-down from the database. The
 * constructor must run InitializeComponent before any handler or Rad1_Refresh touches a control.
 * Enter handlers paint the focused box yellow and Leave handlers paint it white, and KeyDown
 * handlers send focus to a fixed next box when Enter is pressed. Rad1_Refresh runs a join query
 * through the DBManagement alias, adds one item per row to radDropDownList1 with the period code
 * in its Tag, and then selects the item whose code equals PublicVars.fpCode. All fields are
 * per-instance except changedImage1, which is static and shared by all windows.
 */
using DBManagement = Public.DBManagement;
using DevComponents.DotNetBar;
using Public;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Customization.Web
{
    public partial class Setting : System.Windows.Forms.Form
    {
        /// <summary>
        /// Point is a struct, so this field starts at (0, 0) rather than null and holds one
        /// location at a time.
        /// </summary>
        private Point MouseDownLocation;

        #region شبکه اینترنت
        /// <summary>
        /// These connection details belong to each window instance. Unlike changedImage1, they are
        /// not shared between Setting windows.
        /// </summary>
        FtpWebRequest request;
        /// <summary>
        /// dbName, dbPassword, dbUserName and dbIP have no initialiser, so they stay null until
        /// assigned. The web and FTP strings below start as string.Empty instead, so only those
        /// four need a null check before string methods are called on them.
        /// </summary>
        string dbName;
        string dbPassword;
        string dbUserName;
        string dbIP;
        #endregion شبکه اینترنت

        /// <summary>
        /// Because this field is static, one reference is shared by every Setting instance and
        /// reachable from other classes without an instance. Assigning it from any window replaces
        /// it for all of them.
        /// </summary>
        public static System.Windows.Forms.PictureBox changedImage1;

        /// <summary>
        /// The web connection string, period code and FTP values below are per-instance fields.
        /// Each starts out unset here and gets its value later.
        /// </summary>
        string conStringWeb = string.Empty;
        /// <summary>
        /// Rad1_Refresh compares item codes with PublicVars.fpCode and never with this field. This
        /// field starts at 0 and changes only when it is assigned.
        /// </summary>
        long webFpCode = 0;
        /// <summary>
        /// Because these start as string.Empty rather than null, Length or Trim can be called on
        /// them before they are set, as long as nothing assigns null to them first.
        /// </summary>
        string ftpHost = string.Empty;
        string ftpUserName = string.Empty;
        string ftpPassword = string.Empty;
        string ftpFolder = string.Empty;

        /// <summary>
        /// Image keys and image file names are held in two separate lists.
        /// </summary>
        List<long> deletedProductImagesWebPK = new List<long>();
        /// <summary>
        /// The two lists line up by index only if every addition puts one entry into each list in
        /// the same order. For example, key 12 at index 0 matches the file name at index 0 only if
        /// both were added in the same step.
        /// </summary>
        List<string> deletedProductImagesWebFileName = new List<string>();

        /// <summary>
        /// This table starts with no columns and no rows. It has a shape only after something
        /// defines columns or loads data into it.
        /// </summary>
        System.Data.DataTable ProductImages = new System.Data.DataTable();

        /// <summary>
        /// Both status strings start empty rather than null, so checking them against string.Empty
        /// means they have not been set yet.
        /// </summary>
        string statusRules = string.Empty;
        string statusLicense = string.Empty;

        /// <summary>
        /// InitializeComponent creates the controls declared at the end of this class. Every
        /// control field is null until it has run, so no control can be used before this call.
        /// </summary>
        public Setting()
        {
            // Field initialisers run before this constructor body, so the lists, the DataTable and
            // the empty strings already exist when InitializeComponent runs.
            InitializeComponent();
        }

        /// <summary>
        /// The Enter handlers turn the focused field yellow, and the Leave handlers below turn it
        /// white when focus moves on.
        /// </summary>
        private void ipAddressInput1_Enter(object sender, EventArgs e)
        {
            // The handler colours ipAddressInput1 by name, not the sender, so it only gives the
            // right result when wired to ipAddressInput1's Enter event.
            ipAddressInput1.BackColor = Color.Yellow;
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // Like the other Enter handlers, this colours its own control by name, so wiring one
            // handler to several boxes would always colour textBox1.
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            // textBox2 is the second field of the Enter-key chain, and it is highlighted the same
            // way as textBox1.
            textBox2.BackColor = Color.Yellow;
        }

        private void ipAddressInput2_Enter(object sender, EventArgs e)
        {
            // ipAddressInput2 is a plain TextBox, so BackColor works on it the same way as on the
            // other text boxes.
            ipAddressInput2.BackColor = Color.Yellow;
        }
        private void textBox4_Enter(object sender, EventArgs e)
        {
            // textBox4 sits between ipAddressInput2 and textBox3 in the Enter-key chain.
            textBox4.BackColor = Color.Yellow;
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            // textBox3 is the last highlighted field of the chain that starts at textBox1.
            textBox3.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Leave always sets White rather than restoring the previous colour, so a field given
        /// another back colour in the designer shows white after its first visit.
        /// </summary>
        private void ipAddressInput1_Leave(object sender, EventArgs e)
        {
            // The white is fixed in each Leave handler, so changing the Enter highlight colour
            // needs no change here. Changing the resting colour means editing all six Leave
            // handlers.
            ipAddressInput1.BackColor = Color.White;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            // Enter and Leave fire as a pair for each focus change, so at most one of these fields
            // is yellow after each move of focus.
            textBox1.BackColor = Color.White;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            // This resets textBox2 whether focus left it by Enter key, by Tab or by mouse.
            textBox2.BackColor = Color.White;
        }

        private void ipAddressInput2_Leave(object sender, EventArgs e)
        {
            // This resets ipAddressInput2, the third field of the chain.
            ipAddressInput2.BackColor = Color.White;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            // This resets textBox4 the same way as the other Leave handlers.
            textBox4.BackColor = Color.White;
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            // textBox3 turns white when Enter sends focus on to textBox9.
            textBox3.BackColor = Color.White;
        }

        /// <summary>
        /// The Enter-key handlers move focus in a fixed order: textBox1, textBox2, ipAddressInput2,
        /// textBox4, textBox3, textBox9. ipAddressInput1 jumps to textBox5. Each handler names its
        /// own next field, so changing the order means editing each handler in the chain.
        /// </summary>
        private void ipAddressInput1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key moves focus. Every other key is left to the control's default
            // handling.
            if (e.KeyCode == Keys.Enter)
                textBox5.Focus();
        }

        /// <summary>
        /// Neither e.Handled nor e.SuppressKeyPress is set in these handlers, so the key event is
        /// not marked as consumed.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Tracing the chain: Enter in textBox1 moves focus to textBox2, and a second Enter
            // moves it to ipAddressInput2. Reaching textBox9 from textBox1 takes five presses.
            if (e.KeyCode == Keys.Enter)
                textBox2.Focus();
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // If ipAddressInput2 is disabled or hidden, Focus does nothing and focus stays in
            // textBox2.
            if (e.KeyCode == Keys.Enter)
                ipAddressInput2.Focus();
        }

        /// <summary>
        /// This is the third step of the chain that starts at textBox1.
        /// </summary>
        private void ipAddressInput2_KeyDown(object sender, KeyEventArgs e)
        {
            // Moving to textBox4 leaves ipAddressInput2, so its Leave handler turns it white and
            // textBox4's Enter handler turns textBox4 yellow.
            if (e.KeyCode == Keys.Enter)
                textBox4.Focus();

        }

        /// <summary>
        /// textBox4 is the fourth field of the chain that starts at textBox1.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            // From textBox4, one press reaches textBox3 and a second reaches textBox9.
            if (e.KeyCode == Keys.Enter)
                textBox3.Focus();
        }

        /// <summary>
        /// textBox3 is the last field of the chain that starts at textBox1, and it passes focus on
        /// to textBox9.
        /// </summary>
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Keys.Enter moves focus here. Tab still follows the form's TabIndex order, which
            // can differ from this chain.
            if (e.KeyCode == Keys.Enter)
                textBox9.Focus();
        }
        /// <summary>
        /// Fills radDropDownList1 with one entry per company and fiscal period pair, then selects
        /// the entry whose code matches PublicVars.fpCode. New entries go after whatever the list
        /// already holds.
        /// </summary>
        void Rad1_Refresh()
        {
            // The method only adds items and never clears radDropDownList1, so calling it twice
            // lists every company-period pair twice. The selection loop still stops at the first
            // match.
            DataTable dt = new DataTable();
            // The inner join leaves out any company with no fiscal period. Sorting by company name
            // and then period name keeps each company's periods together in the list.
            dt = DBManagement.MainAction.PublicSelect(
                "select company.name as companyName,companyfp.name as fpName,companyFP.code from company inner join companyFp on company."
                + "pk = companyfp.companyid order by company.Name,companyFP.Name");
            // An empty result adds nothing, and the selection loop below then finds nothing to
            // select.
            if (dt.Rows.Count > 0)
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A new item is built for each row, so each entry carries its own Tag, Text
                    // and Font.
                    Telerik.WinControls.UI.RadListDataItem item = new Telerik.WinControls.UI.RadListDataItem();
                    // The Tag holds the period code. The selection loop below matches on it, so
                    // code reading the selected item gets the code without parsing the display
                    // text.
                    item.Tag = dt.Rows[i]["code"];
                    // The display text is the company name, a hyphen, then the period name, so
                    // company "Alpha" with period "P1" shows as "Alpha-P1". Two rows with the same
                    // names show the same text and differ only by Tag.
                    item.Text = dt.Rows[i]["companyName"].ToString() + "-" + dt.Rows[i]["fpName"].ToString();
                    // If the "b traffic" family is not installed, System.Drawing.Font falls back
                    // to a default family, so the items still show but in another face.
                    System.Drawing.Font font = new System.Drawing.Font("b traffic", 12, FontStyle.Bold);
                    // The font is set on each new item, so it applies to these entries only and
                    // not to items the list held before the call.
                    item.Font = font;
                    // Items are added in query order, so list index i matches table row i only
                    // when the list was empty before the call. For that reason the selection loop
                    // scans the whole list, not the table.
                    radDropDownList1.Items.Add(item);
                }

            // Selects the first item whose code equals PublicVars.fpCode. If no item matches,
            // SelectedIndex keeps whatever value it had before this call.
            for (int i = 0; i < radDropDownList1.Items.Count; i++)
                if (Convert.ToInt64(radDropDownList1.Items[i].Tag) == PublicVars.fpCode)
                {
                    // Example: with fpCode 7 and items tagged 3, 7 and 9 in that order, the loop
                    // checks 3, then 7, sets SelectedIndex to 1 and returns without reaching 9. A
                    // Tag holding DBNull makes Convert.ToInt64 throw InvalidCastException, while a
                    // null Tag converts to 0.
                    radDropDownList1.SelectedIndex = i;
                    // Stopping at the first match means a later item with the same code is never
                    // selected.
                    return;
                }
        }

        /// <summary>
        /// This is the designer's component container, created and filled along with the controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The fields from here on are declared without initialisers. Each stays null until
        /// InitializeComponent creates it, and the types come from WinForms, DotNetBar and Telerik.
        /// </summary>
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        /// <summary>
        /// textBox3 and textBox4 are used by both the highlight handlers and the Enter-key chain,
        /// so renaming either field means updating those handlers as well.
        /// </summary>
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.TextBox textBox2;
        /// <summary>
        /// textBox1 is where the Enter-key chain starts.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Rad1_Refresh fills this list, and each item's Tag holds the period code used to pick the
        /// selected entry.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        /// <summary>
        /// textBox5 receives focus when Enter is pressed in ipAddressInput1. That jump sits outside
        /// the chain that starts at textBox1.
        /// </summary>
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label9;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Despite the Button in its name, toolStripButton15 is a ToolStripDropDownButton, which
        /// opens a menu of items rather than acting as one click target.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton15;
        /// <summary>
        /// C# allows Unicode letters in identifiers, so this field and the other non-Latin names
        /// must be written exactly as declared wherever they are used.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem عرضToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem طولToolStripMenuItem;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. Controls on this
        /// form must not be touched directly from DoWork; ProgressChanged and RunWorkerCompleted
        /// are the events meant for updating the form.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        /// <summary>
        /// Despite its name, this is a plain TextBox, so the control accepts any text, not only an
        /// address.
        /// </summary>
        private System.Windows.Forms.TextBox ipAddressInput1;
        /// <summary>
        /// Like ipAddressInput1, this is a plain TextBox with no built-in address format.
        /// </summary>
        private System.Windows.Forms.TextBox ipAddressInput2;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        /// <summary>
        /// Despite its name, toolStripButton3 is a ToolStripSeparator, which only draws a divider
        /// line in the strip.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Label label10;
        private NumericTextBox.NTextBox nTextBox1;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label14;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        /// <summary>
        /// textBox9 is where the Enter-key chain from textBox1 ends.
        /// </summary>
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// A ToolStripProgressBar runs from 0 to 100 by default, so a value outside its Minimum and
        /// Maximum throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        /// <summary>
        /// toolStripButton1 is a ToolStripSeparator, not a button.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripTextBox productSearchBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private Telerik.WinControls.UI.RadListView radListView1;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem mainSliderBtn;
        private System.Windows.Forms.ToolStripMenuItem productsSliderBtn;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private DevComponents.DotNetBar.PanelEx panelEx13;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        private DevComponents.DotNetBar.PanelEx panelEx12;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.ButtonX buttonX10;
        private DevComponents.DotNetBar.ButtonX buttonX9;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripProgressBar progressBar2;
        /// <summary>
        /// toolStripButton5 is a ToolStripSeparator, not a button.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private DevComponents.DotNetBar.PanelEx panelEx16;
        private DevComponents.DotNetBar.PanelEx panelEx15;
        private DevComponents.DotNetBar.PanelEx panelEx14;
        private System.Windows.Forms.Label label19;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.ToolStripMenuItem filterBrand1Btn;
        private System.Windows.Forms.ToolStripMenuItem filterBrand2Btn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn toolType;
        private System.Windows.Forms.DataGridViewTextBoxColumn toolPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk2;
        private System.Windows.Forms.DataGridViewTextBoxColumn radif2;
        private System.Windows.Forms.DataGridViewTextBoxColumn place;
        private System.Windows.Forms.DataGridViewTextBoxColumn toolName;
        private System.Windows.Forms.DataGridViewTextBoxColumn toolTitle;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.Label label20;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.ButtonX buttonX11;
        private System.Windows.Forms.Label label21;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList4;
        private System.Windows.Forms.CheckBox checkBox1;
        /// <summary>
        /// A ContextMenuStrip appears only on controls whose ContextMenuStrip property points to
        /// it.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem کالاهایانتخابشدهرافعالکنToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem کالاهایانتخابشدهراغیرفعالکنToolStripMenuItem;
        /// <summary>
        /// toolStripButton6 is a ToolStripLabel, so it shows text rather than acting as a button.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel toolStripButton6;
        private System.Windows.Forms.Label label22;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn GroupCheckColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkWeb3;
        private System.Windows.Forms.DataGridViewTextBoxColumn group1_3;
        private System.Windows.Forms.DataGridViewTextBoxColumn group2_3;
        private System.Windows.Forms.ToolStripMenuItem کالاهایانتخابشدهرهبهگروههایخاصیاختصاصبدهToolStripMenuItem;
        /// <summary>
        /// C# is case-sensitive, so SelectColumn here and selectColumn further down are two
        /// separate column fields.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkHesabdari;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkWeb;
        /// <summary>
        /// This column field shares the name code with the query column in Rad1_Refresh, but the
        /// two are unrelated, since that method reads its DataTable column by string.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox11;
        private DevComponents.DotNetBar.ButtonX buttonX12;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox textBox12;
        private DevComponents.DotNetBar.ButtonX buttonX13;
        /// <summary>
        /// ColorDialog returns the chosen colour in its Color property, and that value matters only
        /// when ShowDialog returns DialogResult.OK.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label28;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.PanelEx panelEx17;
        private DevComponents.DotNetBar.PanelEx panelEx19;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private DevComponents.DotNetBar.PanelEx panelEx18;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.TabItem tabItem5;
        /// <summary>
        /// Despite its name, toolStripDropDownButton2 is a plain ToolStripButton with no drop-down
        /// menu.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox propertySearchBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem اینویژگیراویژگیاصلیکنToolStripMenuItem;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk4;
        private System.Windows.Forms.DataGridViewTextBoxColumn radif4;
        private System.Windows.Forms.DataGridViewTextBoxColumn name4;
        private System.Windows.Forms.DataGridViewTextBoxColumn value4;
        private System.Windows.Forms.DataGridViewTextBoxColumn mainProperty4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private System.Windows.Forms.Label label31;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid5;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem حذفکارتToolStripMenuItem;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private DevComponents.DotNetBar.TabItem tabItem9;
        private DevComponents.DotNetBar.SuperTabItem superTabItem4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel10;
        private DevComponents.DotNetBar.PanelEx panelEx23;
        private System.Windows.Forms.StatusStrip statusStrip3;
        private System.Windows.Forms.ToolStripProgressBar progressBar3;
        private DevComponents.DotNetBar.PanelEx panelEx21;
        private DevComponents.DotNetBar.PanelEx panelEx20;
        private DevComponents.DotNetBar.PanelEx panelEx22;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.Label label32;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.Label label33;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private System.Windows.Forms.Label label34;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList5;
        private DevComponents.DotNetBar.PanelEx panelEx25;
        private DevComponents.DotNetBar.PanelEx panelEx24;
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox factorSearchBox;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private System.Windows.Forms.Label label37;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList7;
        private System.Windows.Forms.Label label36;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList6;
        private System.Windows.Forms.Label label35;
        private DevComponents.DotNetBar.TabItem tabItem10;
        private DevComponents.DotNetBar.ButtonX buttonX16;
        /// <summary>
        /// selectColumn differs from SelectColumn above only in case, so a typo in the first letter
        /// refers to a different grid column.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn date6;
        private System.Windows.Forms.DataGridViewTextBoxColumn customer6;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice6;
        private System.Windows.Forms.DataGridViewTextBoxColumn type6;
        private System.Windows.Forms.DataGridViewTextBoxColumn fish6;
        private System.Windows.Forms.DataGridViewTextBoxColumn InvoicePkColumn;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList8;
        private System.Windows.Forms.Label label38;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList9;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CardSelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn card5;
        private System.Windows.Forms.DataGridViewTextBoxColumn bank5;
        private System.Windows.Forms.DataGridViewTextBoxColumn name5;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardPkColumn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel5;
        private DevComponents.DotNetBar.SuperTabItem superTabItem5;
        private DevComponents.DotNetBar.PanelEx panelEx26;
        private DevComponents.DotNetBar.PanelEx panelEx27;
        private System.Windows.Forms.TextBox textBox16;
        private DevComponents.DotNetBar.PanelEx panelEx28;
        private DevComponents.DotNetBar.ButtonX buttonX47;
        private DevComponents.DotNetBar.PanelEx panelEx29;
        private System.Windows.Forms.Label label39;
        private DevComponents.DotNetBar.PanelEx panelEx30;
        private System.Windows.Forms.TextBox textBox17;
        private DevComponents.DotNetBar.PanelEx panelEx31;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox textBox18;
        private DevComponents.DotNetBar.ButtonX buttonX17;
        private System.Windows.Forms.Label label42;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel6;
        private DevComponents.DotNetBar.SuperTabItem superTabItem6;
        private DevComponents.DotNetBar.PanelEx panelEx32;
        private System.Windows.Forms.TextBox linkedinTextBox;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox telegramTextBox;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox whatsappTextBox;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox instaTextBox;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox faxTextBox;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox telTextBox;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox addressTextBox;
        private System.Windows.Forms.Label label43;
        private DevComponents.DotNetBar.ButtonX buttonX18;
        private System.Windows.Forms.TextBox mobileTextBox;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label label51;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.ButtonX buttonX19;
        private DevComponents.DotNetBar.ButtonX buttonX20;
        /// <summary>
        /// pictureBox1 is an instance field, so each window has its own, unlike the static
        /// changedImage1 shared by all windows.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// backgroundWorker2 is a separate worker from backgroundWorker1, so the two can run at the
        /// same time. Each one can run only one job at a time: calling RunWorkerAsync while it is
        /// busy throws InvalidOperationException.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel12;
        private DevComponents.DotNetBar.TabItem tabItem11;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private NumericTextBox.NTextBox nTextBox2;
        private DevComponents.DotNetBar.ButtonX buttonX21;
        private System.Windows.Forms.Label label54;
        private NumericTextBox.NTextBox nTextBox3;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private NumericTextBox.NTextBox nTextBox4;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ToolStripMenuItem ProductsToGroupsBtn;
        private System.Windows.Forms.ToolStripMenuItem LineImageBtn;
        private System.Windows.Forms.TextBox textBox19;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox textBox20;
        private DevComponents.DotNetBar.ButtonX buttonX22;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.TextBox linkTwiterTxt;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox twiterTextBox;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox linkAparatTxt;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox aparatTextBox;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox linkFaceBookTxt;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox faceBookTextbox;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox linkLinkedinTxt;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox linkTelegranTxt;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox linkWhatsappTxt;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.TextBox linkInstaTxt;
        private System.Windows.Forms.Label label63;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel13;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList10;
        private DevComponents.DotNetBar.TabItem tabItem12;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid7;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.ToolStrip toolStrip7;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk7;
        private System.Windows.Forms.DataGridViewTextBoxColumn type7;
        private System.Windows.Forms.DataGridViewTextBoxColumn name7;
        private System.Windows.Forms.DataGridViewTextBoxColumn description7;
        private DevComponents.DotNetBar.ButtonX buttonX23;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        /// <summary>
        /// toolStripButton14 is a ToolStripSeparator, not a button.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripButton14;
        private DevComponents.DotNetBar.PanelEx panelEx33;
        private System.Windows.Forms.ToolStrip toolStrip8;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.ButtonX buttonX24;
        private DevComponents.DotNetBar.ButtonX buttonX25;
        /// <summary>
        /// pictureBox2, like pictureBox1, belongs to this window alone and is not the shared
        /// changedImage1.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.TextBox textBox24;
        private DevComponents.DotNetBar.ButtonX buttonX27;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.TextBox textBox23;
        private DevComponents.DotNetBar.ButtonX buttonX26;
        private System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.Label label80;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel14;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid8;
        private DevComponents.DotNetBar.ButtonX buttonX28;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.Label label81;
        private DevComponents.DotNetBar.TabItem tabItem13;
        private System.Windows.Forms.ToolStrip toolStrip9;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.DataGridViewTextBoxColumn LicensePkColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn description8;
        private DevComponents.DotNetBar.Controls.Line line1;
        private DevComponents.DotNetBar.ButtonX buttonX29;
        /// <summary>
        /// A new control needs both a field declared here and code in InitializeComponent that
        /// creates it. A field alone stays null, and using it then throws NullReferenceException.
        /// </summary>
        private DevComponents.DotNetBar.ButtonX buttonX30;
    }
}
