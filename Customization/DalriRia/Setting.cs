/*
 * Links the accounting program to a web shop's database and lets a maintainer view each product
 * stored there. Setting_Load is the entry point. It reads the settings row for the current fpCode,
 * takes the web connection string and FTP details from PublicVars, and checks the stored owner
 * login with ActiveModule. It then fills the group, model and lookup lists. Grid1_Refresh lists
 * the owner's products. Grid1_Select loads the current product into the editors and downloads its
 * images over FTP, so the lists must already be filled when it runs. State is shared through form
 * fields: conStringWeb, ownerPK, the FTP settings and the ProductImages table.
 */
using Public;
using Public.DBManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Customization.DalriRia
{ 
    public partial class Setting : Form
    {
        /// <summary>
        /// Database login values. Setting_Load fills them only when the settings row's senf is
        /// "caryadaki": the server becomes "." and the rest come from the webDbPassword, webDbUser
        /// and webDbName app settings, or empty when a key is absent.
        /// </summary>
        private string
        dbName,
        dbPassword,
        dbUserName,
        dbIP;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private DevComponents.DotNetBar.TabItem tabItem13;
        private DevComponents.DotNetBar.TabItem tabItem12;
        /// <summary>
        /// Connection string to the web database. It stays empty until Setting_Load finds a
        /// settingDalriRia row for the current fpCode, and Grid3_Refresh skips its query while it
        /// is empty.
        /// </summary>
        private string conStringWeb = string.Empty;
        private long webFpCode = 0;
        /// <summary>
        /// Primary key of the shop owner in the web customers table. It stays 0 until ActiveModule
        /// finds a matching active owner, and Grid1_Refresh filters products by it.
        /// </summary>
        private long ownerPK = 0;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label22;
        /// <summary>
        /// Each row is a second-level product group. pkWeb3 holds the group2PK that Grid1_Select
        /// compares with productToGroup rows to tick and colour the row.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkWeb3;
        private System.Windows.Forms.DataGridViewTextBoxColumn group1_3;
        private System.Windows.Forms.DataGridViewTextBoxColumn group2_3;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private NumericTextBox.NTextBox nTextBox1;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.Label label29;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.PanelEx panelEx17;
        private DevComponents.DotNetBar.PanelEx panelEx19;
        /// <summary>
        /// Property grid. pk4 is compared with ProductToProperty.propertyPK, and value4 shows the
        /// stored value. The mainProperty4 cell Tag is "0", or 1 with a green background when the
        /// property is marked main.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk4;
        private System.Windows.Forms.DataGridViewTextBoxColumn radif4;
        private System.Windows.Forms.DataGridViewTextBoxColumn name4;
        private System.Windows.Forms.DataGridViewTextBoxColumn value4;
        private System.Windows.Forms.DataGridViewTextBoxColumn mainProperty4;
        private DevComponents.DotNetBar.PanelEx panelEx18;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox propertySearchBox;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// Shows 180×180 thumbnails of the selected product's images, filled by Grid1_Select.
        /// </summary>
        private Telerik.WinControls.UI.RadListView radListView1;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripLabel toolStripButton6;
        private System.Windows.Forms.ToolStripTextBox productSearchBox;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        /// <summary>
        /// Product list from the web database. pkHesabdari keeps the accounting-side key and pkWeb
        /// the web key, which Grid1_Select reads from the current row to load details.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkHesabdari;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkWeb;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        /// <summary>
        /// In-memory copy of the selected product's images: index, fileName, status, pkweb, image
        /// bytes and alttext. Setting_Load creates the columns and Grid1_Select rebuilds the rows
        /// on each selection.
        /// </summary>
        private System.Data.DataTable ProductImages = new DataTable();
        /// <summary>
        /// Grid1_Select clears both lists on every selection. It then adds the file name of every
        /// row from the product query to the file-name list, including empty names for a product
        /// with no images.
        /// </summary>
        private System.Collections.Generic.List<long> deletedProductImagesWebPK = new List<long>();
        private System.Collections.Generic.List<string> deletedProductImagesWebFileName = new List<string>();
        #region [مدیریت فایل FTP]
        /// <summary>
        /// FTP connection details, set in Setting_Load for the "caryadaki" senf. Grid1_Select
        /// combines them into the image download URL.
        /// </summary>
        string ftpHost = string.Empty;
        string ftpUserName = string.Empty;
        string ftpPassword = string.Empty;
        string ftpFolder = string.Empty;
        #endregion
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton15;
        private System.Windows.Forms.ToolStripMenuItem ProductsToGroupsBtn;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel10;
        private DevComponents.DotNetBar.PanelEx panelEx22;
        private DevComponents.DotNetBar.PanelEx panelEx25;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik6;
        private System.Windows.Forms.DataGridViewTextBoxColumn date6;
        private System.Windows.Forms.DataGridViewTextBoxColumn customer6;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalPrice6;
        private System.Windows.Forms.DataGridViewTextBoxColumn type6;
        private System.Windows.Forms.DataGridViewTextBoxColumn fish6;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk6;
        private DevComponents.DotNetBar.PanelEx panelEx24;
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox factorSearchBox;
        private DevComponents.DotNetBar.TabItem tabItem9;
        private DevComponents.DotNetBar.PanelEx panelEx21;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList9;
        private System.Windows.Forms.Label label34;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList5;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private DevComponents.DotNetBar.PanelEx panelEx20;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel11;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList8;
        private System.Windows.Forms.Label label38;
        private DevComponents.DotNetBar.ButtonX buttonX16;
        private System.Windows.Forms.Label label37;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList7;
        private System.Windows.Forms.Label label36;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList6;
        private System.Windows.Forms.Label label35;
        private DevComponents.DotNetBar.TabItem tabItem10;
        private DevComponents.DotNetBar.SuperTabItem superTabItem4;
        private System.Windows.Forms.StatusStrip statusStrip4;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private NumericTextBox.NTextBox nTextBox2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem کالاهایانتخابشدهراغیرفعالکنToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem کالاهایانتخابشدهرابهگروههایخاصیاختصاصبدهToolStripMenuItem;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Brand/model grid. Each cell's Value holds the display name and its Tag holds the code,
        /// and Grid1_Select matches productToModel.modelCode against the modelCode7 Tag.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid7;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox brandModelTxt;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik7;
        private System.Windows.Forms.DataGridViewTextBoxColumn brandCode7;
        private System.Windows.Forms.DataGridViewTextBoxColumn modelCode7;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private System.Windows.Forms.Label label9;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList10;
        private System.Windows.Forms.Label label16;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList4;
        private System.Windows.Forms.Label label10;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.IContainer components = null;
        public Setting()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fills radDropDownList1 with one item per company/fiscal-period pair from the local
        /// database. Each item's text is "company-period" and its Tag is the period code. It then
        /// selects the entry whose code equals PublicVars.fpCode.
        /// </summary>
        void Rad1_Refresh()
        {
            DataTable dt = new DataTable();
            // Uses the local connection through PublicSelect, not conStringWeb, so this list fills
            // even when no web settings exist.
            dt = MainAction.PublicSelect("select company.name as companyName,companyfp.name as fpName,companyFP.code from company inner join companyFp on company.pk = companyfp.companyid order by company.Name,companyFP.Name");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem t = new Telerik.WinControls.UI.RadListDataItem();
                    t.Tag = dt.Rows[i]["code"];
                    t.Text = dt.Rows[i]["companyName"].ToString() + "-" + dt.Rows[i]["fpName"].ToString();
                    // A new bold 12-point font object is created for every item.
                    Font fv = new Font("b traffic", 12, FontStyle.Bold);
                    t.Font = fv;
                    radDropDownList1.Items.Add(t);
                }
            }
            // Stops at the first item whose Tag equals the current fpCode. If none matches, the
            // selection is left as it was.
            for (int i = 0; i < radDropDownList1.Items.Count; i++)
            {
                if (Convert.ToInt64(radDropDownList1.Items[i].Tag) == Public.PublicVars.fpCode)
                {
                    radDropDownList1.SelectedIndex = i;
                    return;
                }
            }
        }
        /// <summary>
        /// Reloads grid1 with every product in the web database whose owner is ownerPK, sorted by
        /// name. Any exception is shown in a message box instead of propagating.
        /// </summary>
        void Grid1_Refresh()
        {
            try
            {
                // Clearing first keeps repeated refreshes from stacking duplicate rows.
                grid1.Rows.Clear();
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelectWithConString("select * from products where owner = " + ownerPK + " order by name ", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // Adds all rows at once and then fills them by index, so row i of the grid
                    // matches row i of the query.
                    grid1.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        grid1["pkhesabdari", i].Value = dt.Rows[i]["pkHesabdari"];
                        grid1["pkweb", i].Value = dt.Rows[i]["pk"];
                        grid1["code", i].Value = dt.Rows[i]["code"];
                        // Puts the serial on a second line under the name. Trim drops the trailing
                        // newline when the serial is empty.
                        grid1["name", i].Value = (dt.Rows[i]["name"].ToString() + Environment.NewLine + dt.Rows[i]["serial"].ToString()).Trim();
                    }
                    // The count label is updated only when products exist; with zero rows it keeps
                    // its previous text.
                    label18.Text = dt.Rows.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Looks up an active web customer of type 'owner' with the given username and password. On
        /// a match it copies the stored credentials back into the text boxes, records ownerPK, and
        /// enables the first, second and fourth super tabs. Without a match only the first tab
        /// stays enabled.
        /// </summary>
        void ActiveModule(string userName, string password, string conStringWeb)
        {
            DataTable dt = new DataTable();
            // Single quotes are doubled so a quote inside the username or password stays part of
            // the SQL string literal. A null argument is treated as empty.
            dt = MainAction.PublicSelectWithConString("select * from customers where type = 'owner' and username = '" + (userName ?? string.Empty).Replace("'", "''") + "' and password = '" + (password ?? string.Empty).Replace("'", "''") + "' and active = 1", conStringWeb);
            if (dt.Rows.Count > 0)
            {
                textBox1.Text = dt.Rows[0]["username"].ToString();
                // Only the first matching row is used when several customers share the same login.
                ownerPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                textBox2.Text = dt.Rows[0]["password"].ToString();
                superTabControl1.Tabs["superTabItem1"].Enabled = true;
                superTabControl1.Tabs["superTabItem2"].Enabled = true;
                superTabControl1.Tabs["superTabItem4"].Enabled = true;
            }
            else
            {
                // On failure ownerPK keeps whatever value it had before.
                superTabControl1.Tabs["superTabItem1"].Enabled = true;
                superTabControl1.Tabs["superTabItem2"].Enabled = false;
                superTabControl1.Tabs["superTabItem4"].Enabled = false;
            }
        }
        /// <summary>
        /// Loads the product in grid1's current row into the detail editors. It first resets every
        /// group and model tick and the three combo boxes. It then reads the product, its models,
        /// groups and properties from the web database, and downloads each image file over FTP into
        /// radListView1 and ProductImages. It needs grid3, grid7, grid4 and the combo boxes to be
        /// filled already, because it only marks rows and items that exist. Any failure, including
        /// a null grid1.CurrentCell, ends in a message box.
        /// </summary>
        void Grid1_Select()
        {
            try
            {
                // Clears ticks and highlight colours left from the previous product before the new
                // product's links are applied.
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    grid3["tik3", i].Value = false;
                    grid3.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    grid7["tik7", i].Value = false;
                    grid7.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                // Setting index 0 throws when a list has no items; each reset is wrapped
                // separately so one empty list does not skip the others.
                try
                {
                    radDropDownList3.SelectedIndex = 0;
                }
                catch { }
                try
                {
                    radDropDownList4.SelectedIndex = 0;
                }
                catch { }
                try
                {
                    radDropDownList10.SelectedIndex = 0;
                }
                catch { }
                DataTable dt = new DataTable();
                // The left join returns one row per image, or a single row with null image columns
                // when the product has none. Product fields are read from row 0, and the image
                // loop later walks every row.
                dt = MainAction.PublicSelectWithConString("select productImages.pk as imagePK,* from products left join productImages on products.pk = productImages.productPK where products.pk = " + grid1["pkWeb", grid1.CurrentCell.RowIndex].Value, conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // The active flag is compared as text, so any value other than "1" unchecks
                    // the box.
                    if (dt.Rows[0]["active"].ToString() == "1")
                    {
                        checkBox1.Checked = true;
                    }
                    else
                    {
                        checkBox1.Checked = false;
                    }
                    textBox8.Text = string.Empty;
                    label20.Text = dt.Rows[0]["name"].ToString();
                    nTextBox1.Text = dt.Rows[0]["Price"].ToString();
                    nTextBox2.Text = dt.Rows[0]["Percent"].ToString();
                    textBox6.Text = dt.Rows[0]["shortDescription"].ToString();
                    textBox7.Text = dt.Rows[0]["longDescription"].ToString();
                    textBox13.Text = dt.Rows[0]["englishName"].ToString();
                    textBox14.Text = dt.Rows[0]["ersal"].ToString();
                    textBox15.Text = dt.Rows[0]["quarantee"].ToString();
                    // Per-product image state is discarded here, before the new product's images
                    // are read.
                    deletedProductImagesWebPK.Clear();
                    deletedProductImagesWebFileName.Clear();
                    ProductImages.Rows.Clear();
                    radListView1.Items.Clear();
                    // Each combo box is matched by its item Tag (the code) against the product's
                    // countryCode, typeCode and brandCode. Without a match it stays at index 0
                    // from the reset above.
                    for (int i = 0; i < radDropDownList3.Items.Count; i++)
                    {
                        if (radDropDownList3.Items[i].Tag.ToString() == dt.Rows[0]["countryCode"].ToString())
                        {
                            radDropDownList3.SelectedIndex = i;
                            break;
                        }
                    }
                    for (int i = 0; i < radDropDownList4.Items.Count; i++)
                    {
                        if (radDropDownList4.Items[i].Tag.ToString() == dt.Rows[0]["typeCode"].ToString())
                        {
                            radDropDownList4.SelectedIndex = i;
                            break;
                        }
                    }
                    for (int i = 0; i < radDropDownList10.Items.Count; i++)
                    {
                        if (radDropDownList10.Items[i].Tag.ToString() == dt.Rows[0]["brandCode"].ToString())
                        {
                            radDropDownList10.SelectedIndex = i;
                            break;
                        }
                    }
                    //---------------------------
                    //انتخاب کالا ها به مدل ها
                    DataTable dtModel = new DataTable();
                    // Every productToModel row ticks and highlights each grid7 row whose
                    // modelCode7 Tag has the same code.
                    dtModel = MainAction.PublicSelectWithConString("select * from productToModel where productPK = " + grid1["pkWeb", grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (dtModel.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtModel.Rows.Count; i++)
                        {
                            for (int j = 0; j < grid7.Rows.Count; j++)
                            {
                                if (dtModel.Rows[i]["modelCode"].ToString() == grid7["modelCode7", j].Tag.ToString())
                                {
                                    grid7["tik7", j].Value = true;
                                    grid7.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                                    // The current cell moves to each match in turn, so the last
                                    // matched model ends up focused and scrolled into view.
                                    grid7.CurrentCell = grid7["modelCode7", j];
                                }
                            }
                        }
                    }
                    //---------------------------

                    //---------------------------
                    //انتخاب کالا ها به گروه ها 
                    DataTable dtGroup2 = new DataTable();
                    // Ticks and highlights each grid3 row whose group2PK matches a productToGroup
                    // link of this product.
                    dtGroup2 = MainAction.PublicSelectWithConString("select * from productToGroup where productPK = " + grid1["pkWeb", grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (dtGroup2.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtGroup2.Rows.Count; i++)
                        {
                            for (int j = 0; j < grid3.Rows.Count; j++)
                            {
                                if (dtGroup2.Rows[i]["group2PK"].ToString() == grid3["pkWeb3", j].Value.ToString())
                                {
                                    grid3["tik3", j].Value = true;
                                    grid3.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                                }
                            }
                        }
                    }
                    //---------------------------
                    //---------------------------
                    //انتخاب خواص کالا
                    DataTable dtProperty = new DataTable();
                    // grid4 is walked row by row. Each row is reset first, then filled from the
                    // first ProductToProperty row with the same propertyPK.
                    dtProperty = MainAction.PublicSelectWithConString("select * from ProductToProperty where productPK = " + grid1["pkWeb", grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (grid4.Rows.Count > 0)
                    {
                        for (int j = 0; j < grid4.Rows.Count; j++)
                        {
                            // The reset clears values left by the previous product for properties
                            // this product does not have.
                            grid4["mainProperty4", j].Style.BackColor = Color.White;
                            grid4["mainProperty4", j].Tag = "0";
                            grid4["value4", j].Value = string.Empty;
                            for (int i = 0; i < dtProperty.Rows.Count; i++)
                            {
                                if (dtProperty.Rows[i]["propertyPK"].ToString() == grid4["pk4", j].Value.ToString())
                                {
                                    if (dtProperty.Rows[i]["mainProperty"].ToString() == "1")
                                    {
                                        grid4["mainProperty4", j].Style.BackColor = Color.Green;
                                        // A main property is shown green with Tag 1; all others
                                        // keep the "0" Tag set above.
                                        grid4["mainProperty4", j].Tag = 1;
                                    }
                                    grid4["value4", j].Value = dtProperty.Rows[i]["name"].ToString();
                                    break;
                                }
                            }
                        }
                    }
                    //---------------------------
                    
                    //تصاویر کالا را از مسیر اف تی پی دوریافت مکند
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The file name is recorded before the empty check below.
                        deletedProductImagesWebFileName.Add(dt.Rows[i]["fileName"].ToString());
                        // An empty fileName means the left join found no image for this row, so no
                        // download or image row is made.
                        if (dt.Rows[i]["fileName"].ToString().Length > 0)
                        {
                            CommonHelpers c2 = new CommonHelpers();
                            byte[] imageByte = c2.DownloadFileFTPToByteArray("ftp://" +
                                        ftpHost + "/" +
                                        ftpFolder +
                                        "/wwwroot/products/" +
                                        dt.Rows[i]["fileName"].ToString(), ftpUserName, ftpPassword);
                            // Only downloads that return bytes add a thumbnail. A row is still
                            // added to ProductImages below with whatever imageByte holds.
                            if (imageByte != null)
                            {
                                byte[] bImage = imageByte;
                                Image x = CommonHelpers.ConvertByteArrayToImage(bImage);
                                var li = new Telerik.WinControls.UI.ListViewDataItem();
                                Size size = new Size();
                                size.Width = 180;
                                size.Height = 180;
                                // The list view's item size is set to the same 180×180 used for
                                // the resized thumbnail.
                                this.radListView1.ItemSize = size;
                                li.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                                li.Image = resizeImage(x, new Size(180, 180));
                                this.radListView1.Items.Add(li);
                            }
                            // index stores the query row position i, not the position in
                            // radListView1. The two differ once an earlier row had no file or no
                            // downloaded bytes.
                            DataRow newProductImage = ProductImages.NewRow();
                            newProductImage["index"] = i;
                            newProductImage["status"] = "";
                            newProductImage["fileName"] = dt.Rows[i]["fileName"].ToString();
                            newProductImage["pkweb"] = dt.Rows[i]["imagepk"].ToString();
                            newProductImage["alttext"] = dt.Rows[i]["alttext"].ToString();
                            newProductImage["image"] = imageByte;
                            ProductImages.Rows.Add(newProductImage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns a new Bitmap drawn at exactly the requested size, so the aspect ratio is not
        /// kept; a 400×200 image becomes 180×180, stretched vertically. The caller owns the new
        /// bitmap.
        /// </summary>
        public static System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            return (System.Drawing.Image)(new Bitmap(imgToResize, size));
        }

        /// <summary>
        /// Rebuilds grid3 with one row per second-level group joined to its first-level group. Each
        /// row shows both names and keeps the group2PK for Grid1_Select.
        /// </summary>
        void Grid3_Refresh()
        {
            try
            {
                // Without a web connection string the grid is left unchanged, including any rows
                // it already has.
                if (conStringWeb != string.Empty)
                {
                    grid3.Rows.Clear();
                    DataTable dt = new DataTable();
                    // The inner join drops second-level groups whose group1PK has no parent row.
                    dt = MainAction.PublicSelectWithConString("select productGroups2.name as group2Name,productGroups1.name as group1Name,productGroups2.pk as group2PK, * from productGroups1 inner join productGroups2 on productGroups2.group1PK = productGroups1.pk", conStringWeb);
                    if (dt.Rows.Count > 0)
                    {
                        grid3.Rows.Add(dt.Rows.Count);
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            grid3["pkweb3", i].Value = dt.Rows[i]["group2PK"];
                            grid3["group1_3", i].Value = dt.Rows[i]["group1Name"].ToString();
                            grid3["group2_3", i].Value = dt.Rows[i]["group2Name"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Prepares the ProductImages columns and loads the web settings for the current fiscal
        /// period. For the "caryadaki" senf it also sets FTP and database details, restores the
        /// saved login, checks it with ActiveModule, and fills the info, group and model lists. The
        /// four combo box lists are refreshed in every case.
        /// </summary>
        private void Setting_Load(object sender, System.EventArgs e)
        {
            // The guard keeps a second Load from adding columns that already exist, which
            // DataTable rejects.
            if (ProductImages.Columns.Count == 0)
            {
                ProductImages.Columns.Add("index", typeof(int));
                ProductImages.Columns.Add("fileName", typeof(string));
                ProductImages.Columns.Add("status", typeof(string));
                ProductImages.Columns.Add("pkweb", typeof(long));
                ProductImages.Columns.Add("image", typeof(byte[]));
                ProductImages.Columns.Add("alttext", typeof(string));
            }
            DataTable dt = new DataTable();
            // The settings table is read from the local database; fpCode is concatenated into the
            // SQL as a number.
            dt = Public.DBManagement.MainAction.PublicSelect("select * from settingDalriRia where fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                // GetDalriRiaConString must run before publicConStringDalriRia is read into
                // conStringWeb.
                Public.PublicVars.GetDalriRiaConString();
                conStringWeb = Public.PublicVars.publicConStringDalriRia;
                // Only this senf sets the FTP and database fields and loads the grids. For other
                // values conStringWeb is set but grid3 and grid7 stay empty.
                if (Public.PublicVars.publicDalriRiaSenf == "caryadaki")
                {
                    ftpFolder = "httpdocs";
                    ftpHost = Public.PublicVars.webFtpHost;
                    ftpUserName = Public.PublicVars.webFtpUser;
                    ftpPassword = Public.PublicVars.webFtpPassword;

                    #region [حسابداری]
                    // "." is the SQL Server shorthand for the local machine's default instance.
                    dbIP = ".";
                    dbPassword = System.Configuration.ConfigurationManager.AppSettings["webDbPassword"] ?? string.Empty;
                    dbUserName = System.Configuration.ConfigurationManager.AppSettings["webDbUser"] ?? string.Empty;
                    dbName = System.Configuration.ConfigurationManager.AppSettings["webDbName"] ?? string.Empty;
                    #endregion

                    #region [تنظیمات]
                    textBox1.Text = dt.Rows[0]["userName"].ToString();
                    textBox2.Text = dt.Rows[0]["password"].ToString();
                    // Selects the senf entry whose Tag equals the stored senf; with no match the
                    // selection is unchanged.
                    for (int i = 0; i < radDropDownList2.Items.Count; i++)
                    {
                        if (radDropDownList2.Items[i].Tag.ToString() == dt.Rows[0]["senf"].ToString())
                        {
                            radDropDownList2.SelectedIndex = i;
                            break;
                        }
                    }
                    #endregion
                    // Runs before the grids load, so ownerPK and the tab states are set by the
                    // time the user can open the product tabs.
                    ActiveModule(dt.Rows[0]["username"].ToString(), dt.Rows[0]["password"].ToString(), conStringWeb);

                    // Each load step is wrapped on its own so a failure in one does not stop the
                    // later ones.
                    try
                    {
                        LoadInfo();
                    }
                    catch { }
                    try
                    {
                        Grid3_Refresh();
                    }
                    catch { }
                    try
                    {
                        Grid7_Refresh();
                    }
                    catch { }
                }
            }
            // These run even without a settings row. Rad3_Refresh and Rad4_Refresh then query with
            // an empty conStringWeb and their errors are swallowed.
            Rad1_Refresh();
            Rad3_Refresh();
            Rad4_Refresh();
            Rad10_Refresh();
        }

        /// <summary>
        /// Adds one grid7 row per model, joined to its brand and sorted by brand name then model
        /// name. Rows are appended to whatever grid7 already holds, and Setting_Load is the only
        /// shown caller. Errors are swallowed silently.
        /// </summary>
        void Grid7_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                MainAction m = new MainAction();
                dt = m.PublicSelectThread("select model.code as modelCode,model.name as modelName,brand.code as brandCode,brand.name as brandName from brand inner join model on brand.code = model.brandCode order by brand.name,model.name", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // Rows are added in one call and filled by index, so row i corresponds to
                    // query row i.
                    grid7.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Codes go into the cell Tags and names into the Values. Grid1_Select
                        // matches on the modelCode7 Tag, so a blank Tag would make its comparison
                        // throw.
                        grid7["brandcode7", i].Tag = dt.Rows[i]["brandCode"].ToString();
                        grid7["brandcode7", i].Value = dt.Rows[i]["brandName"].ToString();
                        grid7["modelcode7", i].Tag = dt.Rows[i]["modelCode"].ToString();
                        grid7["modelcode7", i].Value = dt.Rows[i]["modelName"].ToString();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Adds one radDropDownList3 item per ProductCountry row, sorted by name. Text and Value
        /// are the name and the Tag is the code. Existing items are not cleared, and errors are
        /// swallowed.
        /// </summary>
        void Rad3_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                MainAction m = new MainAction();
                dt = m.PublicSelectThread("select * from ProductCountry order by name", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem m1 = new Telerik.WinControls.UI.RadListDataItem();
                        m1.Text = dt.Rows[i]["name"].ToString();
                        m1.Value = dt.Rows[i]["name"].ToString();
                        // The Tag is stored as a string because Grid1_Select compares it with the
                        // product's countryCode as text.
                        m1.Tag = dt.Rows[i]["code"].ToString();
                        radDropDownList3.Items.Add(m1);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same as Rad3_Refresh but for ProductType into radDropDownList4. Grid1_Select compares
        /// each Tag with the product's typeCode.
        /// </summary>
        void Rad4_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                MainAction m = new MainAction();
                dt = m.PublicSelectThread("select * from ProductType order by name", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem m1 = new Telerik.WinControls.UI.RadListDataItem();
                        m1.Text = dt.Rows[i]["name"].ToString();
                        m1.Value = dt.Rows[i]["name"].ToString();
                        m1.Tag = dt.Rows[i]["code"].ToString();
                        radDropDownList4.Items.Add(m1);
                    }
                }
            }
            catch { }
        }
    }
}
