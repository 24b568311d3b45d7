using System.Collections.Generic;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The place tree of each warehouse (table productPlaceGroupLevel): a new place is a root, or under the selected place when the box is ticked.</summary>
    public class ProductsPlaces : ListEditor
    {
        CheckBox checkBox1 = new CheckBox { Text = "زیر مکان انتخاب شده", AutoSize = true };

        public ProductsPlaces() : base("مکان کالا در انبار", "productPlaceGroupLevel", "depoPK", "select pk, name from depo where fpCode = @fp order by name", true, false)
        {
            label1.Text = "انبار";
            flow.Controls.Add(checkBox1);
        }

        protected override void AddValues(List<string> cols, List<object> vals)
        {
            cols.Add("parent");
            vals.Add(checkBox1.Checked ? SelectedPK : 0);
        }
    }
}
