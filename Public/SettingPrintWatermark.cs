/*
 * A dialog that edits one settingPrintWatermark row: its text and a picture kept as raw bytes.
 * Choosing or removing a picture changes only the in-memory copy and its preview, and nothing
 * reaches the table until the save button is pressed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The watermark text and picture of one print layout of a form (table settingPrintWatermark), which Class1.SetWMText/SetWMPic apply.</summary>
    public partial class SettingPrintWatermark : Form
    {
        object[] keys;
        /// <summary>
        /// Holds the picture file's bytes as read; null means no picture.
        /// </summary>
        byte[] picture;

        public SettingPrintWatermark(string formName, string layout)
        {
            InitializeComponent();
            keys = new object[] { "fpCode", PublicVars.fpCode, "formName", formName, "layout", layout };
            DataRow row = DialogData.FindRow("settingPrintWatermark", keys);
            textBox1.Text = row["wmText"].ToString();
            // A DBNull column fails the "as" cast and gives null, which shows as no picture.
            picture = row["wmPicture"] as byte[];
            ShowPicture();
        }

        void ShowPicture()
        {
            // The preview is decoded from the bytes each time, so the image shown always matches
            // what will be saved.
            pictureBox1.Image = picture == null ? null : Image.FromStream(new MemoryStream(picture));
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            // The file is stored byte for byte, in its own format, without re-encoding.
            picture = File.ReadAllBytes(ofd.FileName);
            ShowPicture();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The picture is removed only from memory; the stored one stays until the save button
            // is pressed.
            picture = null;
            ShowPicture();
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            DialogData.SaveRow("settingPrintWatermark", keys, new[] { "wmText", "wmPicture" }, new object[] { textBox1.Text, picture });
            Close();
        }
    }
}
