/*
 * Builds a stock ledger for one product over a date range within one financial period, merging
 * movements from invoices and warehouse vouchers, production orders, waste documents and
 * depot-to-depot transfers into a single in-memory table. Invoice lines are kept only for the
 * customers in the passed list, or for every customer when the list is empty; production, waste
 * and transfer rows are added with no customer filter. Each source marks its rows "input" or
 * "output". A final pass over the date-sorted view turns those marks into in/out columns plus
 * running quantity and value balances. Rows from every depot feed one shared balance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        ///  تابعی که اطلاعات کاردکس را با در نظر قرار دادن تنها مشتری ها استخراج می نماید
        /// </summary>
        public static DataView proccessWithContactNoDepo(ArrayList contacts, Int64 product, string firstDate, string secondDate, Int64 fpCode,Int64 tolidRowsCount)
        {
            // A value shorter than 12 characters carries no time part. The start date is kept
            // bare, which is not above any entry on that day, and an end time of 23:59:59 is
            // appended so both bounds cover their whole day in the string comparisons below. A
            // value that already has a time is kept as it is.
            if (firstDate.Length < 12)
            {
                firstDate = firstDate.Trim();
            }
            if (secondDate.Length < 12)
            {
                secondDate = secondDate + " 23:59:59";
            }
            // Single quotes are doubled because both dates are pasted into SQL text below; a quote
            // inside a date would otherwise end the string literal. The numeric arguments fpCode
            // and product are pasted without quotes.
            firstDate = firstDate.Replace("'", "''");
            secondDate = secondDate.Replace("'", "''");
            // The first group of columns, up to uniqPriceArzi, is filled by each source as its
            // rows are added. inQuantity, outQuantity, mandehQuantity, outRemain, inRemain and
            // mandehRemain stay empty until the final loop. date and time are strings, so the
            // view's sort on them is textual and relies on the stored date format ordering
            // correctly as text.
            DataTable cardex = new DataTable();
            cardex.Columns.Add("factorPK", typeof(Int64));
            cardex.Columns.Add("type", typeof(string));
            cardex.Columns.Add("factorType", typeof(string));
            cardex.Columns.Add("depo", typeof(Int64));
            cardex.Columns.Add("customerPK", typeof(Int64));
            cardex.Columns.Add("customerName", typeof(string));
            cardex.Columns.Add("description", typeof(string));
            cardex.Columns.Add("product", typeof(Int64));
            cardex.Columns.Add("quantity", typeof(double));
            cardex.Columns.Add("uniqPrice", typeof(double));
            cardex.Columns.Add("totalPrice2", typeof(double));
            cardex.Columns.Add("date", typeof(string));
            cardex.Columns.Add("time", typeof(string));
            cardex.Columns.Add("code", typeof(Int64));
            cardex.Columns.Add("inQuantity", typeof(double));
            cardex.Columns.Add("outQuantity", typeof(double));
            cardex.Columns.Add("mandehQuantity", typeof(double));
            cardex.Columns.Add("outRemain", typeof(double));
            cardex.Columns.Add("inRemain", typeof(double));
            cardex.Columns.Add("mandehRemain", typeof(double));
            cardex.Columns.Add("arzName", typeof(string));
            cardex.Columns.Add("uniqPriceArzi", typeof(double));

            // The Hashtable from GetAllContactsName is looked up by the raw customerPK value of
            // each invoice row, to fill customerName and the descriptions. A key not in the table
            // returns null, and string concatenation with null leaves only the Persian prefix in
            // the description.
            Public.Class1 c = new Public.Class1();
            Hashtable ContactCodeName = new Hashtable();
            ContactCodeName = c.GetAllContactsName(fpCode);

            // k is the index for the linear scan of contacts inside the row loop.
            int k;
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select arz.name as arzName,factorBody.uniqPriceArzi,factorHeader.active,thirdscale,factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode  inner join products on factorBody.productPK = products.pk inner join ProductsScale on  ProductsScale.pk = products.scale left join arz on arz.pk = factorBody.arzPK where date >='" + firstDate+"' and date <= '" + secondDate + "' and (factorType = 'avaledore' or factorType = 'carfix' or  factorType = 'zayeat' or factorType = 'kharid' or factorType = 'foroosh' or  factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'bforoosh' or  factorType = 'pamani' or factorType = 'damani' or ((factorType = 'resid' or  factorType = 'residcarfix' or factorType = 'havaleh' or factorType = 'havalehcarfix') and active = 1)) and factorHeader.fpCode = " + fpCode + " and productpk = " + product + "");

            if (dt.Rows.Count > 0)
            {
                // customerMatches is reset for each row, so one row's match cannot carry over to
                // the next.
                bool customerMatches;
                foreach (DataRow r in dt.Rows)
                {
                    customerMatches = false;
                    // An empty contacts list means no customer filter: every row returned by the
                    // query goes on to the type branches.
                    if (contacts.Count == 0)
                    {
                        customerMatches = true;
                    }
                    else
                    {
                        // The scan stops at the first equal key, so duplicate entries in contacts
                        // do no harm. Both sides go through Convert.ToInt64, so list elements may
                        // be boxed int, long or numeric strings. With contacts {5, 9} and
                        // customerPK 9, the match happens at k = 1.
                        for (k = 0; k < contacts.Count; k++)
                        {
                            if (Convert.ToInt64(contacts[k]) == Convert.ToInt64(r["customerPK"]))
                            {
                                customerMatches = true;
                                break;
                            }
                        }
                    }
                    if (customerMatches)
                    {
                        // The branches below each test factorType on their own. Because the type
                        // strings differ, a row enters at most one branch. Input types (avaledore,
                        // kharid, resid, residcarfix, bforoosh, damani) keep quantity and
                        // uniqPrice as stored. Output types (foroosh, havaleh, havalehcarfix,
                        // sandoq, carfix, bkharid, pamani) multiply quantity by thirdscale and
                        // divide uniqPrice by it.
                        if (r["factorType"].ToString() == "avaledore")
                        {
                            // avaledore is the opening-balance document and enters the ledger as
                            // an input with the fixed description for start of period.
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "input";
                            nRow["factorType"] = "avaledore";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "اول دوره";
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                            nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                            // totalPrice2 passes through Convert.ToInt64, which rounds to the
                            // nearest whole number with ties to even, e.g. 10.5 becomes 10 and
                            // 11.5 becomes 12, before being stored in the double column.
                            nRow["totalPrice2"] = Convert.ToInt64(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            // The query aliases the column as factorTime; the lookup still finds
                            // it because DataRow name lookup falls back to a case-insensitive
                            // match when no exact-case name exists.
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        // foroosh is a sale and counts as an output. The description is the
                        // Persian phrase for sale to plus the customer name from ContactCodeName.
                        if (r["factorType"].ToString() == "foroosh")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "output";
                            nRow["factorType"] = "foroosh";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "فروش به " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            // Quantity is scaled up and price scaled down by the same thirdscale,
                            // so their product is kept. With quantity 2, thirdscale 12 and
                            // uniqPrice 120, the row gets quantity 24 and uniqPrice 10, and 24 ×
                            // 10 still equals 2 × 120 = 240 in the money balance. A thirdscale of
                            // 0 gives quantity 0 and a non-finite uniqPrice.
                            nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                            nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToDouble(r["thirdscale"]));
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        if (r["factorType"].ToString() == "havaleh")
                        {
                            // The SQL already restricts havaleh to active = 1. This check applies
                            // the same rule again on the text form of the flag, so only a value
                            // whose text is exactly "1" passes.
                            if (r["active"].ToString() == "1")
                            {
                                DataRow nRow = cardex.NewRow();
                                nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                                nRow["type"] = "output";
                                nRow["factorType"] = "havaleh";
                                nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                                nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                                nRow["customerName"] = ContactCodeName[r["customerPK"]];
                                nRow["description"] = "حواله انبار به " + ContactCodeName[r["customerPK"]];
                                nRow["product"] = Convert.ToInt64(r["productPK"]);
                                nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                                nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToDouble(r["thirdscale"]));
                                nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                                nRow["date"] = r["factorDate"].ToString();
                                nRow["time"] = r["factortime"].ToString();
                                nRow["code"] = Convert.ToInt64(r["factorCode"]);
                                nRow["arzName"] = Convert.ToString(r["arzName"]);
                                nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                                cardex.Rows.Add(nRow);
                            }
                        }
                        // havalehcarfix is handled exactly like havaleh, as an active-only output
                        // with the same warehouse-issue description and thirdscale scaling.
                        if (r["factorType"].ToString() == "havalehcarfix")
                        {
                            if (r["active"].ToString() == "1")
                            {
                                DataRow nRow = cardex.NewRow();
                                nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                                nRow["type"] = "output";
                                nRow["factorType"] = "havalehcarfix";
                                nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                                nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                                nRow["customerName"] = ContactCodeName[r["customerPK"]];
                                nRow["description"] = "حواله انبار به " + ContactCodeName[r["customerPK"]];
                                nRow["product"] = Convert.ToInt64(r["productPK"]);
                                nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                                nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToDouble(r["thirdscale"]));
                                nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                                nRow["date"] = r["factorDate"].ToString();
                                nRow["time"] = r["factortime"].ToString();
                                nRow["code"] = Convert.ToInt64(r["factorCode"]);
                                nRow["arzName"] = Convert.ToString(r["arzName"]);
                                nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                                cardex.Rows.Add(nRow);
                            }
                        }
                        // sandoq is recorded as an output with the same sale description and
                        // scaling as foroosh.
                        if (r["factorType"].ToString() == "sandoq")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "output";
                            nRow["factorType"] = "sandoq";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "فروش به " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                            nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToDouble(r["thirdscale"]));
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        if (r["factorType"].ToString() == "carfix")
                        {
                            // Only carfix body lines whose recordType is "factor" become ledger
                            // rows; carfix lines with any other recordType are dropped.
                            if (r["recordType"].ToString() == "factor")
                            {
                                DataRow nRow = cardex.NewRow();
                                nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                                nRow["type"] = "output";
                                nRow["factorType"] = "carfix";
                                nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                                nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                                nRow["customerName"] = ContactCodeName[r["customerPK"]];
                                nRow["description"] = "فروش (تعمیرگاه) به " + ContactCodeName[r["customerPK"]];
                                nRow["product"] = Convert.ToInt64(r["productPK"]);
                                nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                                nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToDouble(r["thirdscale"]));
                                nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                                nRow["date"] = r["factorDate"].ToString();
                                nRow["time"] = r["factortime"].ToString();
                                nRow["code"] = Convert.ToInt64(r["factorCode"]);
                                nRow["arzName"] = Convert.ToString(r["arzName"]);
                                nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                                cardex.Rows.Add(nRow);
                            }
                        }
                        // kharid is a purchase and counts as an input. Like all input branches, it
                        // copies quantity and uniqPrice without the thirdscale step.
                        if (r["factorType"].ToString() == "kharid")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "input";
                            nRow["factorType"] = "kharid";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "خرید از " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                            nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        if (r["factorType"].ToString() == "resid")
                        {
                            // As with havaleh, only rows whose active text is "1" are added,
                            // matching the SQL condition on the receipt types.
                            if (r["active"].ToString() == "1")
                            {
                                DataRow nRow = cardex.NewRow();
                                nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                                nRow["type"] = "input";
                                nRow["factorType"] = "resid";
                                nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                                nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                                nRow["customerName"] = ContactCodeName[r["customerPK"]];
                                nRow["description"] = "رسید انبار از " + ContactCodeName[r["customerPK"]];
                                nRow["product"] = Convert.ToInt64(r["productPK"]);
                                nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                                nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                                nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                                nRow["date"] = r["factorDate"].ToString();
                                nRow["time"] = r["factortime"].ToString();
                                nRow["code"] = Convert.ToInt64(r["factorCode"]);
                                nRow["arzName"] = Convert.ToString(r["arzName"]);
                                nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                                cardex.Rows.Add(nRow);
                            }
                        }
                        // residcarfix mirrors resid: an active-only input with the
                        // warehouse-receipt description.
                        if (r["factorType"].ToString() == "residcarfix")
                        {
                            if (r["active"].ToString() == "1")
                            {
                                DataRow nRow = cardex.NewRow();
                                nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                                nRow["type"] = "input";
                                nRow["factorType"] = "residcarfix";
                                nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                                nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                                nRow["customerName"] = ContactCodeName[r["customerPK"]];
                                nRow["description"] = "رسید انبار از " + ContactCodeName[r["customerPK"]];
                                nRow["product"] = Convert.ToInt64(r["productPK"]);
                                nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                                nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                                nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                                nRow["date"] = r["factorDate"].ToString();
                                nRow["time"] = r["factortime"].ToString();
                                nRow["code"] = Convert.ToInt64(r["factorCode"]);
                                nRow["arzName"] = Convert.ToString(r["arzName"]);
                                nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                                cardex.Rows.Add(nRow); 
                            }
                        }
                        // bforoosh, a return of a sale, brings goods back and so is added as an
                        // input.
                        if (r["factorType"].ToString() == "bforoosh")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "input";
                            nRow["factorType"] = "bforoosh";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "برگشت فروش از " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                            nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        // bkharid, a return of a purchase, sends goods out and so is added as an
                        // output with thirdscale scaling.
                        if (r["factorType"].ToString() == "bkharid")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "output";
                            nRow["factorType"] = "bkharid";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "برگشت خرید به " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                            nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToInt64(r["thirdscale"]));
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        // damani, goods received on consignment, is an input with unscaled
                        // quantity and price.
                        if (r["factorType"].ToString() == "damani")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "input";
                            nRow["factorType"] = "damani";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "دریافت کالای امانی از " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                            nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                        // pamani, consignment goods handed out, is an output with thirdscale
                        // scaling.
                        if (r["factorType"].ToString() == "pamani")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "output";
                            nRow["factorType"] = "pamani";
                            nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                            nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                            nRow["customerName"] = ContactCodeName[r["customerPK"]];
                            nRow["description"] = "پرداخت امانی به " + ContactCodeName[r["customerPK"]];
                            nRow["product"] = Convert.ToInt64(r["productPK"]);
                            nRow["quantity"] = (Convert.ToDouble(r["quantity"]) * Convert.ToDouble(r["thirdscale"]));
                            nRow["uniqPrice"] = (Convert.ToDouble(r["uniqPrice"]) / Convert.ToInt64(r["thirdscale"]));
                            nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice2"]);
                            nRow["date"] = r["factorDate"].ToString();
                            nRow["time"] = r["factortime"].ToString();
                            nRow["code"] = Convert.ToInt64(r["factorCode"]);
                            nRow["arzName"] = Convert.ToString(r["arzName"]);
                            nRow["uniqPriceArzi"] = Convert.ToDouble(r["uniqPriceArzi"]);
                            cardex.Rows.Add(nRow);
                        }
                    }
                }
            }
            #region tolid
            // tolidRowsCount is used only as a switch: any value above zero adds both production
            // queries, and zero or less skips them. Production rows ignore the contacts filter and
            // carry customerPK 0 with an empty name.
            if (tolidRowsCount > 0)
            {
                // Each production order header whose productpk is the requested product adds an
                // input of the produced quantity. Header rows are taken whatever their accepted
                // flag.
                dt = Public.DBManagement.MainAction.PublicSelect("select * from TolidDastoorHeader where date >='" + firstDate + "' and date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode + " and productpk = " + product + "");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        DataRow nRow = cardex.NewRow();
                        nRow["factorPK"] = Convert.ToInt64(r["PK"]);
                        nRow["type"] = "input";
                        nRow["factorType"] = "tolid";
                        nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                        nRow["customerPK"] = 0;
                        nRow["customerName"] = "";
                        nRow["description"] = "ساخته شده در تولید";
                        nRow["product"] = Convert.ToInt64(r["productPK"]);
                        nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                        // Production rows carry uniqPrice 0, so the final money pass leaves
                        // mandehRemain unchanged on them while still moving the quantity balance.
                        nRow["uniqPrice"] = 0;
                        nRow["totalPrice2"] = 0;
                        nRow["date"] = r["Date"].ToString();
                        // The time is cut from the date value itself: 8 characters starting at
                        // index 11, i.e. after a 10-character date and one separator. The date
                        // text must be at least 19 characters long, or Substring throws
                        // ArgumentOutOfRangeException. The full date text, time included, is also
                        // kept in the date column.
                        nRow["time"] = r["date"].ToString().Substring(11, 8);
                        nRow["code"] = Convert.ToInt64(r["Code"]);
                        nRow["arzName"] = "";
                        nRow["uniqPriceArzi"] = 0;
                        cardex.Rows.Add(nRow);
                    }
                }
                // The second query finds production order body lines that consume the requested
                // product. Header and body both have quantity, productPK, depoPK and pk, so the
                // aliases (bodyQuantity, bodyProductPK, bodyDepoPK, factorPK) pin each value to
                // the intended table. TolidDastoorHeader.date is qualified for the same reason.
                dt = Public.DBManagement.MainAction.PublicSelect("select TolidDastoorBody.quantity as bodyQuantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.productPK as bodyProductPK,TolidDastoorBody.depoPK as bodyDepoPK,TolidDastoorHeader.pk as factorPK, * from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorBody.productpk = " + product + "");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        // Only consumption from orders whose accepted text is "1" is added as an
                        // output, unlike the header rows above, which are added whatever their
                        // accepted flag.
                        if (r["accepted"].ToString() == "1")
                        {
                            DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                            nRow["type"] = "output";
                            nRow["factorType"] = "tolid";
                            // Depot and product come from the body line, the raw material being
                            // used, while date and code come from the header through the
                            // select-all columns.
                            nRow["depo"] = Convert.ToInt64(r["bodyDepoPK"]);
                            nRow["customerPK"] = 0;
                            nRow["customerName"] = "";
                            nRow["description"] = "مصرف شده در تولید";
                            nRow["product"] = Convert.ToInt64(r["bodyProductPK"]);
                            nRow["quantity"] = Convert.ToDouble(r["bodyQuantity"]);
                            nRow["uniqPrice"] = 0;
                            nRow["totalPrice2"] = 0;
                            nRow["date"] = r["Date"].ToString();
                            nRow["time"] = r["date"].ToString().Substring(11, 8);
                            nRow["code"] = Convert.ToInt64(r["Code"]);
                            nRow["arzName"] = "";
                            nRow["uniqPriceArzi"] = 0;
                            cardex.Rows.Add(nRow);
                        }
                    }
                }
            }
            #endregion
            // Waste documents flagged iszayeatHazineh = 1 are written off as a pure output with a
            // fixed description for goods fully destroyed. They bypass the contacts filter even
            // though customerPK is read. Quantity is not scaled by thirdscale, and totalPrice2
            // takes totalPrice1.
            dt = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'zayeat') and factorHeader.iszayeatHazineh = 1 and factorHeader.fpCode = " + fpCode + " and productpk = " + product + "");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow r in dt.Rows)
                {
                    DataRow nRow = cardex.NewRow();
                    nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                    nRow["type"] = "output";
                    nRow["factorType"] = "zayeatHazineh";
                    nRow["depo"] = Convert.ToInt64(r["depoPK"]);
                    nRow["customerPK"] = Convert.ToInt64(r["customerPK"]);
                    nRow["customerName"] = "سند ضایعات - کالا کاملا از بین رفته";
                    nRow["description"] = "سند ضایعات - کالا کاملا از بین رفته";
                    nRow["product"] = Convert.ToInt64(r["productPK"]);
                    nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                    nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                    nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice1"]);
                    nRow["date"] = r["factorDate"].ToString();
                    nRow["time"] = r["factortime"].ToString();
                    nRow["code"] = Convert.ToInt64(r["factorCode"]);
                    nRow["arzName"] = "";
                    nRow["uniqPriceArzi"] = 0;
                    cardex.Rows.Add(nRow);
                }
            }
            // For each depot of the period, two queries run. Waste lines whose depoPK is that
            // depot become outputs from it, and lines whose depo2PK is that depot become inputs to
            // it. A document moving 5 units from one depot to another therefore adds −5 and +5,
            // leaving the combined quantity balance unchanged.
            DataTable depos = new DataTable();
            depos = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + fpCode + "");
            for (int l = 0; l < depos.Rows.Count; l++)
            {
                // Only documents with iszayeatHazineh = 0 are read here, so these rows do not
                // overlap with the written-off waste added just above.
                dt = Public.DBManagement.MainAction.PublicSelect("select factorHeader.code,factorHeader.pk as factorPK,date,time,quantity,productPK,totalPrice1 from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where depoPK = " + depos.Rows[l]["pk"] + " and date >='" + firstDate + "' and date <= '" + secondDate + "' and factorHeader.fpCode = " + fpCode + " and factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 0 and productpk = " + product + "");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        DataRow nRow = cardex.NewRow();
                        nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                        nRow["type"] = "output";
                        nRow["factorType"] = "zayeat";
                        nRow["depo"] = Convert.ToInt64(depos.Rows[l]["pk"]);
                        nRow["customerPK"] = 0;
                        // customerName is a string column, so the integer 0 is stored as the text
                        // "0".
                        nRow["customerName"] = 0;
                        nRow["description"] = "ضایعات - انتقال از انبار " + depos.Rows[l]["name"].ToString();
                        nRow["product"] = Convert.ToInt64(r["productPK"]);
                        nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                        nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice1"]);
                        // uniqPrice is set to 0, so these waste rows do not move mandehRemain,
                        // even though totalPrice2 carries the document's totalPrice1.
                        nRow["uniqPrice"] = 0;
                        // date and time are assigned as raw column objects and converted by the
                        // string columns, unlike the other sources, which call ToString first.
                        nRow["date"] = r["date"];
                        nRow["time"] = r["time"];
                        nRow["code"] = Convert.ToInt64(r["code"]);
                        nRow["arzName"] = "";
                        nRow["uniqPriceArzi"] = 0;
                        cardex.Rows.Add(nRow);
                    }
                }
                // This is the receiving side of the same waste documents, selected by depo2PK, and
                // it produces the matching input rows.
                dt = Public.DBManagement.MainAction.PublicSelect("select factorHeader.code,factorHeader.pk as factorPK,date,time,quantity,productPK,totalPrice1 from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where depo2PK = " + depos.Rows[l]["pk"] + " and date >='" + firstDate + "' and date <= '" + secondDate + "' and factorHeader.fpCode = " + fpCode + " and factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 0 and productpk = " + product + "");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        DataRow nRow = cardex.NewRow();
                            nRow["factorPK"] = Convert.ToInt64(r["factorPK"]);
                        nRow["type"] = "input";
                        nRow["factorType"] = "zayeat";
                        nRow["depo"] = Convert.ToInt64(depos.Rows[l]["pk"]);
                        nRow["customerPK"] = 0;
                        nRow["customerName"] = 0;
                        nRow["description"] = "ضایعات - انتقال به انبار " + depos.Rows[l]["name"].ToString();
                        nRow["product"] = Convert.ToInt64(r["productPK"]);
                        nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                        nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice1"]);
                        nRow["uniqPrice"] = 0;
                        nRow["date"] = r["date"];
                        nRow["time"] = r["time"];
                        nRow["code"] = Convert.ToInt64(r["code"]);
                        nRow["arzName"] = "";
                        nRow["uniqPriceArzi"] = 0;
                        cardex.Rows.Add(nRow);
                    }
                }
            }
            #region anbartoanbar
            // The depot list is read again for the depot-to-depot transfers. Each depot adds its
            // incoming transfers as inputs and its outgoing transfers as outputs, so one transfer
            // contributes a pair of rows that cancel in the quantity balance, and in the money
            // balance when both sides carry the same uniqPrice.
            depos = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + fpCode + "");
            for (int l = 0; l < depos.Rows.Count; l++)
            {
                // The SQL sums quantity over lines that share product, date, time, document
                // number, both depots and both prices. Two lines of 3 and 4 units on the same
                // document with equal uniqPrice and totalPrice become one row of 7. Lines
                // differing in price stay as separate rows.
                dt = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity,productPK,date,time,sanadNo,depoDestination,depoSource,uniqPrice,totalPrice from anbartoanbar where depoDestination = " + depos.Rows[l]["pk"] + " and date >='" + firstDate + "' and date <= '" + secondDate + "' and fpCode = " + fpCode + " and productpk = " + product + " group By productPK,date,time,sanadNo,depoDestination,uniqPrice,totalPrice,depoSource");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        DataRow nRow = cardex.NewRow();
                        // Transfers have no invoice, so factorPK is 0 and code comes from sanadNo.
                        nRow["factorPK"] = 0;
                        nRow["type"] = "input";
                        nRow["factorType"] = "anbartoanbar";
                        nRow["depo"] = Convert.ToInt64(depos.Rows[l]["pk"]);
                        nRow["customerPK"] = 0;
                        nRow["customerName"] = 0;
                        // The description names this depot as the destination and looks up the
                        // source depot's name through GetDepoName.
                        nRow["description"] = "انتقال به انبار " + depos.Rows[l]["name"].ToString() + " از انبار " + Public.Class1.GetDepoName(Convert.ToInt64(r["depoSource"]));
                        nRow["product"] = Convert.ToInt64(r["productPK"]);
                        nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                        nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                        nRow["date"] = r["date"].ToString();
                        nRow["time"] = r["time"].ToString();
                        nRow["code"] = Convert.ToInt64(r["sanadNo"]);
                        nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice"]);
                        nRow["arzName"] = "";
                        nRow["uniqPriceArzi"] = 0;
                        cardex.Rows.Add(nRow);
                    }
                }
                // The outgoing side is selected by depoSource and gives output rows that name this
                // depot as the source and the destination looked up by depoDestination.
                dt = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity,productPK,date,time,sanadNo,depoSource,depoDestination,uniqPrice,totalPrice from anbartoanbar where depoSource = " + depos.Rows[l]["pk"] + " and date >='" + firstDate + "' and date <= '" + secondDate + "' and fpCode = " + fpCode + " and productpk = " + product + " group by productPK,date,time,sanadNo,depoSource,uniqPrice,totalPrice,depoDestination");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        DataRow nRow = cardex.NewRow();
                        nRow["factorPK"] = 0;
                        nRow["type"] = "output";
                        nRow["factorType"] = "anbartoanbar";
                        nRow["depo"] = Convert.ToInt64(depos.Rows[l]["pk"]);
                        nRow["customerPK"] = 0;
                        nRow["customerName"] = 0;
                        nRow["description"] = "انتقال از انبار " + depos.Rows[l]["name"].ToString() + " به انبار " + Public.Class1.GetDepoName(Convert.ToInt64(r["depoDestination"]));
                        nRow["product"] = Convert.ToInt64(r["productPK"]);
                        nRow["quantity"] = Convert.ToDouble(r["quantity"]);
                        nRow["uniqPrice"] = Convert.ToDouble(r["uniqPrice"]);
                        nRow["date"] = r["date"].ToString();
                        nRow["time"] = r["time"].ToString();
                        nRow["code"] = Convert.ToInt64(r["sanadNo"]);
                        nRow["totalPrice2"] = Convert.ToDouble(r["totalPrice"]);
                        nRow["arzName"] = "";
                        nRow["uniqPriceArzi"] = 0;
                        cardex.Rows.Add(nRow);
                    }
                }
            }
            #endregion
            // Sorting by date, time, code and then type orders the ledger chronologically. Within
            // the same date, time and code, "input" sorts before "output", so a receipt is counted
            // before an issue stamped with the same document and moment.
            DataView mainView = new DataView(cardex);
            mainView.Sort = "date,time,code,type";
            // Both balances start at zero. Stock held before firstDate only counts if an avaledore
            // row inside the range carries it.
            double quantityRemain = 0;
            double totalMoneyRemain = 0;
            // The loop walks the view in sorted order and writes only columns outside the sort
            // key, so row positions do not shift while it runs. Every row added above is marked
            // input or output, so each row gets its in, out and balance columns filled.
            for (int l = 0; l < mainView.Count; l++)
            {
                if (mainView[l]["type"].ToString() == "input")
                {
                    // String values are stored into double columns and converted by the DataRow.
                    // The lower-case names inquantity and outquantity resolve to inQuantity and
                    // outQuantity through the case-insensitive lookup. With an input of 10
                    // followed by an output of 4, mandehQuantity reads 10 and then 6.
                    mainView[l]["inquantity"] = mainView[l]["quantity"].ToString();
                    mainView[l]["outquantity"] = "0";
                    quantityRemain += Convert.ToDouble(mainView[l]["quantity"]);
                    mainView[l]["mandehQuantity"] = quantityRemain;
                }
                if (mainView[l]["type"].ToString() == "output")
                {
                    mainView[l]["outquantity"] = mainView[l]["quantity"].ToString();
                    mainView[l]["inquantity"] = "0";
                    quantityRemain -= Convert.ToDouble(mainView[l]["quantity"]);
                    mainView[l]["mandehQuantity"] = quantityRemain;
                }
                // The money balance adds and subtracts each row's quantity times uniqPrice, not
                // totalPrice2. With 2 in at 50 and 1 out at 10, mandehRemain becomes 100 and
                // then 90.
                if (mainView[l]["type"].ToString() == "input")
                {
                    // For a scaled output the product quantity × uniqPrice equals the stored value
                    // before scaling, e.g. 24 × 10 = 240 for 2 units at 120 with thirdscale 12.
                    // Rows with uniqPrice 0 leave mandehRemain where it was.
                    mainView[l]["inRemain"] = (Convert.ToDouble(mainView[l]["quantity"]) * Convert.ToDouble(mainView[l]["uniqPrice"])).ToString();
                    mainView[l]["outRemain"] = "0";
                    totalMoneyRemain += Convert.ToDouble(mainView[l]["quantity"]) * Convert.ToDouble(mainView[l]["uniqPrice"]);
                    mainView[l]["mandehRemain"] = totalMoneyRemain;
                }
                if (mainView[l]["type"].ToString() == "output")
                {
                    mainView[l]["outRemain"] = (Convert.ToDouble(mainView[l]["quantity"]) * Convert.ToDouble(mainView[l]["uniqPrice"])).ToString();
                    mainView[l]["inRemain"] = "0";
                    totalMoneyRemain -= Convert.ToDouble(mainView[l]["quantity"]) * Convert.ToDouble(mainView[l]["uniqPrice"]);
                    mainView[l]["mandehRemain"] = totalMoneyRemain;
                }
            }
            // The caller receives the sorted view rather than the table, so consumers see rows in
            // ledger order with the running columns already filled. The underlying table remains
            // reachable through the view's Table property.
            return mainView;
        }
    }
}
