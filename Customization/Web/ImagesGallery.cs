/*
 * Lists the imageGallery rows of the web database, adds pictures to them and deletes them, and
 * hands the chosen one to the Setting form. Adding a picture takes several steps: a row is
 * inserted first to get its pk, the file is uploaded under that pk, and then the row either gets
 * its file name or is removed again. Deleting a picture removes the database row first and then
 * the FTP file. Accept records the selected pk and its alt text in static Setting members, as key
 * selects.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Customization.Web.Models;
using Public;

namespace Customization.Web
{
    /// <summary>
    /// The site's image gallery (imageGallery of the web database, the files on the FTP site under
    /// wwwroot/imagesJalvabexThumb). Add uploads a picture file with the alternative text typed above;
    /// OK hands the chosen image to the setting named by key (settingLogoMain: the logo, settingRules: the rules image).
    /// </summary>
    public class ImagesGallery : TableDialog
    {
        /// <summary>
        /// The FTP details are kept for every upload and delete; key selects which Setting entry
        /// Accept fills.
        /// </summary>
        readonly string ftpHost, ftpUserName, ftpPassword, ftpFolder, key;

        public ImagesGallery(string ftpHost, string ftpUserName, string ftpPassword, string conStringWeb, string ftpFolder, string key, string type, long pk, bool multi)
        {
            this.ftpHost = ftpHost;
            this.ftpUserName = ftpUserName;
            this.ftpPassword = ftpPassword;
            this.ftpFolder = ftpFolder;
            this.key = key;
            conString = conStringWeb;
            Text = "گالری تصاویر";
            label1.Text = "Alt text";
        }

        string FolderUrl
        {
            get { return "ftp://" + ftpHost + "/" + ftpFolder + "/wwwroot/imagesJalvabexThumb/"; }
        }

        protected override void RefreshRows()
        {
            Fill("select pk, fileName, altText from imageGallery order by pk desc");
        }

        protected override void AddRow(string text)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter = "Images|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
                if (open.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The value Execute returns for the insert is used as the new pk, so the file can
                // be named after it: a picked c:\a\b.png with pk 12 is uploaded as 12.png.
                long pk = Execute("insert into imageGallery (altText) values (@a)", "@a", text);
                string fileName = pk + Path.GetExtension(open.FileName);
                string result = new CommonHelpers().UploadFileFTP(FolderUrl, ftpUserName, ftpPassword, File.ReadAllBytes(open.FileName), fileName);
                // 226 and 250 are the FTP completion replies; any other reply string counts as a
                // failed upload.
                if (result.StartsWith("226") || result.StartsWith("250"))
                {
                    Execute("update imageGallery set fileName = @f where pk = @pk", "@f", fileName, "@pk", pk);
                }
                else
                {
                    // On failure the row inserted above is removed, so no gallery row stays
                    // without a file, and the server's reply is shown.
                    Execute("delete from imageGallery where pk = @pk", "@pk", pk);
                    MessageBox.Show(result);
                }
            }
        }

        protected override void DeleteRow(long pk)
        {
            // The file name is read from the grid's current row, so that row must be the one whose
            // pk was passed, and it must be read before the row is deleted.
            object file = grid1.CurrentRow.Cells["fileName"].Value;
            Execute("delete from imageGallery where pk = @pk", "@pk", pk);
            // The database row is already gone here, so a failed FTP delete only shows its message
            // and leaves the file on the server.
            try
            {
                new CommonHelpers().DeleteFileFTP(FolderUrl, Convert.ToString(file), ftpUserName, ftpPassword);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void Accept()
        {
            // With SelectedPK 0, Accept leaves Setting untouched and the dialog stays open.
            if (SelectedPK == 0)
            {
                return;
            }
            ImagesProperty property = new ImagesProperty { imagePK = SelectedPK, altText = Convert.ToString(grid1.CurrentRow.Cells["altText"].Value) };
            // Only these two keys record anything; any other key just closes the dialog. Each
            // choice is queued in a list of the kind ImagesProperty.SaveImageProperty writes and
            // clears.
            if (key == "settingLogoMain")
            {
                Setting.logoMainPK = SelectedPK;
                Setting.ImagesPropertyPublic1.Add(property);
            }
            if (key == "settingRules")
            {
                Setting.ruleImagePK = SelectedPK;
                Setting.ImagesPropertyRules.Add(property);
            }
            Close();
        }
    }
}
