/*
 * Shows, read-only and in pk order, the opening-stock history rows of one good in one warehouse
 * for the current fiscal period.
 */
using System.Windows.Forms;
using Public.DBManagement;

namespace Dossiers.Product
{
    /// <summary>The history of the opening stock of one good in one warehouse.</summary>
    public class AvaleDoreQuantityHistory : Form
    {
        public AvaleDoreQuantityHistory(long productPK, long depoPK)
        {
            Text = "History";
            ClientSize = new System.Drawing.Size(700, 400);
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            Controls.Add(grid);
            // Rows are filtered by product, warehouse and fiscal period, all passed as parameters.
            grid.DataSource = MainAction.PublicSelectParams("select date, quantity, price, arzPrice, uniqPriceArzi, description from AvaleDoreQuantityHistory where productPK = @p and depoPK = @d and fpCode = @fp order by pk", "@p", productPK, "@d", depoPK, "@fp", Public.PublicVars.fpCode);
        }
    }
}
