/*
 * Shows the lines of one invoice with a profit column. On Load it queries the lines of the invoice
 * whose pk is factorPK. It then adds an sz column and fills it row by row from Class1.SZCalc,
 * using each line's product, quantity, price after discount, date and invoice type. factorPK and
 * factorcode are static and are read only when Load fires, so both must be set before the form is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The profit of each line of one invoice (factorPK, set before it is shown) against the average purchase price.</summary>
    public class SZFactor : GridReport
    {
        public static long factorPK;
        public static long factorcode;

        public SZFactor(string tag, List<string> factorTypes)
            : base("سود و زیان فاکتور")
        {
            Load += delegate
            {
                Text += " " + factorcode;
                // products is left-joined, so a line whose product row is missing still appears,
                // with a null product name.
                FillReport("select factorBody.productPK, products.name as product, factorBody.depoPK, factorBody.quantity, factorBody.totalPrice2, factorHeader.date, factorHeader.factorType"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join products on products.pk = factorBody.productPK where factorHeader.pk = @pk", "@pk", factorPK);
                table.Columns.Add("sz", typeof(double));
                foreach (DataRow r in table.Rows)
                {
                    r["sz"] = Class1.SZCalc(false, 0, Convert.ToInt64(r["productPK"]), Convert.ToDouble(r["quantity"]), Convert.ToDouble(r["totalPrice2"]), r["date"].ToString(), r["factorType"].ToString());
                }
            };
        }
    }
}
