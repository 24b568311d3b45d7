/*
 * Builds a per-visitor sales total report on this form. GetInfoVisitor first checks that at least
 * one visitor is ticked, and that the period grid of the checked mode has at least one ticked row.
 * It then turns each other ticked picker into an SQL filter fragment and joins them into one
 * conditions string. For each visitor it runs a sum query over invoice lines through
 * Public.DBManagement.MainAction, using SqlText to escape grid date text. In pie mode every ticked
 * period is merged into one date clause, so each visitor gets one row; otherwise each ticked
 * period gets its own query and row. Results go into grid5, and the total goes into label2.
 */
using DevComponents.DotNetBar.Controls;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Reports
{
    public partial class ManagementReport1 : Form
    {

        /// <summary>
        /// Turns a grid cell value into text that can sit inside a quoted SQL literal. It doubles
        /// each single quote, so O'Neil becomes O''Neil and the literal around it is not closed
        /// early. Convert.ToString of a null object gives an empty string, so an empty cell yields
        /// empty text rather than an exception.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Reads and writes form controls directly and rebuilds grid5 from scratch on each run.
        /// Outside pie mode it runs one query per ticked period for each visitor, so three ticked
        /// periods and four visitors mean twelve round trips. In pie mode there is one query per
        /// visitor.
        /// </summary>
        private void GetInfoVisitor()
        {
            // The total is reset first, so a run that stops at one of the warnings below shows 0
            // instead of the previous run's total.
            label2.Tag = "0";
            label2.Text = "0";
            // Every query below is made per visitor, so without a ticked visitor there is nothing
            // to report. The method shows a warning and returns before touching grid5.
            if (!comboBoxPublic17.GridHasTik())
            {
                MessageBox.Show("ویزیتوری انتخاب نشده", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            List<long> visitorPKs = new List<long>();
            visitorPKs = comboBoxPublic17.GetSelectedItems();

            // radioButton1, radioButton2 and radioButton3 select grid2, grid3 and grid4 as the
            // period source, each with its own tick column. The grid of a checked mode must have a
            // ticked row, or the method warns and returns. Each check is made on its own, so every
            // checked mode is validated.
            if (radioButton1.Checked)
            {
                if (!Public.Class1.GridHasTik(grid2, "tik2"))
                {
                    MessageBox.Show("هیچ ماهی انتخاب نشده", "توجه",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }
            if (radioButton2.Checked)
            {
                if (!Public.Class1.GridHasTik(grid3, "tik3"))
                {
                    MessageBox.Show("هیچ فصلی انتخاب نشده", "توجه",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }
            if (radioButton3.Checked)
            {
                if (!Public.Class1.GridHasTik(grid4, "tik4"))
                {
                    MessageBox.Show("بازه شش ماهه انتخاب نشده", "توجه",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }

            // With no ticked customer this fragment stays empty, so all customers count. Otherwise
            // the keys are joined with OR inside one parenthesised group, so the group ANDs as a
            // whole with the rest of the WHERE clause. For keys 5 and 9 the result is ' and
            // (factorHeader.CustomerPK = 5 or factorHeader.CustomerPK = 9)'.
            string customers = string.Empty;
            if (!comboBoxPublic21.GridHasTik())
            {
                customers = string.Empty;
            }
            else
            {
                List<long> selectedCustomers = new List<long>();
                selectedCustomers = comboBoxPublic21.GetSelectedItems();
                // The first key opens the group with ' and (' and each later key adds ' or ...'.
                // Keys are longs, so they go into the SQL text as plain numbers without quotes.
                for (int i = 0; i < selectedCustomers.Count; i++)
                {
                    if (i == 0)
                    {
                        customers = " and (factorHeader.CustomerPK = " + selectedCustomers[i];
                    }
                    else
                    {
                        customers = customers + " or factorHeader.CustomerPK = " + selectedCustomers[i];
                    }
                }
                // The closing parenthesis is added only when the loop has opened a group. If
                // GetSelectedItems returned an empty list, the string stays empty rather than
                // becoming a lone ')'.
                if (customers != string.Empty)
                {
                    customers = customers + ")";
                }
            }

            // checkBox17 alone limits the report to products.type 1, and checkBox16 alone limits
            // it to type 2. Both ticked, or both clear, means no type filter, so every product
            // type is counted.
            string type = string.Empty;
            if (checkBox17.Checked && checkBox16.Checked)
            {
                type = string.Empty;
            }
            else if (!checkBox17.Checked && !checkBox16.Checked)
            {
                type = string.Empty;
            }
            else if (checkBox17.Checked && !checkBox16.Checked)
            {
                type = " and (products.type = 1)";
            }
            else if (!checkBox17.Checked && checkBox16.Checked)
            {
                type = " and (products.type = 2)";
            }

            // Uses the same OR-group shape as the customer filter, here on factorBody.Depopk.
            // Because it tests body rows, it drops individual invoice lines, not whole invoices.
            string Depo = string.Empty;
            if (!comboBoxPublic24.GridHasTik())
            {
                Depo = string.Empty;
            }
            else
            {
                List<long> selectedDepos = new List<long>();
                selectedDepos = comboBoxPublic24.GetSelectedItems();
                for (int i = 0; i < selectedDepos.Count; i++)
                {
                    if (i == 0)
                    {
                        Depo = " and (factorBody.Depopk = " + selectedDepos[i];
                    }
                    else
                    {
                        Depo = Depo + " or factorBody.Depopk = " + selectedDepos[i];
                    }
                }
                if (Depo != string.Empty)
                {
                    Depo = Depo + ")";
                }
            }

            // The product filter tests factorBody.ProductPK. The sum runs over the joined rows
            // left after the WHERE clause, so only lines of the chosen products add to a visitor's
            // total.
            string prds = string.Empty;
            if (!comboBoxPublic20.GridHasTik())
            {
                prds = string.Empty;
            }
            else
            {
                List<long> selectedPrds = new List<long>();
                selectedPrds = comboBoxPublic20.GetSelectedItems();
                for (int i = 0; i < selectedPrds.Count; i++)
                {
                    if (i == 0)
                    {
                        prds = " and (factorBody.ProductPK = " + selectedPrds[i];
                    }
                    else
                    {
                        prds = prds + " or factorBody.ProductPK = " + selectedPrds[i];
                    }
                }
                if (prds != string.Empty)
                {
                    prds = prds + ")";
                }
            }

            // Brand filters test products.brandPK and products.brand2PK. Products is left-joined,
            // so a line with no matching product row has null keys. Once either brand filter is
            // present, such a line fails the comparison and is left out of the sum.
            string brads = string.Empty;
            if (!comboBoxPublic18.GridHasTik())
            {
                brads = string.Empty;
            }
            else
            {
                List<long> selectedbrads = new List<long>();
                selectedbrads = comboBoxPublic18.GetSelectedItems();
                for (int i = 0; i < selectedbrads.Count; i++)
                {
                    if (i == 0)
                    {
                        brads = " and (products.brandPK = " + selectedbrads[i];
                    }
                    else
                    {
                        brads = brads + " or products.brandPK = " + selectedbrads[i];
                    }
                }
                if (brads != string.Empty)
                {
                    brads = brads + ")";
                }
            }

            string brad2s = string.Empty;
            if (!comboBoxPublic19.GridHasTik())
            {
                brad2s = string.Empty;
            }
            else
            {
                List<long> selectedbrads = new List<long>();
                selectedbrads = comboBoxPublic19.GetSelectedItems();
                for (int i = 0; i < selectedbrads.Count; i++)
                {
                    if (i == 0)
                    {
                        brad2s = " and (products.brand2PK = " + selectedbrads[i];
                    }
                    else
                    {
                        brad2s = brad2s + " or products.brand2PK = " + selectedbrads[i];
                    }
                }
                if (brad2s != string.Empty)
                {
                    brad2s = brad2s + ")";
                }
            }

            // The customer group filters test contacts.group1PK and contacts.group2PK, with the
            // same OR-group shape. Contacts is left-joined through factorHeader.customerPK, so
            // invoices without a matching contact drop out once a group filter is set.
            string gp1 = string.Empty;
            if (!comboBoxPublic23.GridHasTik())
            {
                gp1 = string.Empty;
            }
            else
            {
                List<long> selectedGp1s = new List<long>();
                selectedGp1s = comboBoxPublic23.GetSelectedItems();
                for (int i = 0; i < selectedGp1s.Count; i++)
                {
                    if (i == 0)
                    {
                        gp1 = " and (contacts.group1PK = " + selectedGp1s[i];
                    }
                    else
                    {
                        gp1 = gp1 + " or contacts.group1PK = " + selectedGp1s[i];
                    }
                }
                if (gp1 != string.Empty)
                {
                    gp1 = gp1 + ")";
                }
            }

            string gp2 = string.Empty;
            if (!comboBoxPublic22.GridHasTik())
            {
                gp2 = string.Empty;
            }
            else
            {
                List<long> selectedGp2s = new List<long>();
                selectedGp2s = comboBoxPublic22.GetSelectedItems();
                for (int i = 0; i < selectedGp2s.Count; i++)
                {
                    if (i == 0)
                    {
                        gp2 = " and (contacts.group2PK = " + selectedGp2s[i];
                    }
                    else
                    {
                        gp2 = gp2 + " or contacts.group2PK = " + selectedGp2s[i];
                    }
                }
                if (gp2 != string.Empty)
                {
                    gp2 = gp2 + ")";
                }
            }

            // Each fragment is either empty or begins with ' and ', so joining them in any order
            // gives a valid tail for the WHERE clause. If nothing is selected anywhere, conditions
            // is empty and only the date, visitor and fpCode limits apply.
            string conditions = customers + Depo + prds + gp1 + gp2 + type + brads + brad2s;

            if (conditions == " and ")
            {
                conditions = string.Empty;
            }

            // visitors holds the ticked visitor keys that drive every query loop below. If it ends
            // up empty, the loops run zero times and grid5 stays empty.
            List<long> visitors = new List<long>();

            if (!comboBoxPublic17.GridHasTik())
            {
            }
            else
            {
                visitors = comboBoxPublic17.GetSelectedItems();
            }

            // grid5 is cleared before the mode check, so an earlier result never stays on screen.
            // ac is reused for every query, dt holds the latest result, and totalSum adds up every
            // row that is placed in grid5.
            grid5.Rows.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            Public.DBManagement.MainAction ac = new Public.DBManagement.MainAction();
            double totalSum = 0;

            // The whole query phase runs only when one of the three period modes is checked.
            // Otherwise the method ends with grid5 cleared and label2 still 0.
            if (radioButton1.Checked || radioButton2.Checked || radioButton3.Checked)
            {
                // SearchDate starts as ' and (' and is used only in pie mode. Comparing it with
                // that start value tells whether a range has already been added, which decides
                // whether the next range needs a leading 'or'.
                string SearchDate = " and (";

                // In pie mode, the ticked rows of the checked period grid are ORed into a single
                // date clause. Each visitor then gets one total over the union of the ranges, not
                // one total per period. The dropdown text is lowercased before comparing, so any
                // casing of pie matches.
                if (radDropDownList1.SelectedItem.Text.ToLower() == "pie")
                {
                    if (radioButton1.Checked)
                    {
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            // Convert.ToBoolean of a null cell value returns false, so a row whose
                            // tick cell was never set counts as unticked.
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                if (SearchDate == " and (")
                                {
                                    // Each range covers whole days: the start date gets 00:00:00
                                    // and the end date gets 23:59:59, and both bounds are
                                    // inclusive. With two ticked rows the clause reads ' and
                                    // ((date >= s1 00:00:00 and date <= e1 23:59:59) or (date >=
                                    // s2 ... and date <= e2 ...) )'.
                                    SearchDate = SearchDate + "(factorHeader.date >= '" + SqlText(grid2["startDate2", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid2["endDate2", i].Value) + " 23:59:59') ";
                                }
                                else
                                {
                                    SearchDate = SearchDate + "or (factorHeader.date >= '" + SqlText(grid2["startDate2", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid2["endDate2", i].Value) + " 23:59:59') ";
                                }
                            }
                        }
                    }
                    if (radioButton2.Checked)
                    {
                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid3["tik3", i].Value) == true)
                            {
                                if (SearchDate == " and (")
                                {
                                    SearchDate = SearchDate + "(factorHeader.date >= '" + SqlText(grid3["startDate3", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid3["endDate3", i].Value) + " 23:59:59') ";
                                }
                                else
                                {
                                    SearchDate = SearchDate + "or (factorHeader.date >= '" + SqlText(grid3["startDate3", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid3["endDate3", i].Value) + " 23:59:59') ";
                                }
                            }
                        }
                    }
                    if (radioButton3.Checked)
                    {
                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid4["tik4", i].Value) == true)
                            {
                                if (SearchDate == " and (")
                                {
                                    SearchDate = SearchDate + "(factorHeader.date >= '" + SqlText(grid4["startDate4", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid4["endDate4", i].Value) + " 23:59:59') ";
                                }
                                else
                                {
                                    SearchDate = SearchDate + "or (factorHeader.date >= '" + SqlText(grid4["startDate4", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid4["endDate4", i].Value) + " 23:59:59') ";
                                }
                            }
                        }
                    }
                    // Closes the group opened by the initial ' and (', so the ORed ranges bind
                    // together against the other AND terms.
                    SearchDate = SearchDate + ")";
                    // Looks up the visitor's display name once per visitor, then runs that
                    // visitor's single query for the merged ranges.
                    for (int k = 0; k < visitors.Count; k++)
                    {
                        string vN = Public.Class1.GetUserName(visitors[k]);

                        // Sums totalPrice2 over invoice lines whose header has factorType
                        // 'foroosh' and the current fpCode. The header is joined to its body rows
                        // through headerCode. Products, contacts, brands and groups are
                        // left-joined so the filter fragments can refer to them. The visitors
                        // column is matched by prefix, key plus '-', so visitor 12 matches values
                        // starting '12-' but not '123-'.
                        dt = ac.PublicSelectThread("" +
                            "select sum(totalPrice2) as totalPrice from factorHeader inner join " +
                            " factorBody on factorHeader.pk = factorBody.headerCode" +
                            " left join products on products.pk = factorBody.productPK " +
                            " left join contacts on factorHeader.customerPK = contacts.pk" +
                            " left join brand on products.brandPK = brand.pk " +
                            " left join brand2 on brand2.pk = products.brand2PK" +
                            " left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk" +
                            " left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk" +
                            " where factorHeader.factorType = 'foroosh' " +
                            "" + SearchDate + conditions + " and visitors like('" + visitors[k].ToString() + "-%') and factorHeader.fpCode =" + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        // An SQL SUM without GROUP BY returns one row, and its value is NULL when
                        // no line matched. Visitors with no matching sales therefore get no grid
                        // row and add nothing to totalSum.
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (dt.Rows[i]["totalPrice"] != DBNull.Value)
                                {
                                    // A row is added and then filled through the last index.
                                    // price5 keeps the raw sum in Tag and the money-formatted text
                                    // in Value, so code that needs the number should read Tag.
                                    grid5.Rows.Add(1);
                                    // The row covers every ticked range, so the date column shows
                                    // one fixed caption instead of a period name.
                                    grid5["dateName5", grid5.Rows.Count - 1].Value = "بازه زمانی انتخاب شده";
                                    grid5["userName5", grid5.Rows.Count - 1].Value = vN;
                                    grid5["price5", grid5.Rows.Count - 1].Tag = dt.Rows[i]["totalPrice"];
                                    grid5["price5", grid5.Rows.Count - 1].Value = Public.Class1.money(dt.Rows[i]["totalPrice"].ToString());
                                    // The running total uses the same raw value stored in Tag, so
                                    // label2 always equals the sum of the grid5 rows added in this
                                    // run.
                                    totalSum = totalSum + Convert.ToDouble(dt.Rows[i]["totalPrice"]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside pie mode, each ticked row of grid2 gets its own query for each
                    // visitor, and the row's name2 text labels the result. Unticked rows are
                    // skipped but still move the progress bar forward.
                    if (radioButton1.Checked)
                    {
                        label2.Tag = "0";
                        label2.Text = "0";
                        // The bar's maximum is the row count, and its value is set to the loop
                        // index before each row is handled. It therefore runs from 0 to count
                        // minus one and never passes the maximum.
                        progressBar1.Maximum = grid2.Rows.Count;
                        progressBar1.Visible = true;
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                for (int k = 0; k < visitors.Count; k++)
                                {


                                    string vN = Public.Class1.GetUserName(visitors[k]);

                                    // This is the same query as in pie mode, except the date
                                    // clause is this one row's inclusive whole-day range. The
                                    // range is added with a plain ' and ' instead of through
                                    // SearchDate.
                                    dt = ac.PublicSelectThread("" +
                                        "select sum(totalPrice2) as totalPrice from factorHeader inner join " +
                                        " factorBody on factorHeader.pk = factorBody.headerCode" +
                                        " left join products on products.pk = factorBody.productPK " +
                                        " left join contacts on factorHeader.customerPK = contacts.pk" +
                                        " left join brand on products.brandPK = brand.pk " +
                                        " left join brand2 on brand2.pk = products.brand2PK" +
                                        " left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk" +
                                        " left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk" +
                                        " where factorHeader.factorType = 'foroosh' " +
                                        "and factorHeader.date >= '" + SqlText(grid2["startDate2", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid2["endDate2", i].Value) + " 23:59:59' " + conditions + " and visitors like('" + visitors[k].ToString() + "-%') and factorHeader.fpCode =" + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                                    // A null sum means this visitor had no matching lines in this
                                    // period, so no row is added for that pair.
                                    if (dt.Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dt.Rows.Count; j++)
                                        {
                                            if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                            {
                                                grid5.Rows.Add(1);
                                                // ToString is called on the name2 cell directly, so
                                                // a ticked row must have a name value.
                                                grid5["dateName5", grid5.Rows.Count - 1].Value = grid2["name2", i].Value.ToString();
                                                grid5["userName5", grid5.Rows.Count - 1].Value = vN;
                                                grid5["price5", grid5.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                                grid5["price5", grid5.Rows.Count - 1].Value = Public.Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                                totalSum = totalSum + Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Same per-period flow over grid3, using its startDate3, endDate3 and name3
                    // columns and the tik3 tick column.
                    if (radioButton2.Checked)
                    {
                        label2.Tag = "0";
                        label2.Text = "0";
                        progressBar1.Maximum = grid3.Rows.Count;
                        progressBar1.Visible = true;
                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            if (Convert.ToBoolean(grid3["tik3", i].Value) == true)
                            {
                                for (int k = 0; k < visitors.Count; k++)
                                {


                                    string vN = Public.Class1.GetUserName(visitors[k]);
                                    dt = ac.PublicSelectThread("" +
                                        "select sum(totalPrice2) as totalPrice from factorHeader inner join " +
                                        " factorBody on factorHeader.pk = factorBody.headerCode" +
                                        " left join products on products.pk = factorBody.productPK " +
                                        " left join contacts on factorHeader.customerPK = contacts.pk" +
                                        " left join brand on products.brandPK = brand.pk " +
                                        " left join brand2 on brand2.pk = products.brand2PK" +
                                        " left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk" +
                                        " left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk" +
                                        " where factorHeader.factorType = 'foroosh' " +
                                        "and factorHeader.date >= '" + SqlText(grid3["startDate3", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid3["endDate3", i].Value) + " 23:59:59' " + conditions + " and visitors like('" + visitors[k].ToString() + "-%') and factorHeader.fpCode =" + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                                    // Each non-null sum adds one row labelled with the name3
                                    // period, and its value is added to totalSum.
                                    if (dt.Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dt.Rows.Count; j++)
                                        {
                                            if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                            {
                                                grid5.Rows.Add(1);
                                                grid5["dateName5", grid5.Rows.Count - 1].Value = grid3["name3", i].Value.ToString();
                                                grid5["userName5", grid5.Rows.Count - 1].Value = vN;
                                                grid5["price5", grid5.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                                grid5["price5", grid5.Rows.Count - 1].Value = Public.Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                                totalSum = totalSum + Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Same per-period flow over grid4, using startDate4, endDate4, name4 and tik4.
                    if (radioButton3.Checked)
                    {
                        label2.Tag = "0";
                        label2.Text = "0";
                        progressBar1.Maximum = grid4.Rows.Count;
                        progressBar1.Visible = true;
                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            if (Convert.ToBoolean(grid4["tik4", i].Value) == true)
                            {
                                for (int k = 0; k < visitors.Count; k++)
                                {


                                    string vN = Public.Class1.GetUserName(visitors[k]);

                                    dt = ac.PublicSelectThread("" +
                                        "select sum(totalPrice2) as totalPrice from factorHeader inner join " +
                                        " factorBody on factorHeader.pk = factorBody.headerCode" +
                                        " left join products on products.pk = factorBody.productPK " +
                                        " left join contacts on factorHeader.customerPK = contacts.pk" +
                                        " left join brand on products.brandPK = brand.pk " +
                                        " left join brand2 on brand2.pk = products.brand2PK" +
                                        " left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk" +
                                        " left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk" +
                                        " where factorHeader.factorType = 'foroosh' " +
                                        "and factorHeader.date >= '" + SqlText(grid4["startDate4", i].Value) + " 00:00:00' and factorHeader.date <= '" + SqlText(grid4["endDate4", i].Value) + " 23:59:59' " + conditions + " and visitors like('" + visitors[k].ToString() + "-%') and factorHeader.fpCode =" + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                                    // Skips visitor and period pairs whose sum is null, as in the
                                    // other two modes.
                                    if (dt.Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dt.Rows.Count; j++)
                                        {
                                            if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                            {
                                                grid5.Rows.Add(1);
                                                grid5["dateName5", grid5.Rows.Count - 1].Value = grid4["name4", i].Value.ToString();
                                                grid5["userName5", grid5.Rows.Count - 1].Value = vN;
                                                grid5["price5", grid5.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                                grid5["price5", grid5.Rows.Count - 1].Value = Public.Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                                totalSum = totalSum + Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // After every query, the bar is hidden and label2 receives the grand total of all
                // grid5 rows: the raw double in Tag and the money-formatted text in Text. For two
                // rows of 1500 and 2500, Tag holds 4000.
                progressBar1.Visible = false;
                label2.Tag = totalSum;
                label2.Text = Public.Class1.money(totalSum.ToString());
                dt.Dispose();
            }
        }
    }
}
