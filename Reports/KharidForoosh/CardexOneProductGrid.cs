/*
 * Lists the invoice lines that move one product in a date range and adds a running stock column.
 * The read runs in a Load handler, so the table is ready before GridReport.OnLoad shows it.
 * Direction maps each invoice type to +1, -1 or 0. The running total adds each line's signed
 * quantity in date order.
 */
using System;
using System.Collections;
using System.Data;
using Public;

namespace Reports.KharidForoosh
{
    /// <summary>The stock card of one product in a date range: each invoice line that moves it, with the running stock.
    /// When contacts are given, only their invoices are listed.</summary>
    public class CardexOneProductGrid : GridReport
    {
        public CardexOneProductGrid(long productPK, string date1, string date2, ArrayList contacts, bool allDepoes, DataTable extra, bool showPrices)
            : base("کاردکس کالا - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                string only = string.Empty;
                // A date2 shorter than 12 characters is taken as a bare date and extended to the
                // end of that day, so lines on that day are included.
                ArrayList p = new ArrayList { "@fp", PublicVars.fpCode, "@p", productPK, "@d1", date1, "@d2", date2.Length < 12 ? date2 + " 23:59:59" : date2 };
                for (int i = 0; i < contacts.Count; i++)
                {
                    // Builds one placeholder per contact. For example, three contacts give " and
                    // factorHeader.customerPK in (@c0, @c1, @c2)". With no contacts the filter
                    // stays empty and every party's invoices count.
                    only += (i == 0 ? " and factorHeader.customerPK in (@c0" : ", @c" + i) + (i == contacts.Count - 1 ? ")" : string.Empty);
                    p.Add("@c" + i);
                    p.Add(Convert.ToInt64(contacts[i]));
                }
                FillReport("select factorHeader.pk as factorPK, factorHeader.code, factorHeader.date, factorHeader.factorType, " + ReportLayout.ContactName + " as customer, factorBody.quantity, factorBody.uniqPrice, factorBody.totalPrice3"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join contacts on contacts.pk = factorHeader.customerPK"
                    + " where factorHeader.fpCode = @fp and factorBody.productPK = @p and factorHeader.date >= @d1 and factorHeader.date <= @d2" + only + " order by factorHeader.date", p.ToArray());
                table.Columns.Add("mandeh", typeof(double));
                double mandeh = 0;
                foreach (DataRow r in table.Rows)
                {
                    // For example, a kharid of 10 followed by a foroosh of 3 gives 10 and then 7.
                    // A type that Direction maps to 0 leaves the stock unchanged.
                    mandeh += Direction(r["factorType"].ToString()) * Convert.ToDouble(r["quantity"]);
                    r["mandeh"] = mandeh;
                }
                // The price columns are removed only after the loop, which needs just the
                // quantities.
                if (!showPrices)
                {
                    table.Columns.Remove("uniqPrice");
                    table.Columns.Remove("totalPrice3");
                }
            };
        }

        /// <summary>1 for the invoice types that bring stock in, -1 for those that take it out, 0 for the rest.</summary>
        public static int Direction(string factorType)
        {
            switch (factorType)
            {
                case "kharid":
                case "bforoosh":
                case "damani":
                    return 1;
                case "foroosh":
                case "bkharid":
                case "carfix":
                case "pamani":
                    return -1;
            }
            // Any other type, including an empty string, counts as 0.
            return 0;
        }
    }
}
