/*
 * Shows one waste document, read only. When the form loads, it reads the number and date of the
 * document keyed by the static dPK into a top label, and that document's lines into the grid.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Kharidforoosh
{
    /// <summary>Shows a waste document (factorType zayeat): its number, date and lines, read only.</summary>
    public class Zayeat : Form
    {
        /// <summary>Set by the caller before ShowDialog: the document to show.</summary>
        public static long dPK;

        Label label1 = new Label();
        DataGridView grid1 = new DataGridView();

        public Zayeat()
        {
            Text = "ضایعات";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 400);
            label1.Dock = DockStyle.Top;
            label1.Height = 30;
            grid1.Dock = DockStyle.Fill;
            grid1.ReadOnly = true;
            grid1.AllowUserToAddRows = false;
            // The grid is added before the label. The label therefore docks first and takes the
            // top strip, and the Fill grid gets only the space left.
            Controls.Add(grid1);
            Controls.Add(label1);
            // dPK is read here, at load time, so the caller must set it before showing the form.
            Load += delegate
            {
                DataTable h = MainAction.PublicSelectParams("select code, date from factorHeader where pk = @pk", "@pk", dPK);
                if (h.Rows.Count > 0)
                    label1.Text = "شماره: " + h.Rows[0]["code"] + "    تاریخ: " + h.Rows[0]["date"];
                // Left joins keep lines whose product or depot row is missing, with those names
                // blank. Lines match on headerCode equal to the document pk and are shown in radif
                // order.
                grid1.DataSource = MainAction.PublicSelectParams("select products.code as [کد کالا], products.name as [کالا], depo.name as [انبار], factorBody.quantity as [مقدار], factorBody.uniqPrice as [فی], factorBody.description as [توضیحات]"
                    + " from factorBody left join products on products.pk = factorBody.productPK left join depo on depo.pk = factorBody.depoPK where factorBody.headerCode = @pk order by factorBody.radif", "@pk", dPK);
            };
        }
    }
}
