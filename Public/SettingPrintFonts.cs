/*
 * A dialog that edits one settingPrintFonts row, keyed by fiscal period, form name and layout. The
 * constructor fills the font list with the installed families and loads the stored font, or Tahoma
 * at size 10 when a column is null. The save button writes both values back under the same keys.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The font of one print layout of a form (table settingPrintFonts: fontName, fontSize).</summary>
    public partial class SettingPrintFonts : Form
    {
        /// <summary>
        /// Column names alternate with their values, and the same array locates the row on load and
        /// on save.
        /// </summary>
        object[] keys;

        public SettingPrintFonts(string formName, string layout)
        {
            InitializeComponent();
            foreach (FontFamily f in FontFamily.Families)
                comboBox1.Items.Add(f.Name);
            keys = new object[] { "fpCode", PublicVars.fpCode, "formName", formName, "layout", layout };
            DataRow row = DialogData.FindRow("settingPrintFonts", keys);
            // A font name not among the listed families is still kept as the combo box's text.
            comboBox1.Text = row["fontName"] == DBNull.Value ? "Tahoma" : row["fontName"].ToString();
            // The designer limits the size to 4–72, and NumericUpDown rejects a stored value
            // outside that range.
            numericUpDown1.Value = row["fontSize"] == DBNull.Value ? 10 : Convert.ToDecimal(row["fontSize"]);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            DialogData.SaveRow("settingPrintFonts", keys, new[] { "fontName", "fontSize" }, new object[] { comboBox1.Text, numericUpDown1.Value });
            Close();
        }
    }
}
