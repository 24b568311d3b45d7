/*
 * Computes orf profit for a product's outputs in a date range. It loads the product's whole ledger
 * in the fiscal period up to date2, in date order, with inQuantity set only on kharid and bforoosh
 * rows. Profit is filled only on foroosh, bkharid and carfix rows, and every other row gets 0.
 * Rows dated before date1 are removed only after every profit is computed, so the earlier rows are
 * still in the table while SZCalcProductOrf(table, i) runs.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The profit of a product's sale lines by the customary (orf) method: each output against the average of the inputs before it, over the product's ledger.</summary>
    public class SZOneProductOrf : GridReport
    {
        public SZOneProductOrf(long productPK, string date1, string date2)
            : base("سود و زیان عرفی کالا - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                FillReport("select factorHeader.code, factorHeader.date, factorHeader.factorType, factorBody.productPK as product, factorBody.quantity, factorBody.uniqPrice,"
                    + " case when factorHeader.factorType in ('kharid', 'bforoosh') then factorBody.quantity else 0 end as inQuantity"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.fpCode = @fp and factorBody.productPK = @p"
                    + " and factorHeader.date <= @d2 order by factorHeader.date", "@fp", PublicVars.fpCode, "@p", productPK, "@d2", date2);
                table.Columns.Add("sz", typeof(double));
                Class1 c = new Class1();
                // Goes from the last row to the first, each time handing SZCalcProductOrf the
                // whole table and the current row's index.
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    string type = table.Rows[i]["factorType"].ToString();
                    table.Rows[i]["sz"] = type == "foroosh" || type == "bkharid" || type == "carfix" ? c.SZCalcProductOrf(table, i) : 0;
                }
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    // Dates are compared as ordinal strings, which orders them correctly only if
                    // they share one fixed-width form. Removing rows backwards keeps the indexes
                    // of the rows not yet visited valid.
                    if (string.CompareOrdinal(table.Rows[i]["date"].ToString(), date1) < 0)
                    {
                        table.Rows.RemoveAt(i);
                    }
                }
            };
        }
    }
}
