/*
 * The Width dialog overrides TableDialog's RefreshRows, AddRow and DeleteRow with queries on
 * CylaNoWidth. Rows are read and inserted for one product and the current fpCode, and deleted by
 * pk.
 */
using System;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    /// <summary>The widths a product is made in (CylaNoWidth, in centimetres), which the invoice rounds an entered width to.</summary>
    public class Width : TableDialog
    {
        readonly long productPK;

        public Width(long productPK)
        {
            this.productPK = productPK;
            Text = "عرض";
            label1.Text = "width (cm)";
        }

        protected override void RefreshRows()
        {
            // Rows are sorted by widthNum, the numeric copy, so 90 comes before 100, which text
            // order would not give.
            Fill("select pk, width, widthNum from CylaNoWidth where productPK = @p and fpCode = @fp order by widthNum", "@p", productPK, "@fp", PublicVars.fpCode);
        }

        protected override void AddRow(string text)
        {
            double value;
            if (!double.TryParse(text, out value))
            {
                MessageBox.Show("کاربر گرامی ، لطفا عدد وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Both the typed text and its parsed value are stored. The order is one past the
            // product's highest; when the product has no rows, ifnull turns the empty max into 0,
            // giving order 1.
            Execute("insert into CylaNoWidth (productPK, width, widthNum, [order], fpCode) values (@p, @t, @n, (select ifnull(max([order]), 0) + 1 from CylaNoWidth where productPK = @p and fpCode = @fp), @fp)",
                "@p", productPK, "@t", text, "@n", value, "@fp", PublicVars.fpCode);
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from CylaNoWidth where pk = @pk", "@pk", pk);
        }
    }
}
