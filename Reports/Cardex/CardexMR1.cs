/*
 * Builds a stock and value list of products up to a date. When the form is shown, each row of the
 * products table given to the constructor is looked up for its stock and its average purchase
 * price. One row per product goes into tbl, which then becomes the displayed table.
 */
using System;
using System.Data;
using Public;

namespace Reports.Cardex
{
    /// <summary>The quantity and value kardex of products up to a date: for each product its stock (mandeh) and its value at the average purchase price (rmandeh).</summary>
    public class CardexMR1 : GridReport
    {
        public bool clearTbl = true;
        public bool calcAmani = true;
        public DataTable tbl = new DataTable();
        private readonly string date1;
        private readonly string date2;
        private readonly DataTable products;

        public CardexMR1(string date1, string date2, DataTable products)
            : base("کاردکس مقداری ریالی")
        {
            this.date1 = date1;
            this.date2 = date2;
            this.products = products;
            Shown += CardexMR1_Shown;
        }

        public void CardexMR1_Shown(object sender, EventArgs e)
        {
            // A new table is built when clearTbl is set or tbl has no columns yet. With clearTbl
            // false and a table already set up, rows are added after the existing ones, so each
            // run adds the products again.
            if (clearTbl || tbl.Columns.Count == 0)
            {
                tbl = new DataTable();
                tbl.Columns.Add("productPK", typeof(long));
                tbl.Columns.Add("name", typeof(string));
                tbl.Columns.Add("mandeh", typeof(double));
                tbl.Columns.Add("rmandeh", typeof(double));
            }
            foreach (DataRow row in products.Rows)
            {
                long pk = Convert.ToInt64(row["PK"]);
                double mandeh = Cardex.CardexQuickNoDepo(pk, date1, date2, PublicVars.fpCode);
                double price = Class1.GetAveragePriceKharid(false, 0, pk, date1, date2, PublicVars.fpCode);
                // rmandeh is the stock times the average purchase price. For example, 4 units at
                // 2500 give 10000.
                tbl.Rows.Add(pk, Class1.GetProductName(pk), mandeh, mandeh * price);
            }
            table = tbl;
            // A null sender only builds the table. The Shown event passes the form itself, so the
            // list is shown then.
            if (sender != null)
            {
                ShowTable();
            }
        }
    }
}
