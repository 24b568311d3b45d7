/*
 * Works out the lines of an order in grid1 and loads a saved order into it. StartGetInfo resets
 * the form through the New button, then reads the order's header and body rows, passing each row
 * through CalcRow so its amounts are rebuilt. CalcRow also runs after each typed cell; it keeps
 * raw amounts in cell Tags, formatted text in Values, and sums the Tags into totalPriceLbl.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class Order : UserControl
    {
        void SetRowNo()
        {
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
                grid1["radif", i].Value = i + 1;
        }

        /// <summary>
        /// Null, empty or unparsable text gives 0; comma separators are stripped first, so "1,250"
        /// reads as 1250.
        /// </summary>
        static double ToNumber(object value)
        {
            double n;
            return double.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture).Replace(",", string.Empty), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        /// <summary>After a cell is typed: a product code brings the product and its sale price; the line's amounts
        /// (raw in each cell's Tag) are quantity x price less the discount; the order's total goes to totalPriceLbl.</summary>
        void CalcRow(int i, string column)
        {
            // The index arrives through BeginInvoke after the edit has ended, so the row may be
            // gone by then.
            if (i < 0 || i >= grid1.Rows.Count)
                return;
            grid1["edited", i].Value = "1";
            // With no product of this code in the order's fiscal period, kalaPK and vahedPK become
            // null and the product cell shows a not-found text.
            if (column == "kalaCode")
            {
                DataTable p = MainAction.PublicSelectParams("select pk, name, ifnull(serialNo, '') as serialNo, ifnull(salePrice, 0) as salePrice, ifnull(vahedPK, 0) as vahedPK from products where code = @c and fpCode = @fp", "@c", ToNumber(grid1["kalaCode", i].Value), "@fp", fpCode1);
                grid1["kalaPK", i].Value = p.Rows.Count > 0 ? p.Rows[0]["pk"] : null;
                grid1["product", i].Value = p.Rows.Count > 0 ? p.Rows[0]["name"].ToString() : "کالا پیدا نشد";
                grid1["serial", i].Value = p.Rows.Count > 0 ? p.Rows[0]["serialNo"].ToString() : string.Empty;
                grid1["vahedPK", i].Value = p.Rows.Count > 0 ? p.Rows[0]["vahedPK"] : null;
                // The sale price is filled only while the line's price is zero, so a typed price
                // is kept.
                if (p.Rows.Count > 0 && ToNumber(grid1["uniqPrice", i].Value) == 0)
                    grid1["uniqPrice", i].Value = ToNumber(p.Rows[0]["salePrice"]);
            }
            if (ToNumber(grid1["quan", i].Value) == 0)
                grid1["quan", i].Value = 1;
            // Example: quantity 3, price 1,200 and discount 300 give totalPrice1 3,600 and
            // totalPrice2 = totalPrice3 = 3,300.
            double total1 = ToNumber(grid1["quan", i].Value) * ToNumber(grid1["uniqPrice", i].Value);
            string[] cols = { "uniqPrice", "takhfifPrice", "totalPrice1", "totalPrice2", "totalPrice3" };
            double[] values = { ToNumber(grid1["uniqPrice", i].Value), ToNumber(grid1["takhfifPrice", i].Value), total1, total1 - ToNumber(grid1["takhfifPrice", i].Value), total1 - ToNumber(grid1["takhfifPrice", i].Value) };
            for (int c = 0; c < cols.Length; c++)
            {
                grid1[cols[c], i].Tag = values[c];
                grid1[cols[c], i].Value = Class1.money(values[c].ToString());
            }
            SetRowNo();
            double sum = 0;
            // Sums the raw Tags, so the new row and lines never worked out add 0.
            for (int r = 0; r < grid1.Rows.Count; r++)
                sum += ToNumber(grid1["totalPrice3", r].Tag);
            totalPriceLbl.Tag = sum;
            totalPriceLbl.Text = Class1.money(sum.ToString());
        }

        /// <summary>Opens an order of the customer for editing (orderPK 0: a new one), started from the given document.</summary>
        public void StartGetInfo(long customerPK, long exPK, string exType, long orderPK)
        {
            // The New button's click handler runs first; the customer and source document are set
            // after it.
            toolStripButton1.PerformClick();
            customerPK1 = customerPK;
            this.exPK = exPK;
            this.exType = exType;
            // If no order-type header has this pk, the form stays a new order with only the
            // customer and source set.
            DataTable h = MainAction.PublicSelectParams("select * from factorHeader where pk = @pk and factorType = 'order'", "@pk", orderPK);
            if (h.Rows.Count == 0)
                return;
            status = "edit";
            this.orderPK = orderPK;
            orderCode = Convert.ToInt64(h.Rows[0]["code"]);
            orderDate = h.Rows[0]["date"].ToString();
            // The order's own fiscal period replaces the current one, so CalcRow's product lookups
            // use it.
            fpCode1 = Convert.ToInt64(h.Rows[0]["fpCode"]);
            textBox1.Text = h.Rows[0]["description"].ToString();
            DataTable b = MainAction.PublicSelectParams("select factorBody.*, products.name as productName, products.code as productCode, products.serialNo from factorBody left join products on products.pk = factorBody.productPK where headerCode = @h order by radif", "@h", orderPK);
            foreach (DataRow r in b.Rows)
            {
                int i = grid1.Rows.Add();
                grid1["pk", i].Value = r["pk"];
                grid1["kalaPK", i].Value = r["productPK"];
                grid1["kalaCode", i].Value = r["productCode"].ToString();
                grid1["product", i].Value = r["productName"].ToString();
                grid1["serial", i].Value = r["serialNo"].ToString();
                grid1["quan", i].Value = r["quantity"];
                grid1["vahedPK", i].Value = r["unitPK"];
                grid1["mostarName", i].Value = r["mostarName"].ToString();
                grid1["description", i].Value = r["description"].ToString();
                grid1["uniqPrice", i].Value = r["uniqPrice"];
                grid1["takhfifPrice", i].Value = r["takhfifPrice"];
                // An empty column name skips the product lookup, keeping the stored price; edited
                // then goes back to "0" so loaded lines count as unchanged.
                CalcRow(i, string.Empty);
                grid1["edited", i].Value = "0";
            }
        }
    }
}
