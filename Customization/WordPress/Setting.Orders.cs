/*
 * Lists website invoices, imports the ticked ones into the local database as invoices of type
 * foroosh, and handles the brand/model grid used to group products. buttonX15_Click fills grid6
 * from the web database and keeps raw keys in cell values and Tags. toolStripButton8_Click reads
 * those keys back, calls SyncWebSiteContacts to match or create the local contact, then fills the
 * static FactorHeader and FactorBody holders in DBManagement.MainDB before each Insert. Web tables
 * are reached through conStringWeb and local tables through PublicSelect or publicConString, with
 * local rows scoped by PublicVars.fpCode. In grid7 the tik7 column holds the selection, and
 * several handlers mirror it as yellow (ticked) or white row colors.
 */
using DBManagement = Public.DBManagement;
namespace Customization.WordPress
{
    #region references

    using Dossiers;
    using MainForm;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Public;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    #endregion references

    public partial class Setting : Form
    {
        #region ======================================================================= grids

        #region ============================================================ اختصاص گروه

        /// <summary>
        /// Collects the pkWeb value of every ticked grid1 row, in grid order, and passes the list
        /// with the web connection string to the Web.DefineGroups dialog, shown modally. A null tik
        /// cell converts to false, so that row is skipped. With nothing ticked the list is empty
        /// and the dialog still opens.
        /// </summary>
        private void کالاهایانتخابشدهرابهگروههایخاصیاختصاصبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var pks = new List<long>();

            for (var i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    pks.Add(Convert.ToInt64(grid1["pkWeb", i].Value));
                }
            }

            var dialog = new Web.DefineGroups(pks, this.conStringWeb);
            dialog.ShowDialog();
        }

        #endregion ============================================================ اختصاص گروه

        #region ==================================================================== دسته بندی

        private void brandModelTxt_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Live filter over grid7 driven by the text box. An empty box makes every row visible
        /// again; otherwise each row is shown or hidden by a substring match.
        /// </summary>
        private void brandModelTxt_TextChanged(object sender, EventArgs e)
        {
            if (this.brandModelTxt.Text == string.Empty)
            {
                for (var i = 0; i < this.grid7.Rows.Count; i++)
                {
                    this.grid7.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is the first form of the letter, Replace swaps
                // every occurrence in the whole text, not only the last one. Assigning Text raises
                // TextChanged again; in that nested call the last character is the other form, so
                // this branch is skipped and only the filter runs, and the outer call then filters
                // once more.
                if (this.brandModelTxt.Text.Substring(this.brandModelTxt.Text.Length - 1, 1) == "ی")
                {
                    this.brandModelTxt.Text = this.brandModelTxt.Text.Replace("ی", "ي");
                    // Assigning Text drops the caret, so Select with start equal to the length
                    // puts it back at the end and typing continues after the last character.
                    this.brandModelTxt.Select(this.brandModelTxt.Text.Length, 1);
                }

                // The trimmed text is matched with Contains, which is case-sensitive, against the
                // brand and model columns; a hit in either keeps the row visible. For example,
                // "ab" keeps a row whose brand is "xaby" but hides a row whose brand is "AB".
                for (var i = 0; i < this.grid7.Rows.Count; i++)
                {
                    if (this.grid7["brandCode7", i].Value.ToString().Contains(this.brandModelTxt.Text.Trim()) || this.grid7["modelCode7", i].Value.ToString().Contains(this.brandModelTxt.Text.Trim()))
                    {
                        this.grid7.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.grid7.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// انتخاب همه
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Ticks and highlights only the visible rows, so the current text filter limits the
            // selection. Hidden rows keep whatever tick and color they had.
            for (var i = 0; i < this.grid7.Rows.Count; i++)
            {
                if (this.grid7.Rows[i].Visible)
                {
                    this.grid7["tik7", i].Value = true;
                    this.grid7.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                }
            }
        }

        /// <summary>
        /// حذف انتخاب همه
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Mirror of the select-all button: unticks and whitens only the visible rows, leaving
            // filtered-out rows as they were.
            for (var i = 0; i < this.grid7.Rows.Count; i++)
            {
                if (this.grid7.Rows[i].Visible)
                {
                    this.grid7["tik7", i].Value = false;
                    this.grid7.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }
            }
        }

        /// <summary>
        /// Space toggles the tick of the current grid7 row, sets the matching color, then moves
        /// down one row so repeated presses walk through the grid.
        /// </summary>
        private void grid7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    // An empty grid has no current row, so nothing is toggled.
                    if (this.grid7.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value))
                        {
                            this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value = true;
                            this.grid7.Rows[this.grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value = false;
                            this.grid7.Rows[this.grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        }

                        // Errors raised while moving the current cell are swallowed, so the toggle
                        // already made still stands.
                        try
                        {
                            // On the last row the current cell stays on that row's modelcode7
                            // cell; otherwise it moves to the next row's modelcode7 cell.
                            if (this.grid7.Rows.Count - 1 == this.grid7.CurrentCell.RowIndex)
                            {
                                this.grid7.CurrentCell = this.grid7["modelcode7", this.grid7.CurrentCell.RowIndex];
                            }
                            else
                            {
                                this.grid7.CurrentCell = this.grid7["modelcode7", this.grid7.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch { }
                    }
                }
                catch (Exception x) { System.Windows.Forms.MessageBox.Show(x.Message); }
            }
        }

        #endregion

        #endregion ======================================================================= grids

        #region ========================================================================= combos

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        #region ========================================================================= indexchanged

        /// <summary>
        /// A selection change starts backgroundWorker1 only when a web connection string has been
        /// set. If the worker is still running, RunWorkerAsync throws InvalidOperationException and
        /// the empty catch drops this request.
        /// </summary>
        private void radDropDownList2_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                if (this.conStringWeb != string.Empty)
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// فاکتورهای وب سایت
        /// </summary>
        private void buttonX15_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is cleared first, so a query that returns no rows leaves grid6 empty
                // and shows no success message.
                this.grid6.Rows.Clear();

                // The Tag of radDropDownList5 picks a factorType filter for havaleh or dargah; any
                // other tag adds no condition and lists every type.
                var wtype = string.Empty;
                if (radDropDownList5.SelectedItem.Tag.ToString() == "havaleh")
                {
                    wtype = " and factortype = 'havaleh'";
                }

                if (radDropDownList5.SelectedItem.Tag.ToString() == "dargah")
                {
                    wtype = " and factortype = 'dargah'";
                }

                // The Tag of radDropDownList9 filters on winfactorPK, which the import sets to the
                // local invoice key. Greater than zero means already imported and zero means not
                // yet; any other tag lists both.
                var wstransfer = string.Empty;
                if (radDropDownList9.SelectedItem.Tag.ToString() == "transfered")
                {
                    wstransfer = " and winfactorPK > 0";
                }

                if (radDropDownList9.SelectedItem.Tag.ToString() == "nottransfered")
                {
                    wstransfer = " and winfactorPK = 0";
                }

                var dt = new DataTable();
                // The range covers whole days from calendar1 to calendar2: 00:00:00 on the first
                // date through 23:59:59 on the last, inclusive. The two extra clauses are appended
                // after it, and each starts with " and".
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select customers.pk as contactPK, factorHeader.pk as factorPK, * from factorHeader inner join customers on factorHeader.customerPK = customers.pk where factorHeader.date >= '" + calendar1.GetDate() + " 00:00:00' and factorHeader.date <= '" + calendar2.GetDate() + " 23:59:59' " + wtype + " " + wstransfer, this.conStringWeb);
                if (dt.Rows.Count > 0)
                {
                    this.progressBar1.Maximum = dt.Rows.Count;
                    this.progressBar1.Visible = true;
                    // All rows are added in one call and then filled by index, so row i of grid6
                    // matches row i of dt.
                    this.grid6.Rows.Add(dt.Rows.Count);
                    for (var i = 0; i < dt.Rows.Count; i++)
                    {
                        // Value runs from 0 to Count - 1, so the bar stops one step short of
                        // Maximum before it is hidden.
                        this.progressBar1.Value = i;
                        // pk6 holds the web invoice key that the import reads back from this
                        // column.
                        this.grid6["pk6", i].Value = dt.Rows[i]["factorPK"].ToString();
                        this.grid6["date6", i].Value = dt.Rows[i]["date"].ToString();
                        // The web customer key lives in the Tag of customer6 and the name in its
                        // Value; the import passes this Tag to SyncWebSiteContacts.
                        this.grid6["customer6", i].Tag = dt.Rows[i]["contactPK"].ToString();
                        this.grid6["customer6", i].Value = dt.Rows[i]["name"].ToString();
                        // The raw finalPrice is kept in the Tag, while the Value holds the text
                        // formatted by CommonHelpers.money for display.
                        this.grid6["totalPrice6", i].Tag = dt.Rows[i]["finalPrice"].ToString();
                        this.grid6["totalPrice6", i].Value = CommonHelpers.money(dt.Rows[i]["finalPrice"].ToString());
                        // Known types get a display label in Value and the code in Tag; any other
                        // factorType leaves type6 empty.
                        if (dt.Rows[i]["factorType"].ToString() == "havaleh")
                        {
                            this.grid6["type6", i].Value = "حواله";
                            this.grid6["type6", i].Tag = "havaleh";
                        }

                        if (dt.Rows[i]["factorType"].ToString() == "dargah")
                        {
                            this.grid6["type6", i].Value = "درگاه بانکی";
                            this.grid6["type6", i].Tag = "dargah";
                        }

                        this.grid6["fish6", i].Value = dt.Rows[i]["fish"].ToString();
                    }

                    this.progressBar1.Visible = false;
                    CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception x) {
                System.Windows.Forms.MessageBox.Show(x.Message);
            }
        }

        #endregion ========================================================================= indexchanged

        #endregion ========================================================================= combos

        #region ========================================================================= وارد کردن و درج فاکتور

        /// <summary>
        /// Maps a website customer to a local contact and returns the local key. It returns 0 when
        /// no web customer has that key.
        /// </summary>
        public static long SyncWebSiteContacts(long contactWebPK, string conStringWeb, long contactGroup1PK, long contactGroup2PK)
        {
            long returnValue = 0;

            DataTable dt1 = new DataTable();
            dt1 = Public.DBManagement.MainAction.PublicSelectWithConString("select * from customers where pk =" + contactWebPK + " order by pk", conStringWeb);
            if (dt1.Rows.Count > 0)
            {
                DataTable dtTartif = new DataTable();
                // A local contact matches on an exact mobile value within the current fpCode. If
                // several contacts share it, the first row returned wins. Single quotes are
                // doubled so the value stays inside the SQL literal.
                dtTartif = Public.DBManagement.MainAction.PublicSelect("select pk,hamobile from contacts where hamobile = '" + dt1.Rows[0]["mobile"].ToString().Replace("'", "''") + "' and fpCode = " + Public.PublicVars.fpCode);
                if (dtTartif.Rows.Count > 0)
                {
                    // An existing match has its address and name overwritten with the website
                    // values, and its key is returned.
                    Public.DBManagement.MainAction.PublicIUD("update contacts set HAHomeAddress = '" + dt1.Rows[0]["address"].ToString().Replace("'", "''") + "',haname = '" + dt1.Rows[0]["name"].ToString().Replace("'", "''") + "' where pk = " + dtTartif.Rows[0]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                    returnValue = Convert.ToInt64(dtTartif.Rows[0]["pk"]);
                }
                else
                {
                    // With no match, a new customer contact is created under the two group keys
                    // passed in, using the code from CommonHelpers.maxNumber and the web name,
                    // address and mobile; its returned key becomes the result.
                    returnValue = CommonHelpers.CreateContact(contactGroup1PK, contactGroup2PK, CommonHelpers.maxNumber("code", "contacts", Public.PublicVars.fpCode), dt1.Rows[0]["name"].ToString(), "", "", "", dt1.Rows[0]["address"].ToString(), "", "", dt1.Rows[0]["mobile"].ToString(), "", "", 0, "", "", 0, "", "customer", "", "male", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Public.PublicVars.fpCode);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// وارد کردن سفارشات وب سایت
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens unless the user confirms; any answer other than Yes returns at
                // once.
                if (System.Windows.Forms.MessageBox.Show("آیا مطمئن هستید؟", "توجه", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes) { }
                else
                {
                    return;
                }

                // Moving the current cell ends the edit of a tick checkbox still being edited, so
                // its value is committed before the ticks are read.
                this.grid6.CurrentCell = this.grid6["date6", this.grid6.CurrentCell.RowIndex];
                if (!CommonHelpers.GridHasTik(this.grid6, "tik6"))
                {
                    System.Windows.Forms.MessageBox.Show("کاربر گرامی، فاکتورهای مورد نظر را تیک بزنید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                    this.grid6.Focus();
                    return;
                }

                // The depot and contact-group keys default to 0 when their queries find no rows,
                // and those zeros are then written into new contacts and invoice lines.
                long depoPK = 0,
                    contactGroup1 = 0,
                    contactGroup2 = 0;

                var dt = new DataTable();
                // Only the first group1/group2 pair found for the current fpCode is used for every
                // contact created in this run.
                dt = Public.DBManagement.MainAction.PublicSelect("select ContactsGroups2.pk as g2PK,ContactsGroups1.pk as g1PK from ContactsGroups1 left join ContactsGroups2 on ContactsGroups1.pk = ContactsGroups2.group1PK where ContactsGroups2.fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    contactGroup1 = Convert.ToInt64(dt.Rows[0]["g1PK"]);
                    contactGroup2 = Convert.ToInt64(dt.Rows[0]["g2PK"]);
                }

                // The first depot of the current fpCode is used for every imported invoice line.
                dt = Public.DBManagement.MainAction.PublicSelect("select PK from depo where fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    depoPK = Convert.ToInt64(dt.Rows[0]["PK"]);
                }

                this.progressBar1.Visible = true;
                this.progressBar1.Maximum = this.grid6.Rows.Count;


                for (var i = 0; i < this.grid6.Rows.Count; i++)
                {
                    this.progressBar1.Value = i;
                    if (Convert.ToBoolean(this.grid6["tik6", i].Value))
                    {
                        //---------------------- تبدیل یا افزودن تماس
                        var customerPK = WordPress.Setting.SyncWebSiteContacts(Convert.ToInt64(this.grid6["customer6", i].Tag), this.conStringWeb, contactGroup1, contactGroup2);

                        var dtWin = new DataTable();
                        var webFactorPK = Convert.ToInt64(this.grid6["pk6", i].Value);
                        // The web header is re-read instead of trusting the grid, so an invoice
                        // marked as imported since the grid was filled is skipped. This stops a
                        // repeated run from inserting it twice.
                        dtWin = Public.DBManagement.MainAction.PublicSelectWithConString("select * from factorHeader where pk = " + webFactorPK, this.conStringWeb);
                        if (dtWin.Rows.Count > 0 && dtWin.Rows[0]["winfactorPK"] != DBNull.Value && Convert.ToInt64(dtWin.Rows[0]["winfactorPK"]) > 0)
                        {
                            continue;
                        }

                        var dtHeader = new DataTable();
                        // Web invoice lines are joined to web products to reach pkHesabdari, which
                        // is used as the local product key.
                        dtHeader = Public.DBManagement.MainAction.PublicSelectWithConString("select * from factorBody inner join products on factorBody.productPK = products.pk where headerpk = " + webFactorPK, this.conStringWeb);

                        //---------------------- هدر فاکتور
                        var headerCode = CommonHelpers.maxNumberFactor("foroosh", Public.PublicVars.fpCode);
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_address = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_ashkhasName = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = "0";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_carReceptionPK = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = headerCode;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_created = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_createdDate = CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = customerPK;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_dailyCode = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastCode = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastNo = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = CommonHelpers.GetCurrentDate() + " " + CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = "فاکتورانتقالی از سایت";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_edited = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_editedDate = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "foroosh";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hamlPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_isZayeatHazineh = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_projectPK = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_servicePrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifat = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_type = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatKol = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatMoeen = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili1 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili2 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili3 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili4 = 0;
                        // The web invoice key is stored on the local header, the opposite link to
                        // winfactorPK on the web side.
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_webSiteFactorPK = Convert.ToInt64(dtWin.Rows[0]["pk"]);
                        // Insert returns the new local invoice key. Each body line uses it as
                        // headerCode, and it is written back to the web header below.
                        var factorPK = Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);

                        //----------------------------------------- بدنه فاکتور
                        for (var j = 0; j < dtHeader.Rows.Count; j++)
                        {
                            // Reset clears the static line holder before the next line is filled.
                            Public.DBManagement.MainDB.FactorBody.Reset();
                            Public.DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_arzPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_created = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = CommonHelpers.GetCurrentDate();
                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_depo2PK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = depoPK;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_description = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_edited = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_editedDate = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_hazineh = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = factorPK;
                            // The web quantity fills both quantity fields, so each line is
                            // recorded in a single unit.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(dtHeader.Rows[j]["quantity"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_mostarPK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(dtHeader.Rows[j]["pkHesabdari"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(dtHeader.Rows[j]["quantity"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 0;
                            // Convert.ToInt64 rounds a fractional value to the nearest integer,
                            // and halves go to the even neighbour: 2.5 becomes 2 and 3.5 becomes
                            // 4.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(dtHeader.Rows[j]["totalPrice1"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(dtHeader.Rows[j]["totalPrice2"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice23 = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(dtHeader.Rows[j]["totalPrice3"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(dtHeader.Rows[j]["uniqPrice"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi = 0;
                            // The unit comes from CommonHelpers.GetProductScale for the local
                            // product, not from the web data.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = CommonHelpers.GetProductScale(Convert.ToInt64(dtHeader.Rows[j]["pkHesabdari"]));
                            Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = "";
                            Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                        }

                        // Marking the web header with the local key is what later makes the
                        // re-read check skip this invoice and the transferred filter list it.
                        Public.DBManagement.MainAction.PublicIUDWithConString("update factorHeader set winfactorPK = " + factorPK + " where pk = " + webFactorPK,this.conStringWeb);

                        DataTable dt1 = new DataTable();
                        // Once the invoice is stored, these five SodooreAsnad calls run in this
                        // order, each with the new invoice key as text, an empty DataTable and the
                        // current fpCode.
                        Public.SodooreAsnad.Foroosh(factorPK.ToString(), dt1, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.TakhfifatForoosh(factorPK.ToString(), dt1, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.TakhfifatForooshTotal(factorPK.ToString(), dt1, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.AFForoosh(factorPK.ToString(), dt1, Public.PublicVars.fpCode);
                        Public.SodooreAsnad.HazinehFactorForoosh(factorPK.ToString(), dt1, Public.PublicVars.fpCode);
                    }
                }

                // After the loop, toolStripButton10's click handler runs, then the progress bar is
                // hidden and the success message shown. An exception jumps past these steps to the
                // message box, and rows handled before it keep their inserted invoices and web
                // marks.
                this.toolStripButton10.PerformClick();
                this.progressBar1.Visible = false;
                CommonHelpers.SuccessMessage();
            }
            catch (Exception x) { System.Windows.Forms.MessageBox.Show(x.Message); }
        }

        #endregion ========================================================================= وارد کردن و درج فاکتور

        #region =================================================================================================== KeyDown

        /// <summary>
        /// Enter moves focus from the first date to the second date, and from there to the type
        /// list, so the filter can be filled in from the keyboard.
        /// </summary>
        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.calendar2.Focus();
            }
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.radDropDownList5.Focus();
            }
        }
        #endregion ================================================================================================= KeyDown

        #region =========================================================================== CellValidated

        /// <summary>
        /// انتخاب ردیف
        /// </summary>
        private void grid7_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Colors the current row by its tick, not the row named in e, which keeps mouse edits
            // of tik7 in step with the space-key and select-all coloring.
            if (Convert.ToBoolean(this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value))
            {
                this.grid7.Rows[this.grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
            }
            else
            {
                this.grid7.Rows[this.grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
        }

        #endregion ======================================================================= CellValidated

        #region ================================================================================== click

        private void button1_Click(object sender, EventArgs e)
        {
            // Walks grid1 from row index 1734 to the end, so earlier rows are never visited.
            // Setting CurrentCell before Grid1_Select makes that call work on row i.
            for (var i = 1734; i < grid1.Rows.Count; i++)
            {
                grid1.CurrentCell = grid1["code", i];
                Grid1_Select();

                // A row is handled only when no grid7 row is ticked after Grid1_Select runs.
                if (!CommonHelpers.GridHasTik(grid7,"tik7"))
                {
                    var dt = new DataTable();
                    //برند
                    if(radDropDownList3.SelectedIndex == 0 && radDropDownList4.SelectedIndex == 0 && radDropDownList10.SelectedIndex == 0)
                    {
                    // The local product's brand name is compared without regard to case against
                    // each grid7 modelcode7 value, and only the first match is ticked. A product
                    // with no brand yields no match.
                    dt = DBManagement.MainAction.PublicSelect("select brand.name from products left join brand on products.brandPK = brand.pk where products.pk = " + grid1["pkHesabdari", i].Value);
                    if(dt.Rows.Count > 0)
                    {
                        for (var j = 0; j < grid7.Rows.Count; j++)
                        {
                            if(grid7["modelcode7",j].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                            {
                                grid7["tik7", j].Value = true;
                                break;
                            }
                        }
                    }
                    
                    // The brand2 name chooses a list by three fixed name sets. A name in none of
                    // the sets selects its item in radDropDownList10. Seven of the names select in
                    // radDropDownList3, and two select in radDropDownList4. One name belongs only
                    // to the first set's exclusions and to neither other set, so it changes no
                    // list.
                    dt = DBManagement.MainAction.PublicSelect("select brand2.name from products left join brand2 on products.brand2PK = brand2.pk where products.pk = " + grid1["pkHesabdari", i].Value);
                    if(dt.Rows.Count > 0)
                    {
                        if(dt.Rows[0]["name"].ToString() != "چري" && dt.Rows[0]["name"].ToString() != "ژاپن" && dt.Rows[0]["name"].ToString() != "طرح" && dt.Rows[0]["name"].ToString() != "تايوان" && dt.Rows[0]["name"].ToString() != "کره جنوبی" && dt.Rows[0]["name"].ToString() != "مالزي" && dt.Rows[0]["name"].ToString() != "تايلند" && dt.Rows[0]["name"].ToString() != "ايران" && dt.Rows[0]["name"].ToString() != "متفرقه" && dt.Rows[0]["name"].ToString() != "چين")
                            {
                                // Each search starts at index 1, skipping the first item, compares
                                // without regard to case, and selects only the first match. If no
                                // item matches, the list stays at index 0.
                                for (var j = 1; j < radDropDownList10.Items.Count; j++)
                                {
                                    if(radDropDownList10.Items[j].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                {
                                    radDropDownList10.SelectedIndex = j;
                                    break;
                                }
                            }
                            }
                            else if(dt.Rows[0]["name"].ToString() == "ژاپن" || dt.Rows[0]["name"].ToString() == "تايوان" || dt.Rows[0]["name"].ToString() == "کره جنوبی" || dt.Rows[0]["name"].ToString() == "مالزي" || dt.Rows[0]["name"].ToString() == "تايلند" || dt.Rows[0]["name"].ToString() == "ايران" || dt.Rows[0]["name"].ToString() == "چين")
                            {
                                for (var j = 1; j < radDropDownList3.Items.Count; j++)
                                {
                                    if(radDropDownList3.Items[j].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                    {
                                        radDropDownList3.SelectedIndex = j;
                                        break;
                                    }
                                }
                            }
                            else if(dt.Rows[0]["name"].ToString() == "طرح" || dt.Rows[0]["name"].ToString() == "متفرقه")
                            {
                                for (var j = 1; j < radDropDownList4.Items.Count; j++)
                                {
                                    if(radDropDownList4.Items[j].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                    {
                                        radDropDownList4.SelectedIndex = j;
                                        break;
                                    }
                                }
                            }
                    }
                    // After any grid7 tick and list selection are in place, buttonX5's click
                    // handler runs for this row.
                    buttonX5.PerformClick();
                }
            }
        }
        }
        #endregion

        #region ==============================================================Enter Leave

        /// <summary>
        /// Focus highlighting: each input turns yellow on Enter and white on Leave. textBox4 has
        /// only the Leave handler here.
        /// </summary>
        private void ipAddressInput1_Enter(object sender, EventArgs e)
        {
            this.ipAddressInput1.BackColor = System.Drawing.Color.Yellow;
        }

        private void ipAddressInput1_Leave(object sender, EventArgs e)
        {
            this.ipAddressInput1.BackColor = System.Drawing.Color.White;
        }

        private void textBox5_Enter(object sender, EventArgs e)
        {
            this.textBox5.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            this.textBox5.BackColor = System.Drawing.Color.White;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            this.textBox4.BackColor = System.Drawing.Color.White;
        }
        #endregion ============================================================== Enter Leave
    }
}
