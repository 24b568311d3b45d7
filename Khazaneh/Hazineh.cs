/*
 * Saves one expense record for the current fiscal period from this form's inputs, either as a new
 * record or as a replacement for the row selected in grid1, and then rebuilds the accounting
 * entries for that record's number. The click handler runs its checks in a fixed order: a row cap
 * when Public.PublicVars.hasLock is false, the access right, the date and its fiscal range, and
 * then the fields. It fills the shared MainDB.Hazineh object and then a UsersHistory row. It reads
 * and clears the form fields status, price, description and time, and reads customerPK and
 * pardakhtPK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Printing;

using MSPOSBAN;
using System.Security.Cryptography;

namespace Khazaneh
{
    public partial class Hazineh : Form
    {
        /// <summary>
        /// Debit accounts always come from grid2's current row. Credit accounts come from grid3's
        /// current row when radioButton2 is checked, or from the contact customerPK when
        /// radioButton1 is checked. The status field picks between "new" and "edit". Any other
        /// value saves nothing, but grid1 is still refreshed.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before every check, so it happens even when the user lacks access or the
                // save is refused later.
                SetShenavarElements();
                // The row cap below applies only when hasLock is false. When it is true, the count
                // query is skipped entirely.
                if (Public.PublicVars.hasLock == false)
                {
                    DataTable logmain = new DataTable();
                    // The count covers every hazineh row in the current fpCode, whatever its code.
                    // A count query normally returns one row, and the empty case simply falls
                    // through to the access check.
                    logmain = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from hazineh where fpCode = " + Public.PublicVars.fpCode + "");
                    if (logmain.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Example: with 99 rows saving continues, and the 100th saved row is the
                        // last one allowed. At 100 or more, the ExamVersion dialog opens and the
                        // method returns before the access check, without resetting price or
                        // description.
                        if (Convert.ToInt64(logmain.Rows[0]["co"]) >= 100)
                        {
                            Public.ExamVersion ExamVersion = new Public.ExamVersion();
                            ExamVersion.ShowDialog();
                            return;
                        }
                    }

                }
                // The permission key "hazinehnew" guards both the new and the edit paths. When it
                // fails, only the message in the else branch is shown.
                if (Public.Class1.HasAccessIUD("hazinehnew") == true)
                {
                    if (calendar1.GetDate() == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // When the date falls outside the fiscal period, nothing is shown or saved
                        // at this level. Control drops to the price and description reset at the
                        // end, and grid1 is not refreshed.
                        if (Public.Class1.IsDateInFPRange(calendar1.GetDate(), Public.PublicVars.fpCode))
                        {
                            // With || the empty-Text test comes first, so the conversion is not
                            // attempted on an empty box. A value of 0 is refused just like an
                            // empty one.
                            if (nTextBox2.Text == string.Empty || Convert.ToInt64(nTextBox2.SimpleText) == 0)
                            {
                                MessageBox.Show("لطفا شماره سند را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                nTextBox2.Focus();
                                return;
                            }
                            // The date is tested again here even though the outer branch is only
                            // entered with a non-empty date. Unlike the first check, this one
                            // focuses calendar1 and returns.
                            if (calendar1.GetDate() == string.Empty)
                            {
                                MessageBox.Show("لطفا تاریخ سند را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                calendar1.Focus();
                                return;
                            }
                            if (nTextBox1.Text == string.Empty)
                            {
                                MessageBox.Show("لطفا مبلغ را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                nTextBox1.Focus();
                                return;
                            }
                            // Filling "0" lets the Convert.ToInt64 calls on nTextBox5.SimpleText
                            // below succeed when the box was left blank.
                            if (nTextBox5.Text == string.Empty)
                            {
                                nTextBox5.Text = "0";
                            }


                            // The "new" block ends by clearing status, so the "edit" test further
                            // down cannot also run in the same click.
                            if (status == "new")
                            {
                                long code = 0;
                                DataTable logmain = new DataTable();
                                // Checks whether the typed number is already used in this fiscal
                                // period. If it is free, it is kept; if not, the number is
                                // replaced.
                                logmain = Public.DBManagement.MainAction.PublicSelect("select code from hazineh where code = " + Convert.ToInt64(nTextBox2.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode + "");
                                if (logmain.Rows.Count < 1)
                                {
                                    code = Convert.ToInt64(nTextBox2.SimpleText);
                                }
                                else
                                {
                                    // The replacement comes from Public.Class1.maxNumber for
                                    // column code of hazineh in this fpCode. It is written back
                                    // into nTextBox2 so the parse on the next line and the closing
                                    // message both use it. Example: typing 12 when 12 exists gives
                                    // whatever maxNumber returns.
                                    nTextBox2.Text = Public.Class1.maxNumber("code", "hazineh", Public.PublicVars.fpCode).ToString();
                                    code = Convert.ToInt64(nTextBox2.SimpleText);
                                }


                                // Neither radio button is required here. If neither is checked, no
                                // row is inserted, but the entry rebuild, the success message and
                                // the print prompt below still run.
                                if (radioButton2.Checked == true)
                                {
                                    // The same MainDB.Hazineh object is reused for every insert in
                                    // this method, so each fill starts with Reset before its
                                    // fields are set.
                                    Public.DBManagement.MainDB.Hazineh.Reset();

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_code = code;
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_date = calendar1.GetDate();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_price = Convert.ToDouble(nTextBox1.SimpleText);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_description = nTextBox4.Text;

                                    // grid2 and grid3 are read at their CurrentCell row. The
                                    // selected expense row and the selected source row are
                                    // therefore what get saved, and both also supply the names
                                    // stored alongside the primary keys.
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehPK = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehName = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtPK = Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtName = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();

                                    // The six bed* values are copied column by column from grid2's
                                    // current row. The bes* values below come from grid3 in the
                                    // same layout.
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedMoeen = Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili1 = Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili2 = Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili3 = Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili4 = Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besKol = Convert.ToInt64(grid3["kol3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besMoeen = Convert.ToInt64(grid3["moeen3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili1 = Convert.ToInt64(grid3["tafsili1_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili2 = Convert.ToInt64(grid3["tafsili2_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili3 = Convert.ToInt64(grid3["tafsili3_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili4 = Convert.ToInt64(grid3["tafsili4_3", grid3.CurrentCell.RowIndex].Value);

                                    // The same tShenavar1.GetData() result is stored here as a
                                    // string and later passed unconverted to SodooreAsnad.Hazineh.
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_shenavar = Public.Class1.MakeShenavarToString(tShenavar1.GetData());
                                    // The record is written with publicConString. The history row
                                    // that follows is only built after this insert returns.
                                    Public.DBManagement.MainDB.Hazineh.Insert(Public.PublicVars.publicConString);

                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    // The description concatenates the grid2 name, nTextBox4's
                                    // text and nTextBox1's raw Text, not its SimpleText. The
                                    // history row therefore shows the amount as typed.
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                                }

                                // In this branch the credit accounts are not taken from grid3.
                                // They come from the contact's own kol, moeen and tafsili columns.
                                // grid3 still supplies the bardasht key and name.
                                if (radioButton1.Checked == true)
                                {
                                    DataTable del = new DataTable();
                                    // The contact lookup is also filtered by fiscal period. If no
                                    // contact matches customerPK, no record or history row is
                                    // written and the save stops there.
                                    del = Public.DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk =  " + customerPK + " and fpCode = " + Public.PublicVars.fpCode + "");
                                    if (del.Rows.Count < 1)
                                    {
                                        // The return skips the price and description reset at the
                                        // end, so price is cleared here first. description keeps
                                        // its value.
                                        price = 0;
                                        return;
                                    }
                                    else
                                    {
                                        Public.DBManagement.MainDB.Hazineh.Reset();

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_code = code;
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_date = calendar1.GetDate();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_time = Public.Class1.GetCurrentTime();
                                        // The time field is set only in this radioButton1 branch
                                        // of the new path. With radioButton2, PrintA5 later
                                        // receives whatever value time held before this click.
                                        time = Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_fpCode = Public.PublicVars.fpCode;
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_price = Convert.ToDouble(nTextBox1.SimpleText);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_description = nTextBox4.Text;

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehPK = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehName = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtPK = Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtName = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedMoeen = Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili1 = Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili2 = Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili3 = Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili4 = Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besKol = Convert.ToInt64(del.Rows[0]["kol"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besMoeen = Convert.ToInt64(del.Rows[0]["moeen"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili1 = Convert.ToInt64(del.Rows[0]["tafsili1"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili2 = Convert.ToInt64(del.Rows[0]["tafsili2"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili3 = Convert.ToInt64(del.Rows[0]["tafsili3"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili4 = Convert.ToInt64(del.Rows[0]["tafsili4"]);
                                        // pardakhtPK is stored only on rows saved through the
                                        // contact branch, in both the new and the edit paths.
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_pardakhtPK = pardakhtPK;

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_shenavar = Public.Class1.MakeShenavarToString(tShenavar1.GetData());
                                        Public.DBManagement.MainDB.Hazineh.Insert(Public.PublicVars.publicConString);

                                        Public.DBManagement.MainDB.UsersHistory.Reset();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                    }
                                }

                                DataTable hazinehRows = new DataTable();
                                // Every row in the fiscal period with this code is selected, not
                                // just the one inserted above. Example: if pk 40 and pk 41 both
                                // carry code 12, the delete-and-rebuild runs for both.
                                hazinehRows = Public.DBManagement.MainAction.PublicSelect("select pk from hazineh where code = " + code + " and fpCode = " + Public.PublicVars.fpCode + "");
                                for (int i = 0; i < hazinehRows.Rows.Count; i++)
                                {
                                    // For each pk, the shenavar entries are removed, then the
                                    // entries stored under type 37, and only then are they built
                                    // again by SodooreAsnad.Hazineh with the current tShenavar1
                                    // data.
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), 37, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), 37, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.Hazineh(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), tShenavar1.GetData(), Public.PublicVars.fpCode);
                                }

                                // Clearing status here ends new mode and keeps the edit block from
                                // matching. price is cleared again at the end of the method
                                // anyway.
                                status = string.Empty;
                                price = 0;
                                Public.Class1.SuccessMessage();

                                // The default button is Button2, so pressing Enter answers No and
                                // skips printing.
                                if (MessageBox.Show("آیا مایل هستید سند هزینه را چاپ کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {
                                    this.PrintA5(true, time);
                                }

                                // Shows nTextBox2.Text, which holds the replacement number when
                                // the typed one was already taken. The user therefore sees the
                                // number actually saved.
                                MessageBox.Show("شماره سند عبارت است از : " + nTextBox2.Text, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                // Triggers toolStripButton3's own Click handler after the save, as
                                // if the user had pressed it.
                                toolStripButton3.PerformClick();
                            }

                            if (status == "edit")
                            {
                                // The old row is only removed when grid1 has rows. With an empty
                                // grid1, the guard and the delete are skipped and a new row is
                                // simply inserted.
                                if (grid1.Rows.Count > 0)
                                {
                                    // What the replacement needs is checked before the old row
                                    // goes, so the record stays when it cannot be saved again.
                                    if ((radioButton1.Checked == false && radioButton2.Checked == false) || grid2.CurrentCell == null || grid3.CurrentCell == null
                                        || (radioButton2.Checked == false && Public.DBManagement.MainAction.PublicSelectParams("select pk from contacts where pk = @pk and fpCode = @fp", "@pk", customerPK, "@fp", Public.PublicVars.fpCode).Rows.Count < 1))
                                    {
                                        price = 0;
                                        return;
                                    }
                                    // The order of the calls matters. The entries tied to grid1's
                                    // selected pk are removed first, and then the hazineh row
                                    // itself, all filtered by the current fpCode.
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, Public.PublicVars.fpCode);
                                    Public.DBManagement.MainAction.PublicIUD("delete from hazineh where pk = " + grid1["pk1", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode + "");
                                }

                                // After the delete, the record's own code is usually free again
                                // and is kept. Example: editing document 12, whose only row was
                                // just deleted, finds no match and keeps 12. If another row still
                                // has 12, maxNumber supplies a new number.
                                long code = 0;
                                DataTable logmain = new DataTable();
                                logmain = Public.DBManagement.MainAction.PublicSelect("select code from hazineh where code = " + Convert.ToInt64(nTextBox2.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode + "");
                                if (logmain.Rows.Count < 1)
                                {
                                    code = Convert.ToInt64(nTextBox2.SimpleText);
                                }
                                else
                                {
                                    nTextBox2.Text = Public.Class1.maxNumber("code", "hazineh", Public.PublicVars.fpCode).ToString();
                                    code = Convert.ToInt64(nTextBox2.SimpleText);
                                }

                                // This block matches the new-path radioButton2 fill, except that
                                // it also sets time. The history text starts with the edit wording
                                // instead of the insert wording.
                                if (radioButton2.Checked == true)
                                {
                                    Public.DBManagement.MainDB.Hazineh.Reset();

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_code = code;
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_date = calendar1.GetDate();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_time = Public.Class1.GetCurrentTime();
                                    time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_price = Convert.ToDouble(nTextBox1.SimpleText);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_description = nTextBox4.Text;

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehPK = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehName = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtPK = Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtName = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedMoeen = Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili1 = Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili2 = Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili3 = Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili4 = Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besKol = Convert.ToInt64(grid3["kol3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besMoeen = Convert.ToInt64(grid3["moeen3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili1 = Convert.ToInt64(grid3["tafsili1_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili2 = Convert.ToInt64(grid3["tafsili2_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili3 = Convert.ToInt64(grid3["tafsili3_3", grid3.CurrentCell.RowIndex].Value);
                                    Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili4 = Convert.ToInt64(grid3["tafsili4_3", grid3.CurrentCell.RowIndex].Value);

                                    Public.DBManagement.MainDB.Hazineh.Hazineh_shenavar = Public.Class1.MakeShenavarToString(tShenavar1.GetData());
                                    Public.DBManagement.MainDB.Hazineh.Insert(Public.PublicVars.publicConString);

                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                                }

                                if (radioButton1.Checked == true)
                                {
                                    DataTable del = new DataTable();
                                    del = Public.DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk =  " + customerPK + " and fpCode = " + Public.PublicVars.fpCode + "");
                                    // When grid1 had rows, the guard already refused to continue
                                    // without a matching contact. This empty branch is therefore
                                    // only reached after a row was deleted if grid1 had no rows to
                                    // begin with.
                                    if (del.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        Public.DBManagement.MainDB.Hazineh.Reset();

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_code = code;
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_date = calendar1.GetDate();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_time = Public.Class1.GetCurrentTime();
                                        time = Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_fishCode = Convert.ToInt64(nTextBox5.SimpleText);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_fpCode = Public.PublicVars.fpCode;
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_price = Convert.ToDouble(nTextBox1.SimpleText);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_description = nTextBox4.Text;

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehPK = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_hazinehName = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtPK = Convert.ToInt64(grid3["pk3", grid3.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bardashtName = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedKol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedMoeen = Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili1 = Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili2 = Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili3 = Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_bedTafsili4 = Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besKol = Convert.ToInt64(del.Rows[0]["kol"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besMoeen = Convert.ToInt64(del.Rows[0]["moeen"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili1 = Convert.ToInt64(del.Rows[0]["tafsili1"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili2 = Convert.ToInt64(del.Rows[0]["tafsili2"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili3 = Convert.ToInt64(del.Rows[0]["tafsili3"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_besTafsili4 = Convert.ToInt64(del.Rows[0]["tafsili4"]);
                                        Public.DBManagement.MainDB.Hazineh.Hazineh_pardakhtPK = pardakhtPK;

                                        Public.DBManagement.MainDB.Hazineh.Hazineh_shenavar = Public.Class1.MakeShenavarToString(tShenavar1.GetData());
                                        Public.DBManagement.MainDB.Hazineh.Insert(Public.PublicVars.publicConString);

                                        Public.DBManagement.MainDB.UsersHistory.Reset();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                    }
                                }

                                DataTable hazinehRows = new DataTable();
                                // The rebuild covers all rows sharing the final code, just as in
                                // the new path. It uses the same delete-then-build order with type
                                // 37.
                                hazinehRows = Public.DBManagement.MainAction.PublicSelect("select pk from hazineh where code = " + code + " and fpCode = " + Public.PublicVars.fpCode + "");
                                for (int i = 0; i < hazinehRows.Rows.Count; i++)
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), 37, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), 37, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.Hazineh(Convert.ToInt64(hazinehRows.Rows[i]["pk"]), tShenavar1.GetData(), Public.PublicVars.fpCode);
                                }

                                // Unlike the new path, the edit path does not show the number or
                                // click toolStripButton3. price is cleared by the shared reset
                                // further down.
                                status = string.Empty;
                                Public.Class1.SuccessMessage();

                                if (MessageBox.Show("آیا مایل هستید سند هزینه را چاپ کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {
                                    this.PrintA5(true, time);
                                }

                            }
                            // Runs after either path, or after neither when status matched
                            // nothing, provided the date is in range and the field checks passed.
                            // This keeps grid1 in step with the deletes and inserts above.
                            grid1_Refresh();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // This reset is reached on every path that does not return early. The early
                // returns at the row cap and the field checks leave price and description as they
                // were.
                price = 0;
                description = string.Empty;
            }
            catch (Exception ErrorMsg)
            {
                // Only the exception's Message is shown. The form stays open with its fields and
                // status unchanged from the point of failure.
                MessageBox.Show(ErrorMsg.Message);
            }
        }
    }
}
