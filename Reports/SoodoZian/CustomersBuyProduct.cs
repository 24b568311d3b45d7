/*
 * Lists, for one product and the current fiscal period, each party on invoices of a given type
 * with summed quantity and amount, largest quantity first. FillCustomers is shared: this class
 * passes the sale type and CustomersSaleProduct the purchase type.
 */
using System;
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The customers who bought a product from us (sale invoices), with their quantities and amounts.</summary>
    public class CustomersBuyProduct : GridReport
    {
        public CustomersBuyProduct(long productPK)
            : base("خریداران کالا")
        {
            Load += delegate { FillCustomers(this, productPK, "foroosh"); };
        }

        /// <summary>
        /// Appends the product name to the caption, then groups the product's invoice lines by
        /// customerPK. The left join keeps invoices whose customerPK matches no contact.
        /// </summary>
        internal static void FillCustomers(GridReport form, long productPK, string factorType)
        {
            form.Text += " - " + Class1.GetProductName(productPK);
            form.FillReport("select factorHeader.customerPK, " + ReportLayout.ContactName + " as customer, sum(factorBody.quantity) as quantity, sum(factorBody.totalPrice3) as price"
                + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join contacts on contacts.pk = factorHeader.customerPK"
                + " where factorHeader.fpCode = @fp and factorBody.productPK = @p and factorHeader.factorType = @t group by factorHeader.customerPK order by quantity desc",
                "@fp", PublicVars.fpCode, "@p", productPK, "@t", factorType);
        }
    }
}
