/*
 * Moves product data between the local accounting database and a web shop database for the Setting
 * form. It pushes local products to the web products table, saves one web product's fields, links,
 * properties and images, and stores the shop connection settings. PublicSelect, PublicIUD and
 * PublicVars.publicConString go to the local database, while the WithConString calls and the
 * DalriRia record classes take conStringWeb. grid1 lists web products, and the pkweb cell of its
 * current row names the product that the detail save and the image actions work on; Grid1_Select
 * is called after a row change and after a save. Image edits wait in the ProductImages table,
 * marked "new" or "delete", and reach the FTP server and the database only when buttonX5 is
 * clicked.
 */
using DBManagement = Public.DBManagement;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using Newtonsoft.Json;
using System.IO;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Windows.Forms;
using Stimulsoft.Report;
using Public;

namespace Customization.WordPress
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Fills radDropDownList10 with the web shop brands, ordered by name. Each item shows the
        /// brand name and keeps the brand code in Tag, which buttonX5_Click writes as brandCode.
        /// Items are added without clearing the list first, so each call appends the full list
        /// again. Any error is swallowed, which leaves the list as it was.
        /// </summary>
        private void Rad10_Refresh()
        {
            try
            {
                //------------------------------------------
                DataTable dtbl = new DataTable();
                // Unlike the static MainAction calls further down, this query goes through an
                // instance method and is given the web connection string.
                Public.DBManagement.MainAction mainAction = new Public.DBManagement.MainAction();
                dtbl = mainAction.PublicSelectThread("select * from ProductBrand order by name", conStringWeb);
                if (dtbl.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem item = new Telerik.WinControls.UI.RadListDataItem();
                        item.Text = dtbl.Rows[i]["name"].ToString();
                        item.Value = dtbl.Rows[i]["name"].ToString();
                        item.Tag = dtbl.Rows[i]["code"].ToString();
                        radDropDownList10.Items.Add(item);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Loads the product list and nothing else; the brand list is filled separately by
        /// Rad10_Refresh.
        /// </summary>
        private void LoadInfo()
        {
            Grid1_Refresh();
        }

        /// <summary>
        /// Runs on the worker thread. It passes the connection and FTP details through static
        /// fields of UpdateDalriRia, so they must be set before DoUpdate and are shared by any other
        /// user of that class. The FTP base ends in /wwwroot/.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Public.UpdateDalriRia.conString = this.conStringWeb;
            Public.UpdateDalriRia.ftpUserName = this.ftpUserName;
            Public.UpdateDalriRia.ftpPassword = this.ftpPassword;
            Public.UpdateDalriRia.ftpHost = "ftp://"+this.ftpHost+"/"+this.ftpFolder+"/wwwroot/";
            Public.UpdateDalriRia.DoUpdate();
        }

        /// <summary>
        /// Pushes local products (type 1, current fpCode) into the web products table. Local and
        /// web rows are matched on local pk = web pkHesabdari. A matched row is updated only when
        /// the price, name or serial differ. An unmatched row is inserted as active and owned by
        /// ownerPK. Web products with no local match are left alone. If there are no local rows,
        /// nothing runs and no success message appears.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtblWeb = new DataTable();
                // Loads every web product once, so the match below is a linear scan over this
                // table for each local row.
                dtblWeb = Public.DBManagement.MainAction.PublicSelectWithConString("select * from products ", this.conStringWeb);
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from products where type = 1 and fpCode = " + PublicVars.fpCode + "");
                if (dt.Rows.Count > 0)
                {
                    bool isExist = false;
                    int index = 0;
                    this.progressBar1.Visible = true;
                    // Value goes from 0 up to Count - 1, so the bar never quite fills before it is
                    // hidden.
                    this.progressBar1.Maximum = dt.Rows.Count;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        this.progressBar1.Value = i;
                        isExist = false;
                        for (int j = 0; j < dtblWeb.Rows.Count; j++)
                        {
                            // A DBNull in either key makes Convert.ToInt64 throw, which ends the
                            // whole sync at the catch below. Rows already written stay written.
                            if (Convert.ToInt64(dtblWeb.Rows[j]["pkHesabdari"]) == Convert.ToInt64(dt.Rows[i]["pk"]))
                            {
                                isExist = true;
                                index = j;
                                break;
                            }
                        }
                        if (isExist) /*--UPDATE PRODUCTS - MINE TO WEB--*/
                        {
                            // Local minForooshPrice is compared with the web Price column, while
                            // local serialNo is compared with the web serial column.
                            if (!(Convert.ToDouble(dt.Rows[i]["minForooshPrice"]) == Convert.ToDouble(dtblWeb.Rows[index]["Price"]) && dt.Rows[i]["name"].ToString() == dtblWeb.Rows[index]["name"].ToString() && dt.Rows[i]["serialNo"].ToString() == dtblWeb.Rows[index]["serial"].ToString()))
                            {
                                double price = 0;
                                // A web row whose own minForooshPrice is 0 takes the local price.
                                // Otherwise its existing Price is kept and only name and serial
                                // change. For example, with local 120, web Price 100 and web
                                // minForooshPrice 0, Price becomes 120; if web minForooshPrice
                                // were 5, Price would stay 100.
                                if (Convert.ToDouble(dtblWeb.Rows[index]["minForooshPrice"]) == 0)
                                {
                                    price = Convert.ToDouble(dt.Rows[i]["minForooshPrice"]);
                                }
                                else
                                {
                                    price = Convert.ToDouble(dtblWeb.Rows[index]["Price"]);
                                }
                                // The invariant culture makes the decimal separator a period
                                // whatever the UI culture. Single quotes in the text values are
                                // doubled to fit inside the SQL literals.
                                Public.DBManagement.MainAction.PublicIUDWithConString("update products set Price = " + price.ToString(CultureInfo.InvariantCulture) + ",name = '" + dt.Rows[i]["name"].ToString().Replace("'", "''") + "',serial = '" + dt.Rows[i]["serialNo"].ToString().Replace("'", "''") + "' where pkhesabdari = " + dtblWeb.Rows[index]["pkhesabdari"] + "", this.conStringWeb);
                            }

                        }
                        else/*--INSERT PRODUCTS - MINE TO WEB--*/
                        {
                            // Products is filled through static fields, so Reset clears the
                            // previous row's values before this row's values are set.
                            Public.DBManagement.MainDB.DalriRia.Products.Reset();
                            Public.DBManagement.MainDB.DalriRia.Products.Products_active = 1;
                            Public.DBManagement.MainDB.DalriRia.Products.Products_code = Convert.ToInt64(dt.Rows[i]["code"]);
                            Public.DBManagement.MainDB.DalriRia.Products.Products_fpCode = PublicVars.fpCode;
                            Public.DBManagement.MainDB.DalriRia.Products.Products_name = dt.Rows[i]["name"].ToString();
                            Public.DBManagement.MainDB.DalriRia.Products.Products_pkHesabdari = Convert.ToInt64(dt.Rows[i]["pk"]);
                            Public.DBManagement.MainDB.DalriRia.Products.Products_serial = dt.Rows[i]["serialNo"].ToString();
                            Public.DBManagement.MainDB.DalriRia.Products.Products_owner = this.ownerPK;
                            Public.DBManagement.MainDB.DalriRia.Products.Insert(conStringWeb);
                        }
                    }
                    this.progressBar1.Visible = false;
                    Grid1_Refresh();
                    CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Ticks and highlights only the rows the search box leaves visible; hidden rows keep their
        /// state.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (this.grid1.Rows[i].Visible)
                {
                    this.grid1["tik", i].Value = true;
                    this.grid1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Stores the shop connection settings for the current fpCode in settingDalriRia, the row
        /// Setting_Load reads back: it updates the existing row or inserts one, then keeps the
        /// trade picked in radDropDownList2 (senf). The update is quoted by hand, while the insert
        /// goes through SettingDalriRia with the untrimmed-escape values.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtbl = new DataTable();
                // The existing row for this fpCode decides between the hand-written update and the
                // insert below.
                dtbl = Public.DBManagement.MainAction.PublicSelect("select * from settingDalriRia where fpCode = " + PublicVars.fpCode);
                if (dtbl.Rows.Count > 0)
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingDalriRia set username = '" + textBox4.Text.Trim().Replace("'", "''") + "',password = '" + textBox3.Text.Trim().Replace("'", "''") + "',dbName = '" + textBox5.Text.Trim().Replace("'", "''") + "',ip = '" + ipAddressInput1.Text.Trim().Replace("'", "''") + "' where fpCode = " + PublicVars.fpCode + "");
                }
                else
                {
                    DBManagement.MainDB.SettingDalriRia settingWP = new Public.DBManagement.MainDB.SettingDalriRia();
                    settingWP.Reset();
                    settingWP.fpCode = PublicVars.fpCode;
                    settingWP.userName = textBox4.Text.Trim();
                    settingWP.password = textBox3.Text.Trim();
                    settingWP.ip = ipAddressInput1.Text.Trim();
                    settingWP.dbName = textBox5.Text.Trim();
                    // The insert goes to the local database, the same one the select above reads.
                    settingWP.Insert(PublicVars.publicConString);
                }
                // Runs after either branch, so a newly inserted row gets its senf too. If no trade
                // is selected, SelectedItem is null and the exception ends up in the message box
                // after the credentials are already saved.
                Public.DBManagement.MainAction.Execute("update settingDalriRia set senf = @senf where fpCode = @fpCode", PublicVars.publicConString, "@senf", this.radDropDownList2.SelectedItem.Tag, "@fpCode", PublicVars.fpCode);
                CommonHelpers.SuccessMessage();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void textBox1_EnabledChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_Enter(object sender, EventArgs e)
        {

        }

        private void textBox2_Enter(object sender, EventArgs e)
        {

        }

        private void textBox2_Leave(object sender, EventArgs e)
        {

        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Return is caught here but does nothing.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                
            }
        }

        /// <summary>
        /// Return in textBox2 moves focus to the save button buttonX1.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonX1.Focus();
            }
        }

        /// <summary>
        /// Saves the product in the current grid1 row to the web database in steps: the product
        /// fields, then its model, group and property links, then image deletes, image uploads and
        /// alt texts. It then calls Grid1_Select. Each step writes straight away, so an exception
        /// partway through leaves the earlier steps stored and skips the rest.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            try
            {
                long active = 0;
                if (checkBox1.Checked)
                {
                    active = 1;
                }
                int productImageScale = 0;
                int productLogoScale = 0;
                int productImageQuality = 0;
                bool productHasLogo = false;
                DataTable dtblsetting = new DataTable();
                // Image settings come from the first row of the web setting table. When the table
                // is empty, or a value is 0, the defaults 600 (image scale), 50 (logo scale) and
                // 50 (quality) are used.
                dtblsetting = Public.DBManagement.MainAction.PublicSelectWithConString("select productHasLogo,productLogoScale,productImageScale,productImageQuality from setting", this.conStringWeb);
                if (dtblsetting.Rows.Count == 0)
                {
                    productImageScale = 600;
                    productLogoScale = 50;
                    productImageQuality = 50;
                    productHasLogo = false;
                }
                else
                {
                    // Convert.ToInt16 throws on values above 32767 or on DBNull, which ends the
                    // save before the product is touched.
                    productImageScale = Convert.ToInt16(dtblsetting.Rows[0]["productImageScale"]);
                    productLogoScale = Convert.ToInt16(dtblsetting.Rows[0]["productLogoScale"]);
                    productImageQuality = Convert.ToInt16(dtblsetting.Rows[0]["productImageQuality"]);
                    productHasLogo = Convert.ToBoolean(dtblsetting.Rows[0]["productHasLogo"]);
                    if (productImageScale == 0){productImageScale = 600;}
                    if (productLogoScale == 0){productLogoScale = 50;}
                    if (productImageQuality == 0){productImageQuality = 50;}
                }

                // NumericLiteral runs while this string is built, so an empty or non-numeric price
                // or percent throws before any write. The three drop-down Tags are inserted
                // unquoted. Any of the three with no selection gives a null SelectedItem and an
                // exception.
                Public.DBManagement.MainAction.PublicIUDWithConString("update products set active = " + active + ", [percent] = " + NumericLiteral(this.nTextBox2.SimpleText) + ", Price = " + NumericLiteral(this.nTextBox1.SimpleText) + ", shortDescription = '" + textBox6.Text.Trim().Replace("'", "''") + "',longDescription = '" + textBox7.Text.Trim().Replace("'", "''") + "',englishName = '" + textBox13.Text.Trim().Replace("'", "''") + "',ersal = '" + textBox14.Text.Trim().Replace("'", "''") + "',quarantee = '" + textBox15.Text.Trim().Replace("'", "''") + "',countryCode = " + this.radDropDownList3.SelectedItem.Tag + ",typeCode = " + this.radDropDownList4.SelectedItem.Tag + ",brandCode = " + this.radDropDownList10.SelectedItem.Tag + " where pk = " + this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value + "", conStringWeb);
                // Links are replaced by delete-then-insert, so the ticked rows of grid7 become the
                // full set. An error inside the loop leaves only the links inserted so far.
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductToModel where productPK = " + this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value + "", this.conStringWeb);
                for (int i = 0; i < this.grid7.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(this.grid7["tik7", i].Value))
                    {
                        // ProductToModel is a fresh instance for each row, unlike the static-field
                        // record classes used below.
                        Public.DBManagement.MainDB.DalriRia.ProductToModel productToModel = new Public.DBManagement.MainDB.DalriRia.ProductToModel();
                        productToModel.productPK = Convert.ToInt64(this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value);
                        // The model code is read from the cell's Tag, not its Value.
                        productToModel.modelCode = Convert.ToInt64(this.grid7["modelCode7", i].Tag);
                        productToModel.Insert(this.conStringWeb);
                    }
                }
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductToGroup where productPK = " + this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value + "", this.conStringWeb);
                for (int i = 0; i < this.grid3.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(this.grid3["tik3", i].Value))
                    {
                        // ProductToGroup is filled through static fields, so Reset comes first for
                        // each ticked group.
                        Public.DBManagement.MainDB.DalriRia.ProductToGroup.Reset();
                        Public.DBManagement.MainDB.DalriRia.ProductToGroup.ProductToGroup_group2PK = Convert.ToInt64(this.grid3["pkWeb3", i].Value);
                        Public.DBManagement.MainDB.DalriRia.ProductToGroup.ProductToGroup_productPK = Convert.ToInt64(this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value);
                        Public.DBManagement.MainDB.DalriRia.ProductToGroup.Insert(this.conStringWeb);
                    }
                }
                int i2 = 0;
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductToProperty where productPK = " + this.grid1["pkWeb", this.grid1.CurrentCell.RowIndex].Value + "", this.conStringWeb);
                for (i2 = 0; i2 < this.grid4.Rows.Count; i2++)
                {
                    // Only rows with a value are stored. A value of only spaces passes the empty
                    // check and is stored as an empty name after Trim.
                    if (this.grid4["value4", i2].Value != null)
                    {
                        if (this.grid4["value4", i2].Value.ToString() != string.Empty)
                        {
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.Reset(); 
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.ProductToProperty_name = this.grid4["value4", i2].Value.ToString().Trim();
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.ProductToProperty_productPK = Convert.ToInt64(this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value);
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.ProductToProperty_propertyPK = Convert.ToInt64(this.grid4["pk4", i2].Value);
                            // The main-property key is read from the cell's Tag, while the
                            // property pk comes from the pk4 Value.
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.ProductToProperty_mainProperty = Convert.ToInt64(this.grid4["mainProperty4", i2].Tag);
                            Public.DBManagement.MainDB.DalriRia.ProductToProperty.Insert(this.conStringWeb);
                        }
                    }
                }

                // Rows marked for deletion are removed from the FTP products folder and then from
                // the database. A failed FTP delete is ignored. A failed database delete is shown
                // but does not stop the loop.
                for (i2 = 0; i2 < this.ProductImages.Rows.Count; i2++)
                {
                    if (this.ProductImages.Rows[i2]["status"].ToString() == "delete")
                    {
                        CommonHelpers commonHelpers = new CommonHelpers();
                        try
                        {
                            commonHelpers.DeleteFileFTP("ftp://" + this.ftpHost + "/" + this.ftpFolder + "/wwwroot/products/", this.ProductImages.Rows[i2]["filename"].ToString(), this.ftpUserName, this.ftpPassword);
                        }
                        catch { }
                        try
                        {
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductImages where pk = " + this.ProductImages.Rows[i2]["pkweb"] + "", this.conStringWeb);
                        }
                        catch (Exception exp) { MessageBox.Show(exp.Message); }
                    }
                }
                for (i2 = 0; i2 < this.ProductImages.Rows.Count; i2++)
                {
                    if (this.ProductImages.Rows[i2]["status"].ToString() == "new")
                    {
                        Public.DBManagement.MainDB.DalriRia.ProductImages.Reset();
                        Public.DBManagement.MainDB.DalriRia.ProductImages.ProductImages_address = "products";
                        // The real file name depends on the new row's pk, so a placeholder "0" is
                        // written first and replaced below.
                        Public.DBManagement.MainDB.DalriRia.ProductImages.ProductImages_fileName = "0";
                        Public.DBManagement.MainDB.DalriRia.ProductImages.ProductImages_altText = this.ProductImages.Rows[i2]["alttext"].ToString();
                        Public.DBManagement.MainDB.DalriRia.ProductImages.ProductImages_productPK = Convert.ToInt64(this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value);
                        Public.DBManagement.MainDB.DalriRia.ProductImages.Insert(this.conStringWeb);
                        CommonHelpers commonHelpers = new CommonHelpers();
                        // maxNumber - 1 is taken as the pk of the row just inserted. For example,
                        // if maxNumber returns 58 and the picked file was "C:\a\b.jpg", the row is
                        // pk 57 and the file becomes "57.jpg".
                        long maxNumber = CommonHelpers.maxNumberWithConString("pk", "ProductImages", this.conStringWeb);
                        Public.DBManagement.MainAction.PublicIUDWithConString("update ProductImages set fileName = '" + (maxNumber - 1) + System.IO.Path.GetExtension(this.ProductImages.Rows[i2]["fileName"].ToString()) + "' where pk = " + (maxNumber - 1) + "", this.conStringWeb);
                        Image myimage = CommonHelpers.ConvertByteArrayToImage((byte[])this.ProductImages.Rows[i2]["image"]);
                        // The image is resized with productImageScale and compressed with
                        // productImageQuality. The extension of the original file picks the output
                        // format.
                        myimage = CommonHelpers.CustomizeImageSizeWebSiteStore(myimage, productImageScale, "product");
                        //CompressImageFromImage
                        byte[] CompressMyImage = CommonHelpers.CompressImageFromImage(myimage, productImageQuality, System.IO.Path.GetExtension(this.ProductImages.Rows[i2]["fileName"].ToString()));
                        // The upload goes to the products folder under /wwwroot/, the same folder
                        // the delete loop above uses.
                        string result = commonHelpers.UploadFileFTP("ftp://" + this.ftpHost + "/" + this.ftpFolder + "/wwwroot/products/", this.ftpUserName, this.ftpPassword, CompressMyImage, (maxNumber - 1) + System.IO.Path.GetExtension(this.ProductImages.Rows[i2]["fileName"].ToString()));
                        // Status and pkweb are updated before the upload result is checked, so the
                        // alt-text loop below also runs for a row that is then deleted.
                        this.ProductImages.Rows[i2]["status"] = "";
                        this.ProductImages.Rows[i2]["pkweb"] = maxNumber - 1;
                        // Anything other than this exact FTP reply text counts as a failed upload
                        // and removes the new database row.
                        if (result != "226 Transfer complete.\r\n")
                        {
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete productImages where pk = " + (maxNumber - 1) + "", this.conStringWeb);
                        }
                    }
                }
                // Alt text is written for every row. Rows added in this save carry the pk of
                // their new image row.
                for (i2 = 0; i2 < this.ProductImages.Rows.Count; i2++)
                {
                    Public.DBManagement.MainAction.PublicIUDWithConString("update ProductImages set alttext = '" + this.ProductImages.Rows[i2]["alttext"].ToString().Replace("'", "''") + "' where pk = " + this.ProductImages.Rows[i2]["pkweb"] + "", this.conStringWeb);
                }
                Grid1_Select();
                CommonHelpers.SuccessMessage();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Turns a number typed in invariant format into SQL-ready text without grouping. For
        /// example, " 1,250.50 " becomes "1250.50" and "-3" stays "-3". An empty string throws
        /// FormatException, and a null argument throws at Trim.
        /// </summary>
        private static string NumericLiteral(string text)
        {
            return decimal.Parse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Space toggles the tick and the yellow highlight of the current row, then moves to the
        /// next row's code cell so repeated presses tick row after row.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (this.grid1.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(this.grid1["tik", this.grid1.CurrentCell.RowIndex].Value))
                        {
                            this.grid1["tik", this.grid1.CurrentCell.RowIndex].Value = true;
                            this.grid1.Rows[this.grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            this.grid1["tik", this.grid1.CurrentCell.RowIndex].Value = false;
                            this.grid1.Rows[this.grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }
                        try
                        {
                            // On the last row the current cell stays on that row.
                            if (this.grid1.Rows.Count - 1 == this.grid1.CurrentCell.RowIndex)
                            {
                                this.grid1.CurrentCell = this.grid1["code", this.grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                // Setting CurrentCell on a row the search box has hidden throws.
                                // The empty catch keeps the cell where it was.
                                this.grid1.CurrentCell = this.grid1["code", this.grid1.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }

        /// <summary>
        /// KeyUp runs after the grid has already moved its current cell, so Grid1_Select sees the
        /// new row. The move made by Space in grid1_KeyDown does not trigger it.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                Grid1_Select();
            }
        }

        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            Grid1_Select();
        }

        /// <summary>
        /// Stages a picked image for the current product. It adds a 180x180 thumbnail to
        /// radListView1 and a matching "new" row to ProductImages. Nothing is uploaded until
        /// buttonX5_Click.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.ShowDialog();
                // The dialog result is not checked; after Cancel, FileName is empty and nothing is
                // added.
                if (openFileDialog.FileName != string.Empty)
                {
                    Telerik.WinControls.UI.ListViewDataItem dataItem = new Telerik.WinControls.UI.ListViewDataItem();
                    this.radListView1.ItemSize = new System.Drawing.Size(180, 180);
                    dataItem.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                    byte[] imageWindows1 = CommonHelpers.ConvertFileToByte(openFileDialog.FileName);
                    Image imageFile = CommonHelpers.ConvertByteArrayToImage(imageWindows1);
                    dataItem.Image = resizeImage(imageFile, new Size(180, 180));
                    this.radListView1.Items.Add(dataItem);

                    // buttonX6_Click and buttonX8_Click use the list view's SelectedIndex as the
                    // row index into ProductImages. Row i must therefore stay the image shown as
                    // item i.
                    DataRow imageRow = ProductImages.NewRow();
                    imageRow["index"] = this.radListView1.Items.Count - 1;
                    imageRow["status"] = "new";
                    // The full local path is kept only for its extension and for reading the file;
                    // the saved name is built from the new pk.
                    imageRow["fileName"] = openFileDialog.FileName;
                    // alttext is left unset here. DBNull.ToString gives "", so the image is saved
                    // with an empty alt text unless buttonX8 sets one first.
                    imageRow["image"] = imageWindows1;
                    // pkWeb holds the product pk until the save replaces it with the new image
                    // row's pk.
                    imageRow["pkWeb"] = Convert.ToInt64(this.grid1["pkweb", this.grid1.CurrentCell.RowIndex].Value);
                    ProductImages.Rows.Add(imageRow);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// After a Yes on the prompt, marks the selected image for deletion and relabels its list
        /// item. The FTP file and the database row are removed only by the next buttonX5 save.
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radListView1.SelectedIndex != -1)
                {
                    if (this.radListView1.Items.Count > 0)
                    {
                        if (MessageBox.Show("آیا مطمئن به حذف هستید؟. برای اعمال نهایی باید دکمه ثبت را بزنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                        {
                            this.ProductImages.Rows[this.radListView1.SelectedIndex]["status"] = "delete";
                            this.radListView1.Items[this.radListView1.SelectedIndex].Text = "حذف";
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Stores textBox8 as the selected image's alt text. It is written to the database by the
        /// next buttonX5 save.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            if (this.radListView1.SelectedIndex != -1)
            {
                this.ProductImages.Rows[this.radListView1.SelectedIndex]["alttext"] = this.textBox8.Text.Trim();
            }
        }

        /// <summary>
        /// Filters grid1 to rows whose code or name contains the trimmed search text. The match is
        /// case-sensitive, and an empty box shows every row again.
        /// </summary>
        private void productSearchBox_TextChanged(object sender, EventArgs e)
        {
            if (this.productSearchBox.Text == string.Empty)
            {
                for (int i = 0; i < this.grid1.Rows.Count; i++)
                {
                    this.grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed letter is ی, every ی in the box is replaced by ي. Setting
                // Text raises this handler again: that nested call ends in ي, so it just filters,
                // and then this call filters again with the same text.
                if (this.productSearchBox.Text.Substring(this.productSearchBox.Text.Length - 1, 1) == "ی")
                {
                    this.productSearchBox.Text = this.productSearchBox.Text.Replace("ی", "ي");
                    // Puts the caret at the end; the selection length is clipped to zero there.
                    this.productSearchBox.Select(this.productSearchBox.Text.Length, 1);
                }
                for (int i = 0; i < this.grid1.Rows.Count; i++)
                {
                    if (this.grid1["code", i].Value.ToString().Contains(this.productSearchBox.Text.Trim()) || this.grid1["name", i].Value.ToString().Contains(this.productSearchBox.Text.Trim()))
                    {
                        this.grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.grid1.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the tick and highlight only on visible rows, matching the select-all button.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (this.grid1.Rows[i].Visible)
                {
                    this.grid1["tik", i].Value = false;
                    this.grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// The focus handlers below show the focused box in yellow and set it back to white on
        /// leave.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.Yellow;
        }

        private void textBox6_Enter(object sender, EventArgs e)
        {
            this.textBox6.BackColor = Color.Yellow;
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            this.textBox7.BackColor = Color.Yellow;
        }

        private void textBox13_Enter(object sender, EventArgs e)
        {
            this.textBox13.BackColor = Color.Yellow;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.White;
        }

        private void textBox6_Leave(object sender, EventArgs e)
        {
            this.textBox6.BackColor = Color.White;
        }

        private void textBox7_Leave(object sender, EventArgs e)
        {
            this.textBox7.BackColor = Color.White;
        }

        private void textBox13_Leave(object sender, EventArgs e)
        {
            this.textBox13.BackColor = Color.White;
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            this.textBox8.BackColor = Color.Yellow;
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            this.textBox8.BackColor = Color.White;
        }

        private void textBox14_Enter(object sender, EventArgs e)
        {
            textBox14.BackColor = Color.Yellow;
        }

        private void textBox15_Enter(object sender, EventArgs e)
        {
            textBox15.BackColor = Color.Yellow;
        }

        private void textBox15_Leave(object sender, EventArgs e)
        {
            textBox15.BackColor = Color.White;
        }

        private void textBox14_Leave(object sender, EventArgs e)
        {
            textBox14.BackColor = Color.White;
        }

        /// <summary>
        /// Return walks the entry order: nTextBox1, then nTextBox2, then textBox6.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox2.Focus();
            }
        }

        private void ProductsToGroupsBtn_Click(object sender, EventArgs e)
        {
            // Opens the group editor as a modal dialog on the web connection with the fixed name
            // "dalriRia" and this owner.
            Customization.Web.ProductsToGroups frm = new Customization.Web.ProductsToGroups(this.conStringWeb, "dalriRia", ownerPK);
            frm.ShowDialog();
            return;
        }

        /// <summary>
        /// Works like grid1_KeyDown for grid3. The tik3 ticks set here are the groups that
        /// buttonX5_Click links to the product.
        /// </summary>
        private void grid3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (this.grid3.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value))
                        {
                            this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value = true;
                            this.grid3.Rows[this.grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value = false;
                            this.grid3.Rows[this.grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }
                        try
                        {
                            if (this.grid3.Rows.Count - 1 == this.grid3.CurrentCell.RowIndex)
                            {
                                this.grid3.CurrentCell = this.grid3["group1_3", this.grid3.CurrentCell.RowIndex];
                            }
                            else
                            {
                                this.grid3.CurrentCell = this.grid3["group1_3", this.grid3.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = Color.Yellow;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = Color.White;
        }

        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.textBox6.Focus();
            }
        }

        /// <summary>
        /// After a Yes, sets active = 1 on every ticked grid1 row. Rows hidden by the search box
        /// are included, unlike the visible-only tick buttons.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.progressBar1.Visible = true;
                    this.progressBar1.Maximum = this.grid1.Rows.Count;
                    for (int i = 0; i < this.grid1.Rows.Count; i++)
                    {
                        this.progressBar1.Value = i;
                        if (Convert.ToBoolean(this.grid1["tik", i].Value))
                        {
                            Public.DBManagement.MainAction.PublicIUDWithConString("update products set active = 1 where pk = " + this.grid1["pkweb", i].Value + "", this.conStringWeb);
                        }
                    }
                    this.progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Same as toolStripMenuItem1_Click, but writes active = 0 to every ticked row, hidden ones
        /// included.
        /// </summary>
        private void کالاهایانتخابشدهراغیرفعالکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.progressBar1.Visible = true;
                    this.progressBar1.Maximum = this.grid1.Rows.Count;
                    for (int i = 0; i < this.grid1.Rows.Count; i++)
                    {
                        this.progressBar1.Value = i;
                        if (Convert.ToBoolean(this.grid1["tik", i].Value))
                        {
                            Public.DBManagement.MainAction.PublicIUDWithConString("update products set active = 0 where pk = " + this.grid1["pkweb", i].Value + "", this.conStringWeb);
                        }
                    }
                    this.progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }
    }
}
