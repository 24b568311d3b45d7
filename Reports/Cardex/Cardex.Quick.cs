/*
 * Computes a product's stock balance as incoming quantities minus outgoing ones, taken from
 * invoices (factorHeader/factorBody), warehouse transfers (anbarToanbar) and production orders
 * (TolidDastoorHeader/TolidDastoorBody). Each method builds its SQL by string concatenation and
 * runs the queries through Public.DBManagement.MainAction. Each then reads the single totalSum
 * cell of each result into an inflow or outflow counter, turning DBNull or a failed read into 0.
 * The variants differ in scope: one warehouse or all, a date range or the whole fpCode, and which
 * connection serves the queries. In every variant, outgoing invoice quantities are multiplied by
 * the product's thirdscale while incoming ones are not.
 */
using System;

namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Returns the balance of productPK in warehouse depoPK for entries dated date1 to date2
        /// inclusive. Each of four inflow sums and four outflow sums comes from its own query.
        /// Example: inflows 100, 20, 5 and 0 with outflows 30, 10, 2 and 8 give 125 - 50 = 75.
        /// </summary>
        public static double CardexQuick(long depoPK, long productPK, string date1, string date2, long fpCode)
        {
            // A date-only value, for example "2020/01/15" (10 chars), is kept as the bare date,
            // which is not above any entry on that day. A value of 12 characters or more is used
            // as given. A null date1 throws here.
            if (date1.Length < 12)
                date1 = date1.Trim();
            // A date2 under 12 characters is taken as a bare date and gets " 23:59:59" appended,
            // so entries timed later that same day still pass the <= test. A longer value already
            // carries a time and is kept as given. A null date2 throws here.
            if (date2.Length < 12)
                date2 = date2 + " 23:59:59";
            // Doubling each single quote stops a quote inside a date from ending the SQL string
            // literal the date is pasted into. The numeric keys need no such step because long
            // values format as plain digits.
            date1 = date1.Replace("'", "''");
            date2 = date2.Replace("'", "''");

            double depoCounter1;
            double depoCounter2;
            double depoCounter3;
            double depoCounter4;
            double moveCounter1;
            double moveCounter2;
            double moveCounter3;
            double moveCounter4;
            System.Data.DataTable dt = new System.Data.DataTable();
            // Incoming invoice quantity at depoPK, summed as stored with no thirdscale. Types
            // damani, kharid, bforoosh and avaledore count unconditionally. resid and residcarfix
            // count only when active = 1.
            dt = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorBody.productPK = " + productPK + " and factorBody.depoPK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'damani' or factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh' or factorHeader.factorType = 'avaledore' or ((factorHeader.factorType = 'resid' or factorHeader.factorType = 'residcarfix') and active = 1)) and factorHeader.date >='" + date1 + "' and factorHeader.date <='" + date2 + "'");

            System.Data.DataTable dt2 = new System.Data.DataTable();
            // Transfers into depoPK, matched on depoDestination; transfers out of it are summed
            // separately in dt4 and subtracted.
            dt2 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and depoDestination = " + depoPK + " and fpCode = " + fpCode + "  and anbarToanbar.date >='" + date1 + "' and anbarToanbar.date <='" + date2 + "'");

            System.Data.DataTable dt5 = new System.Data.DataTable();
            // zayeat invoices with iszayeatHazineh = 0 add their unscaled quantity to the
            // warehouse held in depo2PK. When each warehouse is queried, such a row is counted out
            // of its depoPK (scaled, in dt6) and into its depo2PK here.
            dt5 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorBody.productPK = " + productPK + " and factorBody.depo2PK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and factorHeader.iszayeatHazineh = 0 and factorHeader.factorType = 'zayeat' and factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "'");

            System.Data.DataTable dt7 = new System.Data.DataTable();
            // Production output: header quantity of productPK made into depoPK, with no accepted
            // filter on the header.
            dt7 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from TolidDastoorHeader where TolidDastoorHeader.productPK = " + productPK + " and depoPK = " + depoPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            System.Data.DataTable dt3 = new System.Data.DataTable();
            // Outgoing invoice quantity from depoPK, each row multiplied by the thirdscale of the
            // ProductsScale row that its product's scale points to. For example, quantity 4 with
            // thirdscale 2.5 subtracts 10. The inner joins drop rows whose product or scale row
            // has no match. pamani, carfix, foroosh, sandoq and bkharid count unconditionally;
            // havaleh and havalehcarfix count only when active = 1.
            dt3 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity * thirdscale) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorBody.productPK = " + productPK + " and factorBody.depoPK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'pamani' or factorHeader.factorType = 'carfix' or factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'sandoq' or factorHeader.factorType = 'bkharid' or ((factorHeader.factorType = 'havaleh' or factorHeader.factorType = 'havalehcarfix') and active = 1)) and factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "'");

            System.Data.DataTable dt4 = new System.Data.DataTable();
            // Transfers out of depoPK, matched on depoSource, unscaled like the incoming transfers
            // in dt2.
            dt4 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and depoSource = " + depoPK + " and fpCode = " + fpCode + " and anbarToanbar.date >= '" + date1 + "' and anbarToanbar.date <= '" + date2 + "'");

            System.Data.DataTable dt6 = new System.Data.DataTable();
            // Every zayeat row leaving depoPK, whatever iszayeatHazineh holds, scaled by
            // thirdscale.
            dt6 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity * thirdscale) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorBody.productPK = " + productPK + " and factorBody.depoPK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and factorHeader.factorType = 'zayeat'  and factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "'");

            System.Data.DataTable dt8 = new System.Data.DataTable();
            // Production consumption: body rows with accepted = 1 that draw productPK from depoPK.
            // The date and fpCode come from the joined header, not from the body.
            dt8 = Public.DBManagement.MainAction.PublicSelect("select sum(TolidDastoorBody.Quantity) as totalSum from TolidDastoorBody inner join TolidDastoorHeader on TolidDastoorBody.headerPK = TolidDastoorHeader.pk where TolidDastoorBody.productPK = " + productPK + " and TolidDastoorBody.accepted = 1 and TolidDastoorBody.depoPK = " + depoPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            // SUM over no matching rows yields NULL, which arrives as DBNull and becomes 0. The
            // bare catch also turns a missing row or column, a null table or a failed conversion
            // into 0, so that term silently drops out. The queries above run before these blocks,
            // so anything they throw is not caught here.
            try
            {
                if (dt.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter1 = Convert.ToDouble(dt.Rows[0]["totalSum"]);
                else
                    depoCounter1 = 0;
            }
            catch
            {
                depoCounter1 = 0;
            }

            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter2 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    depoCounter2 = 0;
            }
            catch
            {
                depoCounter2 = 0;
            }

            try
            {
                if (dt3.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter1 = Convert.ToDouble(dt3.Rows[0]["totalSum"]);
                else
                    moveCounter1 = 0;
            }
            catch
            {
                moveCounter1 = 0;
            }

            try
            {
                if (dt4.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter2 = Convert.ToDouble(dt4.Rows[0]["totalSum"]);
                else
                    moveCounter2 = 0;
            }
            catch
            {
                moveCounter2 = 0;
            }

            try
            {
                if (dt6.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter3 = Convert.ToDouble(dt6.Rows[0]["totalSum"]);
                else
                    moveCounter3 = 0;
            }
            catch
            {
                moveCounter3 = 0;
            }

            try
            {
                // dt5 and dt7 are read after the outflow tables, but each counter depends only on
                // its own table, so the order of these blocks does not affect the result.
                if (dt5.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter3 = Convert.ToDouble(dt5.Rows[0]["totalSum"]);
                else
                    depoCounter3 = 0;
            }
            catch
            {
                depoCounter3 = 0;
            }

            try
            {
                if (dt7.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter4 = Convert.ToDouble(dt7.Rows[0]["totalSum"]);
                else
                    depoCounter4 = 0;
            }
            catch
            {
                depoCounter4 = 0;
            }

            try
            {
                if (dt8.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter4 = Convert.ToDouble(dt8.Rows[0]["totalSum"]);
                else
                    moveCounter4 = 0;
            }
            catch
            {
                moveCounter4 = 0;
            }


            // Example: depoCounter1 to 4 = 50, 10, 3 and 7, and moveCounter1 to 4 = 20, 5, 4 and
            // 1, give 70 - 30 = 40. A negative balance is returned as is.
            return (depoCounter1 + depoCounter2 + depoCounter3 + depoCounter4 - (moveCounter1 + moveCounter2 + moveCounter3 + moveCounter4));
        }

        /// <summary>
        /// This returns the stock of a product across all warehouses. Invoices, transfers and
        /// production are limited to the date range.
        /// </summary>
        public static double CardexQuickNoDepo(long productPK, string date1, string date2, long fpCode)
        {
            // Same date normalisation as in CardexQuick, repeated in each date-ranged method, so a
            // change to one must be copied to the others.
            if (date1.Length < 12)
                date1 = date1.Trim();
            if (date2.Length < 12)
                date2 = date2 + " 23:59:59";
            date1 = date1.Replace("'", "''");
            date2 = date2.Replace("'", "''");
        
            double depoCounter2;
            double moveCounter1;
            double moveCounter3;

            // depoCounter1 and moveCounter4 must start at 0 because the loop below only adds to
            // them and may run zero times. depoCounter3 is assigned again on both paths of its try
            // block.
            double depoCounter3 = 0;
            double depoCounter1 = 0;
            double moveCounter4 = 0;

            System.Data.DataTable dt = new System.Data.DataTable();
            // Unlike the other methods, this query fetches each matching invoice row across all
            // warehouses with its factorType, quantity and thirdscale, and sorts them in C# below.
            // The WHERE already applies active = 1 to havaleh, havalehcarfix, resid and
            // residcarfix, and keeps only zayeat rows with iszayeatHazineh = 1.
            dt = Public.DBManagement.MainAction.PublicSelect("select factorType,quantity , thirdscale from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'carfix' or (factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 1) or factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'sandoq' or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh' or factorHeader.factorType = 'avaledore' or factorHeader.factorType = 'damani' or factorHeader.factorType = 'pamani' or ((factorHeader.factorType = 'havaleh' or factorHeader.factorType = 'havalehcarfix' or factorHeader.factorType = 'residcarfix' or factorHeader.factorType = 'resid') and active = 1)) and factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "'");

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                if (dr["factorType"].ToString() == "kharid" || dr["factorType"].ToString() == "bforoosh" || dr["factorType"].ToString() == "avaledore" || dr["factorType"].ToString() == "damani" || dr["factorType"].ToString() == "resid" || dr["factorType"].ToString() == "residcarfix")
                {
                    depoCounter1 += Convert.ToDouble(dr["quantity"]);
                }

                if (dr["factorType"].ToString() == "carfix" || dr["factorType"].ToString() == "foroosh" || dr["factorType"].ToString() == "sandoq" || dr["factorType"].ToString() == "bkharid" || dr["factorType"].ToString() == "pamani" || dr["factorType"].ToString() == "havaleh" || dr["factorType"].ToString() == "havalehcarfix" || dr["factorType"].ToString() == "zayeat")
                {
                    moveCounter4 += Convert.ToDouble(dr["quantity"]) * Convert.ToDouble(dr["thirdscale"]);
                }
            }

            System.Data.DataTable dt2 = new System.Data.DataTable();
            System.Data.DataTable dt6 = new System.Data.DataTable();
            System.Data.DataTable dt7 = new System.Data.DataTable();

            // Transfers of productPK between any warehouses. This one sum is read into both
            // depoCounter3 and moveCounter1 below, so transfers add and subtract the same amount
            // and leave the total unchanged.
            dt2 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and fpCode = " + fpCode + " and anbarToanbar.date >= '" + date1 + "' and anbarToanbar.date <= '" + date2 + "'");

            // Production output is limited to the same date range as the invoice and transfer
            // queries.
            dt7 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from TolidDastoorHeader where TolidDastoorHeader.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            // Production consumption is limited to the same date range and sums every accepted or
            // unaccepted body row in it.
            dt6 = Public.DBManagement.MainAction.PublicSelect("select sum(TolidDastoorBody.quantity) as totalSum from TolidDastoorBody inner join TolidDastoorHeader on TolidDastoorBody.headerPK = TolidDastoorHeader.pk where TolidDastoorBody.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter3 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    depoCounter3 = 0;
            }
            catch
            {
                depoCounter3 = 0;
            }

            // Second read of dt2, this time as an outflow, cancelling the depoCounter3 read just
            // above.
            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter1 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    moveCounter1 = 0;
            }
            catch
            {
                moveCounter1 = 0;
            }

            try
            {
                // Production output across all warehouses becomes depoCounter2; its consumption,
                // from dt6, becomes moveCounter3.
                if (dt7.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter2 = Convert.ToDouble(dt7.Rows[0]["totalSum"]);
                else
                    depoCounter2 = 0;
            }
            catch
            {
                depoCounter2 = 0;
            }

            try
            {
                if (dt6.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter3 = Convert.ToDouble(dt6.Rows[0]["totalSum"]);
                else
                    moveCounter3 = 0;
            }
            catch
            {
                moveCounter3 = 0;
            }

            // Example: invoice inflow 100, transfers 15, production 5, invoice outflow 40,
            // transfers 15 and consumption 10 give 120 - 65 = 55, with the two transfer terms
            // cancelling.
            return (depoCounter1 + depoCounter3 + depoCounter2 - (moveCounter4 + moveCounter1 + moveCounter3));
        }

        /// <summary>
        /// Instance counterpart of CardexQuickNoDepo, so a Cardex object is needed to call it. It
        /// gives all-warehouse stock for the date range using one SUM per movement kind instead of
        /// a row loop, with the same invoice type lists. Invoice and transfer queries go through
        /// PublicSelectThread with Public.PublicVars.publicConString.
        /// </summary>
        public double CardexQuickNoDepoThread(long productPK, string date1, string date2, long fpCode)
        {
            if (date1.Length < 12)
                date1 = date1.Trim();
            if (date2.Length < 12)
                date2 = date2 + " 23:59:59";
            date1 = date1.Replace("'", "''");
            date2 = date2.Replace("'", "''");

            double depoCounter1;
            double depoCounter2;
            double depoCounter3;
            double moveCounter1;
            double moveCounter2;
            double moveCounter4;
            // One MainAction instance serves the three PublicSelectThread calls in this method.
            Public.DBManagement.MainAction x = new Public.DBManagement.MainAction();
            System.Data.DataTable dt = new System.Data.DataTable();
            // factorHeader is left joined, but the WHERE tests its date and factorType, so body
            // rows with no matching header fail those tests and drop out, just as with an inner
            // join.
            dt = x.PublicSelectThread("select sum(quantity) as totalSum from factorBody left join factorHeader on factorBody.headerCode = factorHeader.pk where factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorBody.productPK = " + productPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh' or factorHeader.factorType = 'avaledore' or factorHeader.factorType = 'damani' or ((factorHeader.factorType = 'resid' or factorHeader.factorType = 'residcarfix') and active = 1))", Public.PublicVars.publicConString);

            System.Data.DataTable dt2 = new System.Data.DataTable();
            // As in CardexQuickNoDepo, this transfer sum is read into both depoCounter3 and
            // moveCounter2, so transfers cancel in the total.
            dt2 = x.PublicSelectThread("select sum(quantity) as totalSum from anbarToanbar where date >= '" + date1 + "' and date <= '" + date2 + "' and productPK = " + productPK + " and fpCode = " + fpCode, Public.PublicVars.publicConString);

            System.Data.DataTable dt7 = new System.Data.DataTable();
            // Production queries use the static PublicSelect on the default connection, not
            // PublicSelectThread with publicConString like the other queries in this method. They
            // are limited to the same date range.
            dt7 = Public.DBManagement.MainAction.PublicSelect("select sum(TolidDastoorHeader.quantity) as totalSum from TolidDastoorHeader where TolidDastoorHeader.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            System.Data.DataTable dt3 = new System.Data.DataTable();
            // Outgoing invoice quantity scaled by thirdscale. Types carfix, foroosh, sandoq,
            // bkharid and pamani count unconditionally, zayeat only with iszayeatHazineh = 1, and
            // havaleh or havalehcarfix only with active = 1.
            dt3 = x.PublicSelectThread("select sum(quantity * thirdscale) as totalSum from factorBody left join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorBody.productPK = " + productPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'carfix' or (factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 1) or factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'sandoq' or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'pamani' or ((factorHeader.factorType = 'havaleh' or factorHeader.factorType = 'havalehcarfix') and active = 1))", Public.PublicVars.publicConString);

            System.Data.DataTable dt6 = new System.Data.DataTable();
            // Production consumption sums every body row of productPK in the range, with no
            // accepted filter.
            dt6 = Public.DBManagement.MainAction.PublicSelect("select sum(TolidDastoorBody.quantity) as totalSum from TolidDastoorBody inner join TolidDastoorHeader on TolidDastoorBody.headerPK = TolidDastoorHeader.pk where TolidDastoorBody.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode + " and TolidDastoorHeader.date >= '" + date1 + "' and TolidDastoorHeader.date <= '" + date2 + "'");

            try
            {
                if (dt.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter1 = Convert.ToDouble(dt.Rows[0]["totalSum"]);
                else
                    depoCounter1 = 0;
            }
            catch
            {
                depoCounter1 = 0;
            }

            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter3 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    depoCounter3 = 0;
            }
            catch
            {
                depoCounter3 = 0;
            }

            try
            {
                if (dt3.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter1 = Convert.ToDouble(dt3.Rows[0]["totalSum"]);
                else
                    moveCounter1 = 0;
            }
            catch
            {
                moveCounter1 = 0;
            }

            try
            {
                // Second read of dt2, as the outflow matching depoCounter3.
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter2 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    moveCounter2 = 0;
            }
            catch
            {
                moveCounter2 = 0;
            }

            try
            {
                if (dt7.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter2 = Convert.ToDouble(dt7.Rows[0]["totalSum"]);
                else
                    depoCounter2 = 0;
            }
            catch
            {
                depoCounter2 = 0;
            }

            try
            {
                if (dt6.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter4 = Convert.ToDouble(dt6.Rows[0]["totalSum"]);
                else
                    moveCounter4 = 0;
            }
            catch
            {
                moveCounter4 = 0;
            }


            // Example: invoice inflow 80, transfers 12, production 8, scaled outflow 30, transfers
            // 12 and consumption 6 give 100 - 48 = 52.
            return (depoCounter1 + depoCounter3 + depoCounter2 - (moveCounter1 + moveCounter2 + moveCounter4));
        }

        /// <summary>
        /// This returns the balance of one warehouse over the whole fiscal period, with no date
        /// filter. Invoice, transfer and production queries all go to conString.
        /// </summary>
        public static double CardexQuickWithFPCode(long depoPK, long productPK, long fpCode, string conString)
        {
            double depoCounter1;
            double depoCounter2;
            double depoCounter3;
            double moveCounter1;
            double moveCounter2;
            double moveCounter4;
            System.Data.DataTable dt = new System.Data.DataTable();
            // Inflow types here are kharid, bforoosh, avaledore, and resid or residcarfix with
            // active = 1; damani is not in the list, unlike the date-ranged methods.
            dt = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(quantity) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorBody.productPK = " + productPK + " and factorBody.depoPK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh' or factorHeader.factorType = 'avaledore' or ((factorHeader.factorType = 'resid' or factorHeader.factorType = 'residcarfix') and active = 1))", conString);

            System.Data.DataTable dt2 = new System.Data.DataTable();
            // Transfers into depoPK, matched on depoDestination, across the whole fpCode.
            dt2 = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and depoDestination = " + depoPK + " and fpCode = " + fpCode, conString);

            System.Data.DataTable dt7 = new System.Data.DataTable();
            // Production queries also run on conString, like the invoice and transfer queries.
            dt7 = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(quantity) as totalSum from TolidDastoorHeader where TolidDastoorHeader.productPK = " + productPK + " and depoPK = " + depoPK + " and TolidDastoorHeader.fpCode = " + fpCode, conString);

            System.Data.DataTable dt3 = new System.Data.DataTable();
            // Scaled outflow of foroosh, bkharid, sandoq and carfix, zayeat only with
            // iszayeatHazineh = 1, and havaleh or havalehcarfix only with active = 1. pamani is
            // not in this list.
            dt3 = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(quantity * thirdscale) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorBody.productPK = " + productPK + " and factorBody.depoPK = " + depoPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'foroosh' or (factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 1) or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'sandoq' or factorHeader.factorType = 'carfix' or ((factorHeader.factorType = 'havaleh' or factorHeader.factorType = 'havalehcarfix') and active = 1))", conString);

            System.Data.DataTable dt4 = new System.Data.DataTable();
            // Transfers out of depoPK, matched on depoSource; unlike the all-warehouse methods, in
            // and out are separate sums, so they do not cancel.
            dt4 = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and depoSource = " + depoPK + " and fpCode = " + fpCode, conString);

            System.Data.DataTable dt6 = new System.Data.DataTable();
            // Production consumption from depoPK through the body row's depopk, summed with no
            // accepted filter.
            dt6 = Public.DBManagement.MainAction.PublicSelectWithConString("select sum(TolidDastoorBody.Quantity) as totalSum from TolidDastoorBody inner join TolidDastoorHeader on TolidDastoorBody.headerPK = TolidDastoorHeader.pk where TolidDastoorBody.productPK = " + productPK + " and TolidDastoorBody.depopk = " + depoPK + " and TolidDastoorHeader.fpCode = " + fpCode, conString);

            // Each result is read the same way as in CardexQuick: DBNull or a failed read gives 0.
            try
            {
                if (dt.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter1 = Convert.ToDouble(dt.Rows[0]["totalSum"]);
                else
                    depoCounter1 = 0;
            }
            catch
            {
                depoCounter1 = 0;
            }

            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter2 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    depoCounter2 = 0;
            }
            catch
            {
                depoCounter2 = 0;
            }

            try
            {
                if (dt3.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter1 = Convert.ToDouble(dt3.Rows[0]["totalSum"]);
                else
                    moveCounter1 = 0;
            }
            catch
            {
                moveCounter1 = 0;
            }

            try
            {
                if (dt4.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter2 = Convert.ToDouble(dt4.Rows[0]["totalSum"]);
                else
                    moveCounter2 = 0;
            }
            catch
            {
                moveCounter2 = 0;
            }

            try
            {
                if (dt7.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter3 = Convert.ToDouble(dt7.Rows[0]["totalSum"]);
                else
                    depoCounter3 = 0;
            }
            catch
            {
                depoCounter3 = 0;
            }

            try
            {
                if (dt6.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter4 = Convert.ToDouble(dt6.Rows[0]["totalSum"]);
                else
                    moveCounter4 = 0;
            }
            catch
            {
                moveCounter4 = 0;
            }

            // Example: invoices in 60, transfers in 10, production 5, scaled outflow 25, transfers
            // out 4 and consumption 6 give 75 - 35 = 40.
            return (depoCounter1 + depoCounter2 + depoCounter3 - (moveCounter1 + moveCounter2 + moveCounter4));
        }

        /// <summary>
        /// Balance across all warehouses over the whole fpCode, on the connection the static
        /// PublicSelect uses, with no date filter. fpCode comes first and productPK second, the
        /// reverse of the other methods, so a call with the two longs swapped still compiles.
        /// </summary>
        public static double CardexQuickNoDepoWithFPCode(long fpCode, long productPK)
        {
            double depoCounter1;
            double depoCounter2;
            double depoCounter3;
            double moveCounter1;
            double moveCounter2;
            double moveCounter3;

            System.Data.DataTable dt = new System.Data.DataTable();
            // Inflow types are kharid, bforoosh, avaledore, and resid or residcarfix with active =
            // 1.
            dt = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh' or factorHeader.factorType = 'avaledore' or ((factorHeader.factorType = 'resid' or factorHeader.factorType = 'residcarfix') and active = 1) )");

            System.Data.DataTable dt2 = new System.Data.DataTable();
            // This transfer sum is read into both depoCounter2 and moveCounter2, so transfers
            // cancel in the total.
            dt2 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from anbarToanbar where productPK = " + productPK + " and fpCode = " + fpCode);

            System.Data.DataTable dt7 = new System.Data.DataTable();
            dt7 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as totalSum from TolidDastoorHeader where TolidDastoorHeader.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode);

            System.Data.DataTable dt6 = new System.Data.DataTable();
            // Scaled outflow of foroosh, sandoq and bkharid, zayeat only with iszayeatHazineh = 1,
            // and havaleh or havalehcarfix only with active = 1. carfix and pamani are not in this
            // list.
            dt6 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity * thirdscale) as totalSum from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on factorBody.productPK = products.pk inner join ProductsScale on ProductsScale.pk = products.scale where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + fpCode + " and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'sandoq' or (factorHeader.factorType = 'zayeat' and factorHeader.iszayeatHazineh = 1) or factorHeader.factorType = 'bkharid' or ((factorHeader.factorType = 'havaleh' or factorHeader.factorType = 'havalehcarfix') and active = 1) )");

            System.Data.DataTable dt3 = new System.Data.DataTable();
            // Production consumption of productPK across all warehouses in fpCode, with no
            // accepted filter.
            dt3 = Public.DBManagement.MainAction.PublicSelect("select sum(TolidDastoorBody.quantity) as totalSum from TolidDastoorBody inner join TolidDastoorHeader on TolidDastoorBody.headerPK = TolidDastoorHeader.pk where TolidDastoorBody.productPK = " + productPK + " and TolidDastoorHeader.fpCode = " + fpCode);

            try
            {
                if (dt.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter1 = Convert.ToDouble(dt.Rows[0]["totalSum"]);
                else
                    depoCounter1 = 0;
            }
            catch
            {
                depoCounter1 = 0;
            }

            try
            {
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter2 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    depoCounter2 = 0;
            }
            catch
            {
                depoCounter2 = 0;
            }

            try
            {
                if (dt6.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter1 = Convert.ToDouble(dt6.Rows[0]["totalSum"]);
                else
                    moveCounter1 = 0;
            }
            catch
            {
                moveCounter1 = 0;
            }

            try
            {
                // Second read of dt2, as the outflow matching depoCounter2.
                if (dt2.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter2 = Convert.ToDouble(dt2.Rows[0]["totalSum"]);
                else
                    moveCounter2 = 0;
            }
            catch
            {
                moveCounter2 = 0;
            }

            try
            {
                if (dt7.Rows[0]["totalSum"] != System.DBNull.Value)
                    depoCounter3 = Convert.ToDouble(dt7.Rows[0]["totalSum"]);
                else
                    depoCounter3 = 0;
            }
            catch
            {
                depoCounter3 = 0;
            }

            try
            {
                if (dt3.Rows[0]["totalSum"] != System.DBNull.Value)
                    moveCounter3 = Convert.ToDouble(dt3.Rows[0]["totalSum"]);
                else
                    moveCounter3 = 0;
            }
            catch
            {
                moveCounter3 = 0;
            }

            // Example: invoice inflow 90, transfers 20, production 10, scaled outflow 35,
            // transfers 20 and consumption 15 give 120 - 70 = 50.
            return (depoCounter1 + depoCounter2 + depoCounter3 - (moveCounter1 + moveCounter2 + moveCounter3));
        }
    }
}
