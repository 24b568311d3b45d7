/*
 * Shows one line of text for a product: its code, name and serial, then its two brand names.
 * StartGetInfo only clears that text, and GetInfo rebuilds it from one products query.
 */
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>Shows the chosen good (code, name, serial) with its two brands.</summary>
    public class Brand3 : UserControl
    {
        readonly Label label = new Label { Dock = DockStyle.Fill };

        public Brand3()
        {
            Controls.Add(label);
        }

        public void StartGetInfo()
        {
            ClearItems();
        }

        public void ClearItems()
        {
            label.Text = string.Empty;
        }

        public void GetInfo(long productPK, string name, string serial, long code)
        {
            // The left joins keep the product row when a brand is missing, and the missing name
            // then shows as empty text.
            DataTable dt = MainAction.PublicSelectParams("select brand.name as b1, brand2.name as b2 from products left join brand on brand.pk = products.brandPK left join brand2 on brand2.pk = products.brand2PK where products.pk = @p", "@p", productPK);
            // With code 12, name "Bolt" and an empty serial, the Trim gives "12-Bolt". If the pk
            // matches no product, the brand part is left off.
            label.Text = (code + "-" + name + " " + serial).Trim() + (dt.Rows.Count > 0 ? " : " + dt.Rows[0]["b1"] + " / " + dt.Rows[0]["b2"] : "");
        }
    }
}
