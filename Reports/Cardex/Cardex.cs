/*
 * Builds a stock card for one product in one warehouse over a date range, as a chronologically
 * sorted list of movements with running quantity and value balances. Movements come from three
 * sources in turn: invoice-style documents, production orders and warehouse-to-warehouse
 * transfers. Invoice and transfer data is either queried from the database or filtered out of
 * tables the caller passes in, and production data is always queried. Each source row is mapped
 * into a common row shape with an input or output direction. The rows are then sorted and walked
 * once to fill the in, out and balance columns.
 */
using System;
using System.Data;
using Public.DBManagement;
using Public;

namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Returns a DataView over a new table rather than the table itself, sorted by date, time,
        /// code and type, so callers see rows in balance order. An empty factorsDT or
        /// anbarToAnbarDT makes the method query the database for that source; a non-empty one is
        /// filtered in memory instead. The production section runs only when tolidRowsCount is
        /// above zero, and fpCode limits the production and transfer queries but not the invoice
        /// query.
        /// </summary>
        public static DataView proccess(long depo, long product, string firstDate, string secondDate, DataTable factorsDT, DataTable anbarToAnbarDT, long fpCode,long tolidRowsCount)
        {
            //main process
            DataTable cardexDT = new DataTable();
            // Common row shape for every movement. The source columns quantity, uniqPrice, type,
            // date, time and code are filled while mapping; inQuantity, outQuantity,
            // mandehQuantity, inRemain, outRemain and mandehRemain stay empty until the final loop
            // computes them in sorted order.
            cardexDT.Columns.Add("factorPK", typeof(Int64));
            cardexDT.Columns.Add("type", typeof(string));
            cardexDT.Columns.Add("factorType", typeof(string));
            cardexDT.Columns.Add("depo", typeof(Int64));
            cardexDT.Columns.Add("product", typeof(Int64));
            cardexDT.Columns.Add("quantity", typeof(Double));
            cardexDT.Columns.Add("uniqPrice", typeof(Double));
            cardexDT.Columns.Add("date", typeof(string));
            cardexDT.Columns.Add("time", typeof(string));
            cardexDT.Columns.Add("code", typeof(Int64));
            cardexDT.Columns.Add("inQuantity", typeof(Double));
            cardexDT.Columns.Add("outQuantity", typeof(Double));
            cardexDT.Columns.Add("mandehQuantity", typeof(Double));
            cardexDT.Columns.Add("outRemain", typeof(Double));
            cardexDT.Columns.Add("inRemain", typeof(Double));
            cardexDT.Columns.Add("mandehRemain", typeof(Double));
            cardexDT.Columns.Add("description", typeof(string));

            // A bound shorter than 12 characters is taken as a date without a time. The start
            // bound is kept as the bare date, which is not above any entry on that day, and a time
            // is appended to the end bound so the range covers the whole last day. This runs
            // before both the SQL and the in-memory filters, so both see the same bounds.
            if (firstDate.Length < 12)
                firstDate = firstDate.Trim();
            if (secondDate.Length < 12)
                secondDate = secondDate + " 23:59:59";
            // Working table reused by all three sources: it holds invoice rows first, then
            // production rows, then transfer rows, each replacing the previous content before it
            // is read.
            DataTable dt = new DataTable();
            // With no rows supplied, the query joins header, body, product and scale tables, so
            // each result row is one body line carrying the header's type, date, time, code and
            // customer, plus the product's thirdScale used below for output conversion. Dates are
            // compared as strings on the database side, and only the listed document types are
            // fetched.
            if (factorsDT.Rows.Count == 0)
                dt = MainAction.PublicSelect("select factorHeader.active,ProductsScale.thirdScale, factorHeader.customerPK,factorBody.depoPK,factorBody.depo2PK, factorHeader.iszayeatHazineh,factorHeader.factorType as factorType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,factorBody.depopk,factorBody.productpk,factorBody.recordType,factorBody.quantity,factorBody.uniqprice,factorBody.btUniqPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where date >='" + firstDate.Replace("'", "''") + "' and date <= '" + secondDate.Replace("'", "''") + "' and (factorType = 'avaledore' or factorType = 'carfix' or factorType = 'resid' or factorType = 'residcarfix' or factorType = 'havaleh' or factorType = 'havalehcarfix' or factorType = 'kharid' or factorType = 'foroosh' or factorType = 'bkharid' or factorType = 'bforoosh' or factorType = 'pamani' or factorType = 'damani' or factorType = 'zayeat') and (depopk = " + depo + " or depo2pk = " + depo + ") and productpk = " + product);
            else
            {
                // Copies the supplied table's column layout into the empty working table, so that
                // ImportRow below can carry the values across by column name.
                for (int i = 0; i < factorsDT.Columns.Count; i++)
                {
                    if (!dt.Columns.Contains(factorsDT.Columns[i].ColumnName))
                        dt.Columns.Add(factorsDT.Columns[i].ColumnName, factorsDT.Columns[i].DataType);
                }
                foreach (DataRow row in factorsDT.Rows)
                {
                    // Keeps a supplied row only if it has the same product, a date between the
                    // bounds and the warehouse as either its first or second depot, matching the
                    // filter the SQL applies. Dates here are converted with
                    // Class1.ConvertShamsiDateToMiladiDate and parsed with Convert.ToDateTime, so
                    // they are compared as parsed dates rather than as strings.
                    if ((Convert.ToInt64(row["productPK"]) == product) && (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(row["factorDate"].ToString())) >= Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(firstDate)) && Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(row["factorDate"].ToString())) <= Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(secondDate))) && ((Convert.ToInt64(row["depoPK"]) == depo || Convert.ToInt64(row["depo2PK"]) == depo)))
                    {
                        dt.ImportRow(row);
                    }
                }
            }
            if (dt.Rows.Count > 0)
            {
                // Each row is checked against every branch in turn. For most types at most one
                // branch matches, since they test distinct type values. A zayeat row with
                // iszayeatHazineh of 0 whose two depots both equal the warehouse would match two
                // branches and yield both an input and an output.
                foreach (DataRow row in dt.Rows)
                {
                    // Input-type branches such as this one copy quantity and price unchanged from
                    // the source row, and only rows whose first depot is the requested warehouse
                    // are taken.
                    if (row["factorType"].ToString() == "avaledore" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "avaledore";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }

                    // Output-type branches multiply the quantity by the product's thirdScale and
                    // divide the unit price by it, which keeps quantity times price unchanged.
                    // Example: 2 at 240 with thirdScale 12 becomes 24 at 20, still worth 480.
                    if (row["factorType"].ToString() == "foroosh" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "foroosh";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // Only documents whose active field reads "1" are counted; inactive ones of
                    // this type produce no row at all.
                    if (row["factorType"].ToString() == "havaleh" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        if (row["active"].ToString() == "1")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "output";
                            newRow["factorType"] = "havaleh";
                            newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                            newRow["product"] = Convert.ToInt64(row["productPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                            newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                            newRow["date"] = row["factorDate"].ToString();
                            newRow["time"] = row["factortime"].ToString();
                            newRow["code"] = Convert.ToInt64(row["factorCode"]);
                            newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));

                            cardexDT.Rows.Add(newRow);
                        }
                    }
                    if (row["factorType"].ToString() == "havalehcarfix" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        if (row["active"].ToString() == "1")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "output";
                            newRow["factorType"] = "havalehcarfix";
                            newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                            newRow["product"] = Convert.ToInt64(row["productPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                            newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                            newRow["date"] = row["factorDate"].ToString();
                            newRow["time"] = row["factortime"].ToString();
                            newRow["code"] = Convert.ToInt64(row["factorCode"]);
                            newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));

                            cardexDT.Rows.Add(newRow);
                        }
                    }
                    // The database query's type list does not include this type, so rows of this
                    // type reach this branch only through a supplied factorsDT.
                    if (row["factorType"].ToString() == "sandoq" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "sandoq";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                        newRow["uniqPrice"] = Convert.ToDouble(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }

                    // Only body lines whose recordType is "factor" are carried into the card;
                    // other lines of the same document are skipped.
                    if (row["factorType"].ToString() == "carfix" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        if (row["recordType"].ToString() == "factor")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "output";
                            newRow["factorType"] = "carfix";
                            newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                            newRow["product"] = Convert.ToInt64(row["productPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                            newRow["uniqPrice"] = Convert.ToDouble(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                            newRow["date"] = row["factorDate"].ToString();
                            newRow["time"] = row["factortime"].ToString();
                            newRow["code"] = Convert.ToInt64(row["factorCode"]);
                            newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                            cardexDT.Rows.Add(newRow);
                        }
                    }
                    // Counted as an input: the quantity is added to the balance in the loop at the
                    // end, with no thirdScale conversion.
                    if (row["factorType"].ToString() == "kharid" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "kharid";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }

                    // Counted as an input only when active reads "1", in the same way as the
                    // havaleh branch on the output side.
                    if (row["factorType"].ToString() == "resid" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        if (row["active"].ToString() == "1")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "input";
                            newRow["factorType"] = "resid";
                            newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                            newRow["product"] = Convert.ToInt64(row["productPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                            newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                            newRow["date"] = row["factorDate"].ToString();
                            newRow["time"] = row["factortime"].ToString();
                            newRow["code"] = Convert.ToInt64(row["factorCode"]);
                            newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                            cardexDT.Rows.Add(newRow);
                        }
                    }

                    if (row["factorType"].ToString() == "residcarfix" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        if (row["active"].ToString() == "1")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "input";
                            newRow["factorType"] = "residcarfix";
                            newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                            newRow["product"] = Convert.ToInt64(row["productPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                            newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                            newRow["date"] = row["factorDate"].ToString();
                            newRow["time"] = row["factortime"].ToString();
                            newRow["code"] = Convert.ToInt64(row["factorCode"]);
                            newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                            cardexDT.Rows.Add(newRow);
                        }
                    }

                    // Treated as an input into the warehouse, the opposite direction to foroosh,
                    // and taken without thirdScale conversion.
                    if (row["factorType"].ToString() == "bforoosh" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "bforoosh";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // Treated as an output, the opposite direction to kharid, and scaled by
                    // thirdScale like the other outputs.
                    if (row["factorType"].ToString() == "bkharid" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "bkharid";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // Counted as an input without scaling, the counterpart of pamani below, which
                    // is counted as an output.
                    if (row["factorType"].ToString() == "damani" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "damani";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // Counted as an output and scaled by thirdScale like foroosh.
                    if (row["factorType"].ToString() == "pamani" && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "pamani";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]) * Convert.ToDouble(row["thirdScale"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]) / Convert.ToDouble(row["thirdScale"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        newRow["description"] = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // A zayeat row flagged with iszayeatHazineh of 1 leaves the first depot as an
                    // output under its own factorType label. Unlike the scaled outputs it keeps
                    // the raw quantity and price, and it has no customer description.
                    if (row["factorType"].ToString() == "zayeat" && Convert.ToInt16(row["iszayeatHazineh"]) == 1 && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "zayeatHazineh";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        cardexDT.Rows.Add(newRow);
                    }
                    // A zayeat row with iszayeatHazineh of 0 is a move between two depots. This
                    // branch records the arrival at the second depot (depo2PK) as an input.
                    // Example: a move from depot 5 to depot 7 shows here when the card is for
                    // depot 7.
                    if (row["factorType"].ToString() == "zayeat" && Convert.ToInt16(row["iszayeatHazineh"]) == 0 && Convert.ToInt64(row["depo2pk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "zayeat";
                        newRow["depo"] = Convert.ToInt64(row["depo2PK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        cardexDT.Rows.Add(newRow);
                    }
                    // The departure side of the same move: when the card is for the first depot,
                    // the row is recorded as an output with the unscaled quantity.
                    if (row["factorType"].ToString() == "zayeat" && Convert.ToInt16(row["iszayeatHazineh"]) == 0 && Convert.ToInt64(row["depopk"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "zayeat";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToInt64(row["uniqPrice"]);
                        newRow["date"] = row["factorDate"].ToString();
                        newRow["time"] = row["factortime"].ToString();
                        newRow["code"] = Convert.ToInt64(row["factorCode"]);
                        cardexDT.Rows.Add(newRow);
                    }
                }
            }

            //tolid
            if (tolidRowsCount > 0)
            {
                // Production order headers for this product and warehouse become inputs with a
                // fixed description and a zero unit price, so they add quantity to the balance but
                // no value.
                dt = MainAction.PublicSelect("select * from TolidDastoorHeader where date >='" + firstDate.Replace("'", "''") + "' and date <= '" + secondDate.Replace("'", "''") + "' and TolidDastoorHeader.fpCode = " + fpCode + " and depoPK = " + depo + " and productpk = " + product);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["PK"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "tolidin";
                        newRow["depo"] = Convert.ToInt64(row["depoPK"]);
                        newRow["description"] = "ساخته شده در تولید";
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = 0;
                        newRow["date"] = row["Date"].ToString();
                        // The time is taken from characters 11 to 18 of the date text, so the date
                        // value must be at least 19 characters long or Substring throws. Example:
                        // "1402/05/01 08:30:00" yields "08:30:00".
                        newRow["time"] = row["date"].ToString().Substring(11, 8); ;
                        newRow["code"] = Convert.ToInt64(row["Code"]);
                        cardexDT.Rows.Add(newRow);
                    }
                }
                // Joins production headers to their bodies and aliases the body columns, so that
                // bodyQuantity, bodyProductPK and bodyDepoPK refer to the consumed material rather
                // than to the produced item. The date range and fpCode come from the header, while
                // the warehouse and product are matched on the body.
                dt = MainAction.PublicSelect("select TolidDastoorBody.quantity as bodyQuantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.productPK as bodyProductPK,TolidDastoorBody.depoPK as bodyDepoPK,TolidDastoorHeader.pk as factorPK, * from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK where TolidDastoorHeader.date >='" + firstDate.Replace("'", "''") + "' and TolidDastoorHeader.date <= '" + secondDate.Replace("'", "''") + "' and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorBody.depopk = " + depo + " and TolidDastoorBody.productpk = " + product);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Only production bodies whose accepted field reads "1" are counted as
                        // consumption.
                        if (row["accepted"].ToString() == "1")
                        {
                            DataRow newRow = cardexDT.NewRow();
                            newRow["factorPK"] = Convert.ToInt64(row["factorPK"]);
                            newRow["type"] = "output";
                            newRow["factorType"] = "tolidout";
                            newRow["depo"] = Convert.ToInt64(row["bodyDepoPK"]);
                            newRow["description"] = "مصرف شده در تولید";
                            newRow["product"] = Convert.ToInt64(row["bodyProductPK"]);
                            newRow["quantity"] = Convert.ToDouble(row["bodyQuantity"]);
                            newRow["uniqPrice"] = 0;
                            newRow["date"] = row["Date"].ToString();
                            // Consumption rows keep only five characters of time, hours and
                            // minutes, whereas production inputs keep eight. Because the time sort
                            // compares these strings, the two kinds of row can fall in a different
                            // order within the same day.
                            newRow["time"] = row["date"].ToString().Substring(11, 5); ;
                            newRow["code"] = Convert.ToInt64(row["Code"]);
                            cardexDT.Rows.Add(newRow);
                        }
                    }
                }
            }
            //AnbarToAnbar
            if (anbarToAnbarDT.Rows.Count == 0)
            {
                // Transfers are fetched when either end is the requested warehouse. The loop below
                // decides the direction from which end matches.
                dt = MainAction.PublicSelect("select * from anbarToAnbar where date >='" + firstDate.Replace("'", "''") + "' and date <= '" + secondDate.Replace("'", "''") + "' and fpCode = " + fpCode + " and (depoDestination = " + depo + " or depoSource = " + depo + ") and productpk = " + product);
            }
            else
            {
                // The working table still holds the columns and rows of the invoice or production
                // step, so it is emptied before the supplied transfer layout is copied in.
                dt.Rows.Clear();
                dt.Columns.Clear();
                for (int i = 0; i < anbarToAnbarDT.Columns.Count; i++)
                {
                    if (!dt.Columns.Contains(anbarToAnbarDT.Columns[i].ColumnName))
                        dt.Columns.Add(anbarToAnbarDT.Columns[i].ColumnName, anbarToAnbarDT.Columns[i].DataType);
                }
                foreach (DataRow row in anbarToAnbarDT.Rows)
                {
                    // Same in-memory filter as for invoices, but against the transfer table's
                    // date, depoDestination and depoSource columns.
                    if ((Convert.ToInt64(row["productPK"]) == product) && (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(row["date"].ToString())) >= Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(firstDate)) && Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(row["date"].ToString())) <= Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(secondDate))) && ((Convert.ToInt64(row["depoDestination"]) == depo || Convert.ToInt64(row["depoSource"]) == depo)))
                    {
                        dt.ImportRow(row);
                    }
                }
            }

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Arriving at this warehouse counts as an input. The transfer's sanadNo serves
                    // as both the key and the code, and the description names the source and
                    // destination warehouses through Class1.GetDepoName.
                    if (Convert.ToInt64(row["depoDestination"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["sanadNo"]);
                        newRow["type"] = "input";
                        newRow["factorType"] = "anbartoanbar";
                        newRow["depo"] = Convert.ToInt64(row["depoDestination"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToDouble(row["uniqPrice"]);
                        newRow["date"] = row["Date"].ToString();
                        newRow["time"] = row["time"].ToString();
                        newRow["code"] = Convert.ToInt64(row["sanadNo"]);
                        newRow["description"] = "از " + Class1.GetDepoName(Convert.ToInt64(row["depoSource"])) + " به " + Class1.GetDepoName(Convert.ToInt64(row["depoDestination"]));
                        cardexDT.Rows.Add(newRow);
                    }
                    // Leaving this warehouse counts as an output. A transfer whose source and
                    // destination are both this warehouse passes both tests and adds an input and
                    // an output of the same quantity.
                    if (Convert.ToInt64(row["depoSource"]) == depo)
                    {
                        DataRow newRow = cardexDT.NewRow();
                        newRow["factorPK"] = Convert.ToInt64(row["sanadNo"]);
                        newRow["type"] = "output";
                        newRow["factorType"] = "anbartoanbar";
                        newRow["depo"] = Convert.ToInt64(row["depoSource"]);
                        newRow["product"] = Convert.ToInt64(row["productPK"]);
                        newRow["quantity"] = Convert.ToDouble(row["quantity"]);
                        newRow["uniqPrice"] = Convert.ToDouble(row["uniqPrice"]);
                        newRow["date"] = row["Date"].ToString();
                        newRow["time"] = row["time"].ToString();
                        newRow["code"] = Convert.ToInt64(row["sanadNo"]);
                        newRow["description"] = "از " + Class1.GetDepoName(Convert.ToInt64(row["depoSource"])) + " به " + Class1.GetDepoName(Convert.ToInt64(row["depoDestination"]));
                        cardexDT.Rows.Add(newRow);
                    }
                }
            }
            //sorting
            DataView dv = new DataView(cardexDT);
            // Rows are ordered by date, then time, then code, then type. Because "input" sorts
            // before "output", an input and an output with the same date, time and code are
            // balanced with the input first.
            dv.Sort = "date,time,code,type";
            // Running totals over the sorted view: the first holds the quantity balance and the
            // second the value balance. Each row's mandehQuantity and mandehRemain record them
            // after that row.
            Double tempInt = 0;
            Double tempInt2 = 0;
            // The loop writes only to columns that are not sort keys, so the view's order stays
            // fixed while it walks the rows by index.
            for (int i = 0; i < dv.Count; i++)
            {
                if (dv[i]["type"].ToString() == "input")
                {
                    // The values are assigned as strings, and the Double-typed columns convert
                    // them on assignment. Example: a running balance of 10 followed by an input of
                    // 4 stores 14 in mandehQuantity.
                    dv[i]["inquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["outquantity"] = "0";
                    tempInt += Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = tempInt;
                }
                if (dv[i]["type"].ToString() == "output")
                {
                    dv[i]["outquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["inquantity"] = "0";
                    // Outputs reduce the quantity balance, which may go negative if outputs exceed
                    // earlier inputs within the range.
                    tempInt -= Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = tempInt;
                }
                if (dv[i]["type"].ToString() == "input")
                {
                    dv[i]["inRemain"] = dv[i]["uniqPrice"].ToString();
                    dv[i]["outRemain"] = "0";

                    // Input value is unit price times quantity, added to the value balance.
                    // Example: 4 at 25 adds 100.
                    tempInt2 += Convert.ToDouble(dv[i]["uniqPrice"]) * Convert.ToDouble(dv[i]["inQuantity"]);
                    dv[i]["mandehRemain"] = tempInt2;
                }
                if (dv[i]["type"].ToString() == "output")
                {
                    // An output is valued at the average cost of the balance left by the previous
                    // row: the value balance divided by the quantity balance, times the quantity
                    // going out. Example: a previous balance worth 1000 for 10 units gives an
                    // average of 100, so an output of 3 is valued at 300 and the value balance
                    // falls to 700. When the previous quantity balance is zero the output is
                    // valued at zero.
                    if (i != 0 && Convert.ToDouble(dv[i - 1]["mandehQuantity"]) != 0)
                        dv[i]["outRemain"] = Convert.ToDouble(dv[i - 1]["mandehRemain"]) / Convert.ToDouble(dv[i - 1]["mandehQuantity"]) * Convert.ToDouble(dv[i]["outQuantity"]);
                    else
                        dv[i]["outRemain"] = 0 / Convert.ToDouble(dv[i]["outQuantity"]);
                    // The average cost computed above is subtracted from the value balance, so an
                    // output lowers the balance by its cost share rather than by its own
                    // uniqPrice.
                    dv[i]["inRemain"] = "0";

                    tempInt2 -= Convert.ToDouble(dv[i]["outRemain"]);
                    dv[i]["mandehRemain"] = tempInt2;
                    dv[i]["outRemain"] = dv[i]["outRemain"];
                }
            }
            return dv;
        }
    }
}
