/*
 * Builds a stock ledger for one product in one depot and fiscal period, limited to the given
 * contacts, and returns it as a DataView sorted by date, time, code and type. It runs a series of
 * SQL selects: factor documents, production headers and bodies, zayeat documents, and
 * depot-to-depot transfers. Each fetched row is copied into one in-memory DataTable and marked as
 * "input" or "output". Only the first query's rows are filtered by the contacts list; the other
 * sources are added whatever that list holds. After every row is gathered, one pass over the
 * sorted view fills the per-row in/out columns and the running quantity and value balances, so all
 * rows must be added before that pass runs.
 */
using System;
using System.Linq;
using System.Data;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using Public;
using System.Collections;
using Reports;
using Public.DBManagement;
using UserManagement;


namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Builds the ledger for depot depoPK and period fpCode between firstDate and secondDate.
        /// contacts holds the customer keys whose factor documents are kept. Each element goes
        /// through Convert.ToInt64, so it may be any boxed integer or numeric string.
        /// tolidRowsCount only acts as a switch: production rows are fetched when it is above zero
        /// and skipped otherwise. The dates are pasted into SQL text, so they must be in a form the
        /// database compares correctly against its date columns with &gt;= and &lt;=.
        /// </summary>
        public static DataView proccessWithContact(ArrayList contacts, long product, long depoPK, string firstDate, string secondDate, long fpCode, long tolidRowsCount)
        {
            // A value shorter than 12 characters is taken to be a bare date. The "from" date is
            // kept bare, which is not above any entry on that day, and a time is appended to the
            // "to" date so the range runs to the last second of the second day. Without it, a bare
            // "to" date would compare as less than any timestamp on that day, and that day's
            // documents would be dropped.
            if (firstDate.Length < 12)
                firstDate = firstDate.Trim();
            // A value of 12 characters or more is taken to already carry a time and is used as
            // given, so the caller then sets the exact end bound itself.
            if (secondDate.Length < 12)
                secondDate += " 23:59:59";

            // Doubling each single quote keeps a quote inside a date from ending the SQL string
            // literal it is placed in. product, depoPK and fpCode are long values, so their text
            // holds only digits and a sign and needs no such step.
            firstDate = firstDate.Replace("'", "''");
            secondDate = secondDate.Replace("'", "''");

            // Every source below writes into this one table with the same columns, so the final
            // sort and the running-total pass can treat all rows alike. inQuantity through
            // mandehRemain stay empty here and are filled only in the last loop. The type column
            // holds "input" or "output" and decides which side of the balance a row lands on.
            DataTable dtProcessedData = new DataTable();
            dtProcessedData.Columns.Add("factorPK", typeof(System.Int64));
            dtProcessedData.Columns.Add("type", typeof(System.String));
            dtProcessedData.Columns.Add("factorType", typeof(System.String));
            dtProcessedData.Columns.Add("depo", typeof(System.Int64));
            dtProcessedData.Columns.Add("customerPK", typeof(System.Int64));
            dtProcessedData.Columns.Add("customerName", typeof(System.String));
            dtProcessedData.Columns.Add("description", typeof(System.String));
            dtProcessedData.Columns.Add("product", typeof(System.Int64));
            dtProcessedData.Columns.Add("quantity", typeof(System.Double));
            dtProcessedData.Columns.Add("uniqPrice", typeof(System.Double));
            dtProcessedData.Columns.Add("totalPrice2", typeof(System.Double));
            dtProcessedData.Columns.Add("date", typeof(System.String));
            dtProcessedData.Columns.Add("time", typeof(System.String));
            dtProcessedData.Columns.Add("code", typeof(System.Int64));
            dtProcessedData.Columns.Add("inQuantity", typeof(System.Double));
            dtProcessedData.Columns.Add("outQuantity", typeof(System.Double));
            dtProcessedData.Columns.Add("mandehQuantity", typeof(System.Double));
            dtProcessedData.Columns.Add("outRemain", typeof(System.Double));
            dtProcessedData.Columns.Add("inRemain", typeof(System.Double));
            dtProcessedData.Columns.Add("mandehRemain", typeof(System.Double));
            dtProcessedData.Columns.Add("uniqPriceArzi", typeof(System.Double));
            dtProcessedData.Columns.Add("arzName", typeof(System.String));

            // cls is used only to fetch contact names; depot names later come from the static
            // Public.Class1.GetDepoName.
            Public.Class1 cls = new Public.Class1();

            Hashtable contactsName = new Hashtable();

            // The table is indexed below by the value read from each row's customerPK column. A
            // Hashtable returns null for a key it does not hold, so a customer missing from it
            // gives no name rather than an error at the lookup.
            contactsName = cls.GetAllContactsName(fpCode);




            // i is shared by the contacts scan and by the final running-total loop over the view.
            int i;
            DataTable dtTemp = new DataTable();
            // Main source: each factor body line for this product, joined to its header, its
            // product and ProductsScale row, and an optional arz row through the left join. The
            // resid, residcarfix, havaleh and havalehcarfix types pass only with active = 1, while
            // the other listed types pass whatever active holds. thirdscale, read from the joined
            // row, is used below to convert output quantities and prices.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select factorBody.uniqPriceArzi, arz.name as arzName,factorHeader.active,thirdscale,factorHeader.factorType as factorType,factorBody.recordType,"
                + "factorHeader.time as " +
                " factorTime,factorHeader.Code as factorCode,factorHeader.date as " +
                " factorDate,factorHeader.pk as factorPK,* from factorHeader inner join " +
                " factorBody on  factorHeader.pk = factorBody.headerCode inner join products on " +
                " factorBody.productPK = products.pk inner join ProductsScale on " +
                " ProductsScale.pk = products.scale left join arz on arz.pk = factorBody.arzPK where date >='" + firstDate + "'" +
                " and date <= '" + secondDate + "' and " +
                "(factorType = 'avaledore' or factorType = 'carfix' or " +
                " factorType = 'zayeat' or factorType = 'kharid' or factorType = 'foroosh' or " +
                " factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'bforoosh' or " +
                " factorType = 'pamani' or factorType = 'damani' or ((factorType = 'resid' or " +
                " factorType = 'residcarfix' or factorType = 'havaleh' or factorType = 'havalehcarfix') " +
                " and active = 1)) and " +
                " factorHeader.fpCode = " + fpCode + " and depoPK = " + depoPK + " and productpk = " + product);

            // With no matching lines, the contacts loop is skipped and the later sources still
            // run.
            if (dtTemp.Rows.Count > 0)
            {
                bool isContactValid = false;
                foreach (DataRow dr in dtTemp.Rows)
                {
                    // The flag is reset for each line, so a match never carries over from the
                    // previous line.
                    isContactValid = false;
                    // A linear scan: each fetched line is compared with the contacts until one
                    // matches, so the cost grows with lines times contacts. An empty contacts list
                    // keeps no line from this query, and a duplicate key in the list only ends the
                    // scan sooner.
                    for (i = 0; i < contacts.Count; i++)
                    {
                        // Both sides go through Convert.ToInt64, so a contact given as an int,
                        // long or numeric string matches a customerPK of the same number. A DBNull
                        // customerPK makes Convert.ToInt64 throw InvalidCastException.
                        if (Convert.ToInt64(contacts[i]) == Convert.ToInt64(dr["customerPK"]))
                        {
                            isContactValid = true;
                            break;
                        }
                    }
                    // Only this query is filtered by contact; production, zayeat and
                    // depot-transfer rows added further down appear whatever the contacts list
                    // holds.
                    if (isContactValid)
                    {
                        // The branches test factorType one after another, and since the value can
                        // equal at most one literal, a line adds at most one row. Query types with
                        // no branch here, such as zayeat, add nothing in this loop; zayeat is
                        // covered by the later queries. Input branches copy quantity as stored,
                        // while each output branch multiplies quantity by thirdscale.
                        if (dr["factorType"].ToString() == "avaledore")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "input";
                            drTemp["factorType"] = "avaledore";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            // The Hashtable is indexed with the raw column object, so a name is
                            // found only when the stored key equals it in both value and boxed
                            // type. The same lookup repeats in every branch.
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "اول دوره";
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                            // uniqPrice passes through Convert.ToInt64, which rounds to the
                            // nearest whole number with halves going to even, before it lands in
                            // the double column. For example, 12.5 becomes 12 and 13.5 becomes 14.
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);

                            dtProcessedData.Rows.Add(drTemp);
                        }
                        // foroosh lines leave the depot, so they are outputs.
                        if (dr["factorType"].ToString() == "foroosh")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "output";
                            drTemp["factorType"] = "foroosh";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "فروش به " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            // Output quantities are multiplied by thirdscale and their unit prices
                            // divided by it, which keeps quantity times price unchanged. For
                            // example, 3 units with thirdscale 12 and uniqPrice 1200 become
                            // quantity 36 at 100 each, still 3600 in total. A thirdscale of zero
                            // makes the double division give infinity or NaN.
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                            drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]) / Convert.ToDouble(dr["thirdscale"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);

                            dtProcessedData.Rows.Add(drTemp);
                        }
                        // The outer query already limits havaleh to active = 1, and this check
                        // tests the fetched value again before the row is added.
                        if (dr["factorType"].ToString() == "havaleh")
                        {
                            if (dr["active"].ToString() == "1")
                            {
                                DataRow drTemp = dtProcessedData.NewRow();
                                drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                                drTemp["type"] = "output";
                                drTemp["factorType"] = "havaleh";
                                drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                                drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                                drTemp["customerName"] = contactsName[dr["customerPK"]];
                                drTemp["description"] = "حواله انبار به " + contactsName[dr["customerPK"]];
                                drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                                drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                                drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]) / Convert.ToDouble(dr["thirdscale"]);
                                drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                                drTemp["date"] = dr["factorDate"].ToString();
                                drTemp["time"] = dr["factortime"].ToString();
                                drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                                drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                                dtProcessedData.Rows.Add(drTemp);
                            }

                        }


                        // Handled like havaleh, with its own factorType and description text.
                        if (dr["factorType"].ToString() == "havalehcarfix")
                        {
                            if (dr["active"].ToString() == "1")
                            {
                                DataRow drTemp = dtProcessedData.NewRow();
                                drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                                drTemp["type"] = "output";
                                drTemp["factorType"] = "havalehcarfix";
                                drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                                drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                                drTemp["customerName"] = contactsName[dr["customerPK"]];
                                drTemp["description"] = "حواله انبار  به " + contactsName[dr["customerPK"]];
                                drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                                drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                                drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]) / Convert.ToDouble(dr["thirdscale"]);
                                drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                                drTemp["date"] = dr["factorDate"].ToString();
                                drTemp["time"] = dr["factortime"].ToString();
                                drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                                drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                                dtProcessedData.Rows.Add(drTemp);
                            }

                        }

                        // sandoq lines are outputs scaled by thirdscale like foroosh, and they
                        // share its description prefix.
                        if (dr["factorType"].ToString() == "sandoq")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "output";
                            drTemp["factorType"] = "sandoq";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "فروش به " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                            drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]) / Convert.ToDouble(dr["thirdscale"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                            dtProcessedData.Rows.Add(drTemp);

                        }
                        // For carfix, only body lines whose recordType is "factor" become rows;
                        // other record types on the same document are skipped.
                        if (dr["factorType"].ToString() == "carfix")
                        {
                            if (dr["recordType"].ToString() == "factor")
                            {
                                DataRow drTemp = dtProcessedData.NewRow();
                                drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                                drTemp["type"] = "output";
                                drTemp["factorType"] = "carfix";
                                drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                                drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                                drTemp["customerName"] = contactsName[dr["customerPK"]];
                                drTemp["description"] = "فروش (تعمیرگاه) به " + contactsName[dr["customerPK"]];
                                drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                                drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]) / Convert.ToDouble(dr["thirdscale"]);
                                drTemp["uniqPrice"] = Convert.ToDouble(dr["uniqPrice"]);
                                drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                                drTemp["date"] = dr["factorDate"].ToString();
                                drTemp["time"] = dr["factortime"].ToString();
                                drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                                drTemp["arzName"] = Convert.ToString(dr["arzName"]);

                                dtProcessedData.Rows.Add(drTemp);
                            }
                        }

                        // kharid lines enter the depot and keep quantity and uniqPrice in the
                        // units stored on the line, without thirdscale.
                        if (dr["factorType"].ToString() == "kharid")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "input";
                            drTemp["factorType"] = "kharid";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "خرید از " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);

                            dtProcessedData.Rows.Add(drTemp);
                        }

                        // The input counterpart of havaleh, with the same active check.
                        if (dr["factorType"].ToString() == "resid")
                        {
                            if (dr["active"].ToString() == "1")
                            {
                                DataRow drTemp = dtProcessedData.NewRow();
                                drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                                drTemp["type"] = "input";
                                drTemp["factorType"] = "resid";
                                drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                                drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                                drTemp["customerName"] = contactsName[dr["customerPK"]];
                                drTemp["description"] = "رسید انبار از " + contactsName[dr["customerPK"]];
                                drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                                drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                                drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                                drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                                drTemp["date"] = dr["factorDate"].ToString();
                                drTemp["time"] = dr["factortime"].ToString();
                                drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                                drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                                dtProcessedData.Rows.Add(drTemp);
                            }

                        }

                        // Handled like resid, with its own factorType.
                        if (dr["factorType"].ToString() == "residcarfix")
                        {
                            if (dr["active"].ToString() == "1")
                            {
                                DataRow drTemp = dtProcessedData.NewRow();
                                drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                                drTemp["type"] = "input";
                                drTemp["factorType"] = "residcarfix";
                                drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                                drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                                drTemp["customerName"] = contactsName[dr["customerPK"]];
                                drTemp["description"] = "رسید انبار از " + contactsName[dr["customerPK"]];
                                drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                                drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                                drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                                drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                                drTemp["date"] = dr["factorDate"].ToString();
                                drTemp["time"] = dr["factortime"].ToString();
                                drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                                drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                                dtProcessedData.Rows.Add(drTemp);
                            }

                        }

                        // bforoosh lines come back into the depot, so they count as inputs.
                        if (dr["factorType"].ToString() == "bforoosh")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "input";
                            drTemp["factorType"] = "bforoosh";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "برگشت فروش از " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                            dtProcessedData.Rows.Add(drTemp);
                        }

                        // bkharid lines leave the depot as outputs.
                        if (dr["factorType"].ToString() == "bkharid")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "output";
                            drTemp["factorType"] = "bkharid";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "برگشت خرید به " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]) / Convert.ToInt64(dr["thirdscale"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                            dtProcessedData.Rows.Add(drTemp);

                        }

                        // damani lines are inputs and are taken as stored, without thirdscale.
                        if (dr["factorType"].ToString() == "damani")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "input";
                            drTemp["factorType"] = "damani";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "دریافت کالای امانی از " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                            dtProcessedData.Rows.Add(drTemp);

                        }

                        // pamani lines are outputs, with quantity scaled by thirdscale.
                        if (dr["factorType"].ToString() == "pamani")
                        {
                            DataRow drTemp = dtProcessedData.NewRow();
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "output";
                            drTemp["factorType"] = "pamani";
                            drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                            drTemp["customerName"] = contactsName[dr["customerPK"]];
                            drTemp["description"] = "پرداخت امانی به " + contactsName[dr["customerPK"]];
                            drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]) / Convert.ToInt64(dr["thirdscale"]);
                            drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice2"]);
                            drTemp["date"] = dr["factorDate"].ToString();
                            drTemp["time"] = dr["factortime"].ToString();
                            drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                            drTemp["uniqPriceArzi"] = Convert.ToDouble(dr["uniqPriceArzi"]);
                            drTemp["arzName"] = Convert.ToString(dr["arzName"]);
                            dtProcessedData.Rows.Add(drTemp);

                        }



                    }
                }

            }

            // Production rows are read only when tolidRowsCount is above zero; its exact value is
            // not otherwise used.
            if (tolidRowsCount > 0)
            {
                //tolid 
                dtTemp = Public.DBManagement.MainAction.PublicSelect("select * from TolidDastoorHeader where date >='" + firstDate + "'" + " and date <= '" + secondDate + "' and depoPK = " + depoPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and productpk = " + product);

                if (dtTemp.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        // Each production header for this product and depot becomes an input, the
                        // product made by the order, without any contact filter.
                        DataRow drTemp = dtProcessedData.NewRow();
                        drTemp["factorPK"] = Convert.ToInt64(dr["PK"]);
                        drTemp["type"] = "input";
                        drTemp["factorType"] = "tolid";
                        drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                        // Production rows have no customer, so customerPK is 0 and customerName is
                        // empty. uniqPrice and totalPrice2 are 0, so these rows move the running
                        // quantity but add nothing to mandehRemain in the last loop.
                        drTemp["customerPK"] = Convert.ToInt64(0);
                        drTemp["customerName"] = "";
                        drTemp["description"] = "ساخته شده در تولید";
                        drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                        drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                        drTemp["uniqPrice"] = Convert.ToInt64(0);
                        drTemp["totalPrice2"] = Convert.ToInt64(0);
                        // Date and date name the same column, since DataTable column lookup
                        // ignores case when there is no exact match.
                        drTemp["date"] = dr["Date"].ToString();
                        // Characters 11 through 18 of the date text are taken as the time, which
                        // fits a 10-character date, one separator and an hh:mm:ss time. A date
                        // text shorter than 19 characters makes Substring throw
                        // ArgumentOutOfRangeException.
                        drTemp["time"] = dr["date"].ToString().Substring(11, 8);
                        drTemp["code"] = Convert.ToInt64(dr["Code"]);
                        drTemp["arzName"] = "";
                        drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                        dtProcessedData.Rows.Add(drTemp);
                    }
                }


                // Second production query: each body line of a production order that uses this
                // product from this depot, joined to its header. The aliases bodyQuantity,
                // bodyProductPK and bodyDepoPK keep the body's values apart from the header's
                // columns of the same names, which the trailing * also returns.
                dtTemp = Public.DBManagement.MainAction.PublicSelect("select TolidDastoorBody.quantity as bodyQuantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,"
                                                                      + "TolidDastoorBody.productPK as bodyProductPK,TolidDastoorBody.depoPK as bodyDepoPK,"
                                                                      + "TolidDastoorHeader.pk as factorPK, * from TolidDastoorHeader inner join TolidDastoorBody "
                                                                      + "on TolidDastoorHeader.pk = TolidDastoorBody.headerPK "
                                                                      + " where "
                                                                      + "TolidDastoorHeader.date >='" + firstDate + "'" + " and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode +
                                                                      " and TolidDastoorBody.depoPK = " + depoPK + " and TolidDastoorBody.productpk = " + product);

                if (dtTemp.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        // Only body lines whose accepted value reads as "1" become rows; each is
                        // an output, the product consumed by the order.
                        if (dr["accepted"].ToString() == "1")
                        {
                            //for output

                            DataRow drTemp = dtProcessedData.NewRow();
                            // factorPK is the header key through its alias, so every body row of
                            // one order shares it.
                            drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                            drTemp["type"] = "output";
                            drTemp["factorType"] = "tolid";
                            // depo, product and quantity come from the aliased body columns rather
                            // than the header's, so the row shows this product leaving this depot.
                            drTemp["depo"] = Convert.ToInt64(dr["bodyDepoPK"]);
                            drTemp["customerPK"] = Convert.ToInt64(0);
                            drTemp["customerName"] = "";
                            drTemp["description"] = "مصرف شده در تولید";
                            drTemp["product"] = Convert.ToInt64(dr["bodyProductPK"]);
                            drTemp["quantity"] = Convert.ToDouble(dr["bodyQuantity"]);
                            drTemp["uniqPrice"] = Convert.ToInt64(0);
                            drTemp["totalPrice2"] = Convert.ToInt64(0);
                            drTemp["date"] = dr["Date"].ToString();
                            drTemp["time"] = dr["date"].ToString().Substring(11, 8);
                            drTemp["code"] = Convert.ToInt64(dr["Code"]);
                            drTemp["arzName"] = "";
                            drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                            dtProcessedData.Rows.Add(drTemp);


                        }
                    }
                }
            }

            // zayeat documents with iszayeatHazineh = 1 for this product and depot. No products or
            // scale join is made, so quantity is used as stored.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as" +
                                                                 " factorTime,factorHeader.Code as factorCode,factorHeader.date as" +
                                                                 " factorDate,factorHeader.pk as factorPK,* from factorHeader inner join" +
                                                                 " factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "'" +
                                                                 " and date <= '" + secondDate + "' and " +
                                                                 "(factorType = 'zayeat') and factorHeader.iszayeatHazineh = 1" +
                                                                 " and factorHeader.fpCode = " + fpCode + " and factorBody.depoPK = " + depoPK + " and productpk = " + product);
            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    DataRow drTemp = dtProcessedData.NewRow();
                    drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                    drTemp["type"] = "output";
                    // These rows get the separate factorType zayeatHazineh and a fixed text in
                    // both customerName and description, and are added whatever the contacts list
                    // holds.
                    drTemp["factorType"] = "zayeatHazineh";
                    drTemp["depo"] = Convert.ToInt64(dr["depoPK"]);
                    drTemp["customerPK"] = Convert.ToInt64(dr["customerPK"]);
                    drTemp["customerName"] = "سند ضایعات - کالا کاملا از بین رفته";
                    drTemp["description"] = "سند ضایعات - کالا کاملا از بین رفته";
                    drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                    drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                    drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                    // totalPrice2 here is read from the line's totalPrice1 column.
                    drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice1"]);
                    drTemp["date"] = dr["factorDate"].ToString();
                    drTemp["time"] = dr["factortime"].ToString();
                    drTemp["code"] = Convert.ToInt64(dr["factorCode"]);
                    drTemp["arzName"] = "";
                    drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                    dtProcessedData.Rows.Add(drTemp);
                }
            }




            // zayeat documents with iszayeatHazineh = 0 that move stock between depots. This query
            // matches those whose depoPK is this depot, so each line is an output here.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select factorHeader.code,factorHeader.pk as factorPK,date,time,quantity,productPK,totalPrice1 from factorBody inner join factorHeader " +
                                                                 "on factorBody.headerCode = factorHeader.pk where depoPK = " + depoPK + " and " +
                                                                 " date >='" + firstDate + "'" + " and date <= '" + secondDate + "' and factorHeader.fpCode = " + fpCode +
                                                                 " and factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 0" +
                                                                 " and productpk = " + product);
            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    DataRow drTemp = dtProcessedData.NewRow();
                    drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                    drTemp["type"] = "output";
                    drTemp["factorType"] = "zayeat";
                    // depo comes from the parameter rather than the row, since the query already
                    // matched depoPK against it.
                    drTemp["depo"] = depoPK;
                    drTemp["customerPK"] = Convert.ToInt64(0);
                    drTemp["customerName"] = Convert.ToInt64(0);
                    // The description names this depot through Public.Class1.GetDepoName, which is
                    // called once per row.
                    drTemp["description"] = "ضایعات - انتقال از انبار " + Public.Class1.GetDepoName(depoPK);
                    drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                    drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                    drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice1"]);
                    // uniqPrice is 0 while totalPrice2 keeps the line total, so in the last loop
                    // these rows change the running quantity but not mandehRemain, which is built
                    // from quantity times uniqPrice.
                    drTemp["uniqPrice"] = Convert.ToInt64(0);
                    drTemp["date"] = dr["date"];
                    drTemp["time"] = dr["time"];
                    drTemp["code"] = Convert.ToInt64(dr["code"]);
                    drTemp["arzName"] = "";
                    drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                    dtProcessedData.Rows.Add(drTemp);
                }
            }




            // The same zayeat documents matched on depo2PK instead: lines moving stock into this
            // depot, so each becomes an input. A document whose depoPK and depo2PK are both this
            // depot appears once as an output and once as an input.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select factorHeader.code,factorHeader.pk as factorPK,date,time,quantity,productPK,totalPrice1 from factorBody inner join factorHeader " +
                                                                 "on factorBody.headerCode = factorHeader.pk where depo2PK = " + depoPK + " and" +
                                                                 " date >='" + firstDate + "'" + " and date <= '" + secondDate + "' and factorHeader.fpCode = " + fpCode +
                                                                 " and factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 0" +
                                                                 " and productpk = " + product);

            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    DataRow drTemp = dtProcessedData.NewRow();
                    drTemp["factorPK"] = Convert.ToInt64(dr["factorPK"]);
                    drTemp["type"] = "input";
                    drTemp["factorType"] = "zayeat";
                    drTemp["depo"] = depoPK;
                    drTemp["customerPK"] = Convert.ToInt64(0);
                    drTemp["customerName"] = Convert.ToInt64(0);
                    drTemp["description"] = "ضایعات - انتقال به انبار " + Public.Class1.GetDepoName(depoPK);
                    drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                    drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                    drTemp["totalPrice2"] = Convert.ToInt64(dr["totalPrice1"]);
                    // As with the outgoing zayeat rows, a zero uniqPrice leaves mandehRemain
                    // unchanged.
                    drTemp["uniqPrice"] = Convert.ToInt64(0);
                    drTemp["date"] = dr["date"];
                    drTemp["time"] = dr["time"];
                    drTemp["code"] = Convert.ToInt64(dr["code"]);
                    drTemp["arzName"] = "";
                    drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                    dtProcessedData.Rows.Add(drTemp);
                }
            }



            // Transfers into this depot from anbartoanbar. Quantities are summed per group of
            // product, date, time, sanadNo, depots, uniqPrice and totalPrice, so lines of one
            // transfer with the same values collapse into one row. For example, two lines of 4 and
            // 6 at the same price give one row of 10.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity,productPK,date,time,sanadNo,depoDestination,depoSource,uniqPrice,totalPrice from anbartoanbar" +
                                                                 " where depoDestination = " + depoPK + " and date >='" + firstDate + "'" + " and date <= '" + secondDate + "' and fpCode = " + fpCode +
                                                                 " and productpk = " + product + " group By productPK,date,time,sanadNo,depoDestination,uniqPrice,totalPrice,depoSource");

            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    DataRow drTemp = dtProcessedData.NewRow();
                    // Transfer rows carry no factor key, so factorPK is 0 and sanadNo serves as
                    // the code.
                    drTemp["factorPK"] = Convert.ToInt64(0);
                    drTemp["type"] = "input";
                    drTemp["factorType"] = "anbartoanbar";
                    drTemp["depo"] = depoPK;
                    drTemp["customerPK"] = Convert.ToInt64(0);
                    drTemp["customerName"] = Convert.ToInt64(0);
                    // The text names both depots, looking up the source depot from the row's
                    // depoSource.
                    drTemp["description"] = "انتقال به انبار " + Public.Class1.GetDepoName(depoPK) + " از انبار " + Public.Class1.GetDepoName(Convert.ToInt64(dr["depoSource"]));

                    drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                    drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                    // uniqPrice is rounded to a whole number through Convert.ToInt64, while
                    // totalPrice2 is taken as a double from totalPrice.
                    drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);

                    drTemp["date"] = dr["date"].ToString();
                    drTemp["time"] = dr["time"].ToString();
                    // code holds sanadNo, so transfer rows sort by it within the same date and
                    // time.
                    drTemp["code"] = Convert.ToInt64(dr["sanadNo"]);
                    drTemp["totalPrice2"] = Convert.ToDouble(dr["totalPrice"]);
                    drTemp["arzName"] = "";
                    drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                    dtProcessedData.Rows.Add(drTemp);
                }
            }


            // Mirror of the previous query for transfers leaving this depot. These rows are
            // outputs, and their text names the destination depot from depoDestination.
            dtTemp = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity,productPK,date,time,sanadNo,depoSource,depoDestination,uniqPrice,totalPrice from anbartoanbar" +
                                                                 " where depoSource = " + depoPK + " and date >='" + firstDate + "'" + " and date <= '" + secondDate + "' and fpCode = " + fpCode +
                                                                 " and productpk = " + product + " group by productPK,date,time,sanadNo,depoSource,uniqPrice,totalPrice,depoDestination");

            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    DataRow drTemp = dtProcessedData.NewRow();
                    drTemp["factorPK"] = Convert.ToInt64(0);
                    drTemp["type"] = "output";
                    drTemp["factorType"] = "anbartoanbar";
                    drTemp["depo"] = depoPK;
                    drTemp["customerPK"] = Convert.ToInt64(0);
                    drTemp["customerName"] = Convert.ToInt64(0);
                    drTemp["description"] = "انتقال از انبار " + Public.Class1.GetDepoName(depoPK) + " به انبار " + Public.Class1.GetDepoName(Convert.ToInt64(dr["depoDestination"]));

                    drTemp["product"] = Convert.ToInt64(dr["productPK"]);
                    drTemp["quantity"] = Convert.ToDouble(dr["quantity"]);
                    drTemp["uniqPrice"] = Convert.ToInt64(dr["uniqPrice"]);
                    drTemp["date"] = dr["date"].ToString();
                    drTemp["time"] = dr["time"].ToString();
                    drTemp["code"] = Convert.ToInt64(dr["sanadNo"]);
                    drTemp["totalPrice2"] = Convert.ToDouble(dr["totalPrice"]);
                    drTemp["arzName"] = "";
                    drTemp["uniqPriceArzi"] = Convert.ToInt64(0);
                    dtProcessedData.Rows.Add(drTemp);
                }
            }



            // The view is built only after every source has added its rows, so the sort and the
            // running totals below see all of them.
            DataView dv = new DataView(dtProcessedData);
            // date and time are string columns, so the sort compares text and follows time order
            // only if every source writes them in the same fixed-width form. Within equal date,
            // time and code, "input" sorts before "output", so a document's inputs are counted
            // before its outputs.
            dv.Sort = "date,time,code,type";


            // Despite their names, inQuantity is the net stock quantity, and outQuantity is the
            // net value.
            double inQuantity = 0,
                   outQuantity = 0;
            // The loop walks the rows in sorted order. The columns it writes are not sort keys, so
            // the view does not reorder during the loop. Every source sets type to "input" or
            // "output", so each row gets its quantity and value columns filled.
            for (i = 0; i < dv.Count; i++)
            {
                // The running quantity starts at zero and counts only rows in this view;
                // mandehQuantity holds the balance after the current row. For example, an input of
                // 5 followed by an output of 2 gives 5 and then 3.
                if (dv[i]["type"].ToString() == "input")
                {
                    // inquantity and outquantity resolve to the inQuantity and outQuantity
                    // columns, because column lookup ignores case when there is no exact match.
                    // The string values are converted to the columns' double type when stored.
                    dv[i]["inquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["outquantity"] = "0";
                    inQuantity += Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = inQuantity;
                }

                if (dv[i]["type"].ToString() == "output")
                {
                    dv[i]["outquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["inquantity"] = "0";
                    // Outputs lower the running quantity, and nothing keeps it from going below
                    // zero when outputs come before matching inputs.
                    inQuantity -= Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = inQuantity;
                }


                if (dv[i]["type"].ToString() == "input")
                {
                    // An input's value is quantity times uniqPrice rather than totalPrice2. For
                    // output factor lines, the thirdscale step keeps that product equal to the
                    // stored quantity times price.
                    dv[i]["inRemain"] = (Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"])).ToString();
                    dv[i]["outRemain"] = "0";
                    // This adds the row's line value, quantity times unit price. For example,
                    // buying 2 at 50 and then selling 1 at 60 gives mandehRemain values of 100 and
                    // then 40.
                    outQuantity += Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"]);
                    dv[i]["mandehRemain"] = outQuantity;
                }

                if (dv[i]["type"].ToString() == "output")
                {
                    dv[i]["outRemain"] = (Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"])).ToString();
                    dv[i]["inRemain"] = "0";
                    // Output value is subtracted the same way, so mandehRemain is the net of all
                    // row values up to and including this row.
                    outQuantity -= Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"]);
                    dv[i]["mandehRemain"] = outQuantity;
                }
            }

            // The returned view keeps the date, time, code and type sort, and its rows hold the
            // filled balance columns.
            return dv;

        }



    }



}
