/*
 * Handles input events for a quick pre-invoice form and adds products and contacts from its fields
 * under the shared fpCode. SubmitNewProduct inserts a product named from a grid row, then reads a
 * key back, so those two calls must stay in that order.
 */
#region

using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public;
using static Public.PublicVars;

#endregion

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick : UserControl
    {
        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus to buttonX2 rather than leaving the keystroke to the text box.
            if (e.KeyCode == Keys.Return)
            {
                buttonX2.Focus();
            }
        }

        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so this handler blocks until it closes.
            var frm = new Kharidforoosh.HazinehDescription("pishfactorquick", hazinehDescription);
            frm.ShowDialog();
        }

        private long SubmitNewProduct(int rowIndex)
        {
            var class1 = new Class1();
            // Only the grid's product cell supplies data; a null cell value throws here.
            class1.SubmitProduct(grid1["product", rowIndex].Value.ToString(), "", "", "", "", 0, "", 0, 0, 0, 1, 3, 0,
                fpCode);
            // Returns one less than the products pk figure read after the insert.
            return Class1.maxNumberWithoutFPCode("pk", "products") - 1;
        }

        private long SubmitNewCustomer()
        {
            // The contact's code comes from maxNumber over contacts for fpCode; an empty dropdown
            // selection throws.
            return Class1.CreateContact(0, 0, Class1.maxNumber("code", "contacts", fpCode), nameTxt.Text.Trim(),
                familyTxt.Text.Trim(), companyTxt.Text.Trim(), "", "", "", "",
                mobileTxt.Text.Trim(), "", "", 0, "", "", 0, "", "shenasaee", "", "1", "", "", "",
                "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", "", "", "", "", addressTxt.Text.Trim(),
                telTxt.Text.Trim(), "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                radDropDownList1.SelectedItem.Tag.ToString(), "", fpCode);
        }
    }
}
