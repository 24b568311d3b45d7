/*
 * Saves one income record from the form, either creating a new one or replacing the one selected
 * in grid1, and then rebuilds its accounting entries. The click handler runs several checks in
 * turn: an entry limit, the user's permission, the date and the typed fields. It then picks a
 * document code that is free in the current period and fills the shared MainDB.Daramad buffer,
 * taking the bes fields from grid2 and the bed fields from grid3 or a contacts row, before
 * inserting it. Each insert is followed by a UsersHistory log row, and every daramad row with the
 * chosen code is then passed through SodooreAsnad's delete and rebuild calls with type 48. The
 * fields status, price, description, time, customerPK and daryaftPK are shared with the rest of
 * the form, and status selects the new or edit path and is cleared after a save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using Reports;
using Khazaneh;

namespace Khazaneh
{
    public partial class Daramad
    {
        /// <summary>
        /// Save handler, run in a fixed order: shenavar setup, entry limit, permission, field
        /// checks, the new or edit path, then grid1_Refresh and a reset of price and description.
        /// Any exception raised along the way ends in the single catch at the bottom, which only
        /// shows its message. Nothing in this method undoes rows already written before the
        /// failure.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                // SetShenavarElements runs before any check, so it runs even when the save is
                // later stopped by the limit, permission or field checks.
                SetShenavarElements();
                // The row limit applies only while PublicVars.hasLock is false; when it is set,
                // the count query is not run at all.
                if (!PublicVars.hasLock)
                {
                    DataTable dt2 = new DataTable();
                    // Counts every daramad row in the current period. For example, with 15 rows
                    // the save continues, but with 16 or more the ExamVersion dialog is shown
                    // modally and the handler returns without saving, skipping the final reset of
                    // price and description.
                    dt2 = MainAction.PublicSelect("select count(pk) as co from daramad where fpCode = " + PublicVars.fpCode);
                    // An empty result from the count query lets the save go on.
                    if (dt2.Rows.Count < 1)
                    {
                    }
                    else if (Convert.ToInt64(dt2.Rows[0]["co"]) >= 16)
                    {
                        ExamVersion exam = new ExamVersion();
                        exam.ShowDialog();
                        return;
                    }
                }
                // Permission is checked under the key "sayerdaramadhanew". Without it, only the
                // refusal message in the else branch is shown and nothing is validated or written.
                if (Class1.HasAccessIUD("sayerdaramadhanew"))
                {
                    // A missing date shows a message and clears price and description before
                    // returning. The later field checks return without touching those two fields,
                    // and every early return skips the reset at the end of the handler.
                    if (calendar1.GetDate() == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        price = 0;
                        description = string.Empty;
                        return;
                    }

                    // A date outside the period's range stops the save here, and this method shows
                    // no message of its own for that case.
                    if (!Class1.IsDateInFPRange(calendar1.GetDate(), PublicVars.fpCode))
                    {
                        price = 0;
                        description = string.Empty;
                        return;
                    }

                    // The empty test comes first and || short-circuits, so an empty field is never
                    // converted. A non-empty value that converts to 0 is rejected the same way,
                    // and one that cannot be converted throws into the catch.
                    if (nTextBox2.Text == string.Empty ||
                        Convert.ToInt64(nTextBox2.SimpleText) == 0)
                    {
                        MessageBox.Show("لطفا شماره سند را مشخص نمائید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        nTextBox2.Focus();
                        return;
                    }
                    if (calendar1.GetDate() == string.Empty)
                    {
                        MessageBox.Show("لطفا تاریخ سند را مشخص نمائید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        calendar1.Focus();
                        return;
                    }
                    // Only emptiness is checked for the amount. It is converted to double at
                    // insert time, so a value that fails conversion surfaces there through the
                    // catch.
                    if (nTextBox1.Text == string.Empty)
                    {
                        MessageBox.Show("لطفا مبلغ را مشخص نمائید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        nTextBox1.Focus();
                        return;
                    }

                    // A blank fishCode field is set to "0" before its value is read into
                    // Daramad_fishCode.
                    if (nTextBox5.Text == string.Empty)
                    {
                        nTextBox5.Text = "0";
                    }
                    // New path. It clears status before the edit test below, so at most one of the
                    // two paths runs per click.
                    if (status == "new")
                    {
                        Int64 code = 0;
                        DataTable daramadDT = new DataTable();
                        // Code selection: the typed number is kept when no daramad row in this
                        // period already uses it. For example, typing 12 with no row coded 12
                        // gives code 12. If 12 is taken, the text box is overwritten with the
                        // result of Class1.maxNumber("code", "daramad", fpCode) and that value is
                        // read back as the code, so the shown number and the stored code match.
                        daramadDT =
                            MainAction.PublicSelect("select code from daramad where code = " +
                                                    Convert.ToInt64(nTextBox2.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                        if (daramadDT.Rows.Count < 1)
                        {
                            code = Convert.ToInt64(nTextBox2.SimpleText);
                        }
                        else
                        {
                            nTextBox2.Text = Class1.maxNumber("code", "daramad", PublicVars.fpCode).ToString();
                            code = Convert.ToInt64(nTextBox2.SimpleText);
                        }


                        // The two radio checks are separate if statements. When neither is
                        // checked, no daramad row is inserted, but the rebuild loop, success
                        // message and print prompt below still run.
                        if (radioButton2.Checked)
                        {
                            // radioButton2 path: the bes fields come from the current row of grid2
                            // and the bed fields from the current row of grid3, and daryaftPK is
                            // not set. Reset is called before the shared MainDB.Daramad buffer is
                            // filled, and each insert in this handler follows the same Reset,
                            // fill, Insert order.
                            MainDB.Daramad.Reset();
                            MainDB.Daramad.Daramad_code = code;
                            MainDB.Daramad.Daramad_date = calendar1.GetDate();
                            MainDB.Daramad.Daramad_time = Class1.GetCurrentTime();
                            // time keeps the save time in a form field; after the save it is
                            // passed to PrintA5.
                            time = Class1.GetCurrentTime();
                            MainDB.Daramad.Daramad_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                            MainDB.Daramad.Daramad_fpCode = PublicVars.fpCode;
                            MainDB.Daramad.Daramad_price = Convert.ToDouble(nTextBox1.SimpleText);
                            MainDB.Daramad.Daramad_description = nTextBox4.Text;
                            // All grid values are read at the current cell's row of grid2 and
                            // grid3, so whichever rows are selected when the button is clicked
                            // decide the accounts stored. If a grid has no current cell, this
                            // access throws and the catch shows the error.
                            MainDB.Daramad.Daramad_daramadPK =
                                Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_daramadName =
                                grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                            MainDB.Daramad.Daramad_varizPK =
                                Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_varizName =
                                grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                            // The grid2 row supplies kol, moeen and four tafsili levels for the
                            // bes side. Columns kol2 through tafsili4_2 must exist in grid2 and
                            // hold values Convert.ToInt64 accepts.
                            MainDB.Daramad.Daramad_besKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besMoeen =
                                Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili1 =
                                Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili2 =
                                Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili3 =
                                Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili4 =
                                Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);
                            // The grid3 row supplies the same six levels for the bed side, from
                            // columns kol3 through tafsili4_3.
                            MainDB.Daramad.Daramad_bedKol = Convert.ToInt64(grid3["kol3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedMoeen =
                                Convert.ToInt64(grid3["moeen3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili1 =
                                Convert.ToInt64(grid3["tafsili1_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili2 =
                                Convert.ToInt64(grid3["tafsili2_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili3 =
                                Convert.ToInt64(grid3["tafsili3_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili4 =
                                Convert.ToInt64(grid3["tafsili4_3", grid3.CurrentCell.RowIndex].Value);
                            // tShenavar1's data is stored on the record as the string from
                            // Class1.MakeShenavarToString. The same raw data is passed again to
                            // SodooreAsnad.Daramad after the insert.
                            MainDB.Daramad.Daramad_shenavar = Class1.MakeShenavarToString(tShenavar1.GetData());

                            // Writes the buffered record with the public connection string. The
                            // log row below is written only after this call returns.
                            MainDB.Daramad.Insert(PublicVars.publicConString);

                            // The log row is written with Reset, fill and Insert as well. Its
                            // description joins the grid2 name, the description box and the amount
                            // text exactly as typed, and its source is "daramad".
                            MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            MainDB.UsersHistory.UsersHistory_description = "ثبت درآمد  " +
                                                                           grid2["name2", grid2.CurrentCell.RowIndex]
                                                                               .Value +
                                                                           " " + nTextBox4.Text + " به مبلغ " +
                                                                           nTextBox1.Text;
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "daramad";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        }
                        // The customer path takes its debit-side accounts from the contacts row
                        // for customerPK in this period. If no such contact exists, nothing is
                        // inserted and nothing is logged, and the save stops there.
                        if (radioButton1.Checked)
                        {
                            // Only the first row of this lookup is read, and the query is limited
                            // by both customerPK and the current fpCode.
                            DataTable dtContacts = new DataTable();
                            dtContacts =
                                MainAction.PublicSelect(
                                    "select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk =  " +
                                    customerPK + " and fpCode = " + PublicVars.fpCode);
                            // On this return price is cleared but description is not, and the
                            // final reset at the end of the handler is skipped.
                            if (dtContacts.Rows.Count < 1)
                            {
                                price = 0;
                                return;
                            }
                            else
                            {
                                MainDB.Daramad.Reset();
                                MainDB.Daramad.Daramad_code = code;
                                MainDB.Daramad.Daramad_date = calendar1.GetDate();
                                MainDB.Daramad.Daramad_time = Class1.GetCurrentTime();
                                time = Class1.GetCurrentTime();
                                MainDB.Daramad.Daramad_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                MainDB.Daramad.Daramad_fpCode = PublicVars.fpCode;
                                MainDB.Daramad.Daramad_price = Convert.ToDouble(nTextBox1.SimpleText);
                                MainDB.Daramad.Daramad_description = nTextBox4.Text;
                                MainDB.Daramad.Daramad_daramadPK =
                                    Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_daramadName =
                                    grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                MainDB.Daramad.Daramad_varizPK =
                                    Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_varizName =
                                    grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                                MainDB.Daramad.Daramad_besKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besMoeen =
                                    Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili1 =
                                    Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili2 =
                                    Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili3 =
                                    Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili4 =
                                    Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);
                                // Unlike the radioButton2 path, the bed fields come from the
                                // contacts row rather than grid3, while grid3 still supplies
                                // varizPK and varizName.
                                MainDB.Daramad.Daramad_bedKol = Convert.ToInt64(dtContacts.Rows[0]["kol"]);
                                MainDB.Daramad.Daramad_bedMoeen = Convert.ToInt64(dtContacts.Rows[0]["moeen"]);
                                MainDB.Daramad.Daramad_bedTafsili1 = Convert.ToInt64(dtContacts.Rows[0]["tafsili1"]);
                                MainDB.Daramad.Daramad_bedTafsili2 = Convert.ToInt64(dtContacts.Rows[0]["tafsili2"]);
                                MainDB.Daramad.Daramad_bedTafsili3 = Convert.ToInt64(dtContacts.Rows[0]["tafsili3"]);
                                MainDB.Daramad.Daramad_bedTafsili4 = Convert.ToInt64(dtContacts.Rows[0]["tafsili4"]);
                                // daryaftPK is written only on the customer paths, here and in the
                                // matching edit branch.
                                MainDB.Daramad.Daramad_daryaftPK = daryaftPK;
                                MainDB.Daramad.Daramad_shenavar = Class1.MakeShenavarToString(tShenavar1.GetData());

                                MainDB.Daramad.Insert(PublicVars.publicConString);

                                MainDB.UsersHistory.Reset();
                                MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = "ثبت درآمد  " +
                                                                               grid2["name2", grid2.CurrentCell.RowIndex]
                                                                                   .Value +
                                                                               " " + nTextBox4.Text + " به مبلغ " +
                                                                               nTextBox1.Text;
                                MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                MainDB.UsersHistory.UsersHistory_source = "daramad";
                                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                            }
                        }

                        // Every daramad row in this period with the chosen code is rebuilt, not
                        // just the one just inserted. Normally only the new row matches, since the
                        // code was picked to be unused.
                        DataTable dt1 = new DataTable();
                        dt1 =
                            MainAction.PublicSelect("select pk from daramad where code = " + code + " and fpCode = " +
                                                    PublicVars.fpCode);
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            // For each pk, the shenavar entries and then the type 48 entries are
                            // deleted, and both deletes run before SodooreAsnad.Daramad rebuilds
                            // entries for that pk from the current tShenavar1 data.
                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(dt1.Rows[i]["pk"]), 48, PublicVars.fpCode);
                            SodooreAsnad.Delete(Convert.ToInt64(dt1.Rows[i]["pk"]), 48, PublicVars.fpCode);
                            SodooreAsnad.Daramad(Convert.ToInt64(dt1.Rows[i]["pk"]), tShenavar1.GetData(),
                                PublicVars.fpCode);
                        }

                        // price is zeroed and status cleared. Clearing status is what keeps the
                        // edit block below from also running on this click.
                        price = 0;
                        status = string.Empty;
                        Class1.SuccessMessage();
                        // The print question defaults to its second button, so pressing Enter
                        // skips printing. PrintA5 receives the time captured at insert.
                        if (
                            MessageBox.Show("آیا مایل هستید سند درآمد را چاپ کنید؟", "توجه", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
                                MessageBoxOptions.RightAlign) ==
                            DialogResult.Yes)
                        {
                            PrintA5(true, time);
                        }

                        // Shows the final document number from nTextBox2, which differs from the
                        // typed one when maxNumber replaced it.
                        MessageBox.Show("شماره سند عبارت است از : " + nTextBox2.Text, "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                        // The new path ends by invoking toolStripButton3's click handler; the edit
                        // path does not.
                        toolStripButton3.PerformClick();
                    }


                    // Edit path: replaces the record at grid1's current row by deleting it and
                    // inserting a fresh row, rather than updating it in place.
                    if (status == "edit")
                    {
                        // The customer contact and the typed values are checked before anything
                        // is removed, so the old record stays when they cannot be used.
                        if (radioButton1.Checked &&
                            MainAction.PublicSelectParams("select pk from contacts where pk = @pk and fpCode = @fp",
                                                          "@pk", customerPK, "@fp", PublicVars.fpCode).Rows.Count < 1)
                        {
                            price = 0;
                            return;
                        }
                        // These conversions discard their results. They are there so that a
                        // fishCode or amount that cannot be converted throws now, before the
                        // delete below.
                        Convert.ToInt64(nTextBox5.SimpleText);
                        Convert.ToDouble(nTextBox1.SimpleText);

                        // With grid1 empty, nothing is deleted and this path acts as a plain
                        // insert. Otherwise the shenavar entries and the type 48 entries are
                        // removed before the daramad row itself, all keyed on pk1 at grid1's
                        // current row.
                        if (grid1.Rows.Count > 0)
                        {
                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48,
                                PublicVars.fpCode);
                            SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48,
                                PublicVars.fpCode);

                            MainAction.PublicIUD("delete from daramad where pk = " +
                                                 grid1["pk1", grid1.CurrentCell.RowIndex].Value + " and fpCode = " +
                                                 PublicVars.fpCode);
                        }

                        // This runs after the delete, so the record's own old code is free again.
                        // For example, editing the record coded 7 and leaving 7 in the box finds
                        // no row coded 7 and keeps 7. Changing it to a code used by another record
                        // gets the maxNumber value instead.
                        Int64 code = 0;
                        DataTable daramadDT = new DataTable();
                        daramadDT =
                            MainAction.PublicSelect("select code from daramad where code = " + Convert.ToInt64(nTextBox2.SimpleText) +
                                                    " and fpCode = " + PublicVars.fpCode);
                        if (daramadDT.Rows.Count < 1)
                        {
                            code = Convert.ToInt64(nTextBox2.SimpleText);
                        }
                        else
                        {
                            nTextBox2.Text = Class1.maxNumber("code", "daramad", PublicVars.fpCode).ToString();
                            code = Convert.ToInt64(nTextBox2.SimpleText);
                        }

                        // Uses the same field mapping as the new path's radioButton2 branch, and
                        // the two copies must be kept in step.
                        if (radioButton2.Checked)
                        {
                            MainDB.Daramad.Reset();
                            MainDB.Daramad.Daramad_code = code;
                            MainDB.Daramad.Daramad_date = calendar1.GetDate();
                            MainDB.Daramad.Daramad_time = Class1.GetCurrentTime();
                            time = Class1.GetCurrentTime();
                            MainDB.Daramad.Daramad_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                            MainDB.Daramad.Daramad_fpCode = PublicVars.fpCode;
                            MainDB.Daramad.Daramad_price = Convert.ToDouble(nTextBox1.SimpleText);
                            MainDB.Daramad.Daramad_description = nTextBox4.Text;
                            MainDB.Daramad.Daramad_daramadPK =
                                Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_daramadName =
                                grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                            MainDB.Daramad.Daramad_varizPK =
                                Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_varizName =
                                grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                            MainDB.Daramad.Daramad_besKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besMoeen =
                                Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili1 =
                                Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili2 =
                                Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili3 =
                                Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_besTafsili4 =
                                Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedKol = Convert.ToInt64(grid3["kol3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedMoeen =
                                Convert.ToInt64(grid3["moeen3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili1 =
                                Convert.ToInt64(grid3["tafsili1_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili2 =
                                Convert.ToInt64(grid3["tafsili2_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili3 =
                                Convert.ToInt64(grid3["tafsili3_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_bedTafsili4 =
                                Convert.ToInt64(grid3["tafsili4_3", grid3.CurrentCell.RowIndex].Value);
                            MainDB.Daramad.Daramad_shenavar = Class1.MakeShenavarToString(tShenavar1.GetData());

                            MainDB.Daramad.Insert(PublicVars.publicConString);

                            MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            MainDB.UsersHistory.UsersHistory_description = "ثبت درآمد  " +
                                                                           grid2["name2", grid2.CurrentCell.RowIndex]
                                                                               .Value +
                                                                           " " + nTextBox4.Text + " به مبلغ " +
                                                                           nTextBox1.Text;
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "daramad";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        }
                        if (radioButton1.Checked)
                        {
                            DataTable dtContacts = new DataTable();
                            dtContacts =
                                MainAction.PublicSelect(
                                    "select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk =  " +
                                    customerPK + " and fpCode = " + PublicVars.fpCode);
                            // The earlier contact check already returned when no contact row
                            // exists, so this branch normally finds one. If it finds none, no row
                            // is inserted and the method carries on to the rebuild.
                            if (dtContacts.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                MainDB.Daramad.Reset();
                                MainDB.Daramad.Daramad_code = code;
                                MainDB.Daramad.Daramad_date = calendar1.GetDate();
                                MainDB.Daramad.Daramad_time = Class1.GetCurrentTime();
                                time = Class1.GetCurrentTime();
                                MainDB.Daramad.Daramad_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                MainDB.Daramad.Daramad_fpCode = PublicVars.fpCode;
                                MainDB.Daramad.Daramad_price = Convert.ToDouble(nTextBox1.SimpleText);
                                MainDB.Daramad.Daramad_description = nTextBox4.Text;
                                MainDB.Daramad.Daramad_daramadPK =
                                    Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_daramadName =
                                    grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                MainDB.Daramad.Daramad_varizPK =
                                    Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_varizName =
                                    grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                                // In this customer branch of edit mode, the income account from
                                // grid2 fills the bes fields and the contact's accounts fill the
                                // bed fields, as in the new branch's customer case.
                                // Check both branches together before changing either mapping.
                                MainDB.Daramad.Daramad_besKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besMoeen =
                                    Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili1 =
                                    Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili2 =
                                    Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili3 =
                                    Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_besTafsili4 =
                                    Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);
                                MainDB.Daramad.Daramad_bedKol = Convert.ToInt64(dtContacts.Rows[0]["kol"]);
                                MainDB.Daramad.Daramad_bedMoeen = Convert.ToInt64(dtContacts.Rows[0]["moeen"]);
                                MainDB.Daramad.Daramad_bedTafsili1 = Convert.ToInt64(dtContacts.Rows[0]["tafsili1"]);
                                MainDB.Daramad.Daramad_bedTafsili2 = Convert.ToInt64(dtContacts.Rows[0]["tafsili2"]);
                                MainDB.Daramad.Daramad_bedTafsili3 = Convert.ToInt64(dtContacts.Rows[0]["tafsili3"]);
                                MainDB.Daramad.Daramad_bedTafsili4 = Convert.ToInt64(dtContacts.Rows[0]["tafsili4"]);
                                MainDB.Daramad.Daramad_daryaftPK = daryaftPK;
                                MainDB.Daramad.Daramad_shenavar = Class1.MakeShenavarToString(tShenavar1.GetData());

                                MainDB.Daramad.Insert(PublicVars.publicConString);

                                MainDB.UsersHistory.Reset();
                                MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = "ثبت درآمد  " +
                                                                               grid2["name2", grid2.CurrentCell.RowIndex]
                                                                                   .Value +
                                                                               " " + nTextBox4.Text + " به مبلغ " +
                                                                               nTextBox1.Text;
                                MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                MainDB.UsersHistory.UsersHistory_source = "daramad";
                                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                            }
                        }


                        // As in the new path, every row carrying this code in the period is passed
                        // through the delete and rebuild calls.
                        DataTable dt1 = new DataTable();
                        dt1 =
                            MainAction.PublicSelect("select pk from daramad where code = " + code + " and fpCode = " +
                                                    PublicVars.fpCode);
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(dt1.Rows[i]["pk"]), 48, PublicVars.fpCode);
                            SodooreAsnad.Delete(Convert.ToInt64(dt1.Rows[i]["pk"]), 48, PublicVars.fpCode);
                            SodooreAsnad.Daramad(Convert.ToInt64(dt1.Rows[i]["pk"]), tShenavar1.GetData(),
                                PublicVars.fpCode);
                        }

                        // The edit path clears status but leaves price to the reset at the end of
                        // the handler. It shows no document-number message and does not click
                        // toolStripButton3.
                        status = string.Empty;
                        Class1.SuccessMessage();
                        // Same print prompt as the new path, defaulting to the second button, with
                        // the time captured at insert.
                        if (
                            MessageBox.Show("آیا مایل هستید سند درآمد را چاپ کنید؟", "توجه", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
                                MessageBoxOptions.RightAlign) ==
                            DialogResult.Yes)
                        {
                            PrintA5(true, time);
                        }
                    }


                    // grid1 is reloaded after either path. It is also reloaded when status is
                    // neither "new" nor "edit", in which case the click only validates the fields
                    // and refreshes.
                    grid1_Refresh();
                }
                else
                {
                    // Without access nothing is validated or written, but price and description
                    // are still reset below.
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Reached after a completed save, a refusal, or a click with no matching status.
                // It is not reached after any early return or an exception.
                price = 0;
                description = string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed conversion, a missing grid cell or a database
                // error, is shown as a plain message box.
                MessageBox.Show(ex.Message);
            }
        }
    }
    
}
