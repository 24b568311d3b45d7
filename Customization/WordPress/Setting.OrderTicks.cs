using System;
using System.Drawing;
using System.Windows.Forms;

namespace Customization.WordPress
{
    public partial class Setting : Form
    {
        /// <summary>Clears the ticks of the listed web orders (after an import).</summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                grid6["tik6", i].Value = false;
                grid6.Rows[i].DefaultCellStyle.BackColor = Color.White;
            }
        }
    }
}
