/*
 * A dialog that loads and saves the header text of one invoice layout for the current fiscal
 * period.
 */
using System;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The header text printed on one invoice layout (table settingPrintHeader).</summary>
    public partial class SettingPrintHeader : Form
    {
        object[] keys;

        public SettingPrintHeader(string layout)
        {
            InitializeComponent();
            keys = new object[] { "fpCode", PublicVars.fpCode, "layout", layout };
            // A null headerText is DBNull, whose ToString is "", so a new layout opens empty.
            textBox1.Text = DialogData.FindRow("settingPrintHeader", keys)["headerText"].ToString();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // The row is keyed by fpCode and layout only, so every form shares one header per
            // layout.
            DialogData.SaveRow("settingPrintHeader", keys, new[] { "headerText" }, new object[] { textBox1.Text });
            Close();
        }
    }
}
