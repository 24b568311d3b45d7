/*
 * Saves the invoice on this form when toolStripButton2 is clicked. It copies the form's controls
 * and grids into factorHeader, factorBody and the CylaNo side tables, then rebuilds related
 * SodooreAsnad entries and calls TablesRec. The handler first normalises a few inputs and, when
 * there is no lock, caps how many headers of the current factorType may be stored; it then sets
 * goNew and goEdit from CommonHelpers.HasAccessIUD. The status field picks the path. "new" inserts
 * a header, its extension row, extra items and one body row per grid row. "edit" updates the
 * header found by firstFactorNo, deletes the rows listed in deletedRowsPK, writes changed rows and
 * regenerates the SodooreAsnad entries. Both paths share form fields such as factorType, headerPK,
 * shenavarTbl, residHavalehPK1 and the af settings, and a run that is not cut short clears status,
 * residHavalehStatus and comboBox1.Tag and clicks toolStripButton1.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Kharidforoosh;
using Public;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        private static string SqlNumberLiteral(object value)
        {
            // Example: under a culture that uses a comma as its decimal separator, the string
            // "1234,5" parses to 1234.5 and comes back as "1234.5". A double 0.1 gives "0.1", and
            // very large values use exponent notation, such as "1E+16".
            return Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Click handler of toolStripButton2. Work runs top to bottom: input fixes and the
        /// row-count cap, the permission lookup, the shared checks, then the "new" or "edit" branch
        /// chosen by status, then the form reset. A return inside the try stops the save at that
        /// point, so a check that returns must stay ahead of the first database write it guards.
        /// Writes made before an exception are not undone by this method.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Raised at entry and lowered by the final statement, after the try/catch. Other
            // members of this partial form can test it while the save is running.
            dontDoActionWhenSaving = true;

            // Holds the index of the grid1 row being written in the body loops, so the catch can
            // show it. It stays 0 when a failure happens before any row loop starts.
            int help = 0;

            // An empty or non-positive nTextBox4 forces comboBox5 back to its first entry; the two
            // are stored together as hazinehValue and hazinehType. The empty test comes first and
            // || short-circuits, so the numeric conversion does not run on an empty Text.
            if (nTextBox4.Text == String.Empty || Convert.ToDouble(nTextBox4.SimpleText) <= 0)
            {
                comboBox5.SelectedIndex = 0;
            }

            // Writes "0.0" into an empty nTextBox4, so the later conversions for hazinehValue and
            // for the Hazineh checks in the edit branch have a number to read.
            if (nTextBox4.Text == String.Empty)
            {
                nTextBox4.Text = "0.0";
            }

            // Without a lock, the number of factorHeader rows already stored for this factorType
            // and fpCode is capped. With 15 or fewer stored rows the save continues. With 16 or
            // more, the ExamVersion dialog opens and the save stops before anything is written.
            if (PublicVars.hasLock == false)
            {
                // Starts with no rows. A factorType that matches no branch below, such as
                // pishfactorforoosh, leaves it empty and so passes the cap.
                DataTable exam = new DataTable();


                if (factorType == "foroosh")
                {
                    // Counts headers of this exact type for the current PublicVars.fpCode. The
                    // single result row carries the count in column co.
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'foroosh' and fpCode = " +
                            PublicVars.fpCode);

                }
                // This is the only comparison in the chain that lower-cases factorType first, so
                // any casing of bkhadamatcarfix is counted here. The other branches need the exact
                // text.
                if (factorType.ToLower() == "bkhadamatcarfix")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'bkhadamatcarfix' and fpCode = " +
                            PublicVars.fpCode);

                }
                //بک خدمات خودرو
                if (factorType == "kharid")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'kharid' and fpCode = " +
                            PublicVars.fpCode);

                }
                if (factorType == "bforoosh")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'bforoosh' and fpCode = " +
                            PublicVars.fpCode);

                }
                if (factorType == "bkharid")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'bkharid' and fpCode = " +
                            PublicVars.fpCode);

                }
                if (factorType == "pamani")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'pamani' and fpCode = " +
                            PublicVars.fpCode);

                }
                if (factorType == "damani")
                {
                    exam =
                        DBManagement.MainAction.PublicSelect(
                            "select count(pk) as co from factorHeader where factorType = 'damani' and fpCode = " +
                            PublicVars.fpCode);
                }
                // No result row means no count was read, and the save goes on without a cap.
                if (exam.Rows.Count < 1)
                {
                }
                else
                {
                    // co is the stored count and the cap is 16. For example, co = 15 continues and
                    // co = 16 opens the dialog.
                    if (Convert.ToInt64(exam.Rows[0]["co"]) < 16)
                    {
                    }
                    else
                    {
                        ExamVersion newRec = new ExamVersion();
                        newRec.ShowDialog();
                        // Leaves before exam.Dispose and before the try block. No other message
                        // about the save appears besides the dialog.
                        return;
                    }
                }
                exam.Dispose();
            }

            // Every exception thrown from here to the end of the block lands in the single catch
            // below. That catch only shows a message: there is no retry, and earlier writes stay
            // in the database.
            try
            {
                // Each factorType in this chain maps to two access keys, "mainform" + type + "new"
                // and "mainform" + type + "Edit". goNew gates the "new" branch and goEdit gates
                // the "edit" branch. Both are fields, so a factorType not listed here keeps
                // whatever values they held before this click.
                if (factorType == "foroosh")
                {

                    // HasAccessIUD is asked once per key. A true result sets the flag and anything
                    // else clears it, so both flags are refreshed on every save for a listed type.
                    if (CommonHelpers.HasAccessIUD("mainformforooshnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformforooshEdit") == true)
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }
                // Unlike the count check above, this comparison is exact, so only the lower-case
                // text bkhadamatcarfix receives these permissions.
                if (factorType == "bkhadamatcarfix")
                {

                    if (CommonHelpers.HasAccessIUD("mainformbkhadamatcarfixnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformbkhadamatcarfixEdit") == true)
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }
                //بک خدمات خودرو
                if (factorType == "kharid")
                {

                    if (CommonHelpers.HasAccessIUD("mainformkharidnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformkharidEdit") == true)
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

                    if (CommonHelpers.HasAccessIUD("mainformbkharidnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformbkharidEdit") == true)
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

                    if (CommonHelpers.HasAccessIUD("mainformbforooshnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformbforooshEdit") == true)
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

                    if (CommonHelpers.HasAccessIUD("mainformpamaninew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformpamaniEdit") == true)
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

                    if (CommonHelpers.HasAccessIUD("mainformdamaninew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformdamaniEdit") == true)
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }
                // pishfactorforoosh receives permissions here, although it has no count cap above
                // and no SodooreAsnad calls in either branch below.
                if (factorType == "pishfactorforoosh")
                {

                    if (CommonHelpers.HasAccessIUD("mainformpishfactorforooshnew") == true)
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (CommonHelpers.HasAccessIUD("mainformpishfactorforooshEdit") == true)
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }

                // comboBox1.Tag carries the chosen customer's key. Later steps convert it with
                // Convert.ToInt64 and place it in SQL text, so when it is unset the save stops
                // here with a message and focus on the customer box.
                if (comboBox1.Tag == String.Empty || comboBox1.Tag == null)
                {
                    MessageBox.Show("مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    comboBox1.Focus();
                    return;
                }

                // The row loops below stop at Rows.Count - 1, treating the last grid row as the
                // blank entry row. Fewer than two rows therefore means there is no line item to
                // save; for example, a single row is only the entry row.
                if (grid1.Rows.Count < 2)
                {
                    MessageBox.Show("کاربر گرامی ، هیچ سطری ثبت نشده است", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    grid1.Focus();
                    return;

                }

                // When the invoice number differs from firstFactorNo, the new number is looked up
                // for this type and fpCode. If that number is taken, nTextBox1 is replaced with
                // the result of CommonHelpers.maxNumberFactor. Example: firstFactorNo is 12 and
                // the user types 15. If 15 exists, nTextBox1 receives maxNumberFactor's value; if
                // 15 is free, it stays.
                if (Convert.ToInt64(nTextBox1.SimpleText) != firstFactorNo)
                {

                    // Only whether a row comes back matters; the code column itself is not read.
                    DataTable dt = new DataTable();
                    dt =
                        DBManagement.MainAction.PublicSelect(
                            "select code from factorHeader where factorType ='" + factorType + "' and fpCode = " +
                            Public.PublicVars.fpCode + " and code = " + nTextBox1.SimpleText);
                    // No row means the typed number is free, and nTextBox1 is left alone.
                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Appending String.Empty turns the returned number into text for the box.
                        nTextBox1.Text =
                            CommonHelpers.maxNumberFactor(factorType, Public.PublicVars.fpCode) + String.Empty;
                    }
                    dt.Dispose();
                }

                // Moving the current cell takes grid1 out of the cell being edited, so a value
                // still being typed reaches the row before the rows are read. Column 0 moves to
                // column 1, the last visible column is set to itself, and any other column moves
                // to the next visible one on the same row.
                if (grid1.Rows.Count > 0)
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
                        // getNextVisibleColIndex supplies the column after the current one, which
                        // moves focus off the edited cell.
                        grid1.CurrentCell = grid1[getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex), grid1.CurrentCell.RowIndex];
                    }
                }

                #region mahasebeAF

                // af and afkol come from the part1 and part2 columns of the af row for this
                // fpCode, and default to 0 when there is none. Every body row inserted below
                // stores them as afPart1Percent and afPart2Percent. For example, part1 5 and part2
                // 2 give af = 5 and afkol = 2 on each new row.
                double af, afkol;
                af = 0;
                afkol = 0;
                DataTable dtaf = new DataTable();
                // Only the first returned row is read; any further rows are ignored.
                dtaf = Public.DBManagement.MainAction.PublicSelect("select * from af where fpCode = " + Public.PublicVars.fpCode);
                if (dtaf.Rows.Count < 1)
                {
                    af = 0;
                    afkol = 0;
                }
                else
                {
                    af = Convert.ToDouble(dtaf.Rows[0]["part1"]);
                    afkol = Convert.ToDouble(dtaf.Rows[0]["part2"]);
                }

                #endregion mahasebeAF

                #region ChekDataFal

                // Each empty part of time1 is filled from the current clock, and the full time is
                // set last if it is still empty. The header therefore gets a time even when the
                // control was left blank.
                if (time1.GetHour() == String.Empty)
                {
                    time1.SetHour(Public.CommonHelpers.GetCurrentTimeHour());
                }

                if (time1.GetMinute() == String.Empty)
                {
                    time1.SetMinute(Public.CommonHelpers.GetCurrentTimeMinute());
                }

                if (time1.GetSecond() == String.Empty)
                {
                    time1.SetSecond(Public.CommonHelpers.GetCurrentTimeSecond());
                }

                if (time1.GetTime() == String.Empty)
                {
                    time1.SetTime(Public.CommonHelpers.GetCurrentTime());
                }

                // A date is required, and the save stops with a message when calendar2 is empty.
                if (calendar2.GetDate() == String.Empty)
                {
                    MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }

                // A date that CommonHelpers.IsDateInFPRange rejects for this fpCode stops the save
                // and puts focus on the date. This handler shows no message of its own in that
                // case.
                if (Public.CommonHelpers.IsDateInFPRange(calendar2.GetDate(), Public.PublicVars.fpCode) == false)
                {
                    calendar2.Focus();
                    return;
                }

                #endregion ChekDataFal

                // lastBedehi receives CommonHelpers.BedBesStatus for the customer, from the
                // earliest date literal up to the invoice date. This handler stores it in the
                // field and does not read it again.
                lastBedehi = CommonHelpers.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", calendar2.GetDate(),
                    Public.PublicVars.fpCode);

                #region ifNewStatus

                // The "new" branch runs the limit checks, clears SodooreAsnad entries tied to the
                // previous headerPK, then inserts. The two limit blocks run only for foroosh and
                // bkharid and use the same formula: the first only warns, while the second also
                // stops the save.
                if (status == "new")
                {
                    DataTable dtSaqf = new DataTable();
                    // A warning only, switched on by saqfForooshMSG = "1" in settingKharidForoosh.
                    // A missing settings row or any other value skips it.
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        dtSaqf =
                            DBManagement.MainAction.PublicSelect(
                                "select saqfForooshMSG from settingKharidForoosh where fpCode = " +
                                Public.PublicVars.fpCode);

                        if (dtSaqf.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            // The setting is compared as text, so only "1" switches it on.
                            if (dtSaqf.Rows[0]["saqfForooshMSG"].ToString() == "1")
                            {
                                CommonHelpers q = new CommonHelpers();
                                Hashtable h = new Hashtable();

                                h = q.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), Public.PublicVars.fpCode, PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");

                                // The test runs only when the customer's value in h plus
                                // label9.Tag is positive; the limit test then adds label9.Tag to
                                // the absolute value. Example: h gives 300, label9.Tag is 800 and
                                // saqfForoosh is 1000. 300 + 800 = 1100 is above 0 and above 1000,
                                // so the warning shows. With h giving -700 and label9.Tag 500, the
                                // sum is -200 and the test is skipped.
                                if ((Convert.ToDouble(h[Convert.ToInt64(comboBox1.Tag)]) + Convert.ToDouble(label9.Tag)) > 0)
                                {
                                    // saqfForoosh is read from contacts by the customer key and
                                    // fpCode, reusing dtSaqf for this second query.
                                    dtSaqf =
                                    DBManagement.MainAction.PublicSelect(
                                        "select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);

                                    if (dtSaqf.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        // A saqfForoosh of 0 or less on the contact means no limit
                                        // is applied.
                                        if (Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]) > 0)
                                        {
                                            if ((Math.Abs(Convert.ToDouble(h[Convert.ToInt64(comboBox1.Tag)]))) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]))
                                            {
                                                MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The same computation as the warning block, switched on by
                    // saqfForooshLetFactor = "1". When the limit is exceeded the save returns
                    // here, before headerPK is cleared and before any delete or insert.
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        dtSaqf =
                            DBManagement.MainAction.PublicSelect(
                                "select saqfForooshLetFactor from settingKharidForoosh where fpCode = " +
                                Public.PublicVars.fpCode);

                        if (dtSaqf.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            if (dtSaqf.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                            {
                                CommonHelpers q = new CommonHelpers();
                                Hashtable h = new Hashtable();

                                h = q.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), Public.PublicVars.fpCode, PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");


                                if ((Convert.ToDouble(h[Convert.ToInt64(comboBox1.Tag)]) + Convert.ToDouble(label9.Tag)) > 0)
                                {
                                    dtSaqf =
                                    DBManagement.MainAction.PublicSelect(
                                        "select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);

                                    if (dtSaqf.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]) > 0)
                                        {
                                            if ((Math.Abs(Convert.ToDouble(h[Convert.ToInt64(comboBox1.Tag)]))) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]))
                                            {
                                                MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                                                // Returning here leaves headerPK unchanged, because
                                                // it is only cleared after both limit blocks.
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // shomareFactorTmp keeps the headerPK the form held before this save, and
                    // headerPK is then zeroed. The deletes below pass the kept value to
                    // SodooreAsnad before the new header is written.
                    long shomareFactorTmp = headerPK;
                    // headerPK stays 0 for the rest of this branch. The new key is read back into
                    // headerPKTmp only, and every later step of this branch uses headerPKTmp.
                    headerPK = 0;


                    // Without the right to create, this branch shows the no-permission message and
                    // falls through to the form reset, with headerPK already at 0.
                    if (goNew == true)
                    {

                        // CheckData reports through the checkDataStatus field rather than a return
                        // value, so it must run before the field is read. A false result ends the
                        // save with headerPK already at 0.
                        CheckData();
                        if (checkDataStatus == false)
                        {
                            return;
                        }

                        // For each type, the same two calls, DeleteShenavar then Delete, run for
                        // every code in a fixed list, keyed by shomareFactorTmp and fpCode. The
                        // codes per type are the same ones the edit branch removes. pamani and
                        // damani have one code each, and other types skip this step.
                        if (factorType == "foroosh")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 4, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 4, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 8, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 8, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 12, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 12, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 16, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 16, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 20, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 20, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 49, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 49, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 44, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 44, PublicVars.fpCode);
                        }

                        if (factorType == "kharid")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 5, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 5, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 10, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 10, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 14, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 14, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 18, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 18, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 22, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 22, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 50, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 50, PublicVars.fpCode);
                        }

                        if (factorType == "bforoosh")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 6, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 6, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 9, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 9, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 13, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 13, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 17, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 17, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 21, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 21, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 51, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 51, PublicVars.fpCode);
                        }

                        if (factorType == "bkharid")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 7, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 7, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 11, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 11, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 15, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 15, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 19, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 19, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 23, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 23, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 52, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 52, PublicVars.fpCode);
                        }

                        if (factorType == "pamani")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 38, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 38, PublicVars.fpCode);
                        }

                        if (factorType == "damani")
                        {
                            SodooreAsnad.DeleteShenavar(shomareFactorTmp, 39, PublicVars.fpCode);
                            SodooreAsnad.Delete(shomareFactorTmp, 39, PublicVars.fpCode);
                        }

                        if (grid1.Rows.Count < 1)
                        {
                            MessageBox.Show("هیچ خطی برای ثبت وجود ندارد", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            return;
                        }

                        // code is the number the header is stored with: the typed number when no
                        // header of this type and fpCode has it, otherwise the value from
                        // CommonHelpers.maxNumberFactor. It also appears in the history text and
                        // the final message.
                        long code = 0;
                        DataTable dt = new DataTable();
                        dt =
                            DBManagement.MainAction.PublicSelect("select * from factorHeader where code = " +
                                                                 nTextBox1.SimpleText + " and fpCode = " +
                                                                 Public.PublicVars.fpCode + " and factorType = '" +
                                                                 factorType + "'");
                        // No header has the typed number, so it is used as it is.
                        if (dt.Rows.Count < 1)
                        {
                            code = Convert.ToInt64(nTextBox1.SimpleText);
                        }
                        else
                        {
                            // The typed number is taken. The next number from
                            // CommonHelpers.maxNumberFactor is used instead, and the check below
                            // then decides whether the insert runs.
                            code = CommonHelpers.maxNumberFactor(factorType, PublicVars.fpCode);
                        }
                        // textBox6 is filled from CostCalculator.maxNumberFactor using
                        // comboBoxEx2's selected item tag, the first four characters of
                        // CommonHelpers.GetCurrentDate (the year part of a yyyy/mm/dd value) and
                        // 0. It later becomes pishFactorCode. SelectedItem must be set, or reading
                        // its Tag throws.
                        textBox6.Text = CostCalculator.maxNumberFactor(factorType, comboBoxEx2.SelectedItem.Tag.ToString(), CommonHelpers.GetCurrentDate().Substring(0, 4),
                                    0);
                        // The insert runs only when no header of this type and fpCode has the
                        // number still in nTextBox1. This is the same filter as the lookup that
                        // chose code, so reaching the insert means code equals that number, and
                        // the new header's key can be read back by nTextBox1's value.
                        dt =
                            DBManagement.MainAction.PublicSelect("select * from factorHeader where fpCode = " + Public.PublicVars.fpCode +
                                                                 " and factorType = '" + factorType + "' and code = " + nTextBox1.SimpleText);
                        if (dt.Rows.Count == 0)
                        {
                            // Reset is called before any field is set. Fields not assigned below,
                            // such as projectPK when textBox2.Tag is null, are left as Reset
                            // leaves them.
                            DBManagement.MainDB.FactorHeader.Reset();

                            // label25.Tag goes to hazinehPrice, next to comboBox5's index as
                            // hazinehType and nTextBox4's value as hazinehValue.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = Convert.ToDouble(label25.Tag);
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = hazinehDescription;
                            // SelectedIndex is stored directly, so -1 would be stored if comboBox5
                            // had no selection.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = comboBox5.SelectedIndex;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue =
                                Convert.ToDouble(nTextBox4.SimpleText);
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_code = code;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = nTextBox3.SimpleText;
                            // comboBox1.Tag passed the earlier null check. Text in it that is not
                            // an integer would make this conversion throw.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK =
                                Convert.ToInt64(comboBox1.Tag);
                            // date stores the invoice date and the time joined by a space, while
                            // time keeps the time alone. The edit branch writes both columns in
                            // the same shape.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + time1.GetTime();
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_time = time1.GetTime();
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = factorType;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
                            // The description is stored trimmed, the same way the edit branch
                            // writes it.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_description = textBox1.Text.Trim();
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = comboBox3.SelectedIndex;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll =
                                Convert.ToDouble(nTextBox2.SimpleText);
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_ashkhasName = ashkhasName;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = motoriName;
                            // shenavarTbl is turned into text by
                            // CommonHelpers.MakeShenavarToString. The same table is passed to
                            // every SodooreAsnad call after the insert.
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar =
                                CommonHelpers.MakeShenavarToString(shenavarTbl);
                            DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = motoriTel;
                            // projectPK is set only when textBox2.Tag is not null.
                            if (textBox2.Tag != null)
                            {
                                DBManagement.MainDB.FactorHeader.FACTORHEADER_projectPK = Convert.ToInt64(textBox2.Tag);
                            }
                            // The bool motoriPardakht is stored as 0 or 1.
                            if (motoriPardakht == false)
                            {
                                DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                            }
                            else
                            {
                                DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 1;
                            }
                            // The header is inserted here. Its key is not taken from this call but
                            // read back from the database further down.
                            DBManagement.MainDB.FactorHeader.Insert(PublicVars.publicConString);

                            // One history entry is written per created invoice. The text holds the
                            // Persian word for create, the type name from
                            // CommonHelpers.GetFactorType, the number in code and the customer
                            // text, with source kfFactor.
                            DBManagement.MainDB.UsersHistory.Reset();
                            DBManagement.MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                            DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد " + CommonHelpers.GetFactorType(factorType) +
                                                                            " شماره " + code +
                                                                            "| مشتری : " + comboBox1.Text.Trim();
                            DBManagement.MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                            DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                            DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                            // When residHavalehPK1 is set, that factorHeader row gets active = 0.
                            // After the new header's key is known, a FactorRH row links the new
                            // header to it.
                            if (residHavalehPK1 > 0)
                            {
                                // The update is limited to this fpCode as well as the pk.
                                DBManagement.MainAction.PublicIUD(
                                    "update factorHeader set active = 0 where pk = " + residHavalehPK1 +
                                    " and fpCode = " + Public.PublicVars.fpCode);
                            }

                            DataTable dtHeaderPK = new DataTable();
                            // Reads the new header's pk by type, fpCode and the number in
                            // nTextBox1.
                            dtHeaderPK =
                                DBManagement.MainAction.PublicSelect("select pk from factorHeader where factorType = '" +
                                                                     factorType + "' and fpCode = " +
                                                                     Public.PublicVars.fpCode + " and code = " +
                                                                     nTextBox1.SimpleText);
                            // Rows[0] throws when the read-back finds nothing, and the catch
                            // reports it. The header has already been inserted by then.
                            long headerPKTmp = Convert.ToInt64(dtHeaderPK.Rows[0]["pk"]);

                            // The CylaNo header row extends the invoice with more fields, keyed by
                            // headerPK. The hn values are copied as numbers every time. Pictures,
                            // hamlNasb, the noorPardazi fields and the text fields are set only
                            // when positive or non-empty, so an empty control leaves its field as
                            // Reset leaves it.
                            DBManagement.MainDB.CylaNoFactorHeader.Reset();
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnPerson = Convert.ToDouble(nTextBox26.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnDay = Convert.ToDouble(nTextBox8.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnSalary = Convert.ToDouble(nTextBox9.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnFood = Convert.ToDouble(nTextBox10.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnTransport = Convert.ToDouble(nTextBox11.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnJarsaqil = Convert.ToDouble(nTextBox12.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnBar = Convert.ToDouble(nTextBox13.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnOther = Convert.ToDouble(nTextBox19.SimpleText);
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnZaribSood = Convert.ToDouble(nTextBox18.SimpleText);


                            // This factorType is the tag of comboBoxEx2's selected item, separate
                            // from the form's factorType field.
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_factorType = comboBoxEx2.SelectedItem.Tag.ToString();
                            // A null picture tag converts to 0 and is skipped; only a positive
                            // code is stored.
                            if (Convert.ToInt64(pictureBox1.Tag) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture1Code = Convert.ToInt64(pictureBox1.Tag);
                            }
                            if (Convert.ToInt64(pictureBox2.Tag) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture2Code = Convert.ToInt64(pictureBox2.Tag);
                            }
                            if (Convert.ToInt64(pictureBox3.Tag) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture3Code = Convert.ToInt64(pictureBox3.Tag);
                            }

                            // hamlNasb, noorPardazi and noorPardaziB are stored only when greater
                            // than 0. A zero or negative value leaves the field unset.
                            if (Convert.ToDouble(nTextBox6.SimpleText) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hamlNasb = Convert.ToDouble(nTextBox6.SimpleText);
                            }

                            // headerPKTmp ties this row, the extra items, the FactorRH link and
                            // every body row to the header just inserted.
                            DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_headerPK = headerPKTmp;

                            if (Convert.ToDouble(nTextBox5.SimpleText) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_noorPardazi = Convert.ToDouble(nTextBox5.SimpleText);
                            }

                            if (Convert.ToDouble(nTextBox7.SimpleText) > 0)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_noorPardaziB = Convert.ToDouble(nTextBox7.SimpleText);
                            }

                            // Each text field is stored trimmed, and only when the control is not
                            // empty. Text made only of spaces passes the check and is stored as an
                            // empty string.
                            if (richTextBoxEx2.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_information = richTextBoxEx2.Text.Trim();
                            }

                            if (richTextBoxEx3.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pardakht = richTextBoxEx3.Text.Trim();
                            }

                            if (richTextBoxEx1.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_tahvil = richTextBoxEx1.Text.Trim();
                            }

                            if (richTextBoxEx4.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_taahod = richTextBoxEx4.Text.Trim();
                            }

                            if (richTextBoxEx5.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_zemanat = richTextBoxEx5.Text.Trim();
                            }

                            if (richTextBoxEx6.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_poosheshSazeh = richTextBoxEx6.Text.Trim();
                            }

                            if (richTextBoxEx7.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_parcheType = richTextBoxEx7.Text.Trim();
                            }

                            // textBox6 was filled above from CostCalculator.maxNumberFactor, so
                            // pishFactorCode gets that value unless the call returned empty text.
                            if (textBox6.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pishFactorCode = textBox6.Text.Trim();
                            }

                            if (textBox7.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pCode = textBox7.Text.Trim();
                            }
                            if (textBox8.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_subject = textBox8.Text.Trim();
                            }
                            if (textBox9.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_mPerson = textBox9.Text.Trim();
                            }
                            if (textBox10.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_tahiyeh = textBox10.Text.Trim();
                            }
                            if (textBox11.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_taeed = textBox11.Text.Trim();
                            }
                            if (richTextBoxEx8.Text != String.Empty)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_khadamatDescription = richTextBoxEx8.Text.Trim();
                            }

                            long pkHasel = DBManagement.MainDB.CylaNoFactorHeader.Insert(PublicVars.publicConString);


                            // The FactorRH link can only be written here, after headerPKTmp has
                            // been read back.
                            if (residHavalehPK1 > 0)
                            {
                                DBManagement.MainDB.FactorRH.Reset();

                                DBManagement.MainDB.FactorRH.FactorRH_factorPK = headerPKTmp;
                                DBManagement.MainDB.FactorRH.FactorRH_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.FactorRH.FactorRH_rhPK = residHavalehPK1;
                                DBManagement.MainDB.FactorRH.Insert(PublicVars.publicConString);
                            }

                            // grid3 holds extra named prices. As in grid1, its last row is the
                            // blank entry row, so three rows insert two items and one row inserts
                            // none.
                            if (grid3.Rows.Count > 1)
                            {
                                for (int i = 0; i < grid3.Rows.Count - 1; i++)
                                {
                                    DBManagement.MainDB.CylaNoFactorExtraItems.Reset();

                                    // A null price3 value converts to 0, but a null name3 value
                                    // makes ToString throw.
                                    DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_name = grid3["name3", i].Value.ToString();
                                    DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_price = Convert.ToDouble(grid3["price3", i].Value);
                                    // Extra items hang off headerPKTmp, the key just read back.
                                    DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_factorPK = headerPKTmp;
                                    DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_fpCode = PublicVars.fpCode;

                                    DBManagement.MainDB.CylaNoFactorExtraItems.Insert(PublicVars.publicConString);

                                }
                            }

                            // Each grid1 row except the blank last row becomes one factorBody row
                            // plus one CylaNoFactorBody row. help records the current index for
                            // the error message.
                            for (int k = 0; k < grid1.Rows.Count - 1; k++)
                            {
                                help = k;

                                // Null mostarName and description cells are replaced with empty
                                // text in the grid itself, so the later ToString calls do not
                                // throw.
                                if (grid1["mostarName", k].Value == null)
                                {
                                    grid1["mostarName", k].Value = String.Empty;
                                }

                                DBManagement.MainDB.FactorBody.Reset();

                                // The af column holds one of two fixed Persian texts, mapped to 0
                                // and 1. A null cell stores 0, and any other text leaves
                                // FactorBody_af as Reset leaves it.
                                if (grid1["af", k].Value == null)
                                {
                                    DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                                }
                                else
                                {
                                    if (grid1["af", k].Value.ToString() == "محاسبه نشود")
                                    {
                                        DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                                    }
                                    else if (grid1["af", k].Value.ToString() == "محاسبه شود")
                                    {
                                        DBManagement.MainDB.FactorBody.FactorBody_af = 1;
                                    }
                                }
                                // Quantities and prices are read from each cell's Tag, while keys,
                                // quan, afpercent, minForooshPrice and canSaveZeroPrice come from
                                // Value. A new column must follow the same split as the code that
                                // fills the grid. A null Tag or Value converts to 0.
                                DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity =
                                    Convert.ToDouble(grid1["bigUnitQuantity", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_depoPK =
                                    Convert.ToInt64(grid1["anbarPK", k].Value);
                                if (grid1["description", k].Value == null)
                                {
                                    grid1["description", k].Value = "";
                                }
                                DBManagement.MainDB.FactorBody.FactorBody_description =
                                    grid1["description", k].Value.ToString();
                                DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = af;
                                DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = afkol;
                                DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPKTmp;
                                DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity =
                                    Convert.ToDouble(grid1["littleUnitQuantity", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_productPK =
                                    Convert.ToInt64(grid1["kalaPK", k].Value);
                                // takhfifPrice, takhfifType and the three totalPrice fields go
                                // through Convert.ToInt64, which rounds a double to the nearest
                                // whole number, with halves going to the even neighbour. For
                                // example, 12.5 becomes 12 and 13.5 becomes 14.
                                DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice =
                                    Convert.ToInt64(grid1["takhfifPrice", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_takhfifType =
                                    Convert.ToInt64(grid1["takhfiftype", k].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 =
                                    Convert.ToInt64(grid1["totalPrice1", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 =
                                    Convert.ToInt64(grid1["totalPrice2", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 =
                                    Convert.ToInt64(grid1["totalPrice3", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_afPercent =
                                    Convert.ToDouble(grid1["afpercent", k].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_afPrice =
                                    Convert.ToDouble(grid1["afPrice", k].Tag);
                                // uniqPrice is first rounded with Math.Round, which also sends
                                // halves to the even neighbour. For example, 1234.5 becomes 1234
                                // and 1235.5 becomes 1236.
                                DBManagement.MainDB.FactorBody.FactorBody_uniqPrice =
                                    Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", k].Tag)));
                                DBManagement.MainDB.FactorBody.FactorBody_unitPK =
                                    Convert.ToInt64(grid1["vahedPK", k].Value);
                                // quan comes from the cell Value as a double, so fractional
                                // quantities are kept.
                                DBManagement.MainDB.FactorBody.FactorBody_quantity =
                                    Convert.ToDouble(grid1["quan", k].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_mostarName =
                                    grid1["mostarName", k].Value.ToString();
                                DBManagement.MainDB.FactorBody.FactorBody_hazineh =
                                    Convert.ToDouble(grid1["hazineh", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 =
                                    Convert.ToDouble(grid1["totalPrice25", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi =
                                    Convert.ToDouble(grid1["uniqPriceArzi", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_arzPrice =
                                    Convert.ToDouble(grid1["arzPrice", k].Tag);

                                DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                // radif is the number shown in the row header cell, so the stored
                                // order follows the grid's own numbering.
                                DBManagement.MainDB.FactorBody.FactorBody_radif =
                                    Convert.ToInt64(grid1.Rows[k].HeaderCell.Value);
                                // bkhadamatcarfix rows get their own recordType, matched here
                                // case-insensitively; every other type stores "factor".
                                if (factorType.ToLower() == "bkhadamatcarfix")
                                {
                                    DBManagement.MainDB.FactorBody.FactorBody_recordType =
                                    "bkhadamatcarfixfactor";
                                }
                                else { DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor"; }
                                // A missing or "NaN" btUniqPrice tag is set to "0" in the grid
                                // before conversion, so the stored value is 0 rather than NaN. The
                                // cell's Value is reset too, so the grid shows the same figure.
                                if (grid1["btUniqPrice", k].Tag == null)
                                {
                                    grid1["btUniqPrice", k].Tag = "0";
                                    grid1["btUniqPrice", k].Value = 0;
                                }
                                else
                                {
                                    if (grid1["btUniqPrice", k].Tag.ToString() == "NaN")
                                    {
                                        grid1["btUniqPrice", k].Tag = "0";
                                        grid1["btUniqPrice", k].Value = 0;
                                    }
                                }
                                // After the reset above, the Tag holds a value this conversion can
                                // read.
                                DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice =
                                    Convert.ToDouble(grid1["btUniqPrice", k].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice =
                                    Convert.ToDouble(grid1["minForooshPrice", k].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice =
                                    Convert.ToInt64(grid1["canSaveZeroPrice", k].Value);
                                // The key returned for the inserted body row links the
                                // CylaNoFactorBody row written right after it.
                                long factorBodyPK = DBManagement.MainDB.FactorBody.Insert(PublicVars.publicConString);

                                DBManagement.MainDB.CylaNoFactorBody.Reset();

                                // a and b come from each cell's Tag, and a null Tag stores 0.
                                DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_a = Convert.ToDouble(grid1["a", k].Tag);
                                DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_b = Convert.ToDouble(grid1["b", k].Tag);
                                DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_bodyPK = factorBodyPK;
                                DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_fpCode = Public.PublicVars.fpCode;

                                DBManagement.MainDB.CylaNoFactorBody.Insert(PublicVars.publicConString);


                            }

                            // TablesRec.factorHeaderRec runs with "insert" once the header and all
                            // body rows are written.
                            TablesRec.factorHeaderRec(headerPKTmp, "insert", Public.PublicVars.fpCode);
                            // SodooreAsnad entries are built per type from headerPKTmp as text,
                            // shenavarTbl and fpCode. In this branch every call for the type runs,
                            // including the Total and Hazineh calls, whereas the edit branch makes
                            // some of them conditional. pishfactorforoosh and bkhadamatcarfix get
                            // no calls here.
                            if (factorType == "foroosh")
                            {
                                SodooreAsnad.Foroosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatForooshTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFForooshTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.HazinehFactorForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            if (factorType == "kharid")
                            {
                                SodooreAsnad.Kharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatKharidTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFKharidTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.HazinehFactorKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            if (factorType == "bforoosh")
                            {
                                SodooreAsnad.BForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatBForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatBForooshTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFBForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFBForooshTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.HazinehFactorBForoosh(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            if (factorType == "bkharid")
                            {
                                SodooreAsnad.BKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatBKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.TakhfifatBKharidTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFBKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.AFBKharidTotal(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                                SodooreAsnad.HazinehFactorBKharid(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            if (factorType == "pamani")
                            {
                                // pamani and damani each have a single call.
                                SodooreAsnad.PAmani(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            if (factorType == "damani")
                            {
                                SodooreAsnad.DAmani(headerPKTmp.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            // q is the list query handed to combo2_Refresh. The versions differ
                            // only in the factorType literal, and a type not listed leaves q
                            // empty.
                            string q = string.Empty;

                            if (factorType == "foroosh")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'foroosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType.ToLower() == "bkhadamatcarfix")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkhadamatcarfix') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "kharid")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'kharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "bforoosh")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "bkharid")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "pamani")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pamani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "damani")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'damani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }
                            if (factorType == "pishfactorforoosh")
                            {
                                q =
                                    "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                    "FROM FactorHeader INNER JOIN " +
                                    "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                    "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                            }

                            combo2_Refresh(q);
                            // kharid and bforoosh ask whether to print, with No as the default
                            // button. Yes passes headerPKTmp and "defPrinter" to printOnTime.
                            if (factorType == "kharid" || factorType == "bforoosh")
                            {

                                if (MessageBox.Show("آیا فاکتور چاپ شود", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    printOnTime(headerPKTmp, "defPrinter");


                                }
                            }

                            // foroosh and bkharid open BedehkarList.
                            // settingKhazaneh.sendPriceToDaryaft = "1" passes label9.Tag as the
                            // amount and "0" passes 0; no row or any other value opens nothing.
                            if (factorType == "foroosh" || factorType == "bkharid")
                            {
                                if (status == "new")
                                {

                                    DataTable dtSendToDaryaft = new DataTable();
                                    dtSendToDaryaft =
                                     DBManagement.MainAction.PublicSelect(
                                         "select sendPriceToDaryaft from settingKhazaneh where fpCode = " +
                                         Public.PublicVars.fpCode);

                                    if (dtSendToDaryaft.Rows.Count > 0)
                                    {
                                        if (dtSendToDaryaft.Rows[0]["sendPriceToDaryaft"].ToString() == "1")
                                        {
                                            BedehkarList frmBedehkar = new BedehkarList(
                                                comboBox1.Tag.ToString(), calendar2.GetDate(),
                                                Convert.ToDouble(label9.Tag), factorType, headerPKTmp);
                                            frmBedehkar.ShowDialog();
                                        }

                                        if (dtSendToDaryaft.Rows[0]["sendPriceToDaryaft"].ToString() == "0")
                                        {
                                            BedehkarList frmBedehkar = new BedehkarList(
                                                comboBox1.Tag.ToString(), calendar2.GetDate(),
                                                0, factorType, headerPKTmp);
                                            frmBedehkar.ShowDialog();

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Every other type opens BestankarList with the new key, except
                                // pishfactorforoosh, which opens neither list.
                                if (factorType != "pishfactorforoosh")
                                {
                                    if (status == "new")
                                    {
                                        BestankarList frmBestankar = new BestankarList(
                                        comboBox1.Tag.ToString(), calendar2.GetDate(), factorType, headerPKTmp);
                                        frmBestankar.ShowDialog();
                                    }
                                }
                            }
                            // depoOutPrintMSG = "1" offers to run PrintDepoOut, with Yes as the
                            // default button. Rows[0] is read without a count check, so with no
                            // settings row for fpCode the read throws and the catch shows its
                            // message. The header, rows and SodooreAsnad entries are already
                            // stored by then.
                            if (factorType == "foroosh" || factorType == "bkharid")
                            {
                                DataTable dtDepoOut = new DataTable();
                                dtDepoOut =
                                DBManagement.MainAction.PublicSelect(
                                    "select depoOutPrintMSG from settingkharidForoosh where fpCode = " +
                                    Public.PublicVars.fpCode);
                                if(dtDepoOut.Rows[0]["depoOutPrintMSG"].ToString() == "1")
                                {
                                    if (MessageBox.Show("آیا می خواهید برگه خروج از انبار چاپ شود?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                    {
                                        PrintDepoOut();
                                    }
                                }
                                
                            }
                            
                            // SendSMSNew receives the new header key before the closing message,
                            // which shows the number stored in code.
                            SendSMSNew(headerPKTmp);
                            MessageBox.Show("فاکتور با شماره " + code + " ثبت شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        }
                        else
                        {
                            // The number in nTextBox1 belongs to another header of this type.
                            // Nothing was inserted, but the SodooreAsnad deletes for the previous
                            // headerPK have already run and headerPK is 0.
                            MessageBox.Show("کد فاکتور قبلا ثبت شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            nTextBox1.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                }

                #endregion ifNewStatus

                #region ifEditStatus

                // The "edit" branch uses headerPK as the key of the invoice being edited and
                // firstFactorNo to find its header row, so the header's number can change to the
                // one in nTextBox1.
                if (status == "edit")
                {
                    #region chekGridBarcode

                    // Moving to column 0 leaves any cell being edited. A failure, such as there
                    // being no current cell, is ignored.
                    try
                    {
                        grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex];
                    }
                    catch
                    {
                    }

                    #endregion chekGridBarcode

                    if (goEdit == true)
                    {
                        // CheckDataEdit reports through checkDataStatus, like CheckData does;
                        // false stops the save before any write in this branch.
                        CheckDataEdit();
                        if (checkDataStatus == false)
                        {
                            return;
                        }

                        #region checkSaqfLetEditToFactor

                        // Edit-time limit checks, again only for foroosh and bkharid. baghimande
                        // comes from CommonHelpers.BedBesStatus and is tested only when negative.
                        // The stored sum of totalPrice3 under the header found by firstFactorNo is
                        // taken off the absolute value, and label9.Tag is added. Example:
                        // baghimande -5000, stored sum 2000, label9.Tag 2500 and saqfForoosh 5000
                        // give 5000 - 2000 + 2500 = 5500, above 5000, so the warning shows.
                        DataTable dtSaqf = new DataTable();
                        if (factorType == "foroosh" || factorType == "bkharid")
                        {
                            dtSaqf =
                                DBManagement.MainAction.PublicSelect(
                                    "select saqfForooshMSG from settingKharidForoosh where fpCode = " +
                                    Public.PublicVars.fpCode);

                            if (dtSaqf.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                if (dtSaqf.Rows[0]["saqfForooshMSG"].ToString() == "1")
                                {
                                    // This covers the widest range this method passes, from its
                                    // earliest to its latest date literal, not only up to the
                                    // invoice date.
                                    double baghimande = CommonHelpers.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01",
                                        "1450/01/01",
                                        Public.PublicVars.fpCode);

                                    // Only a negative baghimande is tested; zero or a positive
                                    // value skips the limit check.
                                    if (baghimande < 0)
                                    {
                                        dtSaqf =
                                        DBManagement.MainAction.PublicSelect(
                                            "select saqfForoosh from contacts where pk = " + comboBox1.Tag +
                                            " and fpCode = " + Public.PublicVars.fpCode);

                                        if (dtSaqf.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            if (Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]) > 0)
                                            {

                                                DataTable dtFactorHeaderPK = new DataTable();
                                                dtFactorHeaderPK =
                                                DBManagement.MainAction.PublicSelect(
                                                    "select pk from factorHeader where fpCode = " + PublicVars.fpCode + " and " +
                                                    "code = " + firstFactorNo + " and " +
                                                    "factortype = '" + factorType + "'");

                                                DataTable dtTotalBases = new DataTable();
                                                dtTotalBases =
                                                DBManagement.MainAction.PublicSelect(
                                                    "select sum(totalPrice3) as totalPrice from factorBody " +
                                                    "where headerCode = " + dtFactorHeaderPK.Rows[0]["pk"] + " and " +
                                                    "fpCode = " + PublicVars.fpCode);
                                                if ((Math.Abs(baghimande) - Convert.ToDouble(dtTotalBases.Rows[0]["totalPrice"])) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]))
                                                {
                                                    MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The blocking version of the same test, switched on by
                        // saqfForooshLetFactor = "1".
                        if (factorType == "foroosh" || factorType == "bkharid")
                        {
                            dtSaqf =
                                DBManagement.MainAction.PublicSelect(
                                    "select saqfForooshLetFactor from settingKharidForoosh where fpCode = " +
                                    Public.PublicVars.fpCode);

                            if (dtSaqf.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                if (dtSaqf.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                                {
                                    double baghimande = CommonHelpers.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01",
                                        "1450/01/01",
                                        Public.PublicVars.fpCode);

                                    if (baghimande < 0)
                                    {
                                        dtSaqf =
                                        DBManagement.MainAction.PublicSelect(
                                            "select saqfForoosh from contacts where pk = " + comboBox1.Tag +
                                            " and fpCode = " + Public.PublicVars.fpCode);

                                        if (dtSaqf.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            if (Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]) > 0)
                                            {

                                                DataTable dtFactorHeaderPK = new DataTable();
                                                dtFactorHeaderPK =
                                                DBManagement.MainAction.PublicSelect(
                                                    "select pk from factorHeader where fpCode = " + PublicVars.fpCode + " and " +
                                                    "code = " + firstFactorNo + " and " +
                                                    "factortype = '" + factorType + "'");

                                                DataTable dtTotalBases = new DataTable();
                                                dtTotalBases =
                                                DBManagement.MainAction.PublicSelect(
                                                    "select sum(totalPrice3) as totalPrice from factorBody " +
                                                    "where headerCode = " + dtFactorHeaderPK.Rows[0]["pk"] + " and " +
                                                    "fpCode = " + PublicVars.fpCode);
                                                if ((Math.Abs(baghimande) - Convert.ToDouble(dtTotalBases.Rows[0]["totalPrice"])) + Convert.ToDouble(label9.Tag) > Convert.ToDouble(dtSaqf.Rows[0]["saqfForoosh"]))
                                                {
                                                    MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                                                    // This return comes before the deletes of
                                                    // deletedRowsPK and before the header UPDATE, so
                                                    // this branch has written nothing yet when the edit
                                                    // is blocked.
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        #endregion checkSaqfLetEditToFactor

                        // motoriPardakht as 0 or 1 for the header UPDATE.
                        int motoriPardakhtTmp = 0;
                        if (motoriPardakht == false)
                        {
                            motoriPardakhtTmp = 0;
                        }
                        else
                        {
                            motoriPardakhtTmp = 1;
                        }
                        // Removed rows are deleted by key, the CylaNoFactorBody row first and the
                        // factorBody row second. The list is then cleared so a later save does not
                        // repeat the deletes.
                        if (deletedRowsPK.Count > 0)
                        {
                            for (int k = 0; k < deletedRowsPK.Count; k++)
                            {
                                DBManagement.MainAction.PublicIUD("delete from cylaNoFactorBody where bodyPK = " + deletedRowsPK[k] + " and fpCode = " + PublicVars.fpCode);
                                DBManagement.MainAction.PublicIUD("delete from factorBody where pk = " + deletedRowsPK[k] + " and fpCode = " + PublicVars.fpCode);
                            }
                            deletedRowsPK.Clear();
                        }

                        long footerHeaderPK = 0;
                        // projectPK is a field. It is overwritten only when textBox2.Tag is set;
                        // otherwise its previous value goes into the UPDATE.
                        if (textBox2.Tag != null)
                        {
                            projectPK = Convert.ToInt64(textBox2.Tag);
                        }

                        // An empty textBox6 gets a number from CostCalculator.maxNumberFactor
                        // using the year part of the invoice date and the invoice number. The
                        // "new" branch uses the current date's year and 0 instead.
                        if (textBox6.Text == String.Empty)
                        {
                            textBox6.Text = CostCalculator.maxNumberFactor(factorType, comboBoxEx2.SelectedItem.Tag.ToString(), calendar2.GetDate().Substring(0, 4),
                                                                Convert.ToInt64(nTextBox1.SimpleText));

                        }

                        // The header row is located by firstFactorNo, type and fpCode, so code can
                        // be changed to the new number in the same statement. Text values have
                        // each ' doubled inside their quotes; for example, a'b becomes 'a''b'.
                        // Decimals go through SqlNumberLiteral, while keys and combo indexes are
                        // written as integers.
                        DBManagement.MainAction.PublicIUD(
                            "update factorHeader set customerPK = " + Convert.ToInt64(comboBox1.Tag) + " ,code = " +
                            Convert.ToInt64(nTextBox1.SimpleText) + ", date = '" + calendar2.GetDate() + " " + time1.GetTime() +
                            "',time = '" + time1.GetTime() +
                            "' , baseCode = '" + (nTextBox3.SimpleText ?? "").Replace("'", "''") + "' ,takhfifTypeall = " + comboBox3.SelectedIndex +
                            " , takhfifPriceAll = " +
                            SqlNumberLiteral(nTextBox2.SimpleText) + " , ashkhasName = '" + (ashkhasName ?? "").Replace("'", "''") + "',hazinehPrice = " + SqlNumberLiteral(label25.Tag) +
                            ",hazinehDescription = '" + (hazinehDescription ?? "").Replace("'", "''") + "',hazinehType = " +
                            comboBox5.SelectedIndex + ",shenavar = '" +
                            (CommonHelpers.MakeShenavarToString(shenavarTbl) ?? "").Replace("'", "''") + "' , hazinehValue = " + SqlNumberLiteral(nTextBox4.SimpleText) +
                            ",description = '" + textBox1.Text.Trim().Replace("'", "''") +
                            "',motoriName = '" + (motoriName ?? "").Replace("'", "''") + "',projectPK = " + projectPK + ",motoriTel = '" +
                            (motoriTel ?? "").Replace("'", "''") +
                            "',motoriPardakht = " + motoriPardakhtTmp +
                            " where fpCode = " + Public.PublicVars.fpCode + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");

                        // After the UPDATE, the header is found by the number now in nTextBox1.
                        DataTable dtHeaderPK = new DataTable();
                        dtHeaderPK =
                            DBManagement.MainAction.PublicSelect(
                                "select pk from factorHeader where code = " + nTextBox1.SimpleText +
                                " and factorType = '" + factorType + "' and fpCode = " + Public.PublicVars.fpCode);

                        // When no header is found, the CylaNo header step is skipped without a
                        // message.
                        if (dtHeaderPK.Rows.Count > 0)
                        {
                            long pkHasel = 0;
                            // One cylaNoFactorHeader row per header is kept. A missing row is
                            // inserted with the same field rules as the new branch; an existing
                            // one is updated in place.
                            DataTable dtExistedRecord = new DataTable();
                            dtExistedRecord =
                                DBManagement.MainAction.PublicSelect(
                                    "select pk from cylaNoFactorHeader where headerPK = " + dtHeaderPK.Rows[0]["pk"] + " and fpCode = " + PublicVars.fpCode);
                            if (dtExistedRecord.Rows.Count < 1)
                            {
                                DBManagement.MainDB.CylaNoFactorHeader.Reset();

                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnPerson = Convert.ToDouble(nTextBox26.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnDay = Convert.ToDouble(nTextBox8.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnSalary = Convert.ToDouble(nTextBox9.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnFood = Convert.ToDouble(nTextBox10.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnTransport = Convert.ToDouble(nTextBox11.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnJarsaqil = Convert.ToDouble(nTextBox12.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnBar = Convert.ToDouble(nTextBox13.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnOther = Convert.ToDouble(nTextBox19.SimpleText);
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hnZaribSood = Convert.ToDouble(nTextBox18.SimpleText);


                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_factorType = comboBoxEx2.SelectedItem.Tag.ToString();
                                if (Convert.ToInt64(pictureBox1.Tag) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture1Code = Convert.ToInt64(pictureBox1.Tag);
                                }
                                if (Convert.ToInt64(pictureBox2.Tag) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture2Code = Convert.ToInt64(pictureBox2.Tag);
                                }
                                if (Convert.ToInt64(pictureBox3.Tag) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_picture3Code = Convert.ToInt64(pictureBox3.Tag);
                                }

                                if (Convert.ToDouble(nTextBox6.SimpleText) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_hamlNasb = Convert.ToDouble(nTextBox6.SimpleText);
                                }

                                // The row is keyed by the pk just read back, not by headerPK.
                                DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_headerPK = Convert.ToInt64(dtHeaderPK.Rows[0]["pk"]);

                                if (Convert.ToDouble(nTextBox5.SimpleText) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_noorPardazi = Convert.ToDouble(nTextBox5.SimpleText);
                                }
                                if (Convert.ToDouble(nTextBox7.SimpleText) > 0)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_noorPardaziB = Convert.ToDouble(nTextBox7.SimpleText);
                                }

                                if (richTextBoxEx2.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_information = richTextBoxEx2.Text.Trim();
                                }

                                if (richTextBoxEx3.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pardakht = richTextBoxEx3.Text.Trim();
                                }

                                if (richTextBoxEx1.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_tahvil = richTextBoxEx1.Text.Trim();
                                }

                                if (richTextBoxEx4.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_taahod = richTextBoxEx4.Text.Trim();
                                }

                                if (richTextBoxEx5.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_zemanat = richTextBoxEx5.Text.Trim();
                                }

                                if (richTextBoxEx6.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_poosheshSazeh = richTextBoxEx6.Text.Trim();
                                }

                                if (richTextBoxEx7.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_parcheType = richTextBoxEx7.Text.Trim();
                                }

                                if (textBox6.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pishFactorCode = textBox6.Text.Trim();
                                }

                                if (textBox7.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_pCode = textBox7.Text.Trim();
                                }
                                if (textBox8.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_subject = textBox8.Text.Trim();
                                }
                                if (textBox9.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_mPerson = textBox9.Text.Trim();
                                }
                                if (textBox10.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_tahiyeh = textBox10.Text.Trim();
                                }
                                if (textBox11.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_taeed = textBox11.Text.Trim();
                                }
                                if (richTextBoxEx8.Text != String.Empty)
                                {
                                    DBManagement.MainDB.CylaNoFactorHeader.CylaNoFactorHeader_khadamatDescription = richTextBoxEx8.Text.Trim();
                                }

                                pkHasel = DBManagement.MainDB.CylaNoFactorHeader.Insert(PublicVars.publicConString);



                            }
                            else
                            {
                                // Empty or null picture tags become 0, so the UPDATE writes 0
                                // through Convert.ToInt64.
                                if (pictureBox1.Tag == "" || pictureBox1.Tag == null)
                                {
                                    pictureBox1.Tag = 0;
                                }
                                if (pictureBox2.Tag == "" || pictureBox2.Tag == null)
                                {
                                    pictureBox2.Tag = 0;
                                }
                                if (pictureBox3.Tag == "" || pictureBox3.Tag == null)
                                {
                                    pictureBox3.Tag = 0;
                                }
                                // The UPDATE writes every field each time, including zeros and
                                // empty text, whereas the insert skips empty or zero values. Text
                                // is quote-doubled and numbers go through SqlNumberLiteral.
                                // information is written untrimmed, while the other text fields
                                // are trimmed.
                                DBManagement.MainAction.PublicIUD("update cylaNoFactorHeader set noorpardazi = " + SqlNumberLiteral(nTextBox5.SimpleText) + " , " +
                                    "hamlnasb = " + SqlNumberLiteral(nTextBox6.SimpleText) + ",pishFactorCode = '" + textBox6.Text.Trim().Replace("'", "''") + "' ,noorpardaziB = " + SqlNumberLiteral(nTextBox7.SimpleText) + ",pCode = '" + textBox7.Text.Trim().Replace("'", "''") + "' " +
                                    ",subject = '" + textBox8.Text.Trim().Replace("'", "''") + "' ,mPerson = '" + textBox9.Text.Trim().Replace("'", "''") + "' ,tahiyeh = '" + textBox10.Text.Trim().Replace("'", "''") +
                                    "' ,taeed = '" + textBox11.Text.Trim().Replace("'", "''") + "' ,information = '" + richTextBoxEx2.Text.Replace("'", "''") + "' ,pardakht = '" + richTextBoxEx3.Text.Trim().Replace("'", "''") +
                                    "' ,tahvil = '" + richTextBoxEx1.Text.Trim().Replace("'", "''") + "' ,taahod = '" + richTextBoxEx4.Text.Trim().Replace("'", "''") +
                                    "' ,zemanat = '" + richTextBoxEx5.Text.Trim().Replace("'", "''") + "' ,hnPerson = " + SqlNumberLiteral(nTextBox26.SimpleText) + ",hnDay = " + SqlNumberLiteral(nTextBox8.SimpleText) +
                                    ",hnSalary = " + SqlNumberLiteral(nTextBox9.SimpleText) + ",hnFood = " + SqlNumberLiteral(nTextBox10.SimpleText) + ",hnTransport = " + SqlNumberLiteral(nTextBox11.SimpleText) +
                                    ",hnJarsaqil = " + SqlNumberLiteral(nTextBox12.SimpleText) + ",hnBar = " + SqlNumberLiteral(nTextBox13.SimpleText) + ",hnOther = " + SqlNumberLiteral(nTextBox19.SimpleText) +
                                    ",hnZaribSood = " + SqlNumberLiteral(nTextBox18.SimpleText) +
                                    ",poosheshSazeh = '" + richTextBoxEx6.Text.Trim().Replace("'", "''") + "' ,parcheType = '" + richTextBoxEx7.Text.Trim().Replace("'", "''") + "' ,factorType = '" + comboBoxEx2.SelectedItem.Tag.ToString() + "' ,picture1Code = " +
                                    Convert.ToInt64(pictureBox1.Tag) + ",picture2Code = " + Convert.ToInt64(pictureBox2.Tag) + ",picture3Code = " + Convert.ToInt64(pictureBox3.Tag) + ",khadamatDescription = '" + richTextBoxEx8.Text.Trim().Replace("'", "''") +
                                    "'  where headerPK = " + dtHeaderPK.Rows[0]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);

                                pkHasel = Convert.ToInt64(dtExistedRecord.Rows[0]["pk"]);
                            }
                        }

                        // One history entry is written per edit, with the Persian word for edit
                        // and the number now in nTextBox1.
                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح " + CommonHelpers.GetFactorType(factorType) +
                                                                        " شماره " + nTextBox1.SimpleText +
                                                                        " | مشتری : " + comboBox1.Text.Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                        // Extra items are replaced wholesale. Every CylaNoFactorExtraItems row
                        // with factorPK = headerPK is deleted, then grid3's rows except the last
                        // are inserted again under headerPK. The delete filters on factorPK only.
                        DBManagement.MainAction.PublicIUD(
                                "delete from CylaNoFactorExtraItems where factorPK = " + headerPK);
                        if (grid3.Rows.Count > 1)
                        {
                            for (int k = 0; k < grid3.Rows.Count - 1; k++)
                            {
                                DBManagement.MainDB.CylaNoFactorExtraItems.Reset();

                                DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_name = grid3["name3", k].Value.ToString();
                                DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_price = Convert.ToDouble(grid3["price3", k].Value);
                                DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_factorPK = headerPK;
                                DBManagement.MainDB.CylaNoFactorExtraItems.CylaNoFactorExtraItems_fpCode = PublicVars.fpCode;

                                DBManagement.MainDB.CylaNoFactorExtraItems.Insert(PublicVars.publicConString);

                            }
                        }

                        // This branch links residHavalehPK through FactorRH and deactivates
                        // residHavalehPK1, two separate fields; the new branch uses
                        // residHavalehPK1 for both.
                        if (residHavalehPK > 0)
                        {
                            DBManagement.MainDB.FactorRH.Reset();

                            DBManagement.MainDB.FactorRH.FactorRH_factorPK = headerPK;
                            DBManagement.MainDB.FactorRH.FactorRH_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.FactorRH.FactorRH_rhPK = residHavalehPK;
                            DBManagement.MainDB.FactorRH.Insert(PublicVars.publicConString);
                        }

                        if (residHavalehPK1 > 0)
                        {
                            DBManagement.MainAction.PublicIUD(
                                    "update factorHeader set active = 0 where pk = " + residHavalehPK1 +
                                    " and fpCode = " + Public.PublicVars.fpCode);
                        }

                        // afStatus holds the 0 or 1 the UPDATE writes to af for existing rows. A
                        // null value, empty text or the first fixed text gives 0, and the second
                        // gives 1.
                        int afStatus = 0;
                        for (int k = 0; k < grid1.Rows.Count - 1; k++)
                        {
                            help = k;

                            // Only rows whose edited cell reads "1" are written; the other rows
                            // are left as stored. A null edited value makes ToString throw, and
                            // the catch reports the row in help.
                            if (grid1["edited", k].Value.ToString() == "1")
                            {
                                if (grid1["af", k].Value == null)
                                {
                                    afStatus = 0;
                                }
                                else
                                {
                                    if (grid1["af", k].Value.ToString() == String.Empty)
                                    {
                                        afStatus = 0;
                                    }
                                    else if (grid1["af", k].Value.ToString() == "محاسبه نشود")
                                    {
                                        afStatus = 0;
                                    }
                                    else if (grid1["af", k].Value.ToString() == "محاسبه شود")
                                    {
                                        afStatus = 1;
                                    }
                                }

                                // A row with no pk is new. It is inserted under headerPK with a
                                // fresh CylaNoFactorBody row, using the same mapping as the new
                                // branch with two differences: mostarName is trimmed, and
                                // afpercent goes through Convert.ToInt64, so a double 9.5 is
                                // stored as 10.
                                if (grid1["pk", k].Value == null)
                                {
                                    if (grid1["mostarName", k].Value == null)
                                    {
                                        grid1["mostarName", k].Value = String.Empty;
                                    }
                                    DBManagement.MainDB.FactorBody.Reset();

                                    if (grid1["af", k].Value == null)
                                    {
                                        DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                                    }
                                    else
                                    {
                                        if (grid1["af", k].Value.ToString() == "محاسبه نشود")
                                        {
                                            DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                                        }
                                        else if (grid1["af", k].Value.ToString() == "محاسبه شود")
                                        {
                                            DBManagement.MainDB.FactorBody.FactorBody_af = 1;
                                        }
                                    }
                                    DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity =
                                        Convert.ToDouble(grid1["bigUnitQuantity", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_depoPK =
                                        Convert.ToInt64(grid1["anbarPK", k].Value);
                                    if (grid1["description", k].Value == null)
                                    {
                                        grid1["description", k].Value = "";
                                    }
                                    DBManagement.MainDB.FactorBody.FactorBody_description =
                                        grid1["description", k].Value.ToString();
                                    DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = af;
                                    DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = afkol;
                                    // New rows hang off headerPK, the key of the invoice being
                                    // edited, not the pk read back after the UPDATE.
                                    DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPK;
                                    DBManagement.MainDB.FactorBody.FactorBody_mostarName =
                                        grid1["mostarName", k].Value.ToString().Trim();
                                    DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity =
                                        Convert.ToDouble(grid1["littleUnitQuantity", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_productPK =
                                        Convert.ToInt64(grid1["kalaPK", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice =
                                        Convert.ToInt64(grid1["takhfifPrice", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_takhfifType =
                                        Convert.ToInt64(grid1["takhfiftype", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 =
                                        Convert.ToInt64(grid1["totalPrice1", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 =
                                        Convert.ToInt64(grid1["totalPrice2", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 =
                                        Convert.ToInt64(grid1["totalPrice3", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_afPercent =
                                        Convert.ToInt64(grid1["afpercent", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_afPrice =
                                        Convert.ToDouble(grid1["afPrice", k].Tag);
                                    // uniqPrice is rounded to a whole number here, as in the new
                                    // branch.
                                    DBManagement.MainDB.FactorBody.FactorBody_uniqPrice =
                                        Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", k].Tag)));
                                    DBManagement.MainDB.FactorBody.FactorBody_unitPK =
                                        Convert.ToInt64(grid1["vahedPK", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_quantity =
                                        Convert.ToDouble(grid1["quan", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_hazineh =
                                        Convert.ToDouble(grid1["hazineh", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 =
                                        Convert.ToDouble(grid1["totalPrice25", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi =
                                        Convert.ToDouble(grid1["uniqPriceArzi", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_arzPrice =
                                        Convert.ToDouble(grid1["arzPrice", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice =
                                        Convert.ToDouble(grid1["minForooshPrice", k].Value);
                                    DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
                                    DBManagement.MainDB.FactorBody.FactorBody_radif =
                                        Convert.ToInt64(grid1.Rows[k].HeaderCell.Value);
                                    if (factorType.ToLower() == "bkhadamatcarfix")
                                    {
                                        DBManagement.MainDB.FactorBody.FactorBody_recordType =
                                        "bkhadamatcarfixfactor";
                                    }
                                    else { DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor"; }
                                    // A null btUniqPrice Tag converts to 0.
                                    DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice =
                                                            Convert.ToDouble(grid1["btUniqPrice", k].Tag);
                                    DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice =
                                        Convert.ToInt64(grid1["canSaveZeroPrice", k].Value);
                                    long factorBodyPK = DBManagement.MainDB.FactorBody.Insert(PublicVars.publicConString);

                                    DBManagement.MainDB.CylaNoFactorBody.Reset();

                                    DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_a = Convert.ToDouble(grid1["a", k].Tag);
                                    DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_b = Convert.ToDouble(grid1["b", k].Tag);
                                    DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_bodyPK = factorBodyPK;
                                    DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_fpCode = Public.PublicVars.fpCode;

                                    DBManagement.MainDB.CylaNoFactorBody.Insert(PublicVars.publicConString);
                                }
                                else
                                {
                                    if (grid1["mostarName", k].Value == null)
                                    {
                                        grid1["mostarName", k].Value = String.Empty;
                                    }
                                    // A row with a pk is updated in place. Decimal values go
                                    // through SqlNumberLiteral, so uniqPrice keeps its fraction
                                    // here while the insert path rounds it. Keys and radif are
                                    // written as integers, text is quote-doubled, and af takes
                                    // afStatus.
                                    DBManagement.MainAction.PublicIUD("update factorBody set productPK = " +
                                                                      Convert.ToInt64(grid1["kalaPK", k].Value) +
                                                                      " , depoPK = " + Convert.ToInt64(grid1["anbarPK", k].Value) +
                                                                      ", unitPK = " +
                                                                      Convert.ToInt64(grid1["vahedPK", k].Value) +
                                                                      ", bigUnitQuantity = " +
                                                                      SqlNumberLiteral(grid1["bigUnitQuantity", k].Tag) +
                                                                      " , littleUnitQuantity = " +
                                                                      SqlNumberLiteral(grid1["littleUnitQuantity", k].Tag) +
                                                                      " , uniqPrice = " +
                                                                      SqlNumberLiteral(grid1["uniqPrice", k].Tag) +
                                                                      " , totalPrice1 =  " +
                                                                      SqlNumberLiteral(grid1["totalPrice1", k].Tag) +
                                                                      " , takhfifType = " +
                                                                      SqlNumberLiteral(grid1["takhfifType", k].Value) +
                                                                      " , mostarName = '" +
                                                                      Convert.ToString(grid1["mostarName", k].Value).Replace("'", "''") +
                                                                      "' , takhfifPrice = " +
                                                                      SqlNumberLiteral(grid1["takhfifPrice", k].Tag) +
                                                                      " ,radif = " +
                                                                      Convert.ToInt64(grid1.Rows[k].HeaderCell.Value) +
                                                                      ", totalPrice2 = " +
                                                                      SqlNumberLiteral(grid1["totalPrice2", k].Tag) +
                                                                      ", btUniqPrice = "
                                                                      + SqlNumberLiteral(grid1["btUniqPrice", k].Tag) +
                                                                      ", arzPrice = "
                                                                      + SqlNumberLiteral(grid1["arzPrice", k].Tag) +
                                                                      ", uniqPriceArzi = "
                                                                      + SqlNumberLiteral(grid1["uniqPriceArzi", k].Tag) +
                                                                      ", totalPrice3 = "
                                                                      + SqlNumberLiteral(grid1["totalPrice3", k].Tag) +
                                                                      ", description = '" +
                                                                      Convert.ToString(grid1["description", k].Value).Replace("'", "''") +
                                                                      "', totalPrice25 = "
                                                                      + SqlNumberLiteral(grid1["totalPrice25", k].Tag) + ", afPrice = " +
                                                                      SqlNumberLiteral(grid1["afPrice", k].Tag) + ", hazineh = " +
                                                                      SqlNumberLiteral(grid1["hazineh", k].Tag) +
                                                                      ", canSaveZeroPrice = "
                                                                      + Convert.ToInt64(grid1["canSaveZeroPrice", k].Value) +
                                                                      ", quantity = "
                                                                      + SqlNumberLiteral(grid1["quan", k].Value) + " , afpercent = "
                                                                      + SqlNumberLiteral(grid1["afpercent", k].Value) + ", af = " + afStatus
                                                                      +
                                                                      "  where fpCode = " + Public.PublicVars.fpCode +
                                                                      " and  pk = " +
                                                                      Convert.ToInt64(grid1["pk", k].Value));


                                    // The matching CylaNoFactorBody row, keyed by the body pk and
                                    // fpCode, is inserted when missing; otherwise its a and b are
                                    // updated.
                                    DataTable existEdadit = new DataTable();
                                    existEdadit =
                                        DBManagement.MainAction.PublicSelect(
                                            "select * from cylaNoFactorBody where bodyPK = " + Convert.ToInt64(grid1["pk", k].Value) + " and fpCode = " + PublicVars.fpCode);
                                    if (existEdadit.Rows.Count < 1)
                                    {
                                        DBManagement.MainDB.CylaNoFactorBody.Reset();

                                        DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_a = Convert.ToDouble(grid1["a", k].Tag);
                                        DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_b = Convert.ToDouble(grid1["b", k].Tag);
                                        DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_bodyPK = Convert.ToInt64(grid1["pk", k].Value);
                                        DBManagement.MainDB.CylaNoFactorBody.CylaNoFactorBody_fpCode = Public.PublicVars.fpCode;

                                        DBManagement.MainDB.CylaNoFactorBody.Insert(PublicVars.publicConString);
                                    }
                                    else
                                    {
                                        // a and b go through SqlNumberLiteral, so a null Tag is
                                        // written as 0.
                                        DBManagement.MainAction.PublicIUD("update cylanoFactorBody set a=" + SqlNumberLiteral(grid1["a", k].Tag) +
                                        " , b = " + SqlNumberLiteral(grid1["b", k].Tag) + " where fpCode = " + PublicVars.fpCode + " and bodyPK = " + Convert.ToInt64(grid1["pk", k].Value));


                                    }
                                }
                            }
                        }

                        #region deleteShenavar

                        // SodooreAsnad entries are removed for every key in delPK, then for
                        // headerPK, using the same code list per type as the new branch. For the
                        // four main types, DeleteShenavar runs once per code and one
                        // DeleteWithSomeType call takes the whole list. pamani and damani use
                        // DeleteShenavar and Delete with a single code.
                        for (int k = 0; k < delPK.Count; k++)
                        {
                            if (factorType == "foroosh")
                            {
                                // tmp lists the same codes that the DeleteShenavar calls below use
                                // one by one.
                                ArrayList tmp = new ArrayList();
                                tmp.Add(4);
                                tmp.Add(8);
                                tmp.Add(12);
                                tmp.Add(16);
                                tmp.Add(20);
                                tmp.Add(49);
                                tmp.Add(44);

                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 4, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 8, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 12, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 16, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 20, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 49, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 44, PublicVars.fpCode);

                                SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[k]), tmp, PublicVars.fpCode);
                            }
                            if (factorType == "kharid")
                            {
                                ArrayList tmp = new ArrayList();
                                tmp.Add(5);
                                tmp.Add(10);
                                tmp.Add(14);
                                tmp.Add(18);
                                tmp.Add(22);
                                tmp.Add(50);

                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 5, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 10, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 14, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 18, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 22, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 50, PublicVars.fpCode);

                                SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[k]), tmp, PublicVars.fpCode);
                            }
                            if (factorType == "bforoosh")
                            {
                                ArrayList tmp = new ArrayList();
                                tmp.Add(6);
                                tmp.Add(9);
                                tmp.Add(13);
                                tmp.Add(17);
                                tmp.Add(21);
                                tmp.Add(51);

                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 6, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 9, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 13, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 17, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 21, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 51, PublicVars.fpCode);

                                SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[k]), tmp, PublicVars.fpCode);
                            }
                            if (factorType == "bkharid")
                            {
                                ArrayList tmp = new ArrayList();
                                tmp.Add(7);
                                tmp.Add(11);
                                tmp.Add(15);
                                tmp.Add(19);
                                tmp.Add(23);
                                tmp.Add(52);

                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 7, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 11, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 15, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 19, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 23, PublicVars.fpCode);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 52, PublicVars.fpCode);

                                SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[k]), tmp, PublicVars.fpCode);
                            }
                            if (factorType == "pamani")
                            {
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 38, PublicVars.fpCode);
                                SodooreAsnad.Delete(Convert.ToInt64(delPK[k]), 38, PublicVars.fpCode);
                            }

                            if (factorType == "damani")
                            {
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[k]), 39, PublicVars.fpCode);
                                SodooreAsnad.Delete(Convert.ToInt64(delPK[k]), 39, PublicVars.fpCode);
                            }
                        }

                        // Removal for headerPK itself runs after the delPK loop and before the
                        // entries are rebuilt.
                        if (factorType == "foroosh")
                        {
                            ArrayList tmp = new ArrayList();
                            tmp.Add(4);
                            tmp.Add(8);
                            tmp.Add(12);
                            tmp.Add(16);
                            tmp.Add(20);
                            tmp.Add(49);
                            tmp.Add(44);

                            SodooreAsnad.DeleteShenavar(headerPK, 4, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 8, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 12, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 16, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 20, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 49, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 44, PublicVars.fpCode);

                            SodooreAsnad.DeleteWithSomeType(headerPK, tmp, PublicVars.fpCode);
                        }
                        if (factorType == "kharid")
                        {
                            ArrayList tmp = new ArrayList();
                            tmp.Add(5);
                            tmp.Add(10);
                            tmp.Add(14);
                            tmp.Add(18);
                            tmp.Add(22);
                            tmp.Add(50);

                            SodooreAsnad.DeleteShenavar(headerPK, 5, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 10, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 14, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 18, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 22, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 50, PublicVars.fpCode);

                            SodooreAsnad.DeleteWithSomeType(headerPK, tmp, PublicVars.fpCode);
                        }
                        if (factorType == "bforoosh")
                        {
                            ArrayList tmp = new ArrayList();
                            tmp.Add(6);
                            tmp.Add(9);
                            tmp.Add(13);
                            tmp.Add(17);
                            tmp.Add(21);
                            tmp.Add(51);

                            SodooreAsnad.DeleteShenavar(headerPK, 6, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 9, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 13, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 17, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 21, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 51, PublicVars.fpCode);

                            SodooreAsnad.DeleteWithSomeType(headerPK, tmp, PublicVars.fpCode);
                        }
                        if (factorType == "bkharid")
                        {
                            ArrayList tmp = new ArrayList();
                            tmp.Add(7);
                            tmp.Add(11);
                            tmp.Add(15);
                            tmp.Add(19);
                            tmp.Add(23);
                            tmp.Add(52);

                            SodooreAsnad.DeleteShenavar(headerPK, 7, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 11, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 15, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 19, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 23, PublicVars.fpCode);
                            SodooreAsnad.DeleteShenavar(headerPK, 52, PublicVars.fpCode);

                            SodooreAsnad.DeleteWithSomeType(headerPK, tmp, PublicVars.fpCode);
                        }
                        // For pamani and damani, any exception during removal is swallowed, so the
                        // rebuild below still runs.
                        if (factorType == "pamani")
                        {
                            try
                            {
                                SodooreAsnad.DeleteShenavar(headerPK, 38, PublicVars.fpCode);
                                SodooreAsnad.Delete(headerPK, 38, PublicVars.fpCode);
                            }
                            catch
                            {
                            }
                        }
                        if (factorType == "damani")
                        {
                            try
                            {
                                SodooreAsnad.DeleteShenavar(headerPK, 39, PublicVars.fpCode);
                                SodooreAsnad.Delete(headerPK, 39, PublicVars.fpCode);
                            }
                            catch
                            {
                            }
                        }

                        #endregion deleteShenavar

                        // Entries are rebuilt from headerPK after the old ones were removed, so
                        // the removal must stay ahead of this step. For foroosh and kharid, the
                        // Total call for Takhfifat needs label8.Tag above 0, and no AF Total call
                        // is made. All four main types need nTextBox4 above 0 for their Hazineh
                        // call.
                        if (factorType == "foroosh")
                        {
                            SodooreAsnad.Foroosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.TakhfifatForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            if (Convert.ToDouble(label8.Tag) > 0)
                            {
                                SodooreAsnad.TakhfifatForooshTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }

                            SodooreAsnad.AFForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);

                            // With an empty box, the "0.0" written at the start keeps this test
                            // false.
                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                            {
                                SodooreAsnad.HazinehFactorForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                        }
                        if (factorType == "kharid")
                        {
                            SodooreAsnad.Kharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.TakhfifatKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            if (Convert.ToDouble(label8.Tag) > 0)
                            {
                                SodooreAsnad.TakhfifatKharidTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                            SodooreAsnad.AFKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                            {
                                SodooreAsnad.HazinehFactorKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                        }
                        if (factorType == "bforoosh")
                        {
                            SodooreAsnad.BForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.TakhfifatBForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            // bforoosh and bkharid run both Total calls without a condition.
                            SodooreAsnad.TakhfifatBForooshTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.AFBForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.AFBForooshTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                            {
                                SodooreAsnad.HazinehFactorBForoosh(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                        }
                        if (factorType == "bkharid")
                        {
                            SodooreAsnad.BKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.TakhfifatBKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.TakhfifatBKharidTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.AFBKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            SodooreAsnad.AFBKharidTotal(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            if (Convert.ToDouble(nTextBox4.SimpleText) > 0)
                            {
                                SodooreAsnad.HazinehFactorBKharid(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                            }
                        }
                        if (factorType == "pamani")
                        {
                            SodooreAsnad.PAmani(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                        }
                        if (factorType == "damani")
                        {
                            SodooreAsnad.DAmani(headerPK.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                        }


                        // TablesRec.factorHeaderRec runs with "update" for the edited header.
                        TablesRec.factorHeaderRec(headerPK, "update", Public.PublicVars.fpCode);
                        string q = String.Empty;

                        // The same list queries as in the new branch; a type not listed leaves q
                        // empty.
                        if (factorType == "foroosh")
                        {
                            q =
                                "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'foroosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            q =
                                "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkhadamatcarfix') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "kharid")
                        {
                            q =
                               "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'kharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "bforoosh")
                        {
                            q =
                                "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "bkharid")
                        {
                            q =
                               "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "pamani")
                        {
                            q =
                               "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pamani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "damani")
                        {
                            q =
                               "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'damani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }
                        if (factorType == "pishfactorforoosh")
                        {
                            q =
                               "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName " +
                                "FROM FactorHeader INNER JOIN " +
                                "Contacts ON FactorHeader.customerPK = Contacts.PK " +
                                "WHERE (FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                        }

                        combo2_Refresh(q);
                        if (factorType == "kharid" || factorType == "bforoosh")
                        {
                            if (status == "new")
                            {

                                BestankarList frmBestankar = new BestankarList(
                                    comboBox1.Tag.ToString(), calendar2.GetDate(), factorType, headerPK);
                                frmBestankar.ShowDialog();

                            }
                        }
                        // The same depoOutPrintMSG prompt as in the new branch, including the
                        // Rows[0] read without a count check.
                        if (factorType == "foroosh" || factorType == "bkharid")
                        {
                            DataTable dtDepoOut = new DataTable();
                            dtDepoOut =
                            DBManagement.MainAction.PublicSelect(
                                "select depoOutPrintMSG from settingkharidForoosh where fpCode = " +
                                Public.PublicVars.fpCode);
                            if (dtDepoOut.Rows[0]["depoOutPrintMSG"].ToString() == "1")
                            {
                                if (MessageBox.Show("آیا می خواهید برگه خروج از انبار چاپ شود?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {
                                    PrintDepoOut();
                                }
                            }

                        }
                        // CommonHelpers.SuccessMessage takes the place of the numbered message the
                        // new branch shows.
                        CommonHelpers.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                }
                // status is cleared whenever either branch finishes without an early return,
                // including after a no-permission message.
                status = String.Empty;
                #endregion ifEditStatus
                residHavalehStatus = String.Empty;
                // dontDoActions is raised before toolStripButton1.PerformClick, which raises that
                // button's Click event at once.
                dontDoActions = true;
                toolStripButton1.PerformClick();
                // Cleared after the click handler returns, so the customer key is not carried into
                // the next invoice, and the next save stops at the customer check until one is
                // chosen.
                comboBox1.Tag = null;
            }
            catch (Exception
                exception)
            {
                // Shows the exception message with the value of help. Every failure inside the try
                // ends here, and earlier writes are not undone.
                MessageBox.Show(exception.Message + Environment.NewLine + "line : " + help + 1);
            }
            // Lowered after the try/catch, whether the save finished or the catch ran.
            dontDoActionWhenSaving = false;
        }
    }
}
