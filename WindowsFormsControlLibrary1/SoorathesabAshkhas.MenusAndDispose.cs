/*
 * Handles the context-menu and label clicks of a person's account statement grid, and disposes the
 * control. Each handler reads the current grid row or label8's Tag, opens a modal dialog, then
 * disposes it.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace WindowsFormsControlLibrary1
    
{
    public partial class SoorathesabAshkhas : UserControl
    {
        private void تغییرتاریخیاساعتسندToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count > 0)
            {
                Kharidforoosh.ChangeFactorDateTime f = new Kharidforoosh.ChangeFactorDateTime
                    (Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString()));
                f.ShowDialog();
                // Reloads the grid after the dialog closes, so any changed date or time shows.
                GetInfo();
                f.Dispose();
            }
        }

        private void خطوطبستانکاررانشانبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // Only rows whose bestankar Tag converts above zero are shown; other rows keep
                // their current visibility.
                if (Convert.ToDouble(grid1["bestankar", i].Tag) > 0)
                    grid1.Rows[i].Visible = true;
            }
        }

        private void label8_Click(object sender, EventArgs e)
        {
            // Any conversion or dialog exception is swallowed, so the click then does nothing.
            try
            {
                if (Convert.ToInt64(label8.Tag) > 0)
                {
                    Reports.khazaneh.ChequesPasNashodeh f = new Reports.khazaneh.ChequesPasNashodeh(Convert.ToInt64(contactPK));
                    f.ShowDialog();
                    f.Dispose();
                }
            }
            catch
            {
 
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
