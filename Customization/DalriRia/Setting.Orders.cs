/*
 * Manages product, row-filter and order screens against a web database reached through
 * conStringWeb, and against the local accounting database. Ticked rows in grid1 make web products
 * active or inactive, or are handed to Web.DefineGroups. grid7 is filtered by typed text and
 * ticked with Space or the toolbar buttons, and yellow marks the ticked rows. buttonX15 loads web
 * orders for a date range into grid6. toolStripButton8 then turns each ticked, not yet transferred
 * order into a local sales factor with its lines, matches or creates the customer through
 * SyncWebSiteContacts, and writes the local pk back to the web header's winfactorPK. The static
 * DBManagement.MainDB.FactorHeader and FactorBody objects have their fields assigned in full
 * before each Insert.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using WindowsFormsControlLibrary1;
using Telerik.WinControls.UI;
using Public;

namespace Customization.DalriRia
{
    public partial class Setting : Form
    {
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks for confirmation; any answer other than Yes leaves the handler before the
                // grid is touched.
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                { }
                else
                {
                    return;
                }

                progressBar1.Visible = true;
                // Value is set from 0 up to Count - 1, so with 10 rows the bar reaches 9 of 10 and
                // is hidden before it fills.
                progressBar1.Maximum = grid1.Rows.Count;

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    progressBar1.Value = i;

                    // Convert.ToBoolean returns false for a null cell value, so rows whose
                    // checkbox was never touched are skipped.
                    if (Convert.ToBoolean(grid1["tik", i].Value))
                    {
                        // Each ticked row sends its own update to the web database. An exception
                        // ends the loop, leaves rows already updated as they are and leaves the
                        // progress bar visible.
                        DBManagement.MainAction.PublicIUDWithConString("update products set active = 1 where pk = " + Convert.ToInt64(grid1["pkweb", i].Value), conStringWeb);
                    }
                }

                progressBar1.Visible = false;
                CommonHelpers.SuccessMessage();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void کالاهایانتخابشدهراغیرفعالکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same confirmation as the activate handler; this handler differs only in writing
                // active = 0.
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                { }
                else
                {
                    return;
                }

                progressBar1.Visible = true;
                progressBar1.Maximum = grid1.Rows.Count;

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    progressBar1.Value = i;

                    if (Convert.ToBoolean(grid1["tik", i].Value))
                    {
                        // Writes active = 0 for the web product pk held in the pkweb column of
                        // each ticked row.
                        DBManagement.MainAction.PublicIUDWithConString("update products set active = 0 where pk = " + Convert.ToInt64(grid1["pkweb", i].Value), conStringWeb);
                    }
                }

                progressBar1.Visible = false;
                CommonHelpers.SuccessMessage();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void کالاهایانتخابشدهرابهگروههایخاصیاختصاصبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Collects the web product pks of the ticked grid1 rows. An empty list is still passed
            // to the dialog when nothing is ticked.
            List<long> lst_pk = new List<long>();
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    lst_pk.Add(Convert.ToInt64(grid1["pkWeb", i].Value));
                }
            }

            // The dialog receives the pk list together with the web connection string and runs
            // modally, so this handler returns only after it closes.
            Web.DefineGroups frm = new Web.DefineGroups(lst_pk,conStringWeb);
            frm.ShowDialog();
        }

        private void brandModelTxt_Click(object sender, EventArgs e)
        { }

        private void brandModelTxt_TextChanged(object sender, EventArgs e)
        {
            // Clearing the search box makes every grid7 row visible again.
            if (brandModelTxt.Text == string.Empty)
            {
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    grid7.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is ی, every ی in the box is replaced by ي. Setting
                // Text raises this handler again, but the last character is then ي, so this branch
                // does not run a second time.
                if (brandModelTxt.Text.Substring(brandModelTxt.Text.Length - 1, 1) == "ی")
                {
                    brandModelTxt.Text = brandModelTxt.Text.Replace("ی", "ي");
                    // Puts the caret at the end of the rewritten text so that typing continues
                    // after it.
                    brandModelTxt.Select(brandModelTxt.Text.Length, 1);
                }

                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    // A row stays visible when its brand code or model code contains the trimmed
                    // search text. The Contains comparison is case-sensitive, and "ab" shows both
                    // "abc" and "cab".
                    if (grid7["brandCode7",i].Value.ToString().Contains(brandModelTxt.Text.Trim()) || grid7["modelCode7",i].Value.ToString().Contains(brandModelTxt.Text.Trim()))
                    {
                        grid7.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid7.Rows[i].Visible = false;
                    }
                }
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Only visible rows, meaning those left by the search filter, are ticked. Hidden rows
            // keep whatever tick they already had.
            for (int i = 0; i < grid7.Rows.Count; i++)
            {
                if (grid7.Rows[i].Visible)
                {
                    grid7["tik7", i].Value = true;
                    // Yellow marks a ticked row; grid7_KeyDown and grid7_CellValidated apply the
                    // same colour.
                    grid7.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                }
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Unticks only the visible rows and turns them back to white. Hidden rows keep their
            // tick.
            for (int i = 0; i < grid7.Rows.Count; i++)
            {
                if (grid7.Rows[i].Visible)
                {
                    grid7["tik7", i].Value = false;
                    grid7.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private void grid7_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the tick and colour of the current row, then moves the current cell
            // down one row.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid7.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(grid7["tik7", grid7.CurrentCell.RowIndex].Value))
                        {
                            grid7["tik7", grid7.CurrentCell.RowIndex].Value = true;
                            grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            grid7["tik7", grid7.CurrentCell.RowIndex].Value = false;
                            grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        }

                        try
                        {

                            // On the last row the current cell stays in the same row, so repeated
                            // Space presses toggle that row back and forth.
                            if ((grid7.Rows.Count - 1) == grid7.CurrentCell.RowIndex)
                            {
                                grid7.CurrentCell = grid7["modelcode7", grid7.CurrentCell.RowIndex];
                            }
                            else
                            {
                                // Moves to the modelcode7 cell of the next row. Errors while
                                // moving are swallowed by the empty catch, so the toggle still
                                // counts.
                                grid7.CurrentCell = grid7["modelcode7", grid7.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch { }
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread: brings the shop's products up to date (Public.UpdateDalriRia) with this form's
        /// connection and FTP details, as the WordPress screen does.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Public.UpdateDalriRia.conString = conStringWeb;
            Public.UpdateDalriRia.ftpUserName = ftpUserName;
            Public.UpdateDalriRia.ftpPassword = ftpPassword;
            Public.UpdateDalriRia.ftpHost = "ftp://" + ftpHost + "/" + ftpFolder + "/wwwroot/";
            Public.UpdateDalriRia.DoUpdate();
        }

        private void radDropDownList2_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                // The worker starts only when a web connection string is set. RunWorkerAsync
                // throws while the worker is still busy, and the empty catch ignores that, so a
                // change made during an update does not queue another run.
                if (conStringWeb != string.Empty)
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch
            { }
        }

        private void buttonX15_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is cleared first. When the query returns no rows, it stays empty and no
                // success message is shown.
                grid6.Rows.Clear();
                string factorType = string.Empty;
                // The havaleh and dargah tags each add a factortype filter. Any other tag leaves
                // the filter empty, so orders of all types are listed.
                if (radDropDownList5.SelectedItem.Tag.ToString() == "havaleh")
                {
                    factorType = " and factortype = 'havaleh'";
                }
                if (radDropDownList5.SelectedItem.Tag.ToString() == "dargah")
                {
                    factorType = " and factortype = 'dargah'";
                }

                string factorTransfered = string.Empty;
                // transfered keeps web orders whose winfactorPK is above 0, meaning they already
                // have a local factor. nottransfered keeps those with 0, and any other tag adds no
                // filter.
                if (radDropDownList9.SelectedItem.Tag.ToString() == "transfered")
                {
                    factorTransfered = " and winfactorPK > 0";
                }
                if (radDropDownList9.SelectedItem.Tag.ToString() == "nottransfered")
                {
                    factorTransfered = " and winfactorPK = 0";
                }

                DataTable dt = new DataTable();
                // The range runs from 00:00:00 on calendar1's date to 23:59:59 on calendar2's
                // date, so both end days are included. Quotes in the date text are doubled before
                // they go into the SQL string.
                dt = DBManagement.MainAction.PublicSelectWithConString("select customers.pk as contactPK, factorHeader.pk as factorPK, * from factorHeader inner join customers on factorHeader.customerPK = customers.pk where factorHeader.date >= '" + Convert.ToString(calendar1.GetDate()).Replace("'", "''") + " 00:00:00' and factorHeader.date <= '" + Convert.ToString(calendar2.GetDate()).Replace("'", "''") + " 23:59:59' " + factorType + " " + factorTransfered, conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    progressBar1.Maximum = dt.Rows.Count;
                    progressBar1.Visible = true;
                    // Adds all rows in one call, then fills them by index i, which lines up with
                    // row i of dt.
                    grid6.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        grid6["pk6", i].Value = dt.Rows[i]["factorPK"].ToString();
                        grid6["date6", i].Value = dt.Rows[i]["date"].ToString();
                        // Tag holds the raw web customer pk that toolStripButton8 passes to
                        // SyncWebSiteContacts, while Value shows the name.
                        grid6["customer6", i].Tag = dt.Rows[i]["contactPK"].ToString();
                        grid6["customer6", i].Value = dt.Rows[i]["name"].ToString();
                        // Tag keeps the unformatted finalPrice, and Value shows the
                        // money-formatted text.
                        grid6["totalPrice6", i].Tag = dt.Rows[i]["finalPrice"].ToString();
                        grid6["totalPrice6", i].Value = CommonHelpers.money(dt.Rows[i]["finalPrice"].ToString());
                        // Only havaleh and dargah get a type label; any other factorType leaves
                        // type6 empty.
                        if (dt.Rows[i]["factorType"].ToString() == "havaleh")
                        {
                            grid6["type6", i].Value = "حواله";
                            grid6["type6", i].Tag = "havaleh";
                        }
                        if (dt.Rows[i]["factorType"].ToString() == "dargah")
                        {
                            grid6["type6", i].Value = "درگاه بانکی";
                            grid6["type6", i].Tag = "dargah";
                        }
                        grid6["fish6", i].Value = dt.Rows[i]["fish"].ToString();
                    }

                    progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        public static long SyncWebSiteContacts(long contactWebPK, string conStringWeb, long contactGroup1PK, long contactGroup2PK)
        {
            long contactPKWeb = 0;

            DataTable dt_contact = new DataTable();
            // Reads the web customer by pk. When no row comes back, the method returns 0 and
            // touches no local contact.
            dt_contact = DBManagement.MainAction.PublicSelectWithConString("select * from customers where pk =" + contactWebPK + " order by pk", conStringWeb);
            if (dt_contact.Rows.Count > 0)
            {
                DataTable dt_contact2 = new DataTable();
                // A local contact is matched only by an equal hamobile within the current fpCode.
                // When several contacts match, the first row is used.
                dt_contact2 = DBManagement.MainAction.PublicSelect("select pk,hamobile from contacts where hamobile = '" + dt_contact.Rows[0]["mobile"].ToString().Replace("'", "''") + "' and fpCode = " + Public.PublicVars.fpCode);
                if (dt_contact2.Rows.Count > 0)
                {
                    // An existing match has its address and name overwritten with the web values,
                    // and its pk is returned.
                    DBManagement.MainAction.PublicIUD("update contacts set HAHomeAddress = '" + dt_contact.Rows[0]["address"].ToString().Replace("'", "''") + "',haname = '" + dt_contact.Rows[0]["name"].ToString().Replace("'", "''") + "' where pk = " + dt_contact2.Rows[0]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                    contactPKWeb = Convert.ToInt64(dt_contact2.Rows[0]["pk"]);
                }
                else
                {
                    // With no match, a new customer contact is created under the given group pks
                    // with the next code number for this fpCode. The pk that CreateContact returns
                    // is used.
                    contactPKWeb = CommonHelpers.CreateContact(contactGroup1PK, contactGroup2PK, CommonHelpers.maxNumber("code", "contacts", Public.PublicVars.fpCode),
                        dt_contact.Rows[0]["name"].ToString(), "", "", "", dt_contact.Rows[0]["address"].ToString(), "", "",
                        dt_contact.Rows[0]["mobile"].ToString(), "", "", 0, "", "", 0, "", "customer", "", "male", "", "",
                        "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "", "", "", Public.PublicVars.fpCode);
                }
            }
            return contactPKWeb;
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                { }
                else
                {
                    return;
                }

                // Moving the current cell ends any open edit, so a checkbox just clicked is
                // committed before GridHasTik and the loop read tik6. This throws, and the catch
                // reports it, when grid6 has no current cell.
                grid6.CurrentCell = grid6["date6", grid6.CurrentCell.RowIndex];
                if (!CommonHelpers.GridHasTik(grid6, "tik6"))
                {
                    MessageBox.Show("کاربر گرامی، فاکتورهای مورد نظر را تیک بزنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    grid6.Focus();
                    return;
                }

                long depoPK = 0;
                long group1PK = 0;
                long group2PK = 0;

                DataTable dt = new DataTable();
                // Takes the first pair of group pks found for this fpCode. The where clause on
                // ContactsGroups2 drops group1 rows that have no group2, and both values stay 0
                // when nothing is found.
                dt = DBManagement.MainAction.PublicSelect("select ContactsGroups2.pk as g2PK,ContactsGroups1.pk as g1PK from ContactsGroups1 left join ContactsGroups2 on ContactsGroups1.pk = ContactsGroups2.group1PK where ContactsGroups2.fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    group1PK = Convert.ToInt64(dt.Rows[0]["g1PK"]);
                    group2PK = Convert.ToInt64(dt.Rows[0]["g2PK"]);
                }

                // The first depo of this fpCode becomes the depot of every inserted line; it stays
                // 0 when there is none.
                dt = DBManagement.MainAction.PublicSelect("select PK from depo where fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    depoPK = Convert.ToInt64(dt.Rows[0]["PK"]);
                }

                progressBar1.Visible = true;
                progressBar1.Maximum = grid6.Rows.Count;

                for (int i = 0; i < grid6.Rows.Count; i++)
                {
                    progressBar1.Value = i;

                    // The contact sync runs before the transferred check below, so an order that
                    // is skipped still updates or creates its customer.
                    if (Convert.ToBoolean(grid6["tik6", i].Value))
                    {
                        //insert contact
                        long contactWebPK = SyncWebSiteContacts(Convert.ToInt64(grid6["customer6", i].Tag), conStringWeb, group1PK, group2PK);

                        DataTable factorHeaderWeb = new DataTable();
                        factorHeaderWeb = DBManagement.MainAction.PublicSelectWithConString("select * from factorHeader where pk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);
                        // The web header is read again instead of trusting the grid, so an order
                        // that already has a winfactorPK above 0 is skipped even when the grid is
                        // out of date.
                        if (factorHeaderWeb.Rows.Count > 0 && factorHeaderWeb.Rows[0]["winfactorPK"] != DBNull.Value && Convert.ToInt64(factorHeaderWeb.Rows[0]["winfactorPK"]) > 0)
                        {
                            continue;
                        }

                        DataTable factorBodyWeb = new DataTable();
                        // The join to products supplies pkHesabdari, which becomes the local
                        // product pk and drives the unit lookup.
                        factorBodyWeb = DBManagement.MainAction.PublicSelectWithConString("select * from factorBody inner join products on factorBody.productPK = products.pk where headerpk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);

                        // The local factor code is the next sales (foroosh) number for this
                        // fpCode, taken per order inside the loop.
                        long code = CommonHelpers.maxNumberFactor("foroosh", Public.PublicVars.fpCode);
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_address = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_ashkhasName = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = "0";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_carReceptionPK = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_code = code;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_created = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_createdDate = CommonHelpers.GetCurrentDate();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = contactWebPK;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_dailyCode = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastCode = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastNo = "";
                        // date joins the current date and time with a space, while createdDate and
                        // time hold them separately.
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_date = CommonHelpers.GetCurrentDate() + " " + CommonHelpers.GetCurrentTime();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_description = "فاکتورانتقالی از سایت";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_edited = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_editedDate = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "foroosh";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_hamlPrice = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_isZayeatHazineh = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_projectPK = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_servicePrice = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifat = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_time = CommonHelpers.GetCurrentTime();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_type = "";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatKol = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatMoeen = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili1 = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili2 = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili3 = 0;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili4 = 0;
                        // Links the local header back to the web order pk, alongside the
                        // winfactorPK write-back further down.
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_webSiteFactorPK = Convert.ToInt64(factorHeaderWeb.Rows[0]["pk"]);

                        // The pk is the one this insert returns. The body lines and the
                        // winfactorPK write-back all depend on it.
                        long pkfactorheader = DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);

                        for (int ii = 0; ii < factorBodyWeb.Rows.Count; ii++)
                        {
                            // Each line starts with Reset on the shared FactorBody object, and
                            // then its fields are assigned before Insert.
                            DBManagement.MainDB.FactorBody.Reset();
                            DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_afPercent = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_afPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_arzPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_created = "";
                            DBManagement.MainDB.FactorBody.FactorBody_createdDate = CommonHelpers.GetCurrentDate();
                            DBManagement.MainDB.FactorBody.FactorBody_daghi = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_depo2PK = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_depoPK = depoPK;
                            DBManagement.MainDB.FactorBody.FactorBody_description = "";
                            DBManagement.MainDB.FactorBody.FactorBody_edited = "";
                            DBManagement.MainDB.FactorBody.FactorBody_editedDate = "";
                            DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                            DBManagement.MainDB.FactorBody.FactorBody_hazineh = 0;
                            // headerCode carries the pk returned by the header insert, which ties
                            // every line to the new factor.
                            DBManagement.MainDB.FactorBody.FactorBody_headerCode = pkfactorheader;
                            // The web quantity goes into both littleUnitQuantity and quantity.
                            DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(factorBodyWeb.Rows[ii]["quantity"]);
                            DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_mostarName = "";
                            DBManagement.MainDB.FactorBody.FactorBody_mostarPK = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(factorBodyWeb.Rows[ii]["pkHesabdari"]);
                            DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(factorBodyWeb.Rows[ii]["quantity"]);
                            DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifat = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = "";
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 0;
                            // Convert.ToInt64 rounds fractional prices to the nearest whole
                            // number, with halves going to the even neighbour: 12.5 becomes 12 and
                            // 13.5 becomes 14.
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(factorBodyWeb.Rows[ii]["totalPrice1"]);
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(factorBodyWeb.Rows[ii]["totalPrice2"]);
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice23 = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 = 0;
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(factorBodyWeb.Rows[ii]["totalPrice3"]);
                            DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(factorBodyWeb.Rows[ii]["uniqPrice"]);
                            DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi = 0;
                            // The unit comes from the local product's scale, not from the web
                            // line.
                            DBManagement.MainDB.FactorBody.FactorBody_unitPK = CommonHelpers.GetProductScale(Convert.ToInt64(factorBodyWeb.Rows[ii]["pkHesabdari"]));
                            DBManagement.MainDB.FactorBody.FactorBody_visitors = "";
                            DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                        }

                        // Marks the web order as transferred. Until this line runs, the web header
                        // still reads as not transferred to the check above and to the
                        // nottransfered filter.
                        DBManagement.MainAction.PublicIUDWithConString("update factorHeader set winfactorPK = " + pkfactorheader + " where pk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);

                        //sodooreasnad
                        DataTable dtRefresh = new DataTable();
                        // The five SodooreAsnad calls run in this order for the new local factor,
                        // each given its pk as text, the same empty DataTable and the current
                        // fpCode.
                        Public.SodooreAsnad.Foroosh(pkfactorheader.ToString(), dtRefresh, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.TakhfifatForoosh(pkfactorheader.ToString(), dtRefresh, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.TakhfifatForooshTotal(pkfactorheader.ToString(), dtRefresh, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.AFForoosh(pkfactorheader.ToString(), dtRefresh, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.HazinehFactorForoosh(pkfactorheader.ToString(), dtRefresh, Public.PublicVars.fpCode);
                    }
                }

                // Raises toolStripButton10's click handler once, after every ticked row has been
                // handled.
                toolStripButton10.PerformClick();
                progressBar1.Visible = false;
                CommonHelpers.SuccessMessage();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus along calendar1, calendar2 and then radDropDownList5, in the same
            // order as the filter inputs that buttonX15 reads.
            if (e.KeyCode == Keys.Return)
            {
                calendar2.Focus();
            }
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList5.Focus();
            }
        }

        private void grid7_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Colours the current cell's row rather than e.RowIndex: yellow when tik7 is true, and
            // white otherwise, including a null value.
            if (Convert.ToBoolean(grid7["tik7", grid7.CurrentCell.RowIndex].Value))
            {
                grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
            }
            else
            {
                grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
        }
    }
}
