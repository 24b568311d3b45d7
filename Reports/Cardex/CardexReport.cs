/*
 * Gathers the stock movements of one product from the invoice, production, waste and
 * depot-transfer tables into one in-memory DataTable, then fills running balances over a sorted
 * view of it. The same date range, fiscal period code and product filter is used for each source
 * query. Each source row is mapped onto the shared schema and marked as an input or an output, and
 * some sources add an input and an output row for the same movement. The production queries run
 * only when tolidRowsCount is positive. The balance pass runs last because it depends on every row
 * being present and on the final sort order.
 */
using System;
using System.Linq;

namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Builds the stock card for one product across every depot for the given fiscal period.
        /// Each source document becomes one "input" or "output" row, a move between depots one of
        /// each, and running quantity and value balances are then filled in date order. It returns
        /// a DataView over a new table sorted by date, time, code and type, and the view is empty
        /// when nothing matches.
        /// </summary>
        public static System.Data.DataView proccessNoDepo(long product,string firstDate,string secondDate,long fpCode,long tolidRowsCount)
        {
            // A date shorter than 12 characters is treated as date-only and widened to cover the
            // whole day. For example, a 10-character first date is kept date-only here, so it sorts
            // at or before every stored value of that day, and the second date gets " 23:59:59" below.
            if (firstDate.Length < 12)
                firstDate = firstDate.TrimEnd();
            if(secondDate.Length<12)
                secondDate += " 23:59:59";
            // Single quotes are doubled because both dates are pasted into SQL string literals
            // below; a single quote left as is would close the literal early and change the query
            // text.
            firstDate = firstDate.Replace("'", "''");
            secondDate = secondDate.Replace("'", "''");
            System.Data.DataView dv;
            // Shared result schema. The first ten columns are filled from the source rows.
            // inQuantity, outQuantity, mandehQuantity, outRemain, inRemain and mandehRemain stay
            // empty until the balance loop at the end fills them.
            System.Data.DataTable newdt = new System.Data.DataTable();
            newdt.Columns.Add("factorPK", typeof(long));
            newdt.Columns.Add("type", typeof(string));
            newdt.Columns.Add("factorType", typeof(string));
            newdt.Columns.Add("depo", typeof(long));
            newdt.Columns.Add("product", typeof(long));
            newdt.Columns.Add("quantity", typeof(double));
            newdt.Columns.Add("uniqPrice", typeof(double));
            newdt.Columns.Add("date", typeof(string));
            newdt.Columns.Add("time", typeof(string));
            newdt.Columns.Add("code", typeof(long));
            newdt.Columns.Add("inQuantity", typeof(Double));
            newdt.Columns.Add("outQuantity", typeof(Double));
            newdt.Columns.Add("mandehQuantity", typeof(Double));
            newdt.Columns.Add("outRemain", typeof(Double));
            newdt.Columns.Add("inRemain", typeof(Double));
            newdt.Columns.Add("mandehRemain", typeof(Double));
            // data is reused for every query below, and each assignment replaces the previous
            // result. The rows of each result must therefore be copied into newdt before the next
            // query runs.
            System.Data.DataTable data = new System.Data.DataTable();

            // Reads every body line of the product within the range and fiscal period, joined
            // through products to its ProductsScale row to get thirdscale. resid, residcarfix,
            // havaleh and havalehcarfix lines are returned only when their header has active = 1.
            // The other listed types are returned whatever active holds.
            data= Public.DBManagement.MainAction.PublicSelect("select factorHeader.active,productsscale.thirdscale,factorHeader.factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,factorBody.depopk,factorBody.productPK,factorBody.quantity,factorBody.uniqPrice,factorBody.btuniqPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'avaledore' or factorType = 'carfix' or factorType = 'kharid' or factorType = 'foroosh' or factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'bforoosh' or factorType = 'pamani' or factorType = 'damani' or ((factorType = 'resid' or factorType = 'residcarfix' or factorType = 'havaleh' or factorType = 'havalehcarfix') and active = 1)) and factorHeader.fpCode = " + fpCode + " and productpk = " + product);
            if (data.Rows.Count > 0)
            {
                // Each row passes through the chain of type checks below. The checks compare
                // factorType with distinct strings, so at most one branch adds a row, and every
                // type the query allows has a branch. Names such as factortime and depoPK differ
                // in case from the query's aliases, and DataRow lookup by name falls back to a
                // case-insensitive match, so they still resolve.
                foreach (System.Data.DataRow R in data.Rows)
                {
                    // Input branches such as this one copy quantity without conversion.
                    // Convert.ToInt64 rounds uniqPrice to a whole number, with midpoints going to
                    // the even neighbour, before the value is stored in the double column.
                    if (R["factorType"].ToString()=="avaledore")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "avaledore";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToInt64(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                    }
                    if(R["factorType"].ToString()=="carfix")
                            {
                        // Only carfix lines whose recordType reads factor are booked. Carfix lines
                        // with any other recordType add no row.
                        if(R["recordType"].ToString()=="factor"){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "carfix";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        // Output lines are converted by thirdscale: quantity is multiplied by it
                        // and price divided by it. For example, quantity 2 at price 120 with
                        // thirdscale 12 becomes quantity 24 at price 10, so the line value stays
                        // 240.
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])* Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                            }
                    }
                    // Same conversion as carfix, but without the recordType filter.
                    if (R["factorType"].ToString()=="foroosh")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "foroosh";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])*Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                    }
                    if (R["factorType"].ToString()=="havaleh")
                            {
                        // active is checked again, as the text 1, before the row is booked. The
                        // query already returns this type only for active headers.
                        if(R["active"].ToString()=="1"){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "havaleh";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])*Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                        }
                            }
                    // Booked like havaleh, but under its own factorType label, so the two types
                    // stay apart in the result.
                    if (R["factorType"].ToString()=="havalehcarfix")
                            {
                        if(R["active"].ToString()=="1"){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "havalehcarfix";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])*Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                        }
                            }
                    if (R["factorType"].ToString()=="sandoq")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "sandoq";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])*Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                    }
                    // kharid is an input, so its quantity is not multiplied by thirdscale, unlike
                    // the output branches.
                    if (R["factorType"].ToString()=="kharid")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "kharid";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToInt64(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                            }
                    if (R["factorType"].ToString()=="resid")
                            {
                        // resid and residcarfix below are inputs that also require active equal to
                        // 1.
                        if(R["active"].ToString()=="1"){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "resid";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToInt64(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                        }
                            }
                    if (R["factorType"].ToString()=="residcarfix")
                            {
                        if(R["active"].ToString()=="1"){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "residcarfix";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToInt64(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                        }
                            }
                    // bforoosh is booked as an input, while bkharid below is booked as an output
                    // with the thirdscale conversion.
                    if (R["factorType"].ToString()=="bforoosh")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "bforoosh";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToInt64(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                            }
                    if(R["factorType"].ToString()=="bkharid")
                    {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "bkharid";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]) * Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"]) / Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                    }
                    // damani is the only input branch here that keeps uniqPrice as a double
                    // instead of rounding it through Convert.ToInt64.
                    if (R["factorType"].ToString()=="damani")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "damani";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                            }
                    // pamani is an output and takes the same thirdscale conversion as the other
                    // outputs.
                    if (R["factorType"].ToString()=="pamani")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "pamani";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"])*Convert.ToDouble(R["thirdscale"]);
                        newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"])/Convert.ToDouble(R["thirdscale"]);
                        newdr["date"] = R["factorDate"].ToString();
                        newdr["time"] = R["factortime"].ToString();
                        newdr["code"] = Convert.ToInt64(R["factorCode"]);
                        newdt.Rows.Add(newdr);
                    }
                }
            }
            // Production documents are read only when tolidRowsCount is positive. The value of the
            // count is not used beyond this test.
            if(tolidRowsCount>0){
            // Header rows whose productpk is this product record its produced quantity. They are
            // booked as inputs at price zero, so they raise the quantity balance but leave the
            // value balance unchanged.
            data = Public.DBManagement.MainAction.PublicSelect("select * from TolidDastoorHeader where date >='"+firstDate+"' and date <= '"+secondDate+"' and TolidDastoorHeader.fpCode = "+fpCode+" and productpk = "+product);
                if(data.Rows.Count>0){
                    foreach(System.Data.DataRow R in data.Rows){
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["PK"]);
                        newdr["type"] = "input";
                        newdr["factorType"] = "tolid";
                        newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                        newdr["product"] = Convert.ToInt64(R["productPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                        newdr["uniqPrice"] = 0;
                        newdr["date"] = R["Date"].ToString();
                        // The time is the eight characters that start at index 11 of the stored
                        // date text. A stored value shorter than 19 characters makes Substring
                        // throw.
                        newdr["time"] = R["date"].ToString().Substring(11,8);
                        newdr["code"] = Convert.ToInt64(R["Code"]);
                        newdt.Rows.Add(newdr);
                    }
                }
                // Body rows whose productpk is this product are lines that consume it within a
                // production document. The join attaches each line to its header, and the aliases
                // keep body and header columns that share a name apart.
                data = Public.DBManagement.MainAction.PublicSelect("select TolidDastoorBody.quantity as bodyQuantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.productPK as bodyProductPK,TolidDastoorBody.depoPK as bodyDepoPK,TolidDastoorHeader.pk as factorPK, * from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorBody.productpk = " + product);
                if (data.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow R in data.Rows)
                    {
                        // Only rows whose accepted column reads 1 are booked. Each is booked as an
                        // output from the body line's depot, with the body quantity and price
                        // zero.
                        if(R["accepted"].ToString()=="1")
                            {
                        System.Data.DataRow newdr = newdt.NewRow();
                        newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                        newdr["type"] = "output";
                        newdr["factorType"] = "tolid";
                        newdr["depo"] = Convert.ToInt64(R["bodyDepoPK"]);
                        newdr["product"] = Convert.ToInt64(R["bodyProductPK"]);
                        newdr["quantity"] = Convert.ToDouble(R["bodyQuantity"]);
                        newdr["uniqPrice"] = 0;
                        newdr["date"] = R["Date"].ToString();
                        newdr["time"] = R["date"].ToString().Substring(11,8);
                        newdr["code"] = Convert.ToInt64(R["Code"]);
                        newdt.Rows.Add(newdr);
                            }
                    }
                }
            }
            // Waste documents flagged iszayeatHazineh = 1 become a single output from depoPK.
            // Their quantity and price are taken as stored, with no thirdscale conversion, and
            // they are labelled zayeatHazineh to set them apart from the paired zayeat rows below.
            data = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'zayeat') and factorHeader.fpCode = " + fpCode + " and factorHeader.iszayeatHazineh = 1 and productpk = " + product);
            if (data.Rows.Count > 0)
            {
                foreach (System.Data.DataRow R in data.Rows)
                {
                    System.Data.DataRow newdr = newdt.NewRow();
                    newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                    newdr["type"] = "output";
                    newdr["factorType"] = "zayeatHazineh";
                    newdr["depo"] = Convert.ToInt64(R["depoPK"]);
                    newdr["product"] = Convert.ToInt64(R["productPK"]);
                    newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                    newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"]);
                    newdr["date"] = R["factorDate"].ToString();
                    newdr["time"] = R["factortime"].ToString();
                    newdr["code"] = Convert.ToInt64(R["factorCode"]);
                    newdt.Rows.Add(newdr);
                }
            }
            // Waste documents with iszayeatHazineh = 0 move stock from depoPK to depo2PK. Each is
            // booked as an input row of type "zayeat" into depo2PK and a matching output from
            // depoPK, so the all-depot balance is unchanged.
            data = Public.DBManagement.MainAction.PublicSelect("select factorHeader.factorType as factorType,factorBody.recordType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate + "' and (factorType = 'zayeat') and factorHeader.fpCode = " + fpCode + " and factorHeader.iszayeatHazineh = 0 and productpk = " + product);
            if (data.Rows.Count > 0)
            {
                foreach (System.Data.DataRow R in data.Rows)
                {
                    System.Data.DataRow newdr = newdt.NewRow();
                    newdr["factorPK"] = Convert.ToInt64(R["factorPK"]);
                    newdr["type"] = "input";
                    newdr["factorType"] = "zayeat";
                    newdr["depo"] = Convert.ToInt64(R["depo2PK"]);
                    newdr["product"] = Convert.ToInt64(R["productPK"]);
                    newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                    newdr["uniqPrice"] = Convert.ToDouble(R["uniqPrice"]);
                    newdr["date"] = R["factorDate"].ToString();
                    newdr["time"] = R["factortime"].ToString();
                    newdr["code"] = Convert.ToInt64(R["factorCode"]);
                    newdt.Rows.Add(newdr);
                    System.Data.DataRow outdr = newdt.NewRow();
                    // ItemArray copies every value of the input row, so the output row shares
                    // factorPK, factorType, code, date, time, quantity and price with it. Only
                    // type and depo are changed afterwards.
                    outdr.ItemArray = newdr.ItemArray;
                    outdr["type"] = "output";
                    outdr["depo"] = Convert.ToInt64(R["depoPK"]);
                    newdt.Rows.Add(outdr);
                }
            }
            // Each warehouse transfer of this fiscal period adds an input into depoDestination and
            // a matching output from depoSource. Since this card spans all depots, the two cancel
            // and transfers leave the total quantity unchanged. sanadNo serves as both factorPK
            // and code.
            data = Public.DBManagement.MainAction.PublicSelect("select * from anbarToAnbar where date >='" + firstDate + "' and date <= '" + secondDate + "' and fpCode = " + fpCode + " and productpk = " + product);
            if (data.Rows.Count > 0)
            {
                foreach (System.Data.DataRow R in data.Rows)
                {
                    System.Data.DataRow newdr = newdt.NewRow();
                    newdr["factorPK"] = Convert.ToInt64(R["sanadNo"]);
                    newdr["type"] = "input";
                    newdr["factorType"] = "anbartoanbar";
                    newdr["depo"] = Convert.ToInt64(R["depoDestination"]);
                    newdr["product"] = Convert.ToInt64(R["productPK"]);
                    newdr["quantity"] = Convert.ToDouble(R["quantity"]);
                    // The string 0 is converted to the double column type. Both transfer rows
                    // therefore carry no value and move only the quantity balance.
                    newdr["uniqPrice"] = "0";
                    newdr["date"] = R["Date"].ToString();
                    // Transfers read the time from their own time column instead of slicing it out
                    // of the date text.
                    newdr["time"] = R["time"].ToString();
                    newdr["code"] = Convert.ToInt64(R["sanadNo"]);
                    newdt.Rows.Add(newdr);
                    System.Data.DataRow outdr = newdt.NewRow();
                    outdr.ItemArray = newdr.ItemArray;
                    outdr["type"] = "output";
                    outdr["depo"] = Convert.ToInt64(R["depoSource"]);
                    newdt.Rows.Add(outdr);
                }
            }
            // Both running sums cover all rows and all depots together; no balance is kept per
            // depot. mandeh columns hold the balance after each row.
            double sumInQuantity = 0;
            double sumInRemain = 0;
            dv = new System.Data.DataView(newdt);
            // date and time are string columns, so the sort is textual and follows chronological
            // order only when they are stored in a fixed-width form. On equal date, time and code,
            // input sorts before output. A paired transfer or waste row therefore raises the
            // balance before lowering it.
            dv.Sort = "date,time,code,type";
            // The loop writes only columns outside the sort key, so rows keep their positions in
            // the view while i advances.
            for (int i = 0; i < dv.Count; i++)
            {
                if (dv[i]["type"].ToString() == "input")
                {
                    // Values are written as strings and converted by the Double columns. For
                    // example, an input of 5 followed by an output of 3 gives mandehQuantity 5 and
                    // then 2.
                    dv[i]["inquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["outquantity"] = "0";
                    sumInQuantity += Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = sumInQuantity;
                }
                if (dv[i]["type"].ToString() == "output")
                {
                    // The output branch mirrors the input branch: it fills outquantity, zeroes
                    // inquantity and subtracts the quantity, so the balance can fall below zero.
                    dv[i]["outquantity"] = dv[i]["quantity"].ToString();
                    dv[i]["inquantity"] = "0";
                    sumInQuantity -= Convert.ToDouble(dv[i]["quantity"]);
                    dv[i]["mandehQuantity"] = sumInQuantity;
                }
                // The value balance adds and subtracts quantity times price. For example, an input
                // of 2 at 10 then an output of 1 at 4 gives mandehRemain 20, 16.
                if (dv[i]["type"].ToString() == "input")
                {
                    // Output rows carry the price divided by thirdscale and the quantity multiplied
                    // by it, so their product keeps the same value scale as the input rows.
                    dv[i]["inRemain"] = (Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"])).ToString();
                    dv[i]["outRemain"] = "0";
                    sumInRemain += Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"]);
                    dv[i]["mandehRemain"] = sumInRemain;
                }
                if (dv[i]["type"].ToString() == "output")
                {
                    // Output value is the converted quantity times the converted price, which
                    // equals the original line value, and it is subtracted from sumInRemain.
                    dv[i]["outRemain"] = (Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"])).ToString();
                    dv[i]["inRemain"] = "0";
                    sumInRemain -= Convert.ToDouble(dv[i]["quantity"]) * Convert.ToDouble(dv[i]["uniqPrice"]);
                    dv[i]["mandehRemain"] = sumInRemain;
                }
            }
            // The caller receives the view with its sort still applied. When no source returns
            // rows, it has Count 0.
            return dv;
        }
    }
}
