/*
 * Fetches the invoice lines of one product and invoice type in the fiscal period, then folds them
 * into one row per year and period, which replaces the fetched rows in table. months sets the
 * period length, and profit makes the amount Class1.SZCalc's result instead of totalPrice3.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>A product's sales, purchases or profit per period of the fiscal year: month (7 characters of the date), quarter (3 months) or half-year (6).</summary>
    public class PeriodReport : GridReport
    {
        public PeriodReport(string caption, long productPK, string factorType, int months, bool profit)
            : base(caption + " - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                FillReport("select factorHeader.date, factorHeader.factorType, factorBody.productPK, factorBody.quantity, factorBody.totalPrice2, factorBody.totalPrice3"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.fpCode = @fp and factorBody.productPK = @p and factorHeader.factorType = @t",
                    "@fp", PublicVars.fpCode, "@p", productPK, "@t", factorType);
                DataTable sums = new DataTable();
                sums.Columns.Add("period", typeof(string));
                sums.Columns.Add("quantity", typeof(double));
                sums.Columns.Add("price", typeof(double));
                foreach (DataRow r in table.Rows)
                {
                    string date = r["date"].ToString();
                    int month = Convert.ToInt32(date.Substring(5, 2));
                    // The date is read as year in characters 0–3 and month in 5–6. For 1402/05/17
                    // with months = 3, (5 - 1) / 3 + 1 = 2 gives key 1402/2. With months = 1 it
                    // gives 1402/5.
                    string period = date.Substring(0, 4) + "/" + ((month - 1) / months + 1);
                    DataRow[] found = sums.Select("period = '" + period + "'");
                    // Reuses the row for this key or adds one starting at zero, so each key
                    // appears once.
                    DataRow sum = found.Length > 0 ? found[0] : sums.Rows.Add(period, 0.0, 0.0);
                    double quantity = Convert.ToDouble(r["quantity"]);
                    sum["quantity"] = (double)sum["quantity"] + quantity;
                    // The profit branch passes totalPrice2, while the plain branch sums
                    // totalPrice3.
                    sum["price"] = (double)sum["price"] + (profit
                        ? Class1.SZCalc(false, 0, productPK, quantity, Convert.ToDouble(r["totalPrice2"]), date, factorType)
                        : Convert.ToDouble(r["totalPrice3"]));
                }
                // The sort is on the key as text, so with monthly keys 1402/10 comes before
                // 1402/2.
                sums.DefaultView.Sort = "period";
                table = sums;
            };
        }
    }
}
