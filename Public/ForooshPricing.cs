/*
 * Lists the products of the current fp with one price column editable and, on the button, writes
 * back only the rows whose state is Modified, each by its pk, then closes. The protected
 * constructor lets a subclass edit another products column under its own title.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Fixed pricing: the sale price (products.salePrice) of every product, edited in one list.</summary>
    public partial class ForooshPricing : Form
    {
        string column;
        DataTable products;

        public ForooshPricing() : this("salePrice", "قیمت گذاری ثابت")
        {
        }

        protected ForooshPricing(string column, string title)
        {
            InitializeComponent();
            this.column = column;
            Text = title;
            products = MainAction.PublicSelectParams("select pk, code, name, serialNo, [" + column + "] from products where fpCode = @fp order by name", "@fp", PublicVars.fpCode);
            foreach (DataColumn c in products.Columns)
                c.ReadOnly = c.ColumnName != column;
            grid1.DataSource = products;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Commits the open cell and the binding's current row first, so the last edit is
            // already Modified when the loop reads row states.
            grid1.EndEdit();
            BindingContext[products].EndCurrentEdit();
            foreach (DataRow dr in products.Rows)
                if (dr.RowState == DataRowState.Modified)
                    MainAction.Execute("update products set [" + column + "] = @v where pk = @pk", PublicVars.publicConString, "@v", dr[column], "@pk", dr["pk"]);
            products.AcceptChanges();
            Close();
        }
    }
}
