/*
 * Lists the foroosh and carfix invoices dated from date1 to date2, both inclusive. It fills an sz
 * column from Class1.SZFactor for each one, and appends one extra row holding their total.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian.SZDateRange
{
    /// <summary>The profit of each sale invoice in a date range, with the range's total in the last row.</summary>
    public class SZDateRangeDetail : GridReport
    {
        public SZDateRangeDetail(string date1, string date2)
            : base("سود و زیان بازه زمانی " + date1 + " - " + date2)
        {
            Load += delegate
            {
                FillReport("select factorHeader.pk, factorHeader.code, factorHeader.date, " + ReportLayout.ContactName + " as customer from factorHeader left join contacts on contacts.pk = factorHeader.customerPK"
                    + " where factorHeader.fpCode = @fp and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') and factorHeader.date >= @d1 and factorHeader.date <= @d2 order by factorHeader.date",
                    "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2);
                table.Columns.Add("sz", typeof(double));
                Class1 c = new Class1();
                double total = 0;
                foreach (DataRow r in table.Rows)
                {
                    r["sz"] = c.SZFactor(Convert.ToInt64(r["pk"]));
                    // The cast holds because the column was created as double.
                    total += (double)r["sz"];
                }
                // Only customer and sz are set on this row, so its pk and other columns stay
                // empty. Code that reads pk from every row must skip it. For example, sz values
                // 120 and -20 give a total of 100.
                DataRow sum = table.NewRow();
                sum["customer"] = "جمع";
                sum["sz"] = total;
                table.Rows.Add(sum);
            };
        }
    }
}
