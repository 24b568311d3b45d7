/*
 * Lists a product's sale lines (foroosh and carfix invoices) in the current fiscal period between
 * two dates, with the customer's name. It adds a per-line profit column that Class1.SZCalc works
 * out from quantity, price after discount, date and invoice type.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The profit of each sale line of a product in a date range.</summary>
    public class SZOneProduct : GridReport
    {
        public SZOneProduct(long productPK, string date1, string date2)
            : base("سود و زیان کالا - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                // Both date bounds are inclusive and rows come back in date order. contacts is
                // left-joined, so a sale with no matching contact still shows, with an empty
                // customer.
                FillReport("select factorHeader.code, factorHeader.date, factorHeader.factorType, " + ReportLayout.ContactName + " as customer, factorBody.quantity, factorBody.totalPrice2"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join contacts on contacts.pk = factorHeader.customerPK"
                    + " where factorHeader.fpCode = @fp and factorBody.productPK = @p and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix')"
                    + " and factorHeader.date >= @d1 and factorHeader.date <= @d2 order by factorHeader.date",
                    "@fp", PublicVars.fpCode, "@p", productPK, "@d1", date1, "@d2", date2);
                table.Columns.Add("sz", typeof(double));
                foreach (DataRow r in table.Rows)
                {
                    // productPK comes from the constructor argument, not the row, because every
                    // row of this query is for that one product.
                    r["sz"] = Class1.SZCalc(false, 0, productPK, Convert.ToDouble(r["quantity"]), Convert.ToDouble(r["totalPrice2"]), r["date"].ToString(), r["factorType"].ToString());
                }
            };
        }
    }
}
