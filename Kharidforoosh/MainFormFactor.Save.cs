/*
 * Saves the factor form's header and grid rows into factorHeader and factorBody. A `status` of
 * "new" inserts a new record and an "edit" status updates the one loaded under `firstFactorNo`.
 * Before either branch the handler commits the grid edit and applies the date, record-count,
 * permission, customer, row, date and fiscal-range checks. Settings rows then decide the
 * credit-limit checks and whether sanad records are rebuilt through `Public.SodooreAsnad` for the
 * current `factorType`, keyed by the header PK. Form fields such as `headerPK`, `status`,
 * `fpCode1`, `shenavarTbl`, `goNew`, `goEdit` and `dontDoActionWhenSaving` carry state between
 * steps. `SqlText` and `SqlNumber` format the values spliced into the raw update statements.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {

        /// <summary>
        /// Click handler that saves the factor. It first commits the grid edit, checks the date
        /// rights and the record limit, and sets `goNew` and `goEdit` from `factorType`. It then
        /// validates the customer, the rows, the date and the fiscal range. Next it branches on
        /// `status`: "new" inserts a header and its body rows, and "edit" updates them in place.
        /// Both branches write `UsersHistory` and rebuild sanad records. At the end it stores the
        /// saved code and date and clicks `toolStripButton1`. Any early `return` skips that closing
        /// part.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // This outer try covers the steps before the inner try, such as parsing `nTextBox4`
            // for the hazineh check. Its catch shows only the exception message, without a row
            // number.
            try
            {
                // Called before any check. `shenavarTbl` is read only after this point, by the
                // header insert or update and by every `SodooreAsnad` call.
                SetShenavarElements();

                // `mAction` serves the calls that take the connection string explicitly
                // (`PublicSelectThread`, `PublicIUDThread`). `c` is a `Public.Class1` instance
                // used below for `GetContactPKInCurrentFpCodeByPublicCode`, `GetSanadLock` and
                // `ChangeArziForooshPrice`.
                Public.DBManagement.MainAction mAction = new Public.DBManagement.MainAction();
                Public.Class1 c = new Public.Class1();
                // `EndEdit` commits whatever cell is still being edited, then the current cell
                // moves to the product column of the same row. If there is no current cell,
                // reading `RowIndex` throws and the catch falls back to row 0. If the grid has no
                // rows at all, that fallback throws too and the outer catch reports it.
                try
                {
                    grid1.EndEdit();
                    grid1.CurrentCell = grid1["product", grid1.CurrentCell.RowIndex];
                }
                catch
                {
                    grid1.EndEdit();
                    grid1.CurrentCell = grid1["product", 0];
                }
                // Mono's grid raises no CellValidated for the move above when no cell was edited: the totals take a cost typed last.
                CalculateTotalPrice();
                // `PrevDateUsers` decides who may keep the chosen date. With no rows for
                // `fpCode1`, `calendar2` is simply enabled. Otherwise the date is converted from
                // Shamsi to Miladi and checked for `userPK`. A refused date is cleared, and the
                // empty-date check further down then shows a notice and skips both save branches.
                DataTable dtPrevDatedUsers = new DataTable();
                dtPrevDatedUsers = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + fpCode1);
                if (dtPrevDatedUsers.Rows.Count == 0)
                {
                    calendar2.Enabled = true;
                }
                else
                {
                    if (!Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), Public.PublicVars.userPK))
                    {
                        calendar2.ClearDate();
                    }
                }

                // Stays true for the whole save and is set back to false after the inner try. The
                // fiscal-range failure also sets it back before returning.
                dontDoActionWhenSaving = true;
                // Holds the grid row index currently being written; the inner catch adds 1 to show
                // it as a 1-based row. It stays 0 until a row loop starts, so an error before the
                // loops reports "line : 1".
                int i = 0;
                // A hazineh value of zero or less resets `comboBox5` to its first entry, so
                // `hazinehType` is saved as 0 below. Text that does not parse as a number throws
                // here and reaches the outer catch.
                if (Convert.ToDouble(nTextBox4.SimpleText) <= 0)
                {
                    comboBox5.SelectedIndex = 0;
                }
                // An empty box gets "0.0" so the later numeric reads of the hazineh value have
                // something to parse.
                if (nTextBox4.Text == string.Empty)
                {
                    nTextBox4.Text = "0.0";
                }

                // The record-count limit applies only when `Public.PublicVars.hasLock` is false.
                // Each matching `factorType` counts its own headers within `fpCode1`. For example,
                // 99 existing headers let the save go on, while 100 or more open the
                // `Public.ExamVersion` dialog and stop the save.
                if (!Public.PublicVars.hasLock)
                {
                    DataTable dt = new DataTable();

                    // Only one of these branches can match. A type that matches none, such as
                    // pishfactorforoosh, leaves `dt` as the empty table created above, and the
                    // empty-result case below lets the save pass.
                    if (factorType == "foroosh")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'foroosh' and fpCode = " + fpCode1);
                    }
                    // `ToLower` makes this comparison ignore case, while the other types are
                    // compared exactly.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'bkhadamatcarfix' and fpCode = " + fpCode1);
                    }
                    if (factorType == "kharid")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'kharid' and fpCode = " + fpCode1);
                    }
                    if (factorType == "bforoosh")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'bforoosh' and fpCode = " + fpCode1);
                    }
                    if (factorType == "bkharid")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'bkharid' and fpCode = " + fpCode1);
                    }
                    if (factorType == "pamani")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'pamani' and fpCode = " + fpCode1);
                    }
                    if (factorType == "damani")
                    {
                        dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'damani' and fpCode = " + fpCode1);
                    }
                    // No result row is treated as no limit. A count row is read through its `co`
                    // alias.
                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // `count(pk)` comes back as a numeric object, and `Convert.ToInt64`
                        // accepts any integral or floating provider type here.
                        if (Convert.ToInt64(dt.Rows[0]["co"]) < 100)
                        {
                        }
                        else
                        {
                            Public.ExamVersion ex = new Public.ExamVersion();
                            ex.ShowDialog();
                            return;
                        }
                    }
                    // The count table is released before the permission step, whichever branch was
                    // taken.
                    dt.Dispose();
                }

                // Errors from here on go to the catch that appends the row number held in `i`.
                try
                {
                    // `goNew` and `goEdit` are form fields. Each block below sets both from
                    // `HasAccessIUD`, using the key "mainform" plus the type plus "new" or "Edit".
                    // A `factorType` that matches none of the blocks keeps whatever values the
                    // fields already held.
                    if (factorType == "foroosh")
                    {
                        if (Public.Class1.HasAccessIUD("mainformforooshnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformforooshEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    // This block compares `factorType` exactly, unlike the `ToLower` check in the
                    // limit step above.
                    if (factorType == "bkhadamatcarfix")
                    {
                        if (Public.Class1.HasAccessIUD("mainformbkhadamatcarfixnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformbkhadamatcarfixEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (factorType == "kharid")
                    {
                        if (Public.Class1.HasAccessIUD("mainformkharidnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformkharidEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (factorType == "bkharid")
                    {
                        if (Public.Class1.HasAccessIUD("mainformbkharidnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformbkharidEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (factorType == "bforoosh")
                    {
                        if (Public.Class1.HasAccessIUD("mainformbforooshnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformbforooshEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (factorType == "pamani")
                    {
                        if (Public.Class1.HasAccessIUD("mainformpamaninew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformpamaniEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (factorType == "damani")
                    {
                        if (Public.Class1.HasAccessIUD("mainformdamaninew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformdamaniEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    // pishfactorforoosh gets permission flags here, although the record-count
                    // check above has no branch for it.
                    if (factorType == "pishfactorforoosh")
                    {
                        if (Public.Class1.HasAccessIUD("mainformpishfactorforooshnew"))
                        {
                            goNew = true;
                        }
                        else
                        {
                            goNew = false;
                        }

                        if (Public.Class1.HasAccessIUD("mainformpishfactorforooshEdit"))
                        {
                            goEdit = true;
                        }
                        else
                        {
                            goEdit = false;
                        }
                    }

                    if (nTextBox2.Text == string.Empty)
                    {
                        nTextBox2.Text = "0.0";
                    }
                    // Moves input focus off the grid before the checks and dialogs that follow.
                    textBox2.Focus();

                    // A missing customer tag means nothing was picked in `comboBox1`. The handler
                    // shows a notice, puts focus back on `comboBox1`, and returns before anything
                    // is written.
                    if (comboBox1.Tag == string.Empty || comboBox1.Tag == null)
                    {
                        MessageBox.Show("مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        comboBox1.Focus();
                        return;
                    }

                    // The row loops below stop at `Rows.Count - 1` and treat the last row as the
                    // grid's new-row line. A count under 2 therefore means no data rows, so the
                    // handler stops with a notice.
                    if (grid1.Rows.Count < 2)
                    {
                        MessageBox.Show("کاربر گرامی ، هیچ سطری ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        grid1.Focus();                       
                        return;
                    }

                    // `dtsetting` (lower-case s) holds the `SettingKharidForoosh` row for
                    // `Public.PublicVars.fpCode`. It is a different table from `dtSetting` further
                    // down. `Rows[0]` needs that row to exist; without it the inner catch reports
                    // the error.
                    DataTable dtsetting = new DataTable();
                    dtsetting = mAction.PublicSelectThread("select * from SettingKharidForoosh where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    // `canchangeforooshprice` is passed as the last argument of every
                    // `ChangeArziForooshPrice` call below. Only the text "1" turns it on.
                    bool canchangeforooshprice = false;
                    if (dtsetting.Rows[0]["changeForooshPriceArziAutoRound"].ToString() == "1")
                    {
                        canchangeforooshprice = true;
                    }

                    // When no tasviyeh date was entered, edit mode copies the factor date from
                    // `calendar2` and new mode uses the current date. `calendar1` is stored as
                    // `tasviyehDate` in both branches.
                    if (calendar1.GetDate() == string.Empty)
                    {
                        if (status == "edit")
                        {
                            calendar1.SetDate(calendar2.GetDate());
                        }
                        else
                        {
                            calendar1.SetDate(Public.Class1.GetCurrentDate());
                        }
                    }

                    // Strips trailing rows that have no `kalaPK`. Each pass looks only at the row
                    // just above the new-row line. Once that row has a product, the remaining
                    // passes find the same row and remove nothing, so empty rows between filled
                    // ones stay. Errors from the grid during removal are swallowed.
                    try
                    {
                        for (int j = grid1.Rows.Count - 1; j > 0; j--)
                        {
                            if (grid1["kalaPK", grid1.Rows.Count - 2].Value == null)
                            {
                                grid1.Rows.RemoveAt(grid1.Rows.Count - 2);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // `SetRowNo` runs after the removal and before the `radif` column is read into
                    // each body row.
                    if (grid1.Rows.Count > 1)
                    {
                        SetRowNo();
                    }

                    // When the typed number differs from `firstFactorNo`, the loaded number, the
                    // code checks whether another header of this type in `fpCode1` already uses
                    // it. For example, typing 15 while 15 exists replaces the box with the value
                    // from `maxNumberFactor`. An unchanged number is not checked.
                    if (Convert.ToInt64(nTextBox1.SimpleText) == firstFactorNo)
                    {
                    }
                    else
                    {
                        DataTable dtt = new DataTable();
                        dtt = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where factorType ='" + factorType + "' and fpCode = " + fpCode1 + " and code = " + Convert.ToInt64(nTextBox1.SimpleText));
                        if (dtt.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            nTextBox1.Text = Public.Class1.maxNumberFactor(factorType, fpCode1).ToString();
                        }
                        dtt.Dispose();
                    }

                    // A null tag on `darkhastKharidBtn` becomes "0", so `Convert.ToInt64` on it
                    // yields a `darkhastCode` of 0 in both branches.
                    if (darkhastKharidBtn.Tag == null)
                    {
                        darkhastKharidBtn.Tag = "0";
                    }

                    //init grid
                    if (grid1.Rows.Count > 0)
                    {
                        if (grid1.CurrentCell == null)
                        {
                            grid1.CurrentCell = grid1["product", 0];
                        }
                        else
                        {
                            if (grid1.CurrentCell.ColumnIndex == 0)
                            {
                                grid1.CurrentCell = grid1[1, grid1.CurrentCell.RowIndex];
                            }
                            else if (grid1.CurrentCell.ColumnIndex == getLastVisibleColIndex())
                            {
                                grid1.CurrentCell = grid1[getLastVisibleColIndex(), grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1[getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex), grid1.CurrentCell.RowIndex];                              
                            }
                        }
                    }

                    // Falls back to the first entry so that `SelectedItem.Tag` of
                    // `radDropDownList3` can be read for `smTasviyeh` in both branches.
                    if (radDropDownList3.SelectedIndex == -1)
                    {
                        radDropDownList3.SelectedIndex = 0;
                    }

                    // An empty date shows a notice and skips both the new and the edit branch. The
                    // closing steps after this block still run, including the `toolStripButton1`
                    // click.
                    if (calendar2.GetDate() == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // A date outside the fiscal period of `fpCode1` stops the save. Unlike the
                        // other early returns, this path first sets `dontDoActionWhenSaving` back
                        // to false and moves focus to `calendar2`.
                        if (Public.Class1.IsDateInFPRange(calendar2.GetDate(), fpCode1))
                        {
                        }
                        else
                        {
                            dontDoActionWhenSaving = false;
                            calendar2.Focus();
                            return;
                        }

                        // `lastBedehi` is a form field holding the customer's `BedBesStatus` from
                        // "1300/01/01" up to the chosen date. The customer's tag is first mapped
                        // to a contact PK in `fpCode1`. Any failure here, such as a tag that is
                        // not numeric, shows a notice and ends the save.
                        try
                        {
                            lastBedehi = Public.Class1.BedBesStatus(c.GetContactPKInCurrentFpCodeByPublicCode (Convert.ToInt64 (comboBox1.Tag), fpCode1).ToString(), "1300/01/01", calendar2.GetDate(), fpCode1);
                            
                        }
                        catch
                        {
                            MessageBox.Show("مشتری انتخاب شده مشکل دارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }

                        // `dtSetting` (capital S) gets the `settingkharid` or `settingForoosh` row
                        // only for kharid and foroosh. For every other type it stays empty, so
                        // each `dtSetting.Rows.Count > 0` check below skips its branch.
                        DataTable dtSetting = new DataTable();
                        if (factorType == "kharid")
                        {
                            dtSetting = Public.DBManagement.MainAction.PublicSelect("select * from settingkharid where fpCode = " + fpCode1 + "");
                        }
                        else if (factorType == "foroosh")
                        {
                            dtSetting = Public.DBManagement.MainAction.PublicSelect("select * from settingForoosh where fpCode = " + fpCode1 + "");
                        }
                        // `c1` is a separate `Public.Class1` instance used only for
                        // `BedBesQuickFromRoot` in the new-mode credit checks.
                        Public.Class1 c1 = new Public.Class1();

                        // insert mode 
                        #region ذخیره
                        if (status == "new")
                        {
                            // `dt` is reused for several unrelated lookups in this branch; each
                            // query replaces the previous table.
                            DataTable dt = new DataTable();
                            // Keeps the header PK the form held before `headerPK` is set to 0
                            // below. The sanad cleanup for new mode is keyed by this value.
                            long prevHeaderPKShenavar = 0;
                            // Credit-limit warning for foroosh and bkharid, used only when
                            // `saqfForooshMSG` is "1". The customer's balance over the wide date
                            // range plus the factor total in `label9.Tag` is compared with the
                            // contact's `saqfForoosh`. When that total exceeds a positive
                            // `saqfForoosh`, a warning is shown but the save continues.
                            if (factorType == "foroosh" || factorType == "bkharid")
                            {
                                dt = Public.DBManagement.MainAction.PublicSelect("select saqfForooshMSG from settingKharidForoosh where fpCode = " + fpCode1);
                                if (dt.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (dt.Rows[0]["saqfForooshMSG"].ToString() == "1")
                                    {
                                        Hashtable hash = new Hashtable();
                                        hash = c1.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), fpCode1, Public.PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                                        // Only a positive sum moves on to the limit check. For
                                        // example, a balance of -700 with a total of 500 gives
                                        // -200 and no warning.
                                        if (Convert.ToDouble(hash[Convert.ToInt64(comboBox1.Tag)]) + Convert.ToDouble(label9.Tag) > 0)
                                        {
                                            dt = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + fpCode1);
                                            if (dt.Rows.Count < 1)
                                            {
                                            }
                                            else
                                            {
                                                // A limit of 0 or less disables the check for this
                                                // contact.
                                                if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                                {
                                                    // Worked example: balance 300, factor total 500 and
                                                    // limit 700 give 300 + 500 = 800, which is above
                                                    // 700, so the warning appears. The balance enters as
                                                    // an absolute value here.
                                                    if (Math.Abs(Convert.ToDouble(hash[Convert.ToInt64(comboBox1.Tag)])) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                                    {
                                                        MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                dt.Dispose();
                            }

                            // Same test as the warning above, but driven by
                            // `saqfForooshLetFactor`. When it is "1" and the limit is exceeded,
                            // the save stops with a notice before anything is written.
                            if (factorType == "foroosh" || factorType == "bkharid")
                            {
                                dt = Public.DBManagement.MainAction.PublicSelect("select saqfForooshLetFactor from settingKharidForoosh where fpCode = " + fpCode1);
                                if (dt.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (dt.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                                    {
                                        Hashtable hash = new Hashtable();
                                        hash = c1.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), fpCode1, Public.PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                                        if (Convert.ToDouble(hash[Convert.ToInt64(comboBox1.Tag)]) + Convert.ToDouble(label9.Tag) > 0)
                                        {
                                            dt = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + fpCode1);
                                            if (dt.Rows.Count < 1)
                                            {
                                            }
                                            else
                                            {
                                                if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                                {
                                                    if (Math.Abs(Convert.ToDouble(hash[Convert.ToInt64(comboBox1.Tag)])) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                                    {
                                                        MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // From here on `headerPK` is 0 for the new factor. The new header's PK
                            // is read back later into `prehHeaderPK`, and `headerPK` itself is not
                            // set again in this branch.
                            prevHeaderPKShenavar = headerPK;
                            headerPK = 0;

                            // The insert path runs only when the user holds the "new" right for
                            // this type; otherwise the user gets a notice.
                            if (goNew)
                            {
                                // The save goes on only if `checkDataStatus` is true after
                                // `CheckData` has run.
                                CheckData();
                                if (!checkDataStatus)
                                {
                                    return;
                                }

                                //remove shenavar
                                if (factorType == "bkhadamatcarfix")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 60, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 60, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 61, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 61, fpCode1);
                                }
                                if (factorType == "foroosh")
                                {
                                    // For foroosh and kharid, the cleanup depends on the
                                    // type-specific `dtSetting` row. It is skipped when that row
                                    // is missing or when its `sanadHesabdariType` is 5. The same
                                    // condition gates sanad generation further down.
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 4, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 4, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 8, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 8, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 12, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 12, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 16, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 16, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 20, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 20, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 49, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 49, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 44, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 44, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 59, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 59, fpCode1);
                                        }
                                    }
                                }
                                if (factorType == "kharid")
                                {
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 5, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 5, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 10, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 10, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 14, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 14, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 18, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 18, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 22, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 22, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 50, fpCode1);
                                            Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 50, fpCode1);
                                        }
                                    }
                                }
                                if (factorType == "bforoosh")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 6, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 6, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 9, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 9, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 13, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 13, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 17, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 17, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 21, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 21, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 51, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 51, fpCode1);
                                }
                                if (factorType == "bkharid")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 7, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 7, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 11, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 11, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 15, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 15, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 19, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 19, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 23, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 23, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 52, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 52, fpCode1);
                                }
                                if (factorType == "pamani")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 38, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 38, fpCode1);
                                }
                                if (factorType == "damani")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(prevHeaderPKShenavar, 39, fpCode1);
                                    Public.SodooreAsnad.Delete(prevHeaderPKShenavar, 39, fpCode1);
                                }

                                // Checked again after the trailing empty rows were removed above.
                                if (grid1.Rows.Count < 1)
                                {
                                    MessageBox.Show("هیچ خطی برای ثبت وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                // `firstCode` is the typed number when no header of this type in
                                // `fpCode1` uses it; otherwise it is the `maxNumberFactor` value.
                                // It is written as the header code and appears in the history text
                                // and the final message.
                                long firstCode = 0;
                                DataTable dtcode = new DataTable();
                                dtcode = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode1 + " and factorType = '" + factorType + "'");
                                if (dtcode.Rows.Count < 1)
                                {
                                    firstCode = Convert.ToInt64(nTextBox1.SimpleText);
                                }
                                else
                                {
                                    firstCode = Public.Class1.maxNumberFactor(factorType, fpCode1) ;
                                }

                                // The insert runs only when no header with this `fpCode1`,
                                // `factorType` and typed code exists. A taken code shows a notice
                                // and puts focus on `nTextBox1`, and nothing is inserted.
                                dt = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where fpCode = " + fpCode1 + " and factorType = '" + factorType + "' and code = " + Convert.ToInt64(nTextBox1.SimpleText));
                                if (dt.Rows.Count == 0)
                                {
                                    #region header
                                    // `FactorHeader` is filled field by field and then inserted.
                                    // `Reset` comes first so no value from an earlier save is
                                    // carried into this record.
                                    Public.DBManagement.MainDB.FactorHeader.Reset();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = Convert.ToDouble(label25.Tag);
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = hazinehDescription;
                                    // Each of `radDropDownList1`, `radDropDownList2` and
                                    // `radDropDownList3` needs a selected item with a tag. Only
                                    // `radDropDownList3` gets a default above.
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_TaxFactorType = radDropDownList1.SelectedItem.Tag.ToString();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_TaxAction = radDropDownList2.SelectedItem.Tag.ToString();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_smTasviyeh = radDropDownList3.SelectedItem.Tag.ToString();

                                    // `hazinehType` is the index of `comboBox5`. It is 0 whenever
                                    // the hazineh value was zero or less, because of the reset at
                                    // the start of the save.
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = comboBox5.SelectedIndex;
                                    // A hazineh text that fails to parse is stored as 0 instead of
                                    // aborting the insert.
                                    try
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = Convert.ToDouble(nTextBox4.SimpleText);

                                    }
                                    catch
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0;
                                    }
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = firstCode;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = nTextBox3.SimpleText;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(comboBox1.Tag);
                                    // The stored date is the `calendar2` date, a space and a time.
                                    // When `calendar2.Tag` is empty, the current time is used for
                                    // both `date` and `time`; otherwise the tag supplies the time.
                                    if (calendar2.Tag.ToString() == string.Empty)
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();
                                    }
                                    else
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + calendar2.Tag.ToString();
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = calendar2.Tag.ToString();
                                    }
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = factorType;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = fpCode1;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = textBox1.Text.Trim();
                                    // `takhfifTypeAll` is the index of `comboBox3`, and
                                    // `takhfifPriceAll` is the total discount parsed from
                                    // `nTextBox2`. An empty box was set to "0.0" earlier, so it is
                                    // stored as 0.
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = comboBox3.SelectedIndex;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = Convert.ToDouble(nTextBox2.SimpleText);
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_address = textBox5.Text.Trim();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = textBox3.Text.Trim();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = textBox4.Text.Trim();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = textBox2.Text.Trim();
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_ashkhasName = ashkhasName;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;

                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = motoriName;

                                    // `shenavarTbl` is turned into one string for the header's
                                    // `shenavar` field. The same table is passed to the sanad
                                    // calls below.
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastCode = Convert.ToInt64(darkhastKharidBtn.Tag);
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tasviyehDate = calendar1.GetDate();

                                    // `exPK` and `exType` are copied onto the new header. When
                                    // `exType` is "soorat", the header named by `exPK` is pointed
                                    // back at this factor after the rows are saved.
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_exPK = exPK;
                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_exType = exType;

                                    Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = motoriTel;

                                    // The boolean `motoriPardakht` is stored as 1 or 0.
                                    if (!motoriPardakht)
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                                    }
                                    else
                                    {
                                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 1;
                                    }

                                    Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);
                                    #endregion

                                    // One `UsersHistory` row records the creation. It holds the
                                    // type name from `GetFactorType`, `firstCode`, the customer
                                    // text and the amount shown in `label9`, with source
                                    // "kfFactor".
                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد " + Public.Class1.GetFactorType(factorType) + " شماره " + firstCode + " | مشتری : " + comboBox1.Text.Trim() + " | مبلغ : " + label9.Text.Trim();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = fpCode1;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                    // For every type except pishfactorforoosh, a positive
                                    // `residHavalehPK1` marks that header inactive in `fpCode1`.
                                    if (factorType != "pishfactorforoosh")
                                    {
                                        if (residHavalehPK1 > 0)
                                        {
                                            Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 0 where pk = " + residHavalehPK1 + " and fpCode = " + fpCode1);
                                        }
                                    }

                                    // Reads the new header's PK back by type, `fpCode1` and typed
                                    // code. This relies on that code being unique within type and
                                    // fiscal code. If the insert failed, `Rows[0]` throws and the
                                    // inner catch reports it.
                                    DataTable dtInsertedHeaderPK = new DataTable();
                                    dtInsertedHeaderPK = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where factorType = '" + factorType + "' and fpCode = " + fpCode1 + " and code = " + Convert.ToInt64(nTextBox1.SimpleText));
                                    long prehHeaderPK = Convert.ToInt64(dtInsertedHeaderPK.Rows[0]["pk"]);

                                    // Links the new header to `residHavalehPK1` in `FactorRH`,
                                    // again skipping pishfactorforoosh.
                                    if (factorType != "pishfactorforoosh")
                                    {
                                        if (residHavalehPK1 > 0)
                                        {
                                            Public.DBManagement.MainDB.FactorRH.Reset();
                                            Public.DBManagement.MainDB.FactorRH.FactorRH_factorPK = prehHeaderPK;
                                            Public.DBManagement.MainDB.FactorRH.FactorRH_fpCode = fpCode1;
                                            Public.DBManagement.MainDB.FactorRH.FactorRH_rhPK = residHavalehPK1;
                                            Public.DBManagement.MainDB.FactorRH.Insert(Public.PublicVars.publicConString);
                                        }
                                    }
                                    //add row
                                    #region "row"
                                    for (int j = 0; j < grid1.Rows.Count - 1; j++)
                                    {
                                        // Rows go in from index 0 up to, but not including, the
                                        // last grid row (the new-row line). `i` tracks the row so
                                        // an error can name it.
                                        i = j;

                                        #region row parameter
                                        // The tahvil checkbox is stored as 1 when checked and 0
                                        // otherwise. A null cell value converts to false.
                                        long tahvilInt = 0;
                                        if (Convert.ToBoolean(grid1["tahvil", j].Value))
                                        {
                                            tahvilInt = 1;
                                        }
                                        else
                                        {
                                            tahvilInt = 0;
                                        }

                                        // A null or empty `arz` tag becomes 0. `arzPK` and the
                                        // currency-price check after the insert both read this tag
                                        // as a number.
                                        if (grid1["arz", j].Tag == null)
                                        {
                                            grid1["arz", j].Tag = 0;
                                        }
                                        else
                                        {
                                            if (grid1["arz", j].Tag.ToString() == string.Empty)
                                            {
                                                grid1["arz", j].Tag = 0;
                                            }
                                        }

                                        // A null `mostarName` becomes an empty string so
                                        // `ToString` can be called on it below.
                                        if (grid1["mostarName", j].Value == null)
                                        {
                                            grid1["mostarName", j].Value = string.Empty;
                                        }

                                        #endregion


                                        // `FactorBody` is reset for every row, so no field from
                                        // the previous row leaks into this one.
                                        Public.DBManagement.MainDB.FactorBody.Reset();

                                        // The af cell text maps to an integer: "محاسبه شود" gives
                                        // 1, and "محاسبه نشود" or null give 0. Any other text also
                                        // leaves 0.
                                        int afInt = 0;
                                        if (grid1["af", j].Value == null)
                                        {
                                            afInt = 0;
                                        }
                                        else if (grid1["af", j].Value.ToString() == "محاسبه نشود")
                                        {
                                            afInt = 0;
                                        }
                                        else if (grid1["af", j].Value.ToString() == "محاسبه شود")
                                        {
                                            afInt = 1;
                                        }
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_af = afInt;
                                        // Quantities, prices and totals are read from the cells'
                                        // `Tag`, while ids, percents and the quantity come from
                                        // `Value`.
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", j].Value);
                                        if (grid1["description", j].Value == null)
                                        {
                                            grid1["description", j].Value = "";
                                        }
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", j].Value.ToString();
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid1["afPart1Percent", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid1["afPart2Percent", j].Value);

                                        Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = prehHeaderPK;


                                        Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", j].Value);
                                        // `Convert.ToInt64` on a tag that holds a double rounds to
                                        // the nearest whole number, with halves going to even. For
                                        // example, 2.5 becomes 2 and 3.5 becomes 4.
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid1["afpercent", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", j].Tag);
                                        // The unit price is rounded before conversion. For
                                        // example, `Math.Round(1234.5)` gives 1234 and
                                        // `Math.Round(1235.5)` gives 1236, since ties go to the
                                        // even value.
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", j].Tag)));
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", j].Value.ToString();
                                        // `visitor` must have a non-null tag here, since
                                        // `ToString` is called on it directly.
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = grid1["visitor", j].Tag.ToString();
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_arzPK = Convert.ToInt64(grid1["arz", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_hazineh = Convert.ToDouble(grid1["hazineh", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 = Convert.ToDouble(grid1["totalPrice25", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi = Convert.ToDouble(grid1["uniqPriceArzi", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_arzPrice = Convert.ToDouble(grid1["arzPrice", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_tahvil = tahvilInt;
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = fpCode1;
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(grid1["radif", j].Value);
                                        // bkhadamatcarfix rows get their own record type and also
                                        // carry the user PK and the two percent tags. Other rows
                                        // are "khadamat" when `productType` is "4" and "factor"
                                        // otherwise, with `carFixUserPK` 0.
                                        if (factorType.ToLower() == "bkhadamatcarfix")
                                        {
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "bkhadamatcarfixfactor";
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = Convert.ToInt64(grid1["user", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = Convert.ToInt64(grid1["sherkatPercent", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = Convert.ToInt64(grid1["tamirkarPercent", j].Tag);
                                        }
                                        else
                                        {
                                            // `productType` must have a value on every row outside
                                            // bkhadamatcarfix, since `ToString` is called on it.
                                            if (grid1["productType", j].Value.ToString() == "4")
                                            {
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "khadamat";
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                                            }
                                            else
                                            {
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                                            }
                                        }

                                        if (grid1["btUniqPrice", j].Tag == null)
                                        {
                                            grid1["btUniqPrice", j].Tag = "0";
                                            grid1["btUniqPrice", j].Value = 0;
                                        }
                                        else
                                        {
                                            if (grid1["btUniqPrice", j].Tag.ToString() == "NaN")
                                            {
                                                grid1["btUniqPrice", j].Tag = "0";
                                                grid1["btUniqPrice", j].Value = 0;
                                            }
                                        }

                                        // A null or empty `feature` tag becomes "0" so `featurePK`
                                        // converts to 0.
                                        if (grid1["feature", j].Tag == null)
                                        {
                                            grid1["feature", j].Tag = "0";
                                        }
                                        if (grid1["feature", j].Tag.ToString() == string.Empty)
                                        {
                                            grid1["feature", j].Tag = "0";
                                        }

                                        Public.DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice = Convert.ToDouble(grid1["btUniqPrice", j].Tag);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", j].Value);
                                        Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", j].Value);

                                        Public.DBManagement.MainDB.FactorBody.FactorBody_featurePK = Convert.ToInt64(grid1["feature", j].Tag);
                                        // Writes one body row under `prehHeaderPK`.
                                        Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);


                                        // When `changeForooshPriceArziAuto` is "1" and the row has
                                        // a currency, `ChangeArziForooshPrice` runs with the
                                        // product, the currency, the currency unit price and
                                        // `canchangeforooshprice`. In new mode this happens for
                                        // every factor type; the edit branch limits it to kharid
                                        // and bforoosh.
                                        if (dtsetting.Rows.Count > 0)
                                        {
                                            if (dtsetting.Rows[0]["changeForooshPriceArziAuto"].ToString() == "1")
                                            {
                                                if (Convert.ToInt64(grid1["arz", j].Tag) != 0)
                                                {
                                                    c.ChangeArziForooshPrice(Convert.ToInt64(grid1["kalaPK", j].Value), Convert.ToInt64(grid1["arz", j].Tag), Convert.ToDouble(grid1["uniqPriceArzi", j].Tag), true, canchangeforooshprice);
                                                }
                                            }
                                        }
                                    }
                                    // Appends "#type-pk-code#" to `relatedFactor` of the header
                                    // `relatedFactorPK`. For example, type foroosh, pk 812 and
                                    // code 15 add "#foroosh-812-15#". The update runs through
                                    // `PublicIUDThread` with the connection string.
                                    mAction.PublicIUDThread("update factorHeader set relatedFactor= relatedFactor + '#" + factorType + "-" + prehHeaderPK + "-" + firstCode + "#' where pk = " + relatedFactorPK, Public.PublicVars.publicConString);

                                    // Records the insert of this header through `factorHeaderRec`.
                                    Public.TablesRec.factorHeaderRec(prehHeaderPK, "insert", fpCode1);
                                    #endregion

                                    #region sanad

                                    // Sanad generation for the new header. Every call takes the
                                    // header PK as text, `shenavarTbl` and `fpCode1`. foroosh and
                                    // kharid depend on `dtSetting` as in the cleanup above.
                                    // bforoosh, bkharid and bkhadamatcarfix always generate, and
                                    // pamani and damani generate nothing here.
                                    if (factorType == "bkhadamatcarfix")
                                    {
                                        Public.SodooreAsnad.CarFixBKhadamat(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.CarfixBkhadamatTamirkar(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                    }

                                    // In new mode, foroosh generates its total-discount, af-total
                                    // and hazineh entries without checking whether those amounts
                                    // are positive. The edit branch adds those conditions.
                                    if (factorType == "foroosh")
                                    {
                                        if (dtSetting.Rows.Count > 0)
                                        {
                                            if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                            {
                                                Public.SodooreAsnad.Foroosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.TakhfifatForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.TakhfifatForooshTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.AFForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.AFForooshTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.HazinehFactorForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.ForooshPoorsant(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                            }
                                        }
                                    }

                                    if (factorType == "kharid")
                                    {
                                        if (dtSetting.Rows.Count > 0)
                                        {
                                            if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                            {
                                                Public.SodooreAsnad.Kharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.TakhfifatKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.TakhfifatKharidTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.AFKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.AFKharidTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                                Public.SodooreAsnad.HazinehFactorKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);

                                            }
                                        }
                                    }

                                    if (factorType == "bforoosh")
                                    {
                                        Public.SodooreAsnad.BForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.TakhfifatBForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.TakhfifatBForooshTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.AFBForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.AFBForooshTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.HazinehFactorBForoosh(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                    }

                                    if (factorType == "bkharid")
                                    {
                                        Public.SodooreAsnad.BKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.TakhfifatBKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.TakhfifatBKharidTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.AFBKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.AFBKharidTotal(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                        Public.SodooreAsnad.HazinehFactorBKharid(prehHeaderPK.ToString(), shenavarTbl, fpCode1);
                                    }

                                    if (factorType == "pamani")
                                    {
                                    }

                                    if (factorType == "damani")
                                    {
                                    }
                                    #endregion

                                    #region messages

                                    // `ee` is the query that reloads `combo2` with the factors of
                                    // this type in `fpCode1`, filtered by `factorUserQuery` and
                                    // ordered by code descending. A type with no branch leaves
                                    // `ee` empty.
                                    string ee = string.Empty;
                                    if (factorType == "foroosh")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'foroosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType.ToLower() == "bkhadamatcarfix")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkhadamatcarfix')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType == "kharid")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'kharid')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType == "bforoosh")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bforoosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";

                                    }
                                    if (factorType == "bkharid")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkharid')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType == "pamani")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pamani')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType == "damani")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'damani')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    }
                                    if (factorType == "pishfactorforoosh")
                                    {
                                        ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pishfactorforoosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";

                                    }
                                    // Refreshes the factor list with the query built above.
                                    combo2_Refresh(ee);

                                    // When `exType` is "soorat" and `exPK` is set, the source
                                    // header gets this factor's type and PK in `extype` and
                                    // `exPK`, so each header points at the other.
                                    if (exType == "soorat" && exPK != 0)
                                    {
                                        mAction.PublicIUDThread("update factorHeader set extype = '" + factorType + "', exPK = " + prehHeaderPK + " where pk = " + exPK, Public.PublicVars.publicConString);
                                    }
                                    // foroosh and bkharid open `BedehkarList`. It gets the factor
                                    // total when `sendPriceToDaryaft` is "1" and 0 when it is "0";
                                    // any other value, or no settings row, opens nothing. The
                                    // other types, except pishfactorforoosh, open `BestankarList`
                                    // instead.
                                    if (factorType == "foroosh" || factorType == "bkharid")
                                    {
                                        if (status == "new")
                                        {
                                            DataTable dtSendToDaryaft = new DataTable();
                                            dtSendToDaryaft = Public.DBManagement.MainAction.PublicSelect("select sendPriceToDaryaft from settingKhazaneh where fpCode = " + fpCode1);
                                            if (dtSendToDaryaft.Rows.Count > 0)
                                            {
                                                if (dtSendToDaryaft.Rows[0]["sendPriceToDaryaft"].ToString() == "1")
                                                {
                                                    BedehkarList b = new BedehkarList(comboBox1.Tag.ToString(), calendar2.GetDate(), Convert.ToDouble(label9.Tag), factorType, prehHeaderPK);
                                                    b.ShowDialog();
                                                }
                                                if (dtSendToDaryaft.Rows[0]["sendPriceToDaryaft"].ToString() == "0")
                                                {
                                                    BedehkarList b = new BedehkarList(comboBox1.Tag.ToString(), calendar2.GetDate(), 0, factorType, prehHeaderPK);
                                                    b.ShowDialog();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (factorType != "pishfactorforoosh")
                                        {
                                            if (status == "new")
                                            {
                                                BestankarList b = new BestankarList(comboBox1.Tag.ToString(), calendar2.GetDate(), factorType, prehHeaderPK);
                                                b.ShowDialog();
                                            }
                                        }
                                    }
                                    #endregion

                                    #region print in newmode

                                    // kharid and bforoosh pass "no" to `GotoPrintDialog`, and
                                    // every other type passes "yes".
                                    if (factorType == "kharid" || factorType == "bforoosh")
                                    {
                                        GotoPrintDialog(prehHeaderPK, "no");
                                    }
                                    else
                                    {
                                        GotoPrintDialog(prehHeaderPK, "yes");
                                    }
                                    // When `depoOutPrintMSG` is "1`, foroosh and bkharid ask a
                                    // yes/no question, and Yes calls `PrintDepoOut`. `Rows[0]`
                                    // needs a `settingkharidForoosh` row for `fpCode1`.
                                    if (factorType == "foroosh" || factorType == "bkharid")
                                    {
                                        DataTable dtPrintDepoOutMSG = new DataTable();
                                        dtPrintDepoOutMSG = Public.DBManagement.MainAction.PublicSelect("select depoOutPrintMSG from settingkharidForoosh where fpCode = " + fpCode1);
                                        if (dtPrintDepoOutMSG.Rows[0]["depoOutPrintMSG"].ToString() == "1")
                                        {
                                            if (MessageBox.Show("آیا می خواهید برگه خروج از انبار چاپ شود?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                            {
                                                PrintDepoOut();
                                            }
                                        }
                                    }

                                    #endregion

                                    // `SendSMSNew` gets the new header PK once printing is done.
                                    SendSMSNew(prehHeaderPK);

                                    // The confirmation shows `firstCode`, which on this path
                                    // equals the typed number.
                                    MessageBox.Show("فاکتور با شماره " + firstCode + " ثبت شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    dtInsertedHeaderPK.Dispose();
                                }
                                else
                                {
                                    MessageBox.Show("کد فاکتور قبلا ثبت شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    nTextBox1.Focus();
                                }
                                // `dtcode` is released whether or not the insert happened.
                                dtcode.Dispose();
                            }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        #endregion

                        #region ویرایش
                        //edit mode
                        bool showduemessage = false;
                        // Edit mode updates the header loaded under `firstFactorNo` and works with
                        // the existing `headerPK`.
                        if (status == "edit")
                        {
                            // A header that `GetSanadLock` reports as locked stops the edit with a
                            // notice before anything is written.
                            if (c.GetSanadLock("factor" , headerPK))
                            {
                                MessageBox.Show("این فاکتور قفل است و قابل تغییر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                return;
                            }

                            // Moves the current cell to column 0 of its row. A failure, for
                            // example when no cell is current, is ignored.
                            try
                            {
                                grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            if (goEdit)
                            {
                                // `CheckDataEdit` runs first, then the `editFactor` password
                                // dialog opens. `hasPermitToEditFactor` is read after that dialog
                                // closes, and `checkDataStatus` is read only after the permission
                                // check.
                                CheckDataEdit();
                                Public.GetPassword gp = new Public.GetPassword("editFactor", 0);
                                gp.ShowDialog();
                                if (!hasPermitToEditFactor)
                                {
                                    MessageBox.Show("شما امکان ویرایش فاکتور را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }

                                if (!checkDataStatus)
                                {
                                    return;
                                }
                                DataTable dt = new DataTable();
                                // Credit-limit warning in edit mode, using `BedBesStatus` over the
                                // wide date range. The check applies only when the balance is
                                // negative. The stored total of this factor is taken out before
                                // the new total is added, so the factor being edited is not
                                // counted twice.
                                if (factorType == "foroosh" || factorType == "bkharid")
                                {
                                    dt = Public.DBManagement.MainAction.PublicSelect("select saqfForooshMSG from settingKharidForoosh where fpCode = " + fpCode1);
                                    if (dt.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (dt.Rows[0]["saqfForooshMSG"].ToString() == "1")
                                        {
                                            double bedbess = Public.Class1.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01" , fpCode1);
                                            if (bedbess < 0)
                                            {
                                                dt = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + fpCode1);
                                                if (dt.Rows.Count < 1)
                                                {
                                                }
                                                else
                                                {
                                                    if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                                    {
                                                        DataTable dtheaderpk = new DataTable();
                                                        // Finds the stored header by `firstFactorNo`, the
                                                        // number it had when loaded, because `nTextBox1` may
                                                        // now hold a new number. `Rows[0]` requires that
                                                        // header to exist.
                                                        dtheaderpk = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where fpCode = " + fpCode1 + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");
                                                        DataTable dtfactorbody = new DataTable();
                                                        dtfactorbody = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headerCode = " + dtheaderpk.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                                                        // Worked example: balance -900, stored body total
                                                        // 400, new total 600 and limit 1000 give 900 - 400 +
                                                        // 600 = 1100, which is above 1000, so the warning
                                                        // appears.
                                                        if (Math.Abs(bedbess) - Convert.ToDouble(dtfactorbody.Rows[0]["totalPrice"]) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                                        {
                                                            MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                        }
                                                        dtheaderpk.Dispose();
                                                        dtfactorbody.Dispose();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Same test driven by `saqfForooshLetFactor`. When that setting is
                                // "1" and the limit is exceeded, the edit stops before the header,
                                // the rows or the sanad records change.
                                if (factorType == "foroosh" || factorType == "bkharid")
                                {
                                    dt = Public.DBManagement.MainAction.PublicSelect("select saqfForooshLetFactor from settingKharidForoosh where fpCode = " + fpCode1);
                                    if (dt.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (dt.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                                        {
                                            double bedbess = Public.Class1.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01", fpCode1);
                                            if (bedbess < 0)
                                            {
                                                dt = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + fpCode1);
                                                if (dt.Rows.Count < 1)
                                                {
                                                }
                                                else
                                                {
                                                    if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                                    {
                                                        DataTable dtheaderpk = new DataTable();
                                                        dtheaderpk = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where fpCode = " + fpCode1 + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");
                                                        DataTable dtfactorbody = new DataTable();
                                                        dtfactorbody = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headerCode = " + dtheaderpk.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                                                        if (Math.Abs(bedbess) - Convert.ToDouble(dtfactorbody.Rows[0]["totalPrice"]) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                                        {
                                                            MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                            return;
                                                        }
                                                        dtheaderpk.Dispose();
                                                        dtfactorbody.Dispose();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The boolean `motoriPardakht` becomes the 0 or 1 spliced into the
                                // header update.
                                int motoriPardakhtInt = 0;
                                if (!motoriPardakht)
                                {
                                    motoriPardakhtInt = 0;
                                }
                                else
                                {
                                    motoriPardakhtInt = 1;
                                }

                                #region query
                                // Body rows whose PKs were collected in `deletedRowsPK` are
                                // deleted one by one within `fpCode1`. The list is then cleared so
                                // a later save does not repeat the deletes.
                                if (deletedRowsPK.Count > 0)
                                {
                                    for (int ii = 0; ii < deletedRowsPK.Count; ii++)
                                    {
                                        Public.DBManagement.MainAction.PublicIUD("delete from factorBody where pk = " + deletedRowsPK[ii] + " and fpCode = " + fpCode1);
                                    }
                                    deletedRowsPK.Clear();
                                }
                                #endregion

                                #region update header
                                // Both update statements write the same columns and find the
                                // header by `firstFactorNo`, so the code column can change to the
                                // typed number. When the tag of `radDropDownList2` is not "new",
                                // `taxRefNo` is also cleared.
                                if (radDropDownList2.SelectedItem.Tag.ToString() == "new")
                                {
                                    // Text goes through `SqlText`, which doubles single quotes.
                                    // Numbers from text boxes and tags go through `SqlNumber`, so
                                    // they are written with a dot as decimal separator whatever
                                    // the machine culture.
                                    Public.DBManagement.MainAction.PublicIUD("update factorHeader set customerPK = " + Convert.ToInt64(comboBox1.Tag) + " ,code = " + Convert.ToInt64(nTextBox1.SimpleText) + ", date = '" + SqlText(calendar2.GetDate() + " " + calendar2.Tag) + "', time = '" + SqlText(calendar2.Tag) + "', baseCode = '" + SqlText(nTextBox3.SimpleText) + "' ,takhfifTypeall = " + comboBox3.SelectedIndex + " , takhfifPriceAll = " + SqlNumber(nTextBox2.SimpleText) + " , ashkhasName = '" + SqlText(ashkhasName) + "',hazinehPrice = " + SqlNumber(label25.Tag) + ",hazinehDescription = '" + SqlText(hazinehDescription) + "',hazinehType = " + comboBox5.SelectedIndex + ",darkhastCode = " + Convert.ToInt64(darkhastKharidBtn.Tag) + ",shenavar = '" + SqlText(Public.Class1.MakeShenavarToString(shenavarTbl)) + "' , hazinehValue = " + SqlNumber(nTextBox4.SimpleText) + ",description = '" + SqlText(textBox1.Text.Trim()) + "',nationalCode = '" + SqlText(textBox4.Text.Trim()) + "',taxFactorType = '" + SqlText(radDropDownList1.SelectedItem.Tag) + "',smTasviyeh = '" + SqlText(radDropDownList3.SelectedItem.Tag) + "',taxAction = '" + SqlText(radDropDownList2.SelectedItem.Tag) + "' ,eqtesadiCode = '" + SqlText(textBox3.Text.Trim()) + "',tasviyehDate  = '" + SqlText(calendar1.GetDate()) + "',address = '" + SqlText(textBox5.Text.Trim()) + "', tel = '" + SqlText(textBox2.Text.Trim()) + "' ,motoriName = '" + SqlText(motoriName) + "',motoriTel = '" + SqlText(motoriTel) + "',motoriPardakht = " + motoriPardakhtInt + " where fpCode = " + fpCode1 + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");
                                }
                                else
                                {
                                    Public.DBManagement.MainAction.PublicIUD("update factorHeader set customerPK = " + Convert.ToInt64(comboBox1.Tag) + ", taxRefNo = ''  ,code = " + Convert.ToInt64(nTextBox1.SimpleText) + ", date = '" + SqlText(calendar2.GetDate() + " " + calendar2.Tag) + "', time = '" + SqlText(calendar2.Tag) + "', baseCode = '" + SqlText(nTextBox3.SimpleText) + "' ,takhfifTypeall = " + comboBox3.SelectedIndex + " , takhfifPriceAll = " + SqlNumber(nTextBox2.SimpleText) + " , ashkhasName = '" + SqlText(ashkhasName) + "',hazinehPrice = " + SqlNumber(label25.Tag) + ",hazinehDescription = '" + SqlText(hazinehDescription) + "',hazinehType = " + comboBox5.SelectedIndex + ",darkhastCode = " + Convert.ToInt64(darkhastKharidBtn.Tag) + ",shenavar = '" + SqlText(Public.Class1.MakeShenavarToString(shenavarTbl)) + "' , hazinehValue = " + SqlNumber(nTextBox4.SimpleText) + ",description = '" + SqlText(textBox1.Text.Trim()) + "',nationalCode = '" + SqlText(textBox4.Text.Trim()) + "',taxFactorType = '" + SqlText(radDropDownList1.SelectedItem.Tag) + "',smTasviyeh = '" + SqlText(radDropDownList3.SelectedItem.Tag) + "',taxAction = '" + SqlText(radDropDownList2.SelectedItem.Tag) + "' ,eqtesadiCode = '" + SqlText(textBox3.Text.Trim()) + "',tasviyehDate  = '" + SqlText(calendar1.GetDate()) + "',address = '" + SqlText(textBox5.Text.Trim()) + "', tel = '" + SqlText(textBox2.Text.Trim()) + "' ,motoriName = '" + SqlText(motoriName) + "',motoriTel = '" + SqlText(motoriTel) + "',motoriPardakht = " + motoriPardakhtInt + " where fpCode = " + fpCode1 + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");
                                }
                                #endregion

                                // `dtuser` adds the old customer name when the customer text
                                // changed and the old number when the number changed. Both are
                                // appended to the history description.
                                string dtuser = string.Empty;
                                if (comboBox1.Text.Trim() != firstCustomerName)
                                {
                                    dtuser = " | مشتری قدیم : " + firstCustomerName;
                                }
                                if (Convert.ToInt64(nTextBox1.SimpleText) == firstFactorNo)
                                {
                                }
                                else
                                {
                                    dtuser = dtuser + " | شماره فاکتور قدیم : " + firstFactorNo;
                                }

                                // One `UsersHistory` row records the edit, using the number now in
                                // `nTextBox1`.
                                Public.DBManagement.MainDB.UsersHistory.Reset();
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح " + Public.Class1.GetFactorType(factorType) + " شماره " + nTextBox1.SimpleText + " | مشتری : " + comboBox1.Text.Trim() + " | مبلغ : " + label9.Text.Trim() + " " + dtuser;
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = fpCode1;
                                Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                                Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                // In edit mode the `FactorRH` link uses `residHavalehPK` with
                                // `headerPK`. Deactivation below uses `residHavalehPK1`;
                                // pishfactorforoosh skips both.
                                if (factorType != "pishfactorforoosh")
                                {
                                    if (residHavalehPK > 0)
                                    {
                                        Public.DBManagement.MainDB.FactorRH.Reset();
                                        Public.DBManagement.MainDB.FactorRH.FactorRH_factorPK = headerPK;
                                        Public.DBManagement.MainDB.FactorRH.FactorRH_fpCode = fpCode1;
                                        Public.DBManagement.MainDB.FactorRH.FactorRH_rhPK = residHavalehPK;
                                        Public.DBManagement.MainDB.FactorRH.Insert(Public.PublicVars.publicConString);
                                    }
                                }

                                if (factorType != "pishfactorforoosh")
                                {
                                    if (residHavalehPK1 > 0)
                                    {
                                        Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 0 where pk = " + residHavalehPK1 + " and fpCode = " + fpCode1);
                                    }
                                }

                                #region row
                                // `af` is spliced into the update statement for existing rows. The
                                // insert path computes its own `afInt`.
                                int af = 0;
                                for (int j = 0; j < grid1.Rows.Count - 1; j++)
                                {
                                    i = j;

                                    // Only rows whose hidden `edited` cell is "1" are written, so
                                    // unchanged rows are not touched. That cell must not be null
                                    // on any data row.
                                    if (grid1["edited", j].Value.ToString() == "1")
                                    {
                                        if (grid1["af", j].Value == null)
                                        {
                                            af = 0;
                                        }
                                        else
                                        {
                                            if (grid1["af", j].Value.ToString() == string.Empty)
                                            {
                                                af = 0;
                                            }
                                            else
                                            {
                                                if (grid1["af", j].Value.ToString() == "محاسبه نشود")
                                                {
                                                    af = 0;
                                                }
                                                else
                                                {
                                                    if (grid1["af", j].Value.ToString() == "محاسبه شود")
                                                    {
                                                        af = 1;
                                                    }
                                                }
                                            }
                                        }


                                        // A row with no `pk` value is new since loading and gets
                                        // inserted under `headerPK`. A row with a pk updates its
                                        // stored row.
                                        if (grid1["pk", j].Value == null)
                                        {
                                            #region insert

                                            #region row parameter
                                            // Same preparation as in new mode for tahvil and
                                            // `mostarName`. The `arz` tag is not normalised on
                                            // this path.
                                            long tahvilInt = 0;
                                            if (Convert.ToBoolean(grid1["tahvil", j].Value))
                                            {
                                                tahvilInt = 1;
                                            }
                                            else
                                            {
                                                tahvilInt = 0;
                                            }

                                            if (grid1["mostarName", j].Value == null)
                                            {
                                                grid1["mostarName", j].Value = string.Empty;
                                            }

                                            #endregion

                                            Public.DBManagement.MainDB.FactorBody.Reset();

                                            int afInt = 0;
                                            if (grid1["af", j].Value == null)
                                            {
                                                afInt = 0;
                                            }
                                            else if (grid1["af", j].Value.ToString() == "محاسبه نشود")
                                            {
                                                afInt = 0;
                                            }
                                            else if (grid1["af", j].Value.ToString() == "محاسبه شود")
                                            {
                                                afInt = 1;
                                            }
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_af = afInt;
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", j].Value);
                                            if (grid1["description", j].Value == null)
                                            {
                                                grid1["description", j].Value = "";
                                            }
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", j].Value.ToString();
                                            // New rows attach to the existing header through
                                            // `headerPK`.
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPK;
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(grid1["afPart1Percent", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(grid1["afPart2Percent", j].Value);


                                            // Unlike the new-mode insert, `mostarName` and
                                            // `visitors` are trimmed here.
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", j].Value.ToString().Trim();
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = grid1["visitor", j].Tag.ToString().Trim();
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", j].Value);

                                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid1["afpercent", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", j].Tag);

                                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", j].Tag)));
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_arzPK = Convert.ToInt64(grid1["arz", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_hazineh = Convert.ToDouble(grid1["hazineh", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 = Convert.ToDouble(grid1["totalPrice25", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi = Convert.ToDouble(grid1["uniqPriceArzi", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_arzPrice = Convert.ToDouble(grid1["arzPrice", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", j].Value);

                                            Public.DBManagement.MainDB.FactorBody.FactorBody_tahvil = tahvilInt;
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = fpCode1;
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(grid1["radif", j].Value);
                                            // Record type follows the same rules as the new-mode
                                            // insert.
                                            if (factorType.ToLower() == "bkhadamatcarfix")
                                            {
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "bkhadamatcarfixfactor";
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = Convert.ToInt64(grid1["user", j].Tag);
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = Convert.ToInt64(grid1["sherkatPercent", j].Tag);
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = Convert.ToInt64(grid1["tamirkarPercent", j].Tag);
                                            }
                                            else if (grid1["productType", j].Value.ToString() == "4")
                                            {
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "khadamat";
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                                            }
                                            else
                                            {
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                                                Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                                            }

                                            // Same fallbacks for `btUniqPrice` and `feature` as in
                                            // new mode.
                                            if (grid1["btUniqPrice", j].Tag == null)
                                            {
                                                grid1["btUniqPrice", j].Tag = "0";
                                                grid1["btUniqPrice", j].Value = 0;
                                            }
                                            else
                                            {
                                                if (grid1["btUniqPrice", j].Tag.ToString() == "NaN")
                                                {
                                                    grid1["btUniqPrice", j].Tag = "0";
                                                    grid1["btUniqPrice", j].Value = 0;
                                                }
                                            }

                                            if (grid1["feature", j].Tag == null)
                                            {
                                                grid1["feature", j].Tag = "0";
                                            }
                                            if (grid1["feature", j].Tag.ToString() == string.Empty)
                                            {
                                                grid1["feature", j].Tag = "0";
                                            }

                                            Public.DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice = Convert.ToDouble(grid1["btUniqPrice", j].Tag);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", j].Value);
                                            Public.DBManagement.MainDB.FactorBody.FactorBody_featurePK = Convert.ToInt64(grid1["feature", j].Tag);

                                            Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);

                                            // For kharid and bforoosh only, a newly inserted row
                                            // with a currency updates the currency sale price when
                                            // `changeForooshPriceArziAuto` is "1".
                                            if (dtsetting.Rows.Count > 0)
                                            {
                                                if (factorType == "kharid" || factorType == "bforoosh")
                                                {
                                                    if (dtsetting.Rows[0]["changeForooshPriceArziAuto"].ToString() == "1")
                                                    {
                                                        if (Convert.ToInt64(grid1["arz", j].Tag) != 0)
                                                        {
                                                            c.ChangeArziForooshPrice(Convert.ToInt64(grid1["kalaPK", j].Value), Convert.ToInt64(grid1["arz", j].Tag), Convert.ToDouble(grid1["uniqPriceArzi", j].Tag), true, canchangeforooshprice);
                                                        }
                                                    }
                                                }
                                            }

                                            #endregion
                                        }
                                        else
                                        {
                                            //update
                                            string bforooshM = string.Empty;
                                            // `bforooshM` is written only when its checkbox is set
                                            // and the quantity is neither empty nor "0". It then
                                            // adds `bforooshM = 1` and a `bforooshMQuantity` text,
                                            // and sets `showduemessage`.
                                            string bforooshMMostar = string.Empty;
                                            if (Convert.ToBoolean(grid1["bforooshM", j].Value))
                                            {
                                                if (grid1["bforooshMQuantity", j].Value != null)
                                                {
                                                    if (grid1["bforooshMQuantity", j].Value.ToString() != string.Empty)
                                                    {
                                                        if (grid1["bforooshMQuantity", j].Value.ToString() != "0")
                                                        {
                                                            if (grid1["bforooshMQuantity", j].Tag == null)
                                                            {
                                                                grid1["bforooshMQuantity", j].Tag = "";
                                                            }

                                                            bforooshM = ",bforooshM = 1";
                                                            // The stored text is the tag, a "%", the quantity
                                                            // and a "%". For example, an empty tag with quantity
                                                            // 2 gives "%2%", and a tag "%1%" with quantity 2
                                                            // gives "%1%%2%".
                                                            bforooshMMostar = ",bforooshMQuantity = '" + SqlText(grid1["bforooshMQuantity", j].Tag.ToString() + "%" + grid1["bforooshMQuantity", j].Value.ToString() + "%") + "'";
                                                            showduemessage = true;
                                                        }
                                                    }
                                                }
                                            }

                                            // `productType` "1" gives "factor" and "4" gives
                                            // "khadamat". Any other value writes an empty
                                            // `recordType`.
                                            string recordType = string.Empty;
                                            if (grid1["productType", j].Value.ToString() == "1")
                                            {
                                                recordType = "factor";
                                            }
                                            else if (grid1["productType", j].Value.ToString() == "4")
                                            {
                                                recordType = "khadamat";
                                            }

                                            long tahvilInt = 0;
                                            if (Convert.ToBoolean(grid1["tahvil", j].Value))
                                            {
                                                tahvilInt = 1;
                                            }
                                            else
                                            {
                                                tahvilInt = 0;
                                            }

                                            if (grid1["mostarName", j].Value == null)
                                            {
                                                grid1["mostarName", j].Value = string.Empty;
                                            }

                                            // The null tags for the two car-fix percents, `arz`
                                            // and `feature` are replaced by 0 or "0" before the
                                            // statement is built.
                                            if (grid1["sherkatPercent", j].Tag == null)
                                            {
                                                grid1["sherkatPercent", j].Tag = 0;
                                            }

                                            if (grid1["tamirkarPercent", j].Tag == null)
                                            {
                                                grid1["tamirkarPercent", j].Tag = 0;
                                            }

                                            if (grid1["arz", j].Tag == null)
                                            {
                                                grid1["arz", j].Tag = 0;
                                            }
                                            else
                                            {
                                                if (grid1["arz", j].Tag.ToString() == string.Empty)
                                                {
                                                    grid1["arz", j].Tag = 0;
                                                }
                                            }

                                            if (grid1["feature", j].Tag == null)
                                            {
                                                grid1["feature", j].Tag = "0";
                                            }
                                            if (grid1["feature", j].Tag.ToString() == string.Empty)
                                            {
                                                grid1["feature", j].Tag = "0";
                                            }




                                            // Rewrites every stored column of the row by its pk
                                            // within `fpCode1`. Numbers go through `SqlNumber` or
                                            // `Convert.ToInt64`, and text through `SqlText`.
                                            // `bforooshM` and `bforooshMMostar` are empty unless
                                            // set above, so those columns are left alone for most
                                            // rows. The `user` tag feeds `CarFixUserPK` for every
                                            // type.
                                            Public.DBManagement.MainAction.PublicIUD("update factorBody " +
                                            "set " +
                                            "productPK = " + Convert.ToInt64(grid1["kalaPK", j].Value) + " , " +
                                            "depoPK = " + Convert.ToInt64(grid1["anbarPK", j].Value) + ", " +
                                            "unitPK = " + Convert.ToInt64(grid1["vahedPK", j].Value) + ", " +
                                            "bigUnitQuantity = " + SqlNumber(grid1["bigUnitQuantity", j].Tag) + " , " +
                                            "littleUnitQuantity = " + SqlNumber(grid1["littleUnitQuantity", j].Tag) + " , " +
                                            "uniqPrice = " + SqlNumber(grid1["uniqPrice", j].Tag) + " , " +
                                            "totalPrice1 =  " + SqlNumber(grid1["totalPrice1", j].Tag) + " ," +

                                            "radif = " + Convert.ToInt64(grid1["radif", j].Value) + ", " +
                                            "takhfifType = " + Convert.ToInt64(grid1["takhfifType", j].Value) + " , " +
                                            "mostarName = '" + SqlText(grid1["mostarName", j].Value) + "' ," +
                                            "visitors = '" + SqlText(grid1["visitor", j].Tag) + "' , " +
                                            "takhfifPrice = " + SqlNumber(grid1["takhfifPrice", j].Tag) + " , " +
                                            "totalPrice2 = " + SqlNumber(grid1["totalPrice2", j].Tag) + ", " +
                                            "btUniqPrice = " + SqlNumber(grid1["btUniqPrice", j].Tag) + ", " +
                                            "arzPrice = " + SqlNumber(grid1["arzPrice", j].Tag) + ", " +
                                            "uniqPriceArzi = " + SqlNumber(grid1["uniqPriceArzi", j].Tag) + " " +
                                            bforooshM + " " +
                                            bforooshMMostar + " " +
                                            ",arzPK = " + Convert.ToInt64(grid1["Arz", j].Tag) + ", " +
                                            "totalPrice3 = " + SqlNumber(grid1["totalPrice3", j].Tag) + "," +
                                            "recordType = '" + recordType + "', " +
                                            " description = '" + SqlText(grid1["description", j].Value) + "' ," +
                                            " totalPrice25 = " + SqlNumber(grid1["totalPrice25", j].Tag) + ", " +
                                            " afPrice = " + SqlNumber(grid1["afPrice", j].Tag) + ", " +
                                            " CarFixSherkatPercent = " + SqlNumber(grid1["sherkatPercent", j].Tag) + ", " +
                                            " CarFixTamirkarPercent = " + SqlNumber(grid1["tamirkarPercent", j].Tag) + ", " +
                                            " CarFixUserPK = " + Convert.ToInt64(grid1["user", j].Tag) + ", " +
                                            " hazineh = " + SqlNumber(grid1["hazineh", j].Tag) + ", " +
                                            " featurePK = " + Convert.ToInt64(grid1["feature", j].Tag) + " ," +
                                            " tahvil = " + tahvilInt + "," +
                                            " canSaveZeroPrice = " + Convert.ToInt64(grid1["canSaveZeroPrice", j].Value) + "," +
                                            " quantity = " + SqlNumber(grid1["quan", j].Value) + "," +
                                            " afpercent = " + SqlNumber(grid1["afpercent", j].Value) + ", af = " + af + "  " +
                                            "where fpCode = " + fpCode1 + "  and  " +
                                            "pk = " + Convert.ToInt64(grid1["pk", j].Value) + " ");
                                        }


                                        // Runs for every edited row, inserted or updated, when the
                                        // type is kharid or bforoosh, the row has a currency and
                                        // `changeForooshPriceArziAuto` is "1".
                                        if (dtsetting.Rows.Count > 0)
                                        {
                                            if (factorType == "kharid" || factorType == "bforoosh")
                                            {
                                                if (dtsetting.Rows[0]["changeForooshPriceArziAuto"].ToString() == "1")
                                                {
                                                    if (Convert.ToInt64(grid1["arz", j].Tag) != 0)
                                                    {
                                                        c.ChangeArziForooshPrice(Convert.ToInt64(grid1["kalaPK", j].Value), Convert.ToInt64(grid1["arz", j].Tag), Convert.ToDouble(grid1["uniqPriceArzi", j].Tag), true , canchangeforooshprice);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }


                                //if customer changed
                                if (firstCustomer != Convert.ToInt64(comboBox1.Tag))
                                {
                                    // When the saved customer differs from `firstCustomer`, the
                                    // customer loaded with the factor, `UpdateDPOnCustomerChange`
                                    // is called for this header.
                                    UpdateDPOnCustomerChange(headerPK);
                                }

                                // Runs once after the row loop if any row wrote a bforooshM
                                // quantity. It passes the two af part percents read from the last
                                // grid row.
                                if (showduemessage)
                                {
                                    CreateBforooshFactor(Convert.ToDouble(grid1["afPart1Percent", grid1.Rows.Count - 1].Value) , Convert.ToDouble (grid1["afPart2Percent", grid1.Rows.Count - 1].Value));
                                }


                                
                                // For each PK in `delPK`, the shenavar entries and sanad records
                                // of this type's codes are removed. Most types delete the codes
                                // together through `DeleteWithSomeType` with the code list. pamani
                                // and damani delete their single code with `Delete`.
                                for (int j = 0; j < delPK.Count; j++)
                                {
                                    if (factorType == "bkhadamatcarfix")
                                    {
                                        ArrayList prArray = new ArrayList();
                                        prArray.Add(60);
                                        prArray.Add(61);

                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 60, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 61, fpCode1);
                                        Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), prArray, fpCode1);
                                    }
                                    if (factorType == "foroosh")
                                    {
                                        if (dtSetting.Rows.Count > 0)
                                        {
                                            if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                            {
                                                ArrayList prArray = new ArrayList();
                                                prArray.Add(4);
                                                prArray.Add(8);
                                                prArray.Add(12);
                                                prArray.Add(16);
                                                prArray.Add(20);
                                                prArray.Add(49);
                                                prArray.Add(44);
                                                prArray.Add(59);

                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 4, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 8, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 12, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 16, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 20, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 49, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 44, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 59, fpCode1);
                                                Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), prArray, fpCode1);
                                            }
                                        }
                                    }
                                    if (factorType == "kharid")
                                    {
                                        if (dtSetting.Rows.Count > 0)
                                        {
                                            if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                            {
                                                ArrayList prArray = new ArrayList();
                                                prArray.Add(5);
                                                prArray.Add(10);
                                                prArray.Add(14);
                                                prArray.Add(18);
                                                prArray.Add(22);
                                                prArray.Add(50);

                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 5, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 10, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 14, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 18, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 22, fpCode1);
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 50, fpCode1);
                                                Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), prArray, fpCode1);
                                            }
                                        }
                                    }
                                    if (factorType == "bforoosh")
                                    {
                                        ArrayList prArray = new ArrayList();
                                        prArray.Add(6);
                                        prArray.Add(9);
                                        prArray.Add(13);
                                        prArray.Add(17);
                                        prArray.Add(21);
                                        prArray.Add(51);

                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 6, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 9, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 13, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 17, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 21, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 51, fpCode1);
                                        Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), prArray, fpCode1);

                                    }
                                    if (factorType == "bkharid")
                                    {
                                        ArrayList prArray = new ArrayList();
                                        prArray.Add(7);
                                        prArray.Add(11);
                                        prArray.Add(15);
                                        prArray.Add(19);
                                        prArray.Add(23);
                                        prArray.Add(52);

                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 7, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 11, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 15, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 19, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 23, fpCode1);
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 52, fpCode1);
                                        Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), prArray, fpCode1);

                                    }
                                    if (factorType == "pamani")
                                    {
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 38, fpCode1);
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(delPK[j]), 38, fpCode1);
                                    }
                                    if (factorType == "damani")
                                    {
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 39, fpCode1);
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(delPK[j]), 39, fpCode1);
                                    }
                                }
                                #endregion

                                #region sanad

                                #region remove old sanad

                                // The sanad records of `headerPK` are removed before they are
                                // regenerated. Running the generation without this step would
                                // leave the old entries next to the new ones. Each type uses the
                                // same code list as in new mode.
                                if (factorType == "bkhadamatcarfix")
                                {
                                    ArrayList prArray = new ArrayList();
                                    prArray.Add(60);
                                    prArray.Add(61);

                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 60, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 61, fpCode1);
                                    Public.SodooreAsnad.DeleteWithSomeType(headerPK, prArray, fpCode1);
                                }

                                if (factorType == "foroosh")
                                {
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            ArrayList prArray = new ArrayList();
                                            prArray.Add(4);
                                            prArray.Add(8);
                                            prArray.Add(12);
                                            prArray.Add(16);
                                            prArray.Add(20);
                                            prArray.Add(49);
                                            prArray.Add(44);
                                            prArray.Add(59);

                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 4, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 8, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 12, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 16, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 20, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 49, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 44, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 59, fpCode1);
                                            Public.SodooreAsnad.DeleteWithSomeType(headerPK, prArray, fpCode1);
                                        }
                                    }
                                }
                                if (factorType == "kharid")
                                {
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            ArrayList prArray = new ArrayList();
                                            prArray.Add(5);
                                            prArray.Add(10);
                                            prArray.Add(14);
                                            prArray.Add(18);
                                            prArray.Add(22);
                                            prArray.Add(50);

                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 5, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 10, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 14, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 18, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 22, fpCode1);
                                            Public.SodooreAsnad.DeleteShenavar(headerPK, 50, fpCode1);
                                            Public.SodooreAsnad.DeleteWithSomeType(headerPK, prArray, fpCode1);
                                        }
                                    }
                                }
                                if (factorType == "bforoosh")
                                {
                                    ArrayList prArray = new ArrayList();
                                    prArray.Add(6);
                                    prArray.Add(9);
                                    prArray.Add(13);
                                    prArray.Add(17);
                                    prArray.Add(21);
                                    prArray.Add(51);

                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 6, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 9, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 13, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 17, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 21, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 51, fpCode1);
                                    Public.SodooreAsnad.DeleteWithSomeType(headerPK, prArray, fpCode1);
                                }
                                if (factorType == "bkharid")
                                {
                                    ArrayList prArray = new ArrayList();
                                    prArray.Add(7);
                                    prArray.Add(11);
                                    prArray.Add(15);
                                    prArray.Add(19);
                                    prArray.Add(23);
                                    prArray.Add(52);

                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 7, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 11, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 15, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 19, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 23, fpCode1);
                                    Public.SodooreAsnad.DeleteShenavar(headerPK, 52, fpCode1);
                                    Public.SodooreAsnad.DeleteWithSomeType(headerPK, prArray, fpCode1);
                                }
                                // For pamani and damani, errors while deleting are swallowed, and
                                // generation below adds nothing for them.
                                if (factorType == "pamani")
                                {
                                    try
                                    {
                                        Public.SodooreAsnad.DeleteShenavar(headerPK, 38, fpCode1);
                                        Public.SodooreAsnad.Delete(headerPK, 38, fpCode1);
                                    }
                                    catch
                                    {

                                    }
                                }
                                if (factorType == "damani")
                                {
                                    try
                                    {
                                        Public.SodooreAsnad.DeleteShenavar(headerPK, 39, fpCode1);
                                        Public.SodooreAsnad.Delete(headerPK, 39, fpCode1);
                                    }
                                    catch
                                    {

                                    }
                                }

                                #endregion

                                #region insert new sanad
                                // Sanad generation again, now keyed by `headerPK`. Some entries
                                // here depend on the amounts, which new mode does not check.
                                if (factorType == "bkhadamatcarfix")
                                {
                                    Public.SodooreAsnad.CarFixBKhadamat(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.CarfixBkhadamatTamirkar(headerPK.ToString(), shenavarTbl, fpCode1);
                                }

                                if (factorType == "foroosh")
                                {
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            Public.SodooreAsnad.Foroosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                            Public.SodooreAsnad.TakhfifatForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                            Public.SodooreAsnad.ForooshPoorsant(headerPK.ToString(), shenavarTbl , fpCode1);

                                            // The total-discount entry is generated only when
                                            // `label8.Tag` is above 0. For example, a value of 0
                                            // skips `TakhfifatForooshTotal`.
                                            if (Convert.ToDouble(label8.Tag) > 0)
                                            {
                                                Public.SodooreAsnad.TakhfifatForooshTotal(headerPK.ToString(), shenavarTbl, fpCode1);
                                            }

                                            Public.SodooreAsnad.AFForoosh(headerPK.ToString(), shenavarTbl, fpCode1);

                                            // The hazineh entry is generated only when the value
                                            // in `nTextBox4` is above 0.
                                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                                            {
                                                Public.SodooreAsnad.HazinehFactorForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                            }
                                        }
                                    }
                                }

                                if (factorType == "kharid")
                                {
                                    if (dtSetting.Rows.Count > 0)
                                    {
                                        if (!(Convert.ToInt16(dtSetting.Rows[0]["sanadHesabdariType"]) == 5))
                                        {
                                            Public.SodooreAsnad.Kharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                            Public.SodooreAsnad.TakhfifatKharid(headerPK.ToString(), shenavarTbl, fpCode1);

                                            if (Convert.ToDouble(label8.Tag) > 0)
                                            {
                                                Public.SodooreAsnad.TakhfifatKharidTotal(headerPK.ToString(), shenavarTbl, fpCode1);
                                            }

                                            Public.SodooreAsnad.AFKharid(headerPK.ToString(), shenavarTbl, fpCode1);

                                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                                            {
                                                Public.SodooreAsnad.HazinehFactorKharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                            }
                                        }
                                    }
                                }

                                if (factorType == "bforoosh")
                                {
                                    Public.SodooreAsnad.BForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.TakhfifatBForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.TakhfifatBForooshTotal(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.AFBForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.AFBForooshTotal(headerPK.ToString(), shenavarTbl, fpCode1);

                                    if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                                    {
                                        Public.SodooreAsnad.HazinehFactorBForoosh(headerPK.ToString(), shenavarTbl, fpCode1);
                                    }
                                }
                                if (factorType == "bkharid")
                                {
                                    Public.SodooreAsnad.BKharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.TakhfifatBKharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.TakhfifatBKharidTotal(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.AFBKharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                    Public.SodooreAsnad.AFBKharidTotal(headerPK.ToString(), shenavarTbl, fpCode1);

                                    if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                                    {
                                        Public.SodooreAsnad.HazinehFactorBKharid(headerPK.ToString(), shenavarTbl, fpCode1);
                                    }

                                }
                                if (factorType == "pamani")
                                {
                                }
                                if (factorType == "damani")
                                {
                                }
                                #endregion
                                #endregion

                                // Records the update of this header through `factorHeaderRec`.
                                Public.TablesRec.factorHeaderRec(headerPK, "update", fpCode1);

                                #region messages

                                // Rebuilds the same list query as new mode for `combo2`.
                                string ee = string.Empty;
                                if (factorType == "foroosh")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'foroosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType.ToLower() == "bkhadamatcarfix")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkhadamatcarfix')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType == "kharid")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'kharid')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType == "bforoosh")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bforoosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";

                                }
                                if (factorType == "bkharid")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkharid')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType == "pamani")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pamani')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType == "damani")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'damani')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                }
                                if (factorType == "pishfactorforoosh")
                                {
                                    ee = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pishfactorforoosh')  " + factorUserQuery + "  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";

                                }
                                combo2_Refresh(ee);

                                // For kharid and bforoosh, `BestankarList` opens here only if
                                // `status` reads "new". It is disposed after the dialog closes.
                                if (factorType == "kharid" || factorType == "bforoosh")
                                {
                                    if (status == "new")
                                    {
                                        BestankarList b = new BestankarList(comboBox1.Tag.ToString(), calendar2.GetDate(), factorType, headerPK);
                                        b.ShowDialog();
                                        b.Dispose();
                                    }
                                }
                                #endregion

                                #region print in edit mode
                                // Edit mode calls `GotoPrintDialog` with "no" for every type.
                                GotoPrintDialog(headerPK, "no");

                                // Same depot-out prompt as in new mode, with the settings table
                                // disposed afterwards.
                                if (factorType == "foroosh" || factorType == "bkharid")
                                {
                                    DataTable dtPrintDepoOutMSG = new DataTable();
                                    dtPrintDepoOutMSG = Public.DBManagement.MainAction.PublicSelect("select depoOutPrintMSG from settingkharidForoosh where fpCode = " + fpCode1);
                                    if (dtPrintDepoOutMSG.Rows[0]["depoOutPrintMSG"].ToString() == "1")
                                    {
                                        if (MessageBox.Show("آیا می خواهید برگه خروج از انبار چاپ شود?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                        {
                                            PrintDepoOut();
                                        }
                                    }
                                    dtPrintDepoOutMSG.Dispose();
                                }


                                #endregion

                                // Shown after every edit step above has finished.
                                Public.Class1.SuccessMessage();
                            }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        // `status` is cleared after either branch, or after the empty-date notice,
                        // before the form is reset.
                        status = string.Empty;

                        #endregion
                    }

                    // Closing steps, which run only when no `return` above ended the save. They
                    // clear the resid/havaleh fields and set `dontDoActions`.
                    residHavalehStatus = string.Empty;
                    residHavalehDate = string.Empty;
                    dontDoActions = true;
                    // The saved number and date are kept in `newFactorCode` and `newFactorDate`
                    // before `toolStripButton1` is clicked.
                    newFactorCode = Convert.ToInt64(nTextBox1.SimpleText);
                    newFactorDate = calendar2.GetDate();
                    toolStripButton1.PerformClick();

                    // The customer tag is cleared after the click, so the next save fails the
                    // customer check until a customer is picked again.
                    comboBox1.Tag = null;



                }
                catch (Exception ee1)
                {
                    // Shows the exception text with "line :" and `i + 1`, the 1-based grid row
                    // written last. For example, a failure on the third row shows 3.
                    MessageBox.Show(ee1.Message + Environment.NewLine + "line : " + (i + 1));
                }

                // Reached after the inner try completes or its catch runs; a `return` inside the
                // inner try skips it.
                dontDoActionWhenSaving = false;
            }
            catch (Exception ex)
            {
                // Reports failures that occur before the inner try, without a row number.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. Null becomes an empty string, and any
        /// other value is turned into text with each single quote doubled. For example, `it's`
        /// becomes `it''s`.
        /// </summary>
        private static string SqlText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Formats a number for SQL text. The value is converted with the invariant culture and
        /// written with the round-trip "R" format, so the decimal separator is always a dot. For
        /// example, 1234.5 becomes "1234.5" even where the culture uses a comma, and null converts
        /// to 0 and gives "0".
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
