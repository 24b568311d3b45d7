/*
 * Lists every foroosh and carfix invoice of the fiscal period in date order. It then adds an sz
 * column that holds Class1.SZFactor's result for each invoice's pk.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The profit of every sale invoice of the fiscal period.</summary>
    public class SZAllFactors : GridReport
    {
        public SZAllFactors()
            : base("سود و زیان تمام فاکتورها")
        {
            Load += delegate
            {
                FillReport("select factorHeader.pk, factorHeader.code, factorHeader.date, " + ReportLayout.ContactName + " as customer from factorHeader left join contacts on contacts.pk = factorHeader.customerPK"
                    + " where factorHeader.fpCode = @fp and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') order by factorHeader.date", "@fp", PublicVars.fpCode);
                // The column is added after the query so each fetched row can take its value in
                // the loop below.
                table.Columns.Add("sz", typeof(double));
                Class1 c = new Class1();
                foreach (DataRow r in table.Rows)
                {
                    r["sz"] = c.SZFactor(Convert.ToInt64(r["pk"]));
                }
            };
        }
    }
}
