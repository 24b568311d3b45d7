/*
 * Shows a product as a two-column table of field name and value. Every column of its products row
 * becomes a row, except null, empty-text and byte-array values, and its stock is added as the last
 * row. A product pk with no row still shows the stock row alone.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Kharidforoosh
{
    /// <summary>Shows a product's stored details and its stock, read only.</summary>
    public class ProductInformation : Form
    {
        DataGridView grid1 = new DataGridView();

        public ProductInformation(long productPK)
        {
            Text = "مشخصات کالا";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 420);
            DataTable info = new DataTable();
            info.Columns.Add("عنوان");
            info.Columns.Add("مقدار");
            DataTable dt = MainAction.PublicSelectParams("select * from products where pk = @pk", "@pk", productPK);
            if (dt.Rows.Count > 0)
                foreach (DataColumn c in dt.Columns)
                    if (dt.Rows[0][c] != DBNull.Value && dt.Rows[0][c].ToString() != string.Empty && !(dt.Rows[0][c] is byte[]))
                        info.Rows.Add(c.ColumnName, dt.Rows[0][c]);
            // Stock is computed over a fixed wide date range in the current fiscal period.
            info.Rows.Add("موجودی", Reports.Cardex.Cardex.CardexQuickNoDepo(productPK, "1300/01/01", "1450/01/01", PublicVars.fpCode));
            grid1.Dock = DockStyle.Fill;
            grid1.ReadOnly = true;
            // No blank entry row is shown, since the grid is display only.
            grid1.AllowUserToAddRows = false;
            grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid1.DataSource = info;
            Controls.Add(grid1);
        }
    }
}
