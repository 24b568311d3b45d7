/*
 * Keeps the web site's settings and content in sync with the web database reached through
 * conStringWeb. The site-wide values are the about-us text and colour, contact and social fields,
 * and product image sizing. Each save checks whether the setting table has rows: if it does, it
 * runs an UPDATE, and if not, it fills the shared Web.Setting record after Reset and inserts it.
 * The same form deletes a site invoice along with its linked accounting invoice, and edits
 * per-type rules held in grid7, which SubmitGrid7 writes back in full. The statusRules field
 * carries the mode between handlers: toolStripButton13 sets "new", Grid7_Select sets "edit", and
 * buttonX23 acts on it and clears it.
 */
using NumericTextBox;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Customization.Web
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Deletion needs a Yes answer, with No as the default button, and a working internet
        /// connection. The invoice is taken from the current grid6 row's InvoicePkColumn value. The
        /// accounting side is removed first and the web rows after it.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف فاکتور از داخل سایت هستید", "اخطار مهم",
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign)
                                    == DialogResult.Yes)
            {
                if (Public.CommonHelpers.CheckInternetConnection())
                {
                    DataTable dt44 = new DataTable();
                    // One factorHeader row is read from the web database. Its winfactorPK links it
                    // to the accounting invoice, and its pk keys the body and header deletes
                    // below.
                    dt44 = Public.DBManagement.MainAction.PublicSelectWithConString("select winfactorPK,pk from factorHeader where pk = " + grid6[InvoicePkColumn.Name, grid6.CurrentCell.RowIndex].Value, conStringWeb);
                    // When no header matches the grid's pk, every deletion is skipped.
                    if (dt44.Rows.Count > 0)
                    {
                        //داریافت حذف
                        if (Convert.ToInt64(dt44.Rows[0]["winFactorPK"]) > 0)
                        {
                            // This runs only when winFactorPK is positive. A value of zero or less
                            // means there is no accounting counterpart, so only the web rows are
                            // deleted. The tag of radDropDownList2 is passed along and also used
                            // as the fpCode filter in the next query.
                            Public.CommonHelpers.DeleteFactor(Convert.ToInt64(dt44.Rows[0]["winFactorPK"]), Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                            DataTable dt4 = new DataTable();
                            // Finds daryaft rows linked to this invoice, filtered by source
                            // 'foroosh', the same winFactorPK and the same fpCode. Only the first
                            // match is passed to DeleteDaryaftSanad.
                            dt4 = Public.DBManagement.MainAction.PublicSelect("select pk from daryaft where relatedFactorSource = 'foroosh' and relatedFactorPK = " + dt44.Rows[0]["winFactorPK"] + " and fpCode = " + Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                            if (dt4.Rows.Count > 0)
                            {
                                Public.CommonHelpers.DeleteDaryaftSanad(Convert.ToInt64(dt4.Rows[0]["pk"]));
                            }
                        }
                        // The accounting deletions above have already run when this block starts.
                        // A failure here therefore leaves the accounting side deleted and the site
                        // invoice in place, which is the state the catch message reports.
                        try
                        {
                            // Body rows are deleted before their header, keyed by headerPk, so no
                            // factorBody row is left pointing at a missing header.
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete from factorBody where headerPk = " + dt44.Rows[0]["pk"], conStringWeb);
                            Public.DBManagement.MainAction.PublicIUDWithConString("delete from factorHeader where Pk = " + dt44.Rows[0]["Pk"], conStringWeb);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("به دلیل نامشخصی فاکتور از داخل سایت حذف نشد ولی از حسابداری حذف شد", "توجه",
                                                               MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        }
                    }

                    Public.CommonHelpers.SuccessMessage();
                }
                else
                {

                    MessageBox.Show("ارتباط اینترنت برقرار نیست", "توجه",
                                                      MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        /// <summary>
        /// Shows the picked colour as textBox18's background and stores it as text. Cancelling the
        /// dialog leaves both unchanged.
        /// </summary>
        private void buttonX17_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox18.BackColor = colorDialog1.Color;
            // Masking ToArgb with 0x00FFFFFF drops the alpha byte and keeps the RGB part. For
            // example, opaque red 0xFFFF0000 becomes 0xFF0000 and prints as "FF0000". The X6
            // format pads to six digits, so navy 0x000080 prints as "000080".
            textBox18.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal built by
        /// concatenation. For example, O'Neil becomes O''Neil. The value must not be null, because
        /// Replace is called on it.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Saves the three about-us fields, using the update-or-insert pattern shared by the other
        /// save buttons.
        /// </summary>
        private void buttonX47_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // The selected rows are only counted, to choose between UPDATE and INSERT.
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from setting", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // The UPDATE has no WHERE clause, so it writes every row of setting. The
                    // setting table is treated as a single row.
                    Public.DBManagement.MainAction.PublicIUDWithConString("update setting set aboutusShortDescription = '" + SqlText(textBox17.Text.Trim()) + "'," +
                        "aboutUSLongDescription = '" + SqlText(textBox16.Text.Trim()) + "'," +
                        "aboutUSShortDescriptionTextColor = '" + SqlText(textBox18.Text.Trim()) + "'", conStringWeb);
                }
                else
                {
                    // Reset runs first so values left on the shared record by an earlier insert do
                    // not go into this row. Columns not set below keep whatever Reset gives them.
                    Public.DBManagement.MainDB.Web.Setting.Reset();
                    
                    Public.DBManagement.MainDB.Web.Setting.Setting_aboutUSShortDescription = textBox17.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_aboutUSLongDescription = textBox16.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_aboutUSShortDescriptionTextColor = textBox18.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);
                }

                Public.CommonHelpers.SuccessMessage();
            }
            catch (Exception ex)
            {
                // Any failure shows only the exception text; the success message is skipped
                // because it sits inside the try.
                MessageBox.Show(ex.Message);
            }
        }

        

        /// <summary>
        /// Each Enter/Leave pair in this file marks the focused box yellow and sets it to white on
        /// leaving. White is set directly rather than restored, so a box that had another
        /// background becomes white.
        /// </summary>
        private void telTextBox_Enter(object sender, EventArgs e)
        {
            telTextBox.BackColor = Color.Yellow;
        }

        private void addressTextBox_Enter(object sender, EventArgs e)
        {
            addressTextBox.BackColor = Color.Yellow;
        }

        private void faxTextBox_Enter(object sender, EventArgs e)
        {
            faxTextBox.BackColor = Color.Yellow;
        }

        private void instaTextBox_Enter(object sender, EventArgs e)
        {
            instaTextBox.BackColor = Color.Yellow;
        }

        private void whatsappTextBox_Enter(object sender, EventArgs e)
        {
            whatsappTextBox.BackColor = Color.Yellow;
        }

        private void telegramTextBox_Enter(object sender, EventArgs e)
        {
            telegramTextBox.BackColor = Color.Yellow;
        }

        private void linkedinTextBox_Enter(object sender, EventArgs e)
        {
            linkedinTextBox.BackColor = Color.Yellow;
        }

        private void telTextBox_Leave(object sender, EventArgs e)
        {
            telTextBox.BackColor = Color.White;
        }

        private void addressTextBox_Leave(object sender, EventArgs e)
        {
            addressTextBox.BackColor = Color.White;
        }

        private void faxTextBox_Leave(object sender, EventArgs e)
        {
            faxTextBox.BackColor = Color.White;
        }

        private void instaTextBox_Leave(object sender, EventArgs e)
        {
            instaTextBox.BackColor = Color.White;
        }

        private void whatsappTextBox_Leave(object sender, EventArgs e)
        {
            whatsappTextBox.BackColor = Color.White;
        }

        private void telegramTextBox_Leave(object sender, EventArgs e)
        {
            telegramTextBox.BackColor = Color.White;
        }

        private void linkedinTextBox_Leave(object sender, EventArgs e)
        {
            linkedinTextBox.BackColor = Color.White;
        }

        private void telTextBox_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void addressTextBox_KeyDown(object sender, KeyEventArgs e)
        {
          
        }

        /// <summary>
        /// Pressing Return moves focus along a chain: fax, insta, whatsapp, telegram, linkedin,
        /// then the buttonX18 save button. The tel and address KeyDown handlers do nothing.
        /// </summary>
        private void faxTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                instaTextBox.Focus();
            }
        }

        private void instaTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                whatsappTextBox.Focus();
            }
        }

        private void whatsappTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                telegramTextBox.Focus();
            }
        }

        private void telegramTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                linkedinTextBox.Focus();
            }
        }

        private void linkedinTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonX18.Focus();
            }
        }

        /// <summary>
        /// Copies the current grid7 row's name and description into the edit boxes and switches
        /// statusRules to "edit", so buttonX23 overwrites this row instead of adding one. It needs
        /// a current cell and non-null name7 and description7 values; otherwise ToString throws,
        /// and no try/catch here handles it.
        /// </summary>
        private void Grid7_Select()
        {
            textBox21.Text = grid7["name7", grid7.CurrentCell.RowIndex].Value.ToString();
            textBox22.Text = grid7["description7", grid7.CurrentCell.RowIndex].Value.ToString();
            statusRules = "edit";
        }

        /// <summary>
        /// Saves the contact and social fields. The same 20 columns are written by the UPDATE and
        /// by the insert path.
        /// </summary>
        private void buttonX18_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from Setting", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // There is no WHERE clause, so every setting row gets these values. Each text
                    // is trimmed and passed through SqlText before it is placed between quotes.
                    Public.DBManagement.MainAction.PublicIUDWithConString("update Setting set tel = '" + SqlText(telTextBox.Text.Trim()) + "'," +
                        "telUpSite = '" + SqlText(textBox19.Text.Trim()) + "'," +
                        "email = '" + SqlText(emailTextBox.Text.Trim()) + "'," +
                        "fax = '" + SqlText(faxTextBox.Text.Trim()) + "'," +
                        "address = '" + SqlText(addressTextBox.Text.Trim()) + "'," +
                        "insta = '" + SqlText(instaTextBox.Text.Trim()) + "'," +
                        "whatsapp = '" + SqlText(whatsappTextBox.Text.Trim()) + "'," +
                        "telegram = '" + SqlText(telegramTextBox.Text.Trim()) + "'," +
                        "linkedin = '" + SqlText(linkedinTextBox.Text.Trim()) + "'," +
                        "mobile = '" + SqlText(mobileTextBox.Text.Trim()) + "'," +
                        "faceBook = '" + SqlText(faceBookTextbox.Text.Trim()) + "'," +
                        "aparat = '" + SqlText(aparatTextBox.Text.Trim()) + "'," +
                        "twiter = '" + SqlText(twiterTextBox.Text.Trim()) + "'," +
                        "linkInsta = '" + SqlText(linkInstaTxt.Text.Trim()) + "'," +
                        "linkWhatsApp = '" + SqlText(linkWhatsappTxt.Text.Trim()) + "'," +
                        "linkTelegram = '" + SqlText(linkTelegranTxt.Text.Trim()) + "'," +
                        "linkLinkedIn = '" + SqlText(linkLinkedinTxt.Text.Trim()) + "'," +
                        "linkFaceBook = '" + SqlText(linkFaceBookTxt.Text.Trim()) + "'," +
                        "linkAparat = '" + SqlText(linkAparatTxt.Text.Trim()) + "'," +
                        "linkTwiter = '" + SqlText(linkTwiterTxt.Text.Trim()) + "'"
                        , conStringWeb);
                }
                else
                {
                    // Reset clears the shared record before these 20 fields are set. The about-us
                    // and product columns of a newly inserted row come from whatever Reset leaves.
                    Public.DBManagement.MainDB.Web.Setting.Reset();
                    Public.DBManagement.MainDB.Web.Setting.Setting_address = addressTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_tel = telTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_fax = faxTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_insta = instaTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_telegram = telegramTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_whatsApp = whatsappTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkedIn = linkedinTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_mobile = mobileTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_email = emailTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_telUpSite = textBox19.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_faceBook = faceBookTextbox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_aparat = aparatTextBox.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_twiter = twiterTextBox.Text.Trim();

                    Public.DBManagement.MainDB.Web.Setting.Setting_linkInsta = linkInstaTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkWhatsApp = linkWhatsappTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkTelegram = linkTelegranTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkLinkedIn = linkLinkedinTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkFaceBook = linkFaceBookTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkAparat = linkAparatTxt.Text.Trim();
                    Public.DBManagement.MainDB.Web.Setting.Setting_linkTwiter = linkTwiterTxt.Text.Trim();

                    Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);
                }

                Public.CommonHelpers.SuccessMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void mobileTextBox_Enter(object sender, EventArgs e)
        {
            mobileTextBox.BackColor = Color.Yellow;
        }

        private void mobileTextBox_Leave(object sender, EventArgs e)
        {
            mobileTextBox.BackColor = Color.White;
        }

        private void emailTextBox_Enter(object sender, EventArgs e)
        {
            emailTextBox.BackColor = Color.Yellow;
        }

        private void emailTextBox_Leave(object sender, EventArgs e)
        {
            emailTextBox.BackColor = Color.White;
        }

        /// <summary>
        /// Opens the image gallery in modal mode for the main site logo. After it closes, reads
        /// logoMainPK, which this handler does not set itself, and shows that image's thumbnail.
        /// </summary>
        private void buttonX20_Click(object sender, EventArgs e)
        {
            ImagesGallery fc = new ImagesGallery(ftpHost, ftpUserName, ftpPassword, conStringWeb, ftpFolder, "settingLogoMain", "siteLogo", 0, false);
            fc.ShowDialog();

            DataTable dt = new DataTable();
            // When no imageGallery row has that pk, pictureBox1 and logoMainFileName keep their
            // previous values.
            dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from imageGallery where pk = " + logoMainPK, conStringWeb);
            if (dt.Rows.Count > 0)
            {
                var grd = new Public.CommonHelpers();
                byte[] imageByte = grd.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder + "/" + "wwwroot/imagesJalvabexThumb/" + dt.Rows[0]["fileName"].ToString(), ftpUserName, ftpPassword);
                logoMainFileName = dt.Rows[0]["fileName"].ToString();
                pictureBox1.Image = Public.CommonHelpers.ConvertByteArrayToImage(imageByte);
                // The Tag keeps the gallery pk alongside the displayed image.
                pictureBox1.Tag = logoMainPK;
            }
        }

        /// <summary>
        /// Clears the logo only on the form: the file name becomes empty, the image null and the
        /// Tag 0. Nothing is written to the database here.
        /// </summary>
        private void buttonX19_Click(object sender, EventArgs e)
        {
            logoMainFileName = string.Empty;
            pictureBox1.Image = null;
            pictureBox1.Tag = 0;
        }

        

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }

        /// <summary>
        /// Saves the product image settings: image scale from nTextBox2, quality from nTextBox3,
        /// logo scale from nTextBox4, and the logo flag.
        /// </summary>
        private void buttonX21_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty boxes are filled with defaults (600, 50 and 50), and those values are
                // written back into the boxes, so the user sees what was saved.
                if (nTextBox2.Text == string.Empty)
                {
                    nTextBox2.Text = "600";
                }
                if (nTextBox3.Text == string.Empty)
                {
                    nTextBox3.Text = "50";
                }
                if (nTextBox4.Text == string.Empty)
                {
                    nTextBox4.Text = "50";
                }
                // The checkbox is stored as 1 when checked and 0 otherwise.
                int hasLogo = 0;
                if (checkBox3.Checked)
                {
                    hasLogo = 1;
                }
                    DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from setting", conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    // SimpleText values go into the SQL without quotes, so they have to be plain
                    // numbers for the statement to run.
                    Public.DBManagement.MainAction.PublicIUDWithConString("update setting set productLogoScale = " + nTextBox4.SimpleText + ",productImageQuality = " + nTextBox3.SimpleText + ",productHasLogo = " + hasLogo + ",productImageScale = " + nTextBox2.SimpleText, conStringWeb);
                }
                else
                {
                    Public.DBManagement.MainDB.Web.Setting.Reset();
                    
                    // Convert.ToInt64 throws FormatException on non-numeric text, and the catch
                    // below shows that message.
                    Public.DBManagement.MainDB.Web.Setting.Setting_productImageScale = Convert.ToInt64(nTextBox2.SimpleText);
                    Public.DBManagement.MainDB.Web.Setting.Setting_productImageQuality = Convert.ToInt64(nTextBox3.SimpleText);
                    Public.DBManagement.MainDB.Web.Setting.Setting_productLogoScale = Convert.ToInt64(nTextBox4.SimpleText);
                    Public.DBManagement.MainDB.Web.Setting.Setting_productHasLogo = hasLogo;
                    Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            Public.CommonHelpers.SuccessMessage();
        }

        private void ProductsToGroupsBtn_Click(object sender, EventArgs e)
        {
            ProductsToGroups fc = new ProductsToGroups(conStringWeb, "web", 0);
            fc.ShowDialog();
        }

        /// <summary>
        /// Opens the image-line tool with the FTP details and radDropDownList3's tag. Grid2_Refresh
        /// runs after the dialog closes, so grid2 shows any changes made there.
        /// </summary>
        private void LineImageBtn_Click(object sender, EventArgs e)
        {
            ToolsImageLineMain fc = new ToolsImageLineMain(ftpHost, ftpUserName, ftpPassword, ftpFolder, conStringWeb, radDropDownList3.SelectedItem.Tag.ToString());
            fc.ShowDialog();
            Grid2_Refresh();
        }

        private void textBox19_Enter(object sender, EventArgs e)
        {
            textBox19.BackColor = Color.Yellow;
        }

        private void textBox19_Leave(object sender, EventArgs e)
        {
            textBox19.BackColor = Color.White;
        }

        /// <summary>
        /// Same colour handling as buttonX17, applied to textBox20.
        /// </summary>
        private void buttonX22_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox20.BackColor = colorDialog1.Color;
            textBox20.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        /// <summary>
        /// Changing the rule type reloads grid7 for the newly selected type.
        /// </summary>
        private void radDropDownList10_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            grid7_Refresh();
        }

        /// <summary>
        /// Commits the edit boxes into grid7 and then to the database. The mode in statusRules must
        /// have been set by the New button or by selecting a row.
        /// </summary>
        private void buttonX23_Click(object sender, EventArgs e)
        {
            try
            {
                // With no mode set, the user is asked to press New and nothing is changed.
                if (statusRules == string.Empty)
                {
                    MessageBox.Show("لطفا دکمه جدید را بزنید", "توجه",
                     MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                // Both name and description must be non-empty after trimming. If either is empty,
                // nothing happens and statusRules keeps its mode.
                if (textBox21.Text.Trim() != string.Empty && textBox22.Text.Trim() != string.Empty)
                {
                    // The lowercased tag is matched against six known keys to get the display
                    // label. An unknown tag leaves the label empty.
                    string type = string.Empty;
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "kharidrules")
                    {
                        type = "قوانین خرید کالا";
                    }
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "order")
                    {
                        type = "تحویل";
                    }
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "support")
                    {
                        type = "پشتیبانی";
                    }
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "pay")
                    {
                        type = "پرداخت";
                    }
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "bforoosh")
                    {
                        type = "ضمانت بازگشت";
                    }
                    if (radDropDownList10.SelectedItem.Tag.ToString().ToLower() == "original")
                    {
                        type = "ضمانت اصل بودن کالا";
                    }
                    // In new mode a row is appended and filled at index Rows.Count - 1. The cell
                    // Tag holds the raw type key and the Value holds its label.
                    if (statusRules == "new")
                    {
                        grid7.Rows.Add();
                        grid7["type7", grid7.Rows.Count - 1].Tag = radDropDownList10.SelectedItem.Tag;
                        grid7["type7", grid7.Rows.Count - 1].Value = type;
                        grid7["name7", grid7.Rows.Count - 1].Value = textBox21.Text.Trim();
                        grid7["description7", grid7.Rows.Count - 1].Value = textBox22.Text.Trim();
                        SubmitGrid7();
                        textBox21.Text = string.Empty;
                        textBox22.Text = string.Empty;
                    }

                    // In edit mode the row at the current cell is overwritten in place, keeping
                    // its position in grid7.
                    if (statusRules == "edit")
                    {
                        grid7["type7", grid7.CurrentCell.RowIndex].Tag = radDropDownList10.SelectedItem.Tag;
                        grid7["type7", grid7.CurrentCell.RowIndex].Value = type;
                        grid7["name7", grid7.CurrentCell.RowIndex].Value = textBox21.Text.Trim();
                        grid7["description7", grid7.CurrentCell.RowIndex].Value = textBox22.Text.Trim();

                        SubmitGrid7();
                    }
                    // Clearing the mode means the next save needs New or a row selection again.
                    statusRules = string.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replaces all stored rules of the selected type with grid7's rows, inserted in grid
        /// order. Every row gets its type from the current dropdown tag, not from its cell Tag.
        /// Every row also gets one shared active flag taken from checkBox4.
        /// </summary>
        private void SubmitGrid7()
        {
            try
            {
                // All rules of the type are deleted first. An exception partway through leaves
                // only the rows inserted before it.
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from rules where type = '" + radDropDownList10.SelectedItem.Tag + "'", conStringWeb);
                long active = 0;
                if (checkBox4.Checked)
                {
                    active = 1;
                }
                else
                {
                    active = 0;
                }
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    Public.DBManagement.MainDB.Web.Rules.Reset();
                    Public.DBManagement.MainDB.Web.Rules.Rules_description = grid7["description7", i].Value.ToString();
                    Public.DBManagement.MainDB.Web.Rules.Rules_name = grid7["name7", i].Value.ToString();
                    Public.DBManagement.MainDB.Web.Rules.Rules_type = radDropDownList10.SelectedItem.Tag.ToString();
                    Public.DBManagement.MainDB.Web.Rules.Rules_active=active;
                    Public.DBManagement.MainDB.Web.Rules.Insert(conStringWeb);
                }

              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Enters "new" mode: checkBox4 is checked and the edit boxes are emptied before focus
        /// moves to the name box.
        /// </summary>
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            statusRules = "new";
            checkBox4.Checked = true;
            textBox21.Text = string.Empty;
            textBox22.Text = string.Empty;
            textBox21.Focus();
        }

        private void textBox21_Enter(object sender, EventArgs e)
        {
            textBox21.BackColor = Color.Yellow;
        }

        private void textBox22_Enter(object sender, EventArgs e)
        {
            textBox22.BackColor = Color.Yellow;
        }

        private void textBox21_Leave(object sender, EventArgs e)
        {
            textBox21.BackColor = Color.White;
        }

        private void textBox22_Leave(object sender, EventArgs e)
        {
            textBox22.BackColor = Color.White;
        }

        private void grid7_MouseClick(object sender, MouseEventArgs e)
        {
            Grid7_Select();
        }

        /// <summary>
        /// Only Up and Down load a row, on key release, after the grid has moved the current cell.
        /// </summary>
        private void grid7_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Grid7_Select();
            }
        }

        /// <summary>
        /// Deletes every rule of the selected type and its rule-image row in variables. grid7
        /// itself is not cleared here.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from rules where type = '" + radDropDownList10.SelectedItem.Tag + "'", conStringWeb);
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from variables where [key] = '" + radDropDownList10.SelectedItem.Tag + "' and major = 'rules' and minor = 'public'", conStringWeb);

                Public.CommonHelpers.SuccessMessage();
            }
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                     MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {

                // The current row is removed from the grid first, and SubmitGrid7 then rewrites
                // the type from the remaining rows.
                grid7.Rows.RemoveAt(grid7.CurrentCell.RowIndex);
                SubmitGrid7();
               
            }
        }

        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            // The grid is reordered first, then the whole list is rewritten, so the stored order
            // follows the new grid order. The same holds for moving down.
            moveUpGrid7();
            SubmitGrid7();
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            moveDownGrid7();
            SubmitGrid7();
        }

      

        /// <summary>
        /// Picks the image for the selected rule type through the gallery, reads ruleImagePK after
        /// the dialog closes and shows the thumbnail.
        /// </summary>
        private void buttonX25_Click(object sender, EventArgs e)
        {
            try
            {
                ImagesGallery fc = new ImagesGallery(ftpHost, ftpUserName, ftpPassword, conStringWeb, ftpFolder, "settingRules", string.Empty, 0, false);
                fc.ShowDialog();

                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from imageGallery where pk = " + ruleImagePK, conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    var grd = new Public.CommonHelpers();
                    byte[] imageByte = grd.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder + "/" + "wwwroot/imagesJalvabexThumb/" + dt.Rows[0]["fileName"].ToString(), ftpUserName, ftpPassword);
                    pictureBox2.Image = Public.CommonHelpers.ConvertByteArrayToImage(imageByte);
                    pictureBox2.Tag = ruleImagePK;


                    // The old row is deleted before the insert, so each rule type keeps one
                    // variables row: key is the type, major is 'rules', minor is 'public', val is
                    // the pk and val1 is the file name.
                    Public.DBManagement.MainAction.PublicIUDWithConString("delete from variables where [key] = '" + radDropDownList10.SelectedItem.Tag + "' and major = 'rules' and minor = 'public'", conStringWeb);

                    Public.DBManagement.MainDB.Web.Variables.Reset();
                    Public.DBManagement.MainDB.Web.Variables.Variables_key = radDropDownList10.SelectedItem.Tag.ToString();
                    Public.DBManagement.MainDB.Web.Variables.Variables_major = "rules";
                    Public.DBManagement.MainDB.Web.Variables.Variables_minor = "public";
                    Public.DBManagement.MainDB.Web.Variables.Variables_val = ruleImagePK.ToString();
                    Public.DBManagement.MainDB.Web.Variables.Variables_val1 = dt.Rows[0]["fileName"].ToString();
                    Public.DBManagement.MainDB.Web.Variables.Insert(conStringWeb);

                    // Image properties are saved after the variables row is written, and only when
                    // the gallery row was found.
                    Customization.Web.Models.ImagesProperty.SaveImageProperty(ImagesPropertyRules, conStringWeb, 0);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void textBox21_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox22.Focus();
            }
        }

        /// <summary>
        /// Unlike buttonX19, clearing the rule image also removes its variables row from the
        /// database straight away.
        /// </summary>
        private void buttonX24_Click(object sender, EventArgs e)
        {
            pictureBox2.Image = null;
            pictureBox2.Tag = 0;

            Public.DBManagement.MainAction.PublicIUDWithConString("delete from variables where [key] = '" + radDropDownList10.SelectedItem.Tag + "' and major = 'rules' and minor = 'public'", conStringWeb);
        }

        /// <summary>
        /// Same colour handling as buttonX17, applied to textBox23.
        /// </summary>
        private void buttonX26_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox23.BackColor = colorDialog1.Color;
            textBox23.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        /// <summary>
        /// Same colour handling as buttonX17, applied to textBox24.
        /// </summary>
        private void buttonX27_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox24.BackColor = colorDialog1.Color;
            textBox24.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        private void textBox25_Enter(object sender, EventArgs e)
        {
            textBox25.BackColor = Color.Yellow;
        }

        

            private void textBox25_Leave(object sender, EventArgs e)
        {
            textBox25.BackColor = Color.White;
        }

        private void radListView1_ItemMouseClick(object sender, Telerik.WinControls.UI.ListViewItemEventArgs e)
        {
            try
            {
                // The list index is used as a row index into ProductImages, so the two must be in
                // the same order. A SelectedIndex of -1 or an index out of range throws, and the
                // empty catch ignores it, leaving textBox8 unchanged.
                textBox8.Text = ProductImages.Rows[radListView1.SelectedIndex]["alttext"].ToString();
            }
            catch
            {
            }
        }

        private void textBox26_Enter(object sender, EventArgs e)
        {
            textBox26.BackColor = Color.Yellow;
        }

        private void textBox26_Leave(object sender, EventArgs e)
        {
            textBox26.BackColor = Color.White;
        }

        /// <summary>
        /// Reloads grid8 from the License table. All rows are added at once with Rows.Add(count)
        /// and then filled by index, which keeps grid row i matched to data row i.
        /// </summary>
        private void Grid8_Refresh()
        {
            grid8.Rows.Clear();
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from License", conStringWeb);

            if (dt.Rows.Count > 0)
            {
                grid8.Rows.Add(dt.Rows.Count);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    grid8["description8", i].Value = dt.Rows[i]["description"];
                    grid8[LicensePkColumn.Name, i].Value = dt.Rows[i]["pk"];
                }
            }
        }

        /// <summary>
        /// Switches statusLicense to "edit" and loads the current row's description. It needs a
        /// current cell and a non-null description8 value.
        /// </summary>
        private void Grid8_Select()
        {
            statusLicense = "edit";
            textBox26.Text = grid8["description8", grid8.CurrentCell.RowIndex].Value.ToString();
           
        }
    }
}
