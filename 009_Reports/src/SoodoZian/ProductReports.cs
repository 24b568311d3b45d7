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

        internal static void FillCustomers(GridReport form, long productPK, string factorType)
        {
            form.Text += " - " + Class1.GetProductName(productPK);
            form.FillReport("select factorHeader.customerPK, " + ReportLayout.ContactName + " as customer, sum(factorBody.quantity) as quantity, sum(factorBody.totalPrice3) as price"
                + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join contacts on contacts.pk = factorHeader.customerPK"
                + " where factorHeader.fpCode = @fp and factorBody.productPK = @p and factorHeader.factorType = @t group by factorHeader.customerPK order by quantity desc",
                "@fp", PublicVars.fpCode, "@p", productPK, "@t", factorType);
        }
    }

    /// <summary>The suppliers who sold a product to us (purchase invoices).</summary>
    public class CustomersSaleProduct : GridReport
    {
        public CustomersSaleProduct(long productPK)
            : base("فروشندگان کالا")
        {
            Load += delegate { CustomersBuyProduct.FillCustomers(this, productPK, "kharid"); };
        }
    }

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
                    string period = date.Substring(0, 4) + "/" + ((month - 1) / months + 1);
                    DataRow[] found = sums.Select("period = '" + period + "'");
                    DataRow sum = found.Length > 0 ? found[0] : sums.Rows.Add(period, 0.0, 0.0);
                    double quantity = Convert.ToDouble(r["quantity"]);
                    sum["quantity"] = (double)sum["quantity"] + quantity;
                    sum["price"] = (double)sum["price"] + (profit
                        ? Class1.SZCalc(false, 0, productPK, quantity, Convert.ToDouble(r["totalPrice2"]), date, factorType)
                        : Convert.ToDouble(r["totalPrice3"]));
                }
                sums.DefaultView.Sort = "period";
                grid1.DataSource = sums;
            };
        }
    }

    public class SZMahaneh : PeriodReport
    {
        public SZMahaneh(long productPK) : base("سود و زیان ماهانه", productPK, "foroosh", 1, true) { }
    }

    public class SZFasliKala : PeriodReport
    {
        public SZFasliKala(long productPK) : base("سود و زیان فصلی", productPK, "foroosh", 3, true) { }
    }

    public class SZNimsalKala : PeriodReport
    {
        public SZNimsalKala(long productPK) : base("سود و زیان شش ماهه", productPK, "foroosh", 6, true) { }
    }

    public class KharidKalaMahaneh : PeriodReport
    {
        public KharidKalaMahaneh(long productPK) : base("خرید ماهانه", productPK, "kharid", 1, false) { }
    }

    public class ForooshKalaMahaneh : PeriodReport
    {
        public ForooshKalaMahaneh(long productPK) : base("فروش ماهانه", productPK, "foroosh", 1, false) { }
    }

    /// <summary>The profit of each sale line of a product in a date range.</summary>
    public class SZOneProduct : GridReport
    {
        public SZOneProduct(long productPK, string date1, string date2)
            : base("سود و زیان کالا - " + Class1.GetProductName(productPK))
        {
            Load += delegate
            {
                FillReport("select factorHeader.code, factorHeader.date, factorHeader.factorType, " + ReportLayout.ContactName + " as customer, factorBody.quantity, factorBody.totalPrice2"
                    + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode left join contacts on contacts.pk = factorHeader.customerPK"
                    + " where factorHeader.fpCode = @fp and factorBody.productPK = @p and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix')"
                    + " and factorHeader.date >= @d1 and factorHeader.date <= @d2 order by factorHeader.date",
                    "@fp", PublicVars.fpCode, "@p", productPK, "@d1", date1, "@d2", date2);
                table.Columns.Add("sz", typeof(double));
                foreach (DataRow r in table.Rows)
                {
                    r["sz"] = Class1.SZCalc(false, 0, productPK, Convert.ToDouble(r["quantity"]), Convert.ToDouble(r["totalPrice2"]), r["date"].ToString(), r["factorType"].ToString());
                }
            };
        }
    }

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
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    string type = table.Rows[i]["factorType"].ToString();
                    table.Rows[i]["sz"] = type == "foroosh" || type == "bkharid" || type == "carfix" ? c.SZCalcProductOrf(table, i) : 0;
                }
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    if (string.CompareOrdinal(table.Rows[i]["date"].ToString(), date1) < 0)
                    {
                        table.Rows.RemoveAt(i);
                    }
                }
            };
        }
    }
}
