using System;
using System.Collections;
using System.Data;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        const string lastLineSql = "select factorBody.uniqPrice, factorHeader.date from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.productPK = @p and factorHeader.factorType = @t and factorHeader.fpCode = @fp and factorHeader.date <= @d order by factorHeader.date desc, factorHeader.time desc, factorBody.pk desc limit 1";

        /// <summary>The unit price and date of the product's last line of an invoice type up to a date: { price, date }, { "0", "" } when none.</summary>
        static string[] LastPrice(long productPK, string factorType, long fpCode, string date)
        {
            DataTable dt = MainAction.PublicSelectParams(lastLineSql, "@p", productPK, "@t", factorType, "@fp", fpCode, "@d", date);
            return dt.Rows.Count == 0 ? new string[] { "0", string.Empty } : new string[] { dt.Rows[0]["uniqPrice"].ToString(), dt.Rows[0]["date"].ToString() };
        }

        public static string[] GetPriceLastForoosh(long productPK, long fpCode)
        {
            return LastPrice(productPK, "foroosh", fpCode, "1500/01/01");
        }

        public static double GetPriceLastForooshUntilDate(long productPK, long fpCode, string date)
        {
            return Convert.ToDouble(LastPrice(productPK, "foroosh", fpCode, date)[0]);
        }

        public static string[] GetPriceLastKharid(long productPK, string date)
        {
            return LastPrice(productPK, "kharid", PublicVars.fpCode, date);
        }

        /// <summary>The product's last purchase in a foreign currency up to a date: { price in that currency, currency pk, date }, empty strings when none.</summary>
        public static string[] GetPriceLastKharidArzi(long productPK, string date, int fpCode)
        {
            DataTable dt = MainAction.PublicSelectParams("select factorBody.uniqPriceArzi, factorBody.arzPK, factorHeader.date from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.productPK = @p and factorHeader.factorType = 'kharid' and factorHeader.fpCode = @fp and factorHeader.date <= @d and factorBody.arzPK > 0 order by factorHeader.date desc, factorBody.pk desc limit 1",
                "@p", productPK, "@fp", fpCode == 0 ? PublicVars.fpCode : fpCode, "@d", date);
            if (dt.Rows.Count == 0)
                return new string[] { string.Empty, string.Empty, string.Empty };
            return new string[] { dt.Rows[0]["uniqPriceArzi"].ToString(), dt.Rows[0]["arzPK"].ToString(), dt.Rows[0]["date"].ToString() };
        }

        /// <summary>The quantity-weighted average purchase price of a product between two dates, in one depot when depoPK is not 0.</summary>
        public static double GetAveragePriceKharid(bool withDepo, long depoPK, long productPK, string date1, string date2, long fpCode)
        {
            string sql = "select sum(factorBody.totalPrice2), sum(factorBody.quantity) from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.productPK = @p and factorHeader.factorType = 'kharid' and factorHeader.fpCode = @fp and factorHeader.date >= @d1 and factorHeader.date <= @d2";
            if (withDepo && depoPK != 0)
                sql += " and factorBody.depoPK = @depo";
            DataTable dt = MainAction.PublicSelectParams(sql, "@p", productPK, "@fp", fpCode, "@d1", date1, "@d2", date2, "@depo", depoPK);
            if (dt.Rows[0][1] == DBNull.Value || Convert.ToDouble(dt.Rows[0][1]) == 0)
                return 0;
            return Convert.ToDouble(dt.Rows[0][0]) / Convert.ToDouble(dt.Rows[0][1]);
        }

        /// <summary>The product's sale price; minForooshPriceState tells whether a minimum sale price applies to it.</summary>
        public static double GetProductForooshPrice(long productPK, long customerPK, ref bool minForooshPriceState, string dateTime, string factorType, double minForooshPrice)
        {
            DataTable dt = MainAction.PublicSelectParams("select salePrice, minForooshPrice from products where pk = @p", "@p", productPK);
            if (dt.Rows.Count == 0)
                return 0;
            double productMin = dt.Rows[0]["minForooshPrice"] == DBNull.Value ? 0 : Convert.ToDouble(dt.Rows[0]["minForooshPrice"]);
            minForooshPriceState = minForooshPrice > 0 || productMin > 0;
            return dt.Rows[0]["salePrice"] == DBNull.Value ? 0 : Convert.ToDouble(dt.Rows[0]["salePrice"]);
        }

        /// <summary>A price in a foreign currency in rials, at the currency's rate (arz.price).</summary>
        public double ViewArziForooshPrice(long productPK, long arzPK, bool useRate, double arziPrice)
        {
            return useRate ? arziPrice * Number("select price from arz where pk = @pk", "@pk", arzPK) : arziPrice;
        }

        /// <summary>Sets the product's sale price from a foreign-currency price, rounded to whole rials when asked.</summary>
        public void ChangeArziForooshPrice(long productPK, long arzPK, double arziPrice, bool useRate, bool round)
        {
            double price = ViewArziForooshPrice(productPK, arzPK, useRate, arziPrice);
            MainAction.Execute("update products set salePrice = @s, arzPK = @a where pk = @p", PublicVars.publicConString, "@s", round ? Math.Round(price) : price, "@a", arzPK, "@p", productPK);
        }

        public bool RoundArzPriceStatusOnChangePrice(long fpCode)
        {
            return Text("select changeForooshPriceArziAutoRound from settingKharidForoosh where fpCode = @fp", "@fp", fpCode) == "1";
        }

        /// <summary>The amount of an invoice: its lines' totals less the invoice discount plus its additions.</summary>
        public static double GetFactorPrice(long factorPK)
        {
            double lines = Number("select sum(totalPrice3) from factorBody where headerCode = @pk", "@pk", factorPK);
            return lines - Number("select takhfifPriceAll from factorHeader where pk = @pk", "@pk", factorPK) + Number("select afPrice from factorHeader where pk = @pk", "@pk", factorPK);
        }

        /// <summary>Days from the product's last sale to the date, 0 when it was never sold.</summary>
        public static long GetLastForooshTime(long productPK, string date, long fpCode)
        {
            string last = LastPrice(productPK, "foroosh", fpCode, date)[1];
            return last == string.Empty ? 0 : (long)(FromShamsi(date) - FromShamsi(last)).TotalDays;
        }

        /// <summary>The product's barcodes (kept in products.barcode, separated by '%'); at least one, maybe "".</summary>
        public static string[] GetProoductBarcodes(long productPK)
        {
            string[] codes = Text("select barcode from products where pk = @p", "@p", productPK).Split('%');
            return codes;
        }

        /// <summary>The profit of a sale line: its amount less the quantity at the average purchase price up to its date.</summary>
        public static double SZCalc(bool withDepo, long depoPK, long productPK, double quantity, double totalPrice2, string date, string factorType)
        {
            return totalPrice2 - quantity * GetAveragePriceKharid(withDepo, depoPK, productPK, "1300/01/01", date, PublicVars.fpCode);
        }

        /// <summary>The profit of one output row of a kardex table (columns product, quantity, uniqPrice, inQuantity): its price against the average of the inputs before it.</summary>
        public double SZCalcProductOrf(DataTable tbl, int row)
        {
            double inQuantity = 0, inAmount = 0;
            object product = tbl.Rows[row]["product"];
            for (int i = 0; i < row; i++)
            {
                DataRow r = tbl.Rows[i];
                if (r["product"].Equals(product) && r["inQuantity"] != DBNull.Value && Convert.ToDouble(r["inQuantity"]) > 0)
                {
                    inQuantity += Convert.ToDouble(r["inQuantity"]);
                    inAmount += Convert.ToDouble(r["inQuantity"]) * Convert.ToDouble(r["uniqPrice"]);
                }
            }
            double average = inQuantity == 0 ? 0 : inAmount / inQuantity;
            return (Convert.ToDouble(tbl.Rows[row]["uniqPrice"]) - average) * Convert.ToDouble(tbl.Rows[row]["quantity"]);
        }

        /// <summary>The profit of all the output rows ("foroosh", "bkharid", "carfix") of a kardex table.</summary>
        public double SZCalcProductTotalOrf(DataTable tbl)
        {
            double total = 0;
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                string type = tbl.Rows[i]["factorType"].ToString();
                if (type == "foroosh" || type == "bkharid" || type == "carfix")
                    total += SZCalcProductOrf(tbl, i);
            }
            return total;
        }

        /// <summary>The profit of an invoice: the sum of its lines' profits.</summary>
        public double SZFactor(long factorPK)
        {
            double total = 0;
            foreach (DataRow r in MainAction.PublicSelectParams("select factorBody.depoPK, factorBody.productPK, factorBody.quantity, factorBody.totalPrice2, factorHeader.date, factorHeader.factorType from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.pk = @pk", "@pk", factorPK).Rows)
                total += SZCalc(false, Convert.ToInt64(r["depoPK"]), Convert.ToInt64(r["productPK"]), Convert.ToDouble(r["quantity"]), Convert.ToDouble(r["totalPrice2"]), r["date"].ToString(), r["factorType"].ToString());
            return total;
        }

        /// <summary>Our profit from a customer: the profit of its sale invoices in the fiscal period.</summary>
        public static double SZCustomer(long contactPK)
        {
            Class1 c = new Class1();
            double total = 0;
            foreach (DataRow r in MainAction.PublicSelectParams("select pk from factorHeader where customerPK = @c and fpCode = @fp and (factorType = 'foroosh' or factorType = 'carfix')", "@c", contactPK, "@fp", PublicVars.fpCode).Rows)
                total += c.SZFactor(Convert.ToInt64(r["pk"]));
            return total;
        }

        /// <summary>The number of production orders of the fiscal period.</summary>
        public long TolidRowsCount()
        {
            return (long)Number("select count(*) from tolidDastoorHeader where fpCode = @fp", "@fp", PublicVars.fpCode);
        }

        const string balanceSql = "select contacts.pk, sum(shbody.bedehkar) - sum(shbody.bestankar) as balance from contacts inner join shbody on shbody.kol = contacts.kol and shbody.moeen = contacts.moeen and shbody.tafsili1 = contacts.tafsili1 and shbody.tafsili2 = contacts.tafsili2 and shbody.tafsili3 = contacts.tafsili3 and shbody.tafsili4 = contacts.tafsili4 inner join shheader on shheader.pk = shbody.headerPK where contacts.fpCode = @fp and shheader.fpCode = @fp";

        /// <summary>The balance (debit less credit) of a contact's account between two dates.</summary>
        public static double BedBesStatus(string contactPK, string date1, string date2, long fpCode)
        {
            DataTable dt = MainAction.PublicSelectParams(balanceSql + " and contacts.pk = @c and shheader.date >= @d1 and shheader.date <= @d2 group by contacts.pk", "@fp", fpCode, "@c", Convert.ToInt64(contactPK), "@d1", date1, "@d2", date2);
            return dt.Rows.Count == 0 ? 0 : Convert.ToDouble(dt.Rows[0]["balance"]);
        }

        /// <summary>The balances (debit less credit) of one contact, or of all when contactPK is 0, between two date-times: contact pk to balance.</summary>
        public Hashtable BedBesQuickFromRoot(long contactPK, long fpCode, string conString, string dateTime1, string dateTime2)
        {
            Hashtable balances = new Hashtable();
            string only = contactPK == 0 ? string.Empty : " and contacts.pk = @c";
            foreach (DataRow r in MainAction.PublicSelectParamsWithConString("select pk from contacts where fpCode = @fp" + only, conString, "@fp", fpCode, "@c", contactPK).Rows)
                balances[Convert.ToInt64(r["pk"])] = 0.0;
            string sql = balanceSql + only + " and shheader.date || ' ' || coalesce(shheader.time, '00:00:00') >= @d1 and shheader.date || ' ' || coalesce(shheader.time, '00:00:00') <= @d2 group by contacts.pk";
            foreach (DataRow r in MainAction.PublicSelectParamsWithConString(sql, conString, "@fp", fpCode, "@c", contactPK, "@d1", dateTime1, "@d2", dateTime2).Rows)
                balances[Convert.ToInt64(r["pk"])] = Convert.ToDouble(r["balance"]);
            return balances;
        }

        /// <summary>The due date of cheques on average, weighted by amount (table of date and price), counted from a date.</summary>
        public static string GetRasCheque(DataTable cheques, string date)
        {
            DateTime from = FromShamsi(date);
            double amount = 0, weighted = 0;
            foreach (DataRow r in cheques.Rows)
            {
                double price = Convert.ToDouble(r["price"]);
                amount += price;
                weighted += price * (FromShamsi(r["date"].ToString()) - from).TotalDays;
            }
            int days = amount == 0 ? 0 : (int)Math.Round(weighted / amount);
            return ToShamsi(from.AddDays(days)) + " (" + days + " روز)";
        }
    }
}
