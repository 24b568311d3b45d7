/*
 * Manages the license texts and product images stored in a web database reached through
 * conStringWeb. The statusLicense field is set to "new" by the new-entry button, or to "edit"
 * elsewhere. The save button reads it to choose between inserting a license row and updating the
 * row selected in grid8. A checkbox writes the noLicense flag to the setting table, inserting a
 * row first if the table is empty. For product images, the button opens an editor on the selected
 * image. When the form is next activated, any logos placed on changedImage1 are merged into the
 * image, and the result goes back into both radListView1 and ProductImages.
 */
using Public;
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Data;
using System.Media;
namespace Customization.Web
{
    public partial class Setting : Form
    {
        #region پروانه نامه هاست چهار گام
       
        private void buttonX28_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty statusLicense means no mode has been chosen yet, so the method only
                // shows a message and saves nothing.
                if (statusLicense == string.Empty)
                {
                    MessageBox.Show("لطفا دکمه جدید را بزنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                if (statusLicense == "new")
                {
                    Public.DBManagement.MainDB.Web.License.Reset();
                    // Reset clears the shared License record, so no values from an earlier insert
                    // leak into this row.
                    Public.DBManagement.MainDB.Web.License.License_description =textBox26.Text.Trim();
                    Public.DBManagement.MainDB.Web.License.Insert(conStringWeb);
                    Grid8_Refresh();
                }
                if (statusLicense == "edit")
                {
                    // Single quotes are doubled so the text stays inside the SQL string literal.
                    // The key is read from the pk8 cell of the grid row holding the current cell.
                    Public.DBManagement.MainAction.PublicIUDWithConString("update License set description = '" + textBox26.Text.Trim().Replace("'", "''") +"' where pk = " + grid8["pk8", grid8.CurrentCell.RowIndex].Value ,conStringWeb );
                    Grid8_Refresh();
                }
                statusRules = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
       
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            statusLicense = "new"; textBox26.Text = string.Empty; textBox26.Focus();
        }

        private void grid8_MouseClick(object sender, MouseEventArgs e)
        {
            // Mouse clicks and key releases go to the same selection handler, so moving through
            // the grid by keyboard is treated like clicking.
            Grid8_Select();
        }
        private void grid8_KeyUp(object sender, KeyEventArgs e)
        {
            Grid8_Select();
        }
        private void toolStripButton20_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty grid has no current row to read a key from, so deletion is skipped.
                if (grid8.Rows.Count > 0)
                {
                    if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                    {
                        Public.DBManagement.MainAction.PublicIUDWithConString("delete from license where pk = " + grid8["pk8", grid8.CurrentCell.RowIndex].Value , conStringWeb);
                        Grid8_Refresh();
                        CommonHelpers.SuccessMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBox5.Checked)
                {
                    DataTable dt = new DataTable();
                    // This query only checks whether any setting row exists. If none does, a row
                    // is inserted with the flag; otherwise the flag is written to every setting
                    // row.
                    dt = Public.DBManagement.MainAction.PublicSelectWithConString("select noLicense from setting ",conStringWeb);
                    if (dt.Rows.Count < 1)
                    {
                        Public.DBManagement.MainDB.Web.Setting.Reset();
                        Public.DBManagement.MainDB.Web.Setting.Setting_noLicense = 1;
                        Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);
                    }
                    else
                    {
                        Public.DBManagement.MainAction.PublicIUDWithConString("update setting set noLicense = 1",conStringWeb );
                    }
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = Public.DBManagement.MainAction.PublicSelectWithConString("select * from setting",conStringWeb );
                    if (dt.Rows.Count < 1)
                    {
                        Public.DBManagement.MainDB.Web.Setting.Reset();
                        Public.DBManagement.MainDB.Web.Setting.Setting_noLicense = 0;
                        Public.DBManagement.MainDB.Web.Setting.Insert(conStringWeb);
                    }
                    else
                    {
                        Public.DBManagement.MainAction.PublicIUDWithConString("update setting set noLicense = 0", conStringWeb);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonX29_Click(object sender, EventArgs e)
        {
            // The dialog gets the same web connection string and is shown modally, so this handler
            // waits until it closes.
            ChangeFP ch = new ChangeFP(conStringWeb);
            ch.ShowDialog();
        }
        #endregion

        private void toolStripButton21_Click(object sender, EventArgs e)
        {

        }
        #region عکس محصول
        private void Setting_Activated(object sender, EventArgs e)
        {
            #region محصولات
            if (changedImage1 != null)
            {
                // The temporary PictureBox holds the composite image. Each logo is drawn onto the
                // result of the previous one, so later logos sit on top.
                PictureBox a = new PictureBox();
                a.Image = changedImage1.Image;
                foreach (PictureBox logo in changedImage1.Controls)
                {
                    // Logo offsets are clamped to at least 1, so a logo dragged past the top or
                    // left edge is still placed inside the image.
                    if (logo.Left < 1) { logo.Left = 1; }
                    if (logo.Top < 1) { logo.Top = 1; }
                    #region طراحی مجدد موقعیت لوگو
                    // Positions scale from control pixels to image pixels through a whole-number
                    // percentage. For example, Left 50 on a 200-wide control gives 25, and on an
                    // 800-wide image that gives 200. Integer division truncates, so placement is
                    // accurate only to one percent.
                    int ww = (logo.Left * 100) / changedImage1.Width;
                    int ww2 = (ww * changedImage1.Image.Width) / 100;
                    int hh = (logo.Top * 100) / changedImage1.Height;
                    int hh2 = (hh * changedImage1.Image.Height) / 100;
                    a.Image = CommonHelpers.InsertImageOnOtherImage(a.Image, logo.Image, ww2, hh2);
                    #endregion
                }
                #region محصولات
                Size s = new Size();
                s.Width = 180; s.Height = 180;
                // The list item gets a 180 by 180 thumbnail. The full-size composite is stored as
                // bytes in ProductImages at the same index, so the list and the table rows must
                // stay in the same order.
                radListView1.Items[radListView1.SelectedIndex].Image = resizeImage(a.Image, new Size(180, 180));
                byte[] image = CommonHelpers.ConvertImageToByteArray(a.Image);
                ProductImages.Rows[radListView1.SelectedIndex]["image"] = image;
                #endregion
                // Clearing changedImage1 keeps later activations from merging the logos a second
                // time.
                changedImage1 = null;
            }
            #endregion
        }
        #endregion

        private void buttonX30_Click(object sender, EventArgs e)
        {

        }

        private void buttonX30_Click_1(object sender, EventArgs e)
        {

            try
            {
                #region محصولات
                int imageWidth = 0;
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select productHasLogo,productLogoScale,productImageScale,productImageQuality from setting", conStringWeb);

                #region recognize setting
                // Without a setting row, the image width defaults to 600. A stored width of 0
                // falls back to 600 the same way.
                if (dt.Rows.Count == 0)
                {
                    imageWidth = 600;
                }
                else
                {
                    // Convert.ToInt16 throws on values above 32767 or on a null column, and the
                    // catch below then shows the message.
                    imageWidth = Convert.ToInt16(dt.Rows[0]["productImageScale"]);
                    if (imageWidth == 0) { imageWidth = 600; }
                }

                #region productsImage
                // An image editor opens only when a list item is selected. The stored bytes are
                // turned back into an image and resized to imageWidth first.
                if (radListView1.SelectedIndex != -1)
                {
                    Form f = new AddImages(CommonHelpers.CustomizeImageSizeWebSiteStore(CommonHelpers.ConvertByteArrayToImage((byte[])ProductImages.Rows[radListView1.SelectedIndex]["image"]),imageWidth ,"product"),conStringWeb);
                    f.ShowDialog();
                }
                #endregion
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
