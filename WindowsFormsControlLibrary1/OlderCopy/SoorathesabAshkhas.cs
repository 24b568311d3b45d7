/*
 * Builds one contact's account statement for the range firstDate to secondDate. GetInfo runs a
 * series of queries filtered by contactPK and the current fpCode: receipts, payments, returned
 * cheques, journal lines, opening entries, and each factor type with its discounts, value-added
 * and cost amounts. It turns each result into a row of the shared DataTable tbl, sorts tbl, and
 * copies it into grid1 with a running mandeh. viewMode sets the grain: 1 lists factor body lines,
 * 2 lists one summed row per factor header. When kharidPriceAccess is false, the fields
 * totalKharid and totalTakhfifatTotalKharid collect purchase amounts, which are then posted as two
 * summary rows instead of line by line.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Reads the fields firstDate, secondDate, contactPK, viewMode and permitToShow1, and fills
        /// tbl, grid1, label8 and the progress controls. Each query string is built by joining
        /// those values into the SQL text, so the date bounds reach the database as quoted
        /// literals. All work after the access check runs inside one try. The first exception stops
        /// the build, shows its message, and leaves tbl and grid1 holding whatever had been added
        /// up to that point.
        /// </summary>
        private void GetInfo()
        {
            // When permitToShow1 is true the access check is skipped. Only when it is false is
            // HasAccess asked about the "SoorathesabeAshkhas" key. A refusal shows a message box
            // and leaves the method.
            if (permitToShow1 == false)
            {
            if (Public.Class1.HasAccess("SoorathesabeAshkhas") == false)
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه مشاهده این گزارش را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Returning here happens before anything is cleared. tbl, grid1, label8 and the
                // status label keep whatever an earlier call left in them, so a refused user still
                // sees the previous statement if there was one.
                return ;
            }
          }
            try
             {
                // The columns are added on every call, but tbl keeps its schema between calls.
                // From the second call on, the first Add throws a duplicate-name exception and the
                // empty catch skips the rest of the block. The schema is therefore fixed by the
                // first call that gets through. tbl also stays valid after the sort step replaces
                // it with ToTable, because the copy carries the same columns.
                try
                {
                    // pk1 is filled only for card-reader rows from daryaftBank and PardakhtBank,
                    // where it holds that bank line's key. Every other row leaves pk1 as DBNull,
                    // which the grid fill turns into the text "0".
                    tbl.Columns.Add("pk1", typeof(Int64));
                    tbl.Columns.Add("pk", typeof(long));
                    tbl.Columns.Add("sanadNo", typeof(string));
                    tbl.Columns.Add("baseCode", typeof(string));
                    tbl.Columns.Add("date", typeof(string));
                    tbl.Columns.Add("time", typeof(string));
                    tbl.Columns.Add("description", typeof(string));
                    tbl.Columns.Add("uniqPrice", typeof(string));
                    // bedehkar, bestankar and mandeh are double columns, while uniqPrice, sanadNo,
                    // date and time are strings. The sort at the end orders by the date and time
                    // columns, so the order comes from comparing their text, not from parsed
                    // dates.
                    tbl.Columns.Add("bedehkar", typeof(double));
                    tbl.Columns.Add("bestankar", typeof(double));
                    // Every row added in this method sets mandeh to 0. The running balance is
                    // computed later on grid1 and stored in the grid cells' Tag and Value; it is
                    // never written back into tbl.
                    tbl.Columns.Add("mandeh", typeof(double));
                    // source names the block that produced the row, for example daryaft, pardakht,
                    // hesabdari or a factor type. It is also the third sort key, so rows with the
                    // same date and time are grouped by source before sanadNo and description
                    // decide the order.
                    tbl.Columns.Add("source", typeof(string));
                    // tbl1 only receives its two columns in this method; nothing here reads it or
                    // adds rows to it.
                    tbl1.Columns.Add("bedehkar", typeof(double));
                    tbl1.Columns.Add("bestankar", typeof(double));
                }
                catch
                { 
                }
              // The status label stays visible for the whole build. It is hidden only after a
              // successful run, just before the method ends.
              toolStripStatusLabel1.Visible = true;
             // Both containers are emptied before any query runs, so each call rebuilds the
             // statement from nothing instead of adding to the last one. tbl is cleared before
             // GetInfoDate is called, so any rows that call puts into tbl remain part of this
             // call's result.
             tbl.Rows.Clear();
             grid1.Rows.Clear();
             // sumAsnadRead adds up, across all receipts of this call, the prices of linked
             // cheques that survive the cheque-state filter in the receipt loop. It is what label8
             // shows. Because it is local, it starts again at zero on every call.
             double sumAsnadRead = 0;
             // Both purchase totals are fields reset here on each call. They grow only in the
             // branches taken when kharidPriceAccess is false, and are read again near the end to
             // build the two purchase summary rows.
             totalTakhfifatTotalKharid = 0;
             totalKharid = 0;
             // Both sides go through ConvertShamsiDateToMiladiDateHMS and Convert.ToDateTime, so
             // the comparison uses DateTime values, not strings. When firstDate is on or before
             // 1300/01/01 00:00:00, GetInfoDate is not called. The same test is repeated inside
             // the balance loop, where it changes how a bedehkar amount is read.
             if (Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDateHMS(firstDate)) > Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDateHMS("1300/01/01 00:00:00")))
             {
                 // GetInfoDate gets the span from the fixed start 1300/01/01 00:00:00 up to
                 // firstDate, which is the period just before the requested range. It is called
                 // after the clears and before any query for the range itself.
                 GetInfoDate("1300/01/01 00:00:00",firstDate);
             }

                DataTable tblDaryaft = new DataTable();
                // Receipts for this contact within the range. Each receipt can give up to four
                // kinds of rows: cash, cheques, card-reader lines and discount. All go to
                // bestankar with source "daryaft", and they share the receipt's pk, code, date and
                // time, so they sit next to each other after sorting.
                tblDaryaft = Public.DBManagement.MainAction.PublicSelect("select * from daryaft where fpCode = " + Public.PublicVars.fpCode + " and date >='" + firstDate + "' and date <= '" + secondDate + "' and customerPK = " + contactPK);
                // An empty result skips the whole receipt loop. ProgressBar1 is made visible only
                // inside this branch; later blocks just reset Maximum and step Value.
                if (tblDaryaft.Rows.Count < 1)
                { }
                else
                {
                    ProgressBar1.Visible = true;
                    // Maximum is set to the row count and Value runs from 0 to count − 1, so the
                    // bar stays within its range. For 5 receipts, Value goes 0 through 4. Each
                    // later block resets Maximum to its own count before stepping.
                    ProgressBar1.Maximum = tblDaryaft.Rows.Count;

                    for (int i = 0; i < tblDaryaft.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["naqd"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            dr["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            dr["date"] = tblDaryaft.Rows[i]["date"].ToString();

                            dr["time"] = tblDaryaft.Rows[i]["time"].ToString();
                            // The description is a fixed prefix followed by the receipt's
                            // naqdDescription. The cheque, card-reader and discount rows of the
                            // same receipt append that same naqdDescription, so every row from one
                            // receipt carries the same note.
                            dr["description"] = "دریافت نقدی " + tblDaryaft.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["naqd"]);

                            dr["mandeh"] = 0;
                            // Receipts are not linked to a factor, so baseCode stays empty. Only
                            // rows built from factorHeader records copy a baseCode across.
                            dr["baseCode"] = "";
                            dr["source"] = "daryaft";
                            tbl.Rows.Add(dr);

                        }
                        // The cheque row posts the receipt header's full asnad amount. The linked
                        // cheques only shape the description: how many there are, and how many of
                        // them are still returned by the state filter.
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["asnad"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            dr["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            dr["date"] = tblDaryaft.Rows[i]["date"].ToString();

                            dr["time"] = tblDaryaft.Rows[i]["time"].ToString();

                            DataTable tbldaryaftCheque = new DataTable();
                            // Linked cheque keys come from daryaftCheque for this receipt and
                            // fpCode. Their count goes into the description whether or not any of
                            // them pass the state filter.
                            tbldaryaftCheque = Public.DBManagement.MainAction.PublicSelect("select chequePK from daryaftCheque where daryaftPK = " + tblDaryaft.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                            int countNotPass = 0;
                            // Each linked cheque is looked up again with states 3, 4 and 5
                            // excluded. A cheque with one of those states, or whose pk is not
                            // found under this fpCode, is left out of both countNotPass and
                            // sumAsnadRead.
                            for (int k = 0; k < tbldaryaftCheque.Rows.Count; k++)
                            {
                                DataTable tblCheque = new DataTable();
                                tblCheque =
                                    Public.DBManagement.MainAction.PublicSelect(
                                        "select cheque.state,price from cheque where state <> 3 and state <> 4 and state <> 5 and fpCode = " +
                                        Public.PublicVars.fpCode + " and pk = " + tbldaryaftCheque.Rows[k]["chequePK"]);
                                // countNotPass counts matches for this receipt only, but
                                // sumAsnadRead keeps growing across receipts. For example, if the
                                // first receipt matches a cheque of 300 and the second a cheque of
                                // 200, sumAsnadRead is 500 after the second receipt.
                                if (tblCheque.Rows.Count > 0)
                                {
                                    countNotPass++;
                                    sumAsnadRead += Convert.ToDouble(tblCheque.Rows[0]["price"]);
                                }
                            }
                            // Both description versions are trimmed, so an empty naqdDescription
                            // leaves no trailing space. label8 is updated only when this receipt
                            // has at least one match. It ends up showing the total as of the last
                            // receipt that had one, and a call with no match leaves label8 as it
                            // was before.
                            if (countNotPass > 0)
                            {
                                dr["description"] = ("دریافت " + tbldaryaftCheque.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + " " + countNotPass + " فقره پاس نشده").Trim();
                                // Tag keeps the raw double total and Text shows the same total
                                // after the money formatter.
                                label8.Tag = sumAsnadRead;
                                label8.Text = Public.Class1.money(sumAsnadRead.ToString());
                            }
                            else
                                dr["description"] = ("دریافت " + tbldaryaftCheque.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString()).Trim(); ;
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["asnad"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "daryaft";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                        // bankPrice only decides whether the card-reader lines are read. The
                        // amounts posted are each daryaftBank row's own Price, so the rows for one
                        // receipt can add up to something other than bankPrice. If no lines are
                        // found, nothing is added even when bankPrice is positive.
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["bankPrice"]) > 0)
                        {
                            DataTable tblDaryaftBank = new DataTable();
                            // The join to bank1 supplies the name shown in the description.
                            // daryaftBank.pk is renamed daryaftBankPK so its key can be read
                            // separately from the other pk columns that select * brings in from
                            // both tables.
                            tblDaryaftBank = Public.DBManagement.MainAction.PublicSelect("select daryaftBank.pk as daryaftBankPK,* from daryaftBank inner join bank1 on daryaftbank.bankPK = bank1.pk where daryaftbank.fpCode = " + Public.PublicVars.fpCode + " and daryaftbank.daryaftPK = " + tblDaryaft.Rows[i]["pk"]);
                            if (tblDaryaftBank.Rows.Count > 0)
                            {
                                for (int j = 0; j < tblDaryaftBank.Rows.Count; j++)
                                {
                                    DataRow dr = tbl.NewRow();
                                    // pk1 holds the key of this particular card-reader line, while
                                    // pk still holds the parent receipt's key. Several grid rows
                                    // can therefore share one pk but have different pk1 values.
                                    dr["pk1"] = Convert.ToInt64(tblDaryaftBank.Rows[j]["daryaftBankPK"]);
                                    dr["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                                    dr["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                                    dr["date"] = tblDaryaft.Rows[i]["date"].ToString();
                                    dr["time"] = tblDaryaft.Rows[i]["time"].ToString();
                                    dr["description"] = "دریافت کارتخوان(" + tblDaryaftBank.Rows[j]["name"].ToString() + ") " + tblDaryaft.Rows[i]["naqdDescription"].ToString();
                                    dr["uniqPrice"] = string.Empty;
                                    dr["bedehkar"] = 0;
                                    dr["bestankar"] = Convert.ToDouble(tblDaryaftBank.Rows[j]["Price"]);

                                    dr["mandeh"] = 0;
                                    dr["source"] = "daryaft";
                                    dr["baseCode"] = "";
                                    tbl.Rows.Add(dr);
                                }
                            }
                        }
                        // A discount on a receipt is posted like money received, to bestankar,
                        // using the receipt's own takhfifPrice. It gets its own row with the
                        // receipt's code, date and time.
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["takhfifPrice"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            dr["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            dr["date"] = tblDaryaft.Rows[i]["date"].ToString();
                            dr["time"] = tblDaryaft.Rows[i]["time"].ToString();
                            dr["description"] = "دریافت تخفیف " + tblDaryaft.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["takhfifPrice"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "daryaft";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }


                }
                DataTable tblPardakht = new DataTable();
                // Payments to this contact within the range. This block mirrors the receipt block,
                // but every row goes to bedehkar with source "pardakht". It also has two cheque
                // amounts, asnad1 and asnad2, each read from its own link table.
                tblPardakht = Public.DBManagement.MainAction.PublicSelect("select * from pardakht where (fpCode = " + Public.PublicVars.fpCode + ") and (date >='" + firstDate + "') and (date <= '" + secondDate + "') and (customerPK = " + contactPK + ")");
                if (tblPardakht.Rows.Count < 1)
                { }
                else
                {
                    // Only Maximum is reset here. ProgressBar1's visibility is left as the receipt
                    // block set it or as an earlier call left it.
                    ProgressBar1.Maximum = tblPardakht.Rows.Count;

                    for (int i = 0; i < tblPardakht.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        // Cash on a payment becomes a bedehkar row. Apart from that side and the
                        // source, it has the same fields as the cash row on a receipt.
                        if (Convert.ToDouble(tblPardakht.Rows[i]["naqd"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            dr["date"] = tblPardakht.Rows[i]["date"].ToString();

                            dr["time"] = tblPardakht.Rows[i]["time"].ToString();
                            dr["description"] = "پرداخت نقدی " + tblPardakht.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["naqd"]);
                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pardakht";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);

                        }
                        // asnad1 rows count linked keys in pardakhtChequeCustomer, and asnad2 rows
                        // count keys in pardakhtChequeUs. Neither looks at cheque state the way
                        // the receipt cheques do. The count only appears in the description;
                        // bedehkar takes the header amount.
                        if (Convert.ToDouble(tblPardakht.Rows[i]["asnad1"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            dr["date"] = tblPardakht.Rows[i]["date"].ToString();

                            dr["time"] = tblPardakht.Rows[i]["time"].ToString();
                            DataTable tblPardakhtChequeCustomer = new DataTable();
                            tblPardakhtChequeCustomer = Public.DBManagement.MainAction.PublicSelect("select chequePK from pardakhtChequeCustomer where pardakhtPK = " + tblPardakht.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                            dr["description"] = "پرداخت " + tblPardakhtChequeCustomer.Rows.Count + " فقره چک مشتری " + tblPardakht.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["asnad1"]);
                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pardakht";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                        if (Convert.ToDouble(tblPardakht.Rows[i]["asnad2"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            dr["date"] = tblPardakht.Rows[i]["date"].ToString();

                            dr["time"] = tblPardakht.Rows[i]["time"].ToString();
                            DataTable tblPardakhtChequeUs = new DataTable();
                            tblPardakhtChequeUs = Public.DBManagement.MainAction.PublicSelect("select chequePK from pardakhtChequeUs where pardakhtPK = " + tblPardakht.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                            dr["description"] = "پرداخت " + tblPardakhtChequeUs.Rows.Count + " فقره چک خودمان " + tblPardakht.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["asnad2"]);
                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pardakht";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                        // As with receipts, bankPrice only opens the lookup. Each PardakhtBank
                        // line joined to bank1 becomes its own bedehkar row, with pk1 set to the
                        // PardakhtBank key and the line's Price as the amount.
                        if (Convert.ToDouble(tblPardakht.Rows[i]["bankPrice"]) > 0)
                        {
                            DataTable tblpardakhtBank = new DataTable();
                            tblpardakhtBank = Public.DBManagement.MainAction.PublicSelect("select PardakhtBank.pk as pardakhtBankPK,* from PardakhtBank inner join bank1 on PardakhtBank.bankPK = bank1.pk where PardakhtBank.fpCode = " + Public.PublicVars.fpCode + " and PardakhtBank.pardakhtPK = " + tblPardakht.Rows[i]["pk"]);
                            if (tblpardakhtBank.Rows.Count > 0)
                            {
                                for (int j = 0; j < tblpardakhtBank.Rows.Count; j++)
                                {
                                    DataRow dr = tbl.NewRow();
                                    dr["pk1"] = Convert.ToInt64(tblpardakhtBank.Rows[j]["pardakhtBankPK"]);
                                    dr["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                                    dr["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                                    dr["date"] = tblPardakht.Rows[i]["date"].ToString();
                                    dr["time"] = tblPardakht.Rows[i]["time"].ToString();
                                    dr["description"] = "پرداخت کارتخوان(" + tblpardakhtBank.Rows[j]["name"].ToString() + ") " + tblPardakht.Rows[i]["naqdDescription"].ToString();
                                    dr["uniqPrice"] = string.Empty;
                                    dr["bedehkar"] = Convert.ToDouble(tblpardakhtBank.Rows[j]["Price"]);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "pardakht";
                                    dr["baseCode"] = "";
                                    tbl.Rows.Add(dr);
                                }
                            }
                        }
                        // A payment's discount is posted to bedehkar, the opposite side from a
                        // receipt discount, with the payment's own takhfifPrice.
                        if (Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"]) > 0)
                        {
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            dr["date"] = tblPardakht.Rows[i]["date"].ToString();
                            dr["time"] = tblPardakht.Rows[i]["time"].ToString();
                            dr["description"] = "پرداخت تخفیف " + tblPardakht.Rows[i]["naqdDescription"].ToString();
                            dr["uniqPrice"] = string.Empty;
                            dr["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"]);
                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pardakht";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                // First returned-cheque pass. It collects each distinct cheque that appears both
                // in BargashtChequeCustomer and in a payment to this contact through
                // PardakhtChequeCustomer. No date filter applies at this stage; the range is
                // applied to each payment in the next query.
                DataTable tblC = new DataTable();
                // برگشت چک مشتری
                tblC = Public.DBManagement.MainAction.PublicSelect("SELECT DISTINCT BargashtChequeCustomer.chequePK FROM BargashtChequeCustomer INNER JOIN PardakhtChequeCustomer ON PardakhtChequeCustomer.chequePK = BargashtChequeCustomer.chequePK INNER JOIN Pardakht ON PardakhtChequeCustomer.pardakhtPK = Pardakht.pk INNER JOIN Cheque ON Cheque.pk = PardakhtChequeCustomer.chequePK where Pardakht.customerpk = " + contactPK + " and pardakht.fpCode = " + Public.PublicVars.fpCode + "");
                for (int i = 0; i < tblC.Rows.Count; i++)
                {
                    DataTable tblPardakhtChequeCustomer = new DataTable();
                    // For one cheque, this finds the payments of it to this contact whose date
                    // falls in the range. pDate and pTime are named separately so the payment's
                    // date and time can be read apart from the link table's columns.
                    tblPardakhtChequeCustomer = Public.DBManagement.MainAction.PublicSelect("select *,pardakht.date as pDate,pardakht.time as pTime from pardakht inner join pardakhtchequeCustomer on pardakht.PK = pardakhtChequeCustomer.pardakhtPK  where pardakhtChequeCustomer.chequePk = " + tblC.Rows[i]["chequePK"] + " and pardakht.date >= '" + firstDate + "' and date <= '" + secondDate + "' and pardakht.customerPK = " + contactPK + " and pardakht.fpCode = " + Public.PublicVars.fpCode);
                    if (tblPardakhtChequeCustomer.Rows.Count < 1)
                    { }
                    else
                    {
                        for (int j = 0; j < tblPardakhtChequeCustomer.Rows.Count; j++)
                        {
                            DataTable tblbargashtChequeCustomer = new DataTable();
                            // Only returns stamped at or after the payment's own date and time
                            // count. Both sides join date and time with a space, so the test
                            // compares "date time" strings. Ordering by pk makes Rows[0] the
                            // matching return with the lowest key.
                            tblbargashtChequeCustomer =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select *,(date + ' ' + time) as dt from bargashtChequeCustomer where (date + ' ' + time) >= '" +
                                    tblPardakhtChequeCustomer.Rows[j]["pDate"] + " " + tblPardakhtChequeCustomer.Rows[j]["ptime"] +
                                    "' and chequePK = " + tblPardakhtChequeCustomer.Rows[j]["chequePK"] +
                                    " and bargashtChequeCustomer.fpCode = " + Public.PublicVars.fpCode + " order by pk");
                            // With no return after this payment nothing is added. Otherwise
                            // exactly one row is added for this payment, even when several returns
                            // match.
                            if (tblbargashtChequeCustomer.Rows.Count < 1)
                            { }
                            else
                            {
                                DataTable tblCheque = new DataTable();
                                // The cheque is read again for its number and price. If no cheque
                                // row matches this fpCode, Rows[0] throws and the outer catch ends
                                // the build.
                                tblCheque =
                                    Public.DBManagement.MainAction.PublicSelect(
                                        "select * from cheque where pk = " + tblC.Rows[i]["chequePK"] +
                                        " and fpCode = " + Public.PublicVars.fpCode);
                                // The row takes its key, date and time from the return and its
                                // amount from the cheque. sanadNo is empty. The price goes to
                                // bestankar, the opposite side from the pardakht row that paid the
                                // cheque out.
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblbargashtChequeCustomer.Rows[0]["pk"]);
                                dr["sanadNo"] = "";
                                dr["date"] = tblbargashtChequeCustomer.Rows[0]["date"].ToString();
                                dr["time"] = tblbargashtChequeCustomer.Rows[0]["time"].ToString();
                                dr["description"] = "برگشت چک به شماره " + tblCheque.Rows[0]["number"] + " و به مبلغ " +
                                                    tblCheque.Rows[0]["price"];
                                dr["uniqPrice"] = string.Empty;
                                dr["bedehkar"] = "0";
                                dr["bestankar"] = Convert.ToDouble(tblCheque.Rows[0]["price"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "bargashtChequeCustomer";
                                dr["baseCode"] = "";
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                DataTable tblHesabContact = new DataTable();
                // The contact's six account codes are read once and used to filter journal lines.
                // If this contact has no row for the current fpCode, Rows[0] throws and the outer
                // catch ends the build.
                tblHesabContact = Public.DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " + contactPK + " and fpCode = " + Public.PublicVars.fpCode + "");

                DataTable tblHesabdariReceive = new DataTable();
                // Journal body lines of types 1 and 56 to 61 whose kol, moeen and tafsili1 to
                // tafsili4 all equal the contact's codes, within the range by header date. Each
                // line keeps both its bedehkar and bestankar. The balance loop uses bestankar only
                // when bedehkar is zero, so a line with both amounts set counts by bedehkar alone.
                tblHesabdariReceive = Public.DBManagement.MainAction.PublicSelect("select shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk where (SHBODY.type = 1 or SHBODY.type = 56 or SHBODY.type = 57 or SHBODY.type = 58 or SHBODY.type = 59 or SHBODY.type = 60 or SHBODY.type = 61) and (shheader.fpCode = " + Public.PublicVars.fpCode + ") and (shheader.date >='" + firstDate + "') and (shheader.date <= '" + secondDate + "') and (kol = " + tblHesabContact.Rows[0]["kol"] + ") and (moeen = " + tblHesabContact.Rows[0]["moeen"] + ") and (tafsili1 = " + tblHesabContact.Rows[0]["tafsili1"] + ") and (tafsili2 = " + tblHesabContact.Rows[0]["tafsili2"] + ") and (tafsili3 = " + tblHesabContact.Rows[0]["tafsili3"] + ") and (tafsili4 = " + tblHesabContact.Rows[0]["tafsili4"] + ")");
                if (tblHesabdariReceive.Rows.Count < 1)
                { }
                else
                {
                    ProgressBar1.Maximum = tblHesabdariReceive.Rows.Count;
                    for (int i = 0; i < tblHesabdariReceive.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        DataRow dr = tbl.NewRow();
                        // pk is the journal header key and sanadNo is the header code, so every
                        // body line from one voucher shares both. The body's own description is
                        // used, read through the bodyDescription alias.
                        dr["pk"] = Convert.ToInt64(tblHesabdariReceive.Rows[i]["headerpk"]);
                        dr["sanadNo"] = tblHesabdariReceive.Rows[i]["code"].ToString();
                        dr["date"] = tblHesabdariReceive.Rows[i]["date"].ToString();

                        dr["time"] = tblHesabdariReceive.Rows[i]["time"].ToString();
                        dr["description"] = tblHesabdariReceive.Rows[i]["bodydescription"].ToString();
                        dr["uniqPrice"] = string.Empty;
                        dr["bedehkar"] = Convert.ToDouble(tblHesabdariReceive.Rows[i]["bedehkar"]);
                        dr["bestankar"] = Convert.ToDouble(tblHesabdariReceive.Rows[i]["bestankar"]);

                        dr["mandeh"] = 0;
                        dr["source"] = "hesabdari";
                        dr["baseCode"] = "";
                        tbl.Rows.Add(dr);
                    }
                }

                //این برگشت از اسنادی که مشتری برگشت داده ولی در وصولی  به غیر از چک هستند
                DataTable tblBargashtAsnadHesabdari = new DataTable();
                DataTable tblBargashtAsnadHesabdariChequePK = new DataTable();
                // Second returned-cheque pass. It starts from every distinct chequePK in
                // bargashtchequeCustomer for this fpCode, whatever the contact, and filters each
                // one in the next query. This runs one query per returned cheque in the whole
                // period.
                tblBargashtAsnadHesabdariChequePK = Public.DBManagement.MainAction.PublicSelect("select distinct chequePK from bargashtchequeCustomer where bargashtchequeCustomer.fpCode = " + Public.PublicVars.fpCode);
                for (int i = 0; i < tblBargashtAsnadHesabdariChequePK.Rows.Count; i++)
                {
                    // A cheque is kept only if it has state 7, source 'avaledore', Dahandeh equal
                    // to this contact, and a return dated within the range. The query has no ORDER
                    // BY, so which return's date and time end up in Rows[0] depends on the order
                    // the database lists them in.
                    tblBargashtAsnadHesabdari = Public.DBManagement.MainAction.PublicSelect("select cheque.number,cheque.PK,bargashtchequeCustomer.date,bargashtchequeCustomer.time,cheque.Price from bargashtchequeCustomer inner join Cheque on bargashtchequeCustomer.chequePK = Cheque.pk where (cheque.state = 7) and cheque.pk = " + tblBargashtAsnadHesabdariChequePK.Rows[i]["chequePK"] + " and cheque.source = 'avaledore' and cheque.Dahandeh = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + Public.PublicVars.fpCode);
                    if (tblBargashtAsnadHesabdari.Rows.Count < 1)
                    { }
                    else
                    {
                        // One row per cheque, even if it was returned more than once in the range.
                        // Here pk is the cheque's own key, unlike the first pass, which stores the
                        // return's key.
                        DataRow dr = tbl.NewRow();
                        dr["pk"] = Convert.ToInt64(tblBargashtAsnadHesabdari.Rows[0]["pk"]);
                        dr["sanadNo"] = "";
                        dr["date"] = tblBargashtAsnadHesabdari.Rows[0]["date"].ToString();

                        dr["time"] = tblBargashtAsnadHesabdari.Rows[0]["time"].ToString();
                        dr["description"] = "برگشت چک به شماره " + tblBargashtAsnadHesabdari.Rows[0]["number"] + " و به مبلغ " +
                                            tblBargashtAsnadHesabdari.Rows[0]["price"];
                        dr["uniqPrice"] = string.Empty;
                        // The price goes to bedehkar, the opposite side from the first
                        // returned-cheque pass. The source is the same "bargashtChequeCustomer"
                        // label.
                        dr["bedehkar"] = Convert.ToDouble(tblBargashtAsnadHesabdari.Rows[0]["price"]);
                        dr["bestankar"] = "0";

                        dr["mandeh"] = 0;
                        dr["source"] = "bargashtChequeCustomer";
                        dr["baseCode"] = "";
                        tbl.Rows.Add(dr);
                    }
                }
                //این برگشت چکی که باقی مانده از بک طرف و از داریافت و پیش خودمون هست
                tblBargashtAsnadHesabdari = Public.DBManagement.MainAction.PublicSelect("select distinct cheque.PK from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + Public.PublicVars.fpCode + "");
                if (tblBargashtAsnadHesabdari.Rows.Count < 1)
                { }
                else
                {
                    for (int i = 0; i < tblBargashtAsnadHesabdari.Rows.Count; i++)
                    {
                        DataTable tblBargashtAsnad = new DataTable();
                        // An aggregate without GROUP BY returns exactly one row, so the
                        // empty-result branch does not skip here. maxpk is the highest return key
                        // of this cheque within the range, so the latest-keyed return is the one
                        // shown.
                        tblBargashtAsnad = Public.DBManagement.MainAction.PublicSelect("select max(bargashtchequeCustomer.pk) as maxpk from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.chequePK = " + tblBargashtAsnadHesabdari.Rows[i]["PK"] + " and (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + Public.PublicVars.fpCode);
                        if (tblBargashtAsnad.Rows.Count < 1)
                        { }
                        else
                        {
                            DataTable tblBargashtAsnad1 = new DataTable();
                            // The return row joined with its cheque supplies the date, time,
                            // number and price for the description and the amount.
                            tblBargashtAsnad1 = Public.DBManagement.MainAction.PublicSelect("select * from bargashtchequeCustomer inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.pk = " + tblBargashtAsnad.Rows[0]["maxpk"] + " and cheque.fpCode = " + Public.PublicVars.fpCode);
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblBargashtAsnad1.Rows[0]["pk"]);
                            dr["sanadNo"] = "";
                            dr["date"] = tblBargashtAsnad1.Rows[0]["date"].ToString();

                            dr["time"] = tblBargashtAsnad1.Rows[0]["time"].ToString();
                            dr["description"] = "برگشت چک به شماره " + tblBargashtAsnad1.Rows[0]["number"] + " و به مبلغ " +
                                                tblBargashtAsnad1.Rows[0]["price"];
                            dr["uniqPrice"] = string.Empty;
                            // Like the second pass, this posts the cheque price to bedehkar with
                            // source "bargashtChequeCustomer" and an empty sanadNo.
                            dr["bedehkar"] = Convert.ToDouble(tblBargashtAsnad1.Rows[0]["price"]);
                            dr["bestankar"] = "0";

                            dr["mandeh"] = 0;
                            dr["source"] = "bargashtChequeCustomer";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                DataTable tblHesabContact1 = new DataTable();
                // Runs the same contacts query as before to get the six account codes again for
                // the type 36 journal lines; a missing contact fails the same way.
                tblHesabContact1 =
                    Public.DBManagement.MainAction.PublicSelect(
                        "select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " +
                        contactPK + " and fpCode = " + Public.PublicVars.fpCode + "");
                DataTable tblHesabdari1 = new DataTable();
                // Journal lines of type 36 only, with the same account-code and date filters and
                // the same row layout as the earlier journal block. They are stored with source
                // "hesabdari", so after sorting the two sets mix by date and time.
                tblHesabdari1 =
                    Public.DBManagement.MainAction.PublicSelect(
                        "select shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk where (SHBODY.type = 36) and (shheader.fpCode = " +
                        Public.PublicVars.fpCode + ") and (shheader.date >='" + firstDate + "') and (shheader.date <= '" + secondDate + "') and (kol = " +
                        tblHesabContact1.Rows[0]["kol"] + ") and (moeen = " + tblHesabContact1.Rows[0]["moeen"] + ") and (tafsili1 = " + tblHesabContact1.Rows[0]["tafsili1"] +
                        ") and (tafsili2 = " + tblHesabContact1.Rows[0]["tafsili2"] + ") and (tafsili3 = " + tblHesabContact1.Rows[0]["tafsili3"] + ") and (tafsili4 = " + tblHesabContact1.Rows[0]["tafsili4"] + ")");
                if (tblHesabdari1.Rows.Count < 1)
                { }
                else
                {
                    ProgressBar1.Maximum = tblHesabdari1.Rows.Count;
                    for (int i = 0; i < tblHesabdari1.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        DataRow dr = tbl.NewRow();
                        dr["pk"] = Convert.ToInt64(tblHesabdari1.Rows[i]["headerpk"]);
                        dr["sanadNo"] = tblHesabdari1.Rows[i]["code"].ToString();
                        dr["date"] = tblHesabdari1.Rows[i]["date"].ToString();

                        dr["time"] = tblHesabdari1.Rows[i]["time"].ToString();
                        dr["description"] = tblHesabdari1.Rows[i]["bodydescription"].ToString();
                        dr["uniqPrice"] = string.Empty;
                        dr["bedehkar"] = Convert.ToDouble(tblHesabdari1.Rows[i]["bedehkar"]);
                        dr["bestankar"] = Convert.ToDouble(tblHesabdari1.Rows[i]["bestankar"]);

                        dr["mandeh"] = 0;
                        dr["source"] = "hesabdari";
                        dr["baseCode"] = "";
                        tbl.Rows.Add(dr);
                    }
                }
                DataTable tblStartDateCode = new DataTable();
                // Opening rows for the contact are added only if at least one journal header of
                // type 41 exists in the range for this fpCode. This test does not check the
                // contact. The header's date and time become the opening row's date and time,
                // which places it at that point in the sorted statement.
                tblStartDateCode = Public.DBManagement.MainAction.PublicSelect("select date,time from shheader where date >='" + firstDate + "' and date <='" + secondDate + "' and fpCode = " + Public.PublicVars.fpCode + " and type = 41");
                if (tblStartDateCode.Rows.Count > 0)
                {
                    // Modes 1 and 2 read the same contact row. They differ in source,
                    // "avaledoreashkhas" versus "avaledore", and in which tblStartDateCode row
                    // supplies the date: mode 1 takes the first row, mode 2 takes the row at the
                    // same index k as the contact row.
                    if (viewMode == 1)
                    {
                        DataTable tblContactAvaleDore = new DataTable();
                        // The avaleDorePrice > 0 filter drops a contact whose opening amount is
                        // zero or negative, so such a contact gets no opening row. The loop then
                        // handles each returned row.
                        tblContactAvaleDore = Public.DBManagement.MainAction.PublicSelect("select * from contacts where PK = " + contactPK + " and fpCode = " + Public.PublicVars.fpCode + " and avaleDorePrice > 0");
                        if (tblContactAvaleDore.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblContactAvaleDore.Rows.Count;
                            for (int k = 0; k < tblContactAvaleDore.Rows.Count; k++)
                            {
                                ProgressBar1.Value = k;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblContactAvaleDore.Rows[k]["pk"]);
                                dr["sanadNo"] = tblContactAvaleDore.Rows[k]["code"].ToString();
                                dr["date"] = tblStartDateCode.Rows[0]["date"].ToString();

                                dr["time"] = tblStartDateCode.Rows[0]["time"].ToString();
                                // The description joins a fixed prefix with the contact's
                                // HAFamily, HAName and HOName fields, separated by spaces.
                                dr["description"] =
                                    ("سنداول دوره  " + tblContactAvaleDore.Rows[k]["HAFamily"].ToString() + " " +
                                     tblContactAvaleDore.Rows[k]["HAName"].ToString() + " " +
                                     tblContactAvaleDore.Rows[k]["HOName"].ToString());


                                dr["uniqPrice"] = 0;

                                if (tblContactAvaleDore.Rows[k]["avaledoremahiat"].ToString() == "1")
                                {
                                    dr["bedehkar"] = Convert.ToDouble(tblContactAvaleDore.Rows[k]["avaledoreprice"]);
                                    dr["bestankar"] = 0;
                                }
                                else if (tblContactAvaleDore.Rows[k]["avaledoremahiat"].ToString() == "2")
                                {
                                    dr["bedehkar"] = 0;
                                    dr["bestankar"] = Convert.ToDouble(tblContactAvaleDore.Rows[k]["avaledorePrice"]);
                                }

                                dr["mandeh"] = 0;
                                dr["source"] = "avaledoreashkhas";
                                dr["baseCode"] = "";
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblContactAvaleDore = new DataTable();
                        tblContactAvaleDore = Public.DBManagement.MainAction.PublicSelect("select * from contacts where PK = " + contactPK + " and fpCode = " + Public.PublicVars.fpCode + " and avaleDorePrice > 0");
                        if (tblContactAvaleDore.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblContactAvaleDore.Rows.Count;
                            for (int k = 0; k < tblContactAvaleDore.Rows.Count; k++)
                            {
                                ProgressBar1.Value = k;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblContactAvaleDore.Rows[k]["pk"]);
                                dr["sanadNo"] = tblContactAvaleDore.Rows[k]["code"].ToString();
                                dr["date"] = tblStartDateCode.Rows[k]["date"].ToString();

                                dr["time"] = tblStartDateCode.Rows[k]["time"].ToString();
                                dr["description"] = ("سنداول دوره  " + tblContactAvaleDore.Rows[k]["HAFamily"].ToString() + " " + tblContactAvaleDore.Rows[k]["HAName"].ToString() + " " + tblContactAvaleDore.Rows[k]["HOName"].ToString());


                                dr["uniqPrice"] = 0;


                                if (tblContactAvaleDore.Rows[k]["avaledoremahiat"].ToString() == "1")
                                {
                                    dr["bedehkar"] = Convert.ToDouble(tblContactAvaleDore.Rows[k]["avaledoreprice"]);
                                    dr["bestankar"] = 0;
                                }
                                else if (tblContactAvaleDore.Rows[k]["avaledoremahiat"].ToString() == "2")
                                {
                                    dr["bedehkar"] = 0;
                                    dr["bestankar"] = Convert.ToDouble(tblContactAvaleDore.Rows[k]["avaledorePrice"]);
                                }

                                dr["mandeh"] = 0;
                                dr["source"] = "avaledore";
                                dr["baseCode"] = "";
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (viewMode == 1)
                {
                    DataTable tblAvaledore = new DataTable();
                    // Opening-stock factors (factorType 'avaledore') in mode 1: one row per body
                    // line. Products supplies the name and productsScale the unit size, so a line
                    // whose unitPK has no productsScale row throws on Rows[0].
                    tblAvaledore =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select factorHeader.pk,factorHeader.date,factorHeader.time,factorHeader.code,unitpk,bigUnitQuantity,littleUnitQuantity,totalPrice3,uniqPrice,products.name from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'avaledore' and factorHeader.customerPK = " + contactPK);
                    if (tblAvaledore.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblAvaledore.Rows.Count;

                        for (int i = 0; i < tblAvaledore.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblAvaledore.Rows[i]["pk"]);
                            dr["sanadNo"] = tblAvaledore.Rows[i]["code"].ToString();
                            dr["date"] = tblAvaledore.Rows[i]["date"].ToString();

                            dr["time"] = tblAvaledore.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale = Public.DBManagement.MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblAvaledore.Rows[i]["unitPK"]);
                            // The count in small units is bigUnitQuantity × littleScale +
                            // littleUnitQuantity. For example, 2 large units at a scale of 12 plus
                            // 3 small units gives 27. The same formula is used for the sale,
                            // return, purchase and consignment lines further down.
                            dr["description"] = "سنداول دوره تعداد " +
                                                ((Convert.ToDouble(tblAvaledore.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) + Convert.ToDouble(tblAvaledore.Rows[i]["littleUnitQuantity"])) + " " + tblAvaledore.Rows[i]["name"].ToString();
                            dr["uniqPrice"] = tblAvaledore.Rows[i]["uniqPrice"];

                            dr["bedehkar"] = 0;


                            // Each opening-stock line posts its totalPrice3 to bestankar and keeps
                            // its own uniqPrice, which the grid shows money-formatted.
                            dr["bestankar"] = Convert.ToDouble(tblAvaledore.Rows[i]["totalPrice3"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "avaledore";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblAvaledore = new DataTable();
                    // Mode 2 groups the body lines by header and sums totalPrice3 into totalPrice,
                    // giving one bestankar row per opening factor with the plain description
                    // prefix and uniqPrice 0.
                    tblAvaledore =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'avaledore' and factorHeader.customerPK = " + contactPK + " GROUP BY FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time");
                    if (tblAvaledore.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblAvaledore.Rows.Count;
                        for (int i = 0; i < tblAvaledore.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblAvaledore.Rows[i]["pk"]);

                            dr["sanadNo"] = tblAvaledore.Rows[i]["code"].ToString();
                            dr["date"] = tblAvaledore.Rows[i]["date"].ToString();

                            dr["time"] = tblAvaledore.Rows[i]["time"].ToString();
                            dr["description"] = "سنداول دوره";



                            dr["uniqPrice"] = 0;

                            dr["bedehkar"] = 0;


                            dr["bestankar"] = Convert.ToDouble(tblAvaledore.Rows[i]["totalPrice"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "avaledore";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }

                }
                // Sales returns and service returns, together with their discounts, are posted
                // only when kharidPriceAccess is true. The four blocks gated this way have no else
                // branch, so with the flag false these factor types add no rows and no totals at
                // all.
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    // برگشت از فروش
                    if (viewMode == 1)
                    {
                        DataTable tblBForoosh = new DataTable();
                        // The header's description is renamed headerDescription so it can be read
                        // apart from any column of the same name in the joined body and product
                        // tables.
                        tblBForoosh =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK);
                        if (tblBForoosh.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblBForoosh.Rows.Count;

                            for (int i = 0; i < tblBForoosh.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblBForoosh.Rows[i]["pk"]);
                                dr["sanadNo"] = tblBForoosh.Rows[i]["code"].ToString();
                                dr["date"] = tblBForoosh.Rows[i]["date"].ToString();
                                dr["time"] = tblBForoosh.Rows[i]["time"].ToString();
                                DataTable tblScale = new DataTable();
                                tblScale = Public.DBManagement.MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblBForoosh.Rows[i]["unitPK"]);
                                // The return description uses the small-unit count formula and
                                // adds the product name and the factor's ashkhasName.
                                dr["description"] = "برگشت از فروش تعداد " +
                                                    ((Convert.ToDouble(tblBForoosh.Rows[i]["bigUnitQuantity"]) *
                                                      Convert.ToDouble(tblScale.Rows[0]["littleScale"])) + Convert.ToDouble(tblBForoosh.Rows[i]["littleUnitQuantity"])) + " " + tblBForoosh.Rows[i]["name"].ToString() + " " + tblBForoosh.Rows[i]["ashkhasName"];
                                dr["uniqPrice"] = tblBForoosh.Rows[i]["uniqPrice"];


                                dr["bedehkar"] = 0;


                                // A sales-return line goes to bestankar. Its baseCode is copied
                                // from the factor, so the grid can show the code the factor refers
                                // to.
                                dr["bestankar"] = Convert.ToDouble(tblBForoosh.Rows[i]["totalPrice3"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "bforoosh";
                                dr["baseCode"] = tblBForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblBForoosh = new DataTable();
                        // Mode 2 groups the return's body lines per header. All the header fields
                        // the description and discount need are listed in both the select and the
                        // GROUP BY.
                        tblBForoosh =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,FactorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");
                        if (tblBForoosh.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblBForoosh.Rows.Count;
                            for (int i = 0; i < tblBForoosh.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblBForoosh.Rows[i]["pk"]);

                                dr["sanadNo"] = tblBForoosh.Rows[i]["code"].ToString();
                                dr["date"] = tblBForoosh.Rows[i]["date"].ToString();

                                dr["time"] = tblBForoosh.Rows[i]["time"].ToString();
                                // Trim removes the trailing space when ashkhasName is empty, or
                                // the double space when headerDescription is empty.
                                dr["description"] = ("برگشت از فروش " + tblBForoosh.Rows[i]["headerDescription"].ToString() + " " + tblBForoosh.Rows[i]["ashkhasName"]).Trim();
                                dr["uniqPrice"] = "0";

                                dr["bedehkar"] = 0;


                                // totalPrice is the plain sum of body totalPrice3, with no header
                                // discount applied. The discount gets its own bedehkar row from
                                // the sales-return discount block, which has a mode 2 branch.
                                dr["bestankar"] = Convert.ToDouble(tblBForoosh.Rows[i]["totalPrice"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "bforoosh";
                                dr["baseCode"] = tblBForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                // برگشت خدمات
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblKharidExarAndSony = new DataTable();
                        tblKharidExarAndSony =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK);
                        if (tblKharidExarAndSony.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblKharidExarAndSony.Rows.Count;
                            for (int i = 0; i < tblKharidExarAndSony.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblKharidExarAndSony.Rows[i]["pk"]);
                                dr["sanadNo"] = tblKharidExarAndSony.Rows[i]["code"].ToString();
                                dr["date"] = tblKharidExarAndSony.Rows[i]["date"].ToString();

                                dr["time"] = tblKharidExarAndSony.Rows[i]["time"].ToString();
                                DataTable tblScale = new DataTable();
                                tblScale = Public.DBManagement.MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblKharidExarAndSony.Rows[i]["unitPK"]);
                                // For service returns the count shown is littleUnitQuantity alone,
                                // not the large-unit conversion used for goods.
                                dr["description"] = "برگشت خدمات تعداد " + (Convert.ToDouble(tblKharidExarAndSony.Rows[i]["littleUnitQuantity"])) + " " + tblKharidExarAndSony.Rows[i]["name"].ToString() + " " + tblKharidExarAndSony.Rows[i]["ashkhasName"];
                                dr["uniqPrice"] = tblKharidExarAndSony.Rows[i]["uniqPrice"];


                                dr["bedehkar"] = 0;


                                // Service-return lines post totalPrice3 to bestankar with source
                                // "bkhadamatcarfix" and keep the factor's baseCode.
                                dr["bestankar"] = Convert.ToDouble(tblKharidExarAndSony.Rows[i]["totalPrice3"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "bkhadamatcarfix";
                                dr["baseCode"] = tblKharidExarAndSony.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblKharidExarAndSony = new DataTable();
                        tblKharidExarAndSony =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,FactorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");
                        if (tblKharidExarAndSony.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblKharidExarAndSony.Rows.Count;
                            for (int i = 0; i < tblKharidExarAndSony.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblKharidExarAndSony.Rows[i]["pk"]);

                                dr["sanadNo"] = tblKharidExarAndSony.Rows[i]["code"].ToString();
                                dr["date"] = tblKharidExarAndSony.Rows[i]["date"].ToString();

                                dr["time"] = tblKharidExarAndSony.Rows[i]["time"].ToString();
                                // Mode 2 service returns follow the sales-return pattern: one
                                // grouped row per header, a trimmed description, and the summed
                                // totalPrice in bestankar with no discount taken off.
                                dr["description"] = ("برگشت خدمات " + tblKharidExarAndSony.Rows[i]["headerDescription"].ToString() + " " + tblKharidExarAndSony.Rows[i]["ashkhasName"]).Trim();
                                dr["uniqPrice"] = "0";

                                dr["bedehkar"] = 0;


                                dr["bestankar"] = Convert.ToDouble(tblKharidExarAndSony.Rows[i]["totalPrice"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "bkhadamatcarfix";
                                dr["baseCode"] = tblKharidExarAndSony.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblfactorTakhfifBF = new DataTable();
                        // Header-level discounts on sales-return factors. The header is read on
                        // its own, without the body join, so each factor appears once, however
                        // many lines it has.
                        tblfactorTakhfifBF =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                                " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK);
                        if (tblfactorTakhfifBF.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblfactorTakhfifBF.Rows.Count;

                            for (int i = 0; i < tblfactorTakhfifBF.Rows.Count; i++)
                            {
                                // A row is added only when takhfiftypeAll is positive. With 2 the
                                // amount is sum(totalPrice3) × takhfifPriceAll / 100; with 1 it is
                                // takhfifPriceAll itself. Any other positive value still adds a
                                // row, with a discount of 0.
                                if (Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double totalTakhfifTotal = 0;
                                    if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblBodyFactorWithTakhfif = new DataTable();
                                        // The percentage base is summed by a separate query per
                                        // factor, because the header query does not include the
                                        // body lines.
                                        tblBodyFactorWithTakhfif =
                                            Public.DBManagement.MainAction.PublicSelect(
                                                "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                                tblfactorTakhfifBF.Rows[i]["pk"]);
                                        // For example, body lines summing 1,250,000 with
                                        // takhfifPriceAll 8 give 1,250,000 × 8 / 100 = 100,000.
                                        totalTakhfifTotal = (Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                                             Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"])) / 100;

                                    }
                                    else if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"]);
                                    }
                                    ProgressBar1.Value = i;
                                    DataRow dr = tbl.NewRow();
                                    dr["pk"] = Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["pk"]);

                                    dr["sanadNo"] = tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                    dr["date"] = tblfactorTakhfifBF.Rows[i]["date"].ToString();

                                    dr["time"] = tblfactorTakhfifBF.Rows[i]["time"].ToString();
                                    dr["description"] = "تخفیف فاکتور برگشت از فروش شماره  " + tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                    // In mode 1, uniqPrice repeats the rounded discount and
                                    // baseCode is copied from the factor. The mode 2 branch sets
                                    // uniqPrice to "0" and baseCode to "".
                                    dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                    // Math.Round with no mode uses banker's rounding: 12,345.5
                                    // becomes 12,346 but 12,344.5 becomes 12,344. The discount
                                    // goes to bedehkar, the opposite side from the return itself.
                                    dr["bedehkar"] = Math.Round(totalTakhfifTotal);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "bforoosh";
                                    dr["baseCode"] = tblfactorTakhfifBF.Rows[i]["baseCode"];
                                    tbl.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblfactorTakhfifBF1 = new DataTable();
                        // Same query and calculation as mode 1. This branch exists because the
                        // mode 2 return row does not include the discount, so it is still needed
                        // as a separate row.
                        tblfactorTakhfifBF1 =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                                " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK);
                        if (tblfactorTakhfifBF1.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblfactorTakhfifBF1.Rows.Count;
                            for (int i = 0; i < tblfactorTakhfifBF1.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblfactorTakhfifBF1.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double totalTakhfifTotal = 0;
                                    if (tblfactorTakhfifBF1.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblBodyFactorWithTakhfif = new DataTable();
                                        tblBodyFactorWithTakhfif =
                                            Public.DBManagement.MainAction.PublicSelect(
                                                "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                                tblfactorTakhfifBF1.Rows[i]["pk"]);
                                        totalTakhfifTotal =
                                            ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                              Convert.ToDouble(tblfactorTakhfifBF1.Rows[i]["takhfifPriceAll"])) / 100);

                                    }
                                    else if (tblfactorTakhfifBF1.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF1.Rows[i]["takhfifPriceAll"]);
                                    }
                                    ProgressBar1.Value = i;
                                    DataRow dr = tbl.NewRow();
                                    dr["pk"] = Convert.ToInt64(tblfactorTakhfifBF1.Rows[i]["pk"]);

                                    dr["sanadNo"] = tblfactorTakhfifBF1.Rows[i]["code"].ToString();
                                    dr["date"] = tblfactorTakhfifBF1.Rows[i]["date"].ToString();

                                    dr["time"] = tblfactorTakhfifBF1.Rows[i]["time"].ToString();
                                    dr["description"] = "تخفیف فاکتور برگشت از فروش شماره " + tblfactorTakhfifBF1.Rows[i]["code"].ToString();
                                    dr["uniqPrice"] = "0";

                                    // The bedehkar amount is rounded as in mode 1. Only uniqPrice
                                    // and baseCode differ between the two modes.
                                    dr["bedehkar"] = Math.Round(totalTakhfifTotal);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "bforoosh";
                                    dr["baseCode"] = "";
                                    tbl.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblfactorTakhfifKSE = new DataTable();
                        // Header discounts on service-return factors, using the same
                        // percentage-or-fixed rule as the sales-return discounts. They are posted
                        // to bedehkar with source "bkhadamatcarfix".
                        tblfactorTakhfifKSE =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                                " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK);
                        if (tblfactorTakhfifKSE.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblfactorTakhfifKSE.Rows.Count;
                            for (int i = 0; i < tblfactorTakhfifKSE.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblfactorTakhfifKSE.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double totalTakhfifTotal = 0;
                                    if (tblfactorTakhfifKSE.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblBodyFactorWithTakhfif = new DataTable();
                                        tblBodyFactorWithTakhfif =
                                            Public.DBManagement.MainAction.PublicSelect(
                                                "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                                tblfactorTakhfifKSE.Rows[i]["pk"]);
                                        totalTakhfifTotal =
                                            ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                              Convert.ToDouble(tblfactorTakhfifKSE.Rows[i]["takhfifPriceAll"])) / 100);

                                    }
                                    else if (tblfactorTakhfifKSE.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifKSE.Rows[i]["takhfifPriceAll"]);
                                    }
                                    ProgressBar1.Value = i;
                                    DataRow dr = tbl.NewRow();
                                    dr["pk"] = Convert.ToInt64(tblfactorTakhfifKSE.Rows[i]["pk"]);

                                    dr["sanadNo"] = tblfactorTakhfifKSE.Rows[i]["code"].ToString();
                                    dr["date"] = tblfactorTakhfifKSE.Rows[i]["date"].ToString();

                                    dr["time"] = tblfactorTakhfifKSE.Rows[i]["time"].ToString();
                                    dr["description"] = "تخفیف فاکتور برگشت خدمات شماره  " + tblfactorTakhfifKSE.Rows[i]["code"].ToString();
                                    // In mode 1, uniqPrice repeats the rounded discount, so the
                                    // grid shows the amount twice on this row.
                                    dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                    dr["bedehkar"] = Math.Round(totalTakhfifTotal);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "bkhadamatcarfix";
                                    dr["baseCode"] = tblfactorTakhfifKSE.Rows[i]["baseCode"];
                                    tbl.Rows.Add(dr);

                                }
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblfactorTakhfifKSE1 = new DataTable();
                        // Mode 2 service-return discounts are still separate rows, because the
                        // mode 2 service-return row posts the summed lines without the discount.
                        tblfactorTakhfifKSE1 =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                                " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK);
                        if (tblfactorTakhfifKSE1.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblfactorTakhfifKSE1.Rows.Count;
                            for (int i = 0; i < tblfactorTakhfifKSE1.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblfactorTakhfifKSE1.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double totalTakhfifTotal = 0;
                                    if (tblfactorTakhfifKSE1.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblBodyFactorWithTakhfif = new DataTable();
                                        tblBodyFactorWithTakhfif =
                                            Public.DBManagement.MainAction.PublicSelect(
                                                "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                                tblfactorTakhfifKSE1.Rows[i]["pk"]);
                                        totalTakhfifTotal =
                                            ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                              Convert.ToDouble(tblfactorTakhfifKSE1.Rows[i]["takhfifPriceAll"])) / 100);

                                    }
                                    else if (tblfactorTakhfifKSE1.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifKSE1.Rows[i]["takhfifPriceAll"]);
                                    }
                                    ProgressBar1.Value = i;
                                    DataRow dr = tbl.NewRow();
                                    dr["pk"] = Convert.ToInt64(tblfactorTakhfifKSE1.Rows[i]["pk"]);

                                    dr["sanadNo"] = tblfactorTakhfifKSE1.Rows[i]["code"].ToString();
                                    dr["date"] = tblfactorTakhfifKSE1.Rows[i]["date"].ToString();

                                    dr["time"] = tblfactorTakhfifKSE1.Rows[i]["time"].ToString();
                                    dr["description"] = "تخفیف فاکتور برگشت خدمات شماره " + tblfactorTakhfifKSE1.Rows[i]["code"].ToString();
                                    dr["uniqPrice"] = "0";

                                    // Same rounding as mode 1; baseCode is left empty in this
                                    // mode.
                                    dr["bedehkar"] = Math.Round(totalTakhfifTotal);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "bkhadamatcarfix";
                                    dr["baseCode"] = "";
                                    tbl.Rows.Add(dr);

                                }
                            }
                        }
                    }
                }
                
                // فروش
                if (viewMode == 1)
                {
                    DataTable tblFoorosh = new DataTable();
                    // Sales lines (factorType 'foroosh') in mode 1. Each body line posts its
                    // totalPrice3 to bedehkar. The header discount and value-added come later as
                    // separate rows.
                    tblFoorosh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'foroosh' and factorHeader.customerPK = " + contactPK);
                    if (tblFoorosh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblFoorosh.Rows.Count;
                        for (int i = 0; i < tblFoorosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblFoorosh.Rows[i]["pk"]);
                            dr["sanadNo"] = tblFoorosh.Rows[i]["code"].ToString();
                            dr["date"] = tblFoorosh.Rows[i]["date"].ToString();

                            dr["time"] = tblFoorosh.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tblFoorosh.Rows[i]["unitPK"]);
                            // The description uses the small-unit count, the product name and the
                            // factor's ashkhasName.
                            dr["description"] = "فروش تعداد " +
                                                ((Convert.ToDouble(tblFoorosh.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tblFoorosh.Rows[i]["littleUnitQuantity"])) + " " +
                                                tblFoorosh.Rows[i]["name"].ToString() + " " + tblFoorosh.Rows[i]["ashkhasName"];
                            dr["uniqPrice"] = tblFoorosh.Rows[i]["uniqPrice"];


                            dr["bedehkar"] = Convert.ToDouble(tblFoorosh.Rows[i]["totalPrice3"]);


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "foroosh";
                            dr["baseCode"] = tblFoorosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblFoorosh = new DataTable();
                    // Mode 2 groups sales lines per header. afPrice and the discount fields are
                    // included so the sale row can fold them in.
                    tblFoorosh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'foroosh' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");
                    if (tblFoorosh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblFoorosh.Rows.Count;
                        for (int i = 0; i < tblFoorosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblFoorosh.Rows[i]["pk"]);

                            dr["sanadNo"] = tblFoorosh.Rows[i]["code"].ToString();
                            dr["date"] = tblFoorosh.Rows[i]["date"].ToString();


                            dr["time"] = tblFoorosh.Rows[i]["time"].ToString();
                            // Trim drops the trailing space when ashkhasName is empty; the prefix
                            // keeps its own trailing space before headerDescription.
                            dr["description"] = ("فروش " + tblFoorosh.Rows[i]["headerDescription"].ToString() + " " + tblFoorosh.Rows[i]["ashkhasName"]).Trim();
                            dr["uniqPrice"] = "0";
                            double takhfifPrice = 0;
                            // takhfifTypeAll "1" takes the fixed takhfifPriceAll, and "2" takes
                            // that percentage of the summed lines. Any other value leaves the
                            // discount at 0.
                            if (tblFoorosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfifPrice = Convert.ToDouble(tblFoorosh.Rows[i]["takhfifPriceAll"]);
                            }
                            if (tblFoorosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                takhfifPrice = Convert.ToDouble(tblFoorosh.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblFoorosh.Rows[i]["totalPrice"]) / 100;
                            }
                            // bedehkar = round(totalPrice − discount + afPrice). For example,
                            // lines summing 1,000,000, a 5 percent discount and afPrice 90,000
                            // give 1,000,000 − 50,000 + 90,000 = 1,040,000. The mode 2 branches of
                            // the later sales discount and value-added blocks add nothing, so
                            // these amounts appear only in this row.
                            dr["bedehkar"] =
                                Math.Round(
                                    Convert.ToDouble(tblFoorosh.Rows[i]["totalPrice"]) - takhfifPrice + Convert.ToDouble(tblFoorosh.Rows[i]["afPrice"]));


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "foroosh";
                            dr["baseCode"] = tblFoorosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }


                if (viewMode == 1)
                {
                    DataTable tblFoorosh = new DataTable();
                    // Pre-invoice lines (factorType 'pishfactorforoosh') in mode 1. They are
                    // listed with their quantities and prices, but both amount columns are 0.
                    tblFoorosh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'pishfactorforoosh' and factorHeader.customerPK = " + contactPK);
                    if (tblFoorosh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblFoorosh.Rows.Count;
                        for (int i = 0; i < tblFoorosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblFoorosh.Rows[i]["pk"]);
                            dr["sanadNo"] = tblFoorosh.Rows[i]["code"].ToString();
                            dr["date"] = tblFoorosh.Rows[i]["date"].ToString();

                            dr["time"] = tblFoorosh.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tblFoorosh.Rows[i]["unitPK"]);
                            dr["description"] = "پیش فاکتور فروش تعداد " +
                                                ((Convert.ToDouble(tblFoorosh.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tblFoorosh.Rows[i]["littleUnitQuantity"])) + " " +
                                                tblFoorosh.Rows[i]["name"].ToString() + " " + tblFoorosh.Rows[i]["ashkhasName"];
                            dr["uniqPrice"] = tblFoorosh.Rows[i]["uniqPrice"];


                            // With bedehkar 0 the balance loop falls through to adding bestankar,
                            // which is also 0. The running total is therefore unchanged on a
                            // pre-invoice row.
                            dr["bedehkar"] = 0;


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pishfactorforoosh";
                            dr["baseCode"] = tblFoorosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblFoorosh = new DataTable();
                    // Mode 2 gives one grouped row per pre-invoice header, described by
                    // headerDescription and ashkhasName.
                    tblFoorosh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'pishfactorforoosh' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");
                    if (tblFoorosh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblFoorosh.Rows.Count;
                        for (int i = 0; i < tblFoorosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblFoorosh.Rows[i]["pk"]);
                            dr["sanadNo"] = tblFoorosh.Rows[i]["code"].ToString();
                            dr["date"] = tblFoorosh.Rows[i]["date"].ToString();

                            dr["time"] = tblFoorosh.Rows[i]["time"].ToString();
                            dr["description"] = ("پیش فاکتور فروش " + tblFoorosh.Rows[i]["headerDescription"].ToString() + " " + tblFoorosh.Rows[i]["ashkhasName"]).Trim();
                            dr["uniqPrice"] = "0";
                            double takhfifPrice = 0;
                            if (tblFoorosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfifPrice = Convert.ToDouble(tblFoorosh.Rows[i]["takhfifPriceAll"]);
                            }
                            if (tblFoorosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                takhfifPrice = Convert.ToDouble(tblFoorosh.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblFoorosh.Rows[i]["totalPrice"]) / 100;
                            }
                            // Both amounts stay 0 in mode 2 as well, so pre-invoice rows appear in
                            // the statement without changing the balance.
                            dr["bedehkar"] = 0;

                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pishfactorforoosh";
                            dr["baseCode"] = tblFoorosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }

                // فروش صندوق
                if (viewMode == 1)
                {
                    DataTable tblSandoq = new DataTable();
                    // Counter sales (factorType 'sandoq') in mode 1. They use the same layout,
                    // description prefix and bedehkar side as foroosh lines, and are told apart
                    // only by source "sandoq".
                    tblSandoq =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'sandoq' and factorHeader.customerPK = " + contactPK);
                    if (tblSandoq.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblSandoq.Rows.Count;
                        for (int i = 0; i < tblSandoq.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblSandoq.Rows[i]["pk"]);
                            dr["sanadNo"] = tblSandoq.Rows[i]["code"].ToString();
                            dr["date"] = tblSandoq.Rows[i]["date"].ToString();

                            dr["time"] = tblSandoq.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tblSandoq.Rows[i]["unitPK"]);
                            dr["description"] = "فروش تعداد " +
                                                ((Convert.ToDouble(tblSandoq.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tblSandoq.Rows[i]["littleUnitQuantity"])) + " " +
                                                tblSandoq.Rows[i]["name"].ToString() + " " + tblSandoq.Rows[i]["ashkhasName"];
                            dr["uniqPrice"] = tblSandoq.Rows[i]["uniqPrice"];


                            dr["bedehkar"] = Convert.ToDouble(tblSandoq.Rows[i]["totalPrice3"]);


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "sandoq";
                            dr["baseCode"] = tblSandoq.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblSandoq = new DataTable();
                    // Mode 2 counter sales are grouped per header with the same columns as the
                    // mode 2 foroosh query.
                    tblSandoq =
                        Public.DBManagement.MainAction.PublicSelect(
                             "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'sandoq' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");
                    if (tblSandoq.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblSandoq.Rows.Count;
                        for (int i = 0; i < tblSandoq.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblSandoq.Rows[i]["pk"]);
                            dr["sanadNo"] = tblSandoq.Rows[i]["code"].ToString();
                            dr["date"] = tblSandoq.Rows[i]["date"].ToString();

                            dr["time"] = tblSandoq.Rows[i]["time"].ToString();
                            dr["description"] = ("فروش " + tblSandoq.Rows[i]["headerDescription"].ToString() + " " + tblSandoq.Rows[i]["ashkhasName"]).Trim();
                            dr["uniqPrice"] = "0";
                            double takhfifPrice = 0;
                            if (tblSandoq.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfifPrice = Convert.ToDouble(tblSandoq.Rows[i]["takhfifPriceAll"]);
                            }
                            if (tblSandoq.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                takhfifPrice = Convert.ToDouble(tblSandoq.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblSandoq.Rows[i]["totalPrice"]) / 100;
                            }
                            // This folds in the discount and afPrice like the foroosh mode 2 row,
                            // but without Math.Round. A percentage discount can therefore leave a
                            // fractional amount, for example 333.33 from 3.333 percent of 10,000.
                            dr["bedehkar"] =
                               Convert.ToDouble(tblSandoq.Rows[i]["totalPrice"]) - takhfifPrice + Convert.ToDouble(tblSandoq.Rows[i]["afPrice"]);


                            dr["bestankar"] = 0;
                            dr["mandeh"] = 0;
                            dr["source"] = "sandoq";
                            dr["baseCode"] = tblSandoq.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 1)
                {
                    DataTable tblfactorTakhfifForoosh = new DataTable();
                    // Header discounts on both foroosh and sandoq factors in mode 1. They are
                    // posted to bestankar with source "foroosh", even when the factor is a sandoq
                    // one.
                    tblfactorTakhfifForoosh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and (factorType = 'foroosh' or factorType = 'sandoq') and factorHeader.customerPK = " + contactPK);
                    if (tblfactorTakhfifForoosh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorTakhfifForoosh.Rows.Count;
                        for (int i = 0; i < tblfactorTakhfifForoosh.Rows.Count; i++)
                        {
                            // The same rule as the other discount blocks: takhfifTypeAll must be
                            // positive, 2 gives a percentage of the summed lines, and 1 gives the
                            // fixed amount.
                            if (Convert.ToInt64(tblfactorTakhfifForoosh.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblfactorTakhfifForoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblfactorTakhfifForoosh.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblfactorTakhfifForoosh.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblfactorTakhfifForoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifForoosh.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblfactorTakhfifForoosh.Rows[i]["pk"]);

                                dr["sanadNo"] = tblfactorTakhfifForoosh.Rows[i]["code"].ToString();
                                dr["date"] = tblfactorTakhfifForoosh.Rows[i]["date"].ToString();

                                dr["time"] = tblfactorTakhfifForoosh.Rows[i]["time"].ToString();
                                dr["description"] = "تخفیف فاکتور فروش شماره  " + tblfactorTakhfifForoosh.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                dr["bedehkar"] = 0;
                                // A sale discount goes to bestankar, the opposite side from the
                                // sale lines, and is rounded with banker's rounding.
                                dr["bestankar"] = Math.Round(totalTakhfifTotal);

                                dr["mandeh"] = 0;
                                dr["source"] = "foroosh";
                                dr["baseCode"] = tblfactorTakhfifForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                // Mode 2 adds no sale-discount rows, because the mode 2 foroosh and sandoq rows
                // already subtract the header discount.
                if (viewMode == 2)
                {
                }
                // فروش خدمت
                if (viewMode == 1)
                {
                    DataTable tblCarFix = new DataTable();
                    // Service factors (factorType 'carfix') in mode 1. Body lines are joined to
                    // products, and each line's recordType decides how it is described.
                    tblCarFix =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK);
                    if (tblCarFix.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblCarFix.Rows.Count;
                        for (int i = 0; i < tblCarFix.Rows.Count; i++)
                        {
                            // Only recordType "factor" and "khadamat" produce rows; a line with
                            // any other recordType is skipped. Both kinds post totalPrice3 to
                            // bedehkar with source "carfix".
                            if (tblCarFix.Rows[i]["recordType"].ToString() == "factor")
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblCarFix.Rows[i]["pk"]);
                                dr["sanadNo"] = tblCarFix.Rows[i]["code"].ToString();
                                dr["date"] = tblCarFix.Rows[i]["date"].ToString();

                                dr["time"] = tblCarFix.Rows[i]["time"].ToString();
                                DataTable tblScale = new DataTable();
                                tblScale =
                                    Public.DBManagement.MainAction.PublicSelect(
                                        "select littleScale from productsScale where pk = " +
                                        tblCarFix.Rows[i]["unitPK"]);
                                // A goods line on a carfix factor uses the small-unit count and
                                // the product name, without ashkhasName.
                                dr["description"] = "فروش تعداد " +
                                                    ((Convert.ToDouble(tblCarFix.Rows[i]["bigUnitQuantity"]) *
                                                      Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                     Convert.ToDouble(tblCarFix.Rows[i]["littleUnitQuantity"])) + " " +
                                                    tblCarFix.Rows[i]["name"].ToString();
                                dr["uniqPrice"] = tblCarFix.Rows[i]["uniqPrice"];


                                dr["bedehkar"] = Convert.ToDouble(tblCarFix.Rows[i]["totalPrice3"]);


                                dr["bestankar"] = 0;

                                dr["mandeh"] = 0;
                                dr["source"] = "carfix";
                                dr["baseCode"] = tblCarFix.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                            if (tblCarFix.Rows[i]["recordType"].ToString() == "khadamat")
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblCarFix.Rows[i]["pk"]);
                                dr["sanadNo"] = tblCarFix.Rows[i]["code"].ToString();
                                dr["date"] = tblCarFix.Rows[i]["date"].ToString();

                                dr["time"] = tblCarFix.Rows[i]["time"].ToString();

                                // A service line is described by the product name followed by
                                // littleUnitQuantity. No scale lookup is done for it.
                                dr["description"] = "ارائه خدمات " + tblCarFix.Rows[i]["name"].ToString() + " به تعداد " +
                                                    Convert.ToDouble(tblCarFix.Rows[i]["littleUnitQuantity"]);
                                dr["uniqPrice"] = tblCarFix.Rows[i]["uniqPrice"];


                                dr["bedehkar"] = Convert.ToDouble(tblCarFix.Rows[i]["totalPrice3"]);


                                dr["bestankar"] = 0;

                                dr["mandeh"] = 0;
                                dr["source"] = "carfix";
                                dr["baseCode"] = tblCarFix.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblCarFix = new DataTable();
                    // Mode 2 groups carfix lines per header and includes afPrice, but not the
                    // description or ashkhasName fields that the sales queries select.
                    tblCarFix =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.afPrice,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.afPrice");
                    if (tblCarFix.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblCarFix.Rows.Count;
                        for (int i = 0; i < tblCarFix.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblCarFix.Rows[i]["pk"]);
                            dr["sanadNo"] = tblCarFix.Rows[i]["code"].ToString();
                            dr["date"] = tblCarFix.Rows[i]["date"].ToString();

                            dr["time"] = tblCarFix.Rows[i]["time"].ToString();
                            dr["description"] = "فاکتور تعمیرگاه خودرو";
                            dr["uniqPrice"] = "0";

                            // bedehkar = totalPrice + afPrice. The discount is not taken off here;
                            // it comes as its own row from the carfix discount block, which has a
                            // mode 2 branch.
                            dr["bedehkar"] = Convert.ToDouble(tblCarFix.Rows[i]["totalPrice"]) + Convert.ToDouble(tblCarFix.Rows[i]["afPrice"]);


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "carfix";
                            dr["baseCode"] = tblCarFix.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                // تخفیف فروش خدمات
                if (viewMode == 1)
                {
                    DataTable tblfactorTakhfifBF = new DataTable();
                    // Header discounts on carfix factors, computed by the same percentage-or-fixed
                    // rule and posted to bestankar with source "carfix".
                    tblfactorTakhfifBF =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK);
                    if (tblfactorTakhfifBF.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorTakhfifBF.Rows.Count;
                        for (int i = 0; i < tblfactorTakhfifBF.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblfactorTakhfifBF.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["pk"]);

                                dr["sanadNo"] = tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                dr["date"] = tblfactorTakhfifBF.Rows[i]["date"].ToString();

                                dr["time"] = tblfactorTakhfifBF.Rows[i]["time"].ToString();
                                dr["description"] = "تخفیف فاکتور فروش شماره  " + tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(totalTakhfifTotal);

                                dr["mandeh"] = 0;
                                dr["source"] = "carfix";
                                dr["baseCode"] = tblfactorTakhfifBF.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblfactorTakhfifBF = new DataTable();
                    // Mode 2 carfix discounts stay separate, because the mode 2 carfix row adds
                    // afPrice but does not subtract the discount.
                    tblfactorTakhfifBF =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK);
                    if (tblfactorTakhfifBF.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorTakhfifBF.Rows.Count;
                        for (int i = 0; i < tblfactorTakhfifBF.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblfactorTakhfifBF.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["pk"]);

                                dr["sanadNo"] = tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                dr["date"] = tblfactorTakhfifBF.Rows[i]["date"].ToString();

                                dr["time"] = tblfactorTakhfifBF.Rows[i]["time"].ToString();
                                dr["description"] = "تخفیف فاکتور فروش شماره " + tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = "0";

                                dr["bedehkar"] = 0;
                                // The rounded discount goes to bestankar, with uniqPrice "0" and
                                // an empty baseCode in this mode.
                                dr["bestankar"] = Math.Round(totalTakhfifTotal);

                                dr["mandeh"] = 0;
                                dr["source"] = "carfix";
                                dr["baseCode"] = "";
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                // ارزش افزوده
                if (viewMode == 1)
                {
                    DataTable tblfactorHazineh = new DataTable();
                    // Value-added on outgoing-type factors (foroosh, sandoq, bkharid, carfix,
                    // pamani) in mode 1. A row is added only when aftypeAll is positive. The
                    // rounded afPrice goes to bedehkar, and every row gets source "foroosh"
                    // whatever its factor type.
                    tblfactorHazineh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'foroosh' or factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'carfix' or factorType = 'pamani') and factorHeader.customerPK = " + contactPK);
                    if (tblfactorHazineh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorHazineh.Rows.Count;
                        for (int i = 0; i < tblfactorHazineh.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblfactorHazineh.Rows[i]["aftypeAll"]) > 0)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblfactorHazineh.Rows[i]["pk"]);

                                dr["sanadNo"] = tblfactorHazineh.Rows[i]["code"].ToString();
                                dr["date"] = tblfactorHazineh.Rows[i]["date"].ToString();

                                dr["time"] = tblfactorHazineh.Rows[i]["time"].ToString();
                                dr["description"] = "ارزش افزوده فاکتور شماره  " + tblfactorHazineh.Rows[i]["code"].ToString();
                                // uniqPrice repeats the rounded afPrice, so the grid's price and
                                // amount columns show the same figure on this row.
                                dr["uniqPrice"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["afPrice"]));

                                dr["bedehkar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["afPrice"]));
                                dr["bestankar"] = 0;

                                dr["mandeh"] = 0;
                                dr["source"] = "foroosh";
                                dr["baseCode"] = tblfactorHazineh.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                // No value-added rows in mode 2. The mode 2 foroosh, sandoq, carfix and kharid
                // rows add afPrice themselves, while the mode 2 bkharid, pamani, bforoosh and
                // damani rows do not include it.
                if (viewMode == 2)
                {
                }
                if (viewMode == 1)
                {
                    DataTable tblfactorHazineh = new DataTable();
                    // Value-added on kharid, bforoosh and damani factors, posted to bestankar.
                    // This block does not check kharidPriceAccess, so kharid value-added rows
                    // appear even when purchase lines are only summed into totalKharid.
                    tblfactorHazineh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'kharid' or factorType = 'bforoosh' or factorType = 'damani') and factorHeader.customerPK = " + contactPK);
                    if (tblfactorHazineh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorHazineh.Rows.Count;
                        for (int i = 0; i < tblfactorHazineh.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblfactorHazineh.Rows[i]["aftypeAll"]) > 0)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblfactorHazineh.Rows[i]["pk"]);

                                dr["sanadNo"] = tblfactorHazineh.Rows[i]["code"].ToString();
                                dr["date"] = tblfactorHazineh.Rows[i]["date"].ToString();

                                dr["time"] = tblfactorHazineh.Rows[i]["time"].ToString();
                                dr["description"] = "ارزش افزوده فاکتور شماره  " + tblfactorHazineh.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["afPrice"]));

                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["afPrice"]));

                                dr["mandeh"] = 0;
                                dr["source"] = "foroosh";
                                dr["baseCode"] = tblfactorHazineh.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (viewMode == 2)
                {
                }
                // هزینه فاکتور
                if (viewMode == 1)
                {
                    DataTable tblfactorHazineh = new DataTable();
                    // Costs added to factors of any type except pishfactorforoosh, where both
                    // hazinehPrice and hazinehType are positive. This block does not check
                    // kharidPriceAccess either.
                    tblfactorHazineh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorHeader.customerPK = " + contactPK + " and factorType <> 'pishfactorforoosh' and hazinehPrice > 0 and hazinehType > 0");
                    if (tblfactorHazineh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorHazineh.Rows.Count;
                        for (int i = 0; i < tblfactorHazineh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblfactorHazineh.Rows[i]["pk"]);

                            dr["sanadNo"] = tblfactorHazineh.Rows[i]["code"].ToString();
                            dr["date"] = tblfactorHazineh.Rows[i]["date"].ToString();

                            dr["time"] = tblfactorHazineh.Rows[i]["time"].ToString();
                            // The description joins a fixed prefix, the factor's
                            // hazinehDescription and its code.
                            dr["description"] = "هزینه " + tblfactorHazineh.Rows[i]["hazinehDescription"] + " بر فاکتور شماره  " +
                                                tblfactorHazineh.Rows[i]["code"].ToString();
                            dr["uniqPrice"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["hazinehPrice"]));

                            // Costs on foroosh, bkharid, carfix and pamani factors go to bedehkar.
                            // Every other type, including kharid, bforoosh, damani and sandoq,
                            // goes to bestankar.
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "foroosh" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "bkharid" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "carfix" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                dr["bedehkar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["hazinehPrice"]));
                                dr["bestankar"] = 0;
                            }
                            else
                            {
                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["hazinehPrice"]));
                            }

                            dr["mandeh"] = 0;
                            // Source is set only for the types named in this chain. A cost row
                            // from carfix, sandoq or any other unlisted type keeps source as
                            // DBNull.
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "foroosh")
                            {
                                dr["source"] = "foroosh";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "kharid")
                            {
                                dr["source"] = "kharid";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "bforoosh")
                            {
                                dr["source"] = "bforoosh";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "bkharid")
                            {
                                dr["source"] = "bkharid";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                dr["source"] = "pamani";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "damani")
                            {
                                dr["source"] = "damani";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                dr["source"] = "pishfactorforoosh";
                            }
                            dr["baseCode"] = tblfactorHazineh.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblfactorHazineh = new DataTable();
                    // Same query and sides as mode 1. In this mode uniqPrice is "0" and baseCode
                    // is "".
                    tblfactorHazineh =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorHeader.customerPK = " + contactPK + " and factorType <> 'pishfactorforoosh' and hazinehPrice > 0 and hazinehType > 0");
                    if (tblfactorHazineh.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorHazineh.Rows.Count;
                        for (int i = 0; i < tblfactorHazineh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblfactorHazineh.Rows[i]["pk"]);

                            dr["sanadNo"] = tblfactorHazineh.Rows[i]["code"].ToString();
                            dr["date"] = tblfactorHazineh.Rows[i]["date"].ToString();

                            dr["time"] = tblfactorHazineh.Rows[i]["time"].ToString();
                            dr["description"] = "هزینه " + tblfactorHazineh.Rows[i]["hazinehDescription"] + " بر فاکتور شماره  " +
                                                tblfactorHazineh.Rows[i]["code"].ToString();
                            dr["uniqPrice"] = "0";

                            // The same split decides the side in mode 2: foroosh, bkharid, carfix
                            // and pamani go to bedehkar, and the rest go to bestankar.
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "foroosh" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "bkharid" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "carfix" ||
                                tblfactorHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                dr["bedehkar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["hazinehPrice"]));
                                dr["bestankar"] = 0;
                            }
                            else
                            {
                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(Convert.ToDouble(tblfactorHazineh.Rows[i]["hazinehPrice"]));
                            }

                            dr["mandeh"] = 0;
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "foroosh")
                            {
                                dr["source"] = "foroosh";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "kharid")
                            {
                                dr["source"] = "kharid";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "bforoosh")
                            {
                                dr["source"] = "bforoosh";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "bkharid")
                            {
                                dr["source"] = "bkharid";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                dr["source"] = "pamani";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "damani")
                            {
                                dr["source"] = "damani";
                            }
                            if (tblfactorHazineh.Rows[i]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                dr["source"] = "pishfactorforoosh";
                            }
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                // خرید
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    // With kharidPriceAccess true, purchases are listed per body line in mode 1,
                    // or per header in mode 2 with the discount and afPrice folded in. With it
                    // false, the else branch only adds amounts into totalKharid.
                    if (viewMode == 1)
                    {
                        DataTable tblKharid = new DataTable();
                        // bodyTakhfifPrice is factorBody.takhfifPrice under its own name, so the
                        // line-level discount can be read without ambiguity in the select *.
                        tblKharid =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select *,factorBody.takhfifPrice as bodyTakhfifPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK);
                        if (tblKharid.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblKharid.Rows.Count;
                            for (int i = 0; i < tblKharid.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);
                                dr["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                dr["date"] = tblKharid.Rows[i]["date"].ToString();

                                dr["time"] = tblKharid.Rows[i]["time"].ToString();
                                DataTable tblScale = new DataTable();
                                tblScale =
                                    Public.DBManagement.MainAction.PublicSelect(
                                        "select littleScale from productsScale where pk = " +
                                        tblKharid.Rows[i]["unitPK"]);
                                // A purchase line with its own positive body discount gets a fixed
                                // marker after the product name. Otherwise the description has the
                                // usual layout. The posted amount is totalPrice3 either way.
                                if (Convert.ToDouble(tblKharid.Rows[i]["bodyTakhfifPrice"]) > 0)
                                {
                                    dr["description"] = "خرید تعداد " +
                                                        ((Convert.ToDouble(tblKharid.Rows[i]["bigUnitQuantity"]) *
                                                          Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                         Convert.ToDouble(tblKharid.Rows[i]["littleUnitQuantity"])) +
                                                        " " + tblKharid.Rows[i]["name"].ToString() + "-تخفیف دارد " + tblKharid.Rows[i]["ashkhasName"];
                                }
                                else
                                {
                                    dr["description"] = "خرید تعداد " +
                                                        ((Convert.ToDouble(tblKharid.Rows[i]["bigUnitQuantity"]) *
                                                          Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                         Convert.ToDouble(tblKharid.Rows[i]["littleUnitQuantity"])) +
                                                        " " + tblKharid.Rows[i]["name"].ToString() + " " + tblKharid.Rows[i]["ashkhasName"];

                                }
                                dr["uniqPrice"] = tblKharid.Rows[i]["uniqPrice"];


                                dr["bedehkar"] = 0;


                                // Purchase lines go to bestankar, the opposite side from sale
                                // lines, with source "kharid" and the factor's baseCode.
                                dr["bestankar"] = Convert.ToDouble(tblKharid.Rows[i]["totalPrice3"]);

                                dr["mandeh"] = 0;
                                dr["source"] = "kharid";
                                dr["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                    if (viewMode == 2)
                    {
                        DataTable tblKharid = new DataTable();
                        // Mode 2 purchase rows are grouped per header with the discount fields and
                        // afPrice, matching the columns of the mode 2 sales query.
                        tblKharid =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.afPrice,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                                Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");
                        if (tblKharid.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblKharid.Rows.Count;
                            for (int i = 0; i < tblKharid.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);

                                dr["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                dr["date"] = tblKharid.Rows[i]["date"].ToString();

                                dr["time"] = tblKharid.Rows[i]["time"].ToString();
                                dr["description"] = ("خرید  " + tblKharid.Rows[i]["headerDescription"].ToString() + " " +
                                                     tblKharid.Rows[i]["ashkhasName"]).Trim();
                                dr["uniqPrice"] = "0";



                                dr["bedehkar"] = 0;
                                double takhfifPrice = 0;
                                if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    takhfifPrice = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]);
                                }
                                if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    takhfifPrice = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblKharid.Rows[i]["totalPrice"]) / 100;
                                }
                                // bestankar = totalPrice − discount + afPrice, not rounded. For
                                // example, lines summing 800,000 with a fixed discount of 20,000
                                // and afPrice 72,000 give 852,000. The mode 2 purchase-discount
                                // branch is empty because of this.
                                dr["bestankar"] =
                                    (Convert.ToDouble(tblKharid.Rows[i]["totalPrice"]) - takhfifPrice + Convert.ToDouble(tblKharid.Rows[i]["afPrice"]));



                                dr["mandeh"] = 0;
                                dr["source"] = "kharid";
                                dr["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                else
                {
                    DataTable tblKharid = new DataTable();
                    // The same per-line purchase query as mode 1, used here only to add each
                    // line's totalPrice3 into totalKharid, whatever viewMode is. No rows are added
                    // here.
                    tblKharid =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select *,factorBody.takhfifPrice as bodyTakhfifPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK);
                    if (tblKharid.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblKharid.Rows.Count;
                        for (int i = 0; i < tblKharid.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            totalKharid += Convert.ToDouble(tblKharid.Rows[i]["totalPrice3"]);
                        }
                    }
                }
                // تخفیف خرید
                if (Public.PublicVars.kharidPriceAccess == true)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblfactorTakhfifBF = new DataTable();
                        // Header discounts on purchase factors in mode 1, computed by the usual
                        // percentage-or-fixed rule and posted to bedehkar, the opposite side from
                        // purchase lines.
                        tblfactorTakhfifBF =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                                " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                                "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK);
                        if (tblfactorTakhfifBF.Rows.Count < 1)
                        { }
                        else
                        {
                            ProgressBar1.Maximum = tblfactorTakhfifBF.Rows.Count;
                            for (int i = 0; i < tblfactorTakhfifBF.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double totalTakhfifTotal = 0;
                                    if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblBodyFactorWithTakhfif = new DataTable();
                                        tblBodyFactorWithTakhfif =
                                            Public.DBManagement.MainAction.PublicSelect(
                                                "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                                tblfactorTakhfifBF.Rows[i]["pk"]);
                                        totalTakhfifTotal =
                                            ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                              Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"])) / 100);

                                    }
                                    else if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"]);
                                    }
                                    ProgressBar1.Value = i;
                                    DataRow dr = tbl.NewRow();
                                    dr["pk"] = Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["pk"]);

                                    dr["sanadNo"] = tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                    dr["date"] = tblfactorTakhfifBF.Rows[i]["date"].ToString();

                                    dr["time"] = tblfactorTakhfifBF.Rows[i]["time"].ToString();
                                    dr["description"] = "تخفیف فاکتور خرید شماره  " + tblfactorTakhfifBF.Rows[i]["code"].ToString();
                                    dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                    dr["bedehkar"] = Math.Round(totalTakhfifTotal);
                                    dr["bestankar"] = 0;

                                    dr["mandeh"] = 0;
                                    dr["source"] = "kharid";
                                    dr["baseCode"] = tblfactorTakhfifBF.Rows[i]["baseCode"];
                                    tbl.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    // No purchase-discount rows in mode 2, because the mode 2 purchase row already
                    // subtracts the header discount.
                    if (viewMode == 2)
                    {
                    }
                }
                else
                {
                    DataTable tblfactorTakhfifBF = new DataTable();
                    // With purchases hidden, each purchase discount is worked out the same way but
                    // only added into totalTakhfifatTotalKharid.
                    tblfactorTakhfifBF =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK);
                    if (tblfactorTakhfifBF.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblfactorTakhfifBF.Rows.Count;
                        for (int i = 0; i < tblfactorTakhfifBF.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblfactorTakhfifBF.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblfactorTakhfifBF.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblfactorTakhfifBF.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblfactorTakhfifBF.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                // Each discount is rounded before it is added. For example,
                                // 1,234.5 and 2,000.4 add up as 1,234 + 2,000 = 3,234, not the
                                // rounded sum of 3,235.
                                totalTakhfifatTotalKharid += Math.Round(totalTakhfifTotal);
                            }
                        }
                    }
                }

                // برگشت از خرید
                if (viewMode == 1)
                {
                    DataTable tblBKharid = new DataTable();
                    // Purchase returns (factorType 'bkharid') are not gated by kharidPriceAccess.
                    // In mode 1 each body line posts totalPrice3 to bedehkar.
                    tblBKharid =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK);
                    if (tblBKharid.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblBKharid.Rows.Count;
                        for (int i = 0; i < tblBKharid.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblBKharid.Rows[i]["pk"]);
                            dr["sanadNo"] = tblBKharid.Rows[i]["code"].ToString();
                            dr["date"] = tblBKharid.Rows[i]["date"].ToString();

                            dr["time"] = tblBKharid.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tblBKharid.Rows[i]["unitPK"]);
                            dr["description"] = "برگشت از خرید تعداد " +
                                                ((Convert.ToDouble(tblBKharid.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tblBKharid.Rows[i]["littleUnitQuantity"])) + " " +
                                                tblBKharid.Rows[i]["name"].ToString() + " " + tblBKharid.Rows[i]["ashkhasName"];
                            dr["uniqPrice"] = tblBKharid.Rows[i]["uniqPrice"];

                            dr["bedehkar"] = Convert.ToDouble(tblBKharid.Rows[i]["totalPrice3"]);

                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "bkharid";
                            dr["baseCode"] = tblBKharid.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblBKharid = new DataTable();
                    // Mode 2 groups purchase-return lines per header. The row posts the plain sum
                    // of totalPrice3 without the discount or afPrice.
                    tblBKharid =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date ,factorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll ,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");
                    if (tblBKharid.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblBKharid.Rows.Count;
                        for (int i = 0; i < tblBKharid.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblBKharid.Rows[i]["pk"]);
                            dr["sanadNo"] = tblBKharid.Rows[i]["code"].ToString();
                            dr["date"] = tblBKharid.Rows[i]["date"].ToString();

                            dr["time"] = tblBKharid.Rows[i]["time"].ToString();
                            dr["description"] = ("برگشت از خرید  " + tblBKharid.Rows[i]["headerDescription"].ToString() + " " +
                                                 tblBKharid.Rows[i]["ashkhasName"]).Trim();
                            dr["uniqPrice"] = "0";

                            // The purchase-return discount still comes as a separate row in mode
                            // 2, because this amount does not include it.
                            dr["bedehkar"] = Convert.ToDouble(tblBKharid.Rows[i]["totalPrice"]);

                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "bkharid";
                            dr["baseCode"] = tblBKharid.Rows[i]["baseCode"];
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                // تخفیف برگشت از خرید
                if (viewMode == 1)
                {
                    DataTable tblBuy = new DataTable();
                    // Header discounts on purchase returns, posted to bestankar, the opposite side
                    // from the return lines, with source "bkharid".
                    tblBuy =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK);
                    if (tblBuy.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblBuy.Rows.Count;
                        for (int i = 0; i < tblBuy.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblBuy.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblBuy.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblBuy.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblBuy.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblBuy.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblBuy.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblBuy.Rows[i]["pk"]);

                                dr["sanadNo"] = tblBuy.Rows[i]["code"].ToString();
                                dr["date"] = tblBuy.Rows[i]["date"].ToString();

                                dr["time"] = tblBuy.Rows[i]["time"].ToString();
                                dr["description"] = "تخفیف فاکتور برگشت از خرید شماره  " + tblBuy.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = Math.Round(totalTakhfifTotal);

                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(totalTakhfifTotal);

                                dr["mandeh"] = 0;
                                dr["source"] = "bkharid";
                                dr["baseCode"] = tblBuy.Rows[i]["baseCode"];
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblBuy = new DataTable();
                    // Same query and calculation in mode 2. uniqPrice is "0" and baseCode is
                    // empty.
                    tblBuy =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                            " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK);
                    if (tblBuy.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblBuy.Rows.Count;
                        for (int i = 0; i < tblBuy.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblBuy.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double totalTakhfifTotal = 0;
                                if (tblBuy.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblBodyFactorWithTakhfif = new DataTable();
                                    tblBodyFactorWithTakhfif =
                                        Public.DBManagement.MainAction.PublicSelect(
                                            "select sum(totalPrice3) as totalPrice from factorBody where headercode = " +
                                            tblBuy.Rows[i]["pk"]);
                                    totalTakhfifTotal =
                                        ((Convert.ToDouble(tblBodyFactorWithTakhfif.Rows[0]["totalPrice"]) *
                                          Convert.ToDouble(tblBuy.Rows[i]["takhfifPriceAll"])) / 100);

                                }
                                else if (tblBuy.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    totalTakhfifTotal = Convert.ToDouble(tblBuy.Rows[i]["takhfifPriceAll"]);
                                }
                                ProgressBar1.Value = i;
                                DataRow dr = tbl.NewRow();
                                dr["pk"] = Convert.ToInt64(tblBuy.Rows[i]["pk"]);

                                dr["sanadNo"] = tblBuy.Rows[i]["code"].ToString();
                                dr["date"] = tblBuy.Rows[i]["date"].ToString();

                                dr["time"] = tblBuy.Rows[i]["time"].ToString();
                                dr["description"] = "تخفیف فاکتور برگشت از خرید شماره " + tblBuy.Rows[i]["code"].ToString();
                                dr["uniqPrice"] = "0";

                                dr["bedehkar"] = 0;
                                dr["bestankar"] = Math.Round(totalTakhfifTotal);

                                dr["mandeh"] = 0;
                                dr["source"] = "bkharid";
                                dr["baseCode"] = "";
                                tbl.Rows.Add(dr);
                            }
                        }
                    }
                }

                // پامانی
                if (viewMode == 1)
                {
                    DataTable tblPamani = new DataTable();
                    // Consignment goods given out (factorType 'pamani'): each body line posts
                    // totalPrice3 to bedehkar. In both modes baseCode is left empty, unlike the
                    // other factor types.
                    tblPamani =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'pamani') and factorHeader.customerPK = " + contactPK);
                    if (tblPamani.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblPamani.Rows.Count;
                        for (int i = 0; i < tblPamani.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPamani.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPamani.Rows[i]["code"].ToString();
                            dr["date"] = tblPamani.Rows[i]["date"].ToString();

                            dr["time"] = tblPamani.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tblPamani.Rows[i]["unitPK"]);
                            dr["description"] = "پرداخت کالای امانی - " +
                                                ((Convert.ToDouble(tblPamani.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tblPamani.Rows[i]["littleUnitQuantity"])) + " " +
                                                tblPamani.Rows[i]["name"].ToString();
                            dr["uniqPrice"] = tblPamani.Rows[i]["uniqPrice"];


                            dr["bedehkar"] = Convert.ToDouble(tblPamani.Rows[i]["totalPrice3"]);


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pamani";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tblPamani = new DataTable();
                    // Mode 2 groups pamani lines per header, using only headerDescription for the
                    // description. No discount or afPrice is selected.
                    tblPamani =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date ,factorHeader.time,factorHeader.description as headerDescription,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and (factorType = 'pamani') and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.description");
                    if (tblPamani.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tblPamani.Rows.Count;
                        for (int i = 0; i < tblPamani.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tblPamani.Rows[i]["pk"]);
                            dr["sanadNo"] = tblPamani.Rows[i]["code"].ToString();
                            dr["date"] = tblPamani.Rows[i]["date"].ToString();

                            dr["time"] = tblPamani.Rows[i]["time"].ToString();

                            dr["description"] = ("پرداخت کالای امانی " + tblPamani.Rows[i]["headerDescription"]).Trim();
                            dr["uniqPrice"] = "0";

                            dr["bedehkar"] = Convert.ToDouble(tblPamani.Rows[i]["totalPrice"]);


                            dr["bestankar"] = 0;

                            dr["mandeh"] = 0;
                            dr["source"] = "pamani";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                // دامانی
                if (viewMode == 1)
                {
                    DataTable tbldamani = new DataTable();
                    // Consignment goods received (factorType 'damani'): each body line posts
                    // totalPrice3 to bestankar, the opposite side from pamani.
                    tbldamani =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'damani' and factorHeader.customerPK = " + contactPK);
                    if (tbldamani.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tbldamani.Rows.Count;

                        for (int i = 0; i < tbldamani.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tbldamani.Rows[i]["pk"]);
                            dr["sanadNo"] = tbldamani.Rows[i]["code"].ToString();
                            dr["date"] = tbldamani.Rows[i]["date"].ToString();

                            dr["time"] = tbldamani.Rows[i]["time"].ToString();
                            DataTable tblScale = new DataTable();
                            tblScale =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select littleScale from productsScale where pk = " +
                                    tbldamani.Rows[i]["unitPK"]);
                            dr["description"] = "دریافت کالای امانی - " +
                                                ((Convert.ToDouble(tbldamani.Rows[i]["bigUnitQuantity"]) *
                                                  Convert.ToDouble(tblScale.Rows[0]["littleScale"])) +
                                                 Convert.ToDouble(tbldamani.Rows[i]["littleUnitQuantity"])) + " " +
                                                tbldamani.Rows[i]["name"].ToString();
                            dr["uniqPrice"] = tbldamani.Rows[i]["uniqPrice"];


                            dr["bedehkar"] = 0;


                            dr["bestankar"] = Convert.ToDouble(tbldamani.Rows[i]["totalPrice3"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "damani";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                if (viewMode == 2)
                {
                    DataTable tbldamani = new DataTable();
                    // Mode 2 groups damani lines per header in the same way as pamani, posting the
                    // summed totalPrice to bestankar.
                    tbldamani =
                        Public.DBManagement.MainAction.PublicSelect(
                            "select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.description as headerDescription,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " +
                            Public.PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate +
                            "' and factorType = 'damani' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.description");
                    if (tbldamani.Rows.Count < 1)
                    { }
                    else
                    {
                        ProgressBar1.Maximum = tbldamani.Rows.Count;
                        for (int i = 0; i < tbldamani.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow dr = tbl.NewRow();
                            dr["pk"] = Convert.ToInt64(tbldamani.Rows[i]["pk"]);
                            dr["sanadNo"] = tbldamani.Rows[i]["code"].ToString();
                            dr["date"] = tbldamani.Rows[i]["date"].ToString();

                            dr["time"] = tbldamani.Rows[i]["time"].ToString();

                            dr["description"] = ("دریافت کالای امانی " + tbldamani.Rows[i]["headerDescription"]).Trim();
                            dr["uniqPrice"] = "0";

                            dr["bedehkar"] = 0;


                            dr["bestankar"] = Convert.ToDouble(tbldamani.Rows[i]["totalPrice"]);

                            dr["mandeh"] = 0;
                            dr["source"] = "damani";
                            dr["baseCode"] = "";
                            tbl.Rows.Add(dr);
                        }
                    }
                }
                //اضافه کردن سند حسابداری کال مجموع فاکتورهای خرید و کسر مجموع تخفیف اونها
                if (Public.PublicVars.kharidPriceAccess == false)
                {
                    // These rows are added only when purchases were not listed. companyFP's
                    // datestart for this fpCode dates both rows; if there is no such row, Rows[0]
                    // throws and the outer catch ends the build.
                    var arr66 = Public.DBManagement.MainAction.PublicSelect("select datestart from companyFP where code = " + Public.PublicVars.fpCode + "");
                    DataRow dr = tbl.NewRow();
                    // pk and sanadNo are 0 because these rows do not come from a single record.
                    dr["pk"] = 0;
                    dr["sanadNo"] = 0;
                    dr["uniqPrice"] = "0";
                    dr["date"] = arr66.Rows[0]["datestart"].ToString();
                    // The times 23:59:58 and 23:59:59 place the two rows after entries on that
                    // date whose time text sorts lower, and put the totals row before the
                    // discounts row.
                    dr["time"] = "23:59:58";
                    // The summed purchases go to bestankar and the summed discounts go to
                    // bedehkar, the same sides the listed purchase and purchase-discount rows
                    // would have used.
                    dr["bestankar"] = totalKharid;

                    dr["bedehkar"] = 0;
                    dr["description"] = ("جمع فاکتورهای خرید");
                    dr["mandeh"] = 0;
                    dr["source"] = "";
                    dr["baseCode"] = "";
                    tbl.Rows.Add(dr);
                    DataRow dr1 = tbl.NewRow();
                    dr1["pk"] = 0;
                    dr1["sanadNo"] = 0;
                    dr1["uniqPrice"] = "0";
                    dr1["date"] = arr66.Rows[0]["datestart"].ToString();
                    dr1["time"] = "23:59:59";
                    dr1["bedehkar"] = totalTakhfifatTotalKharid;
                    dr1["bestankar"] = 0;
                    dr1["description"] = ("جمع تخفیفات فاکتورهای خرید");
                    dr1["mandeh"] = 0;
                    dr1["source"] = "";
                    dr1["baseCode"] = "";
                    tbl.Rows.Add(dr1);


                }
                // When tbl has no rows this whole block is skipped. grid1 stays empty from the
                // clear at the start, but TotalBedBes and SetRowNo still run.
                if (tbl.Rows.Count > 0)
                {
                    // The sort keys are compared as text: date first, then time, then source, then
                    // sanadNo, then description.
                    tbl.DefaultView.Sort = "date,time,source,sanadNo,description";
                    // tbl is replaced by the sorted copy only when viewMode is 1 or 2.
                    // ToTable(false) keeps duplicate rows and the same columns. The fill loop
                    // reads tbl.Rows, which follow the sort only after this replacement.
                    if (viewMode == 2)
                    {
                        tbl = tbl.DefaultView.ToTable(false);
                    }
                    else if (viewMode == 1)
                    {
                        tbl = tbl.DefaultView.ToTable(false);
                    }
                    grid1.Rows.Clear();
                    // Adding exactly tbl.Rows.Count empty rows in one call and filling them by
                    // index keeps grid row i matched to row i of the sorted table.
                    grid1.Rows.Add(tbl.Rows.Count);
                    ProgressBar1.Maximum = tbl.Rows.Count;
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        grid1["pk", i].Value = tbl.Rows[i]["pk"].ToString();
                        // pk1 is DBNull on every row except the card-reader ones, and shows as "0"
                        // there.
                        if (tbl.Rows[i]["pk1"] == System.DBNull.Value)
                        {
                            grid1["pk1", i].Value = "0";
                        }
                        else
                        {
                            grid1["pk1", i].Value = tbl.Rows[i]["pk1"].ToString();
                        }
                        grid1["code", i].Value = tbl.Rows[i]["sanadNo"].ToString();
                        grid1["baseCode", i].Value = tbl.Rows[i]["baseCode"].ToString();
                        grid1["date", i].Value = tbl.Rows[i]["date"].ToString();
                        grid1["description", i].Value = tbl.Rows[i]["description"].ToString();
                        // Each amount cell stores the raw value text in Tag and the
                        // money-formatted text in Value. The balance loop reads only the Tags, so
                        // the display format does not affect the totals.
                        grid1["uniqPrice", i].Tag = tbl.Rows[i]["uniqPrice"].ToString();
                        grid1["uniqPrice", i].Value =
                            Public.Class1.money(tbl.Rows[i]["uniqPrice"].ToString());
                        grid1["bedehkar", i].Tag = tbl.Rows[i]["bedehkar"].ToString();
                        grid1["bedehkar", i].Value =
                            Public.Class1.money(tbl.Rows[i]["bedehkar"].ToString());
                        grid1["bestankar", i].Tag = tbl.Rows[i]["bestankar"].ToString();
                        grid1["bestankar", i].Value =
                            Public.Class1.money(tbl.Rows[i]["bestankar"].ToString());

                        grid1["source", i].Value = tbl.Rows[i]["source"].ToString();
                    }
                    double totalprice = 0;
                    ProgressBar1.Maximum = grid1.Rows.Count;
                    // This walks the grid in order, subtracting bedehkar and adding bestankar, and
                    // stores the running result on each row. Each row uses only one side. For
                    // example, rows with bedehkar 500, then bestankar 200, then both 0 give −500,
                    // −300, −300.
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        // The same date test as at the start is repeated for every row. When
                        // firstDate is after 1300/01/01, any nonzero bedehkar is subtracted as its
                        // absolute value. Otherwise only a positive bedehkar is subtracted, and a
                        // zero or negative one falls through to adding bestankar.
                        if (Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDateHMS(firstDate)) > Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDateHMS("1300/01/01 00:00:00")))
                        {
                            // For example, a row with bedehkar −100 and bestankar 0 takes 100 off
                            // the total in this branch, but adds 0 in the other branch.
                            if (Convert.ToDouble(Math.Abs(Convert.ToDouble(grid1["bedehkar", i].Tag))) > 0)
                            {
                                totalprice -= Convert.ToDouble(Math.Abs(Convert.ToDouble(grid1["bedehkar", i].Tag)));
                            }
                            else
                                totalprice += Convert.ToDouble(grid1["bestankar", i].Tag);
                        }
                        else
                        {
                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) > 0)
                            {
                                totalprice -= Convert.ToDouble(grid1["bedehkar", i].Tag);
                            }
                            else
                                totalprice += Convert.ToDouble(grid1["bestankar", i].Tag);
                        }
                        // Tag keeps the signed total as text, while Value shows the display form.
                        grid1["mandeh", i].Tag = totalprice.ToString();
                        // A zero or negative total is shown as its absolute value without a sign,
                        // and a positive total is wrapped in parentheses. For example, −300 shows
                        // as the money text of 300, and +150 shows as that of 150 in parentheses.
                        if (totalprice < 0 || totalprice == 0)
                        {
                            grid1["mandeh", i].Value =
                                Public.Class1.money(Math.Abs(totalprice).ToString());

                        }
                        else
                        {
                            grid1["mandeh", i].Value =
                                "(" + Public.Class1.money(totalprice.ToString()) + ")";
                        }
                    }
                    // The bar is hidden only here, so a run with no rows leaves it in whatever
                    // state the earlier blocks or calls left it.
                    ProgressBar1.Visible = false;
                }


                // TotalBedBes and SetRowNo run after the grid and its mandeh cells are complete,
                // and they also run when tbl was empty.
                TotalBedBes();
                SetRowNo();
                if (grid1.Rows.Count > 0)
                {
                    // Selecting the last row's mandeh cell scrolls the grid to the closing balance
                    // of the statement.
                    grid1.CurrentCell = grid1["mandeh", grid1.Rows.Count - 1];
                }
                // The status label is hidden only at this point. A build that ends in the catch
                // leaves it visible.
                toolStripStatusLabel1.Visible = false;

            }

            catch (Exception er)
             {
                 // The exception message is the only feedback. tbl and grid1 keep what was added
                 // before the failure, and the running balance is not computed for rows that were
                 // never reached.
                 MessageBox.Show(er.Message);
            }
        }


    }
}
