/*
 * Two menu handlers on the main form and its disposal. One looks up the balance for the id held in
 * comboBox1.Tag and reports it by sign in a right-aligned message box. The other opens a product
 * dialog for the grid row that has the current cell.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevComponents.Editors;

using Public;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        private void وضعیتبدهکارییابستانکاریشخصToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Public.Class1 c = new Public.Class1();

                Hashtable balance = c.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), Public.PublicVars.fpCode,
                    Public.PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");

                // The sign picks one of three messages. Only the two non-zero cases show the
                // amount, formatted by money.
                if (Convert.ToDouble(balance[Convert.ToInt64(comboBox1.Tag)]) < 0)
                    MessageBox.Show(Public.Class1.money(balance[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بستانکار","توجه",MessageBoxButtons.OK,MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);

                if (Convert.ToDouble(balance[Convert.ToInt64(comboBox1.Tag)]) == 0)
                    MessageBox.Show("تسویه", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                if (Convert.ToDouble(balance[Convert.ToInt64(comboBox1.Tag)]) > 0)
                    MessageBox.Show(Public.Class1.money(balance[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بدهکار","توجه",MessageBoxButtons.OK,MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
            }
            catch { }
        }

        private void مشخصاتکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This needs a current cell in grid1.
            Kharidforoosh.ProductInformation productInformation =
                new Kharidforoosh.ProductInformation(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value));

            productInformation.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only when disposing is true.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
