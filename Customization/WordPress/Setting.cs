/*
 * Connects the local accounting database to a web store database so that an owner's products can
 * be browsed and their web details shown. Setting_Load reads the stored web settings for the
 * current fpCode. When the stored senf equals "lanrobex", it builds the web connection string and
 * FTP and database credentials, checks the owner login through ActiveModule, and fills the group
 * and brand/model grids. After that it always fills the lookup dropdowns. Grid1_Refresh lists the
 * owner's products, and Grid1_Select loads the selected product into the detail controls, the
 * group, model and property grids, and the image list. The image list comes from FTP downloads and
 * is mirrored in the ProductImages table. These methods share their state through instance fields:
 * conStringWeb, ownerPK, the FTP fields and the image lists are all set or rebuilt by the load and
 * select steps before the other methods read them.
 */
using Public;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Telerik.WinControls.UI;
using Newtonsoft.Json;

namespace Customization.WordPress
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Web database name, password and user name; Setting_Load reads them from the webDbName,
        /// webDbPassword and webDbUser app settings, or sets an empty string when a key is absent.
        /// </summary>
        private string dbName;
        private string dbPassword;
        private string dbUserName;
        /// <summary>
        /// Web database address; Setting_Load sets it to "." in the configured branch.
        /// </summary>
        private string dbIP;
        /// <summary>
        /// Controls built by the designer: grid1 lists products, grid3 lists product groups, grid4
        /// lists properties, grid7 lists brand/model pairs, and radListView1 shows image thumbnails
        /// for the selected product.
        /// </summary>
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
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabItem tabItem7;
        private DevComponents.DotNetBar.TabItem tabItem13;
        private DevComponents.DotNetBar.TabItem tabItem12;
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
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkHesabdari;
        private System.Windows.Forms.DataGridViewTextBoxColumn pkWeb;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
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
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private System.Windows.Forms.TextBox ipAddressInput1;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        /// <summary>
        /// Web database connection string; it stays empty until Setting_Load copies it from
        /// PublicVars, and Grid3_Refresh checks it for emptiness before querying.
        /// </summary>
        private string conStringWeb = string.Empty;
        private long webFpCode = 0L;
        /// <summary>
        /// Key of the owner row in the web customers table; it is set only when ActiveModule finds
        /// a matching active owner, and Grid1_Refresh uses it to filter products, so while it is 0
        /// the product query filters on owner = 0.
        /// </summary>
        private long ownerPK = 0L;
        /// <summary>
        /// FTP host, credentials and root folder that Grid1_Select uses to build each image
        /// download URL; Setting_Load fills them only in the configured branch.
        /// </summary>
        private string ftpHost = string.Empty;
        private string ftpUserName = string.Empty;
        private string ftpPassword = string.Empty;
        private string ftpFolder = string.Empty;
        /// <summary>
        /// One row per downloaded product image, with the columns index, fileName, status, pkweb,
        /// image and alttext; Setting_Load adds the columns once, and Grid1_Select clears and
        /// refills the rows for each selected product.
        /// </summary>
        private DataTable ProductImages = new DataTable();
        /// <summary>
        /// Web keys of images marked for deletion; Grid1_Select clears the list whenever a product
        /// is loaded.
        /// </summary>
        private List<long> deletedProductImagesWebPK = new List<long>();
        /// <summary>
        /// Grid1_Select clears this list and then adds the fileName of every joined row, including
        /// the empty name of a product that has no image row.
        /// </summary>
        private List<string> deletedProductImagesWebFileName = new List<string>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls; all database and FTP loading is left to Setting_Load and the
        /// refresh methods.
        /// </summary>
        public Setting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills radDropDownList1 with one item per company/companyFp pair from the local database
        /// and selects the current fpCode.
        /// </summary>
        private void Rad1_Refresh()
        {
            // The query joins company to companyFp, so a company with no companyFp row produces no
            // item.
            DataTable d = new DataTable();
            d = Public.DBManagement.MainAction.PublicSelect(@"select company.name as companyName,companyfp.name as fpName,companyFP.code from company inner join companyFp on company.pk = companyfp.companyid order by company.Name,companyFP.Name");
            if (d.Rows.Count > 0)
            {
                // Items are appended without clearing the list first, so each call adds another
                // copy of every pair.
                for (int i = 0; i < d.Rows.Count; i++)
                {
                    RadListDataItem s = new RadListDataItem();
                    s.Tag = d.Rows[i]["code"];
                    // The text joins the two names with a dash, for example company "A" and fp
                    // "Main" give "A-Main"; the Tag holds the companyFp code used for the
                    // selection below.
                    s.Text = d.Rows[i]["companyName"].ToString() + "-" + d.Rows[i]["fpName"].ToString();

                    // A new Font object is created for each item.
                    System.Drawing.Font myFont = new System.Drawing.Font("b traffic", 12, System.Drawing.FontStyle.Bold);
                    s.Font = myFont;

                    this.radDropDownList1.Items.Add(s);
                }
            }

            // Picks the first item whose code equals PublicVars.fpCode; if none matches, the
            // selection stays as it was.
            for (int i = 0; i < this.radDropDownList1.Items.Count; i++)
            {
                if (Convert.ToInt64(this.radDropDownList1.Items[i].Tag) == Public.PublicVars.fpCode)
                {
                    this.radDropDownList1.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Reloads grid1 with the current owner's products from the web database, ordered by name.
        /// </summary>
        private void Grid1_Refresh()
        {
            try
            {
                // Clears the rows first, so repeated calls replace the list instead of appending
                // to it.
                this.grid1.Rows.Clear();
                DataTable d = new DataTable();
                d = Public.DBManagement.MainAction.PublicSelectWithConString("select * from products where owner = " + ownerPK + " order by name ", conStringWeb);
                if (d.Rows.Count > 0)
                {
                    // Adds all blank rows at once and then fills the cells by index, so grid row i
                    // matches query row i.
                    this.grid1.Rows.Add(d.Rows.Count);
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        // pkHesabdari keeps the accounting-side key and pkweb keeps the web key;
                        // Grid1_Select reads pkWeb of the current row to query details.
                        this.grid1["pkhesabdari", i].Value = d.Rows[i]["pkHesabdari"];
                        this.grid1["pkweb", i].Value = d.Rows[i]["pk"];
                        this.grid1["code", i].Value = d.Rows[i]["code"];
                        // Name and serial go on two lines, and Trim removes the trailing line
                        // break when the serial is empty, so name "Pen" with serial "" shows just
                        // "Pen".
                        this.grid1["name", i].Value = (d.Rows[i]["name"].ToString() + System.Environment.NewLine + d.Rows[i]["serial"].ToString()).Trim();
                    }
                    // The count label is updated only when rows exist; with zero products it keeps
                    // its previous text.
                    this.label18.Text = d.Rows.Count.ToString();
                }
            }
            catch (Exception rr)
            {
                MessageBox.Show(rr.Message);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up an active customer of type 'owner' with the given user name and password and
        /// enables the tabs according to the result.
        /// </summary>
        private void ActiveModule(string userName, string password, string conStringWeb)
        {
            DataTable td = new DataTable();
            td = Public.DBManagement.MainAction.PublicSelectWithConString(@"select * from customers where type = 'owner' and username = '" + SqlText(userName) + "' and password = '" + SqlText(password) + "' and active = 1", conStringWeb);
            // Only the first matching row is used for ownerPK.
            if (td.Rows.Count > 0)
            {
                this.ownerPK = Convert.ToInt64(td.Rows[0]["pk"]);
                // When a match is found, superTabItem1, superTabItem2 and superTabItem4 are all
                // enabled.
                this.superTabControl1.Tabs["superTabItem1"].Enabled = true;
                this.superTabControl1.Tabs["superTabItem2"].Enabled = true;
                this.superTabControl1.Tabs["superTabItem4"].Enabled = true;
            }
            else
            {
                // Without a match only superTabItem1 stays usable; ownerPK is not reset here, so
                // it keeps any value from an earlier successful call.
                this.superTabControl1.Tabs["superTabItem1"].Enabled = true;
                this.superTabControl1.Tabs["superTabItem2"].Enabled = false;
                this.superTabControl1.Tabs["superTabItem4"].Enabled = false;
            }
        }
        /// <summary>
        /// Loads the product in grid1's current row into the detail controls, ticks its groups,
        /// models and properties, and downloads its images.
        /// </summary>
        private void Grid1_Select()
        {
            // Any exception, including a null CurrentCell when grid1 has no current row, ends the
            // whole load and is shown in a message box.
            try
            {
                // Clears every previous tick and highlight in the group and model grids before
                // marking the ones that belong to this product.
                for (int i = 0; i < this.grid3.Rows.Count; i++)
                {
                    this.grid3["tik3", i].Value = false;
                    this.grid3.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }

                for (int i = 0; i < this.grid7.Rows.Count; i++)
                {
                    this.grid7["tik7", i].Value = false;
                    this.grid7.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                // Each dropdown is reset to its first item inside its own empty catch, so a
                // failure on one list skips neither the others nor the load below.
                try
                {
                    this.radDropDownList3.SelectedIndex = 0;
                }
                catch { }

                try
                {
                    this.radDropDownList4.SelectedIndex = 0;
                }
                catch { }

                try
                {
                    this.radDropDownList10.SelectedIndex = 0;
                }
                catch { }



                DataTable d = new DataTable();
                // The left join gives one row per image of the product, or a single row with null
                // image columns when it has no image; the product fields are read from row 0.
                d = Public.DBManagement.MainAction.PublicSelectWithConString("select productImages.pk as imagePK,* from products left join productImages on products.pk = productImages.productPK where products.pk = " + this.grid1["pkWeb", this.grid1.CurrentCell.RowIndex].Value, conStringWeb);
                if (d.Rows.Count > 0)
                {

                    // Active is compared as text, so only a value whose string form is "1" ticks
                    // the checkbox.
                    if (d.Rows[0]["active"].ToString() == "1")
                    {
                        this.checkBox1.Checked = true;
                    }
                    else
                    {
                        this.checkBox1.Checked = false;
                    }

                    // textBox8 is emptied for each newly selected product.
                    this.textBox8.Text = string.Empty;
                    this.label20.Text = d.Rows[0]["name"].ToString();
                    this.nTextBox1.Text = d.Rows[0]["Price"].ToString();
                    this.nTextBox2.Text = d.Rows[0]["Percent"].ToString();

                    this.textBox6.Text = d.Rows[0]["shortDescription"].ToString();
                    this.textBox7.Text = d.Rows[0]["longDescription"].ToString();
                    this.textBox13.Text = d.Rows[0]["englishName"].ToString();
                    this.textBox14.Text = d.Rows[0]["ersal"].ToString();
                    this.textBox15.Text = d.Rows[0]["quarantee"].ToString();

                    // Clears the image state of the previous product before new images are added.
                    this.deletedProductImagesWebPK.Clear();
                    this.deletedProductImagesWebFileName.Clear();
                    this.ProductImages.Rows.Clear();
                    this.radListView1.Items.Clear();

                    // Selects the dropdown item whose Tag equals the product's country code; if
                    // none matches, the index stays at the 0 set in the reset above.
                    for (int i = 0; i < this.radDropDownList3.Items.Count; i++)
                    {
                        if (radDropDownList3.Items[i].Tag.ToString() == d.Rows[0]["countryCode"].ToString())
                        {
                            this.radDropDownList3.SelectedIndex = i;
                            break;
                        }
                    }
                    // Same matching for the type code against the Tag values loaded by
                    // Rad4_Refresh.
                    for (int i = 0; i < this.radDropDownList4.Items.Count; i++)
                    {
                        if (radDropDownList4.Items[i].Tag.ToString() == d.Rows[0]["typeCode"].ToString())
                        {
                            this.radDropDownList4.SelectedIndex = i;
                            break;
                        }
                    }
                    // Same matching for the brand code in radDropDownList10.
                    for (int i = 0; i < this.radDropDownList10.Items.Count; i++)
                    {
                        if (radDropDownList10.Items[i].Tag.ToString() == d.Rows[0]["brandCode"].ToString())
                        {
                            this.radDropDownList10.SelectedIndex = i;
                            break;
                        }
                    }

                    // Marks every grid7 row whose model code, kept in the cell Tag by
                    // Grid7_Refresh, appears in productToModel.
                    DataTable dtModel = new DataTable();
                    dtModel = Public.DBManagement.MainAction.PublicSelectWithConString("select * from productToModel where productPK = " + this.grid1["pkWeb", this.grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (dtModel.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtModel.Rows.Count; i++)
                        {
                            for (int j = 0; j < this.grid7.Rows.Count; j++)
                            {
                                if (dtModel.Rows[i]["modelCode"].ToString() == this.grid7["modelCode7", j].Tag.ToString())
                                {
                                    this.grid7["tik7", j].Value = true;
                                    this.grid7.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                                    // Moving CurrentCell makes the grid show that row, so after
                                    // the loop the last matched model is current.
                                    this.grid7.CurrentCell = this.grid7["modelCode7", j];
                                }
                            }
                        }
                    }

                    // Marks every grid3 row whose pkWeb3 value equals a group2PK linked to the
                    // product in productToGroup.
                    DataTable dtGroup2 = new DataTable();
                    dtGroup2 = Public.DBManagement.MainAction.PublicSelectWithConString("select * from productToGroup where productPK = " + this.grid1["pkWeb", this.grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (dtGroup2.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtGroup2.Rows.Count; i++)
                        {
                            for (int j = 0; j < this.grid3.Rows.Count; j++)
                            {
                                if (dtGroup2.Rows[i]["group2PK"].ToString() == this.grid3["pkWeb3", j].Value.ToString())
                                {
                                    this.grid3["tik3", j].Value = true;
                                    this.grid3.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                                }
                            }
                        }
                    }

                    // The property rows for this product are compared with grid4, whose rows are
                    // matched by their pk4 value.
                    DataTable dtProperty = new DataTable();
                    dtProperty = Public.DBManagement.MainAction.PublicSelectWithConString("select * from ProductToProperty where productPK = " + this.grid1["pkWeb", this.grid1.CurrentCell.RowIndex].Value, conStringWeb);
                    if (this.grid4.Rows.Count > 0)
                    {
                        // Each grid4 row is first reset to white, Tag "0" and an empty value, so
                        // properties from the previous product don't remain.
                        for (int j = 0; j < this.grid4.Rows.Count; j++)
                        {
                            this.grid4["mainProperty4", j].Style.BackColor = System.Drawing.Color.White;
                            this.grid4["mainProperty4", j].Tag = "0";
                            this.grid4["value4", j].Value = string.Empty;

                            for (int i = 0; i < dtProperty.Rows.Count; i++)
                            {
                                // The first property record matching the row fills the value and
                                // then stops the inner loop.
                                if (dtProperty.Rows[i]["propertyPK"].ToString() == this.grid4["pk4", j].Value.ToString())
                                {
                                    // A main property is shown in green and its Tag becomes the
                                    // integer 1, while the reset above uses the string "0".
                                    if (dtProperty.Rows[i]["mainProperty"].ToString() == "1")
                                    {
                                        this.grid4["mainProperty4", j].Style.BackColor = System.Drawing.Color.Green;
                                        this.grid4["mainProperty4", j].Tag = 1;
                                    }

                                    this.grid4["value4", j].Value = dtProperty.Rows[i]["name"].ToString();
                                    break;
                                }
                            }
                        }
                    }

                    // Goes through every joined row; a row with an empty fileName, as in the
                    // product-without-image case, adds no image.
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        this.deletedProductImagesWebFileName.Add(d.Rows[i]["fileName"].ToString());
                        if (d.Rows[i]["fileName"].ToString().Length > 0)
                        {
                            CommonHelpers r = new CommonHelpers();
                            byte[] imgDatas = r.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder + "/wwwroot/products/" + d.Rows[i]["fileName"].ToString(), ftpUserName, ftpPassword);
                            // A thumbnail is added only when the download returned data, but the
                            // ProductImages row below is added in either case, so the list view
                            // can hold fewer items than the table.
                            if (imgDatas != null)
                            {
                                System.Drawing.Image actualImage = CommonHelpers.ConvertByteArrayToImage(imgDatas);
                                ListViewDataItem r1 = new ListViewDataItem();
                                // Every thumbnail is scaled to 180 by 180 to match the item size.
                                this.radListView1.ItemSize = new System.Drawing.Size(180, 180);
                                r1.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                                r1.Image = resizeImage(actualImage, new System.Drawing.Size(180, 180));
                                this.radListView1.Items.Add(r1);
                            }

                            DataRow newRow = this.ProductImages.NewRow();
                            // index keeps the position i in the joined result; with images a.jpg
                            // and b.jpg in rows 0 and 1, the table gets index 0 and 1.
                            newRow["index"] = i;
                            newRow["status"] = string.Empty;
                            newRow["fileName"] = d.Rows[i]["fileName"].ToString();
                            // imagepk comes from the join alias and fills the long-typed pkweb
                            // column; the status starts empty.
                            newRow["pkweb"] = d.Rows[i]["imagepk"].ToString();
                            newRow["alttext"] = d.Rows[i]["alttext"].ToString();
                            // The raw downloaded bytes are kept, and they are null when the
                            // download returned null.
                            newRow["image"] = imgDatas;
                            this.ProductImages.Rows.Add(newRow);
                        }
                    }
                }
            }
            catch (Exception ff)
            {
                MessageBox.Show(ff.Message);
            }
        }
        /// <summary>
        /// Draws the image into a new Bitmap of exactly the given size, so the aspect ratio is not
        /// kept: a 360x180 picture becomes 180x180 stretched. The caller owns the returned bitmap.
        /// </summary>
        public static Image resizeImage(Image imgToResize, Size size)
        {
            return (Image)new Bitmap(imgToResize, size);
        }
        /// <summary>
        /// Reloads grid3 with one row per second-level product group, together with the name of its
        /// first-level parent.
        /// </summary>
        private void Grid3_Refresh()
        {
            try
            {
                // Does nothing until Setting_Load has set the web connection string.
                if (this.conStringWeb != string.Empty)
                {
                    this.grid3.Rows.Clear();
                    DataTable d = new DataTable();
                    // The inner join leaves out any first-level group that has no children, and
                    // since there is no ORDER BY the rows come in the order the database returns
                    // them.
                    d = Public.DBManagement.MainAction.PublicSelectWithConString("select productGroups2.name as group2Name,productGroups1.name as group1Name,productGroups2.pk as group2PK, * from productGroups1 inner join productGroups2 on productGroups2.group1PK = productGroups1.pk", conStringWeb);
                    if (d.Rows.Count > 0)
                    {
                        this.grid3.Rows.Add(d.Rows.Count);
                        for (int i = 0; i < d.Rows.Count; i++)
                        {
                            // pkweb3 holds group2PK, the value Grid1_Select compares with
                            // productToGroup.group2PK.
                            this.grid3["pkweb3", i].Value = d.Rows[i]["group2PK"];
                            this.grid3["group1_3", i].Value = d.Rows[i]["group1Name"].ToString();
                            this.grid3["group2_3", i].Value = d.Rows[i]["group2Name"].ToString();
                        }
                    }
                }
            }
            catch (Exception rr)
            {
                MessageBox.Show(rr.Message);
            }
        }
        /// <summary>
        /// Prepares the image table, reads the stored web settings for the current fpCode, and, in
        /// the configured branch, sets up connections, checks the owner login and loads the grids,
        /// then fills the lookup dropdowns.
        /// </summary>
        private void Setting_Load(object sender, EventArgs e)
        {
            // The column check keeps a second load from adding columns that already exist, which
            // DataTable would reject as duplicate names.
            if (this.ProductImages.Columns.Count == 0)
            {
                this.ProductImages.Columns.Add("index", typeof(int));
                this.ProductImages.Columns.Add("fileName", typeof(string));
                this.ProductImages.Columns.Add("status", typeof(string));
                this.ProductImages.Columns.Add("pkweb", typeof(long));
                this.ProductImages.Columns.Add("image", typeof(byte[]));
                this.ProductImages.Columns.Add("alttext", typeof(string));
            }
            DataTable d = new DataTable();
            // Reads the local settings row for the current fpCode; without one, none of the web
            // fields is set.
            d = Public.DBManagement.MainAction.PublicSelect("select * from settingDalriRia where fpCode = " + Public.PublicVars.fpCode);
            if (d.Rows.Count > 0)
            {
                // GetDalriRiaConString is called first so that publicConStringDalriRia holds the
                // current value when it is copied.
                Public.PublicVars.GetDalriRiaConString();
                this.conStringWeb = Public.PublicVars.publicConStringDalriRia;
                // Only this senf value sets the FTP and database fields and loads the grids; for
                // any other value conStringWeb is still set, but the FTP and database fields keep
                // their defaults.
                if (Public.PublicVars.publicDalriRiaSenf == "lanrobex")
                {
                    this.ftpFolder = "httpdocs";
                    this.ftpHost = Public.PublicVars.webFtpHost;
                    this.ftpUserName = Public.PublicVars.webFtpUser;
                    this.ftpPassword = Public.PublicVars.webFtpPassword;
                    this.dbIP = ".";
                    this.dbPassword = System.Configuration.ConfigurationManager.AppSettings["webDbPassword"] ?? string.Empty;
                    this.dbUserName = System.Configuration.ConfigurationManager.AppSettings["webDbUser"] ?? string.Empty;
                    this.dbName = System.Configuration.ConfigurationManager.AppSettings["webDbName"] ?? string.Empty;
                    // Shows the stored login and database details so the user can see and change
                    // them.
                    this.textBox4.Text = d.Rows[0]["username"].ToString();
                    this.textBox3.Text = d.Rows[0]["password"].ToString();
                    this.textBox5.Text = d.Rows[0]["dbName"].ToString();
                    this.ipAddressInput1.Text = d.Rows[0]["ip"].ToString();

                    // Selects the radDropDownList2 item whose Tag equals the stored senf; the list
                    // must already hold its items at this point.
                    for (int i = 0; i < this.radDropDownList2.Items.Count; i++)
                    {
                        if (this.radDropDownList2.Items[i].Tag.ToString() == d.Rows[0]["senf"].ToString())
                        {
                            this.radDropDownList2.SelectedIndex = i;
                            break;
                        }
                    }

                    // Checks the stored credentials against the web customers table, which sets
                    // ownerPK and the enabled tabs before the grids are loaded.
                    ActiveModule(d.Rows[0]["username"].ToString(), d.Rows[0]["password"].ToString(), conStringWeb);

                    // Each load step has its own empty catch so that one failing step does not
                    // stop the others.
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

            // These run whether or not a settings row was found; with an empty conStringWeb their
            // own catch blocks absorb any failure.
            Rad1_Refresh();
            Rad3_Refresh();
            Rad4_Refresh();
            Rad10_Refresh();
        }

        /// <summary>
        /// Adds one grid7 row per brand/model pair from the web database, ordered by brand name and
        /// then model name.
        /// </summary>
        private void Grid7_Refresh()
        {
            try
            {
                DataTable d = new DataTable();
                // Uses an instance of MainAction and its PublicSelectThread method, unlike the
                // static selects used elsewhere.
                Public.DBManagement.MainAction main = new Public.DBManagement.MainAction();
                d = main.PublicSelectThread("select model.code as modelCode,model.name as modelName,brand.code as brandCode,brand.name as brandName from brand inner join model on brand.code = model.brandCode order by brand.name,model.name", this.conStringWeb);
                if (d.Rows.Count > 0)
                {
                    // Rows are appended without clearing, so calling this again adds the pairs a
                    // second time.
                    this.grid7.Rows.Add(d.Rows.Count);
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        // Each cell shows a name and keeps the matching code in its Tag;
                        // Grid1_Select compares modelCode7's Tag with productToModel.modelCode.
                        this.grid7["brandcode7", i].Tag = d.Rows[i]["brandCode"].ToString();
                        this.grid7["brandcode7", i].Value = d.Rows[i]["brandName"].ToString();
                        this.grid7["modelcode7", i].Tag = d.Rows[i]["modelCode"].ToString();
                        this.grid7["modelcode7", i].Value = d.Rows[i]["modelName"].ToString();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills radDropDownList3 with countries from the web database; each item shows the name
        /// and keeps the code in Tag, which Grid1_Select matches against countryCode.
        /// </summary>
        private void Rad3_Refresh()
        {
            try
            {
                DataTable d = new DataTable();
                Public.DBManagement.MainAction main = new Public.DBManagement.MainAction();
                d = main.PublicSelectThread("select * from ProductCountry order by name", this.conStringWeb);
                if (d.Rows.Count > 0)
                {
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        RadListDataItem r = new RadListDataItem();
                        r.Text = d.Rows[i]["name"].ToString();
                        r.Value = d.Rows[i]["name"].ToString();
                        r.Tag = d.Rows[i]["code"].ToString();
                        // Items are appended without clearing, and any failure is swallowed
                        // silently.
                        this.radDropDownList3.Items.Add(r);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills radDropDownList4 with product types in the same way; the Tag code is matched
        /// against typeCode in Grid1_Select.
        /// </summary>
        private void Rad4_Refresh()
        {
            try
            {
                DataTable d = new DataTable();
                Public.DBManagement.MainAction main = new Public.DBManagement.MainAction();
                d = main.PublicSelectThread("select * from ProductType order by name", this.conStringWeb);
                if (d.Rows.Count > 0)
                {
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        RadListDataItem r = new RadListDataItem();
                        r.Text = d.Rows[i]["name"].ToString();
                        r.Value = d.Rows[i]["name"].ToString();
                        r.Tag = d.Rows[i]["code"].ToString();
                        // As with the countries, items are appended without clearing and errors
                        // are swallowed silently.
                        this.radDropDownList4.Items.Add(r);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
