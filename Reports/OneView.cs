using System;
using System.Windows.Forms;
using Public;

namespace Reports
{
    /// <summary>A product at a glance: the count, quantity, amount and lowest and highest unit price of each invoice type that moved it in the fiscal period.
    /// A double-click on a sale or purchase row lists the invoices at its highest price (on the lowest price cell, at its lowest).</summary>
    public class OneView : GridReport
    {
        public OneView(long productPK)
            : base("در یک نگاه - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                FillReport("select factorHeader.factorType, count(*) as rows, sum(factorBody.quantity) as quantity, sum(factorBody.totalPrice3) as price, min(factorBody.uniqPrice) as minPrice, max(factorBody.uniqPrice) as maxPrice"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.fpCode = @fp and factorBody.productPK = @p group by factorHeader.factorType",
                    "@fp", PublicVars.fpCode, "@p", productPK);
            };
            grid1.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0)
                {
                    return;
                }
                string type = grid1["factorType", e.RowIndex].Value.ToString();
                if (type == "foroosh" || type == "kharid")
                {
                    string action = (grid1.Columns[e.ColumnIndex].Name == "minPrice" ? "min" : "max") + (type == "foroosh" ? "Foroosh" : "Kharid");
                    new FactorsList(Text, action, productPK).ShowDialog();
                }
            };
        }
    }
}
