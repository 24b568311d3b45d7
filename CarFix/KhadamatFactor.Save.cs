/*
 * Saves the KhadamatFactor form as a new invoice or as changes to the loaded one, chosen by the
 * status field ("new" or "edit"). Before either branch, the toolbar handler checks the
 * previous-date rights, the invoice count when no lock is present, the access rights, the
 * customer, that lines exist and the date, and it reads the customer's balance into lastBedehi. A
 * new save inserts the header, reads its pk back, and then writes links, lines, service info, the
 * reception link and vouchers against that pk. An edit updates the header and the changed lines in
 * place, then removes and reissues the vouchers. Both branches rely on form state filled
 * elsewhere: headerPK, grid cell Tags holding the numbers, the residHavaleh lists, deletedRecord,
 * delPK and shenavarTbl.
 */
using System;
using System.Windows.Forms;
namespace CarFix
{
    public partial class KhadamatFactor
    {
        /// <summary>
        /// Doubles each single quote so that the text can sit inside a '...' literal in the SQL
        /// built by concatenation below, and turns null into an empty string. Example: it's becomes
        /// it''s.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// The outer try swallows any exception without a message, including those from the date
        /// and version checks. The inner try shows the message of anything thrown during the save
        /// itself.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // public1 is the instance that the lock check and the karkard SMS call use later
                // on.
                Public.Class1 public1 = new Public.Class1();
                System.Data.DataTable dtM5 = new System.Data.DataTable();
                // With no PrevDateUsers row for this fpCode, the date box is simply enabled.
                // Otherwise a user who may not change that date has it cleared, and the empty-date
                // check further down then stops the save with its message.
                dtM5 = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
                if (dtM5.Rows.Count == 0)
                {
                    calendar2.Enabled = true;
                }
                else
                {
                    // calendar2 holds a Shamsi date, which is converted to Miladi for the rights
                    // check together with the user's pk.
                    if (!Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate())
                                                                , Public.PublicVars.userPK))
                    {
                        calendar2.ClearDate();
                    }
                }
                // Without hasLock, once this factorType has 100 invoices in the fpCode, the
                // ExamVersion dialog is shown and nothing is saved. With 99 invoices the save
                // still goes on.
                if (!Public.PublicVars.hasLock)
                {
                    //---------Check Version---------------
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // count(pk) returns a single row, read here as co.
                    dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = '" + factorType + "' and fpCode = " + Public.PublicVars.fpCode);
                    if (dt.Rows.Count < 1)
                    {
                        //--------------------------
                    }
                    else
                    {
                        if (Convert.ToInt64(dt.Rows[0]["co"]) < 100)
                        {
                            //--------------------
                        }
                        else
                        {
                            Public.ExamVersion examVersion = new Public.ExamVersion();
                            examVersion.ShowDialog();
                            return;
                        }
                    }
                    //---------------------------------
                }
                try
                {
                    //------------Check for Access-------------------------

                    if (Public.Class1.HasAccessIUD("khadamatfactornew"))
                    {
                        // goNew and goEdit are refreshed from the access rights on every save. The
                        // branches below test them together with a second HasAccessIUD call.
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (Public.Class1.HasAccessIUD("khadamatfactoredit"))
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                    //------------------------------------
                    if (status == "new")
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        // For a new invoice whose typed code already exists, the box gets the next
                        // free number from maxNumberFactor instead of failing. The duplicate check
                        // further down repeats the lookup with that number. A code that isn't
                        // numeric throws here, and the inner catch shows the message.
                        dt = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where code = " + Convert.ToInt64(nTextBox5.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode + " and factorType = '" + factorType + "'");
                        if (dt.Rows.Count < 1)
                        {
                            //---------------------------------
                        }
                        else
                        {
                            nTextBox5.Text = Public.Class1.maxNumberFactor(factorType, Public.PublicVars.fpCode).ToString();
                        }
                    }
                    //----------------Move to the name3 cell of the current row-------------
                    if (grid3.Rows.Count > 0)
                    {
                        if (grid3.Rows.Count > 0)
                        {
                            // Moves grid3's current cell to the name3 column of the same row, so
                            // the cell being edited there is left before the tik3 ticks are read
                            // below.
                            grid3.CurrentCell = grid3["name3", grid3.CurrentCell.RowIndex];
                        }
                    }



                    // SelectedIndex -1 means no customer is chosen. The list is dropped open so
                    // the user can pick one, and nothing is saved.
                    if (comboBox1.SelectedIndex == -1)
                    {
                        MessageBox.Show("مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        comboBox1.Focus();
                        comboBox1.DroppedDown = true;
                        return;
                    }
                    else if (grid1.Rows.Count < 2 && grid2.Rows.Count < 2)
                    {
                        // The save loops treat the last row of each grid as the new-row slot, so
                        // fewer than two rows in both grids means there is no line to save.
                        MessageBox.Show("کاربر گرامی ، هیچ سطری ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        grid1.Focus();
                        return;
                    }

                    else
                    {
                        // Runs here, and again in the edit branch, before takhPK is written to the
                        // header's takhfifat.
                        ConvertTakhfifatTblToString();

                        // With an empty date, only the message is shown. A date outside the fiscal
                        // range of fpCode falls through without any message. In both cases status
                        // is left as it was, and toolStripButton1 is still run at the end.
                        if (calendar2.GetDate() == string.Empty)
                        {
                            MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (Public.Class1.IsDateInFPRange(calendar2.GetDate(), Public.PublicVars.fpCode))
                        {
                            Public.Class1 c = new Public.Class1();
                            System.Collections.Hashtable hashAcc = new System.Collections.Hashtable();
                            hashAcc = c.BedBesQuickFromRoot(combo1PK[comboBox1.SelectedIndex], Public.PublicVars.fpCode, Public.PublicVars.publicConString
                                                          , "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                            lastBedehi = Convert.ToDouble(hashAcc[combo1PK[comboBox1.SelectedIndex]]);
                            // Set only after a new invoice is fully written. It gates the
                            // BedehkarList step at the end, so a failed or refused new save opens
                            // nothing.
                            bool newSaved = false;
                            #region "New"
                            //----------------New----------------
                            IsGrid1Empty();
                            // The empty flags are refreshed before both branches, and the edit
                            // branch also reads them to decide which grids to write.
                            IsGrid2Empty();
                            if (status == "new")
                            {
                                if (Public.Class1.HasAccessIUD("khadamatfactornew"))
                                {
                                    IsGrid1Empty();
                                    IsGrid2Empty();
                                    if (grid1Empty == false || grid2Empty == false)
                                    {
                                        // The previous headerPK is kept for the voucher deletions
                                        // below. headerPK stays 0 until the new header's pk is
                                        // read back after the insert.
                                        long forDeleteHeaderPK = headerPK;
                                        headerPK = 0;
                                        if (goNew)
                                        {
                                            if (grid1Empty == false)
                                            {
                                                CheckDataGrid1();
                                            }
                                            if (grid2Empty == false)
                                            {
                                                CheckDataGrid2();
                                            }
                                            // A failed line check stops the save before anything
                                            // is written. CheckDataGrid2 skips itself after a
                                            // parts fault, so only one message appears.
                                            if (checkDataStatus == false)
                                            {
                                                return;
                                            }
                                            // A pishfactorforooshcarfix invoice gets no vouchers,
                                            // so none are removed for it. For other types, each
                                            // listed type of forDeleteHeaderPK has its shenavar
                                            // part removed and then the voucher itself. This list
                                            // has nine types, while the delete handler's list also
                                            // holds 44.
                                            if (factorType != "pishfactorforooshcarfix")
                                            {
                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 4, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 4, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 8, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 8, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 12, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 12, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 16, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 16, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 20, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 20, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 49, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 49, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 58, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 58, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 59, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 59, Public.PublicVars.fpCode);

                                                Public.SodooreAsnad.DeleteShenavar(forDeleteHeaderPK, 62, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(forDeleteHeaderPK, 62, Public.PublicVars.fpCode);
                                            }

                                            if (grid1.Rows.Count < 1 && grid2.Rows.Count < 1)
                                            {
                                                MessageBox.Show("هیچ خطی برای ثبت وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                            System.Data.DataTable dt = new System.Data.DataTable();
                                            // The duplicate check uses fpCode, factorType and
                                            // code. An existing header skips the whole insert and
                                            // shows the code-taken message instead.
                                            dt = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where fpCode = " + Public.PublicVars.fpCode + " and factorType = '" + factorType + "' and code = " + Convert.ToInt64(nTextBox5.SimpleText));
                                            if (dt.Rows.Count == 0)
                                            {
                                                // An empty discount box becomes 0.0 so that
                                                // takhfifPriceAll can be converted below.
                                                if (nTextBox2.Text == string.Empty)
                                                {
                                                    nTextBox2.Text = "0.0";
                                                }

                                                // The history entry is written before the header.
                                                // Its description text depends on whether the type
                                                // is pishfactorforooshcarfix.
                                                Public.DBManagement.MainDB.UsersHistory.Reset();
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                                if (factorType == "pishfactorforooshcarfix")
                                                {
                                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت پیش فاکتور قطعات و خدمات تعمیرگاه شماره " + nTextBox5.SimpleText;
                                                }
                                                else
                                                {
                                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت فاکتور قطعات و خدمات تعمیرگاه شماره " + nTextBox5.SimpleText;
                                                }
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "carKhadamatFactor";
                                                Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                                if (nTextBox1.SimpleText == "0.0")
                                                {
                                                    nTextBox1.Text = "0.0";
                                                }

                                                // The shared FactorHeader record is Reset and then
                                                // filled field by field up to its Insert. A field
                                                // added to the header table has to be set within
                                                // this span.
                                                Public.DBManagement.MainDB.FactorHeader.Reset();
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_created = "1";
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifat = takhPK;
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_createdDate = Public.Class1.GetCurrentDate();
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = Convert.ToDouble(label26.Tag);
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = hazinehDescription;
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = comboBox5.SelectedIndex;
                                                // A hazinehValue that doesn't parse is stored as 0
                                                // instead of stopping the save.
                                                try
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = Convert.ToDouble(nTextBox1.SimpleText);
                                                }
                                                catch
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0;
                                                }
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = Convert.ToInt64(nTextBox5.SimpleText);
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = combo1PK[comboBox1.SelectedIndex];
                                                // calendar2.Tag, when set, holds a time to keep;
                                                // otherwise the current time is used. date stores
                                                // the date box, a space and that time, while time
                                                // stores the time alone.
                                                if (calendar2.Tag == null)
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + Public.Class1.GetCurrentTime();
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();
                                                }
                                                else
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + calendar2.Tag.ToString();
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = calendar2.Tag.ToString();
                                                }

                                                // Only pishfactorforooshcarfix is stored under its
                                                // own factorType; every other type is stored as
                                                // carfix.
                                                if (factorType == "pishfactorforooshcarfix")
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = factorType;
                                                }
                                                else
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "carfix";
                                                }
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;

                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = textBox1.Text.Trim();

                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = comboBox3.SelectedIndex;

                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll =
                                                       Convert.ToDouble(nTextBox2.SimpleText);
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = comboBox4.SelectedIndex;
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = Convert.ToDouble(label12.Tag);
                                                // A Tag holding an empty string is replaced with 0
                                                // before the af price is converted.
                                                if (label11.Tag == string.Empty)
                                                {
                                                    label11.Tag = 0;
                                                }
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = Convert.ToDouble(label11.Tag);
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = motoriName;
                                                // The shenavar text is built from shenavarTbl, the
                                                // same table the voucher calls receive.
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = motoriTel;
                                                // The motoriPardakht flag is stored as 1 or 0.
                                                if (motoriPardakht == true)
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 1;
                                                }
                                                else
                                                {
                                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                                                }
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = textBox5.Text.Trim();

                                                // The reception number typed in nTextBox4 is looked
                                                // up by pCode in this fpCode. With no match,
                                                // carReceptionPK isn't set on the header.
                                                if (nTextBox4.Text != string.Empty)
                                                {
                                                    System.Data.DataTable dttmp = new System.Data.DataTable();
                                                    dttmp = Public.DBManagement.MainAction.PublicSelect("select pk from carreception where pCode = " + nTextBox4.SimpleText + " and fpCode = "
                                                                + Public.PublicVars.fpCode);
                                                    if (dttmp.Rows.Count < 1)
                                                    {
                                                        //------------------
                                                    }
                                                    else
                                                    {
                                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_carReceptionPK = Convert.ToInt64(dttmp.Rows[0]["pk"]);
                                                    }
                                                }
                                                // The three tax drop-downs keep their codes in the
                                                // selected items' Tags. A drop-down with no
                                                // selection throws here, and the inner catch shows
                                                // the message.
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_TaxFactorType = radDropDownList1.SelectedItem.Tag.ToString();
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_TaxAction = radDropDownList2.SelectedItem.Tag.ToString();
                                                Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_smTasviyeh = radDropDownList3.SelectedItem.Tag.ToString();

                                                // The Insert result isn't used; the pk is read back
                                                // by query on the next lines instead.
                                                Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);

                                                System.Data.DataTable dtHeader = new System.Data.DataTable();
                                                // The new pk is found by factorType, fpCode and
                                                // code, the same keys the duplicate check used. With
                                                // no row found, Rows[0] throws and no lines are
                                                // written after the header.
                                                dtHeader = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where factorType = '" + factorType + "' and fpCode = "
                                                            + Public.PublicVars.fpCode + " and code = " + Convert.ToInt64(nTextBox5.SimpleText));
                                                long lastHeaderPK = Convert.ToInt64(dtHeader.Rows[0]["pk"]);
                                                // headerPK now points at the new invoice.
                                                // CreateBforooshFactor, BedehkarList and the next
                                                // edit save use this value.
                                                headerPK = lastHeaderPK;

                                                //---------------------------------
                                                if (factorType != "pishfactorforooshcarfix")
                                                {
                                                    // Each pk gathered in residHavalehPK1 is linked to
                                                    // the invoice through factorRH, and its own header
                                                    // is set to active = 0. The delete handler sets
                                                    // these headers back to 1. Not done for
                                                    // pishfactorforooshcarfix.
                                                    if (residHavalehPK1.Count > 0)
                                                    {
                                                        for (int i = 0; i < residHavalehPK1.Count; i++)
                                                        {
                                                            Public.DBManagement.MainDB.FactorRH.Reset();
                                                            Public.DBManagement.MainDB.FactorRH.FactorRH_factorPK = lastHeaderPK;
                                                            Public.DBManagement.MainDB.FactorRH.FactorRH_fpCode = Public.PublicVars.fpCode;
                                                            Public.DBManagement.MainDB.FactorRH.FactorRH_rhPK = Convert.ToInt64(residHavalehPK1[i]);
                                                            Public.DBManagement.MainDB.FactorRH.Insert(Public.PublicVars.publicConString);
                                                            Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 0 where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(residHavalehPK1[i]));
                                                        }
                                                    }
                                                }
                                                //---------------------------------------
                                                if (grid3.Rows.Count > 0)
                                                {
                                                    // Each grid3 row ticked in tik3 links its pk3 to the
                                                    // new invoice in sd2Factor; unticked rows add
                                                    // nothing.
                                                    for (int i = 0; i < grid3.Rows.Count; i++)
                                                    {
                                                        if (Convert.ToBoolean(grid3["tik3", i].Value) == true)
                                                        {
                                                            Public.DBManagement.MainDB.SD2Factor.Reset();
                                                            Public.DBManagement.MainDB.SD2Factor.SD2Factor_factorPK = lastHeaderPK;
                                                            Public.DBManagement.MainDB.SD2Factor.SD2Factor_fpCode = Public.PublicVars.fpCode;
                                                            Public.DBManagement.MainDB.SD2Factor.SD2Factor_sdPK = Convert.ToInt64(grid3["pk3", i].Value);
                                                            Public.DBManagement.MainDB.SD2Factor.Insert(Public.PublicVars.publicConString);
                                                        }
                                                    }
                                                }
                                                //------------------------------------
                                                if (grid1Empty == false)
                                                {
                                                    // Rows.Count - 1 leaves out the new-row slot; every
                                                    // other row of grid1 is written as a parts line.
                                                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                                    {
                                                        Public.DBManagement.MainDB.FactorBody.Reset();
                                                        // af is taken from the cell text: محاسبه شود gives
                                                        // 1, while محاسبه نشود, null or any other text gives
                                                        // 0.
                                                        int af = 0;
                                                        if (grid1["af", i].Value == null)
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                        if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                            if (grid1["af", i].Value.ToString() == "محاسبه شود")
                                                        {
                                                            af = 1;
                                                        }

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_af = af;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_created = "1";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = Public.Class1.GetCurrentDate();
                                                        // Most prices and unit quantities come from cell
                                                        // Tags, while ids, percents and quan come from
                                                        // Values. Convert turns a null Tag or Value into 0.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                                                        // A null description or mostarName is written back
                                                        // into the grid as an empty string. A null
                                                        // mostarName also gets the Tag "0", so mostarPK
                                                        // converts to 0.
                                                        if (grid1["description", i].Value == null)
                                                        {
                                                            grid1["description", i].Value = "";
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                                                        if (grid1["mostarName", i].Value == null)
                                                        {
                                                            grid1["mostarName", i].Value = "";
                                                            grid1["mostarName", i].Tag = "0";
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", i].Value.ToString();
                                                        // A null visitor Tag becomes an empty string, so
                                                        // ToString below doesn't throw.
                                                        if (grid1["visitor", i].Tag == null)
                                                        {
                                                            grid1["visitor", i].Tag = string.Empty;
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = grid1["visitor", i].Tag.ToString();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_mostarPK = Convert.ToInt64(grid1["mostarName", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = lastHeaderPK;

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid1["afPart1Percent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid1["afPart2Percent", i].Value);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", i].Value);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid1["afpercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", i].Tag);

                                                        // Math.Abs keeps the stored unit price non-negative:
                                                        // a Tag of -12000 is stored as 12000. The edit path
                                                        // writes the Tag as it stands.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Abs(Convert.ToDouble(grid1["uniqPrice", i].Tag)));
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                                                        // canSaveZeroPrice and takhfifat are copied from the
                                                        // line as they stand.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = Convert.ToInt64(grid1["takhfifat", i].Tag);
                                                        // takhfifatPercent is stored as text, and a null
                                                        // Value here throws into the inner catch.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = grid1["takhfifatPercent", i].Value.ToString();
                                                        // The two tests cover true and false, so daghi is
                                                        // set to 1 or 0 on every line.
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == true)
                                                        {
                                                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 1;
                                                        }
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == false)
                                                        {
                                                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 0;
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                                                    }
                                                }
                                                if (grid2Empty == false)
                                                {
                                                    // Service lines follow the same pattern under
                                                    // recordType "khadamat", again without the new-row
                                                    // slot.
                                                    for (int i = 0; i < grid2.Rows.Count - 1; i++)
                                                    {
                                                        Public.DBManagement.MainDB.FactorBody.Reset();
                                                        int af = 0;
                                                        if (grid2["af1", i].Value == null)
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                        if (grid2["af1", i].Value.ToString() == "محاسبه نشود")
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                            if (grid2["af1", i].Value.ToString() == "محاسبه شود")
                                                        {
                                                            af = 1;
                                                        }
                                                        // af follows the same text mapping as the parts
                                                        // lines.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_af = af;

                                                        if (grid2["description1", i].Value == null)
                                                        {
                                                            grid2["description1", i].Value = "";
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid2["description1", i].Value.ToString();

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_created = "1";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = Public.Class1.GetCurrentDate();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = lastHeaderPK;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid2["afPart1Percent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid2["afPart2Percent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid2["littleUnitQuantity1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid2["kalaPK1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid2["takhfiftype1", i].Value);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid2["totalPrice1_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid2["totalPrice2_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid2["totalPrice3_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid2["afpercent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid2["afPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(grid2["uniqPrice1", i].Tag);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid2["quan1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "khadamat";
                                                        // The tamirkar Tag holds the pk set by the Activated
                                                        // handler. sherkatPercent and tamirkarPercent are
                                                        // stored on the same line.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = Convert.ToInt64(grid2["tamirkar", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = Convert.ToDouble(grid2["sherkatPercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = Convert.ToDouble(grid2["tamirkarPercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = Convert.ToInt64(grid2["takhfifat1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = grid2["takhfifatPercent1", i].Value.ToString();

                                                        Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);

                                                        // Each service line also gets a
                                                        // CarFactorKhadamatInfo row keyed by the factor and
                                                        // khedmat pk. Each share is its percent times the
                                                        // line's totalPrice3 Tag over 100. Example:
                                                        // sahmPeymankar 30 on a totalPrice3 of 200000 gives
                                                        // 60000. totalPrice is stored as 0.
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.Reset();
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_factorPK = lastHeaderPK;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_khedmatPK = Convert.ToInt64(grid2["kalaPK1", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmPeymankarPercent = Convert.ToDouble(grid2["sahmPeymankar", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmPeymankarPrice = Convert.ToDouble(grid2["sahmPeymankar", i].Value)*Convert.ToInt64(grid2["totalPrice3_1", i].Tag)/100;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmSherkatPercent = Convert.ToDouble(grid2["sahmSherkat", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmSherkatPrice = Convert.ToDouble(grid2["sahmSherkat", i].Value)*Convert.ToInt64(grid2["totalPrice3_1", i].Tag)/100;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_totalPrice = 0;

                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.Insert(Public.PublicVars.publicConString);

                                                    }
                                                }
                                                //--------------------
                                                if (nTextBox4.Tag != null)
                                                {
                                                    // A null or zero Tag adds no reception link, so the
                                                    // invoice stays unlinked.
                                                    if (Convert.ToInt64(nTextBox4.Tag) != 0)
                                                    {
                                                        Public.DBManagement.MainDB.CarFactorReceptionAssign.Reset();
                                                        Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_factorPK = lastHeaderPK;
                                                        Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_receptionPK = Convert.ToInt64(nTextBox4.Tag);
                                                        Public.DBManagement.MainDB.CarFactorReceptionAssign.Insert(Public.PublicVars.publicConString);
                                                    }
                                                }
                                                //----------------------------------
                                                Public.TablesRec.factorHeaderRec(lastHeaderPK, "insert", Public.PublicVars.fpCode);
                                                //------------sodooreAsnad---------------
                                                if (factorType != "pishfactorforooshcarfix")
                                                {
                                                    // Vouchers are issued only for types other than
                                                    // pishfactorforooshcarfix, all from the new pk and
                                                    // shenavarTbl. Unlike the edit branch, the total, af
                                                    // total and hazineh vouchers are issued here without
                                                    // checking their amounts.
                                                    Public.SodooreAsnad.Foroosh(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.CarfixTamirkar(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.TakhfifatForooshTotal(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.AFForoosh(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.AFForooshTotal(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.HazinehFactorForoosh(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.ForooshPoorsant(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                    Public.SodooreAsnad.CarFixTakhfifatForoosh(lastHeaderPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                                }
                                                //-------------------
                                                SendSMSNew(lastHeaderPK);
                                                // Both SMS calls take the new pk and run only after
                                                // the vouchers are issued.
                                                public1.SendSMSCarfixFactorUserKarkard(lastHeaderPK);
                                                // Marks the new save as complete so the BedehkarList
                                                // step below can run.
                                                newSaved = true;
                                                Public.Class1.SuccessMessage();
                                            }
                                            else
                                            {
                                                // The code is taken: nothing is written, and focus
                                                // goes back to the code box.
                                                MessageBox.Show("کد فاکتور قبلا ثبت شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                nTextBox5.Focus();
                                            }
                                        }
                                        else
                                        {
                                            // goNew was false when the rights were read at the
                                            // start of this save.
                                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                }
                                else
                                {
                                    // HasAccessIUD refused the new-invoice right, so nothing is
                                    // written.
                                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                            }
                            #endregion
                            #region "Edit"
                            //-----------------Edit -------------------------

                            bool bforooshM = false;
                            // The edit branch works on the loaded invoice's headerPK. Checks,
                            // history, the header update, line writes, links and vouchers follow
                            // in that order.
                            if (status == "edit")
                            {
                                if (Public.Class1.HasAccessIUD("khadamatfactoredit"))
                                {

                                    // A locked invoice stops the edit before any row is changed.
                                    if (public1.GetSanadLock("factor", headerPK))
                                    {
                                        MessageBox.Show("این فاکتور قفل است و قابل تغییر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        return;
                                    }
                                    //---------------invisibleColumn---------------------------
                                    try
                                    {
                                        // Moves grid1's current cell to column 0 of the same row,
                                        // so the cell being edited is left. With no current cell,
                                        // the exception is ignored.
                                        grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex];
                                    }
                                    catch
                                    {

                                    }
                                    //------------------
                                    if (goEdit)
                                    {
                                        // The edit checks skip lines whose edited flag is "0", and
                                        // the service check runs only after the parts check has
                                        // passed.
                                        CheckDataEditGrid1();
                                        if (checkDataStatus == false)
                                        {
                                            return;
                                        }
                                        CheckDataEditGrid2();
                                        if (checkDataStatus == false)
                                        {
                                            return;
                                        }

                                        // The edit history entry is written before any change, so
                                        // it stays even if a later step throws.
                                        Public.DBManagement.MainDB.UsersHistory.Reset();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح فاکتور قطعات و خدمات تعمیرگاه شماره " + nTextBox5.SimpleText;

                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "carKhadamatFactor";
                                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                        //--------------------------deleted PK--------------------------
                                        if (deletedRecord.Count > 0)
                                        {
                                            // Lines removed on the form were collected in
                                            // deletedRecord. Their factorBody rows are deleted by
                                            // pk, and the list is emptied so a second save doesn't
                                            // repeat the deletes.
                                            for (int i = 0; i < deletedRecord.Count; i++)
                                            {
                                                Public.DBManagement.MainAction.PublicIUD("delete from factorBody where pk = " + deletedRecord[i] + " and fpCode = "
                                                                                         + Public.PublicVars.fpCode);
                                            }
                                            deletedRecord.Clear();
                                        }
                                        //----------------------------------------------------------------
                                        int motoriPardakhtInt = 0;
                                        // The flag becomes 1 or 0 for the header update that
                                        // follows. That update splices numbers in as text, passes
                                        // free text through EscapeSqlText, and finds the header by
                                        // fpCode, code and factorType.
                                        if (motoriPardakht == true)
                                        {
                                            motoriPardakhtInt = 1;
                                        }
                                        else
                                        {
                                            motoriPardakhtInt = 0;
                                        }
                                        //------------------
                                        ConvertTakhfifatTblToString();
                                        //------------------
                                        Public.DBManagement.MainAction.PublicIUD("update factorHeader set customerPK = " + combo1PK[comboBox1.SelectedIndex] + " , date = '" + calendar2.GetDate() + " " + calendar2.Tag + "', time = '" + calendar2.Tag + "',takhfifat = '"
                                                                                     + takhPK + "',takhfifTypeall = " + comboBox3.SelectedIndex + ", takhfifPriceAll = " + nTextBox2.SimpleText + " ,shenavar = '" + Public.Class1.MakeShenavarToString(shenavarTbl) + "' "
                                                                        + ",edited = '1',editedDate = '" + Public.Class1.GetCurrentDate() + "', hazinehPrice = " + label26.Tag + ",hazinehDescription = '" + EscapeSqlText(hazinehDescription) + "',taxFactorType = '" + radDropDownList1.SelectedItem.Tag.ToString() + "', smTasviyeh = '" + radDropDownList3.SelectedItem.Tag.ToString() + "'"
                                                                                        + ",taxAction = '" + radDropDownList2.SelectedItem.Tag.ToString() + "',hazinehType = " + comboBox5.SelectedIndex + " , hazinehValue = " + nTextBox1.SimpleText + ""
                                                                                        + ",afTypeAll = " + comboBox4.SelectedIndex + ",afPrice = " + label11.Tag + ",description = '" + EscapeSqlText(textBox1.Text.Trim()) + "', tel = '" + EscapeSqlText(textBox5.Text.Trim()) + "' ,afPercent = " + label12.Tag + ",motoriName = '" + EscapeSqlText(motoriName) + "',motoriTel = '" + EscapeSqlText(motoriTel)
                                                                                        + "',motoriPardakht = " + motoriPardakhtInt + "  where fpCode = " + Public.PublicVars.fpCode + " and code = "
                                                                                        + Convert.ToInt64(nTextBox5.SimpleText) + " and factortype = '" + factorType + "'");

                                        //----------------residHavaleh----------------------------
                                        if (factorType != "pishfactorforooshcarfix")
                                        {
                                            // The pks added in residHavalehPK get factorRH links
                                            // and are set to active = 0, as in a new save, but
                                            // from the edit list. Not done for
                                            // pishfactorforooshcarfix.
                                            if (residHavalehPK.Count > 0)
                                            {
                                                for (int i = 0; i < residHavalehPK.Count; i++)
                                                {
                                                    Public.DBManagement.MainDB.FactorRH.Reset();
                                                    Public.DBManagement.MainDB.FactorRH.FactorRH_factorPK = headerPK;
                                                    Public.DBManagement.MainDB.FactorRH.FactorRH_fpCode = Public.PublicVars.fpCode;
                                                    Public.DBManagement.MainDB.FactorRH.FactorRH_rhPK = Convert.ToInt64(residHavalehPK[i]);
                                                    Public.DBManagement.MainDB.FactorRH.Insert(Public.PublicVars.publicConString);
                                                    Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 0 where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(residHavalehPK[i]));
                                                }
                                            }
                                        }
                                        //---------------------------------------
                                        int af = 0;
                                        // The grid3 links are rebuilt: all sd2Factor rows of
                                        // headerPK are deleted and the ticked rows are inserted
                                        // again. With an empty grid3, the old links stay as they
                                        // are.
                                        if (grid3.Rows.Count > 0)
                                        {
                                            Public.DBManagement.MainAction.PublicIUD("delete from sd2Factor where factorPK = " + headerPK + " and fpCode = "
                                                                                     + Public.PublicVars.fpCode);
                                            for (int i = 0; i < grid3.Rows.Count; i++)
                                            {
                                                if (Convert.ToBoolean(grid3["tik3", i].Value) == true)
                                                {
                                                    Public.DBManagement.MainDB.SD2Factor.Reset();
                                                    Public.DBManagement.MainDB.SD2Factor.SD2Factor_factorPK = headerPK;
                                                    Public.DBManagement.MainDB.SD2Factor.SD2Factor_fpCode = Public.PublicVars.fpCode;
                                                    Public.DBManagement.MainDB.SD2Factor.SD2Factor_sdPK = Convert.ToInt64(grid3["pk3", i].Value);
                                                    Public.DBManagement.MainDB.SD2Factor.Insert(Public.PublicVars.publicConString);
                                                }
                                            }
                                        }
                                        if (grid1Empty == false)
                                        {
                                            // Only rows whose edited cell is "1" are written;
                                            // unchanged lines keep their stored values.
                                            for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                            {
                                                if (grid1["edited", i].Value.ToString() == "1")
                                                {
                                                    // Here an empty string also maps to 0. af keeps its
                                                    // last value for any other text.
                                                    if (grid1["af", i].Value == null)
                                                    {
                                                        af = 0;
                                                    }
                                                    else
                                                    {
                                                        if (grid1["af", i].Value.ToString() == string.Empty)
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                        {
                                                            if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                                                            {
                                                                af = 0;
                                                            }
                                                            else
                                                            {
                                                                if (grid1["af", i].Value.ToString() == "محاسبه شود")
                                                                {
                                                                    af = 1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // A row with no pk was added after the invoice was
                                                    // loaded, so it is inserted, and evsaLiaDoInsert is
                                                    // set so the CRM gets the invoice again. A row with
                                                    // a pk is updated in place.
                                                    if (grid1["pk", i].Value == null)
                                                    {
                                                        evsaLiaDoInsert = true;
                                                        Public.DBManagement.MainDB.FactorBody.Reset();
                                                        int af1 = 0;
                                                        if (grid1["af", i].Value == null)
                                                        {
                                                            af1 = 0;
                                                        }
                                                        else
                                                        if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                                                        {
                                                            af1 = 0;
                                                        }
                                                        else
                                                            if (grid1["af", i].Value.ToString() == "محاسبه شود")
                                                        {
                                                            af1 = 1;
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_af = af1;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_created = "1";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = Public.Class1.GetCurrentDate();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                                                        if (grid1["description", i].Value == null)
                                                        {
                                                            grid1["description", i].Value = "";
                                                        }
                                                        if (grid1["mostarName", i].Value == null)
                                                        {
                                                            grid1["mostarName", i].Value = "";
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", i].Value.ToString();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = Convert.ToString(grid1["visitor", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_mostarPK = Convert.ToInt64(grid1["mostarName", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPK;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid1["afPart1Percent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid1["afPart2Percent", i].Value);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", i].Value);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid1["afpercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", i].Tag);

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(grid1["uniqPrice", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = Convert.ToDouble(grid1["takhfifat", i].Tag);
                                                        // totalPrice23 is written here and in the update
                                                        // below, but not in a new save.
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice23 = Convert.ToDouble(grid1["totalPrice23", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = Convert.ToInt64(grid1["takhfifat", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = grid1["takhfifatPercent", i].Value.ToString();
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == true)
                                                        {
                                                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 1;
                                                        }
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == false)
                                                        {
                                                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 0;
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                                                    }
                                                    else
                                                    {
                                                        // bforooshM and its quantity are added to the update
                                                        // only when the line is marked and its returned
                                                        // quantity is neither empty nor "0". The stored text
                                                        // is the Tag, %, the Value, %: a Tag of "" and a
                                                        // Value of 2 give "%2%". Setting bforooshM also
                                                        // starts CreateBforooshFactor after the lines are
                                                        // saved.
                                                        string forooshMComm = string.Empty;
                                                        string forooshMCommSecond = string.Empty;
                                                        if (Convert.ToBoolean(grid1["bforooshM", i].Value) == true)
                                                        {
                                                            if (grid1["bforooshMQuantity", i].Value != null)
                                                            {
                                                                if (grid1["bforooshMQuantity", i].Value.ToString() != string.Empty)
                                                                {
                                                                    if (grid1["bforooshMQuantity", i].Value.ToString() != "0")
                                                                    {
                                                                        if (grid1["bforooshMQuantity", i].Tag == null)
                                                                        {
                                                                            grid1["bforooshMQuantity", i].Tag = "";
                                                                        }
                                                                        forooshMComm = ",bforooshM = 1";
                                                                        forooshMCommSecond = ",bforooshMQuantity = '" + EscapeSqlText(grid1["bforooshMQuantity", i].Tag.ToString() + "%" + grid1["bforooshMQuantity", i].Value.ToString() + "%") + "'";
                                                                        bforooshM = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // daghi becomes 1 or 0 for the update statement.
                                                        long daghi = 0;
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == true)
                                                        {
                                                            daghi = 1;
                                                        }
                                                        if (Convert.ToBoolean(grid1["daghi", i].Value) == false)
                                                        {
                                                            daghi = 0;
                                                        }
                                                        // Numeric cells are spliced into the statement as
                                                        // they stand, and text cells go through
                                                        // EscapeSqlText. The row is matched by fpCode and
                                                        // its own pk.
                                                        Public.DBManagement.MainAction.PublicIUD("update factorBody set productPK = " + grid1["kalaPK", i].Value + " , depoPK = " + grid1["anbarPK", i].Value + ", unitPK = " + grid1["vahedPK", i].Value + ", bigUnitQuantity = "
                                                        + grid1["bigUnitQuantity", i].Tag + " , littleUnitQuantity = " + grid1["littleUnitQuantity", i].Tag + " , uniqPrice = " + grid1["uniqPrice", i].Tag + " , totalPrice1 =  " + grid1["totalPrice1", i].Tag + ""
                                                        + ",edited = '1', editedDate = '" + Public.Class1.GetCurrentDate() + "' , takhfifType = " + grid1["takhfifType", i].Value + " , takhfifPrice = " + grid1["takhfifPrice", i].Tag + " , totalPrice2 = "
                                                        + grid1["totalPrice2", i].Tag + ", totalPrice3 = " + grid1["totalPrice3", i].Tag + ", afPrice = " + grid1["afPrice", i].Tag + ",canSaveZeroPrice = " + grid1["canSaveZeroPrice", i].Value
                                                        + ", description = '" + EscapeSqlText(grid1["description", i].Value) + "', takhfifat = " + grid1["takhfifat", i].Tag + forooshMComm + forooshMCommSecond + ", totalPrice23 = " + grid1["totalPrice23", i].Tag
                                                        + ", takhfifatPercent = '" + EscapeSqlText(grid1["takhfifatPercent", i].Value) + "', mostarPK = " + grid1["mostarName", i].Tag + ", mostarName = '" + EscapeSqlText(grid1["mostarName", i].Value) + "', daghi = " + daghi
                                                        + " , visitors = '" + EscapeSqlText(grid1["visitor", i].Tag) + "' , quantity = " + grid1["quan", i].Value + " , afpercent = " + grid1["afpercent", i].Value + ", af = " + af
                                                        + "  where fpCode = " + Public.PublicVars.fpCode + " and  pk = " + grid1["pk", i].Value);
                                                    }
                                                }
                                            }
                                        }
                                        if (grid2Empty == false)
                                        {
                                            for (int i = 0; i < grid2.Rows.Count - 1; i++)
                                            {
                                                // Service lines are written only when edited1 is
                                                // "1", with the same af mapping as the parts lines.
                                                if (grid2["edited1", i].Value.ToString() == "1")
                                                {
                                                    if (grid2["af1", i].Value == null)
                                                    {
                                                        af = 0;
                                                    }
                                                    else
                                                    {
                                                        if (grid2["af1", i].Value.ToString() == string.Empty)
                                                        {
                                                            af = 0;
                                                        }
                                                        else
                                                        {
                                                            if (grid2["af1", i].Value.ToString() == "محاسبه نشود")
                                                            {
                                                                af = 0;
                                                            }
                                                            else
                                                            {
                                                                if (grid2["af1", i].Value.ToString() == "محاسبه شود")
                                                                {
                                                                    af = 1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // A new service line is inserted together with its
                                                    // CarFactorKhadamatInfo row, as in a new save, but
                                                    // under headerPK.
                                                    if (grid2["pk1", i].Value == null)
                                                    {
                                                        evsaLiaDoInsert = true;
                                                        Public.DBManagement.MainDB.FactorBody.Reset();
                                                        int af1 = 0;
                                                        if (grid2["af1", i].Value == null)
                                                        {
                                                            af1 = 0;
                                                        }
                                                        else
                                                        if (grid2["af1", i].Value.ToString() == "محاسبه نشود")
                                                        {
                                                            af1 = 0;
                                                        }
                                                        else
                                                            if (grid2["af1", i].Value.ToString() == "محاسبه شود")
                                                        {
                                                            af1 = 1;
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_af = af1;

                                                        if (grid2["description1", i].Value == null)
                                                        {
                                                            grid2["description1", i].Value = "";
                                                        }
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid2["description1", i].Value.ToString();

                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_created = "1";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = Public.Class1.GetCurrentDate();
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPK;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid2["afPart1Percent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid2["afPart2Percent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid2["littleUnitQuantity1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid2["kalaPK1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid2["takhfiftype1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid2["totalPrice1_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid2["totalPrice2_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid2["totalPrice3_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid2["afpercent1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid2["afPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(grid2["uniqPrice1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid2["quan1", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = Convert.ToInt64(grid2["tamirkar", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = Convert.ToDouble(grid2["sherkatPercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = Convert.ToDouble(grid2["tamirkarPercent", i].Value);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "khadamat";
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = Convert.ToDouble(grid2["takhfifat1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice23 = Convert.ToDouble(grid2["totalPrice23_1", i].Tag);
                                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = grid2["takhfifatPercent1", i].Value.ToString();

                                                        Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);

                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.Reset();
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_factorPK = headerPK;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_fpCode = Public.PublicVars.fpCode;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_khedmatPK = Convert.ToInt64(grid2["kalaPK1", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmPeymankarPercent = Convert.ToDouble(grid2["sahmPeymankar", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmPeymankarPrice = Convert.ToDouble(grid2["sahmPeymankar", i].Value)*Convert.ToInt64(grid2["totalPrice3_1", i].Tag)/100;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmSherkatPercent = Convert.ToDouble(grid2["sahmSherkat", i].Value);
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_sahmSherkatPrice = Convert.ToDouble(grid2["sahmSherkat", i].Value)*Convert.ToInt64(grid2["totalPrice3_1", i].Tag)/100;
                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.CarFactorKhadamatInfo_totalPrice = 0;

                                                        Public.DBManagement.MainDB.CarFactorKhadamatInfo.Insert(Public.PublicVars.publicConString);
                                                    }
                                                    else
                                                    {
                                                        // Service lines use bforooshM1 and
                                                        // bforooshMQuantity1 to build the same "Tag%Value%"
                                                        // text.
                                                        string forooshMComm="";
                                                        string forooshMCommSecond="";
                                                        if (Convert.ToBoolean(grid2["bforooshM1", i].Value) == true)
                                                        {
                                                            if (grid2["bforooshMQuantity1", i].Value != null)
                                                            {
                                                                if (grid2["bforooshMQuantity1", i].Value.ToString() != string.Empty)
                                                                {
                                                                    if (grid2["bforooshMQuantity1", i].Value.ToString() != "0")
                                                                    {
                                                                        if (grid2["bforooshMQuantity1", i].Tag == null)
                                                                        {
                                                                            grid2["bforooshMQuantity1", i].Tag = "";
                                                                        }
                                                                        forooshMComm = ",bforooshM = 1";
                                                                        forooshMCommSecond = ",bforooshMQuantity = '" + EscapeSqlText(grid2["bforooshMQuantity1", i].Tag.ToString() + "%" + grid2["bforooshMQuantity1", i].Value.ToString() + "%") + "'";
                                                                        bforooshM = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // The tamirkar Tag and both percent cells are
                                                        // written to the line along with its prices.
                                                        Public.DBManagement.MainAction.PublicIUD("update factorBody set productPK = " + grid2["kalaPK1", i].Value + " ,littleUnitQuantity = " + grid2["littleUnitQuantity1", i].Tag + " , uniqPrice = " + grid2["uniqPrice1", i].Tag + " , totalPrice1 =  "
                                                            + grid2["totalPrice1_1", i].Tag + " , takhfifType = " + grid2["takhfifType1", i].Value + " , takhfifPrice = " + grid2["takhfifPrice1", i].Tag + forooshMComm + forooshMCommSecond + ",edited = '1', "
                                                            + "editedDate = '" + Public.Class1.GetCurrentDate() + "', totalPrice2 = " + grid2["totalPrice2_1", i].Tag + ", takhfifat = " + grid2["takhfifat1", i].Tag + ", totalPrice23 = " + grid2["totalPrice23_1", i].Tag
                                                            + ", takhfifatPercent = '" + EscapeSqlText(grid2["takhfifatPercent1", i].Value) + "', totalPrice3 = " + grid2["totalPrice3_1", i].Tag + ", afPrice = " + grid2["afPrice1", i].Tag + ", description = '" + EscapeSqlText(grid2["description1", i].Value) + "', "
                                                             + "quantity = " + grid2["quan1", i].Value + " , afpercent = " + grid2["afpercent1", i].Value + ", af = " + af + ", carfixUserPK = " + grid2["tamirkar", i].Tag
                                                            + " , carfixSherkatPercent = " + grid2["sherkatPercent", i].Value + ", carfixTamirkarPercent = " + grid2["tamirkarPercent", i].Value + "  where fpCode = " + Public.PublicVars.fpCode + " and  pk = " + grid2["pk1", i].Value);


                                                        // The share prices are recomputed from the new
                                                        // totalPrice3, and the share percents are left as
                                                        // they are. Rows are matched by factorPK and
                                                        // khedmatPK, so the same khedmat on two lines
                                                        // updates both rows.
                                                        Public.DBManagement.MainAction.PublicIUD("update CarFactorKhadamatInfo set sahmSherkatPrice = " + Convert.ToDouble(grid2["totalPrice3_1", i].Tag)*Convert.ToDouble(grid2["sahmSherkat", i].Value)/100
                                                              + ",sahmPeymankarPrice = " + Convert.ToDouble(grid2["totalPrice3_1", i].Tag)*Convert.ToDouble(grid2["sahmPeymankar", i].Value)/100 + " where factorPK = " + headerPK
                                                              + " and khedmatPK = " + grid2["kalaPK1", i].Value);
                                                    }
                                                }
                                            }
                                        }
                                        //-------------------------------
                                        Public.DBManagement.MainAction.PublicIUD("delete from CarFactorReceptionAssign where fpCode = " + Public.PublicVars.fpCode + " and factorPK = " + headerPK);
                                        // The reception link is rebuilt: the old rows of this
                                        // factor were just removed, and a non-zero nTextBox4.Tag
                                        // adds one back.
                                        if (nTextBox4.Tag != null)
                                        {
                                            if (Convert.ToInt64(nTextBox4.Tag) != 0)
                                            {
                                                Public.DBManagement.MainDB.CarFactorReceptionAssign.Reset();
                                                Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_factorPK = headerPK;
                                                Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_fpCode = Public.PublicVars.fpCode;
                                                Public.DBManagement.MainDB.CarFactorReceptionAssign.CarFactorReceptionAssign_receptionPK = Convert.ToInt64(nTextBox4.Tag);
                                                Public.DBManagement.MainDB.CarFactorReceptionAssign.Insert(Public.PublicVars.publicConString);
                                            }
                                        }
                                        //--------------------
                                        if (bforooshM)
                                        {
                                            // Runs after every line is saved, when at least one
                                            // parts or service line was marked bforooshM.
                                            CreateBforooshFactor();
                                        }
                                        //-----------sodoorAsnad--------
                                        if (factorType != "pishfactorforooshcarfix")
                                        {
                                            // tmp gains the ten type codes once per delPK entry
                                            // and is passed whole to DeleteWithSomeType, so the
                                            // codes pile up. With two entries, the second call
                                            // gets 20 codes. Each entry also loses the shenavar
                                            // part of every type.
                                            System.Collections.ArrayList tmp = new System.Collections.ArrayList();
                                            for (int i = 0; i < delPK.Count; i++)
                                            {
                                                tmp.Add(4);
                                                tmp.Add(8);
                                                tmp.Add(12);
                                                tmp.Add(16);
                                                tmp.Add(20);
                                                tmp.Add(44);
                                                tmp.Add(49);
                                                tmp.Add(58);
                                                tmp.Add(59);
                                                tmp.Add(62);

                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 4, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 8, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 12, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 16, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 20, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 44, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 49, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 58, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 59, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), 62, Public.PublicVars.fpCode);
                                                Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[i]), tmp, Public.PublicVars.fpCode);
                                            }
                                            // Nine codes, without 44, are added to tmp, which
                                            // still holds any delPK codes. The invoice's own
                                            // shenavar parts and vouchers are removed before they
                                            // are issued again below.
                                            tmp.Add(4);
                                            tmp.Add(8);
                                            tmp.Add(12);
                                            tmp.Add(16);
                                            tmp.Add(20);
                                            tmp.Add(49);
                                            tmp.Add(58);
                                            tmp.Add(59);
                                            tmp.Add(62);



                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 4, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 8, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 12, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 16, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 20, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 49, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 58, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 59, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 62, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.DeleteWithSomeType(headerPK, tmp, Public.PublicVars.fpCode);

                                        }
                                        // The header record is logged as "update" before the
                                        // vouchers are issued again.
                                        Public.TablesRec.factorHeaderRec(headerPK, "update", Public.PublicVars.fpCode);
                                        if (factorType != "pishfactorforooshcarfix")
                                        {
                                            // The total discount, af total and hazineh vouchers
                                            // are issued only when label8.Tag, label11.Tag or the
                                            // hazineh value is above 0; the others are always
                                            // issued again.
                                            Public.SodooreAsnad.Foroosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.CarfixTamirkar(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.ForooshPoorsant(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            Public.SodooreAsnad.CarFixTakhfifatForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            if (Convert.ToDouble(label8.Tag) > 0)
                                            {
                                                Public.SodooreAsnad.TakhfifatForooshTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            }
                                            Public.SodooreAsnad.AFForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            if (Convert.ToDouble(label11.Tag) > 0)
                                            {
                                                Public.SodooreAsnad.AFForooshTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            }
                                            if (Convert.ToDouble(nTextBox1.SimpleText) > 0)
                                            {
                                                Public.SodooreAsnad.HazinehFactorForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                            }


                                        }
                                        // The CRM gets the edited lines, and the invoice again when lines were added to it.
                                        if (Public.PublicVars.customizeName.ToLower() == "evsalia")
                                        {
                                            EvsaLiaEdit(headerPK, "network", string.Empty);
                                            if (evsaLiaDoInsert)
                                                EvsaLia.EvsaLiaCreateFactor1(headerPK, "network", string.Empty);
                                        }
                                        // Reset after every edit save, whatever the customization,
                                        // so the next save starts without a pending CRM insert.
                                        evsaLiaDoInsert = false;
                                        // Shown after the vouchers and the CRM step.
                                        Public.Class1.SuccessMessage();
                                    }
                                    else
                                    {
                                        // goEdit was false when the rights were read at the start
                                        // of this save.
                                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                else
                                {
                                    // HasAccessIUD refused the edit right, so nothing is changed.
                                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            //-----------------End Edit--------------------
                            #endregion
                            if (status == "new" && newSaved)
                            {
                                // After a successful new save only. When sendPriceToDaryaft is
                                // "1", BedehkarList opens with label9.Tag as the amount; when it
                                // is "0", it opens with 0. No settings row, or any other value,
                                // opens nothing.
                                System.Data.DataTable dtS = new System.Data.DataTable();
                                dtS = Public.DBManagement.MainAction.PublicSelect("select sendPriceToDaryaft from settingKhazaneh where fpCode = " + Public.PublicVars.fpCode);
                                if (dtS.Rows.Count > 0)
                                {
                                    if (dtS.Rows[0]["sendPriceToDaryaft"].ToString() == "1")
                                    {
                                        Kharidforoosh.BedehkarList frmSharh = new Kharidforoosh.BedehkarList(combo1PK[comboBox1.SelectedIndex].ToString()
                                            , calendar2.GetDate(), Convert.ToDouble(label9.Tag), "carfixforoosh", headerPK);
                                        frmSharh.ShowDialog();
                                    }
                                    if (dtS.Rows[0]["sendPriceToDaryaft"].ToString() == "0")
                                    {
                                        Kharidforoosh.BedehkarList frmSharh = new Kharidforoosh.BedehkarList(combo1PK[comboBox1.SelectedIndex].ToString()
                                            , calendar2.GetDate(), 0, "carfixforoosh", headerPK);
                                        frmSharh.ShowDialog();
                                    }
                                }
                            }
                            // status is cleared so that another click doesn't save the same form
                            // again as new or edit.
                            status = string.Empty;
                        }
                    }

                    // residHavalehDate is cleared, and then toolStripButton1 runs. This also
                    // happens after an empty date or a date outside the fiscal range.
                    residHavalehDate = string.Empty;
                    toolStripButton1.PerformClick();

                }
                catch (Exception ex)
                {
                    // Only the message is shown. Nothing in this method undoes rows written before
                    // the exception.
                    MessageBox.Show(ex.Message);
                }
            }
            catch { }
        }

    }

}
