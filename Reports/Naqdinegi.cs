/*
 * Builds a customer balance report for a date range picked with calendar1 and calendar2. Customers
 * with a positive net amount go into grid5 and those with a negative one into grid6, and summary
 * labels then combine these results with the cheque figures. buttonX1_Click drives a run: it
 * resets the summary labels, fills in empty dates, clears grid2 and grid4 and refills them when
 * their check boxes are ticked, and then calls Grid56_Refresh. The label Tags act as shared
 * numeric state: handlers write them, the totals read them, and the print button passes them to a
 * Stimulsoft report. The text boxes on the tool strips filter grid rows, and the tool strip
 * buttons export grids to Excel.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace Reports
{
    public partial class Naqdinegi : Form
    {
        /// <summary>
        /// Rebuilds grid5 (positive net) and grid6 (negative net) for every selected customer. The
        /// net starts from the hash amount, then factor sums for a settlement window and the
        /// cheques that fall due after the range end adjust it. Each customer costs several
        /// queries, so the run time grows with the customer count.
        /// </summary>
        private void Grid56_Refresh()
        {
            try
            {
                // Clearing both grids first means a failed run leaves them empty instead of
                // showing stale rows.
                MainAction _mainAction = new MainAction();
                ((DataGridView)grid5).Rows.Clear();
                ((DataGridView)grid6).Rows.Clear();

                Class1 _class1 = new Class1();
                Hashtable hash = _class1.BedBesQuickFromRoot(0, PublicVars.fpCode, PublicVars.publicConString,
                    calendar1.GetDate() + " 00:00:00", calendar2.GetDate() + " 23:59:59");

                DataTable dt = new DataTable();
                // The first row of the contact-definition table gives the account codes used to
                // narrow the customer list when the dropdown is set to ashkhas.
                dt = _mainAction.PublicSelectThread("select * from ContactsDefCodes where fpCode = " + PublicVars.fpCode, PublicVars.publicConString);

                DataTable dtc = new DataTable();

                // The dropdown Tag selects the customer set. If the Tag is neither all nor
                // ashkhas, or ashkhas finds no definition row, dtc stays an empty table: the loop
                // then never runs and both grids stay empty.
                if (((radDropDownList1.SelectedItem)).Tag.ToString() == "all")
                {
                    dtc = MainAction.PublicSelect("select pk,code from contacts where fpCode = " + PublicVars.fpCode + " and type = 'customer'");
                }

                // In ashkhas mode, each account level whose code is above zero adds an equality
                // filter, and a zero code leaves that level unfiltered. For example, kol = 10 with
                // everything else 0 gives " and kol = 10". A DBNull in any of these columns makes
                // Convert.ToInt64 throw, which ends the refresh in the catch block.
                if (((radDropDownList1.SelectedItem)).Tag.ToString() == "ashkhas")
                {
                    if (dt.Rows.Count > 0)
                    {
                        string kol = string.Empty;
                        string moeen = string.Empty;
                        string tafsili1 = string.Empty;
                        string tafsili2 = string.Empty;
                        string tafsili3 = string.Empty;
                        string tafsili4 = string.Empty;

                        if (Convert.ToInt64(dt.Rows[0]["kol"]) > 0)
                        {
                            kol = " and kol = " + dt.Rows[0]["kol"];
                        }

                        if (Convert.ToInt64(dt.Rows[0]["moeen"]) > 0)
                        {
                            moeen = " and moeen = " + dt.Rows[0]["moeen"];
                        }

                        if (Convert.ToInt64(dt.Rows[0]["tafsili1"]) > 0)
                        {
                            tafsili1 = " and tafsili1 = " + dt.Rows[0]["tafsili1"];
                        }

                        if (Convert.ToInt64(dt.Rows[0]["tafsili2"]) > 0)
                        {
                            tafsili2 = " and tafsili2 = " + dt.Rows[0]["tafsili2"];
                        }

                        if (Convert.ToInt64(dt.Rows[0]["tafsili3"]) > 0)
                        {
                            tafsili3 = " and tafsili3 = " + dt.Rows[0]["tafsili3"];
                        }

                        if (Convert.ToInt64(dt.Rows[0]["tafsili4"]) > 0)
                        {
                            tafsili4 = " and tafsili4 = " + dt.Rows[0]["tafsili4"];
                        }

                        dtc = MainAction.PublicSelect("select pk,code from contacts where fpCode = " + PublicVars.fpCode + kol + moeen + tafsili1 + tafsili2 + tafsili3 + tafsili4 + " and type = 'customer'");
                    }
                }

                // dtm collects customers with a negative net and feeds grid6. dtp collects those
                // with a positive net and feeds grid5. Both share one schema, so a row is built
                // the same way for either table.
                DataTable dtm = new DataTable();
                dtm.Columns.Add("pk", typeof(Int64));
                dtm.Columns.Add("code", typeof(Int64));
                dtm.Columns.Add("tel", typeof(string));
                dtm.Columns.Add("name", typeof(string));
                dtm.Columns.Add("price", typeof(double));

                DataTable dtp = new DataTable();
                dtp.Columns.Add("pk", typeof(Int64));
                dtp.Columns.Add("code", typeof(Int64));
                dtp.Columns.Add("tel", typeof(string));
                dtp.Columns.Add("name", typeof(string));
                dtp.Columns.Add("price", typeof(double));

                DataTable dt3 = new DataTable();

                progressBar1.Visible = true;
                // The bar's maximum is the customer count.
                progressBar1.Maximum = dtc.Rows.Count;

                // Each pass handles one customer. It picks the settlement window, sums both factor
                // groups and both cheque directions, and then files the customer by the sign of
                // the net.
                for (int i = 0; i < dtc.Rows.Count; i++)
                {
                    string date1 = string.Empty;
                    string date2 = string.Empty;

                    // The window depends only on the calendars and today, so every pass gets the
                    // same result. If the range ends on or before today, date1 is calendar2 and
                    // date2 is the fixed string 1450/01/01. If it ends after today and starts
                    // after today, the window is the range itself. If it starts exactly today, it
                    // is also the range itself. If it starts before today, date1 becomes calendar2
                    // and date2 becomes 1450/01/01. Comparisons go through Gregorian DateTime
                    // values because the calendars hold Shamsi strings.
                    if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate())) <=
                        Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                    {
                        date1 = calendar2.GetDate();
                        date2 = "1450/01/01";
                    }

                    if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate())) >
                        Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                    {
                        if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate())) >
                            Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                        {
                            date1 = calendar1.GetDate();
                            date2 = calendar2.GetDate();
                        }

                        if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate())) <=
                            Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                        {
                            if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate())) >=
                                Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                            {
                                if (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate())) >=
                                    Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())))
                                {
                                    date1 = calendar1.GetDate();
                                    date2 = calendar2.GetDate();
                                }
                                else
                                {
                                    date1 = calendar2.GetDate();
                                    date2 = "1450/01/01";
                                }
                            }
                            else
                            {
                                date1 = Class1.GetCurrentDate();
                                date2 = calendar2.GetDate();
                            }
                        }
                    }

                    DataTable dt1 = new DataTable();
                    // Every branch above assigns date1, so the factor queries always run. All
                    // three variants also require a header date no later than the end of
                    // calendar2.
                    if (date1 != string.Empty || date2 != string.Empty)
                    {
                        if (calendar1.GetDate() == calendar2.GetDate())
                        {
                            // When the range is a single day, both window bounds are inclusive.
                            dt1 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'foroosh' or factorType = 'bkharid') and factorHeader.date <='" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate >= '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                        else if (date1 == calendar2.GetDate())
                        {
                            // When date1 is calendar2 on a multi-day range, the lower bound is
                            // strict. A factor settled exactly on the range end is left out, and
                            // only later settlements up to date2 are counted.
                            dt1 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'foroosh' or factorType = 'bkharid') and factorHeader.date <='" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate > '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                        else
                        {
                            // When the window is the range itself, both bounds are inclusive, as
                            // in the single-day case.
                            dt1 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'foroosh' or factorType = 'bkharid') and factorHeader.date <='" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate >= '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                    }

                    // dt2 mirrors dt1 for the kharid and bforoosh factor types, and uses the same
                    // window choice.
                    DataTable dt2 = new DataTable();
                    if (date1 != string.Empty || date2 != string.Empty)
                    {
                        if (calendar1.GetDate() == calendar2.GetDate())
                        {
                            dt2 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'kharid' or factorType = 'bforoosh') and factorHeader.date <='" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate >= '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                        else if (date1 == calendar2.GetDate())
                        {
                            dt2 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'kharid' or factorType = 'bforoosh') and factorHeader.date <'" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate > '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                        else
                        {
                            dt2 = _mainAction.PublicSelectThread(
                                "select sum(totalPrice3) as totalPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where customerPK = " +
                                dtc.Rows[i]["pk"] + " and (factorType = 'kharid' or factorType = 'bforoosh') and factorHeader.date <='" + calendar2.GetDate() +
                                " 23:59:59' and factorHeader.tasviyehDate >= '" + date1 + "' and factorHeader.tasviyehDate <= '" + date2 + "'", PublicVars.publicConString);
                        }
                    }

                    DataTable cheque1 = new DataTable();
                    DataTable cheque2 = new DataTable();

                    // Both queries count cheques due after the range end: cheque1 covers those
                    // where the customer is girandeh and cheque2 those where the customer is
                    // dahandeh. A SQL SUM without GROUP BY returns one row, NULL when nothing
                    // matches, so Rows[0] exists and only DBNull needs a check.
                    cheque1 = MainAction.PublicSelect("select sum(price) as price from cheque where girandeh = " + dtc.Rows[i]["pk"] + " and sarresidDate > '" + calendar2.GetDate() + "'");
                    cheque2 = MainAction.PublicSelect("select sum(price) as price from cheque where dahandeh = " + dtc.Rows[i]["pk"] + " and sarresidDate > '" + calendar2.GetDate() + "'");

                    // Because the sum queries return a row even when no factors match, this test
                    // passes for almost every customer. The sign check further down is what
                    // actually decides whether a row is shown.
                    if ((Convert.ToDouble(hash[dtc.Rows[i]["pk"]]) > 0 || dt1.Rows.Count > 0) || dt2.Rows.Count > 0)
                    {
                        // The contact is fetched again for its name, phones and code. A pk that is
                        // not found under this fpCode skips the customer.
                        dt3 = MainAction.PublicSelect("select HAName,HAFamily,HOName,pk,code,HAHomeTel,HAWorkTel,HAMobile from contacts where fpCode = " + PublicVars.fpCode + " and pk = " + dtc.Rows[i]["pk"]);

                        if (dt3.Rows.Count < 1)
                        {
                            continue;
                        }

                        double dyn = 0;
                        double bzpforoosh = 0;
                        double bzpkharid = 0;

                        // Worked example: a hash amount of 1000 and a dt1 sum of 300 leave dyn at
                        // 700. A dt2 sum of 200 then gives 200 - |700| = -500. A cheque1 sum of
                        // 100 lowers it to -600, and a cheque2 sum of 50 raises it to -550, so the
                        // customer lands in grid6.
                        dyn = Convert.ToDouble(hash[dtc.Rows[i]["pk"]]);

                        if (dt1.Rows.Count > 0)
                        {
                            if (dt1.Rows[0]["totalPrice"] != DBNull.Value)
                            {
                                bzpforoosh = Convert.ToDouble(dt1.Rows[0]["totalPrice"]);
                                dyn -= bzpforoosh;
                            }
                        }

                        if (dt2.Rows.Count > 0)
                        {
                            if (dt2.Rows[0]["totalPrice"] != DBNull.Value)
                            {
                                bzpkharid = Convert.ToDouble(dt2.Rows[0]["totalPrice"]);
                                // At this step the sign of dyn is dropped. A dyn of 0 becomes the
                                // negated dt2 sum, and any other dyn becomes the dt2 sum minus its
                                // absolute value. So -400 and 400 both give -200 when the dt2 sum
                                // is 200.
                                if (dyn == 0)
                                {
                                    dyn = (bzpkharid * -1) - dyn;
                                }
                                else
                                {
                                    dyn = bzpkharid - Math.Abs(dyn);
                                }
                            }
                        }

                        if (cheque1.Rows[0]["price"] != DBNull.Value)
                        {
                            dyn -= Convert.ToDouble(cheque1.Rows[0]["price"]);
                        }

                        if (cheque2.Rows[0]["price"] != DBNull.Value)
                        {
                            dyn += Convert.ToDouble(cheque2.Rows[0]["price"]);
                        }

                        // A net of exactly zero matches neither branch, so the customer appears in
                        // neither grid.
                        if (dyn < 0)
                        {
                            DataRow row = dtm.NewRow();
                            row["pk"] = dtc.Rows[i]["pk"];
                            row["code"] = dt3.Rows[0]["code"].ToString();
                            // dt3 was selected with upper-case column names. The lower-case names
                            // here still resolve because DataRow column lookup falls back to a
                            // case-insensitive match. Missing phone parts show as empty strings
                            // between the dashes.
                            row["tel"] = dt3.Rows[0]["haHomeTel"] + "-" + dt3.Rows[0]["haworkTel"] + "-" + dt3.Rows[0]["hamobile"];
                            row["name"] = dt3.Rows[0]["haFamily"] + " " + dt3.Rows[0]["haname"] + " " + dt3.Rows[0]["hoName"];
                            row["price"] = dyn;
                            dtm.Rows.Add(row);
                            // Sorting by name and copying with distinct set to true makes dtm a
                            // new, name-ordered table without exact duplicate rows. The variable
                            // then points at that copy.
                            dtm.DefaultView.Sort = "name";
                            dtm = dtm.DefaultView.ToTable(true);
                        }

                        if (dyn > 0)
                        {
                            DataRow row = dtp.NewRow();
                            row["pk"] = dtc.Rows[i]["pk"];
                            row["code"] = dt3.Rows[0]["code"].ToString();
                            row["tel"] = dt3.Rows[0]["haHomeTel"] + "-" + dt3.Rows[0]["haworkTel"] + "-" + dt3.Rows[0]["hamobile"];
                            row["name"] = dt3.Rows[0]["haFamily"] + " " + dt3.Rows[0]["haname"] + " " + dt3.Rows[0]["hoName"];
                            row["price"] = dyn;
                            dtp.Rows.Add(row);
                            dtp.DefaultView.Sort = "name";
                            // Same re-sort and distinct copy for dtp.
                            dtp = dtp.DefaultView.ToTable(true);
                        }
                    }
                }

                // The final sort repeats the per-row one, so both tables are name-ordered even
                // when one of them received no rows.
                dtm.DefaultView.Sort = "name";
                dtm = dtm.DefaultView.ToTable(true);

                dtp.DefaultView.Sort = "name";
                dtp = dtp.DefaultView.ToTable(true);

                // Rows are added in a single call and then filled by index, in the same order as
                // dtp. The price cell keeps the absolute value in Tag and the money-formatted text
                // in Value.
                if (dtp.Rows.Count > 0)
                {
                    ((DataGridView)grid5).Rows.Add(dtp.Rows.Count);
                    double totalPrice = 0;

                    // Filters and exports read the name5 and price5 cells set here.
                    for (int i = 0; i < dtp.Rows.Count; i++)
                    {
                        ((DataGridView)grid5)["pk5", i].Value = dtp.Rows[i]["pk"];
                        ((DataGridView)grid5)["code5", i].Value = dtp.Rows[i]["code"];
                        ((DataGridView)grid5)["name5", i].Value = dtp.Rows[i]["name"];
                        ((DataGridView)grid5)["price5", i].Tag = Math.Abs(Convert.ToDouble(dtp.Rows[i]["price"]));
                        ((DataGridView)grid5)["price5", i].Value = Class1.money(((DataGridView)grid5)["price5", i].Tag.ToString());
                        totalPrice += Convert.ToDouble(dtp.Rows[i]["price"]);
                    }
                }

                // label22 holds one of the amounts that buttonX1_Click and CalcTotalSum add into
                // label19. It is set to zero here.
                label22.Tag = "0";
                label22.Text = "0";

                // grid6 is filled like grid5, and its price cells also get the absolute value, so
                // the negative sign of these nets is not shown.
                if (dtm.Rows.Count > 0)
                {
                    ((DataGridView)grid6).Rows.Add(dtm.Rows.Count);
                    double totalPrice = 0;

                    for (int i = 0; i < dtm.Rows.Count; i++)
                    {
                        ((DataGridView)grid6)["pk6", i].Value = dtm.Rows[i]["pk"];
                        ((DataGridView)grid6)["code6", i].Value = dtm.Rows[i]["code"];
                        ((DataGridView)grid6)["name6", i].Value = dtm.Rows[i]["name"];
                        ((DataGridView)grid6)["price6", i].Tag = Math.Abs(Convert.ToDouble(dtm.Rows[i]["price"]));
                        ((DataGridView)grid6)["price6", i].Value = Class1.money(((DataGridView)grid6)["price6", i].Tag.ToString());
                        totalPrice += Convert.ToDouble(dtm.Rows[i]["price"]);
                    }
                }
                // label25 is set to zero here. It is one of the amounts added into label17.
                label25.Tag = "0";
                label25.Text = "0";

                // The bar is hidden once both grids are filled.
                progressBar1.Visible = false;

                // These DataTables are discarded once their rows are copied into the grids.
                dt.Dispose();
                dtm.Dispose();
                dtp.Dispose();
                dt3.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure, whether a query, a conversion or a missing row, stops the refresh
                // and shows only the exception message. Rows already added stay in the grids.
                MessageBox.Show(ex.Message);
            }
        }

        private void Naqdinegi_Load(object sender, EventArgs e)
        {
            // Selecting the first item ensures SelectedItem is not null when Grid56_Refresh reads
            // its Tag.
            radDropDownList1.SelectedIndex = 0;
        }

        /// <summary>
        /// Computes the summary from the label Tags: label19 = label22 + label5, label17 = label25
        /// + label11, and label9 = label17 - label19. For example, 0 + 300 and 0 + 500 give a
        /// label9 of 200, shown in green. A result of exactly 0 keeps the previous colour.
        /// </summary>
        private void CalcTotalSum()
        {

            label19.Tag = (Convert.ToDouble(label22.Tag) + Convert.ToDouble(label5.Tag));
            label19.Text = Class1.money(label19.Tag.ToString());

            label17.Tag = (Convert.ToDouble(label25.Tag) + Convert.ToDouble(label11.Tag));
            label17.Text = Class1.money(label17.Tag.ToString());

            label9.Tag = Convert.ToDouble(label17.Tag) - Convert.ToDouble(label19.Tag);
            label9.Text = Class1.money(label9.Tag.ToString());
            if (Convert.ToDouble(label9.Tag) < 0)
            {
                label9.ForeColor = Color.Red;
            }
            if (Convert.ToDouble(label9.Tag) > 0)
            {
                label9.ForeColor = Color.Green;
            }
        }

        /// <summary>
        /// Runs the whole report. The label Tags are set to zero first, so the sums at the end only
        /// see values written during this run.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            label11.Tag = "0";
            label11.Text = "0";

            label17.Tag = "0";
            label17.Text = "0";

            label22.Tag = "0";
            label22.Text = "0";

            label5.Tag = "0";
            label5.Text = "0";

            label19.Tag = "0";
            label19.Text = "0";

            label9.Tag = "0";
            label9.Text = "0";

            // Empty dates are replaced before any refresh, so every query and date conversion
            // receives a full date string.
            if (this.calendar1.GetDate() == string.Empty)
            {
                this.calendar1.SetDate("1300/01/01");
            }
            if (this.calendar2.GetDate() == string.Empty)
            {
                this.calendar2.SetDate("1450/01/01");
            }

            ((DataGridView)grid2).Rows.Clear();
            ((DataGridView)grid4).Rows.Clear();

            // grid2 and grid4 are only refilled when their check boxes are ticked. Otherwise they
            // stay cleared.
            if (checkBox1.Checked)
            {
                Grid2_Refresh();
            }
            if (checkBox2.Checked)
            {
                Grid4_Refresh();
            }
            Grid56_Refresh();

            // PerformClick runs these buttons' Click handlers synchronously, before the sums
            // below. Any label Tag those handlers set is therefore included in the totals.
            this.toolStripButton8.PerformClick();
            this.toolStripButton14.PerformClick();

            // Unlike CalcTotalSum, label17 takes the absolute value of label11 + label25. For
            // example, -500 + 0 gives 500, and label9 is then 500 minus label19.
            label19.Tag = (Convert.ToDouble(label22.Tag) + Convert.ToDouble(label5.Tag));

            label17.Tag = Math.Abs(Convert.ToDouble(label11.Tag) + Convert.ToDouble(label25.Tag));

            label19.Text = Class1.money(label19.Tag.ToString());
            label17.Text = Class1.money(Math.Abs(Convert.ToDouble(label17.Tag)).ToString());

            label9.Tag = Convert.ToDouble(label17.Tag) - Convert.ToDouble(label19.Tag);
            label9.Text = Class1.money(label9.Tag.ToString());
            // Red marks a negative difference and green a positive one. At zero the colour from
            // the previous run remains.
            if (Convert.ToDouble(label9.Tag) < 0)
            {
                label9.ForeColor = Color.Red;
            }
            if (Convert.ToDouble(label9.Tag) > 0)
            {
                label9.ForeColor = Color.Green;
            }
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the end-date calendar moves focus to the run button.
            if (e.KeyCode == Keys.Return)
            {
                buttonX1.Focus();
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Exports grid1 through Class1.ExportToExcel.
            Class1.ExportToExcel(grid1);
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid2);
        }

        /// <summary>
        /// Filters grid2 by cheque number, sarresid date or dahandeh. Empty text shows every row
        /// again.
        /// </summary>
        private void toolStripTextBox2_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox2.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid2).Rows.Count; i++)
                {
                    ((DataGridView)grid2).Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is ی, every ی is replaced with ي. Setting Text
                // raises this handler again with the replaced text, so the grid is filtered twice.
                // The Select call moves the caret back to the end.
                if (toolStripTextBox2.Text.Substring(toolStripTextBox2.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox2.Text = toolStripTextBox2.Text.Replace("ی", "ي");
                    toolStripTextBox2.Select(toolStripTextBox2.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid2).Rows.Count; i++)
                {
                    // A row stays visible when any of the three cells contains the trimmed text.
                    // Contains is ordinal and case-sensitive.
                    if (((DataGridView)grid2)["chequeNo2", i].Value.ToString().Contains(toolStripTextBox2.Text.Trim()) ||
                        ((DataGridView)grid2)["sarresid2", i].Value.ToString().Contains(toolStripTextBox2.Text.Trim()) ||
                        ((DataGridView)grid2)["dahandeh2", i].Value.ToString().Contains(toolStripTextBox2.Text.Trim()))
                    {
                        ((DataGridView)grid2).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid2).Rows[i].Visible = false;
                    }
                }
            }
        }

        private void toolStripTextBox2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Filters grid4 the same way, using cheque number, sarresid date and girandeh.
        /// </summary>
        private void toolStripTextBox3_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox3.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid4).Rows.Count; i++)
                {
                    ((DataGridView)grid4).Rows[i].Visible = true;
                }
            }
            else
            {
                if (toolStripTextBox3.Text.Substring(toolStripTextBox3.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox3.Text = toolStripTextBox3.Text.Replace("ی", "ي");
                    toolStripTextBox3.Select(toolStripTextBox3.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid4).Rows.Count; i++)
                {
                    if (((DataGridView)grid4)["chequeNo4", i].Value.ToString().Contains(toolStripTextBox3.Text.Trim()) ||
                        ((DataGridView)grid4)["sarresid4", i].Value.ToString().Contains(toolStripTextBox3.Text.Trim()) ||
                        ((DataGridView)grid4)["girandeh4", i].Value.ToString().Contains(toolStripTextBox3.Text.Trim()))
                    {
                        ((DataGridView)grid4).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid4).Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Filters grid1 on its customer column, with the same character replacement and visibility
        /// rules.
        /// </summary>
        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox1.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid1).Rows.Count; i++)
                {
                    ((DataGridView)grid1).Rows[i].Visible = true;
                }
            }
            else
            {
                if (toolStripTextBox1.Text.Substring(toolStripTextBox1.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox1.Text = toolStripTextBox1.Text.Replace("ی", "ي");
                    toolStripTextBox1.Select(toolStripTextBox1.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid1).Rows.Count; i++)
                {
                    if (((DataGridView)grid1)["customer", i].Value.ToString().Contains(toolStripTextBox1.Text.Trim()))
                    {
                        ((DataGridView)grid1).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid1).Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Filters grid3 on its customer3 column in the same way.
        /// </summary>
        private void toolStripTextBox4_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox4.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid3).Rows.Count; i++)
                {
                    ((DataGridView)grid3).Rows[i].Visible = true;
                }
            }
            else
            {
                if (toolStripTextBox4.Text.Substring(toolStripTextBox4.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox4.Text = toolStripTextBox4.Text.Replace("ی", "ي");
                    toolStripTextBox4.Select(toolStripTextBox4.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid3).Rows.Count; i++)
                {
                    if (((DataGridView)grid3)["customer3", i].Value.ToString().Contains(toolStripTextBox4.Text.Trim()))
                    {
                        ((DataGridView)grid3).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid3).Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the summary with the naqdinegi1.mrt template from the print\reports folder under
        /// the startup path. Variables are assigned after Compile, on the compiled report. The
        /// values come from the label Tags, so they reflect the last run of buttonX1_Click. A
        /// missing template or a compile error shows the exception message.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                StiReport report = new StiReport();
                StiViewerControl viewer = new StiViewerControl();
                viewer.Report = report;
                report.Load(Application.StartupPath + "\\print\\reports\\naqdinegi1.mrt");
                report.Compile();
                report["date1"] = calendar1.GetDate();
                report["date2"] = calendar2.GetDate();
                report["BesUS"] = label22.Tag;
                report["BedUS"] = label25.Tag;
                report["chequeBesUS"] = label5.Tag;
                report["chequeBedUS"] = label11.Tag;
                report["finalPrice"] = label9.Tag;
                report["totalBes"] = label19.Tag;
                report["totalBed"] = label17.Tag;
                viewer.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The filter box turns yellow while it has focus. The matching Leave handler turns it
        /// white again. The other filter boxes below use the same pairing.
        /// </summary>
        private void toolStripTextBox1_Enter(object sender, EventArgs e)
        {
            toolStripTextBox1.BackColor = Color.Yellow;
        }

        private void toolStripTextBox1_Leave(object sender, EventArgs e)
        {
            toolStripTextBox1.BackColor = Color.White;
        }

        private void toolStripTextBox2_Leave(object sender, EventArgs e)
        {
            toolStripTextBox2.BackColor = Color.White;
        }

        private void toolStripTextBox2_Enter(object sender, EventArgs e)
        {
            toolStripTextBox2.BackColor = Color.Yellow;
        }

        private void toolStripTextBox4_Enter(object sender, EventArgs e)
        {
            toolStripTextBox4.BackColor = Color.Yellow;
        }

        private void toolStripTextBox4_Leave(object sender, EventArgs e)
        {
            toolStripTextBox4.BackColor = Color.White;
        }

        private void toolStripTextBox3_Leave(object sender, EventArgs e)
        {
            toolStripTextBox3.BackColor = Color.White;
        }

        private void toolStripTextBox3_Enter(object sender, EventArgs e)
        {
            toolStripTextBox3.BackColor = Color.Yellow;
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid4);
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid3);
        }

        /// <summary>
        /// Filters grid5 on name5, so it searches the positive-balance customers by name.
        /// </summary>
        private void toolStripTextBox5_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox5.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid5).Rows.Count; i++)
                {
                    ((DataGridView)grid5).Rows[i].Visible = true;
                }
            }
            else
            {
                // Same replacement of ی with ي as the other filters, including the second call to
                // the handler that it triggers.
                if (toolStripTextBox5.Text.Substring(toolStripTextBox5.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox5.Text = toolStripTextBox5.Text.Replace("ی", "ي");
                    toolStripTextBox5.Select(toolStripTextBox5.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid5).Rows.Count; i++)
                {
                    if (((DataGridView)grid5)["name5", i].Value.ToString().Contains(toolStripTextBox5.Text.Trim()))
                    {
                        ((DataGridView)grid5).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid5).Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Filters grid6 on name6, so it searches the negative-balance customers by name.
        /// </summary>
        private void toolStripTextBox6_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox6.Text == string.Empty)
            {
                for (int i = 0; i < ((DataGridView)grid6).Rows.Count; i++)
                {
                    ((DataGridView)grid6).Rows[i].Visible = true;
                }
            }
            else
            {
                if (toolStripTextBox6.Text.Substring(toolStripTextBox6.Text.Length - 1, 1) == "ی")
                {
                    toolStripTextBox6.Text = toolStripTextBox6.Text.Replace("ی", "ي");
                    toolStripTextBox6.Select(toolStripTextBox6.Text.Length, 1);
                }
                for (int i = 0; i < ((DataGridView)grid6).Rows.Count; i++)
                {
                    if (((DataGridView)grid6)["name6", i].Value.ToString().Contains(toolStripTextBox6.Text.Trim()))
                    {
                        ((DataGridView)grid6).Rows[i].Visible = true;
                    }
                    else
                    {
                        ((DataGridView)grid6).Rows[i].Visible = false;
                    }
                }
            }
        }

        private void toolStripTextBox6_Enter(object sender, EventArgs e)
        {
            toolStripTextBox6.BackColor = Color.Yellow;
        }

        private void toolStripTextBox6_Leave(object sender, EventArgs e)
        {
            toolStripTextBox6.BackColor = Color.White;
        }

        private void toolStripTextBox5_Enter(object sender, EventArgs e)
        {
            toolStripTextBox5.BackColor = Color.Yellow;
        }

        private void toolStripTextBox5_Leave(object sender, EventArgs e)
        {
            toolStripTextBox5.BackColor = Color.White;
        }

        /// <summary>
        /// Exports grid5, the positive-balance list, through Class1.ExportToExcel.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid5);
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Exports grid6, the negative-balance list. The price cells hold absolute values here
            // as well.
            Class1.ExportToExcel(grid6);
        }
    }
}
