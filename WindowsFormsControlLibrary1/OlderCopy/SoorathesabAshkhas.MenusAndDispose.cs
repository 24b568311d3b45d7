/*
 * Handles a menu click that re-shows grid rows whose bestankar tag is positive, a label click that
 * opens a modal report for the current contact, and disposal of designer components.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Printing;
namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        private void خطوطبستانکاررانشانبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rows are only ever set visible here, never hidden; a null Tag converts to 0 and is
            // skipped.
            for (int k = 0; k < grid1.Rows.Count; k++)
            {
                if (Convert.ToDouble(grid1["bestankar", k].Tag) > 0)
                {
                    grid1.Rows[k].Visible = true;
                }
            }
        }
        private void label8_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure converting the tag or contactPK, or showing the dialog, is caught,
                // so the click does nothing.
                if (Convert.ToInt64(label8.Tag) > 0)
                {
                    Reports.khazaneh.ChequesPasNashodeh frm = new Reports.khazaneh.ChequesPasNashodeh(Convert.ToInt64(contactPK));
                    frm.ShowDialog();
                }
            }
            catch { }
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
