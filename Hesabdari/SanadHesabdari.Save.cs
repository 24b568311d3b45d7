/*
 * Saves the accounting document shown in the form when buttonX1 is clicked. It either inserts a
 * new SHHeader row with its SHBody rows or updates an existing one, depending on whether the
 * form's status field holds "new" or "edit". Control passes through a row-count gate, the date and
 * code checks, and a pass over grid1 that collects bad row numbers. The totals of the bedehkar and
 * bestankar Tags then decide the status written to the header and to every row, and the body rows
 * are linked to the header through its pk. Afterwards the user may print the document, grid2 is
 * reloaded through the shared query field, and dontDoAnything is set.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public;
using DevComponents.Editors;
using Telerik.WinControls.UI;
using DBManagement = Public.DBManagement;




namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
        
        /// <summary>
        /// Click handler that validates and persists the document. Each step that finds a problem
        /// shows a message box and returns early, so nothing is written until every row of grid1
        /// has passed validation.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)//ok_Click
        {
            // A single DataTable variable is reused for every lookup in this method: the row
            // count, the code duplicate checks and the print-quantity setting. Each use assigns it
            // a new table.
            DataTable dbt;
            // Holds the value returned by SHHeader.Insert in the new branch. That value is then
            // used as the header pk for the body rows, the saved images and Print.
            Int64 anyMaxNumber;
            try
            {
                
                // The count gate below only runs when PublicVars.hasLock is false. With the lock
                // set, saving goes straight on to the date checks.
                if (!PublicVars.hasLock)
                {
                    dbt = new DataTable();
                    // Counts the type 1 headers of the current fpCode. Type 1 is the same type
                    // this method writes to SHHeader_type and filters on in the grid2 query.
                    dbt = DBManagement.MainAction.PublicSelect("select count(pk) as co from SHHeader where type = 1 and fpCode = " + PublicVars.fpCode);
                    if (dbt.Rows.Count > 0)
                    {
                        // With 50 or more such headers the ExamVersion dialog opens and nothing is
                        // saved. For example, a count of 49 lets the save continue, and a count of
                        // 50 stops it.
                        if (Convert.ToInt64(dbt.Rows[0]["co"]) >= 50)
                        {
                            // The dialog is shown modally, disposed once closed, and the handler
                            // returns without saving or setting dontDoAnything.
                            ExamVersion examVersion = new ExamVersion();
                            examVersion.ShowDialog();
                            examVersion.Dispose();
                            return;
                        }
                    }
                    dbt.Dispose();
                }

                // The date is checked before anything else. When it is empty, only the message is
                // shown, and control falls through to the dontDoAnything assignment at the end.
                if (calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else//تاریخ درست وارد شده است
                {
                    // A date outside the range of the current fpCode skips the whole save without
                    // any message from this method. Control then reaches the dontDoAnything
                    // assignment.
                    if (Class1.IsDateInFPRange(calendar2.GetDate(), PublicVars.fpCode))
                    {
                        // An empty document code stops the save and puts the focus back on the
                        // code box.
                        if (nTextBox1.Text == string.Empty)
                        {
                            MessageBox.Show("کاربر گرامی ، لطفا کد سند را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            nTextBox1.Focus();
                            return;
                        }
                        else
                        {
                            // For a new document, the entered code must not already exist in
                            // shheader.code for this fpCode. Convert.ToInt64 throws on non-numeric
                            // text, and the catch block at the end of the method reports it.
                            if (status == "new")
                            {
                                dbt = new DataTable();
                                dbt = DBManagement.MainAction.PublicSelect("select code from shheader where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                                if (dbt.Rows.Count > 0)
                                {
                                    MessageBox.Show("کاربر گرامی ، کد سند قبلا ثبت شده است لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    nTextBox1.Focus();
                                    nTextBox1.SelectAll();
                                    return;
                                }
                                // The table is only disposed when no duplicate was found. The
                                // duplicate path returns before this line.
                                dbt.Dispose();
                            }
                            //bedehkar ,  bestankar
                            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bedehkar".ToString())
                            {
                                // Changing a DataGridView's CurrentCell ends the edit in progress,
                                // so a value still being typed is committed before the rows are
                                // read. If the cell is in bedehkar, it moves to bestankar here,
                                // and the next check then moves it back to bedehkar.
                                grid1.CurrentCell = grid1["bestankar", grid1.CurrentCell.RowIndex];
                            }
                            // Runs after the check above, so it also fires when that check has
                            // just moved the cell. Trace: starting in bestankar, the cell ends in
                            // bedehkar; starting in bedehkar, it goes bestankar and then bedehkar.
                            // Starting in any other column, the cell is not moved.
                            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bestankar".ToString())
                            {
                                grid1.CurrentCell = grid1["bedehkar", grid1.CurrentCell.RowIndex];
                            }
                            // Second date check. It shows a message and focuses the calendar but
                            // does not return, so the block below runs either way.
                            if (calendar2.GetDate() == string.Empty)
                            {
                                MessageBox.Show("کاربر گرامی ، لطفا تاریخ سند را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                calendar2.Focus();
                            }
                            {
                                // Turns false when any row fails any of the three checks. All rows
                                // are still scanned, so each list gets every offending row.
                                bool okOrNo = true;
                                // These lists hold 1-based row numbers for the messages. They are
                                // ArrayLists, so the items are boxed ints that are joined into
                                // text by string concatenation.
                                ArrayList codingErrorRows = new ArrayList();
                                ArrayList descriptionErrorRows = new ArrayList();
                                ArrayList amountErrorRows = new ArrayList();
                                // Count - 1 leaves out the final grid row. The same bound is used
                                // for the totals loop, the new-document insert loop and the first
                                // edit loop.
                                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                {
                                    if (grid1["bedehkar", i].Tag == null)
                                    {
                                        grid1["bedehkar", i].Tag = "0";
                                        grid1["bedehkar", i].Value = "0";
                                    }
                                    if (grid1["bestankar", i].Tag == null)
                                    {
                                        grid1["bestankar", i].Tag = "0";
                                        grid1["bestankar", i].Value = "0";
                                    }
                                    // The row's six account codes come from the Tags of kol, moeen
                                    // and tafsili1 to tafsili4. Convert.ToInt64 turns a null Tag
                                    // into 0 before CheckCodesAreOK sees it. Only the else branch
                                    // acts.
                                    if (Public.Class1.CheckCodesAreOK(Convert.ToInt64(grid1["kol", i].Tag), Convert.ToInt64(grid1["moeen", i].Tag), Convert.ToInt64(grid1["tafsili1", i].Tag), Convert.ToInt64(grid1["tafsili2", i].Tag), Convert.ToInt64(grid1["tafsili3", i].Tag),Convert.ToInt64(grid1["tafsili4",i].Tag)))
                                    {
                                        
                                    }
                                    else
                                    {
                                        // i + 1 turns the zero-based index into the row number the
                                        // user sees. Grid row 0 is reported as 1.
                                        codingErrorRows.Add(i + 1);
                                        okOrNo = false;
                                    }


                                    // A null description is replaced by an empty string so that
                                    // ToString below and the later Trim calls in the insert and
                                    // update code do not throw. The empty value is still reported
                                    // as an error.
                                    if (grid1["description", i].Value == null)
                                    {
                                        grid1["description", i].Value = string.Empty;
                                    }
                                    if (grid1["description", i].Value.ToString() == string.Empty)
                                    {
                                        descriptionErrorRows.Add(i + 1);
                                        okOrNo = false;//اشتباهه
                                    }


                                    // The amounts are compared as strings, so only a Tag whose
                                    // text is exactly "0" counts as zero. A row is flagged only
                                    // when both bedehkar and bestankar are "0".
                                    if (grid1["bedehkar", i].Tag.ToString() == "0" && grid1["bestankar", i].Tag.ToString() == "0")
                                    {
                                        amountErrorRows.Add(i + 1);
                                        okOrNo = false;
                                    }
                                }
                                //اگر خطائی وجود داشت
                                if (!okOrNo)
                                {
                                    string errorMessage;
                                    // Each error kind gets its own message box, so up to three
                                    // boxes can appear in turn. Every number is followed by the
                                    // joining word, so rows 2 and 5 give " 2 و  5 و " between the
                                    // fixed prefix and suffix texts.
                                    if (codingErrorRows.Count > 0)
                                    {
                                        errorMessage = "کاربر گرامی کدینگ حسابداری در خط های ";

                                        for (int i = 0; i < codingErrorRows.Count; i++)
                                        {
                                            errorMessage += " " + codingErrorRows[i] + " و ";
                                        }
                                        errorMessage += " اشتباه می باشند";
                                        MessageBox.Show(errorMessage, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    if (descriptionErrorRows.Count > 0)
                                    {
                                        errorMessage = "کاربر گرامی شرح در خط های ";
                                        for (int i = 0; i < descriptionErrorRows.Count; i++)
                                        {
                                            errorMessage += " " + descriptionErrorRows[i] + " و ";
                                        }
                                        errorMessage += " خالی می باشند";
                                        MessageBox.Show(errorMessage, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    if (amountErrorRows.Count > 0)
                                    {
                                        errorMessage = "کاربر گرامی مبلغ بدهکار و بستانکار در خط های ";
                                        for (int i = 0; i < amountErrorRows.Count; i++)
                                        {
                                            errorMessage += " " + amountErrorRows[i] + " و ";
                                        }
                                        errorMessage += " هر دو صفر وارد شده اند";
                                        MessageBox.Show(errorMessage, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    // Returns after reporting, so nothing is written when any row
                                    // failed. dontDoAnything is not set on this path.
                                    return;
                                }

                                // sum_bedBes totals the bedehkar Tags and sum_bedBes_ totals the
                                // bestankar Tags. Comparing the two decides whether the comboBox1
                                // choice is used for the status or whether status 1 is forced.
                                double sum_bedBes = 0;
                                double sum_bedBes_ = 0;
                                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                {
                                    // The totals use the Tags, which hold the amounts validated
                                    // above, not the displayed Values.
                                    sum_bedBes += Convert.ToDouble(grid1["bedehkar", i].Tag);
                                    sum_bedBes_ += Convert.ToDouble(grid1["bestankar", i].Tag);
                                }
                                // ---------------------------- ثبت سند جدید  
                                if (status == "new")
                                {
                                    // The new branch needs the "sanadHesabdarinew" permission.
                                    // Without it, only a message is shown and the edit block below
                                    // is checked next against the same status field.
                                    if (Public.Class1.HasAccessIUD("sanadHesabdarinew"))
                                    {
                                        //----------------------------------
                                        label11.Text = Public.Class1.maxNumber("mabna", "shheader", PublicVars.fpCode).ToString();
                                        // ------- ثبت گزارش
                                        DBManagement.MainDB.UsersHistory.Reset();
                                        // A UsersHistory record is filled and inserted before the
                                        // header. The log line holds the entered code, the mabna
                                        // number just placed in label11, the date and the trimmed
                                        // description of textBox1.
                                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت سند حسابداری" + " به شماره " + nTextBox1.SimpleText + " و شماره مبنای " + label11.Text.Trim() + " تاریخ " + calendar2.GetDate() + " شرح " + textBox1.Text.Trim();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "sanadHesabdari";
                                        // The history row is written first, so if a later insert
                                        // throws, the log entry is already in the database. The
                                        // catch block does not remove it.
                                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                        //---------------------
                                        DBManagement.MainDB.SHHeader.Reset();
                                        // The header carries three numbers. hesabdariCode is the
                                        // code the user typed, code is the result of
                                        // maxNumberWithFpCode for this fpCode, and mabna is the
                                        // number in label11 from maxNumber.
                                        DBManagement.MainDB.SHHeader.SHHeader_hesabdariCode = Convert.ToInt64(nTextBox1.SimpleText);
                                        DBManagement.MainDB.SHHeader.SHHeader_code = Public.Class1.maxNumberWithFpCode("code", "shheader", PublicVars.fpCode);
                                        DBManagement.MainDB.SHHeader.SHHeader_date = calendar2.GetDate();
                                        DBManagement.MainDB.SHHeader.SHHeader_time = Class1.GetCurrentTime();
                                        DBManagement.MainDB.SHHeader.SHHeader_mabna = Convert.ToInt64(label11.Text);
                                        // The header's shenavar text is built from the whole
                                        // shenavarTbl table. The same string is the fallback for
                                        // rows that have no shenavarText of their own.
                                        DBManagement.MainDB.SHHeader.SHHeader_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                        DBManagement.MainDB.SHHeader.SHHeader_description = textBox1.Text.Trim();
                                        // Balanced totals let comboBox1 pick the status: index 0
                                        // gives 1, 1 gives 2, 2 gives 3 and 3 gives 4. Unbalanced
                                        // totals always store 1. For example, 500 against 500 with
                                        // index 2 gives 3, while 500 against 450 gives 1.
                                        if (sum_bedBes == sum_bedBes_)
                                        {
                                            if (comboBox1.SelectedIndex == 0)
                                            {
                                                DBManagement.MainDB.SHHeader.SHHeader_status = 1;
                                            }
                                            if (comboBox1.SelectedIndex == 1)
                                            {
                                                DBManagement.MainDB.SHHeader.SHHeader_status = 2;//تائید نشده
                                            }
                                            if (comboBox1.SelectedIndex == 2)
                                            {
                                                DBManagement.MainDB.SHHeader.SHHeader_status = 3;//مالی
                                            }
                                            if (comboBox1.SelectedIndex == 3)
                                            {
                                                DBManagement.MainDB.SHHeader.SHHeader_status = 4;//بازرسی
                                            }
                                        }
                                        else
                                        {
                                            // Unbalanced totals ignore the combo box selection.
                                            DBManagement.MainDB.SHHeader.SHHeader_status = 1;
                                        }
                                        // Type 1 ties this header to the count query at the top
                                        // and to the type filter in the grid2 query below.
                                        DBManagement.MainDB.SHHeader.SHHeader_type = 1;
                                        DBManagement.MainDB.SHHeader.SHHeader_FPCode = Convert.ToInt32(PublicVars.fpCode);
                                        // The value returned by Insert becomes the headerPK of
                                        // every body row inserted below. It is also the key passed
                                        // to SaveImage and Print.
                                        anyMaxNumber = DBManagement.MainDB.SHHeader.Insert(PublicVars.publicConString);
                                        //---------------------

                                        dbt = new DataTable();

                                        //-------------------
                                        for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                        {
                                            // A null atf cell is written back as "" so that
                                            // ToString on the next lines does not throw.
                                            if (grid1["atf", i].Value == null)
                                            {
                                                grid1["atf", i].Value = "";
                                            }
                                            // Reset runs before each row because the shared SHBody
                                            // record is refilled for every row, and its shenavar
                                            // field is only assigned on some paths.
                                            DBManagement.MainDB.SHBody.Reset();
                                            DBManagement.MainDB.SHBody.SHBody_atf = grid1["atf", i].Value.ToString();
                                            DBManagement.MainDB.SHBody.SHBody_bedehkar = Convert.ToDouble(grid1["bedehkar", i].Tag);
                                            DBManagement.MainDB.SHBody.SHBody_bestankar = Convert.ToDouble(grid1["bestankar", i].Value);
                                            DBManagement.MainDB.SHBody.SHBody_description = grid1["description", i].Value.ToString().Trim();
                                            DBManagement.MainDB.SHBody.SHBody_headerPK = anyMaxNumber;
                                            // radif stores the zero-based grid position, so the
                                            // first row is saved with radif 0.
                                            DBManagement.MainDB.SHBody.SHBody_radif = i;
                                            DBManagement.MainDB.SHBody.SHBody_kol = Convert.ToInt64(grid1["kol", i].Tag);

                                            DBManagement.MainDB.SHBody.SHBody_moeen = Convert.ToInt64(grid1["moeen", i].Tag);

                                            // Each row gets the same status mapping as the header:
                                            // balanced totals follow comboBox1 (index 0 to 3 gives
                                            // 1 to 4), and unbalanced totals give 1.
                                            if (sum_bedBes == sum_bedBes_)
                                            {
                                                if (comboBox1.SelectedIndex == 0)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_status = 1;
                                                }
                                                if (comboBox1.SelectedIndex == 1)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_status = 2;//تائید نشده
                                                }
                                                if (comboBox1.SelectedIndex == 2)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_status = 3;//مالی
                                                }
                                                if (comboBox1.SelectedIndex == 3)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_status = 4;//بازرسی
                                                }
                                            }
                                            else
                                            {
                                                DBManagement.MainDB.SHBody.SHBody_status = 1;
                                            }

                                            DBManagement.MainDB.SHBody.SHBody_tafsili1 = Convert.ToInt64(grid1["tafsili1", i].Tag);
                                            DBManagement.MainDB.SHBody.SHBody_tafsili2 = Convert.ToInt64(grid1["tafsili2", i].Tag);
                                            DBManagement.MainDB.SHBody.SHBody_tafsili3 = Convert.ToInt64(grid1["tafsili3", i].Tag);
                                            DBManagement.MainDB.SHBody.SHBody_tafsili4 = Convert.ToInt64(grid1["tafsili4", i].Tag);
                                            //------------------------
                                            DBManagement.MainDB.SHBody.SHBody_type = 1;
                                            DBManagement.MainDB.SHBody.SHBody_FPCode = Convert.ToInt32(PublicVars.fpCode);
                                            // bedBes marks the side of the row by its bedehkar
                                            // Tag. A bedehkar of 0 gives 2, any other value gives
                                            // 1. For example, bedehkar 0 with bestankar 300 gives
                                            // 2, and bedehkar 300 gives 1.
                                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) == 0)
                                            {
                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 2;
                                            }
                                            else
                                            {
                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 1;
                                            }
                                            //-----------
                                            if (grid1["shenavarText",i].Value != null)
                                            {
                                                if (grid1["shenavarText", i].Value.ToString() != string.Empty)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = grid1["shenavarText", i].Value.ToString();
                                                }
                                            }
                                            else
                                            {
                                                if(shenavarTbl.Rows.Count > 0)
                                                {
                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                }
                                            }

                                            // One Insert per grid row, all under the header pk
                                            // returned earlier.
                                            DBManagement.MainDB.SHBody.Insert(PublicVars.publicConString);
                                        }
                                        // Images in imageTbl are stored against the new header pk
                                        // in "new" mode.
                                        Public.Class1.SaveImage(imageTbl, anyMaxNumber, "sanadhesabdari", PublicVars.fpCode, "new");

                                        // Tells the user the mabna number that was assigned, read
                                        // back from label11.
                                        MessageBox.Show("شماره مبنای این سند " + label11.Text.Trim() + " میباشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                        // The print prompt defaults to the second button (No) and
                                        // is right-aligned for the right-to-left message text.
                                        if (MessageBox.Show("آیا می خواهید این سند چاپ شود؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                        {
                                            dbt = new DataTable();
                                            // printQuantity for the current fpCode decides how
                                            // many copies are printed.
                                            dbt = DBManagement.MainAction.PublicSelect("select printQuantity from settingHesabdari where fpCode = " + PublicVars.fpCode);
                                            // With no settings row, one copy is printed.
                                            if (dbt.Rows.Count < 1)
                                            {
                                                Print(true, anyMaxNumber);
                                            }
                                            else
                                            {
                                                // With a settings row, printQuantity copies are
                                                // printed, so a value of 3 calls Print three times.
                                                // A value of 0 or less prints nothing.
                                                if (Convert.ToInt16(dbt.Rows[0]["printQuantity"]) > 0)
                                                {
                                                    // The loop bound is converted again on every pass,
                                                    // from the same row and column each time.
                                                    for (int word = 0; word < Convert.ToInt16(dbt.Rows[0]["printQuantity"]); word++)
                                                    {
                                                        Print(true, anyMaxNumber);
                                                    }
                                                }
                                            }
                                        }
                                        // The query is kept in the query field, and the edit
                                        // branch later reloads grid2 with it. It lists the type 1
                                        // headers of this fpCode whose status is at most shLevel,
                                        // sorted by code and then date.
                                        query = "SELECT SanadType.name AS typeName,shheader.mabna, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + PublicVars.fpCode + ") and shheader.status <= "+shLevel+" and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";
                                        grid2_Refresh(query);
                                        // PerformClick raises buttonX3's Click handler directly,
                                        // after grid2 has been reloaded.
                                        buttonX3.PerformClick();
                                        // dbt is either the empty table created before the insert
                                        // loop or the printQuantity table if the user chose to
                                        // print.
                                        dbt.Dispose();
                                    }
                                    else
                                    {
                                        // Without permission nothing is written for the new
                                        // document, and the log entry is not made.
                                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        //----------------------------------
                                    }
                                }
                                // ---------------------------- ویرایش سند
                                Int64 last_cell_ID = 0;
                                // The edit path is checked after the new path, against the same
                                // status field.
                                if (status == "edit")
                                {
                                    // Editing needs the "sanadHesabdariEdit" permission. The UI
                                    // reset after this if/else runs whether or not it is granted.
                                    if (Public.Class1.HasAccessIUD("sanadHesabdariEdit"))
                                    {

                                        //ابتدا حذف سطرهایی که در مرحله ویرایش حذف شده اند
                                        for (int i = 0; i < deletedRows.Count; i++)
                                        {
                                            // Rows removed from grid1 during editing are deleted
                                            // by the pk values collected in deletedRows. This
                                            // happens first, before the remaining rows are
                                            // renumbered.
                                            DBManagement.MainAction.PublicIUD("delete from shbody where pk = " + deletedRows[i] + " and fpCode = " + PublicVars.fpCode);
                                        }
                                        // Clearing the list prevents a later save from deleting
                                        // the same pks again.
                                        deletedRows.Clear();
                                        //ویرایش هدر سند
                                        Int64 status = 0;
                                        // این بررسی برای این است که بر حسب بدهکار و بستانکار بودن شرایط تائید سند را بسنجیم
                                        // در صورتی که جمع بدهکار و بستانکار برابر باشد تنظیمات اخذ شده به صورت دستی در غیر این صورت مالی
                                        if (sum_bedBes == sum_bedBes_)
                                        {
                                            // Here index 1 gives 2, index 2 gives 3 and index 3
                                            // gives 4. With balanced totals and index 0, none of
                                            // these branches run and status stays at its initial
                                            // 0.
                                            if (comboBox1.SelectedIndex == 1)
                                            {
                                                status = 2;//تائید نشده
                                            }
                                            if (comboBox1.SelectedIndex == 2)
                                            {
                                                status = 3;//مالی
                                            }
                                            if (comboBox1.SelectedIndex == 3)
                                            {
                                                status = 4;//بازرسی
                                            }
                                        }
                                        else
                                        {
                                            // Unbalanced totals give status 1 whatever the combo
                                            // box shows.
                                            status = 1;
                                        }

                                        //---------------------------------
                                        if (firstSanadCode == Convert.ToInt64(nTextBox1.SimpleText))
                                        {
                                            // ------- ثبت گزارش
                                            DBManagement.MainDB.UsersHistory.Reset();
                                            // When the code is unchanged, the edit is logged in
                                            // the same way as a new document, with the edit
                                            // description prefix.
                                            DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند حسابداری" + " به شماره " + nTextBox1.SimpleText + " و شماره مبنای " + label11.Text.Trim() + " تاریخ " + calendar2.GetDate() + " شرح " + textBox1.Text.Trim();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_source = "sanadHesabdari";
                                            // After logging, the header row whose pk is held in
                                            // nTextBox1.Tag is updated, with single quotes doubled
                                            // so the text fits inside its SQL literal. The images
                                            // are then saved in "edit" mode, and every body row of
                                            // that header is set to the new status before the row
                                            // loop runs.
                                            DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                            //---------------------

                                            DBManagement.MainAction.PublicIUD("update shheader set code = " + nTextBox1.SimpleText + ", description = '" + textBox1.Text.Trim().Replace("'", "''") + "',shenavar = '" + Public.Class1.MakeShenavarToString(shenavarTbl).Replace("'", "''") + "',date = '" + calendar2.GetDate() + "' , status = " + status + "  where pk = " + nTextBox1.Tag);
                                            //ذخیره عکس
                                            Public.Class1.SaveImage(imageTbl, Convert.ToInt64(nTextBox1.Tag), "sanadhesabdari", PublicVars.fpCode, "edit");
                                            //----------------------------------
                                            DBManagement.MainAction.PublicIUD("update shbody set status = " + status + " where headerpk = " + nTextBox1.Tag + " and fpCode = " + PublicVars.fpCode);
                                            //ویرایش بدن سند
                                            for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                            {
                                                // The edit cell marks rows changed in this session.
                                                // A value of "1" causes an insert or an update, a
                                                // null value only renumbers the row, and any other
                                                // value leaves the row untouched.
                                                if (grid1["edit", i].Value != null)
                                                {
                                                    if (grid1["edit", i].Value.ToString() == "1")//ویرایش شده
                                                    {
                                                        // A null pk means the row was added in this session
                                                        // and has no database row yet, so it is inserted
                                                        // rather than updated.
                                                        if (grid1["pk", i].Value == null)//سطر جدید
                                                        {
                                                            if (grid1["atf", i].Value == null)
                                                            {
                                                                grid1["atf", i].Value = "";
                                                            }
                                                            DBManagement.MainDB.SHBody.Reset();
                                                            DBManagement.MainDB.SHBody.SHBody_atf = grid1["atf", i].Value.ToString();
                                                            DBManagement.MainDB.SHBody.SHBody_bedehkar = Convert.ToDouble(grid1["bedehkar", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_bestankar = Convert.ToDouble(grid1["bestankar", i].Value);
                                                            DBManagement.MainDB.SHBody.SHBody_description = grid1["description", i].Value.ToString().Trim();
                                                            // New rows attach to the header pk kept in
                                                            // nTextBox1.Tag.
                                                            DBManagement.MainDB.SHBody.SHBody_headerPK = Convert.ToInt64(nTextBox1.Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_kol = Convert.ToInt64(grid1["kol", i].Tag);
                                                            // radif takes the row's current grid position, in
                                                            // step with the renumbering of the other rows.
                                                            DBManagement.MainDB.SHBody.SHBody_radif = i;
                                                            // Same precedence as in the new branch: a non-empty
                                                            // shenavarText, otherwise shenavarTbl only when the
                                                            // cell is null.
                                                            if (grid1["shenavarText", i].Value != null)
                                                            {
                                                                if (grid1["shenavarText", i].Value.ToString() != string.Empty)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = grid1["shenavarText", i].Value.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (shenavarTbl.Rows.Count > 0)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                }
                                                            }
                                                            DBManagement.MainDB.SHBody.SHBody_moeen = Convert.ToInt64(grid1["moeen", i].Tag);
                                                            // Balanced totals follow comboBox1 for indexes 1 to
                                                            // 3, and unbalanced totals give 1. The row-level
                                                            // update at the top already set every existing row
                                                            // to the status computed above.
                                                            if (sum_bedBes == sum_bedBes_)
                                                            {
                                                                if (comboBox1.SelectedIndex == 1)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 2;//تائید نشده
                                                                }
                                                                if (comboBox1.SelectedIndex == 2)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 3;//مالی
                                                                }
                                                                if (comboBox1.SelectedIndex == 3)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 4;//بازرسی
                                                                }
                                                            }
                                                            else
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_status = 1;
                                                            }
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili1 = Convert.ToInt64(grid1["tafsili1", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili2 = Convert.ToInt64(grid1["tafsili2", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili3 = Convert.ToInt64(grid1["tafsili3", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili4 = Convert.ToInt64(grid1["tafsili4", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_type = 1;
                                                            DBManagement.MainDB.SHBody.SHBody_FPCode = Convert.ToInt32(PublicVars.fpCode);

                                                            // A bedehkar of 0 gives bedBes 2, and anything else
                                                            // gives 1.
                                                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) == 0)
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 2;
                                                            }
                                                            else
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 1;
                                                            }
                                                            //----
                                                            DBManagement.MainDB.SHBody.Insert(PublicVars.publicConString);
                                                        }
                                                        else//سطر اقلام قبل
                                                        {
                                                            // An existing row is rewritten in one UPDATE by its
                                                            // pk, with bedBes worked out first from the bedehkar
                                                            // Tag.
                                                            int bedBes = 0;
                                                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) == 0)
                                                            {
                                                                bedBes = 2;
                                                            }
                                                            else
                                                            {
                                                                bedBes = 1;
                                                            }
                                                            // Unlike the insert path, a non-null but empty
                                                            // shenavarText also falls back to shenavarTbl. The
                                                            // value stays empty only when shenavarTbl has no
                                                            // rows.
                                                            string shenavarText = string.Empty;
                                                            if (grid1["shenavarText", i].Value != null)
                                                            {
                                                                if (grid1["shenavarText", i].Value.ToString() != string.Empty)
                                                                {
                                                                    shenavarText = grid1["shenavarText", i].Value.ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (shenavarTbl.Rows.Count > 0)
                                                                    {
                                                                        shenavarText = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (shenavarTbl.Rows.Count > 0)
                                                                {
                                                                    shenavarText = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                }
                                                            }
                                                            // Numeric columns are joined unquoted from the grid
                                                            // Tags. Text columns are quoted with inner quotes
                                                            // doubled, and atf goes through Convert.ToString so
                                                            // a null cell becomes "". The fpCode condition
                                                            // limits the update to the current fpCode.
                                                            DBManagement.MainAction.PublicIUD(@"update shbody set shenavar = '" + shenavarText.Replace("'", "''") + "', radif = " + i + ", bedBes = "+bedBes+", status = " + status + ", kol =" + grid1["kol", i].Tag + " , moeen = " + grid1["moeen", i].Tag + " ,tafsili1 = " + grid1["tafsili1", i].Tag + " ,tafsili2 = " + grid1["tafsili2", i].Tag + ", tafsili3 = " + grid1["tafsili3", i].Tag + ", tafsili4 = " + grid1["tafsili4", i].Tag + " ,description = '" + grid1["description", i].Value.ToString().Trim().Replace("'", "''") + "', atf ='" + Convert.ToString(grid1["atf", i].Value).Replace("'", "''") + "',bedehkar = " + grid1["bedehkar", i].Tag + " ,bestankar = " + grid1["bestankar", i].Tag + " where pk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        }
                                                    }
                                                }
                                                else//سطر قبل بدون تغییر
                                                {
                                                    // An unedited row only gets its radif refreshed.
                                                    // This keeps the stored order in step with the grid
                                                    // after rows above it were deleted or inserted.
                                                    DBManagement.MainAction.PublicIUD("update shbody set radif = " + i + " where pk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                }
                                            }
                                            // The pk of the selected grid2 row is read before
                                            // grid2_Refresh runs, and it is later passed to Print.
                                            last_cell_ID = Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value);
                                            // grid2 is reloaded with the query held in the query
                                            // field.
                                            grid2_Refresh(query);
                                        }
                                        else//اگر کد جدیدی تعریف شده است
                                        {
                                            dbt = new DataTable();
                                            // When the user changed the code, the new code must
                                            // not exist in shheader for this fpCode. No exclusion
                                            // is made for the document's own row.
                                            dbt = DBManagement.MainAction.PublicSelect("select code from shheader where code = " + nTextBox1.SimpleText + " and fpCode = " + PublicVars.fpCode);
                                            if (dbt.Rows.Count > 0)
                                            {
                                                MessageBox.Show("کاربر گرامی ، کد جدید سند که وارد کرده اید قبلا ثبت شده است لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                nTextBox1.Focus();
                                                // Returning here leaves the form in edit mode:
                                                // buttonX3, grid2 and grid1 are not reset and
                                                // dontDoAnything is not set. The deletions and
                                                // history steps done before this check stay in
                                                // effect.
                                                return;
                                            }
                                            //--------------------------------
                                            DBManagement.MainAction.PublicIUD(@"update shheader set status = " + status + ", code = " + nTextBox1.SimpleText + ", description = '" + textBox1.Text.Trim().Replace("'", "''") + "',shenavar = '" + Public.Class1.MakeShenavarToString(shenavarTbl).Replace("'", "''") + "',date = '" + calendar2.GetDate() + "' where pk = " + grid2["pk1", grid2.CurrentCell.RowIndex].Value + "");
                                            //ذخیره عکس
                                            Public.Class1.SaveImage(imageTbl, Convert.ToInt64(nTextBox1.Tag), "sanadhesabdari", PublicVars.fpCode, "edit");
                                            //----------------------------------
                                            DBManagement.MainAction.PublicIUD("update shbody set status = " + status + " where headerpk = " + nTextBox1.Tag + " and fpCode = " + PublicVars.fpCode);
                                            //ویرایش بدن سند
                                            for (int i = 0; i < grid1.Rows.Count; i++)
                                            {
                                                // The header is updated by the pk of the selected
                                                // grid2 row, images are saved against nTextBox1.Tag,
                                                // and all body rows get the new status. This loop
                                                // runs up to Rows.Count, and rows whose edit cell is
                                                // null get no radif update here.
                                                if (grid1["edit", i].Value != null)
                                                {
                                                    if (grid1["edit", i].Value.ToString() == "1")//ویرایش شده
                                                    {
                                                        // A null pk again means a row added in this session,
                                                        // so it is inserted.
                                                        if (grid1["pk", i].Value == null)//سطر جدید
                                                        {

                                                            if (grid1["atf", i].Value == null)
                                                            {
                                                                grid1["atf", i].Value = "";
                                                            }
                                                            DBManagement.MainDB.SHBody.Reset();
                                                            DBManagement.MainDB.SHBody.SHBody_atf = grid1["atf", i].Value.ToString();
                                                            DBManagement.MainDB.SHBody.SHBody_bedehkar = Convert.ToDouble(grid1["bedehkar", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_bestankar = Convert.ToDouble(grid1["bestankar", i].Value);
                                                            DBManagement.MainDB.SHBody.SHBody_description = grid1["description", i].Value.ToString().Trim();
                                                            DBManagement.MainDB.SHBody.SHBody_radif = i;
                                                            // New rows attach to nTextBox1.Tag, while the header
                                                            // update just above used the selected grid2 row's
                                                            // pk1.
                                                            DBManagement.MainDB.SHBody.SHBody_headerPK = Convert.ToInt64(nTextBox1.Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_kol = Convert.ToInt64(grid1["kol", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_moeen = Convert.ToInt64(grid1["moeen", i].Tag);
                                                            if (grid1["shenavarText", i].Value != null)
                                                            {
                                                                if (grid1["shenavarText", i].Value.ToString() != string.Empty)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = grid1["shenavarText", i].Value.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (shenavarTbl.Rows.Count > 0)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_shenavar = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                }
                                                            }
                                                            if (sum_bedBes == sum_bedBes_)
                                                            {
                                                                if (comboBox1.SelectedIndex == 1)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 2;//تائید نشده
                                                                }
                                                                if (comboBox1.SelectedIndex == 2)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 3;//مالی
                                                                }
                                                                if (comboBox1.SelectedIndex == 3)
                                                                {
                                                                    DBManagement.MainDB.SHBody.SHBody_status = 4;//بازرسی
                                                                }
                                                            }
                                                            else
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_status = 1;
                                                            }
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili1 = Convert.ToInt64(grid1["tafsili1", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili2 = Convert.ToInt64(grid1["tafsili2", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili3 = Convert.ToInt64(grid1["tafsili3", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_tafsili4 = Convert.ToInt64(grid1["tafsili4", i].Tag);
                                                            DBManagement.MainDB.SHBody.SHBody_type = 1;
                                                            DBManagement.MainDB.SHBody.SHBody_FPCode = Convert.ToInt32(PublicVars.fpCode);

                                                            if (Convert.ToDouble(grid1["bedehkar", i].Tag) == 0)
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 2;
                                                            }
                                                            else
                                                            {
                                                                DBManagement.MainDB.SHBody.SHBody_bedBes = 1;
                                                            }
                                                            DBManagement.MainDB.SHBody.Insert(PublicVars.publicConString);
                                                        }
                                                        else//سطر اقلام قبل
                                                        {
                                                            // Same fallback as the other update path:
                                                            // shenavarTbl is used when the cell is null or empty
                                                            // and that table has rows.
                                                            string shenavarText = string.Empty;
                                                            if (grid1["shenavarText", i].Value != null)
                                                            {
                                                                if (grid1["shenavarText", i].Value.ToString() != string.Empty)
                                                                {
                                                                    shenavarText = grid1["shenavarText", i].Value.ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (shenavarTbl.Rows.Count > 0)
                                                                    {
                                                                        shenavarText = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (shenavarTbl.Rows.Count > 0)
                                                                {
                                                                    shenavarText = Public.Class1.MakeShenavarToString(shenavarTbl);
                                                                }
                                                            }
                                                            // bedBes is computed inline: a bedehkar Tag of 0
                                                            // gives 2, otherwise 1. The description goes through
                                                            // Convert.ToString without Trim, so a null cell is
                                                            // written as "".
                                                            DBManagement.MainAction.PublicIUD(@"update shbody set shenavar = '" + shenavarText.Replace("'", "''") + "',  radif = " + i + ", bedBes = " + (Convert.ToDouble(grid1["bedehkar", i].Tag) == 0 ? 2 : 1) + ", status = " + status + ", kol =" + grid1["kol", i].Tag + " , moeen = " + grid1["moeen", i].Tag + " ,tafsili1 = " + grid1["tafsili1", i].Tag + " ,tafsili2 = " + grid1["tafsili2", i].Tag + ", tafsili3 = " + grid1["tafsili3", i].Tag + ", tafsili4 = " + grid1["tafsili4", i].Tag + " ,description = '" + Convert.ToString(grid1["description", i].Value).Replace("'", "''") + "', atf ='" + Convert.ToString(grid1["atf", i].Value).Replace("'", "''") + "',bedehkar = " + grid1["bedehkar", i].Tag + " ,bestankar = " + grid1["bestankar", i].Tag + " where pk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        }
                                                    }
                                                }
                                            }
                                            // Captured before the reload, for the print prompt
                                            // below.
                                            last_cell_ID = Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value);
                                            grid2_Refresh(query);
                                            // dbt here is the table from the code duplicate check
                                            // above.
                                            dbt.Dispose();
                                        }
                                        //----------------
                                        if (MessageBox.Show("آیا می خواهید این سند چاپ شود؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                        {
                                            // Same print flow as for a new document, but keyed by
                                            // the grid2 pk captured before the refresh.
                                            dbt = new DataTable();
                                            dbt = DBManagement.MainAction.PublicSelect("select printQuantity from settingHesabdari where fpCode = " + PublicVars.fpCode);
                                            if (dbt.Rows.Count < 1)
                                            {
                                                // With no printQuantity row, one copy is printed.
                                                Print(true, last_cell_ID);
                                            }
                                            else
                                            {
                                                if (Convert.ToInt16(dbt.Rows[0]["printQuantity"]) > 0)
                                                {
                                                    for (int word = 0; word < Convert.ToInt16(dbt.Rows[0]["printQuantity"]); word++)
                                                    {
                                                        Print(true, last_cell_ID);
                                                    }
                                                }
                                            }
                                            // Disposed only when printing was chosen. Otherwise
                                            // dbt keeps the last table it was given.
                                            dbt.Dispose();

                                        }
                                        //--------------
                                        buttonX1.Visible = false;
                                    }
                                    else
                                    {
                                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        //----------------------------------
                                    }
                                    // These resets run whether or not the edit permission was
                                    // granted. They leave edit mode, re-enable grid2, clear the
                                    // status field and empty grid1.
                                    buttonX3.Visible = false;
                                    grid2.Enabled = true;
                                    status = string.Empty;
                                    // Emptying grid1 drops all unsaved rows. The next document
                                    // must be loaded again before editing.
                                    grid1.Rows.Clear();//edit
                                }
                                //--------------------------
                            }
                        }
                    }
                }
                // Set after every path that does not return early or throw, including the paths
                // where the date was empty or out of range.
                dontDoAnything = true;//edit_true


            }
            catch (Exception ex)
            {
                // Any exception, such as a non-numeric code in Convert.ToInt64, is reported only
                // by its message. The catch does not undo any insert or update already run by this
                // method.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
