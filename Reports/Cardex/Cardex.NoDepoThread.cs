/*
 * Builds one product's stock card for a date range and fiscal period code (fpCode). Several
 * queries read movement records: invoices of many kinds, optional production orders, waste
 * documents and depot-to-depot transfers. Each record becomes a row in one in-memory table, marked
 * "input" or "output". The variable r is reused to hold each query's result in turn. A sorted
 * DataView over that table then fills in running quantity and value balances row by row. These
 * balances are summed across every depot, while each row still records its own depot.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Returns a view over a new table, sorted by date, time, code and type, with the balance
        /// columns filled. Movements come only from records dated inside the range and matching
        /// fpCode and product. tolidRowsCount is only compared with zero: any positive value adds
        /// the production-order movements.
        /// </summary>
        public System.Data.DataView proccessNoDepoThread(long product, string firstDate, string secondDate , long fpCode,long tolidRowsCount)
        {
            // Text shorter than 12 characters is treated as a date without a time. The range
            // covers the whole day: "2020/01/05" stays bare as the start, which is not above any
            // entry on that day, and the end date becomes "2020/01/05 23:59:59".
            if (firstDate.Length < 12) firstDate = firstDate.Trim();
            if (secondDate.Length < 12) secondDate += " 23:59:59";
            // Doubling each single quote keeps the date text inside the quoted literals of every
            // query below. The padding above happens first, so the appended time is part of the
            // escaped text.
            firstDate = firstDate.Replace("'", "''");
            secondDate = secondDate.Replace("'", "''");
            // The first ten columns are filled by each source below. inQuantity through
            // mandehRemain stay empty until the balance loop at the end.
            DataTable t = new DataTable();
            t.Columns.Add("factorPK", typeof(long));
            t.Columns.Add("type", typeof(string));
            t.Columns.Add("factorType", typeof(string));
            t.Columns.Add("depo", typeof(long));
            t.Columns.Add("product", typeof(long));
            t.Columns.Add("quantity", typeof(double));
            t.Columns.Add("uniqPrice", typeof(double));
            t.Columns.Add("date", typeof(string));
            t.Columns.Add("time", typeof(string));
            t.Columns.Add("code", typeof(long));
            t.Columns.Add("inQuantity", typeof(double));
            t.Columns.Add("outQuantity", typeof(double));
            t.Columns.Add("mandehQuantity", typeof(double));
            t.Columns.Add("outRemain", typeof(double));
            t.Columns.Add("inRemain", typeof(double));
            t.Columns.Add("mandehRemain", typeof(double));
            // r first receives the invoice query and is then reassigned by each later query. The
            // action instance serves the two queries read through PublicSelectThread with the
            // public connection string.
            DataTable r = new DataTable();
            Public.DBManagement.MainAction action = new Public.DBManagement.MainAction();
            // The join through products to ProductsScale supplies thirdscale for the output
            // conversions below. The type list admits thirteen invoice kinds. Only resid, havaleh,
            // residcarfix and havalehcarfix are also limited to active = 1.
            r = action.PublicSelectThread(@"select factorHeader.active,thirdscale,factorHeader.factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,factorBody.depopk,factorBody.productPK,factorBody.quantity,factorBody.uniqPrice,factorBody.btuniqPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'avaledore' or factorType = 'carfix' or factorType = 'kharid' or factorType = 'foroosh' or factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'bforoosh' or factorType = 'pamani' or factorType = 'damani' or ((factorType = 'resid' or factorType = 'havaleh' or factorType = 'residcarfix' or factorType = 'havalehcarfix') and active = 1) ) and factorHeader.fpCode = " + fpCode + " and productpk = "+product+""  , Public.PublicVars.publicConString);
            if (r.Rows.Count > 0)
            {
                foreach (DataRow d in r.Rows)
                {
                    // Each row has one factorType, so at most one of the following blocks adds a
                    // row for it. Inputs (avaledore, kharid, resid, residcarfix, bforoosh, damani)
                    // keep the stored quantity and uniqPrice. Outputs multiply quantity by
                    // thirdscale and divide uniqPrice by it.
                    if (d["factorType"].ToString() == "avaledore")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "input";
                        g["factorType"] = "avaledore";
                        // The query selects depopk, but DataRow lookups by name fall back to a
                        // case-insensitive match, so "depoPK" and "factortime" find those columns.
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "foroosh")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "output";
                        g["factorType"] = "foroosh";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        // The conversion leaves quantity times price unchanged. A body row of 2 at
                        // 1200 with thirdscale 12 becomes 24 at 100, and both give 2400 to the
                        // value balance.
                        g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "havaleh" )
                    {
                        // This check repeats the SQL condition for havaleh. A row with any other
                        // active value never reaches this point.
                        if (d["active"].ToString() == "1")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "output";
                            g["factorType"] = "havaleh";
                            g["depo"] = Convert.ToInt64(d["depoPK"]);
                            g["product"] = Convert.ToInt64(d["productPK"]);
                            g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                            g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                            g["date"] = d["factorDate"].ToString();
                            g["time"] = d["factortime"].ToString();
                            g["code"] = Convert.ToInt64(d["factorCode"]);
                            t.Rows.Add(g);
                        }
                    }
                    if (d["factorType"].ToString() == "havalehcarfix")
                    {
                        if (d["active"].ToString() == "1")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "output";
                            g["factorType"] = "havalehcarfix";
                            g["depo"] = Convert.ToInt64(d["depoPK"]);
                            g["product"] = Convert.ToInt64(d["productPK"]);
                            g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                            g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                            g["date"] = d["factorDate"].ToString();
                            g["time"] = d["factortime"].ToString();
                            g["code"] = Convert.ToInt64(d["factorCode"]);
                            t.Rows.Add(g);
                        }
                    }
                    if (d["factorType"].ToString() == "sandoq")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "output";
                        g["factorType"] = "sandoq";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "carfix")
                    {
                        // For carfix only body rows whose recordType is "factor" produce an
                        // output. Other carfix body rows add nothing to the card.
                        if (d["recordType"].ToString() == "factor")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "output";
                            g["factorType"] = "carfix";
                            g["depo"] = Convert.ToInt64(d["depoPK"]);
                            g["product"] = Convert.ToInt64(d["productPK"]);
                            g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                            g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                            g["date"] = d["factorDate"].ToString();
                            g["time"] = d["factortime"].ToString();
                            g["code"] = Convert.ToInt64(d["factorCode"]);
                            t.Rows.Add(g);
                        }
                    }
                    if (d["factorType"].ToString() == "kharid")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "input";
                        g["factorType"] = "kharid";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    // resid is an input, like kharid, so its quantity and price stay as stored,
                    // without thirdscale.
                    if (d["factorType"].ToString() == "resid")
                    {
                        if (d["active"].ToString() == "1")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "input";
                            g["factorType"] = "resid";
                            g["depo"] = Convert.ToInt64(d["depoPK"]);
                            g["product"] = Convert.ToInt64(d["productPK"]);
                            g["quantity"] = Convert.ToDouble(d["quantity"]);
                            g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                            g["date"] = d["factorDate"].ToString();
                            g["time"] = d["factortime"].ToString();
                            g["code"] = Convert.ToInt64(d["factorCode"]);
                            t.Rows.Add(g);
                        }
                    }
                    if (d["factorType"].ToString() == "residcarfix")
                    {
                        if (d["active"].ToString() == "1")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "input";
                            g["factorType"] = "residcarfix";
                            g["depo"] = Convert.ToInt64(d["depoPK"]);
                            g["product"] = Convert.ToInt64(d["productPK"]);
                            g["quantity"] = Convert.ToDouble(d["quantity"]);
                            g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                            g["date"] = d["factorDate"].ToString();
                            g["time"] = d["factortime"].ToString();
                            g["code"] = Convert.ToInt64(d["factorCode"]);
                            t.Rows.Add(g);
                        }
                    }
                    if (d["factorType"].ToString() == "bforoosh")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "input";
                        g["factorType"] = "bforoosh";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "bkharid")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "output";
                        g["factorType"] = "bkharid";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "damani")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "input";
                        g["factorType"] = "damani";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }
                    if (d["factorType"].ToString() == "pamani")
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                        g["type"] = "output";
                        g["factorType"] = "pamani";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]) * Convert.ToDouble(d["thirdscale"]);
                        g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]) / Convert.ToDouble(d["thirdscale"]);
                        g["date"] = d["factorDate"].ToString();
                        g["time"] = d["factortime"].ToString();
                        g["code"] = Convert.ToInt64(d["factorCode"]);
                        t.Rows.Add(g);
                    }

                }
            }
            // Production orders are read only when the caller passes a positive tolidRowsCount.
            // With zero or less, both production queries are skipped.
            if (tolidRowsCount > 0)
            {
                // Each production order header whose product is this one adds its produced
                // quantity as an input, at price 0. An input of 5 therefore raises mandehQuantity
                // by 5 and leaves mandehRemain unchanged.
                r = Public.DBManagement.MainAction.PublicSelect("select * from TolidDastoorHeader where date >='" + firstDate + "' and date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode + " and productpk = " + product + "");
                if (r.Rows.Count > 0)
                {
                    foreach (DataRow d in r.Rows)
                    {
                        DataRow g = t.NewRow();
                        g["factorPK"] = Convert.ToInt64(d["PK"]);
                        g["type"] = "input";
                        g["factorType"] = "tolid";
                        g["depo"] = Convert.ToInt64(d["depoPK"]);
                        g["product"] = Convert.ToInt64(d["productPK"]);
                        g["quantity"] = Convert.ToDouble(d["quantity"]);
                        g["uniqPrice"] = 0;
                        g["date"] = d["Date"].ToString();
                        // Characters 11 to 18 of the header date become the time. For example,
                        // "2020/01/05 08:30:00" gives "08:30:00". The date column keeps the full
                        // text.
                        g["time"] = d["date"].ToString().Substring(11, 8);
                        g["code"] = Convert.ToInt64(d["Code"]);
                        t.Rows.Add(g);

                    }
                }
                // This query reads order body lines where this product is a component. The
                // explicit aliases take bodyQuantity, bodyProductPK and bodyDepoPK from the body
                // table instead of the header columns that the trailing * also returns.
                r = Public.DBManagement.MainAction.PublicSelect("select TolidDastoorBody.quantity  as bodyQuantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.productPK as bodyProductPK,TolidDastoorBody.depoPK as bodyDepoPK,TolidDastoorHeader.pk as factorPK,* from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorBody.productpk = " + product + "");
                if (r.Rows.Count > 0)
                {
                    foreach (DataRow d in r.Rows)
                    {
                        // Only lines with accepted = "1" become outputs here. The header inputs
                        // added by the previous query have no such check.
                        if (d["accepted"].ToString() == "1")
                        {
                            DataRow g = t.NewRow();
                            g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                            g["type"] = "output";
                            g["factorType"] = "tolid";
                            g["depo"] = Convert.ToInt64(d["bodyDepoPK"]);
                            g["product"] = Convert.ToInt64(d["bodyProductPK"]);
                            g["quantity"] = Convert.ToDouble(d["bodyQuantity"]);
                            g["uniqPrice"] = 0;
                            g["date"] = d["Date"].ToString();
                            g["time"] = d["date"].ToString().Substring(11, 8);
                            g["code"] = Convert.ToInt64(d["Code"]);
                            t.Rows.Add(g);
                        }


                    }
                }
            }
            // Waste documents flagged iszayeatHazineh = 1 are outputs under the type
            // "zayeatHazineh". The next query takes flag 0, a move from depoPK to depo2PK, as an
            // input and a matching output under "zayeat", so each waste row lands in exactly one
            // of the two.
            r = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'zayeat') and factorHeader.fpCode = " + fpCode + " and factorHeader.iszayeatHazineh = 1 and productpk = " + product + "");
            // These rows use the stored quantity and price with no thirdscale conversion. They
            // lower both balances by quantity and by quantity times price.
            if (r.Rows.Count > 0)
            {
                foreach (DataRow d in r.Rows)
                {
                    DataRow g = t.NewRow();
                    g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                    g["type"] = "output";
                    g["factorType"] = "zayeatHazineh";
                    g["depo"] = Convert.ToInt64(d["depoPK"]);
                    g["product"] = Convert.ToInt64(d["productPK"]);
                    g["quantity"] = Convert.ToDouble(d["quantity"]);
                    g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                    g["date"] = d["factorDate"].ToString();
                    g["time"] = d["factortime"].ToString();
                    g["code"] = Convert.ToInt64(d["factorCode"]);
                    t.Rows.Add(g);
                }
            }
            r = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'zayeat') and factorHeader.fpCode = " + fpCode + " and factorHeader.iszayeatHazineh = 0 and productpk = " + product + "");
            if (r.Rows.Count > 0)
            {
                foreach (DataRow d in r.Rows)
                {
                    DataRow g = t.NewRow();
                    g["factorPK"] = Convert.ToInt64(d["factorPK"]);
                    g["type"] = "input";
                    g["factorType"] = "zayeat";
                    // The input side of a flag-0 waste row goes to depo2PK. The copy below becomes
                    // the output from depoPK.
                    g["depo"] = Convert.ToInt64(d["depo2PK"]);
                    g["product"] = Convert.ToInt64(d["productPK"]);
                    g["quantity"] = Convert.ToDouble(d["quantity"]);
                    g["uniqPrice"] = Convert.ToDouble(d["uniqPrice"]);
                    g["date"] = d["factorDate"].ToString();
                    g["time"] = d["factortime"].ToString();
                    g["code"] = Convert.ToInt64(d["factorCode"]);
                    t.Rows.Add(g);
                    DataRow o = t.NewRow();
                    // Copying ItemArray carries over every filled column. Only type and depo are
                    // then overwritten, so both rows share factorPK, code, date, time, quantity
                    // and price. Their quantities cancel in mandehQuantity, and the shared price
                    // makes them cancel in mandehRemain.
                    o.ItemArray = g.ItemArray;
                    o["type"] = "output";
                    o["depo"] = Convert.ToInt64(d["depoPK"]);
                    t.Rows.Add(o);
                }
            }

            // Each transfer of this fiscal period is recorded as an input to depoDestination and a
            // matching output from depoSource, so over all depots it nets to zero. sanadNo serves
            // as both factorPK and code.
            r = action.PublicSelectThread(@"select * from anbarToAnbar where date >='" + firstDate + "' and date <= '" + secondDate + "' and fpCode = " + fpCode + " and productpk = " + product + "", Public.PublicVars.publicConString);
            if (r.Rows.Count > 0)
            {
                foreach (DataRow d in r.Rows)
                {
                    DataRow g = t.NewRow();
                    g["factorPK"] = Convert.ToInt64(d["sanadNo"]);
                    g["type"] = "input";
                    g["factorType"] = "anbartoanbar";
                    g["depo"] = Convert.ToInt64(d["depoDestination"]);
                    g["product"] = Convert.ToInt64(d["productPK"]);
                    g["quantity"] = Convert.ToDouble(d["quantity"]);
                    // The string "0" is converted to the double column type when assigned.
                    // Transfers therefore add nothing to the value balance, and their paired rows
                    // cancel in quantity.
                    g["uniqPrice"] = "0";
                    g["date"] = d["Date"].ToString();
                    g["time"] = d["time"].ToString();
                    g["code"] = Convert.ToInt64(d["sanadNo"]);
                    t.Rows.Add(g);
                    DataRow o = t.NewRow();
                    o.ItemArray = g.ItemArray;
                    o["type"] = "output";
                    o["depo"] = Convert.ToInt64(d["depoSource"]);
                    t.Rows.Add(o);
                }
            }
            // All rows gathered above sit in t in query order. The view gives the order in which
            // the balances accumulate.
            DataView fv = new DataView(t);
            // Sorting by type last puts "input" before "output" when date, time and code are
            // equal. A transfer or flag-0 waste pair is therefore listed input first.
            fv.Sort = "date,time,code,type";
            // itemp is the running quantity and itemp2 the running value balance. Both start
            // at zero, because movements before firstDate are not read.
            double itemp = 0;
            double itemp2 = 0;
            // Assignments through fv[i] write into the rows of t. The columns changed here are not
            // sort keys, so the order of the view stays fixed during the loop.
            for (int i = 0; i < fv.Count; i++)
            {

                // Every row was created as "input" or "output", so exactly one quantity branch and
                // one value branch run for each row.
                if (fv[i]["type"].ToString() == "input")
                {
                    // The names inquantity and outquantity find inQuantity and outQuantity because
                    // DataTable column lookup falls back to a case-insensitive match. The string
                    // values are converted to double on assignment.
                    fv[i]["inquantity"] = fv[i]["quantity"].ToString();

                    fv[i]["outquantity"] = "0";
                    // mandehQuantity is the balance after this row. Inputs of 10 and 4 and then an
                    // output of 6 give 10, 14 and 8. An output that is larger than the balance so
                    // far makes it negative, since nothing before firstDate is counted.
                    itemp += Convert.ToDouble(fv[i]["quantity"]);
                    fv[i]["mandehQuantity"] = itemp;
                }
                if (fv[i]["type"].ToString() == "output")
                {
                    fv[i]["outquantity"] = fv[i]["quantity"].ToString();

                    fv[i]["inquantity"] = "0";
                    itemp -= Convert.ToDouble(fv[i]["quantity"]);
                    fv[i]["mandehQuantity"] = itemp;
                }



                // mandehRemain adds and subtracts quantity times price. An input of 2 at 100
                // followed by an output of 1 at 40 gives 200 and then 160.
                if (fv[i]["type"].ToString() == "input")
                {
                    // inRemain holds this row's own value, quantity times uniqPrice. Production
                    // and transfer rows have price 0, so their value is 0.
                    fv[i]["inRemain"] = (Convert.ToDouble(fv[i]["quantity"]) * Convert.ToDouble(fv[i]["uniqPrice"])).ToString();

                    fv[i]["outRemain"] = "0";
                    itemp2 += Convert.ToDouble(fv[i]["quantity"]) * Convert.ToDouble(fv[i]["uniqPrice"]);
                    fv[i]["mandehRemain"] = itemp2;
                }
                if (fv[i]["type"].ToString() == "output")
                {
                    // For outputs from invoices, the value uses the converted quantity and price,
                    // which give the same product as the stored ones.
                    fv[i]["outRemain"] = (Convert.ToDouble(fv[i]["quantity"]) * Convert.ToDouble(fv[i]["uniqPrice"])).ToString();
                    fv[i]["inRemain"] = "0";
                    itemp2 -= Convert.ToDouble(fv[i]["quantity"]) * Convert.ToDouble(fv[i]["uniqPrice"]);
                    fv[i]["mandehRemain"] = itemp2;
                }
            }

            // The caller receives the sorted view, not the table. Rows read through it come in
            // date, time, code and type order, with all sixteen columns filled.
            return fv;





        }
    }
}
