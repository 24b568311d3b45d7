/*
 * Maintains the lengths of one product in the current fiscal period: rows are sorted by their
 * numeric value, a new length must parse as a number, and each new length gets the next order
 * value for that product.
 */
using System;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    /// <summary>The lengths a product is made in (CylaNoLength, in centimetres), which the invoice rounds an entered length to.</summary>
    public class Length : TableDialog
    {
        readonly long productPK;

        public Length(long productPK)
        {
            this.productPK = productPK;
            Text = "طول";
            label1.Text = "length (cm)";
        }

        protected override void RefreshRows()
        {
            // Sorting by lengthNum rather than by the text puts 90 before 120.
            Fill("select pk, length, lengthNum from CylaNoLength where productPK = @p and fpCode = @fp order by lengthNum", "@p", productPK, "@fp", PublicVars.fpCode);
        }

        protected override void AddRow(string text)
        {
            double value;
            if (!double.TryParse(text, out value))
            {
                MessageBox.Show("کاربر گرامی ، لطفا عدد وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The typed text and its parsed number are both stored; order is one more than the
            // product's current maximum, e.g. existing orders 1 and 2 give 3, and the first length
            // gets 1.
            Execute("insert into CylaNoLength (productPK, length, lengthNum, [order], fpCode) values (@p, @t, @n, (select ifnull(max([order]), 0) + 1 from CylaNoLength where productPK = @p and fpCode = @fp), @fp)",
                "@p", productPK, "@t", text, "@n", value, "@fp", PublicVars.fpCode);
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from CylaNoLength where pk = @pk", "@pk", pk);
        }
    }
}
