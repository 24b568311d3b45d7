/*
 * Holds the event handlers and helpers for a user control that lists one contact's statement rows
 * in grid1 and lets the user tick, hide, total and open them. A tick is kept in three places that
 * handlers try to keep in step: the row's "tik" cell and yellow or white back colour, the paired
 * lists selected and selected1 (pk and pk1 at the same index), and rows of
 * contactActionHistoryTiks keyed by fpCode, customerPK, source, sanadPK and sanadPK1. StartGetInfo
 * must run first, since it sets contactPK, the dates and hfName that other handlers read, fills
 * the grid through GetInfo and restores stored ticks. SQL is built by string concatenation, with
 * SqlText and SqlNumber shaping the values put into it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Public;
using Public.DBManagement;
using DBManagement = Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each quote, e.g. O'Neil
        /// becomes O''Neil; Convert.ToString turns null into an empty string.
        /// </summary>
        static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Emits a value as a SQL number only if it parses as a long, otherwise the literal NULL:
        /// "42" gives 42, while "4.5", "" or null give NULL, and under standard SQL comparison "=
        /// NULL" matches no row, so such a delete removes nothing.
        /// </summary>
        static string SqlNumber(object value)
        {
            long number;
            return long.TryParse(Convert.ToString(value), out number) ? number.ToString() : "NULL";
        }

        #region buttonX1_Click
        /// <summary>
        /// After a Yes answer, clears every tick of this contact from the table, the grid and the
        /// selected lists, then writes one UsersHistory entry. Any exception is swallowed, so a
        /// failure midway leaves the grid and table partly cleared with no message.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید همه انتخاب شده ها را از حالت انتخاب در بیاورید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    // This first delete goes by customerPK and so also removes stored ticks whose
                    // rows are not loaded in the grid; the per-row delete below then matches by
                    // source and sanadPK.
                    DBManagement.MainAction.PublicIUD("delete from contactActionHistorytiks where fpCode = " + PublicVars.fpCode + " and customerPK = " + SqlNumber(contactPK));
                    for (int q = 0; q < grid1.Rows.Count; q++)
                    {
                        grid1["tik", q].Value = false;
                        grid1.Rows[q].DefaultCellStyle.BackColor = Color.White;
                        DBManagement.MainAction.PublicIUD("delete from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and source = '" + SqlText(grid1["source", q].Value) + "' and sanadPK = " + SqlNumber(grid1["pk", q].Value));
                        // Walks the lists backwards so RemoveAt does not shift entries that are
                        // still to be checked; only pk is compared, so every pair with that pk
                        // goes, whatever its pk1.
                        for (int i = selected.Count - 1; i >= 0; i--)
                        {
                            if (grid1["pk", q].Value.ToString() == selected[i].ToString())
                            {
                                selected.RemoveAt(i);
                                selected1.RemoveAt(i);
                            }
                        }
                    }

                    // The history entry carries the action text plus label6, which StartGetInfo
                    // fills with the contact's name and phone.
                    Public.DBManagement.MainDB.UsersHistory.Reset();
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "برداشتن تمام تیک ها در در صورتحساب اشخاص | " + label6.Text.Trim();
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "soorathesabashkhas";
                    Public.DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
            }
            catch
            { }
        }
        #endregion

        #region grid1_ColumnHeaderMouseClick
        /// <summary>
        /// Sorting by a header reorders the rows, and SetRowNo is then called on the new order.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRowNo();
        }
        #endregion

        #region grid1_ColumnWidthChanged
        /// <summary>
        /// Width changes are saved under hfName only while doChangeColWidth is true; this file sets
        /// it true in Load and in StartGetInfo after SetColsWidth has applied the saved widths.
        /// </summary>
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (doChangeColWidth == true)
            {
                Class1.SaveColsWidth(hfName, grid1);
            }
        }
        #endregion

        #region grid1_KeyDown
        /// <summary>
        /// Up on the first row moves focus to textBox1, Return opens the row's source, and Space
        /// toggles the current row's tick, then moves or hides it according to showMode.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {

                        // With no current cell this throws, which the surrounding catch absorbs.
                        if (grid1.CurrentCell.RowIndex == 0)
                        {
                            textBox1.Focus();
                        }
                    }
                }
                catch { }
            }

            if (e.KeyCode == Keys.Return)
            {
                GoToSource();
            }

            try
            {
                if (e.KeyCode == Keys.Space)
                {
                    // Space on a ticked row unticks it: white back colour, stored tick deleted,
                    // pair removed from the lists, totals recalculated.
                    if (Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value))
                    {
                        grid1["tik", grid1.CurrentCell.RowIndex].Value = false;
                        grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;

                        // A pk1 of "0" marks a row with no second key; the delete then matches
                        // source and sanadPK only, so it also removes stored ticks of other rows
                        // that share that pk.
                        if (grid1["pk1", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            DBManagement.MainAction.PublicIUD("delete from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and source = '" + SqlText(grid1["source", grid1.CurrentCell.RowIndex].Value) + "' and sanadPK = " + SqlNumber(grid1["pk", grid1.CurrentCell.RowIndex].Value) + " and sanadPK1 = " + SqlNumber(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                        }
                        else
                        {
                            DBManagement.MainAction.PublicIUD("delete from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and source = '" + SqlText(grid1["source", grid1.CurrentCell.RowIndex].Value) + "' and sanadPK = " + SqlNumber(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                        }

                        // Removes the matching entry from both lists at the same index so selected
                        // and selected1 stay paired.
                        for (int i = 0; i < selected.Count; i++)
                        {
                            if (grid1["pk1", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() == selected[i].ToString() && grid1["pk1", grid1.CurrentCell.RowIndex].Value.ToString() == selected1[i].ToString())
                                {
                                    selected.RemoveAt(i);
                                    selected1.RemoveAt(i);
                                }
                            }
                            else
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() == selected[i].ToString())
                                {
                                    selected.RemoveAt(i);
                                    selected1.RemoveAt(i);
                                }
                            }


                        }
                        CalcSelectedItems();

                    }
                    else
                    {
                        // Space on an unticked row ticks it and stores one tick row; sanadPK1 is
                        // only set when pk1 is not "0".
                        grid1["tik", grid1.CurrentCell.RowIndex].Value = true;
                        grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;

                        Public.DBManagement.MainDB.ContactActionHistoryTiks.Reset();
                        Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_customerPK = Convert.ToInt64(contactPK);
                        Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_fpCode = PublicVars.fpCode;
                        if (grid1["PK1", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK1 = Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value);
                        }
                        Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_source = grid1["source", grid1.CurrentCell.RowIndex].Value.ToString();
                        Public.DBManagement.MainDB.ContactActionHistoryTiks.Insert(PublicVars.publicConString);

                        // pk and pk1 are appended together so their indexes in selected and
                        // selected1 stay aligned.
                        selected.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        selected1.Add(grid1["pk1", grid1.CurrentCell.RowIndex].Value);

                        CalcSelectedItems();

                    }

                    // In "hide" mode the toggled row is hidden, and the current cell is moved away
                    // first because a DataGridView cannot hide the row that holds the current
                    // cell.
                    if (showMode == "hide")
                    {
                        int k = 0;
                        int currentIndex = grid1.CurrentCell.RowIndex;
                        if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                        {
                            grid1.CurrentCell = grid1[2, grid1.CurrentCell.RowIndex];
                        }
                        else
                        {
                            // Counts forward k rows until a visible one is found; if none follows,
                            // the index runs past the end and the exception is caught by the outer
                            // handler, leaving the row shown.
                            do
                            {
                                k++;
                            }
                            while (!grid1.Rows[grid1.CurrentCell.RowIndex + k].Visible);

                            if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                            {
                                grid1.CurrentCell = grid1[2, grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1[1, grid1.CurrentCell.RowIndex + k];
                            }
                        }

                        grid1.Rows[currentIndex].Visible = false;
                    }
                    else
                    {
                        // Outside "hide" mode the cursor steps down one row to column 1, or on the
                        // last row stays put in column 2; errors here are ignored.
                        try
                        {
                            if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                            {
                                grid1.CurrentCell = grid1[2, grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1[1, grid1.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {
                            
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region grid1_MouseDoubleClick
        /// <summary>
        /// Double-click opens the row's source, like Return in grid1_KeyDown.
        /// </summary>
        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GoToSource();
        }
        #endregion

        #region SoorathesabAshkhas_Load
        /// <summary>
        /// Turns on width saving once the control loads.
        /// </summary>
        private void SoorathesabAshkhas_Load(object sender, EventArgs e)
        {
            doChangeColWidth = true;
        }
        #endregion


        #region SetColsWidth
        /// <summary>
        /// Applies saved widths: each stored (colName, size) row for hfName and this grid is
        /// matched by name to a column; names with no column are ignored. For example colName
        /// "bedehkar" with size 120 sets that column to 120; Convert.ToInt16 throws for sizes above
        /// 32767.
        /// </summary>
        void SetColsWidth()
        {
            DataTable dt = new DataTable();

            dt = Class1.GetColsWidth(hfName, grid1.Name);

            for (int x = 0; x < dt.Rows.Count; x++)
            {
                for (int index = 0; index < grid1.Columns.Count; index++)
                {
                    if (grid1.Columns[index].Name == dt.Rows[x]["colName"].ToString())
                    {
                        grid1.Columns[grid1.Columns[index].Name].Width = Convert.ToInt16(dt.Rows[x]["size"]);
                    }
                }
            }

            dt.Dispose();
        }
        #endregion

        #region GetCurrentContactPK
        /// <summary>
        /// Gives the contact key last passed to StartGetInfo, kept as a string.
        /// </summary>
        public string GetCurrentContactPK()
        {
            return contactPK;
        }
        #endregion

        #region StartGetInfo
        /// <summary>
        /// Loads the statement for contact cPK between fDate and sDate for the host form
        /// hostFormName, then restores and rewrites the stored ticks; the order below matters, as
        /// noted.
        /// </summary>
        public void StartGetInfo(string cPK, string fDate, string sDate, string hostFormName)
        {
            // Keeps a positive viewMode set earlier and otherwise uses 2.
            if (viewMode > 0)
            {

            }
            else
            {
                viewMode = 2;
            }
            contactPK = cPK;
            this.firstDate = fDate;
            this.secondDate = sDate;
            hfName = hostFormName;

            DataTable dt = new DataTable();

            // Reads the per-user, per-fpCode cheque-number flag before GetInfo fills the grid: "1"
            // checks showCheques, any other val unchecks it, and no row leaves it unchanged.
            dt = DBManagement.MainAction.PublicSelect("select * from CustomVariables where variable = 'showchequenumberinsoorathesab' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);

            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["val"].ToString() == "1")
                {
                    showCheques.Checked = true;
                }
                else
                {
                    showCheques.Checked = false;
                }
            }

            // In CRM-only mode toolStripButton13 is hidden.
            if (Class1.JustIsCRM())
            {
                toolStripButton13.Visible = false;
            }

            // The grid is filled first, then saved widths applied, and only then is width saving
            // enabled, so the widths being applied are not written straight back.
            GetInfo();
            SetColsWidth();
            doChangeColWidth = true;
            // Trim drops the separating space when the phone part is empty.
            label6.Text = (Class1.GetCustomerName(Convert.ToInt64(contactPK)) + " " + Class1.GetCustomerTel(Convert.ToInt64(contactPK))).Trim();

            DataTable dt1 = new DataTable();

            // Reads the stored tick pairs for this contact so they can be matched against the
            // freshly loaded rows.
            dt1 = DBManagement.MainAction.PublicSelect("select sanadpk1,sanadpk from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and customerPK = " + SqlNumber(contactPK));
            // When nothing is stored, the selected lists are emptied so no earlier ticks are
            // matched against the new rows.
            if (dt1.Rows.Count < 1)
            {
                selected.Clear();
                selected1.Clear();
            }
            else
            {
                selected.Clear();
                selected1.Clear();

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    selected.Add(dt1.Rows[i]["sanadpk"]);
                    selected1.Add(dt1.Rows[i]["sanadpk1"]);
                }
            }

            // Reapplies ticks: a stored sanadpk1 of "0" ticks every row whose pk matches,
            // otherwise pk and pk1 must both match. E.g. (15, 0) ticks all rows with pk 15, (15,
            // 3) only the row with pk 15 and pk1 3; a DBNull sanadpk1 turns into "" and so must
            // equal pk1 exactly.
            if (selected.Count > 0)
            {
                for (int i = 0; i < selected.Count; i++)
                {
                    for (int j = 0; j < grid1.Rows.Count; j++)
                    {
                        if (selected1[i].ToString() != "0")
                        {
                            if (selected[i].ToString() == grid1["pk", j].Value.ToString() && selected1[i].ToString() == grid1["pk1", j].Value.ToString())
                            {
                                grid1["tik", j].Value = true;
                                grid1.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                            }
                        }
                        else
                        {
                            if (selected[i].ToString() == grid1["pk", j].Value.ToString())
                            {
                                grid1["tik", j].Value = true;
                                grid1.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                            }
                        }

                    }
                }
            }

            // The stored ticks are then deleted and rewritten from the grid, so the table keeps
            // only ticks that matched a loaded row; these inserts always set sanadPK1.
            DBManagement.MainAction.PublicIUD("delete from contactActionHistorytiks where fpCode = " + PublicVars.fpCode + " and customerPK = " + SqlNumber(contactPK));
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.Reset();
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_customerPK = Convert.ToInt64(contactPK);
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_fpCode = PublicVars.fpCode;
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK = Convert.ToInt64(grid1["pk", i].Value);
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK1 = Convert.ToInt64(grid1["pk1", i].Value);
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_source = grid1["source", i].Value.ToString();
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.Insert(PublicVars.publicConString);
                }
            }
            // SetShowMode runs after the ticks are in place.
            SetShowMode();
            dt.Dispose();
            dt1.Dispose();
        }
        #endregion

        /// <summary>
        /// Each key is passed to MainForm.CallHotWideKey; Ctrl+P clicks toolStripButton3 and Ctrl+E
        /// clicks toolStripButton5.
        /// </summary>
        private void SoorathesabAshkhas_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.P && e.Control)
            {
                toolStripButton3.PerformClick();
            }

            if (e.KeyCode == Keys.E && e.Control)
            {
                toolStripButton5.PerformClick();
            }
        }

        /// <summary>
        /// Calls PrintA4 with the arguments "print", "" and "excel".
        /// </summary>
        private void toolStripButton3_ButtonClick(object sender, EventArgs e)
        {
            PrintA4("print", "", "excel");
        }



        /// <summary>
        /// Ticks every row, colours it yellow and stores one tick row per grid row with customerPK,
        /// fpCode, sanadPK and source, without sanadPK1.
        /// </summary>
        private void همهراتیکبزنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1["tik", i].Value = true;
                Public.DBManagement.MainDB.ContactActionHistoryTiks.Reset();
                Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_customerPK = Convert.ToInt64(contactPK);
                Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_fpCode = PublicVars.fpCode;
                Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK = Convert.ToInt64(grid1["pk", i].Value);
                Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_source = grid1["source", i].Value.ToString();
                Public.DBManagement.MainDB.ContactActionHistoryTiks.Insert(PublicVars.publicConString);
                grid1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Unticks every row, colours it white and deletes its stored tick by source and sanadPK.
        /// </summary>
        private void همهتیکهارابردارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1["tik", i].Value = false;
                DBManagement.MainAction.PublicIUD("delete from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and source = '" + SqlText(grid1["source", i].Value) + "' and sanadPK = " + SqlNumber(grid1["pk", i].Value));
                grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Inverts each row's tick, deleting or inserting the stored tick to match, as the two
        /// handlers above do.
        /// </summary>
        private void تیکهاراجابجاکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    grid1["tik", i].Value = false;
                    DBManagement.MainAction.PublicIUD("delete from contactActionHistoryTiks where fpCode = " + PublicVars.fpCode + " and source = '" + SqlText(grid1["source", i].Value) + "' and sanadPK = " + SqlNumber(grid1["pk", i].Value));
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                else
                {
                    grid1["tik", i].Value = true;
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.Reset();
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_customerPK = Convert.ToInt64(contactPK);
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_fpCode = PublicVars.fpCode;
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_sanadPK = Convert.ToInt64(grid1["pk", i].Value);
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.ContactActionHistoryTiks_source = grid1["source", i].Value.ToString();
                    Public.DBManagement.MainDB.ContactActionHistoryTiks.Insert(PublicVars.publicConString);
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Sums the Tag of the bedehkar cell of ticked rows, not the shown Value; a null Tag adds
        /// 0. Tags 1500 and 2500 on two ticked rows give 4000, shown through Class1.money.
        /// </summary>
        private void جمعبدهکارهایانتخابشدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double t = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1.Rows[i].Cells["tik"].Value))
                {
                    t += Convert.ToDouble(grid1["bedehkar", i].Tag);
                }
            }

            MessageBox.Show("جمع بدهکارهای انتخاب شده : " + Class1.money(t.ToString()), "نتیجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        /// <summary>
        /// Same sum as the handler above, over the bestankar cell Tags.
        /// </summary>
        private void جمعبستانکارهایانتخابشدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double t = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1.Rows[i].Cells["tik"].Value))
                {
                    t += Convert.ToDouble(grid1["bestankar", i].Tag);
                }
            }

            MessageBox.Show("جمع بستانکارهای انتخاب شده : " + Class1.money(t.ToString()), "نتیجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        /// <summary>
        /// Makes every row visible again, undoing any of the hiding handlers.
        /// </summary>
        private void همهخطوطرانشانبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1.Rows[i].Visible = true;
            }
        }

        /// <summary>
        /// Hides each row whose bedehkar Tag is above zero; a null Tag counts as 0 and keeps the
        /// row.
        /// </summary>
        private void خطوطبدهکاررامخفیکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToDouble(grid1["bedehkar", i].Tag) > 0)
                {
                    grid1.Rows[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides each row whose bestankar Tag is above zero.
        /// </summary>
        private void خطوطبستانکاررامخفیکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToDouble(grid1["bestankar", i].Tag) > 0)
                {
                    grid1.Rows[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows again the rows whose bedehkar Tag is above zero, leaving other hidden rows hidden.
        /// </summary>
        private void خطوطبدهکاررانشانبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToDouble(grid1["bedehkar", i].Tag) > 0)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Shows the contact's result from Class1.SZCustomer in label3: zero clears the text, a
        /// positive amount is written in green, a negative one in red with its sign kept in the
        /// money string.
        /// </summary>
        private void sz()
        {
            double t = Class1.SZCustomer(Convert.ToInt64(contactPK));
            if ((t == 0))
            {
                label3.Text = "";
            }

            if ((t > 0))
            {
                label3.Text = "این مشتری مبلغ " + Class1.money(System.Convert.ToString(t)) + "  به ما سود داده است";
                label3.ForeColor = Color.Green;
            }

            if ((t < 0))
            {
                label3.Text = "این مشتری مبلغ " + Class1.money(System.Convert.ToString(t)) + "  به ما ضرر داده است";
                label3.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// The button's Checked state records whether rows with source "pishfactorforoosh" are
        /// shown; the handler hides or shows those rows, matching case-insensitively, and flips
        /// Checked itself.
        /// </summary>
        private void pishfactorShowBtn_Click(object sender, EventArgs e)
        {
            if (pishfactorShowBtn.Checked)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1["source", i].Value.ToString().ToLower() == "pishfactorforoosh")
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }

                pishfactorShowBtn.Checked = false;
            }
            else
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1["source", i].Value.ToString().ToLower() == "pishfactorforoosh")
                    {
                        grid1.Rows[i].Visible = true;
                    }
                }

                pishfactorShowBtn.Checked = true;
            }

        }

        /// <summary>
        /// Same toggle as above for rows whose source is "order".
        /// </summary>
        private void orderShowBtn_Click(object sender, EventArgs e)
        {
            if (orderShowBtn.Checked)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1["source", i].Value.ToString().ToLower() == "order")
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }

                orderShowBtn.Checked = false;
            }
            else
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1["source", i].Value.ToString().ToLower() == "order")
                    {
                        grid1.Rows[i].Visible = true;
                    }
                }

                orderShowBtn.Checked = true;
            }
        }

        /// <summary>
        /// Opens the cheque-status dialog for this contact modally and disposes it on close.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Reports.khazaneh.ChequesStatus Frm = new Reports.khazaneh.ChequesStatus(Convert.ToInt64(contactPK));
            Frm.ShowDialog();
            Frm.Dispose();
        }

        /// <summary>
        /// Flips showCheques, stores "0" or "1" for this user and fpCode in CustomVariables,
        /// inserting the row if absent and updating it otherwise, then reloads the grid with
        /// GetInfo; StartGetInfo reads the same flag next time.
        /// </summary>
        private void showCheques_Click(object sender, EventArgs e)
        {
            if (showCheques.Checked)
            {
                showCheques.Checked = false;

                DataTable dt = new DataTable();

                dt = DBManagement.MainAction.PublicSelect("select * from CustomVariables where variable = 'showchequenumberinsoorathesab' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    DBManagement.MainDB.CustomVariables.Reset();
                    DBManagement.MainDB.CustomVariables.CustomVariables_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.CustomVariables.CustomVariables_val = "0";
                    DBManagement.MainDB.CustomVariables.CustomVariables_userPK = PublicVars.userPK;
                    DBManagement.MainDB.CustomVariables.CustomVariables_variable = "showchequenumberinsoorathesab";
                    DBManagement.MainDB.CustomVariables.Insert(PublicVars.publicConString);
                }
                else
                {
                    DBManagement.MainAction.PublicIUD("update CustomVariables set val = '0' where variable = 'showchequenumberinsoorathesab' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);
                }

                dt.Dispose();
            }
            else
            {
                showCheques.Checked = true;

                DataTable dt = new DataTable();

                dt = DBManagement.MainAction.PublicSelect("select * from CustomVariables where variable = 'showchequenumberinsoorathesab' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    DBManagement.MainDB.CustomVariables.Reset();
                    DBManagement.MainDB.CustomVariables.CustomVariables_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.CustomVariables.CustomVariables_val = "1";
                    DBManagement.MainDB.CustomVariables.CustomVariables_userPK = PublicVars.userPK;
                    DBManagement.MainDB.CustomVariables.CustomVariables_variable = "showchequenumberinsoorathesab";
                    DBManagement.MainDB.CustomVariables.Insert(PublicVars.publicConString);
                }
                else
                {
                    DBManagement.MainAction.PublicIUD("update CustomVariables set val = '1' where variable = 'showchequenumberinsoorathesab' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);
                }

                dt.Dispose();
            }

            GetInfo();
        }
    }
}
