/*
 * Gathers every ledger row tied to one contactPK in the current fpCode between firstDate and
 * secondDate into the shared DataTable tbl, sorts the rows and copies them into grid1 with a
 * running mandeh value. GetInfo first checks access, then creates tbl's columns once and clears
 * old rows. It then runs a fixed series of sections (daryaft, pardakht, cheque rows from
 * bargashtChequeCustomer, shbody lines, contact and factor avaledore rows, and
 * factorHeader/factorBody rows by factorType), each appending rows with the same column layout.
 * The viewMode field decides between one row per factorBody line (1) and one summed row per
 * factorHeader (2), and PublicVars.kharidPriceAccess decides whether kharid rows are listed or
 * only summed into totalKharid and totalTakhfifatTotalKharid. The final sort, grid fill and mandeh
 * pass run only after every section has appended, so the order of sections does not affect the
 * displayed order.
 */
using Public;
using Public.DBManagement;
using System;
using System.Data;
using System.Windows.Forms;
using WindowsFormsControlLibrary1;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Doubles every single quote so the text stays inside the quoted SQL literal it is pasted
        /// into, for example "a'b" becomes "a''b"; a null input returns null instead of throwing.
        /// In GetInfo only the two date strings pass through here, while numeric values such as
        /// contactPK and PublicVars.fpCode are concatenated into the SQL as they are.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the whole statement from scratch on each call, so it must stay re-runnable: the
        /// menu handler that changes a factor's date calls it again after its dialog closes. The
        /// method returns early without touching the grid when access is denied. Otherwise it
        /// clears tbl and grid1, resets the running totals, appends rows section by section through
        /// MainAction.PublicSelect, sorts, fills grid1, computes mandeh per grid row and finally
        /// selects the last row.
        /// </summary>
        private void GetInfo()
        {
            // These locals shadow the fields of the same name, so every later use in this method,
            // including the date conversions, GetInfoDate and all SQL strings, sees the
            // quote-doubled copy while the fields themselves keep their original text.
            string firstDate = EscapeSqlText(this.firstDate);
            string secondDate = EscapeSqlText(this.secondDate);
            // permitToShow1 is static and starts false, so while it stays false every instance
            // asks Public.Class1.HasAccess before loading. When that check fails the method leaves
            // before anything is cleared, so grid1 keeps whatever rows an earlier call put there.
            if (!permitToShow1)
            {
                if (!Public.Class1.HasAccess("SoorathesabeAshkhas"))
                {
                    // The message is shown once per call and the return that follows skips the
                    // whole load, including the status label and progress bar changes.
                    MessageBox.Show("کاربر گرامی ، شما اجازه مشاهده این گزارش را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            // Any exception thrown by a query, a Convert call or a Rows[0] read on an empty result
            // lands in the catch at the end, which shows only e.Message; the status label then
            // stays visible and none of the DataTable disposals at the end run.
            try
            {
                // DataColumnCollection.Add throws DuplicateNameException when the name already
                // exists, so on every call after the first the very first Add throws and the empty
                // catch skips the rest of the block. The same holds after tbl is replaced by the
                // sorted copy further down, because ToTable keeps the column set. tbl1 therefore
                // only gets its two columns on the first run, when tbl has none yet.
                try
                {
                    //------------------first datatable
                    tbl.Columns.Add("pk1", typeof(long));
                    // pk holds the key of the source record (daryaft, pardakht, factorHeader,
                    // shheader, contacts or bargashtChequeCustomer row). The pk1 column above it
                    // is filled only by bank-line rows, so that two rows sharing one daryaft or
                    // pardakht pk can still be told apart; every other row leaves it DBNull.
                    tbl.Columns.Add("pk", typeof(long));
                    tbl.Columns.Add("sanadNo", typeof(string));
                    tbl.Columns.Add("baseCode", typeof(string));
                    // date and time are kept as strings and are the first two sort keys further
                    // down, so rows are ordered by text comparison of these values rather than by
                    // a parsed date.
                    tbl.Columns.Add("date", typeof(string));
                    tbl.Columns.Add("time", typeof(string));
                    tbl.Columns.Add("description", typeof(string));
                    // uniqPrice is a string column, so numbers assigned to it later, such as 0 or
                    // Math.Round results, are stored as their text form; the grid shows them
                    // through Class1.money and keeps the raw text in the cell Tag.
                    tbl.Columns.Add("uniqPrice", typeof(string));
                    // bedehkar and bestankar are double columns, so the string "0" assigned in
                    // some cheque sections is converted to 0.0 by the DataRow setter; these two
                    // values later drive the mandeh calculation in the grid.
                    tbl.Columns.Add("bedehkar", typeof(double));
                    tbl.Columns.Add("bestankar", typeof(double));
                    // mandeh is always set to 0 in tbl; the actual cumulative value is computed
                    // only on the grid cells after sorting, because it depends on the final row
                    // order.
                    tbl.Columns.Add("mandeh", typeof(double));
                    tbl.Columns.Add("source", typeof(string));
                    // exType and exPK are filled only by rows from the order section; all other
                    // rows leave them DBNull, which ToString turns into empty text when copied to
                    // the grid.
                    tbl.Columns.Add("exType", typeof(string));
                    tbl.Columns.Add("exPK", typeof(long));

                    tbl1.Columns.Add("bedehkar", typeof(double));
                    tbl1.Columns.Add("bestankar", typeof(double));
                }
                catch
                {
                }

                // Shown for the duration of the load and hidden again only at the end of the
                // success path; an exception leaves it visible.
                toolStripStatusLabel1.Visible = true;

                // Clearing rows but not columns lets a repeated call start from an empty table
                // without re-adding the schema; the grid is cleared too so a call that ends early
                // in the catch does not show a mix of old and new rows.
                tbl.Rows.Clear();
                grid1.Rows.Clear();

                // total sums the price of every received cheque whose state is not 3, 4 or 5
                // across all daryaft rows in this call, and is shown in label8; resetting it here
                // keeps a second call from adding to the first call's sum.
                double total = 0;
                // These two fields are only increased in the kharid sections when
                // PublicVars.kharidPriceAccess is false, and are turned into two summary rows in
                // the last section, so they must start at zero on every call.
                totalTakhfifatTotalKharid = 0;
                totalKharid = 0;

                // When firstDate, after conversion, lies after the fixed start "1300/01/01
                // 00:00:00", GetInfoDate receives that fixed start and firstDate as its range,
                // which covers the span before the selected period. The same comparison is
                // repeated in the mandeh loop to choose how bedehkar values are read.
                if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDateHMS(firstDate)) > Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDateHMS("1300/01/01 00:00:00")))
                {
                    GetInfoDate("1300/01/01 00:00:00", firstDate);
                }

                ////1. Daryaft
                DataTable tblDaryaft = new DataTable();
                // Left joins keep daryaft rows that have no related factorHeader or sandoq row;
                // for those, factorCode and sandoqName come back as DBNull and their ToString is
                // empty text. The date bounds are compared as quoted text inside SQL, and rows are
                // limited to this fpCode and this contactPK.
                tblDaryaft =
                        MainAction.PublicSelect("select sandoq.name as sandoqName," +
                        "daryaft.pk,factorHeader.code as factorCode,daryaft.code,daryaft.date,daryaft.naqd,daryaft.naqdDescription,daryaft.asnad," +
                        "daryaft.bankPrice,daryaft.bankBank,daryaft.customerPK,daryaft.sandoqPK,daryaft.time,daryaft.takhfifPrice,daryaft.relatedFactorSource,daryaft.relatedFactorPK from daryaft " +
                        "left join factorHeader on factorHeader.pk = daryaft.relatedFactorPK " +
                        "left join sandoq on sandoq.pk = daryaft.sandoqPK " +
                        "where daryaft.fpCode = " + PublicVars.fpCode + " and daryaft.date >='" + firstDate + "' and daryaft.date <= '" + secondDate + "' and daryaft.customerPK = " + contactPK + "");

                // i is declared once and reused as the loop index of almost every section below;
                // each section resets it in its own for header, so no section depends on the value
                // left by the previous one.
                DataTable tblDaryaftBank;
                int i;
                if (tblDaryaft.Rows.Count > 0)
                {
                    string desc = string.Empty;
                    // The progress bar is made visible only here, when daryaft returned rows;
                    // later sections only change Maximum and Value, and it is hidden again only
                    // after the grid has been filled.
                    ProgressBar1.Visible = true;
                    ProgressBar1.Maximum = tblDaryaft.Rows.Count;
                    for (i = 0; i < tblDaryaft.Rows.Count; i++)
                    {
                        // desc is reset for every daryaft row so that a factor reference found on
                        // one row is never carried into the description of the next.
                        desc = string.Empty;
                        // A suffix is built only when relatedFactorPK is above zero.
                        // relatedFactorSource "foroosh" and "bkharid" use the joined factorHeader
                        // code, "vam" uses relatedFactorPK itself, and any other source leaves
                        // desc empty even with a positive key.
                        if (Convert.ToInt64(tblDaryaft.Rows[i]["relatedFactorPK"]) > 0)
                        {
                            if (tblDaryaft.Rows[i]["relatedFactorSource"].ToString() == "foroosh")
                            {
                                desc = " | فاکتور فروش " + tblDaryaft.Rows[i]["factorCode"].ToString();
                            }

                            if (tblDaryaft.Rows[i]["relatedFactorSource"].ToString() == "bkharid")
                            {
                                desc = " | فاکتور برگشت خرید " + tblDaryaft.Rows[i]["factorCode"].ToString();
                            }

                            if (tblDaryaft.Rows[i]["relatedFactorSource"].ToString() == "vam")
                            {
                                desc = " | وام شماره " + tblDaryaft.Rows[i]["relatedFactorPK"].ToString();
                            }
                        }

                        // Value runs from 0 to Count-1 against Maximum = Count, so the bar never
                        // quite reaches its end inside this loop.
                        ProgressBar1.Value = i;
                        ////Daryaft naqd
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["naqd"]) > 0)
                        {
                            // Each daryaft part goes to bestankar with source "daryaft"; the pk
                            // and source pair copied to the grid is what the date-change menu item
                            // reads back from the selected row.
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            row["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            row["date"] = tblDaryaft.Rows[i]["date"].ToString();
                            row["time"] = tblDaryaft.Rows[i]["time"].ToString();
                            // The column is read as "sandoqname" although the query aliases it
                            // "sandoqName"; DataRow lookup by name falls back to a
                            // case-insensitive match when only one column fits, so the value is
                            // found.
                            row["description"] = "دریافت نقدی (" + tblDaryaft.Rows[i]["sandoqname"].ToString() + ")  " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + desc;
                            row["uniqPrice"] = string.Empty;
                            row["bedehkar"] = 0;
                            row["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["naqd"]);
                            row["mandeh"] = 0;
                            // Rows that do not come from a factorHeader get an empty baseCode, so
                            // the grid's baseCode cell stays blank for them.
                            row["baseCode"] = "";
                            row["source"] = "daryaft";
                            tbl.Rows.Add(row);
                        }

                        //Daryaft asnad
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["asnad"]) > 0)
                        {
                            // The asnad row is built in two stages: the key fields first, then a
                            // description that depends on the cheques linked to this daryaft row.
                            DataRow row1 = tbl.NewRow();
                            row1["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            row1["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            row1["date"] = tblDaryaft.Rows[i]["date"].ToString();
                            row1["time"] = tblDaryaft.Rows[i]["time"].ToString();

                            DataTable tbl3 = new DataTable();
                            // Lists the chequePK values linked to this daryaft row; each cheque is
                            // then read with its own query, so the number of queries grows with
                            // the number of linked cheques.
                            tbl3 = MainAction.PublicSelect("select chequePK from daryaftCheque where daryaftPK = " + tblDaryaft.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);

                            string checks = string.Empty;
                            // ch1 counts, per daryaft row, the linked cheques whose state is not
                            // 3, 4 or 5; it decides which of the description forms below is used
                            // and whether label8 is updated.
                            int ch1 = 0;
                            for (int r = 0; r < tbl3.Rows.Count; r++)
                            {
                                DataTable tblChequeStatus = new DataTable();
                                // A chequePK with no matching cheque row in this fpCode is simply
                                // skipped by the Count check below; it still counts in
                                // tbl3.Rows.Count for the description.
                                tblChequeStatus =
                                    MainAction.PublicSelect("select cheque.number,cheque.state,price from cheque where fpCode = " + PublicVars.fpCode + " and pk = " + tbl3.Rows[r]["chequePK"]);

                                if (tblChequeStatus.Rows.Count > 0)
                                {
                                    // When showCheques is checked, each found cheque adds
                                    // ",number", so two cheques 101 and 102 build ",101,102",
                                    // which is later appended after " |" as " |,101,102".
                                    if (showCheques.Checked)
                                    {
                                        checks += "," + tblChequeStatus.Rows[0]["number"].ToString();
                                    }

                                    // state is compared as text. For two cheques with state "1"
                                    // price 500 and state "4" price 300, only the first counts:
                                    // ch1 becomes 1 and total grows by 500.
                                    if (tblChequeStatus.Rows[0]["state"].ToString() != "3" && tblChequeStatus.Rows[0]["state"].ToString() != "4" && tblChequeStatus.Rows[0]["state"].ToString() != "5")
                                    {
                                        ch1++;
                                        total += Convert.ToDouble(tblChequeStatus.Rows[0]["price"]);
                                    }
                                }

                                // The per-cheque table is disposed inside the loop, so only one
                                // such table is held at a time.
                                tblChequeStatus.Dispose();
                            }

                            // When at least one cheque counted, the description names
                            // tbl3.Rows.Count, naqdDescription and ch1, is trimmed, and then gets
                            // desc and, when present, the cheque number list; Trim runs before
                            // desc is added, so desc keeps its leading " | ".
                            if (ch1 > 0)
                            {
                                if (checks != string.Empty)
                                {
                                    row1["description"] = ("دریافت " + tbl3.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + " " + ch1 + " فقره پاس نشده").Trim() + desc + " |" + checks;
                                }
                                else
                                {
                                    row1["description"] = ("دریافت " + tbl3.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + " " + ch1 + " فقره پاس نشده").Trim() + desc;
                                }

                                // label8 is rewritten every time a daryaft row has a counted
                                // cheque. Because total only grows when ch1 grows, the last write
                                // holds the full sum for the call. label8 is written only on this
                                // path, so when no cheque qualifies it keeps its previous Tag and
                                // Text; its click handler opens the cheque report only when that
                                // Tag is above zero.
                                label8.Tag = total;
                                label8.Text = Class1.money(total.ToString());
                            }
                            else
                            {
                                // With no counted cheque the description omits the ch1 part and
                                // also omits desc, so the related factor reference is not shown on
                                // this kind of row.
                                if (checks != string.Empty)
                                {
                                    row1["description"] = ("دریافت " + tbl3.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString()).Trim() + " |" + checks;
                                }
                                else
                                {
                                    row1["description"] = ("دریافت " + tbl3.Rows.Count + " فقره چک " + tblDaryaft.Rows[i]["naqdDescription"].ToString()).Trim();
                                }
                            }

                            row1["uniqPrice"] = string.Empty;
                            row1["bedehkar"] = 0;
                            // The amount is the asnad value stored on the daryaft row itself, not
                            // the sum of the cheque prices read above.
                            row1["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["asnad"]);
                            row1["mandeh"] = 0;
                            row1["source"] = "daryaft";
                            row1["baseCode"] = "";
                            tbl.Rows.Add(row1);

                            // tbl3 is disposed only after the row is added, because its Rows.Count
                            // is used in the description.
                            tbl3.Dispose();
                        }

                        //Daryaft satr kart
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["bankPrice"]) > 0)
                        {
                            // The inner join drops bank lines whose bankPK has no bank1 row. The
                            // alias daryaftBankPK is needed because select * returns both tables'
                            // pk columns, and the alias makes the bank line's own key reachable by
                            // a fixed name.
                            tblDaryaftBank = new DataTable();
                            tblDaryaftBank = MainAction.PublicSelect("select daryaftBank.pk as daryaftBankPK,* from daryaftBank inner join bank1 on daryaftbank.bankPK = bank1.pk where daryaftbank.fpCode = " + PublicVars.fpCode + " and daryaftbank.daryaftPK = " + tblDaryaft.Rows[i]["pk"] + "");

                            if (tblDaryaftBank.Rows.Count > 0)
                            {
                                for (int b = 0; b < tblDaryaftBank.Rows.Count; b++)
                                {
                                    DataRow row1 = tbl.NewRow();

                                    // pk1 holds the bank line key, so several bank rows under one
                                    // daryaft pk stay distinguishable; the grid later shows "0"
                                    // for every row where pk1 is DBNull.
                                    row1["pk1"] = Convert.ToInt64(tblDaryaftBank.Rows[b]["daryaftBankPK"]);
                                    row1["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                                    row1["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                                    row1["date"] = tblDaryaft.Rows[i]["date"].ToString();
                                    row1["time"] = tblDaryaft.Rows[i]["time"].ToString();
                                    // The bank name from bank1 goes inside the parentheses,
                                    // followed by naqdDescription and the factor suffix desc built
                                    // for this daryaft row.
                                    row1["description"] = "دریافت کارتخوان(" + tblDaryaftBank.Rows[b]["name"].ToString() + ") " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + desc;
                                    row1["uniqPrice"] = string.Empty;
                                    row1["bedehkar"] = 0;
                                    // Each row carries its own line's Price; the header bankPrice
                                    // only decides whether the lines are read at all, so the rows
                                    // are not checked against it.
                                    row1["bestankar"] = Convert.ToDouble(tblDaryaftBank.Rows[b]["Price"]);
                                    row1["mandeh"] = 0;
                                    row1["source"] = "daryaft";
                                    row1["baseCode"] = "";
                                    tbl.Rows.Add(row1);
                                }
                            }

                            // Disposed once per daryaft row, after all of that row's bank lines
                            // have been added.
                            tblDaryaftBank.Dispose();
                        }

                        //Daryaft take khfif
                        if (Convert.ToDouble(tblDaryaft.Rows[i]["takhfifPrice"]) > 0)
                        {
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblDaryaft.Rows[i]["pk"]);
                            row["sanadNo"] = tblDaryaft.Rows[i]["code"].ToString();
                            row["date"] = tblDaryaft.Rows[i]["date"].ToString();
                            row["time"] = tblDaryaft.Rows[i]["time"].ToString();
                            row["description"] = "دریافت تخفیف " + tblDaryaft.Rows[i]["naqdDescription"].ToString() + desc;
                            row["uniqPrice"] = string.Empty;
                            row["bedehkar"] = 0;
                            row["bestankar"] = Convert.ToDouble(tblDaryaft.Rows[i]["takhfifPrice"]);
                            row["mandeh"] = 0;
                            row["source"] = "daryaft";
                            row["baseCode"] = "";
                            tbl.Rows.Add(row);
                        }
                    }
                }

                ////2. pardakht
                DataTable tblPardakht = new DataTable();
                // Mirrors the daryaft query for pardakht, with two separate cheque amounts asnad1
                // and asnad2 instead of one asnad; the same left joins and filters on fpCode, date
                // range and customerPK apply.
                tblPardakht =
                        MainAction.PublicSelect("select sandoq.name as sandoqName,factorHeader.code as factorCode,pardakht.pk,pardakht.code,pardakht.date,pardakht.customerPK,pardakht.naqd," +
                        "pardakht.naqdDescription,pardakht.asnad1,pardakht.asnad2,pardakht.bankPrice,pardakht.fpCode,pardakht.bankBank,pardakht.sandoqPK,pardakht.time,pardakht.takhfifPrice,pardakht.relatedFactorSource,pardakht.relatedFactorPK from pardakht " +
                        "left join factorHeader on factorHeader.pk = pardakht.relatedFactorPK " +
                        "left join sandoq on sandoq.pk = pardakht.sandoqPK where " +
                        "(pardakht.fpCode = " + PublicVars.fpCode + ") and (pardakht.date >='" + firstDate + "') and (pardakht.date <= '" + secondDate + "') and (pardakht.customerPK = " + contactPK + ")");

                DataTable tblpardakhtCh;
                DataTable tblpardakhtbank;
                if (tblPardakht.Rows.Count > 0)
                {
                    string desc = string.Empty;
                    // Only Maximum is reset here; visibility was set in the daryaft block, so when
                    // daryaft had no rows the bar's visibility is whatever it was before this
                    // call.
                    ProgressBar1.Maximum = tblPardakht.Rows.Count;
                    for (i = 0; i < tblPardakht.Rows.Count; i++)
                    {
                        desc = string.Empty;
                        // For pardakht only relatedFactorSource "kharid" and "bforoosh" produce a
                        // suffix; any other source leaves desc empty.
                        if (Convert.ToInt64(tblPardakht.Rows[i]["relatedFactorPK"]) > 0)
                        {
                            if (tblPardakht.Rows[i]["relatedFactorSource"].ToString() == "kharid")
                            {
                                desc = " | فاکتور خرید " + tblPardakht.Rows[i]["factorCode"].ToString();
                            }

                            if (tblPardakht.Rows[i]["relatedFactorSource"].ToString() == "bforoosh")
                            {
                                desc = " | فاکتور برگشت فروش " + tblPardakht.Rows[i]["factorCode"].ToString();
                            }
                        }

                        ProgressBar1.Value = i;
                        //pardakht naqd
                        if (Convert.ToDouble(tblPardakht.Rows[i]["naqd"]) > 0)
                        {
                            DataRow rowPerdakht = tbl.NewRow();
                            rowPerdakht["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            rowPerdakht["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            rowPerdakht["date"] = tblPardakht.Rows[i]["date"].ToString();
                            rowPerdakht["time"] = tblPardakht.Rows[i]["time"].ToString();
                            // Same layout as the daryaft naqd description: fixed prefix, sandoq
                            // name in parentheses, naqdDescription, then the factor suffix.
                            rowPerdakht["description"] = "پرداخت نقدی (" + tblPardakht.Rows[i]["sandoqname"].ToString() + ")  " + tblPardakht.Rows[i]["naqdDescription"].ToString() + desc;
                            rowPerdakht["uniqPrice"] = string.Empty;
                            rowPerdakht["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["naqd"]);
                            rowPerdakht["bestankar"] = 0;
                            rowPerdakht["mandeh"] = 0;
                            rowPerdakht["source"] = "pardakht";
                            rowPerdakht["baseCode"] = "";
                            tbl.Rows.Add(rowPerdakht);
                        }

                        //pardakht asnad1
                        if (Convert.ToDouble(tblPardakht.Rows[i]["asnad1"]) > 0)
                        {
                            DataRow rowPerdakht = tbl.NewRow();
                            rowPerdakht["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            rowPerdakht["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            rowPerdakht["date"] = tblPardakht.Rows[i]["date"].ToString();
                            rowPerdakht["time"] = tblPardakht.Rows[i]["time"].ToString();
                            tblpardakhtCh = new DataTable();
                            // Only the number of linked rows in pardakhtChequeCustomer is used,
                            // for the count in the description; cheque states are not read and
                            // label8 is not touched here.
                            tblpardakhtCh = MainAction.PublicSelect("select chequePK from pardakhtChequeCustomer where pardakhtPK = " + tblPardakht.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);

                            rowPerdakht["description"] = "پرداخت " + tblpardakhtCh.Rows.Count + " فقره چک مشتری " + tblPardakht.Rows[i]["naqdDescription"].ToString() + desc;
                            rowPerdakht["uniqPrice"] = string.Empty;
                            rowPerdakht["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["asnad1"]);
                            rowPerdakht["bestankar"] = 0;
                            rowPerdakht["mandeh"] = 0;
                            rowPerdakht["source"] = "pardakht";
                            rowPerdakht["baseCode"] = "";
                            // The amount is asnad1 from the pardakht row, independent of how many
                            // cheques were counted for the description.
                            tbl.Rows.Add(rowPerdakht);

                            tblpardakhtCh.Dispose();
                        }

                        //pardakht asnad2
                        if (Convert.ToDouble(tblPardakht.Rows[i]["asnad2"]) > 0)
                        {
                            DataRow rowPerdakht = tbl.NewRow();
                            rowPerdakht["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            rowPerdakht["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            rowPerdakht["date"] = tblPardakht.Rows[i]["date"].ToString();
                            rowPerdakht["time"] = tblPardakht.Rows[i]["time"].ToString();
                            tblpardakhtCh = new DataTable();
                            // asnad2 uses pardakhtChequeUs instead of pardakhtChequeCustomer for
                            // its count; otherwise the row is built the same way as the asnad1
                            // row.
                            tblpardakhtCh = MainAction.PublicSelect("select chequePK from pardakhtChequeUs where pardakhtPK = " + tblPardakht.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);

                            rowPerdakht["description"] = "پرداخت " + tblpardakhtCh.Rows.Count + " فقره چک خودمان " + tblPardakht.Rows[i]["naqdDescription"].ToString() + desc;
                            rowPerdakht["uniqPrice"] = string.Empty;
                            rowPerdakht["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["asnad2"]);
                            rowPerdakht["bestankar"] = 0;
                            rowPerdakht["mandeh"] = 0;
                            rowPerdakht["source"] = "pardakht";
                            rowPerdakht["baseCode"] = "";
                            tbl.Rows.Add(rowPerdakht);

                            tblpardakhtCh.Dispose();
                        }

                        //pardakht satr kart
                        if (Convert.ToDouble(tblPardakht.Rows[i]["bankPrice"]) > 0)
                        {
                            tblpardakhtbank = new DataTable();
                            // Same pattern as the daryaft bank lines: inner join with bank1, alias
                            // pardakhtBankPK for the line key, one bedehkar row per line.
                            tblpardakhtbank =
                                MainAction.PublicSelect("select PardakhtBank.pk as pardakhtBankPK,* from PardakhtBank inner join bank1 on PardakhtBank.bankPK = bank1.pk where PardakhtBank.fpCode = " + PublicVars.fpCode + " and PardakhtBank.pardakhtPK = " + tblPardakht.Rows[i]["pk"] + "");

                            if (tblpardakhtbank.Rows.Count > 0)
                            {
                                for (int b = 0; b < tblpardakhtbank.Rows.Count; b++)
                                {
                                    DataRow rowPerdakht = tbl.NewRow();
                                    // pk1 again separates several bank rows under one pardakht pk.
                                    rowPerdakht["pk1"] = Convert.ToInt64(tblpardakhtbank.Rows[b]["pardakhtBankPK"]);
                                    rowPerdakht["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                                    rowPerdakht["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                                    rowPerdakht["date"] = tblPardakht.Rows[i]["date"].ToString();
                                    rowPerdakht["time"] = tblPardakht.Rows[i]["time"].ToString();
                                    rowPerdakht["description"] = "پرداخت کارتخوان(" + tblpardakhtbank.Rows[b]["name"].ToString() + ") " + tblPardakht.Rows[i]["naqdDescription"].ToString() + desc;
                                    rowPerdakht["uniqPrice"] = string.Empty;
                                    rowPerdakht["bedehkar"] = Convert.ToDouble(tblpardakhtbank.Rows[b]["Price"]);
                                    rowPerdakht["bestankar"] = 0;
                                    rowPerdakht["mandeh"] = 0;
                                    rowPerdakht["source"] = "pardakht";
                                    rowPerdakht["baseCode"] = "";
                                    tbl.Rows.Add(rowPerdakht);
                                }
                            }

                            tblpardakhtbank.Dispose();
                        }

                        //pardakht take khfif
                        if (Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"]) > 0)
                        {
                            DataRow rowPerdakht = tbl.NewRow();
                            rowPerdakht["pk"] = Convert.ToInt64(tblPardakht.Rows[i]["pk"]);
                            rowPerdakht["sanadNo"] = tblPardakht.Rows[i]["code"].ToString();
                            rowPerdakht["date"] = tblPardakht.Rows[i]["date"].ToString();
                            rowPerdakht["time"] = tblPardakht.Rows[i]["time"].ToString();
                            rowPerdakht["description"] = "پرداخت تخفیف " + tblPardakht.Rows[i]["naqdDescription"].ToString() + desc;
                            rowPerdakht["uniqPrice"] = string.Empty;
                            rowPerdakht["bedehkar"] = Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"]);
                            rowPerdakht["bestankar"] = 0;
                            rowPerdakht["mandeh"] = 0;
                            rowPerdakht["source"] = "pardakht";
                            rowPerdakht["baseCode"] = "";
                            tbl.Rows.Add(rowPerdakht);
                        }
                    }
                }

                DataTable tblCh = new DataTable();
                // Collects, without any date filter, each distinct cheque that was handed to this
                // contact through pardakhtChequeCustomer and also appears in
                // BargashtChequeCustomer; the period is applied by the next query per cheque.
                tblCh = MainAction.PublicSelect("SELECT DISTINCT BargashtChequeCustomer.chequePK FROM BargashtChequeCustomer INNER JOIN PardakhtChequeCustomer ON PardakhtChequeCustomer.chequePK = BargashtChequeCustomer.chequePK INNER JOIN Pardakht ON PardakhtChequeCustomer.pardakhtPK = Pardakht.pk INNER JOIN Cheque ON Cheque.pk = PardakhtChequeCustomer.chequePK where Pardakht.customerpk = " + contactPK + " and pardakht.fpCode = " + PublicVars.fpCode);

                //برگشت چک های پرداخت شده به فرد
                for (i = 0; i < tblCh.Rows.Count; i++)
                {
                    DataTable tblCheque1 = new DataTable();
                    // Finds the pardakht rows in the period that carried this cheque to this
                    // contact; when there are none the cheque is skipped. The upper bound uses the
                    // unqualified column date.
                    tblCheque1 = MainAction.PublicSelect("select *,pardakht.date as pDate,pardakht.time as pTime from pardakht inner join pardakhtchequeCustomer on pardakht.PK = pardakhtChequeCustomer.pardakhtPK  where pardakhtChequeCustomer.chequePk = " + tblCh.Rows[i]["chequePK"] + " and pardakht.date >= '" + firstDate + "' and date <= '" + secondDate + "' and pardakht.customerPK = " + contactPK + " and pardakht.fpCode = " + PublicVars.fpCode);
                    if (tblCheque1.Rows.Count < 1)
                    {
                        continue;
                    }

                    // Each matching pardakht row is handled on its own, so a cheque carried by two
                    // pardakht rows in the period can yield two rows when a bargashtChequeCustomer
                    // row follows each of them.
                    for (int i12 = 0; i12 < tblCheque1.Rows.Count; i12++)
                    {
                        DataTable tblCheque = new DataTable();
                        // Only bargashtChequeCustomer rows whose "date time" text is at or after
                        // the pardakht row's "date time" text qualify, compared as strings; order
                        // by pk makes Rows[0] the lowest key among them.
                        tblCheque =
                            MainAction.PublicSelect("select *,(date + ' ' + time) as dt from bargashtChequeCustomer where (date + ' ' + time) >= '" + tblCheque1.Rows[i12]["pDate"] + " " + tblCheque1.Rows[i12]["ptime"] + "' and chequePK = " + tblCheque1.Rows[i12]["chequePK"] + " and bargashtChequeCustomer.fpCode = " + PublicVars.fpCode + " order by pk");

                        // No qualifying row means nothing is added for this pardakht row; the
                        // table is disposed before moving on.
                        if (tblCheque.Rows.Count < 1)
                        {
                            tblCheque.Dispose();
                            continue;
                        }

                        DataTable tblCh11 = new DataTable();
                        // The cheque is read by the chequePK from tblCh, for its number and price;
                        // Rows[0] requires that this cheque exists in the fpCode, otherwise the
                        // outer catch ends the load.
                        tblCh11 = MainAction.PublicSelect("select * from cheque where pk = " + tblCh.Rows[i]["chequePK"] + " and fpCode = " + PublicVars.fpCode);

                        // The row's pk is the bargashtChequeCustomer key and sanadNo is empty.
                        // bestankar takes the cheque price, and bedehkar is given the string "0",
                        // which the double column stores as 0.
                        DataRow row = tbl.NewRow();
                        row["pk"] = Convert.ToInt64(tblCheque.Rows[0]["pk"]);
                        row["sanadNo"] = "";
                        row["date"] = tblCheque.Rows[0]["date"].ToString();
                        row["time"] = tblCheque.Rows[0]["time"].ToString();
                        row["description"] = "برگشت چک به شماره " + tblCh11.Rows[0]["number"] + " و به مبلغ " + tblCh11.Rows[0]["price"];
                        row["uniqPrice"] = string.Empty;
                        row["bedehkar"] = "0";
                        row["bestankar"] = Convert.ToDouble(tblCh11.Rows[0]["price"]);
                        row["mandeh"] = 0;
                        row["source"] = "bargashtChequeCustomer";
                        row["baseCode"] = "";
                        tbl.Rows.Add(row);
                        // Both per-iteration tables are disposed after the row is added, since the
                        // row reads from both.
                        tblCh11.Dispose();
                        tblCheque.Dispose();
                    }
                }

                ////3. First State
                DataTable tblContactMoeain = new DataTable();
                // Reads the contact's six account fields; the next query uses Rows[0], so a
                // contactPK with no contacts row in this fpCode throws and the outer catch reports
                // it.
                tblContactMoeain = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                DataTable tblSh = new DataTable();
                // Selects shbody lines of types 1 and 56 to 61 whose six account fields all equal
                // the contact's, with the header date inside the period; headerType and headerpk
                // are aliased so they can be read apart from the body's own type and pk.
                tblSh =
                        MainAction.PublicSelect("select shheader.type as headerType,shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk " +
                        "where (SHBODY.type = 1 or SHBODY.type = 56 or SHBODY.type = 57 or SHBODY.type = 58 or SHBODY.type = 59 or SHBODY.type = 60 or SHBODY.type = 61) and " +
                        "(shheader.fpCode = " + PublicVars.fpCode + ") and (shheader.date >='" + firstDate + "') and (shheader.date <= '" + secondDate + "') and " +
                        "(kol = " + tblContactMoeain.Rows[0]["kol"] + ") and (moeen = " + tblContactMoeain.Rows[0]["moeen"] + ") and (tafsili1 = " + tblContactMoeain.Rows[0]["tafsili1"] + ") and " +
                        "(tafsili2 = " + tblContactMoeain.Rows[0]["tafsili2"] + ") and (tafsili3 = " + tblContactMoeain.Rows[0]["tafsili3"] + ") and (tafsili4 = " + tblContactMoeain.Rows[0]["tafsili4"] + ")");

                if (tblSh.Rows.Count > 0)
                {
                    ProgressBar1.Maximum = tblSh.Rows.Count;
                    for (i = 0; i < tblSh.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        DataRow row = tbl.NewRow();
                        // The pk is the shheader key, so several body lines of one header share
                        // it.
                        row["pk"] = Convert.ToInt64(tblSh.Rows[i]["headerpk"]);
                        row["sanadNo"] = tblSh.Rows[i]["code"].ToString();
                        row["date"] = tblSh.Rows[i]["date"].ToString();
                        row["time"] = tblSh.Rows[i]["time"].ToString();
                        row["description"] = tblSh.Rows[i]["bodydescription"].ToString();
                        row["uniqPrice"] = string.Empty;
                        // Both sides are copied as stored, so a body line can carry nonzero
                        // bedehkar and bestankar together; the mandeh loop then uses only bedehkar
                        // for such a row.
                        row["bedehkar"] = Convert.ToDouble(tblSh.Rows[i]["bedehkar"]);
                        row["bestankar"] = Convert.ToDouble(tblSh.Rows[i]["bestankar"]);
                        row["mandeh"] = 0;

                        // Header type "57" is marked "hesabtohesab"; every other type in the
                        // selected set is marked "hesabdari".
                        if (tblSh.Rows[i]["headertype"].ToString() == "57")
                        {
                            row["source"] = "hesabtohesab";
                        }
                        else
                        {
                            row["source"] = "hesabdari";
                        }

                        row["baseCode"] = "";

                        tbl.Rows.Add(row);
                    }
                }

                //برگشت چک های خود مشتری
                DataTable tblTmp = new DataTable();
                DataTable tblCh1 = new DataTable();
                // Takes every distinct returned cheque in this fpCode, not only this contact's;
                // each one is then queried with the contact and date conditions, so the number of
                // queries equals the number of distinct cheques in bargashtchequeCustomer.
                tblCh1 = MainAction.PublicSelect("select distinct chequePK from bargashtchequeCustomer where bargashtchequeCustomer.fpCode = " + PublicVars.fpCode);
                for (int y = 0; y < tblCh1.Rows.Count; y++)
                {
                    // A cheque qualifies only with state 7, source 'avaledore', Dahandeh equal to
                    // contactPK and a return date inside the period.
                    tblTmp =
                        MainAction.PublicSelect("select cheque.number,cheque.PK,bargashtchequeCustomer.date,bargashtchequeCustomer.time,cheque.Price from bargashtchequeCustomer inner join Cheque on bargashtchequeCustomer.chequePK = Cheque.pk where (cheque.state = 7) and cheque.pk = " + tblCh1.Rows[y]["chequePK"] + " and cheque.source = 'avaledore' and cheque.Dahandeh = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + PublicVars.fpCode + "");

                    // Cheques that do not meet the conditions are skipped; only Rows[0] is used
                    // below, so one row is added per cheque even when it has several matching
                    // return rows.
                    if (tblTmp.Rows.Count < 1)
                    {
                        continue;
                    }

                    DataRow row = tbl.NewRow();
                    row["pk"] = Convert.ToInt64(tblTmp.Rows[0]["pk"]);
                    row["sanadNo"] = "";
                    row["date"] = tblTmp.Rows[0]["date"].ToString();
                    row["time"] = tblTmp.Rows[0]["time"].ToString();
                    row["description"] = "برگشت چک به شماره " + tblTmp.Rows[0]["number"] + " و به مبلغ " + tblTmp.Rows[0]["price"];
                    row["uniqPrice"] = string.Empty;
                    // Here the price goes to bedehkar, the opposite side from the rows built for
                    // cheques handed out through pardakht; bestankar receives "0", stored as 0.
                    row["bedehkar"] = Convert.ToDouble(tblTmp.Rows[0]["price"]);
                    row["bestankar"] = "0";
                    row["mandeh"] = 0;
                    row["source"] = "bargashtChequeCustomer";
                    row["baseCode"] = "";
                    tbl.Rows.Add(row);
                }

                // Lists distinct cheques with state 7 that came from this contact through daryaft
                // and daryaftCheque and have a bargashtchequeCustomer row inside the period;
                // tblTmp is reused for this table.
                tblTmp =
                    MainAction.PublicSelect("select distinct cheque.PK from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + PublicVars.fpCode + "");

                //برگشت چکهایی که از مشتری دیگر گرفته شده
                if (tblTmp.Rows.Count > 0)
                {
                    for (int y = 0; y < tblTmp.Rows.Count; y++)
                    {
                        // max(pk) over the matching return rows for one cheque means only its
                        // newest return row, by key, is listed.
                        DataTable tblCheque1 =
                            MainAction.PublicSelect("select max(bargashtchequeCustomer.pk) as maxpk from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.chequePK = " + tblTmp.Rows[y]["PK"] + " and (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and bargashtchequeCustomer.date >= '" + firstDate + "' and bargashtchequeCustomer.date <= '" + secondDate + "' and cheque.fpCode = " + PublicVars.fpCode + "");

                        // The max query returns a single aggregate row, so this branch is reached
                        // only if that row is missing altogether.
                        if (tblCheque1.Rows.Count < 1)
                        {
                            tblCheque1.Dispose();
                            continue;
                        }

                        DataTable tblCheque = new DataTable();
                        // Reads the return row chosen above joined with its cheque, for date,
                        // time, number and price.
                        tblCheque =
                            MainAction.PublicSelect("select * from bargashtchequeCustomer inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.pk = " + tblCheque1.Rows[0]["maxpk"] + " and cheque.fpCode = " + PublicVars.fpCode + "");

                        DataRow row = tbl.NewRow();
                        row["pk"] = Convert.ToInt64(tblCheque.Rows[0]["pk"]);
                        row["sanadNo"] = "";
                        row["date"] = tblCheque.Rows[0]["date"].ToString();
                        row["time"] = tblCheque.Rows[0]["time"].ToString();
                        row["description"] = "برگشت چک به شماره " + tblCheque.Rows[0]["number"] + " و به مبلغ " + tblCheque.Rows[0]["price"];
                        row["uniqPrice"] = string.Empty;
                        // The cheque price goes to bedehkar with bestankar "0", matching the rows
                        // for the contact's own returned cheques above.
                        row["bedehkar"] = Convert.ToDouble(tblCheque.Rows[0]["price"]);
                        row["bestankar"] = "0";
                        row["mandeh"] = 0;
                        row["source"] = "bargashtChequeCustomer";
                        row["baseCode"] = "";
                        tbl.Rows.Add(row);
                        tblCheque.Dispose();
                        tblCheque1.Dispose();
                    }
                }
                ////4------------first state hesabdari
                DataTable tblContactMoein = new DataTable();
                // Repeats the account-field query from the earlier section; Rows[0] has the same
                // requirement that the contact exists.
                tblContactMoein = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                DataTable tblSh1 = new DataTable();
                // Only shbody type 36 is taken here, with the same six-field match and date window
                // as the earlier shbody section.
                tblSh1 =
                        MainAction.PublicSelect("select shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk where (SHBODY.type = 36) and " +
                        "(shheader.fpCode = " + PublicVars.fpCode + ") and (shheader.date >='" + firstDate + "') and (shheader.date <= '" + secondDate + "') and (kol = " + tblContactMoein.Rows[0]["kol"] + ") and " +
                        "(moeen = " + tblContactMoein.Rows[0]["moeen"] + ") and (tafsili1 = " + tblContactMoein.Rows[0]["tafsili1"] + ") and (tafsili2 = " + tblContactMoein.Rows[0]["tafsili2"] + ") and (tafsili3 = " + tblContactMoein.Rows[0]["tafsili3"] + ") and (tafsili4 = " + tblContactMoein.Rows[0]["tafsili4"] + ")");

                if (tblSh1.Rows.Count > 0)
                {
                    ProgressBar1.Maximum = tblSh1.Rows.Count;
                    for (i = 0; i < tblSh1.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        DataRow row = tbl.NewRow();
                        row["pk"] = Convert.ToInt64(tblSh1.Rows[i]["headerpk"]);
                        row["sanadNo"] = tblSh1.Rows[i]["code"].ToString();
                        // The date cell gets the header date and time joined by a space and
                        // trimmed, unlike every other section. With date "A" and time "B" the text
                        // becomes "A B", which sorts after a plain "A" from other rows on the same
                        // date because it is the same prefix and longer.
                        row["date"] = (tblSh1.Rows[i]["date"].ToString().Trim() + " " + tblSh1.Rows[i]["time"].ToString().Trim()).Trim();
                        row["time"] = tblSh1.Rows[i]["time"].ToString();
                        row["description"] = tblSh1.Rows[i]["bodydescription"].ToString();
                        row["uniqPrice"] = string.Empty;
                        row["bedehkar"] = Convert.ToDouble(tblSh1.Rows[i]["bedehkar"]);
                        row["bestankar"] = Convert.ToDouble(tblSh1.Rows[i]["bestankar"]);
                        row["mandeh"] = 0;
                        row["source"] = "hesabdari";
                        row["baseCode"] = "";
                        tbl.Rows.Add(row);
                    }
                }
                ////5 - Avaleh Doreh
                DataTable tblHesabShenavar = new DataTable();
                // Looks for any shheader of type 41 in the period, for any contact; contact
                // avaledore rows are added only when at least one such header exists, and its date
                // and time are borrowed for those rows.
                tblHesabShenavar = MainAction.PublicSelect("select date,time from shheader where date >='" + firstDate + "' and date <='" + secondDate + "' and fpCode = " + PublicVars.fpCode + " and type = 41 ");
                if (tblHesabShenavar.Rows.Count > 0)
                {
                    // In viewMode 1 the contact row is read again with avaleDorePrice > 0; if the
                    // price is zero no row is added.
                    if (viewMode == 1)
                    {
                        tblContactMoeain =
                            MainAction.PublicSelect("select * from contacts where PK = " + contactPK + " and fpCode = " + PublicVars.fpCode + " and avaleDorePrice > 0");

                        if (tblContactMoeain.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblContactMoeain.Rows.Count;
                            for (i = 0; i < tblContactMoeain.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblContactMoeain.Rows[i]["pk"]);
                                row["sanadNo"] = tblContactMoeain.Rows[i]["code"].ToString();
                                // Every contact row in this mode uses the first type 41 header's
                                // date and time.
                                row["date"] = tblHesabShenavar.Rows[0]["date"].ToString();
                                row["time"] = tblHesabShenavar.Rows[0]["time"].ToString();
                                row["description"] = "سنداول دوره  " + tblContactMoeain.Rows[i]["HAFamily"].ToString() + " " + tblContactMoeain.Rows[i]["HAName"].ToString() + " " + tblContactMoeain.Rows[i]["HOName"].ToString();
                                row["uniqPrice"] = 0;

                                // avaledoremahiat "1" puts avaledorePrice in bedehkar and "2" puts
                                // it in bestankar; any other value leaves both columns DBNull.
                                if (tblContactMoeain.Rows[i]["avaledoremahiat"].ToString() == "1")
                                {
                                    row["bedehkar"] = Convert.ToDouble(tblContactMoeain.Rows[i]["avaledoreprice"]);
                                    row["bestankar"] = 0;
                                }
                                else if (tblContactMoeain.Rows[i]["avaledoremahiat"].ToString() == "2")
                                {
                                    row["bedehkar"] = 0;
                                    row["bestankar"] = Convert.ToDouble(tblContactMoeain.Rows[i]["avaledorePrice"]);
                                }
                                row["mandeh"] = 0;
                                // viewMode 1 marks this row "avaledoreashkhas" while viewMode 2
                                // marks the same kind of row "avaledore".
                                row["source"] = "avaledoreashkhas";
                                row["baseCode"] = "";
                                tbl.Rows.Add(row);
                            }
                        }

                        // tblContactMoeain now holds this reassigned table, which is disposed here
                        // and again at the end of the method.
                        tblContactMoeain.Dispose();
                    }

                    if (viewMode == 2)
                    {
                        // Same contact query as viewMode 1; only the header row index and the
                        // source value differ.
                        tblContactMoeain =
                            MainAction.PublicSelect("select * from contacts where PK = " + contactPK + " and fpCode = " + PublicVars.fpCode + " and avaleDorePrice > 0");

                        if (tblContactMoeain.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblContactMoeain.Rows.Count;
                            for (i = 0; i < tblContactMoeain.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblContactMoeain.Rows[i]["pk"]);
                                row["sanadNo"] = tblContactMoeain.Rows[i]["code"].ToString();
                                // The header row is chosen by the contact row index i, so this
                                // needs at least as many type 41 headers as contact rows; with a
                                // single contact row it reads header 0, as viewMode 1 does.
                                row["date"] = tblHesabShenavar.Rows[i]["date"].ToString();
                                row["time"] = tblHesabShenavar.Rows[i]["time"].ToString();
                                row["description"] = "سنداول دوره  " + tblContactMoeain.Rows[i]["HAFamily"].ToString() + " " + tblContactMoeain.Rows[i]["HAName"].ToString() + " " + tblContactMoeain.Rows[i]["HOName"].ToString();
                                row["uniqPrice"] = 0;

                                if (tblContactMoeain.Rows[i]["avaledoremahiat"].ToString() == "1")
                                {
                                    row["bedehkar"] = Convert.ToDouble(tblContactMoeain.Rows[i]["avaledoreprice"]);
                                    row["bestankar"] = 0;
                                }
                                else if (tblContactMoeain.Rows[i]["avaledoremahiat"].ToString() == "2")
                                {
                                    row["bedehkar"] = 0;
                                    row["bestankar"] = Convert.ToDouble(tblContactMoeain.Rows[i]["avaledorePrice"]);
                                }
                                row["mandeh"] = 0;
                                row["source"] = "avaledore";
                                row["baseCode"] = "";
                                tbl.Rows.Add(row);
                            }
                        }

                        tblContactMoeain.Dispose();
                    }
                }

                ////6. Avaledore
                if (viewMode == 1)
                {
                    DataTable tblAvaledore = new DataTable();
                    // viewMode 1 lists avaledore factors per body line, joined with products for
                    // the name and carrying the unit and quantities used below.
                    tblAvaledore =
                        MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.time,factorHeader.code,unitpk,bigUnitQuantity,littleUnitQuantity,totalPrice3,uniqPrice,products.name from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'avaledore' and factorHeader.customerPK = " + contactPK + "");

                    if (tblAvaledore.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblAvaledore.Rows.Count;
                        for (i = 0; i < tblAvaledore.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblAvaledore.Rows[i]["pk"]);
                            row["sanadNo"] = tblAvaledore.Rows[i]["code"].ToString();
                            row["date"] = tblAvaledore.Rows[i]["date"].ToString();
                            row["time"] = tblAvaledore.Rows[i]["time"].ToString();

                            DataTable tblq2 = new DataTable();
                            // littleScale comes from the line's unitPK; Rows[0] requires a
                            // productsScale row, else the outer catch ends the load.
                            tblq2 =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblAvaledore.Rows[i]["unitPK"]);

                            // The quantity shown is bigUnitQuantity × littleScale +
                            // littleUnitQuantity, for example 2 × 12 + 3 = 27 followed by the
                            // product name.
                            row["description"] = "سنداول دوره تعداد " + (Convert.ToDouble(tblAvaledore.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblq2.Rows[0]["littleScale"]) + Convert.ToDouble(tblAvaledore.Rows[i]["littleUnitQuantity"])) + " " + tblAvaledore.Rows[i]["name"];
                            row["uniqPrice"] = tblAvaledore.Rows[i]["uniqPrice"];
                            row["bedehkar"] = 0;
                            // Each line's totalPrice3 goes to bestankar; uniqPrice is copied from
                            // the line.
                            row["bestankar"] = Convert.ToDouble(tblAvaledore.Rows[i]["totalPrice3"]);
                            row["mandeh"] = 0;
                            row["source"] = "avaledore";
                            row["baseCode"] = "";
                            tbl.Rows.Add(row);

                            tblq2.Dispose();
                        }
                    }

                    tblAvaledore.Dispose();
                }
                if (viewMode == 2)
                {
                    DataTable tblAvaledore = new DataTable();
                    // viewMode 2 groups by header and sums totalPrice3 into totalPrice, giving one
                    // row per avaledore factor with a fixed description and uniqPrice 0.
                    tblAvaledore =
                        MainAction.PublicSelect("select distinct factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,sum(factorBody.totalPrice3) as totalPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'avaledore' and factorHeader.customerPK = " + contactPK + " GROUP BY FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time");

                    if (tblAvaledore.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblAvaledore.Rows.Count;
                        for (i = 0; i < tblAvaledore.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblAvaledore.Rows[i]["pk"]);
                            row["sanadNo"] = tblAvaledore.Rows[i]["code"].ToString();
                            row["date"] = tblAvaledore.Rows[i]["date"].ToString();
                            row["time"] = tblAvaledore.Rows[i]["time"].ToString();
                            row["description"] = "سنداول دوره";
                            row["uniqPrice"] = 0;
                            row["bedehkar"] = 0;
                            row["bestankar"] = Convert.ToDouble(tblAvaledore.Rows[i]["totalPrice"]);
                            row["mandeh"] = 0;
                            row["source"] = "avaledore";
                            row["baseCode"] = "";
                            tbl.Rows.Add(row);
                        }
                    }

                    tblAvaledore.Dispose();
                }
                // Sections 7 to 10 run only with PublicVars.kharidPriceAccess; without it no
                // bforoosh or bkhadamatcarfix rows appear at all.
                if (PublicVars.kharidPriceAccess)
                {
                    //7 - Bforoosh
                    if (viewMode == 1)
                    {
                        DataTable tblBForoosh = new DataTable();
                        // viewMode 1 reads every bforoosh body line joined with products; the
                        // header description is aliased because select * would otherwise clash on
                        // the description column.
                        tblBForoosh = MainAction.PublicSelect("select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBForoosh.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBForoosh.Rows.Count;
                            for (i = 0; i < tblBForoosh.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblBForoosh.Rows[i]["pk"]);
                                row["sanadNo"] = tblBForoosh.Rows[i]["code"].ToString();
                                row["date"] = tblBForoosh.Rows[i]["date"].ToString();
                                row["time"] = tblBForoosh.Rows[i]["time"].ToString();
                                DataTable tblUnit = new DataTable();
                                tblUnit =
                                    MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblBForoosh.Rows[i]["unitPK"]);

                                // Quantity as in the avaledore section, then product name and the
                                // header's ashkhasName.
                                row["description"] = "برگشت از فروش تعداد " + (Convert.ToDouble(tblBForoosh.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblBForoosh.Rows[i]["littleUnitQuantity"])) + " " + tblBForoosh.Rows[i]["name"] + " " + tblBForoosh.Rows[i]["ashkhasName"];
                                row["uniqPrice"] = tblBForoosh.Rows[i]["uniqPrice"];
                                row["bedehkar"] = 0;
                                // Each line's totalPrice3 goes to bestankar; the header-level
                                // takhfif is added separately in section 9.
                                row["bestankar"] = Convert.ToDouble(tblBForoosh.Rows[i]["totalPrice3"]);
                                row["mandeh"] = 0;
                                row["source"] = "bforoosh";
                                // baseCode is copied from the factor so the grid can show it;
                                // non-factor rows carry empty text here.
                                row["baseCode"] = tblBForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);

                                tblUnit.Dispose();
                            }
                        }

                        tblBForoosh.Dispose();
                    }
                    else if (viewMode == 2)
                    {
                        DataTable tblBForoosh = new DataTable();
                        // viewMode 2 groups bforoosh lines by header, summing totalPrice3 into
                        // totalPrice, and keeps the header's takhfif fields and description.
                        tblBForoosh = MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,FactorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                                                              "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");

                        if (tblBForoosh.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBForoosh.Rows.Count;
                            for (i = 0; i < tblBForoosh.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblBForoosh.Rows[i]["pk"]);
                                row["sanadNo"] = tblBForoosh.Rows[i]["code"].ToString();
                                row["date"] = tblBForoosh.Rows[i]["date"].ToString();
                                row["time"] = tblBForoosh.Rows[i]["time"].ToString();
                                row["description"] = "برگشت از فروش " + tblBForoosh.Rows[i]["headerDescription"].ToString() + " " + tblBForoosh.Rows[i]["ashkhasName"];
                                // Trim removes the spaces left by empty headerDescription or
                                // ashkhasName, so the description can shrink to the fixed prefix
                                // alone.
                                row["description"] = row["description"].ToString().Trim();
                                row["uniqPrice"] = 0;
                                row["bedehkar"] = 0;
                                // The summed totalPrice goes to bestankar without applying the
                                // header takhfif; section 9 adds that as its own row in this mode
                                // too.
                                row["bestankar"] = Convert.ToDouble(tblBForoosh.Rows[i]["totalPrice"]);
                                row["mandeh"] = 0;
                                row["source"] = "bforoosh";
                                row["baseCode"] = tblBForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }

                        tblBForoosh.Dispose();
                    }
                }

                ////8. Bkhadamat carfix
                if (PublicVars.kharidPriceAccess)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblBkhadamatC = new DataTable();
                        // Same pattern for bkhadamatcarfix factors, joined with products for the
                        // line name.
                        tblBkhadamatC = MainAction.PublicSelect("select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBkhadamatC.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBkhadamatC.Rows.Count;
                            for (i = 0; i < tblBkhadamatC.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblBkhadamatC.Rows[i]["pk"]);
                                row["sanadNo"] = tblBkhadamatC.Rows[i]["code"].ToString();
                                row["date"] = tblBkhadamatC.Rows[i]["date"].ToString();
                                row["time"] = tblBkhadamatC.Rows[i]["time"].ToString();
                                DataTable tblUnit = new DataTable();
                                tblUnit =
                                    MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblBkhadamatC.Rows[i]["unitPK"]);

                                // The count shown is littleUnitQuantity alone, not combined with
                                // bigUnitQuantity and littleScale as in the product sections.
                                row["description"] = "برگشت خدمات تعداد " + Convert.ToDouble(tblBkhadamatC.Rows[i]["littleUnitQuantity"]) + " " + tblBkhadamatC.Rows[i]["name"] + " " + tblBkhadamatC.Rows[i]["ashkhasName"];
                                row["uniqPrice"] = tblBkhadamatC.Rows[i]["uniqPrice"];
                                row["bedehkar"] = 0;
                                row["bestankar"] = Convert.ToDouble(tblBkhadamatC.Rows[i]["totalPrice3"]);
                                row["mandeh"] = 0;
                                row["source"] = "bkhadamatcarfix";
                                row["baseCode"] = tblBkhadamatC.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);

                                tblUnit.Dispose();
                            }
                        }

                        tblBkhadamatC.Dispose();
                    }
                    else if (viewMode == 2)
                    {
                        DataTable tblBkhadamatC = new DataTable();
                        // viewMode 2 groups bkhadamatcarfix lines by header like the bforoosh
                        // grouping, giving one bestankar row per factor.
                        tblBkhadamatC = MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,FactorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                                                                "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");

                        if (tblBkhadamatC.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBkhadamatC.Rows.Count;
                            for (i = 0; i < tblBkhadamatC.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblBkhadamatC.Rows[i]["pk"]);
                                row["sanadNo"] = tblBkhadamatC.Rows[i]["code"].ToString();
                                row["date"] = tblBkhadamatC.Rows[i]["date"].ToString();
                                row["time"] = tblBkhadamatC.Rows[i]["time"].ToString();
                                row["description"] = "برگشت خدمات " + tblBkhadamatC.Rows[i]["headerDescription"].ToString() + " " + tblBkhadamatC.Rows[i]["ashkhasName"];
                                row["description"] = row["description"].ToString().Trim();
                                row["uniqPrice"] = 0;
                                row["bedehkar"] = 0;
                                row["bestankar"] = Convert.ToDouble(tblBkhadamatC.Rows[i]["totalPrice"]);
                                row["mandeh"] = 0;
                                row["source"] = "bkhadamatcarfix";
                                row["baseCode"] = tblBkhadamatC.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }

                        tblBkhadamatC.Dispose();
                    }
                }
                ////9. Bforoosh TakhfifPriceAll
                if (PublicVars.kharidPriceAccess)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblBforoosh = new DataTable();
                        // Section 9 reads bforoosh headers alone to turn each header-level takhfif
                        // into a separate row.
                        tblBforoosh = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBforoosh.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBforoosh.Rows.Count;
                            for (i = 0; i < tblBforoosh.Rows.Count; i++)
                            {
                                // Only takhfiftypeAll above zero adds a row. Type "2" is a percent
                                // of the summed lines and type "1" a fixed amount; any other
                                // positive type keeps d1 at 0 and still adds a row with amount 0.
                                if (Convert.ToInt64(tblBforoosh.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double d1 = 0;
                                    if (tblBforoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblFactorTotalPrice = new DataTable();
                                        tblFactorTotalPrice =
                                            MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblBforoosh.Rows[i]["pk"]);

                                        // Percent case: line sum 200,000 with takhfifPriceAll 5
                                        // gives 200,000 × 5 / 100 = 10,000. Rows[0] of the sum
                                        // query always exists, but a factor with no lines returns
                                        // DBNull there.
                                        d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblBforoosh.Rows[i]["takhfifPriceAll"]) / 100;

                                        tblFactorTotalPrice.Dispose();
                                    }
                                    else if (tblBforoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        d1 = Convert.ToDouble(tblBforoosh.Rows[i]["takhfifPriceAll"]);
                                    }

                                    // Value is updated only for headers that add a row, so the bar
                                    // can skip steps.
                                    ProgressBar1.Value = i;
                                    DataRow row = tbl.NewRow();
                                    row["pk"] = Convert.ToInt64(tblBforoosh.Rows[i]["pk"]);
                                    row["sanadNo"] = tblBforoosh.Rows[i]["code"].ToString();
                                    row["date"] = tblBforoosh.Rows[i]["date"].ToString();
                                    row["time"] = tblBforoosh.Rows[i]["time"].ToString();
                                    row["description"] = "تخفیف فاکتور برگشت از فروش شماره  " + tblBforoosh.Rows[i]["code"].ToString();
                                    // Math.Round uses banker's rounding by default: 10,000.5
                                    // becomes 10,000 and 10,001.5 becomes 10,002. The rounded
                                    // takhfif goes to bedehkar, the opposite side of the factor's
                                    // own bestankar rows.
                                    row["uniqPrice"] = Math.Round(d1);
                                    row["bedehkar"] = Math.Round(d1);
                                    row["bestankar"] = 0;
                                    row["mandeh"] = 0;
                                    row["source"] = "bforoosh";
                                    row["baseCode"] = tblBforoosh.Rows[i]["baseCode"];
                                    tbl.Rows.Add(row);
                                }
                            }
                        }

                        tblBforoosh.Dispose();
                    }
                    else if (viewMode == 2)
                    {
                        DataTable tblBforoosh = new DataTable();
                        // viewMode 2 repeats the viewMode 1 logic; only uniqPrice "0" and an empty
                        // baseCode differ.
                        tblBforoosh = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBforoosh.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBforoosh.Rows.Count;
                            for (i = 0; i < tblBforoosh.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblBforoosh.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double d1 = 0;
                                    if (tblBforoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblFactorTotalPrice = new DataTable();
                                        tblFactorTotalPrice =
                                            MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblBforoosh.Rows[i]["pk"]);

                                        d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblBforoosh.Rows[i]["takhfifPriceAll"]) / 100;

                                        tblFactorTotalPrice.Dispose();
                                    }
                                    else if (tblBforoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        d1 = Convert.ToDouble(tblBforoosh.Rows[i]["takhfifPriceAll"]);
                                    }

                                    ProgressBar1.Value = i;
                                    DataRow row = tbl.NewRow();
                                    row["pk"] = Convert.ToInt64(tblBforoosh.Rows[i]["pk"]);
                                    row["sanadNo"] = tblBforoosh.Rows[i]["code"].ToString();
                                    row["date"] = tblBforoosh.Rows[i]["date"].ToString();
                                    row["time"] = tblBforoosh.Rows[i]["time"].ToString();
                                    row["description"] = "تخفیف فاکتور برگشت از فروش شماره " + tblBforoosh.Rows[i]["code"].ToString();
                                    row["uniqPrice"] = "0";
                                    row["bedehkar"] = Math.Round(d1);
                                    row["bestankar"] = 0;
                                    row["mandeh"] = 0;
                                    row["source"] = "bforoosh";
                                    row["baseCode"] = "";
                                    tbl.Rows.Add(row);
                                }
                            }
                        }

                        tblBforoosh.Dispose();
                    }
                }
                ////10. Bkhadamat Carfix TakhfifPriceAll
                if (PublicVars.kharidPriceAccess)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblBkhadamatC1 = new DataTable();
                        // Section 10 does the same header-level takhfif pass for bkhadamatcarfix,
                        // again as bedehkar rows.
                        tblBkhadamatC1 = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBkhadamatC1.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBkhadamatC1.Rows.Count;
                            for (i = 0; i < tblBkhadamatC1.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblBkhadamatC1.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double d1 = 0;
                                    if (tblBkhadamatC1.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblFactorTotalPrice = new DataTable();
                                        tblFactorTotalPrice =
                                            MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblBkhadamatC1.Rows[i]["pk"]);

                                        // Example as in section 9: a line sum of 80,000 with
                                        // takhfifPriceAll 10 gives 8,000.
                                        d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblBkhadamatC1.Rows[i]["takhfifPriceAll"]) / 100;

                                        tblFactorTotalPrice.Dispose();
                                    }
                                    else if (tblBkhadamatC1.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        d1 = Convert.ToDouble(tblBkhadamatC1.Rows[i]["takhfifPriceAll"]);
                                    }

                                    ProgressBar1.Value = i;
                                    DataRow row = tbl.NewRow();
                                    row["pk"] = Convert.ToInt64(tblBkhadamatC1.Rows[i]["pk"]);
                                    row["sanadNo"] = tblBkhadamatC1.Rows[i]["code"].ToString();
                                    row["date"] = tblBkhadamatC1.Rows[i]["date"].ToString();
                                    row["time"] = tblBkhadamatC1.Rows[i]["time"].ToString();
                                    row["description"] = "تخفیف فاکتور برگشت خدمات شماره  " + tblBkhadamatC1.Rows[i]["code"].ToString();
                                    row["uniqPrice"] = Math.Round(d1);
                                    row["bedehkar"] = Math.Round(d1);
                                    row["bestankar"] = 0;
                                    row["mandeh"] = 0;
                                    row["source"] = "bkhadamatcarfix";
                                    row["baseCode"] = tblBkhadamatC1.Rows[i]["baseCode"];
                                    tbl.Rows.Add(row);
                                }
                            }
                        }

                        tblBkhadamatC1.Dispose();
                    }
                    else if (viewMode == 2)
                    {
                        DataTable tblBkhadamatC1 = new DataTable();
                        // viewMode 2 version: uniqPrice "0" and empty baseCode, amount still
                        // rounded into bedehkar.
                        tblBkhadamatC1 = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + contactPK + "");

                        if (tblBkhadamatC1.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblBkhadamatC1.Rows.Count;
                            for (i = 0; i < tblBkhadamatC1.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblBkhadamatC1.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double d1 = 0;
                                    if (tblBkhadamatC1.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblFactorTotalPrice = new DataTable();
                                        tblFactorTotalPrice =
                                            MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblBkhadamatC1.Rows[i]["pk"]);

                                        d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblBkhadamatC1.Rows[i]["takhfifPriceAll"]) / 100;

                                        tblFactorTotalPrice.Dispose();
                                    }
                                    else if (tblBkhadamatC1.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        d1 = Convert.ToDouble(tblBkhadamatC1.Rows[i]["takhfifPriceAll"]);
                                    }

                                    ProgressBar1.Value = i;
                                    DataRow row = tbl.NewRow();
                                    row["pk"] = Convert.ToInt64(tblBkhadamatC1.Rows[i]["pk"]);
                                    row["sanadNo"] = tblBkhadamatC1.Rows[i]["code"].ToString();
                                    row["date"] = tblBkhadamatC1.Rows[i]["date"].ToString();
                                    row["time"] = tblBkhadamatC1.Rows[i]["time"].ToString();
                                    row["description"] = "تخفیف فاکتور برگشت خدمات شماره " + tblBkhadamatC1.Rows[i]["code"].ToString();
                                    row["uniqPrice"] = "0";
                                    row["bedehkar"] = Math.Round(d1);
                                    row["bestankar"] = 0;
                                    row["mandeh"] = 0;
                                    row["source"] = "bkhadamatcarfix";
                                    row["baseCode"] = "";
                                    tbl.Rows.Add(row);
                                }
                            }
                        }

                        tblBkhadamatC1.Dispose();
                    }
                }
                ////15. foroos
                if (viewMode == 1)
                {
                    DataTable tblForoosh = new DataTable();
                    // foroosh factors in viewMode 1 appear per body line; their header takhfif and
                    // afPrice come as separate rows in sections 13 and 16.
                    tblForoosh = MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'foroosh' and factorHeader.customerPK = " + contactPK + "");

                    if (tblForoosh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblForoosh.Rows.Count;
                        for (i = 0; i < tblForoosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblForoosh.Rows[i]["pk"]);
                            row["sanadNo"] = tblForoosh.Rows[i]["code"].ToString();
                            row["date"] = tblForoosh.Rows[i]["date"].ToString();
                            row["time"] = tblForoosh.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblForoosh.Rows[i]["unitPK"]);

                            row["description"] = "فروش تعداد " + (Convert.ToDouble(tblForoosh.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblForoosh.Rows[i]["littleUnitQuantity"])) + " " + tblForoosh.Rows[i]["name"] + " " + tblForoosh.Rows[i]["ashkhasName"];
                            row["uniqPrice"] = tblForoosh.Rows[i]["uniqPrice"];
                            // Each foroosh line's totalPrice3 goes to bedehkar.
                            row["bedehkar"] = Convert.ToDouble(tblForoosh.Rows[i]["totalPrice3"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "foroosh";
                            row["baseCode"] = tblForoosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblForoosh.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblForoosh = new DataTable();
                    // viewMode 2 groups foroosh lines per header and also keeps exPK, exType and
                    // afPrice, because the header row built below folds takhfif and afPrice into
                    // one amount.
                    tblForoosh =
                        MainAction.PublicSelect("select distinct expk,exType,factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'foroosh' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice,factorHeader.exType,factorHeader.exPK");

                    if (tblForoosh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblForoosh.Rows.Count;
                        for (i = 0; i < tblForoosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblForoosh.Rows[i]["pk"]);
                            row["sanadNo"] = tblForoosh.Rows[i]["code"].ToString();
                            row["date"] = tblForoosh.Rows[i]["date"].ToString();
                            row["time"] = tblForoosh.Rows[i]["time"].ToString();
                            var crmPeurase = string.Empty;
                            // A positive exPK with exType "crmShenavar" appends its number after "
                            // | " to the description.
                            if (Convert.ToInt64(tblForoosh.Rows[i]["exPK"]) > 0 && tblForoosh.Rows[i]["exType"].ToString() == "crmShenavar")
                            {
                                crmPeurase = " | جلسه شماره " + tblForoosh.Rows[i]["exPK"].ToString();
                            }

                            // The trailing space left when crmPeurase is empty is removed by the
                            // Trim on the next line.
                            row["description"] = "فروش " + tblForoosh.Rows[i]["headerDescription"].ToString() + " " + tblForoosh.Rows[i]["ashkhasName"] + " " + crmPeurase;
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            double takhfif1 = 0;
                            // takhfifTypeAll "1" takes takhfifPriceAll as an amount; "2" takes it
                            // as a percent of the summed lines; any other value leaves takhfif1 at
                            // 0.
                            if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfif1 = Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]);
                            }

                            if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                takhfif1 = Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblForoosh.Rows[i]["totalPrice"]) / 100;
                            }

                            // Worked case: totalPrice 1,000,000, type "2" with 10 gives takhfif1
                            // 100,000; afPrice 90,000 then yields Math.Round(1,000,000 − 100,000 +
                            // 90,000) = 990,000 in bedehkar. Sections 13 and 16 run only in
                            // viewMode 1, so these amounts are not added twice.
                            row["bedehkar"] = Math.Round(Convert.ToDouble(tblForoosh.Rows[i]["totalPrice"]) - takhfif1 + Convert.ToDouble(tblForoosh.Rows[i]["afPrice"]));
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "foroosh";
                            row["baseCode"] = tblForoosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblForoosh.Dispose();
                }
                ////11. Foroosh inPishNevis
                if (viewMode == 1)
                {
                    DataTable tblForoosh = new DataTable();
                    // pishfactorforoosh and pishfactorquick factors are listed per line in
                    // viewMode 1.
                    tblForoosh = MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'pishfactorforoosh' or factorType = 'pishfactorquick') and factorHeader.customerPK = " + contactPK + "");

                    if (tblForoosh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblForoosh.Rows.Count;
                        for (i = 0; i < tblForoosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblForoosh.Rows[i]["pk"]);
                            row["sanadNo"] = tblForoosh.Rows[i]["code"].ToString();
                            row["date"] = tblForoosh.Rows[i]["date"].ToString();
                            row["time"] = tblForoosh.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblForoosh.Rows[i]["unitPK"]);

                            row["description"] = "پیش فاکتور فروش تعداد " + (Convert.ToDouble(tblForoosh.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblForoosh.Rows[i]["littleUnitQuantity"])) + " " + tblForoosh.Rows[i]["name"] + " " + tblForoosh.Rows[i]["ashkhasName"];
                            row["uniqPrice"] = tblForoosh.Rows[i]["uniqPrice"];
                            // Both amounts are 0, so these rows appear in the grid but leave the
                            // mandeh value unchanged: the loop adds bestankar 0 when bedehkar is
                            // not above zero.
                            row["bedehkar"] = 0;
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            // source is the row's own factorType, so it reads "pishfactorforoosh"
                            // or "pishfactorquick".
                            row["source"] = tblForoosh.Rows[i]["factorType"].ToString();
                            row["baseCode"] = tblForoosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblForoosh.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblForoosh = new DataTable();
                    // viewMode 2 groups the same factor types per header and also keeps
                    // relatedFactor and factorType for the description and source.
                    tblForoosh =
                        MainAction.PublicSelect("select distinct relatedFactor,exPK,exType,factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.factorType,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'pishfactorforoosh' or factorType = 'pishfactorquick') and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice,factorHeader.exPK,factorHeader.exType,relatedFactor,factorHeader.factorType");

                    if (tblForoosh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblForoosh.Rows.Count;
                        for (i = 0; i < tblForoosh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblForoosh.Rows[i]["pk"]);
                            row["sanadNo"] = tblForoosh.Rows[i]["code"].ToString();
                            row["date"] = tblForoosh.Rows[i]["date"].ToString();
                            row["time"] = tblForoosh.Rows[i]["time"].ToString();
                            var TableTransmit = string.Empty;
                            if (tblForoosh.Rows[i]["relatedFactor"].ToString() != string.Empty)
                            {
                                // relatedFactor is split on '#'. Each non-empty piece is split on
                                // '-', its first part goes to GetFactorType and its third part is
                                // shown as the number; a value "A-B-C#" yields one segment and the
                                // trailing empty piece is skipped.
                                string[] str1 = tblForoosh.Rows[i]["relatedFactor"].ToString().Split('#');
                                if (str1.Length > 0)
                                {
                                    int ii1 = 0;
                                    for (ii1 = 0; ii1 < str1.Length; ii1++)
                                    {
                                        if (str1[ii1] != string.Empty)
                                        {
                                            string[] str2 = str1[ii1].Split('-');
                                            if (str2.Length > 0)
                                            {
                                                string pT = Public.Class1.GetFactorType(str2[0]);
                                                // str2[2] needs at least three '-' separated parts
                                                // in the piece; fewer throw and the outer catch ends
                                                // the load.
                                                TableTransmit += " | تبدیل به " + pT + " شماره " + str2[2];
                                            }
                                        }
                                    }
                                }
                            }
                            var cP = string.Empty;
                            if (Convert.ToInt64(tblForoosh.Rows[i]["exPK"]) > 0 && tblForoosh.Rows[i]["exType"].ToString() == "crmShenavar")
                            {
                                cP = " | جلسه شماره " + tblForoosh.Rows[i]["exPK"].ToString();
                            }

                            // Order of parts: fixed prefix, headerDescription, ashkhasName, then
                            // the crmShenavar suffix and every conversion segment.
                            row["description"] = "پیش فاکتور فروش " + tblForoosh.Rows[i]["headerDescription"].ToString() + " " + tblForoosh.Rows[i]["ashkhasName"] + cP + TableTransmit;
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            double taf1 = 0;
                            if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                taf1 = Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]);
                            }

                            if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                taf1 = Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblForoosh.Rows[i]["totalPrice"]) / 100;
                            }

                            // As in viewMode 1, these rows carry zero amounts in both columns.
                            row["bedehkar"] = 0;
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = tblForoosh.Rows[i]["factorType"].ToString();
                            row["baseCode"] = tblForoosh.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblForoosh.Dispose();
                }
                //12. savez
                if (viewMode == 1)
                {
                    DataTable tblOrder = new DataTable();
                    // order factors in viewMode 1, per body line; these are the only rows that
                    // fill exType and exPK in tbl.
                    tblOrder = MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'order' and factorHeader.customerPK = " + contactPK + "");

                    if (tblOrder.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblOrder.Rows.Count;
                        for (i = 0; i < tblOrder.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblOrder.Rows[i]["pk"]);
                            row["sanadNo"] = tblOrder.Rows[i]["code"].ToString();
                            row["date"] = tblOrder.Rows[i]["date"].ToString();
                            row["time"] = tblOrder.Rows[i]["time"].ToString();

                            row["exType"] = tblOrder.Rows[i]["exType"].ToString();
                            // Convert.ToInt64 needs a non-null exPK; DBNull there throws and the
                            // outer catch ends the load.
                            row["exPK"] = Convert.ToInt64(tblOrder.Rows[i]["exPK"]);

                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblOrder.Rows[i]["unitPK"]);

                            // Quantity as in the other product sections, then product name and
                            // ashkhasName.
                            row["description"] = "سفارش تعداد " + (Convert.ToDouble(tblOrder.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblOrder.Rows[i]["littleUnitQuantity"])) + " " + tblOrder.Rows[i]["name"] + " " + tblOrder.Rows[i]["ashkhasName"];
                            row["uniqPrice"] = tblOrder.Rows[i]["uniqPrice"];
                            // order rows, like pishfactor rows, have zero amounts and do not
                            // change mandeh.
                            row["bedehkar"] = 0;
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "order";
                            row["baseCode"] = tblOrder.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblOrder.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblOrder = new DataTable();
                    // viewMode 2 groups order lines per header and builds the same conversion and
                    // crmShenavar suffixes as the pishfactor section.
                    tblOrder =
                        MainAction.PublicSelect("select distinct relatedFactor,exPK,exType,factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'order' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice,factorHeader.exPK,factorHeader.exType,relatedFactor");

                    if (tblOrder.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblOrder.Rows.Count;
                        for (i = 0; i < tblOrder.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblOrder.Rows[i]["pk"]);
                            row["sanadNo"] = tblOrder.Rows[i]["code"].ToString();
                            row["date"] = tblOrder.Rows[i]["date"].ToString();
                            row["time"] = tblOrder.Rows[i]["time"].ToString();

                            // exType and exPK are copied in viewMode 2 as well, so both modes keep
                            // them for order rows.
                            row["exType"] = tblOrder.Rows[i]["exType"].ToString();
                            row["exPK"] = Convert.ToInt64(tblOrder.Rows[i]["exPK"]);

                            var TableTransmit = string.Empty;
                            if (tblOrder.Rows[i]["relatedFactor"].ToString() != string.Empty)
                            {
                                string[] str1 = tblOrder.Rows[i]["relatedFactor"].ToString().Split('#');
                                if (str1.Length > 0)
                                {
                                    int ii1 = 0;
                                    for (ii1 = 0; ii1 < str1.Length; ii1++)
                                    {
                                        if (str1[ii1] != string.Empty)
                                        {
                                            string[] str2 = str1[ii1].Split('-');
                                            if (str2.Length > 0)
                                            {
                                                string pT = Public.Class1.GetFactorType(str2[0]);
                                                // Each conversion segment adds " | ", a fixed word,
                                                // the GetFactorType result, another fixed word and
                                                // the third '-' part; a piece with fewer than three
                                                // parts throws.
                                                TableTransmit += " | تبدیل به " + pT + " شماره " + str2[2];
                                            }
                                        }
                                    }
                                }
                            }
                            var cP = string.Empty;
                            if (Convert.ToInt64(tblOrder.Rows[i]["exPK"]) > 0 && tblOrder.Rows[i]["exType"].ToString() == "crmShenavar")
                            {
                                cP = " | جلسه شماره " + tblOrder.Rows[i]["exPK"].ToString();
                            }

                            row["description"] = "سفارش کالا  " + tblOrder.Rows[i]["headerDescription"].ToString() + " " + tblOrder.Rows[i]["ashkhasName"] + cP + TableTransmit;
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            double taf1 = 0;
                            if (tblOrder.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                taf1 = Convert.ToDouble(tblOrder.Rows[i]["takhfifPriceAll"]);
                            }

                            if (tblOrder.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                taf1 = Convert.ToDouble(tblOrder.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblOrder.Rows[i]["totalPrice"]) / 100;
                            }

                            row["bedehkar"] = 0;
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "order";
                            row["baseCode"] = tblOrder.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblOrder.Dispose();
                }
                ////12.1 sandoq
                if (viewMode == 1)
                {
                    DataTable tblSandoq = new DataTable();
                    // sandoq factors per line in viewMode 1; the description uses the same prefix
                    // as foroosh lines, while the source is "sandoq".
                    tblSandoq = MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'sandoq' and factorHeader.customerPK = " + contactPK + "");

                    if (tblSandoq.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblSandoq.Rows.Count;
                        for (i = 0; i < tblSandoq.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblSandoq.Rows[i]["pk"]);
                            row["sanadNo"] = tblSandoq.Rows[i]["code"].ToString();
                            row["date"] = tblSandoq.Rows[i]["date"].ToString();
                            row["time"] = tblSandoq.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblSandoq.Rows[i]["unitPK"]);

                            row["description"] = "فروش تعداد " + (Convert.ToDouble(tblSandoq.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblSandoq.Rows[i]["littleUnitQuantity"])) + " " + tblSandoq.Rows[i]["name"] + " " + tblSandoq.Rows[i]["ashkhasName"];
                            row["uniqPrice"] = tblSandoq.Rows[i]["uniqPrice"];
                            // Each line's totalPrice3 goes to bedehkar; header takhfif is handled
                            // in section 13, which also reads sandoq headers.
                            row["bedehkar"] = Convert.ToDouble(tblSandoq.Rows[i]["totalPrice3"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "sandoq";
                            row["baseCode"] = tblSandoq.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblSandoq.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblSandoq = new DataTable();
                    // viewMode 2 groups sandoq lines per header with takhfif fields and afPrice.
                    tblSandoq =
                        MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.afPrice,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'sandoq' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");

                    if (tblSandoq.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblSandoq.Rows.Count;
                        for (i = 0; i < tblSandoq.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblSandoq.Rows[i]["pk"]);
                            row["sanadNo"] = tblSandoq.Rows[i]["code"].ToString();
                            row["date"] = tblSandoq.Rows[i]["date"].ToString();
                            row["time"] = tblSandoq.Rows[i]["time"].ToString();
                            row["description"] = "فروش " + tblSandoq.Rows[i]["headerDescription"].ToString() + " " + tblSandoq.Rows[i]["ashkhasName"];
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            double takhfif1 = 0;
                            if (tblSandoq.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfif1 = Convert.ToDouble(tblSandoq.Rows[i]["takhfifPriceAll"]);
                            }

                            if (tblSandoq.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                takhfif1 = Convert.ToDouble(tblSandoq.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblSandoq.Rows[i]["totalPrice"]) / 100;
                            }

                            // Same formula as foroosh viewMode 2 but without Math.Round: 300,000
                            // with a 1,000 type "1" takhfif and afPrice 27,000 gives 326,000, and
                            // fractional results stay fractional.
                            row["bedehkar"] = Convert.ToDouble(tblSandoq.Rows[i]["totalPrice"]) - takhfif1 + Convert.ToDouble(tblSandoq.Rows[i]["afPrice"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "sandoq";
                            row["baseCode"] = tblSandoq.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblSandoq.Dispose();
                }
                ////13. Foroosh TakhfifPriceAll
                if (viewMode == 1)
                {
                    DataTable tblForoosh = new DataTable();
                    // Section 13 runs only in viewMode 1 and reads foroosh and sandoq headers
                    // together, turning each header takhfif into its own bestankar row.
                    tblForoosh = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'foroosh' or factorType = 'sandoq') and factorHeader.customerPK = " + contactPK + "");

                    if (tblForoosh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblForoosh.Rows.Count;
                        for (i = 0; i < tblForoosh.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblForoosh.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;
                                if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblForoosh.Rows[i]["pk"]);

                                    // Percent case: lines summing 450,000 with takhfifPriceAll 2
                                    // give 9,000.
                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblForoosh.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblForoosh.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblForoosh.Rows[i]["pk"]);
                                row["sanadNo"] = tblForoosh.Rows[i]["code"].ToString();
                                row["date"] = tblForoosh.Rows[i]["date"].ToString();
                                row["time"] = tblForoosh.Rows[i]["time"].ToString();
                                row["description"] = "تخفیف فاکتور فروش شماره  " + tblForoosh.Rows[i]["code"].ToString();
                                row["uniqPrice"] = Math.Round(d1);
                                row["bedehkar"] = 0;
                                // Here the rounded takhfif goes to bestankar, the opposite side of
                                // the foroosh line rows in bedehkar.
                                row["bestankar"] = Math.Round(d1);
                                row["mandeh"] = 0;
                                row["source"] = "foroosh";
                                row["baseCode"] = tblForoosh.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblForoosh.Dispose();
                }
                ////15.4 Carfix
                if (viewMode == 1)
                {
                    DataTable tblCarfix = new DataTable();
                    // carfix factors in viewMode 1, per line; recordType "factor" and "khadamat"
                    // build two description forms, and any other recordType adds no row.
                    tblCarfix = MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK + "");

                    if (tblCarfix.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblCarfix.Rows.Count;
                        for (i = 0; i < tblCarfix.Rows.Count; i++)
                        {
                            if (tblCarfix.Rows[i]["recordType"].ToString() == "factor")
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblCarfix.Rows[i]["pk"]);
                                row["sanadNo"] = tblCarfix.Rows[i]["code"].ToString();
                                row["date"] = tblCarfix.Rows[i]["date"].ToString();
                                row["time"] = tblCarfix.Rows[i]["time"].ToString();
                                DataTable tblUnit = new DataTable();
                                tblUnit =
                                    MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblCarfix.Rows[i]["unitPK"]);

                                // "factor" lines show bigUnitQuantity × littleScale +
                                // littleUnitQuantity, as in the product sections, without
                                // ashkhasName.
                                row["description"] = "فروش تعداد " + (Convert.ToDouble(tblCarfix.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblCarfix.Rows[i]["littleUnitQuantity"])) + " " + tblCarfix.Rows[i]["name"];
                                row["uniqPrice"] = tblCarfix.Rows[i]["uniqPrice"];
                                row["bedehkar"] = Convert.ToDouble(tblCarfix.Rows[i]["totalPrice3"]);
                                row["bestankar"] = 0;
                                row["mandeh"] = 0;
                                row["source"] = "carfix";
                                row["baseCode"] = tblCarfix.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);

                                tblUnit.Dispose();
                            }

                            if (tblCarfix.Rows[i]["recordType"].ToString() == "khadamat")
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblCarfix.Rows[i]["pk"]);
                                row["sanadNo"] = tblCarfix.Rows[i]["code"].ToString();
                                row["date"] = tblCarfix.Rows[i]["date"].ToString();
                                row["time"] = tblCarfix.Rows[i]["time"].ToString();
                                // "khadamat" lines show the name and littleUnitQuantity only, with
                                // no productsScale lookup.
                                row["description"] = "ارائه خدمات " + tblCarfix.Rows[i]["name"] + " به تعداد " + Convert.ToDouble(tblCarfix.Rows[i]["littleUnitQuantity"]);
                                row["uniqPrice"] = tblCarfix.Rows[i]["uniqPrice"];
                                row["bedehkar"] = Convert.ToDouble(tblCarfix.Rows[i]["totalPrice3"]);
                                row["bestankar"] = 0;
                                row["mandeh"] = 0;
                                row["source"] = "carfix";
                                row["baseCode"] = tblCarfix.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblCarfix.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblCarfix = new DataTable();
                    // viewMode 2 groups carfix lines per header and keeps afPrice for the amount
                    // below.
                    tblCarfix =
                        MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.afPrice,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.afPrice");

                    if (tblCarfix.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblCarfix.Rows.Count;
                        for (i = 0; i < tblCarfix.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblCarfix.Rows[i]["pk"]);
                            row["sanadNo"] = tblCarfix.Rows[i]["code"].ToString();
                            row["date"] = tblCarfix.Rows[i]["date"].ToString();
                            row["time"] = tblCarfix.Rows[i]["time"].ToString();
                            row["description"] = "فاکتور تعمیرگاه خودرو";
                            row["uniqPrice"] = "0";
                            // bedehkar is the line sum plus afPrice, for example 500,000 + 45,000
                            // = 545,000; takhfif is not folded in here but added as a separate row
                            // by section 15.1 in this mode as well.
                            row["bedehkar"] = Convert.ToDouble(tblCarfix.Rows[i]["totalPrice"]) + Convert.ToDouble(tblCarfix.Rows[i]["afPrice"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "carfix";
                            row["baseCode"] = tblCarfix.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblCarfix.Dispose();
                }
                ////15.1 Carfix TakhfifPriceAll
                if (viewMode == 1)
                {
                    DataTable tblCarfix = new DataTable();
                    // Section 15.1 turns carfix header takhfif into separate bestankar rows in
                    // both view modes.
                    tblCarfix = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK + "");

                    if (tblCarfix.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblCarfix.Rows.Count;
                        for (i = 0; i < tblCarfix.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblCarfix.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;
                                if (tblCarfix.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblCarfix.Rows[i]["pk"]);

                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblCarfix.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblCarfix.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblCarfix.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblCarfix.Rows[i]["pk"]);
                                row["sanadNo"] = tblCarfix.Rows[i]["code"].ToString();
                                row["date"] = tblCarfix.Rows[i]["date"].ToString();
                                row["time"] = tblCarfix.Rows[i]["time"].ToString();
                                // The description uses the same prefix as foroosh takhfif rows;
                                // only the source "carfix" marks them apart.
                                row["description"] = "تخفیف فاکتور فروش شماره  " + tblCarfix.Rows[i]["code"].ToString();
                                row["uniqPrice"] = Math.Round(d1);
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(d1);
                                row["mandeh"] = 0;
                                row["source"] = "carfix";
                                row["baseCode"] = tblCarfix.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblCarfix.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblCarfix = new DataTable();
                    // viewMode 2 version: uniqPrice "0" and empty baseCode, the amount is still
                    // rounded into bestankar.
                    tblCarfix = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'carfix' and factorHeader.customerPK = " + contactPK + "");

                    if (tblCarfix.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblCarfix.Rows.Count;
                        for (i = 0; i < tblCarfix.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblCarfix.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;
                                if (tblCarfix.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblCarfix.Rows[i]["pk"]);

                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblCarfix.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblCarfix.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblCarfix.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblCarfix.Rows[i]["pk"]);
                                row["sanadNo"] = tblCarfix.Rows[i]["code"].ToString();
                                row["date"] = tblCarfix.Rows[i]["date"].ToString();
                                row["time"] = tblCarfix.Rows[i]["time"].ToString();
                                row["description"] = "تخفیف فاکتور فروش شماره " + tblCarfix.Rows[i]["code"].ToString();
                                row["uniqPrice"] = "0";
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(d1);
                                row["mandeh"] = 0;
                                row["source"] = "carfix";
                                row["baseCode"] = "";
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblCarfix.Dispose();
                }
                ////16. Foroosh ArzeshAfzoodan
                if (viewMode == 1)
                {
                    DataTable tblFaroosh1 = new DataTable();
                    // Section 16 runs only in viewMode 1: for foroosh, sandoq, bkharid, carfix and
                    // pamani headers with aftypeAll above zero, the rounded afPrice becomes a
                    // bedehkar row.
                    tblFaroosh1 = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'foroosh' or factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'carfix' or factorType = 'pamani') and factorHeader.customerPK = " + contactPK + "");

                    if (tblFaroosh1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblFaroosh1.Rows.Count;
                        for (i = 0; i < tblFaroosh1.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblFaroosh1.Rows[i]["aftypeAll"]) > 0)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblFaroosh1.Rows[i]["pk"]);
                                row["sanadNo"] = tblFaroosh1.Rows[i]["code"].ToString();
                                row["date"] = tblFaroosh1.Rows[i]["date"].ToString();
                                row["time"] = tblFaroosh1.Rows[i]["time"].ToString();
                                row["description"] = "ارزش افزوده فاکتور شماره  " + tblFaroosh1.Rows[i]["code"].ToString();
                                row["uniqPrice"] = Math.Round(Convert.ToDouble(tblFaroosh1.Rows[i]["afPrice"]));
                                row["bedehkar"] = Math.Round(Convert.ToDouble(tblFaroosh1.Rows[i]["afPrice"]));
                                row["bestankar"] = 0;
                                row["mandeh"] = 0;
                                // Every row here is marked "foroosh", whatever the header's
                                // factorType.
                                row["source"] = "foroosh";
                                row["baseCode"] = tblFaroosh1.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblFaroosh1.Dispose();
                }
                ////17 Kharid Af
                if (viewMode == 1)
                {
                    DataTable tblKharid = new DataTable();
                    // Section 17 is the viewMode 1 counterpart for kharid, bforoosh and damani
                    // headers: the rounded afPrice goes to bestankar.
                    tblKharid = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'kharid' or factorType = 'bforoosh' or factorType = 'damani') and factorHeader.customerPK = " + contactPK + "");

                    if (tblKharid.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblKharid.Rows.Count;
                        for (i = 0; i < tblKharid.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblKharid.Rows[i]["aftypeAll"]) > 0)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);
                                row["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                row["date"] = tblKharid.Rows[i]["date"].ToString();
                                row["time"] = tblKharid.Rows[i]["time"].ToString();
                                row["description"] = "ارزش افزوده فاکتور شماره  " + tblKharid.Rows[i]["code"].ToString();
                                row["uniqPrice"] = Math.Round(Convert.ToDouble(tblKharid.Rows[i]["afPrice"]));
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(Convert.ToDouble(tblKharid.Rows[i]["afPrice"]));
                                row["mandeh"] = 0;
                                // These rows are also marked "foroosh" even though the headers are
                                // kharid, bforoosh or damani.
                                row["source"] = "foroosh";
                                row["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblKharid.Dispose();
                }
                ////18. hazineh
                if (viewMode == 1)
                {
                    DataTable tblHazineh = new DataTable();
                    // Section 18 takes any factorType except pishfactorforoosh with hazinehPrice >
                    // 0 and hazinehType > 0; unlike most sections it has no factorType list and no
                    // join to lines.
                    tblHazineh = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorHeader.customerPK = " + contactPK + " and factorType <> 'pishfactorforoosh' and hazinehPrice > 0 and hazinehType > 0");

                    if (tblHazineh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblHazineh.Rows.Count;
                        for (i = 0; i < tblHazineh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblHazineh.Rows[i]["pk"]);
                            row["sanadNo"] = tblHazineh.Rows[i]["code"].ToString();
                            row["date"] = tblHazineh.Rows[i]["date"].ToString();
                            row["time"] = tblHazineh.Rows[i]["time"].ToString();
                            row["description"] = "هزینه " + tblHazineh.Rows[i]["hazinehDescription"] + " بر فاکتور شماره  " + tblHazineh.Rows[i]["code"];
                            row["uniqPrice"] = Math.Round(Convert.ToDouble(tblHazineh.Rows[i]["hazinehPrice"]));
                            // foroosh, bkharid, carfix and pamani put the rounded hazinehPrice in
                            // bedehkar; every other type, such as kharid, bforoosh, damani or
                            // sandoq, puts it in bestankar.
                            if (tblHazineh.Rows[i]["factorType"].ToString() == "foroosh" || tblHazineh.Rows[i]["factorType"].ToString() == "bkharid" || tblHazineh.Rows[i]["factorType"].ToString() == "carfix" || tblHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                row["bedehkar"] = Math.Round(Convert.ToDouble(tblHazineh.Rows[i]["hazinehPrice"]));
                                row["bestankar"] = 0;
                            }
                            else
                            {
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(Convert.ToDouble(tblHazineh.Rows[i]["hazinehPrice"]));
                            }
                            row["mandeh"] = 0;
                            // source is set only for the types named in the chain below; types
                            // with no branch, such as carfix or sandoq, keep source DBNull, which
                            // the grid later shows as empty text.
                            if (tblHazineh.Rows[i]["factorType"].ToString() == "foroosh")
                            {
                                row["source"] = "foroosh";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "kharid")
                            {
                                row["source"] = "kharid";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "bforoosh")
                            {
                                row["source"] = "bforoosh";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "bkharid")
                            {
                                row["source"] = "bkharid";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                row["source"] = "pamani";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "damani")
                            {
                                row["source"] = "damani";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                row["source"] = "pishfactorforoosh";
                            }

                            row["baseCode"] = tblHazineh.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblHazineh.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblHazineh = new DataTable();
                    // viewMode 2 repeats the same query and side choice with uniqPrice "0" and
                    // empty baseCode.
                    tblHazineh = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorHeader.customerPK = " + contactPK + " and factorType <> 'pishfactorforoosh' and hazinehPrice > 0 and hazinehType > 0");

                    if (tblHazineh.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblHazineh.Rows.Count;
                        for (i = 0; i < tblHazineh.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblHazineh.Rows[i]["pk"]);
                            row["sanadNo"] = tblHazineh.Rows[i]["code"].ToString();
                            row["date"] = tblHazineh.Rows[i]["date"].ToString();
                            row["time"] = tblHazineh.Rows[i]["time"].ToString();
                            row["description"] = "هزینه " + tblHazineh.Rows[i]["hazinehDescription"] + " بر فاکتور شماره  " + tblHazineh.Rows[i]["code"];
                            row["uniqPrice"] = "0";
                            // Same side selection as viewMode 1.
                            if (tblHazineh.Rows[i]["factorType"].ToString() == "foroosh" || tblHazineh.Rows[i]["factorType"].ToString() == "bkharid" || tblHazineh.Rows[i]["factorType"].ToString() == "carfix" || tblHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                row["bedehkar"] = Math.Round(Convert.ToDouble(tblHazineh.Rows[i]["hazinehPrice"]));
                                row["bestankar"] = 0;
                            }
                            else
                            {
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(Convert.ToDouble(tblHazineh.Rows[i]["hazinehPrice"]));
                            }
                            row["mandeh"] = 0;
                            // Same source chain as viewMode 1, so unmatched types again keep an
                            // empty source.
                            if (tblHazineh.Rows[i]["factorType"].ToString() == "foroosh")
                            {
                                row["source"] = "foroosh";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "kharid")
                            {
                                row["source"] = "kharid";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "bforoosh")
                            {
                                row["source"] = "bforoosh";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "bkharid")
                            {
                                row["source"] = "bkharid";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                row["source"] = "pamani";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "damani")
                            {
                                row["source"] = "damani";
                            }

                            if (tblHazineh.Rows[i]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                row["source"] = "pishfactorforoosh";
                            }

                            row["baseCode"] = "";
                            tbl.Rows.Add(row);
                        }
                    }

                    tblHazineh.Dispose();
                }
                ////19. Kharid
                if (PublicVars.kharidPriceAccess)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblKharid = new DataTable();
                        // With kharidPriceAccess, viewMode 1 lists kharid lines; the alias pins
                        // bodyTakhfifPrice to factorBody.takhfifPrice.
                        tblKharid = MainAction.PublicSelect("select *,factorBody.takhfifPrice as bodyTakhfifPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + "");

                        if (tblKharid.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblKharid.Rows.Count;
                            for (i = 0; i < tblKharid.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);
                                row["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                row["date"] = tblKharid.Rows[i]["date"].ToString();
                                row["time"] = tblKharid.Rows[i]["time"].ToString();
                                DataTable tblUnit = new DataTable();
                                tblUnit =
                                    MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblKharid.Rows[i]["unitPK"]);

                                // A line with bodyTakhfifPrice above zero gets a fixed suffix
                                // after the product name; otherwise the same description is built
                                // without it.
                                if (Convert.ToDouble(tblKharid.Rows[i]["bodyTakhfifPrice"]) > 0)
                                {
                                    row["description"] = "خرید تعداد " + (Convert.ToDouble(tblKharid.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblKharid.Rows[i]["littleUnitQuantity"])) + " " + tblKharid.Rows[i]["name"] + "-تخفیف دارد" + " " + tblKharid.Rows[i]["ashkhasName"];
                                }
                                else
                                {
                                    row["description"] = "خرید تعداد " + (Convert.ToDouble(tblKharid.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblKharid.Rows[i]["littleUnitQuantity"])) + " " + tblKharid.Rows[i]["name"] + " " + tblKharid.Rows[i]["ashkhasName"];
                                }
                                row["uniqPrice"] = tblKharid.Rows[i]["uniqPrice"];
                                row["bedehkar"] = 0;
                                // Each kharid line's totalPrice3 goes to bestankar.
                                row["bestankar"] = Convert.ToDouble(tblKharid.Rows[i]["totalPrice3"]);
                                row["mandeh"] = 0;
                                row["source"] = "kharid";
                                row["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);

                                tblUnit.Dispose();
                            }
                        }

                        tblKharid.Dispose();
                    }
                    else if (viewMode == 2)
                    {
                        DataTable tblKharid = new DataTable();
                        // viewMode 2 groups kharid lines per header with takhfif fields and
                        // afPrice.
                        tblKharid =
                            MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.takhfifTypeAll,factorHeader.afPrice,factorHeader.takhfifPriceAll,factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                            "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date, FactorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName,factorHeader.afPrice");

                        if (tblKharid.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblKharid.Rows.Count;
                            for (i = 0; i < tblKharid.Rows.Count; i++)
                            {
                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);
                                row["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                row["date"] = tblKharid.Rows[i]["date"].ToString();
                                row["time"] = tblKharid.Rows[i]["time"].ToString();
                                row["description"] = "خرید  " + tblKharid.Rows[i]["headerDescription"].ToString() + " " + tblKharid.Rows[i]["ashkhasName"];
                                row["description"] = row["description"].ToString().Trim();
                                row["uniqPrice"] = "0";
                                row["bedehkar"] = 0;
                                double takhfif1 = 0;
                                if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    takhfif1 = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]);
                                }

                                if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    takhfif1 = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(tblKharid.Rows[i]["totalPrice"]) / 100;
                                }

                                // bestankar is the line sum minus takhfif plus afPrice, not
                                // rounded: 400,000 with a type "2" takhfif of 5 gives 20,000, and
                                // afPrice 36,000 yields 416,000.
                                row["bestankar"] = Convert.ToDouble(tblKharid.Rows[i]["totalPrice"]) - takhfif1 + Convert.ToDouble(tblKharid.Rows[i]["afPrice"]);
                                row["mandeh"] = 0;
                                row["source"] = "kharid";
                                row["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }

                        tblKharid.Dispose();
                    }
                }
                else
                {
                    // Without kharidPriceAccess, and in any viewMode, kharid lines add no rows;
                    // their totalPrice3 is only summed into totalKharid for the summary row in
                    // section 25.
                    DataTable tblKharid = new DataTable();
                    tblKharid = MainAction.PublicSelect("select *,factorBody.takhfifPrice as bodyTakhfifPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + "");

                    if (tblKharid.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblKharid.Rows.Count;
                        for (i = 0; i < tblKharid.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            // For example lines of 100,000 and 250,000 leave totalKharid at
                            // 350,000.
                            totalKharid += Convert.ToDouble(tblKharid.Rows[i]["totalPrice3"]);
                        }
                    }

                    tblKharid.Dispose();
                }
                ////20. Kharid TakhfifPriceAll
                if (PublicVars.kharidPriceAccess)
                {
                    if (viewMode == 1)
                    {
                        DataTable tblKharid = new DataTable();
                        // With access, only viewMode 1 adds kharid header takhfif rows, in
                        // bedehkar; viewMode 2 already folded takhfif into the header row above.
                        tblKharid = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + "");

                        if (tblKharid.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            ProgressBar1.Maximum = tblKharid.Rows.Count;
                            for (i = 0; i < tblKharid.Rows.Count; i++)
                            {
                                if (Convert.ToInt64(tblKharid.Rows[i]["takhfiftypeAll"]) > 0)
                                {
                                    double d1 = 0;

                                    if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                    {
                                        DataTable tblFactorTotalPrice = new DataTable();
                                        tblFactorTotalPrice =
                                            MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblKharid.Rows[i]["pk"]);

                                        d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]) / 100;

                                        tblFactorTotalPrice.Dispose();
                                    }
                                    else if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                    {
                                        d1 = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]);
                                    }

                                    ProgressBar1.Value = i;
                                    DataRow row = tbl.NewRow();
                                    row["pk"] = Convert.ToInt64(tblKharid.Rows[i]["pk"]);
                                    row["sanadNo"] = tblKharid.Rows[i]["code"].ToString();
                                    row["date"] = tblKharid.Rows[i]["date"].ToString();
                                    row["time"] = tblKharid.Rows[i]["time"].ToString();
                                    row["description"] = "تخفیف فاکتور خرید شماره  " + tblKharid.Rows[i]["code"].ToString();
                                    row["uniqPrice"] = Math.Round(d1);
                                    // Rounded takhfif goes to both uniqPrice and bedehkar,
                                    // opposite to the kharid line rows in bestankar.
                                    row["bedehkar"] = Math.Round(d1);
                                    row["bestankar"] = 0;
                                    row["mandeh"] = 0;
                                    row["source"] = "kharid";
                                    row["baseCode"] = tblKharid.Rows[i]["baseCode"];
                                    tbl.Rows.Add(row);
                                }
                            }
                        }

                        tblKharid.Dispose();
                    }
                }
                else
                {
                    DataTable tblKharid = new DataTable();
                    // Without access, and in any viewMode, kharid header takhfif is only summed
                    // into totalTakhfifatTotalKharid.
                    tblKharid = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'kharid' and factorHeader.customerPK = " + contactPK + "");

                    if (tblKharid.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblKharid.Rows.Count;
                        for (i = 0; i < tblKharid.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblKharid.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;

                                if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblKharid.Rows[i]["pk"]);

                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblKharid.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblKharid.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                // Each takhfif is rounded before it is summed: 10,000.5 rounds to
                                // 10,000 and 2,499.5 to 2,500 under banker's rounding, so the sum
                                // is 12,500.
                                totalTakhfifatTotalKharid += Math.Round(d1);
                            }
                        }
                    }

                    tblKharid.Dispose();
                }
                ////21. Bargasht From Kharid
                if (viewMode == 1)
                {
                    DataTable tblB = new DataTable();
                    // Section 21 lists bkharid lines in viewMode 1 as bedehkar rows.
                    tblB =
                        MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK + "");

                    if (tblB.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblB.Rows.Count;
                        for (i = 0; i < tblB.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblB.Rows[i]["pk"]);
                            row["sanadNo"] = tblB.Rows[i]["code"].ToString();
                            row["date"] = tblB.Rows[i]["date"].ToString();
                            row["time"] = tblB.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblB.Rows[i]["unitPK"]);

                            row["description"] = "برگشت از خرید تعداد " + (Convert.ToDouble(tblB.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblB.Rows[i]["littleUnitQuantity"])) + " " + tblB.Rows[i]["name"] + " " + tblB.Rows[i]["ashkhasName"];
                            row["uniqPrice"] = tblB.Rows[i]["uniqPrice"];
                            // Each bkharid line's totalPrice3 goes to bedehkar, the opposite side
                            // of kharid lines.
                            row["bedehkar"] = Convert.ToDouble(tblB.Rows[i]["totalPrice3"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "bkharid";
                            row["baseCode"] = tblB.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblB.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblB = new DataTable();
                    // viewMode 2 groups bkharid lines per header; takhfif is not folded in because
                    // section 22 adds it in this mode too.
                    tblB =
                        MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date ,factorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll " +
                        ",factorHeader.description as headerDescription,factorHeader.ashkhasName,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.description,factorHeader.ashkhasName");

                    if (tblB.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblB.Rows.Count;
                        for (i = 0; i < tblB.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblB.Rows[i]["pk"]);
                            row["sanadNo"] = tblB.Rows[i]["code"].ToString();
                            row["date"] = tblB.Rows[i]["date"].ToString();
                            row["time"] = tblB.Rows[i]["time"].ToString();
                            row["description"] = "برگشت از خرید  " + tblB.Rows[i]["headerDescription"].ToString() + " " + tblB.Rows[i]["ashkhasName"];

                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            row["bedehkar"] = Convert.ToDouble(tblB.Rows[i]["totalPrice"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "bkharid";
                            row["baseCode"] = tblB.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblB.Dispose();
                }
                ////22. Bargasht From Kharid TakhfifPriceAll
                if (viewMode == 1)
                {
                    DataTable tblB = new DataTable();
                    // Section 22 turns bkharid header takhfif into bestankar rows in both view
                    // modes.
                    tblB = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK + "");

                    if (tblB.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblB.Rows.Count;
                        for (i = 0; i < tblB.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblB.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;
                                if (tblB.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblB.Rows[i]["pk"]);

                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblB.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblB.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblB.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblB.Rows[i]["pk"]);
                                row["sanadNo"] = tblB.Rows[i]["code"].ToString();
                                row["date"] = tblB.Rows[i]["date"].ToString();
                                row["time"] = tblB.Rows[i]["time"].ToString();
                                row["description"] = "تخفیف فاکتور برگشت از خرید شماره  " + tblB.Rows[i]["code"].ToString();
                                row["uniqPrice"] = Math.Round(d1);
                                row["bedehkar"] = 0;
                                // Rounded takhfif goes to bestankar, against the bkharid lines in
                                // bedehkar.
                                row["bestankar"] = Math.Round(d1);
                                row["mandeh"] = 0;
                                row["source"] = "bkharid";
                                row["baseCode"] = tblB.Rows[i]["baseCode"];
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblB.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblB = new DataTable();
                    // viewMode 2 version with uniqPrice "0" and empty baseCode.
                    tblB = MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'bkharid' and factorHeader.customerPK = " + contactPK + "");

                    if (tblB.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblB.Rows.Count;
                        for (i = 0; i < tblB.Rows.Count; i++)
                        {
                            if (Convert.ToInt64(tblB.Rows[i]["takhfiftypeAll"]) > 0)
                            {
                                double d1 = 0;
                                if (tblB.Rows[i]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable tblFactorTotalPrice = new DataTable();
                                    tblFactorTotalPrice =
                                        MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + tblB.Rows[i]["pk"]);

                                    d1 = Convert.ToDouble(tblFactorTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(tblB.Rows[i]["takhfifPriceAll"]) / 100;

                                    tblFactorTotalPrice.Dispose();
                                }
                                else if (tblB.Rows[i]["takhfifTypeAll"].ToString() == "1")
                                {
                                    d1 = Convert.ToDouble(tblB.Rows[i]["takhfifPriceAll"]);
                                }

                                ProgressBar1.Value = i;
                                DataRow row = tbl.NewRow();
                                row["pk"] = Convert.ToInt64(tblB.Rows[i]["pk"]);
                                row["sanadNo"] = tblB.Rows[i]["code"].ToString();
                                row["date"] = tblB.Rows[i]["date"].ToString();
                                row["time"] = tblB.Rows[i]["time"].ToString();
                                row["description"] = "تخفیف فاکتور برگشت از خرید شماره " + tblB.Rows[i]["code"].ToString();
                                row["uniqPrice"] = "0";
                                row["bedehkar"] = 0;
                                row["bestankar"] = Math.Round(d1);
                                row["mandeh"] = 0;
                                row["source"] = "bkharid";
                                row["baseCode"] = "";
                                tbl.Rows.Add(row);
                            }
                        }
                    }

                    tblB.Dispose();
                }
                ////23. pamani
                if (viewMode == 1)
                {
                    DataTable tblP = new DataTable();
                    // Section 23 lists pamani lines as bedehkar rows.
                    tblP =
                        MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'pamani') and factorHeader.customerPK = " + contactPK + "");

                    if (tblP.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblP.Rows.Count;
                        for (i = 0; i < tblP.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblP.Rows[i]["pk"]);
                            row["sanadNo"] = tblP.Rows[i]["code"].ToString();
                            row["date"] = tblP.Rows[i]["date"].ToString();
                            row["time"] = tblP.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblP.Rows[i]["unitPK"]);

                            // Quantity as in the other product sections, followed by the product
                            // name only.
                            row["description"] = "پرداخت کالای امانی - " + (Convert.ToDouble(tblP.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblP.Rows[i]["littleUnitQuantity"])) + " " + tblP.Rows[i]["name"];
                            row["uniqPrice"] = tblP.Rows[i]["uniqPrice"];
                            row["bedehkar"] = Convert.ToDouble(tblP.Rows[i]["totalPrice3"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "pamani";
                            row["baseCode"] = tblP.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblP.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblP = new DataTable();
                    // viewMode 2 groups pamani lines per header; the description uses
                    // headerDescription only.
                    tblP =
                        MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date ,factorHeader.time,factorHeader.description as headerDescription,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and (factorType = 'pamani') and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.description");

                    if (tblP.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblP.Rows.Count;
                        for (i = 0; i < tblP.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblP.Rows[i]["pk"]);
                            row["sanadNo"] = tblP.Rows[i]["code"].ToString();
                            row["date"] = tblP.Rows[i]["date"].ToString();
                            row["time"] = tblP.Rows[i]["time"].ToString();
                            row["description"] = "پرداخت کالای امانی " + tblP.Rows[i]["headerDescription"].ToString();
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            row["bedehkar"] = Convert.ToDouble(tblP.Rows[i]["totalPrice"]);
                            row["bestankar"] = 0;
                            row["mandeh"] = 0;
                            row["source"] = "pamani";
                            row["baseCode"] = tblP.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblP.Dispose();
                }
                ////24. damani
                if (viewMode == 1)
                {
                    DataTable tblD = new DataTable();
                    // Section 24 lists damani lines, the mirror of pamani: amounts go to
                    // bestankar.
                    tblD =
                        MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'damani' and factorHeader.customerPK = " + contactPK + "");

                    if (tblD.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblD.Rows.Count;
                        for (i = 0; i < tblD.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblD.Rows[i]["pk"]);
                            row["sanadNo"] = tblD.Rows[i]["code"].ToString();
                            row["date"] = tblD.Rows[i]["date"].ToString();
                            row["time"] = tblD.Rows[i]["time"].ToString();
                            DataTable tblUnit = new DataTable();
                            tblUnit =
                                MainAction.PublicSelect("select littleScale from productsScale where pk = " + tblD.Rows[i]["unitPK"]);

                            row["description"] = "دریافت کالای امانی - " + (Convert.ToDouble(tblD.Rows[i]["bigUnitQuantity"]) * Convert.ToDouble(tblUnit.Rows[0]["littleScale"]) + Convert.ToDouble(tblD.Rows[i]["littleUnitQuantity"])) + " " + tblD.Rows[i]["name"];
                            row["uniqPrice"] = tblD.Rows[i]["uniqPrice"];
                            row["bedehkar"] = 0;
                            row["bestankar"] = Convert.ToDouble(tblD.Rows[i]["totalPrice3"]);
                            row["mandeh"] = 0;
                            row["source"] = "damani";
                            row["baseCode"] = tblD.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);

                            tblUnit.Dispose();
                        }
                    }

                    tblD.Dispose();
                }
                else if (viewMode == 2)
                {
                    DataTable tblD = new DataTable();
                    // viewMode 2 groups damani lines per header with headerDescription only.
                    tblD =
                        MainAction.PublicSelect("select distinct factorHeader.basecode,factorHeader.pk,factorHeader.code,factorHeader.date,factorHeader.time ,factorHeader.description as headerDescription,sum(factorBody.totalPrice3) as totalPrice " +
                        "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >='" + firstDate + "' and factorHeader.date <= '" + secondDate + "' and factorType = 'damani' and factorHeader.customerPK = " + contactPK + " GROUP BY factorHeader.basecode,FactorHeader.pk, FactorHeader.code, FactorHeader.date,factorHeader.time,factorHeader.description");

                    if (tblD.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        ProgressBar1.Maximum = tblD.Rows.Count;
                        for (i = 0; i < tblD.Rows.Count; i++)
                        {
                            ProgressBar1.Value = i;
                            DataRow row = tbl.NewRow();
                            row["pk"] = Convert.ToInt64(tblD.Rows[i]["pk"]);
                            row["sanadNo"] = tblD.Rows[i]["code"].ToString();
                            row["date"] = tblD.Rows[i]["date"].ToString();
                            row["time"] = tblD.Rows[i]["time"].ToString();
                            row["description"] = "دریافت کالای امانی " + tblD.Rows[i]["headerDescription"].ToString();
                            row["description"] = row["description"].ToString().Trim();
                            row["uniqPrice"] = "0";
                            row["bedehkar"] = 0;
                            row["bestankar"] = Convert.ToDouble(tblD.Rows[i]["totalPrice"]);
                            row["mandeh"] = 0;
                            row["source"] = "damani";
                            row["baseCode"] = tblD.Rows[i]["baseCode"];
                            tbl.Rows.Add(row);
                        }
                    }

                    tblD.Dispose();
                }
                ////25 Total Kharid and TakhfifPriceAll
                if (!PublicVars.kharidPriceAccess)
                {
                    // Without kharidPriceAccess, the two kharid totals become two rows dated at
                    // this fpCode's datestart; Rows[0] requires a companyFP row for the fpCode.
                    DataTable tblcompanyFP = new DataTable();
                    tblcompanyFP =
                        MainAction.PublicSelect("select datestart from companyFP where code = " + PublicVars.fpCode + "");

                    DataRow row = tbl.NewRow();
                    row["pk"] = 0;
                    // sanadNo is a string column, so 0 is stored as "0".
                    row["sanadNo"] = 0;
                    row["uniqPrice"] = "0";
                    row["date"] = tblcompanyFP.Rows[0]["datestart"].ToString();
                    // Times "23:59:58" and "23:59:59" place the total row before the takhfif row
                    // when both share the same date text, and after rows on that date with earlier
                    // time text.
                    row["time"] = "23:59:58";
                    // totalKharid goes to bestankar like the kharid line rows it replaces, and the
                    // takhfif total goes to bedehkar on the second row.
                    row["bestankar"] = totalKharid;
                    row["bedehkar"] = 0;
                    row["description"] = "جمع فاکتورهای خرید";
                    row["mandeh"] = 0;
                    row["source"] = "";
                    row["baseCode"] = "";
                    tbl.Rows.Add(row);

                    DataRow row1 = tbl.NewRow();
                    row1["pk"] = 0;
                    row1["sanadNo"] = 0;
                    row1["uniqPrice"] = "0";
                    row1["date"] = tblcompanyFP.Rows[0]["datestart"].ToString();
                    row1["time"] = "23:59:59";
                    row1["bedehkar"] = totalTakhfifatTotalKharid;
                    row1["bestankar"] = 0;
                    row1["description"] = "جمع تخفیفات فاکتورهای خرید";
                    row1["mandeh"] = 0;
                    row1["source"] = "";
                    row1["baseCode"] = "";
                    tbl.Rows.Add(row1);

                    tblcompanyFP.Dispose();
                }

                // With no rows at all, grid1 stays as cleared above and the progress bar is not
                // hidden here.
                if (tbl.Rows.Count > 0)
                {
                    // All sort keys are string columns, so they compare as text: "10:00" sorts
                    // before "9:00" because "1" comes before "9".
                    tbl.DefaultView.Sort = "date,time,source,sanadNo,description";
                    if (viewMode == 2)
                    {
                        // ToTable(false) copies the rows in view order into a new table with the
                        // same columns and replaces the tbl field, so every later index read
                        // follows the sorted order. Only viewMode 1 or 2 reaches either branch;
                        // any other value keeps insertion order.
                        tbl = tbl.DefaultView.ToTable(false);
                    }
                    else if (viewMode == 1)
                    {
                        tbl = tbl.DefaultView.ToTable(false);
                    }
                    // Clearing again right before the fill drops any grid rows added since the
                    // clear at the start.
                    grid1.Rows.Clear();
                    // Adding tbl.Rows.Count empty rows at once keeps grid row i aligned with tbl
                    // row i, so each cell below is written by the same index.
                    grid1.Rows.Add(tbl.Rows.Count);
                    ProgressBar1.Maximum = tbl.Rows.Count;
                    for (i = 0; i < tbl.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        grid1["pk", i].Value = tbl.Rows[i]["pk"].ToString();
                        // pk1 is DBNull for every row except bank lines, and those rows show "0"
                        // in the grid.
                        if (tbl.Rows[i]["pk1"] == DBNull.Value)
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
                        // Each amount cell keeps the raw number text in Tag and the Class1.money
                        // text in Value; the mandeh loop and the menu that shows bestankar rows
                        // read the Tag, not the displayed text.
                        grid1["uniqPrice", i].Tag = tbl.Rows[i]["uniqPrice"].ToString();
                        grid1["uniqPrice", i].Value = Class1.money(tbl.Rows[i]["uniqPrice"].ToString());
                        grid1["bedehkar", i].Tag = tbl.Rows[i]["bedehkar"].ToString();
                        grid1["bedehkar", i].Value = Class1.money(tbl.Rows[i]["bedehkar"].ToString());
                        grid1["bestankar", i].Tag = tbl.Rows[i]["bestankar"].ToString();
                        grid1["bestankar", i].Value = Class1.money(tbl.Rows[i]["bestankar"].ToString());
                        grid1["source", i].Value = tbl.Rows[i]["source"].ToString();
                        grid1["exType", i].Value = tbl.Rows[i]["exType"].ToString();
                        // exType and exPK hold text only for order rows; other rows show empty
                        // text because DBNull.ToString is empty.
                        grid1["exPK", i].Value = tbl.Rows[i]["exPK"].ToString();
                    }

                    // calculate running balance (mandeh) for each row
                    double dMandeh = 0;
                    // mandeh is built over the grid rows in their sorted order, starting from 0; a
                    // row whose bedehkar is above zero subtracts it and any other row adds its
                    // bestankar, so a row with both amounts set only counts bedehkar.
                    ProgressBar1.Maximum = grid1.Rows.Count;
                    for (i = 0; i < grid1.Rows.Count; i++)
                    {
                        ProgressBar1.Value = i;
                        // The same firstDate test as at the start picks the branch; it does not
                        // change between rows, so one branch serves the whole loop.
                        if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDateHMS(firstDate)) > Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDateHMS("1300/01/01 00:00:00")))
                        {
                            // In this branch bedehkar is read through Math.Abs, so a stored −300
                            // is subtracted as 300; in the other branch a negative bedehkar falls
                            // through and adds bestankar instead.
                            if (Convert.ToDouble(System.Math.Abs(Convert.ToDouble(grid1["bedehkar", i].Tag))) > 0)
                            {
                                dMandeh -= Convert.ToDouble(System.Math.Abs(Convert.ToDouble(grid1["bedehkar", i].Tag)));
                            }
                            else
                            {
                                dMandeh += Convert.ToDouble(grid1["bestankar", i].Tag);
                            }
                        }
                        else
                        {
                            // Example over three rows: bedehkar 1,000 gives −1,000, bestankar 400
                            // gives −600, a row with both 0 leaves −600.
                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) > 0)
                            {
                                dMandeh -= Convert.ToDouble(grid1["bedehkar", i].Tag);
                            }
                            else
                            {
                                dMandeh += Convert.ToDouble(grid1["bestankar", i].Tag);
                            }
                        }

                        // Tag keeps the signed value. A value of 0 or below shows as its absolute
                        // amount through Class1.money, and a positive value shows in parentheses,
                        // so −600 displays as the money text of 600 and +200 as "(200)".
                        grid1["mandeh", i].Tag = dMandeh.ToString();
                        if (dMandeh < 0 || dMandeh == 0)
                        {
                            grid1["mandeh", i].Value = Class1.money((System.Math.Abs(dMandeh).ToString()));
                        }
                        else
                        {
                            grid1["mandeh", i].Value = "(" + Public.Class1.money(dMandeh.ToString()) + ")";
                        }
                    }
                    // The bar is hidden only when tbl had rows; an empty result leaves it in
                    // whatever state the sections left it.
                    ProgressBar1.Visible = false;
                }

                // Both run after the grid and its mandeh cells are complete, and run even when no
                // rows were found.
                TotalBedBes();
                SetRowNo();

                if (grid1.Rows.Count > 0)
                {
                    // Selecting the last row's mandeh cell makes the final cumulative value
                    // current; the menu handlers read grid1.CurrentCell.RowIndex, so this row is
                    // their default target.
                    grid1.CurrentCell = grid1["mandeh", grid1.Rows.Count - 1];
                }

                // Reached only on the success path; the catch leaves the label visible.
                toolStripStatusLabel1.Visible = false;

                // These tables are disposed only when every section succeeded; an exception skips
                // this block.
                tblDaryaft.Dispose();
                tblSh.Dispose();
                tblSh1.Dispose();
                tblContactMoeain.Dispose();
                tblContactMoein.Dispose();
                tblPardakht.Dispose();
                tblTmp.Dispose();
                tblCh.Dispose();

            }
            catch (Exception e)
            {
                // Only the exception message is shown; rows already added to tbl stay there until
                // the next call clears them.
                MessageBox.Show(e.Message);
            }
        }
    }
}
