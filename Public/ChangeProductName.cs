/*
 * Loads a product's name by pk into a text box and, when the button is pressed, writes the trimmed
 * text back to products and closes. The button is also the form's accept button, so Enter does the
 * same.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Renames one product; the caller reads the stored name back afterwards.</summary>
    public partial class ChangeProductName : Form
    {
        long productPK;

        public ChangeProductName(long productPK)
        {
            InitializeComponent();
            this.productPK = productPK;
            // An unknown pk leaves the box empty. A blank entry is refused without saving, and the
            // form stays open.
            DataTable dt = MainAction.PublicSelectParams("select name from products where pk = @pk", "@pk", productPK);
            if (dt.Rows.Count > 0)
                textBox1.Text = dt.Rows[0]["name"].ToString();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty)
                return;
            // The trimmed text is what gets stored, so leading and trailing spaces are dropped.
            MainAction.Execute("update products set name = @name where pk = @pk", PublicVars.publicConString, "@name", textBox1.Text.Trim(), "@pk", productPK);
            Close();
        }
    }
}
