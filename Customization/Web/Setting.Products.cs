/*
 * Edits a web store's product data and site settings: one product's fields, group links, property
 * values and images, the page tools list, and the site-wide setting row, all through SQL on
 * conStringWeb plus image files in an FTP folder. The product editor works on the row under
 * grid1's current cell, and that row's pkweb value is the product key in every statement. Images
 * are staged in the in-memory ProductImages table and marked "new" or "delete", and nothing
 * reaches the database or FTP server until buttonX5_Click saves. ProductImages row positions line
 * up with radListView1 items, because buttonX7_Click appends to both together and the other
 * handlers index both with the same SelectedIndex. grid1 rows carry a tik flag, shown as a yellow
 * row, which the bulk activate and deactivate menu items read.
 */
using Public;
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using DevComponents.DotNetBar.Controls;
using Public.DBManagement;
using System.Net.NetworkInformation;
using Stimulsoft.Report;
using DevComponents.DotNetBar;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Telerik.WinControls.UI;
using Public.DBManagement.MainDB.Web;

namespace Customization.Web
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Saves the product selected in grid1 in a fixed order: product fields, group links,
        /// property values, removal of images marked for deletion, upload of new images, then alt
        /// texts for every staged image, then a grid reload. Deletions run before uploads, and alt
        /// texts are written last so they reach rows whose pk was only assigned during the upload
        /// step. The steps are separate statements, so an exception in any step leaves the earlier
        /// ones already applied and shows the message from the outer catch.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            try
            {
                // The active column is numeric, so the checkbox becomes 1 or 0 here.
                long published = 0;
                if (checkBox1.Checked) { published = 1; }

                int productImageScale = 0;
                int productLogoScale = 0;
                int productImageQuality = 0;
                bool productHasLogo = false;

                DataTable dt = new DataTable();
                // Only the first setting row is read, and it supplies the resize, logo and
                // compression values for the upload step below.
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select productHasLogo,productLogoScale,productImageScale,productImageQuality from setting",conStringWeb);
                // With no setting row, the fallbacks are 600 for image size, 50 for logo size, 50
                // for quality, and no logo.
                if (dt.Rows.Count == 0)
                {
                    productImageScale = 600;
                    productLogoScale = 50;
                    productImageQuality = 50;
                    productHasLogo = false;
                }
                else
                {
                    // Convert.ToInt16 throws on a DBNull column or a value above 32767, and the
                    // outer catch then stops the whole save before anything is written.
                    productImageScale = Convert.ToInt16(dt.Rows[0]["productImageScale"]);
                    productLogoScale = Convert.ToInt16(dt.Rows[0]["productLogoScale"]);
                    productImageQuality = Convert.ToInt16(dt.Rows[0]["productImageQuality"]);
                    productHasLogo = Convert.ToBoolean(dt.Rows[0]["productHasLogo"]);

                    // A stored 0 counts as unset and gets the same fallback as a missing row, so
                    // image size can never be 0 here.
                    if (productImageScale == 0)
                    {
                        productImageScale = 600;
                    }
                    if (productLogoScale == 0)
                    {
                        productLogoScale = 50;
                    }
                    if (productImageQuality == 0)
                    {
                        productImageQuality = 50;
                    }
                }

                // به روز رسانی کالاها
                string minforooshPrice = Convert.ToDecimal(nTextBox1.SimpleText, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                // The price is parsed with the invariant culture, so the box must use '.' as the
                // decimal point. Text that cannot be parsed throws before this update runs. Quotes
                // in the text fields are doubled so they stay inside the SQL string literals.
                Public.DBManagement.MainAction.PublicIUDWithConString("update products set active = " + published + ", minforooshPrice = " + minforooshPrice + ", shortDescription = '" + textBox6.Text.Trim().Replace("'", "''") + "',longDescription = '" + textBox7.Text.Trim().Replace("'", "''") + "',englishName = '" + textBox13.Text.Trim().Replace("'", "''") + "',ersal = '" + textBox14.Text.Trim().Replace("'", "''") + "',quarantee = '" + textBox15.Text.Trim().Replace("'", "''") + "'  where pk = " + grid1["pkweb", grid1.CurrentCell.RowIndex].Value,conStringWeb);
                
                // ثبت گروه برای کالا
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductToGroup where productPK = " + grid1["pkweb", grid1.CurrentCell.RowIndex].Value,conStringWeb);
                // Group links are rebuilt from scratch: the delete above drops every link for the
                // product, and each checked grid3 row adds one link back. Unchecking every row
                // leaves the product in no group.
                for (int i=0;i<grid3.Rows.Count;i++)
                {
                    if (Convert.ToBoolean(grid3["tik3",i].Value))
                    {
                        // ProductToGroup holds static fields, so Reset clears values left over
                        // from the previous insert before the new ones are set.
                        global::Public.DBManagement.MainDB.Web.ProductToGroup.Reset();
                        global::Public.DBManagement.MainDB.Web.ProductToGroup.ProductToGroup_group2PK = Convert.ToInt64(grid3["pkWeb3", i].Value);
                        global::Public.DBManagement.MainDB.Web.ProductToGroup.ProductToGroup_productPK = Convert.ToInt64(grid1["pkweb", grid1.CurrentCell.RowIndex].Value);
                        global::Public.DBManagement.MainDB.Web.ProductToGroup.Insert(conStringWeb);
                    }
                }

                // ثبت ویژگی برای کالا
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductToProperty where productPK = " + grid1["pkWeb", grid1.CurrentCell.RowIndex].Value,conStringWeb);
                // Property links are rebuilt in the same delete-then-insert way, but only rows
                // whose value4 cell is neither null nor empty get a link. Clearing a value removes
                // that property from the product.
                int ii = 0;
                ii = 0;
                for (int i = 0; i < grid4.Rows.Count; i++)
                {

                    if (grid4["value4", i].Value != null)
                    {
                        if (grid4["value4", i].Value.ToString() != string.Empty)
                        {
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.Reset();
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.ProductToProperty_name = grid4["value4", i].Value.ToString().Trim();
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.ProductToProperty_productPK = Convert.ToInt64(grid1["pkweb", grid1.CurrentCell.RowIndex].Value);
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.ProductToProperty_propertyPK = Convert.ToInt64(grid4["pk4", i].Value);
                            // mainProperty comes from the cell's Tag, not its Value, so it stays
                            // whatever the grid loader put there.
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.ProductToProperty_mainProperty = Convert.ToInt64(grid4["mainProperty4", i].Tag);
                            global::Public.DBManagement.MainDB.Web.ProductToProperty.Insert(conStringWeb);
                        }
                    }
                    
                }

                //  حذف عکس هایی که برای حذف تعیین شده اند.
                for (int i = 0; i < ProductImages.Rows.Count; i++)
                {
                    // Only rows marked by buttonX6_Click are removed here. Their pkweb is the
                    // image's own key, loaded earlier.
                    if (ProductImages.Rows[i]["status"].ToString() == "delete")
                    {
                        CommonHelpers c = new CommonHelpers();

                        // حذف عکخس از فتپ
                        try
                        {
                            // An FTP failure is ignored so the database row is still removed. The
                            // file name comes from the row's filename column.
                            c.DeleteFileFTP("ftp://" + ftpHost + "/" + ftpFolder + "/wwwroot/products/", ProductImages.Rows[i]["filename"].ToString(), ftpUserName, ftpPassword);
                        }
                        catch
                        {
                        }

                        // حدف سطر عکس از دیتا بیس
                        try
                        {
                            // A database failure is shown, and the loop goes on to the next marked
                            // image.
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete from ProductImages where pk = " + ProductImages.Rows[i]["pkweb"],conStringWeb);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }


                //  اضافه کردن عکس های جدید
                for (int i = 0; i < ProductImages.Rows.Count; i++)
                {
                    // New rows are created in three steps: insert a placeholder row, find its key,
                    // then rename it to that key plus the original extension.
                    if (ProductImages.Rows[i]["status"].ToString() == "new")
                    {
                        //  ذیجاد فایل در دیتا بیس
                        global::Public.DBManagement.MainDB.Web.ProductImages.Reset();
                        global::Public.DBManagement.MainDB.Web.ProductImages.ProductImages_address = "products";
                        // The "0" file name is only held until the update below gives the row its
                        // real name.
                        global::Public.DBManagement.MainDB.Web.ProductImages.ProductImages_fileName = "0";
                        global::Public.DBManagement.MainDB.Web.ProductImages.ProductImages_altText = ProductImages.Rows[i]["alttext"].ToString();
                        global::Public.DBManagement.MainDB.Web.ProductImages.ProductImages_productPK = Convert.ToInt64(grid1["pkweb", grid1.CurrentCell.RowIndex].Value);
                        global::Public.DBManagement.MainDB.Web.ProductImages.Insert(conStringWeb);

                        //  اصلاح کردن نام در دیتابیس
                        CommonHelpers c = new CommonHelpers();
                        // The code takes pkProductImage - 1 as the key of the row just inserted.
                        // For example, if the call returns 42, the row is 41, its file name
                        // becomes "41.jpg" for a .jpg source, and the row's pkWeb changes from the
                        // product key to 41.
                        long pkProductImage = CommonHelpers.maxNumberWithConString("pk","ProductImages",conStringWeb);
                        // Storing the new key here lets the alt-text loop below, and a later
                        // delete, address this image row.
                        ProductImages.Rows[i]["pkWeb"] = pkProductImage - 1;

                        Public.DBManagement.MainAction.PublicIUDWithConString("update ProductImages set fileName = '" + (pkProductImage - 1) + System.IO.Path.GetExtension(ProductImages.Rows[i]["fileName"].ToString()).Replace("'", "''") + "' where pk = " + (pkProductImage-1).ToString(),conStringWeb);
                        
                        // کوچک کردن و بهتر و قرار دادن لوگو
                        Image bmp = CommonHelpers.ConvertByteArrayToImage((byte[])ProductImages.Rows[i]["image"]);
                        // The image is scaled to productImageScale, 600 unless the setting gives
                        // another value.
                        bmp = CommonHelpers.CustomizeImageSizeWebSiteStore(bmp, productImageScale, "product");
                        

                        // The logo is added only when the setting allows it and a logo is loaded
                        // in pictureBox1.
                        if (productHasLogo)
                        {
                            if (pictureBox1.Image != null)
                            {
                                Image logo = CommonHelpers.CustomizeImageSizeWebSiteStore(pictureBox1.Image, productLogoScale, "productLogo");
                                // The logo sits 20 pixels from the left edge and 20 pixels above
                                // the bottom edge. For a 600-pixel-tall image and a 50-pixel-tall
                                // logo, its top is at 600 - (50 + 20) = 530.
                                bmp = CommonHelpers.InsertImageOnOtherImage(bmp, logo, 20, bmp.Height - (logo.Height + 20));
                            }
                        }

                        // ارسال فایل به فتپ
                        byte[] b = CommonHelpers.CompressImageFromImage(bmp, productImageQuality, System.IO.Path.GetExtension(ProductImages.Rows[i]["fileName"].ToString()));
                        // The uploaded name matches the fileName just written to the database, so
                        // the stored row points at this file.
                        string result = c.UploadFileFTP("ftp://" + ftpHost + "/" + ftpFolder + "/wwwroot/products/", ftpUserName, ftpPassword, b, (pkProductImage - 1).ToString() + System.IO.Path.GetExtension(ProductImages.Rows[i]["fileName"].ToString()));

                        // The status is cleared whatever the upload result, so the row is not
                        // treated as new on a later save.
                        ProductImages.Rows[i]["status"] = "";

                        // Success is judged by an exact match with the FTP 226 reply string. Any
                        // other text, including the same code with different wording, deletes the
                        // row just created.
                        if (result != "226 Transfer complete.\r\n")
                        {
                            // اگر ارسال نشد کل با سطر جدید به دیتا بیس حذف شود.
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete productImages where pk = " + (pkProductImage-1),conStringWeb);
                        }

                    }
                }

                //  عکس های باقیمانده ذخیره شود.
                for (int i = 0; i < ProductImages.Rows.Count; i++)
                {
                    // This runs for every row, including new rows and rows just deleted or dropped
                    // after a failed upload. Their pkweb may not match a live ProductImages key,
                    // in which case the update touches nothing.
                    Public.DBManagement.MainAction.PublicIUDWithConString("update ProductImages set alttext = '" + ProductImages.Rows[i]["alttext"].ToString().Replace("'", "''") + "' where pk = " + ProductImages.Rows[i]["pkweb"],conStringWeb);
                }


                

                // به روز رسانی جدول
                Grid1_Select();

                CommonHelpers.SuccessMessage();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The Enter and Leave handlers below turn the focused input yellow and restore white when
        /// it loses focus.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.Yellow;
        }

        private void textBox6_Enter(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.Yellow;
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.Yellow;
        }

        private void textBox7_Leave(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.White;
        }

        private void textBox6_Leave(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.White;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus from the price box to the short description box.
            if (e.KeyCode == Keys.Return) { textBox6.Focus(); }
        }

        private void textBox6_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Only marks the selected image as "delete" in ProductImages and relabels its list item.
        /// The file and database row are removed in the next buttonX5_Click save. The selected
        /// index is used as a ProductImages row index, which relies on both lists keeping the same
        /// order.
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            try
            {
                if (radListView1.SelectedIndex != -1)
                {
                    if (radListView1.Items.Count > 0)
                    {
                        if (System.Windows.Forms.MessageBox.Show("آیا مطمئن به حذف هستید؟. برای اعمال نهایی باید دکمه ثبت را بزنید", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                        {
                            ProductImages.Rows[radListView1.SelectedIndex]["status"] = "delete";
                            radListView1.Items[radListView1.SelectedIndex].Text = "حذف";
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
        /// The Bitmap(Image, Size) constructor stretches the image to exactly the given size, so a
        /// non-square picture is distorted in the 180×180 preview.
        /// </summary>
        public static Image resizeImage(Image imgToResize, Size size)
        {
            return (Image)(new Bitmap(imgToResize, size));
        }

        /// <summary>
        /// Stages one picked file as a new image: a 180×180 preview goes into radListView1, and a
        /// matching ProductImages row gets the full file bytes and status "new". Nothing is
        /// uploaded until buttonX5_Click.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.ShowDialog();
                // A cancelled dialog leaves FileName empty, so nothing is added.
                if (open.FileName != string.Empty)
                {
                    Telerik.WinControls.UI.ListViewDataItem newItem = new Telerik.WinControls.UI.ListViewDataItem();
                    radListView1.ItemSize = new System.Drawing.Size(180, 180);
                    newItem.ImageAlignment = ContentAlignment.MiddleCenter;

                    //  نام فایل و عکس را میبیایم
                    byte[] nn = CommonHelpers.ConvertFileToByte(open.FileName);
                    Image a = CommonHelpers.ConvertByteArrayToImage(nn);
                    newItem.Image = resizeImage(a, new Size(180, 180));
                    radListView1.Items.Add(newItem);

                    DataRow d = ProductImages.NewRow();
                    // index records the list position the row was added at, which is also its
                    // position in ProductImages.
                    d["index"] = radListView1.Items.Count - 1;
                    d["status"] = "new";
                    // The full local path is kept because the save step takes the upload extension
                    // from it.
                    d["fileName"] = open.FileName;
                    d["image"] = nn;
                    // Until the save assigns the image's own key, pkWeb holds the product key.
                    d["pkWeb"] = Convert.ToInt64(grid1["pkweb", grid1.CurrentCell.RowIndex].Value);

                    ProductImages.Rows.Add(d);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Filters grid1 by hiding rows: an empty box shows every row again, otherwise a row stays
        /// visible if its code or name contains the trimmed text.
        /// </summary>
        private void productSearchBox_TextChanged(object sender, EventArgs e)
        {
            if (productSearchBox.Text == String.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last character typed is ی, every ی in the box is replaced with ي.
                // Setting Text raises this handler again, but then the last character is ي, so the
                // swap does not repeat, and the caret is moved back to the end.
                if (productSearchBox.Text.Substring(productSearchBox.Text.Length - 1, 1) == "ی")
                {
                    productSearchBox.Text = productSearchBox.Text.Replace("ی", "ي");
                    productSearchBox.Select(productSearchBox.Text.Length, 1);

                }

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    // Contains is case- and culture-sensitive, so "ab" does not match "AB".
                    if (grid1["code", i].Value.ToString().Contains(productSearchBox.Text.Trim()) || grid1["name", i].Value.ToString().Contains(productSearchBox.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }

            }

        }

        private void textBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return jumps to the alt-text save button only when an image is selected.
                if (radListView1.SelectedIndex != -1)
                {
                    buttonX8.Focus();
                }
            }
        }

        /// <summary>
        /// Shows the selected image's stored alt text in textBox8.
        /// </summary>
        private void radListView1_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                int productImageScale = 0;

                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select productHasLogo,productLogoScale,productImageScale,productImageQuality from setting",conStringWeb);
                if (dt.Rows.Count == 0)
                {
                    productImageScale = 600;
                }
                else
                {
                    productImageScale = Convert.ToInt16(dt.Rows[0]["productImageScale"]);
                    if (productImageScale == 0)
                    {
                        productImageScale = 600;
                    }
                }

                // With no selection SelectedIndex is -1, the row lookup throws, and the empty
                // catch leaves textBox8 unchanged.
                textBox8.Text = ProductImages.Rows[radListView1.SelectedIndex]["alttext"].ToString();
            }
            catch { }
        }

        /// <summary>
        /// Writes the alt text only to the in-memory row. It reaches the database in the alt-text
        /// loop of the next buttonX5_Click save.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            if (radListView1.SelectedIndex == -1) { return; }
            ProductImages.Rows[radListView1.SelectedIndex]["alttext"] = textBox8.Text.Trim();
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.Yellow;
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.White;
        }

        /// <summary>
        /// F4 downloads appsettings.json from the site's FTP folder into the temp folder under the
        /// application start-up path.
        /// </summary>
        private void Setting_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4)
            {
                CommonHelpers c = new CommonHelpers();

                c.DownloadFileFTPToFile("ftp://" + ftpHost + "/" + ftpFolder + "/appsettings.json", ftpUserName, ftpPassword, Application.StartupPath + @"\temp\appsettings.json");
            }


        }

        /// <summary>
        /// Both slider menu items open a modal editor with the FTP details, the web connection
        /// string and the place tag of the current radDropDownList3 item, then reload grid2 after
        /// it closes.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ToolsSliderMain tSM = new ToolsSliderMain(ftpHost, ftpUserName, ftpPassword, ftpFolder, this.conStringWeb, radDropDownList3.SelectedItem.Tag.ToString());
            tSM.ShowDialog();
            Grid2_Refresh();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ToolsSliderProducts tSp = new ToolsSliderProducts(ftpHost, ftpUserName, ftpPassword, ftpFolder, this.conStringWeb, radDropDownList3.SelectedItem.Tag.ToString());
            tSp.ShowDialog();
            Grid2_Refresh();
        }

        /// <summary>
        /// Deletes the tools row under grid2's current cell after confirmation, then reloads grid2.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid2.Rows.Count > 0)
                {
                    if (System.Windows.Forms.MessageBox.Show("آیا مطمئن به حذف هستید؟", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                    {
                        //  حذف از دیتا بیس
                        Public.DBManagement.MainAction.PublicIUDWithConString("delete from tools where Pk = "+ grid2["pk2",grid2.CurrentCell.RowIndex].Value,conStringWeb);

                        // به روز رسانی جدول
                        Grid2_Refresh();
                        CommonHelpers.SuccessMessage();

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonX9_Click(object sender, EventArgs e)
        {
            moveUpGrid2();
        }

        private void buttonX10_Click(object sender, EventArgs e)
        {
            moveDownGrid2();
        }

        /// <summary>
        /// Hides all five tool buttons, then shows only the ones for the selected place tag: the
        /// three slider and line buttons for storeMainPage, the two brand filter buttons for
        /// productsGroupPage. Any other tag leaves all five hidden.
        /// </summary>
        private void radDropDownList3_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            filterBrand1Btn.Visible = false;
            filterBrand2Btn.Visible = false;

            mainSliderBtn.Visible = false;
            productsSliderBtn.Visible = false;
            LineImageBtn.Visible = false;

            if (radDropDownList3.SelectedItem.Tag.ToString() == "storeMainPage")
            {
                mainSliderBtn.Visible = true;
                productsSliderBtn.Visible = true;
                LineImageBtn.Visible = true;
            }

            if (radDropDownList3.SelectedItem.Tag.ToString() == "productsGroupPage")
            {
                filterBrand1Btn.Visible = true;
                filterBrand2Btn.Visible = true;
            }
        }

        /// <summary>
        /// Adds a brand filter tool to the selected place after confirmation. Its order value comes
        /// from maxNumberWithConString over toolRadif, and its toolPK is 0.
        /// </summary>
        private void filterBrand1Btn_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید فیلتر برند 1 را اضافه کنید", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    Tools.Reset();
                    Tools.Tools_toolName = "فیلتر برند 1";
                    Tools.Tools_toolPK = 0;
                    Tools.Tools_toolRadif = CommonHelpers.maxNumberWithConString("toolRadif", "tools", conStringWeb);
                    Tools.Tools_toolType = "filterBrand1";
                    Tools.Tools_toolTitle = "فیلتر برند 1";
                    Tools.Tools_place = radDropDownList3.SelectedItem.Tag.ToString();
                    Tools.Insert(conStringWeb);
                    CommonHelpers.SuccessMessage();
                    Grid2_Refresh();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as filterBrand1Btn_Click, but with toolType filterBrand2.
        /// </summary>
        private void filterBrand2Btn_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید فیلتر برند 2 را اضافه کنید", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    Tools.Reset();
                    Tools.Tools_toolName = "فیلتر برند 2";
                    Tools.Tools_toolPK = 0;
                    Tools.Tools_toolRadif = CommonHelpers.maxNumberWithConString("toolRadif", "tools", conStringWeb);
                    Tools.Tools_toolType = "filterBrand2";
                    Tools.Tools_toolTitle = "فیلتر برند 2";
                    Tools.Tools_place = radDropDownList3.SelectedItem.Tag.ToString();
                    Tools.Insert(conStringWeb);
                    CommonHelpers.SuccessMessage();
                    Grid2_Refresh();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void grid2_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e)
        {

        }

        private void textBox10_Enter(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.Yellow;
        }

        private void textBox10_Leave(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.White;
        }

        /// <summary>
        /// Saves site-wide settings. If any setting row exists it is updated, otherwise one is
        /// inserted together with the image properties.
        /// </summary>
        private void buttonX11_Click(object sender, EventArgs e)
        {
            try
            {
                long showInToman = 0;
                if (checkBox2.Checked) { showInToman = 1; }

                // A missing currency choice falls back to the first list item, so SelectedItem.Tag
                // below is not read from a null item.
                if (radDropDownList4.SelectedIndex==-1)
                {
                    radDropDownList4.SelectedIndex = 0;
                }

                // A null or empty logo tag becomes "0", so Convert.ToInt64 below gets a number.
                if (pictureBox1.Tag == null)
                {
                    pictureBox1.Tag = "0";
                }
                else if (pictureBox1.Tag.ToString() == "")
                {
                    pictureBox1.Tag = "0";
                }

                DataTable dtSetting = new DataTable();
                dtSetting = MainAction.PublicSelectWithConString("select * from setting",conStringWeb);
                if (dtSetting.Rows.Count > 0)
                {
                    // The update has no where clause, so it writes to every row in setting.
                    MainAction.PublicIUDWithConString("update setting set logoMainFileName = '" + logoMainFileName.Replace("'", "''") + "',logoMainPK = " + Convert.ToInt64(pictureBox1.Tag) + ", " + "baseBackColor = '" + textBox11.Text.Trim().Replace("'", "''") + "',baseTextColor = '" + textBox12.Text.Trim().Replace("'", "''") + "',siteTitle = '" + textBox10.Text.Trim().Replace("'", "''") + "',showInToman = " + showInToman + ",money = '" + radDropDownList4.SelectedItem.Tag.ToString() + "',footerColor = '" + textBox20.Text.Trim().Replace("'", "''") + "',footerTitleColor = '" + textBox23.Text.Trim().Replace("'", "''") + "',footerTextColor = '" + textBox24.Text.Trim().Replace("'", "''") + "',ownerShip = '" + textBox25.Text.Trim().Replace("'", "''") + "'",conStringWeb);
                }
                else
                {
                    global::Public.DBManagement.MainDB.Web.Setting.Reset();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_siteTitle = textBox10.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_money = radDropDownList4.SelectedItem.Tag.ToString(); 
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_showInToman = showInToman;
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_baseBackColor = textBox11.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_baseTextColor = textBox12.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_footerColor = textBox20.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_logoMainPK = Convert.ToInt64(pictureBox1.Tag);
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_logoMainFileName = logoMainFileName;
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_footerTitleColor = textBox23.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_footerTextColor = textBox24.Text.Trim();
                    global::Public.DBManagement.MainDB.Web.Setting.Setting_ownerShip = textBox25.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);

                    // Image properties are saved only on this first-insert branch, with 0 as the
                    // last argument.
                    Customization.Web.Models.ImagesProperty.SaveImageProperty(ImagesPropertyPublic1, conStringWeb, 0);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // This runs after the try/catch, so the success message also appears after an
            // exception message has been shown.
            CommonHelpers.SuccessMessage();

        }

        private void textBox11_Enter(object sender, EventArgs e)
        {
        }

        private void textBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList4.Focus();
            }
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the current row's tik flag and its yellow color, then moves to the
            // next row's code cell so repeated presses tick rows in sequence.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value))
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = true;
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = false;
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }

                        try
                        {
                            // On the last row the current cell stays put. Any failure while moving
                            // the cell is ignored.
                            if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                            {
                                grid1.CurrentCell = grid1["code", grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1["code", grid1.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch { }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Recolors the current row from its tik value, so an edit to the checkbox cell updates the
        /// highlight.
        /// </summary>
        private void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value))
            {
                grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
            }
            else
            {
                grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Sets active = 1 for every ticked grid1 row, hidden rows included. The progress bar
        /// maximum is the row count, and its value runs from 0 to count - 1.
        /// </summary>
        private void کالاهایانتخابشدهرافعالکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    progressBar1.Visible = true;
                    progressBar1.Maximum = grid1.Rows.Count;

                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        progressBar1.Value = i;

                        if (Convert.ToBoolean(grid1["tik", i].Value))
                        {
                            MainAction.PublicIUDWithConString("update products set active = 1 where pk = " + grid1["pkweb", i].Value, conStringWeb);
                        }
                    }
                    progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();   
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as the activate item, but sets active = 0.
        /// </summary>
        private void کالاهایانتخابشدهراغیرفعالکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    progressBar1.Visible = true;
                    progressBar1.Maximum = grid1.Rows.Count;

                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        progressBar1.Value = i;

                        if (Convert.ToBoolean(grid1["tik", i].Value))
                        {
                            MainAction.PublicIUDWithConString("update products set active = 0 where pk = " + grid1["pkweb", i].Value, conStringWeb);
                        }
                    }
                    progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();  
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Ticks and highlights only visible rows, so after a search it selects just the matching
        /// products.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (grid1.Rows[i].Visible)
                {
                    grid1["tik", i].Value = true;
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                }
            }
        }

    }
}
