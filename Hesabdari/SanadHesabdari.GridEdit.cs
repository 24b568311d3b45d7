/*
 * Backs the accounting document form's two grids: grid2 lists document headers and grid1 holds the
 * lines of the open document. Most menu handlers build one SELECT over SHHeader joined to
 * SanadType, filtered by the current fpCode and a single type code, store it in the shared query
 * field and pass it to grid2_Refresh. Money entry in grid1's bedehkar and bestankar columns runs
 * through key handlers that grid1_EditingControlShowing attaches to each editing TextBox. Those
 * handlers keep raw digits in a cell's Tag and the text from Public.Class1.money in its Value. The
 * radif column is renumbered when rows are added or a header is clicked, except while
 * isLoadingSanad is set, and clicking a grid2 row loads that document through getInfo and sets the
 * shared status field to "edit".
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {

        /// <summary>
        /// Lists type 57 documents in grid2. Like the next handler, and unlike most type filters
        /// here, it also keeps only headers whose status is at or below shLevel, so documents past
        /// that level do not appear.
        /// </summary>
        private void ثبتسریعحسابToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every single-type listing in this file uses this same column list, so grid2 receives
            // the same columns whatever filter is chosen. SHHeader.code comes back twice, as
            // sanadCode and as code, and SanadType's pk and code come back as Expr1 and Expr2.
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.status <= " + shLevel
                + " and shheader.type = 57 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Same listing as the handler above but for type 56, also capped by shLevel.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.status <= " + shLevel
                + " and shheader.type = 56 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 58 listing with no status cap, so headers of every status for the current fpCode
        /// are shown.
        /// </summary>
        private void اجرتتکنسینتعمیرگاهخودروToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode
                + ") and shheader.type = 58 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 59 listing, with no status cap.
        /// </summary>
        private void پورسانتویزیتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode
                + ") and shheader.type = 59 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Opens the image dialog only while status is "new" or "edit". In any other status the
        /// click does nothing.
        /// </summary>
        private void toolStripButton24_Click(object sender, EventArgs e)
        {
            if (status == "new")
            {
                Public.ImageList f = new Public.ImageList("sanadhesabdari");
                // Public.ImageList.tbl is static, so it is assigned before RefreshData to make the
                // dialog read this form's imageTbl. The dialog is disposed once ShowDialog
                // returns.
                Public.ImageList.tbl = imageTbl;
                f.RefreshData();
                f.ShowDialog();
                f.Dispose();
            }
            if (status == "edit")
            {
                Public.ImageList f = new Public.ImageList("sanadhesabdari");
                Public.ImageList.tbl = imageTbl;
                f.RefreshData();
                f.ShowDialog();
                f.Dispose();
            }
        }

        /// <summary>
        /// Type 60 listing, with no status cap.
        /// </summary>
        private void برگشتخدماتتعمیرگاهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode
                + ") and shheader.type = 60 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 61 listing, with no status cap.
        /// </summary>
        private void اجرتتکنسینبرگشتخدماتتعمیرگاهخودروToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode
                + ") and shheader.type = 61 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 62 listing, with no status cap.
        /// </summary>
        private void تخفیفاتطرحتعمیرگاهخودروToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode
                + ") and shheader.type = 62 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// This handler and the five after it each list one type, 49 through 54 in file order, all
        /// without a status cap.
        /// </summary>
        private void هزینهرویکلفاکتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 49 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void هزینهرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 50 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void هزینهرویکلفاکتورToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 51 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void هزینهرویکلفاکتورToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 52 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void هزینهرویکلفاکتوردریافتامانیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 53 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void هزینهرویکلفاکتورپرداختامانیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 54 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Opens AsnadList as a modal dialog. The handler returns only after that window closes.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            AsnadList frmAsnadList = new AsnadList();
            frmAsnadList.ShowDialog();
        }

        /// <summary>
        /// Runs when the date box loses focus and enforces the prior-date rule for the current
        /// fpCode.
        /// </summary>
        private void calendar2_Leave(object sender, EventArgs e)
        {
            DataTable pdUsersTbl = new DataTable();
            pdUsersTbl = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers"
                + " where fpCode = " + Public.PublicVars.fpCode);

            // No PrevDateUsers rows for this fpCode means no restriction, so the date is kept and
            // the control stays enabled.
            if (pdUsersTbl.Rows.Count == 0)
            {
                calendar2.Enabled = true;
            }
            else
            {
                // The Shamsi date from the control is converted to Gregorian and checked together
                // with userPK. A false result clears the date, so a user without permission cannot
                // leave a disallowed date in the box.
                if (!Public.Class1.UsrtCanModifyPreviousDate
                    (Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()),
                    Public.PublicVars.userPK))
                {
                    calendar2.ClearDate();
                }
            }
            pdUsersTbl.Dispose();
        }

        private void SanadHesabdari_SizeChanged(object sender, EventArgs e)
        {
            // Saves the size under the "sanadhesabdari" key on every SizeChanged event. A
            // drag-resize therefore writes it many times.
            Public.Class1.SaveFormSize("sanadhesabdari", this.Width, this.Height);
        }

        private void LTafsili4_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void toolStripButton25_Click(object sender, EventArgs e)
        {
            moveUp();
        }

        private void toolStripButton26_Click(object sender, EventArgs e)
        {
            moveDown();
        }

        /// <summary>
        /// Runs after each key in grid1's editing TextBox, because it is wired up in
        /// grid1_EditingControlShowing.
        /// </summary>
        void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // On any row but the first, a description cell is put back into edit mode.
            // BeginEdit(true) selects the cell's whole text.
            if (grid1.CurrentCell.RowIndex != 0)
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "description")
                {
                    grid1.BeginEdit(true);
                }
            }

            // For the two money columns, digit keys (as judged by IsNumber on the key name) and
            // key code 46 fall into the empty branch. Every other key sets e.Handled to false, so
            // the TextBox goes on processing it as usual.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bedehkar"
                || grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bestankar")
            {
                if (Public.Class1.IsNumber(e.KeyCode.ToString()) || (ushort)e.KeyCode == 46)
                {
                }
                else
                {
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// Money cells keep two values. Tag holds the raw digits as typed and Value holds the
        /// formatted text built from them by Public.Class1.money. Each key is appended to Tag
        /// (Backspace removes Tag's last digit) and Value is rebuilt from the whole of Tag, so the
        /// display never has to be parsed back. Any exception, such as from a missing current cell,
        /// is swallowed so typing never stops on an error.
        /// </summary>
        void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bedehkar")
                {
                    if (grid1["bedehkar", grid1.CurrentCell.RowIndex].Value != null)
                    {
                        // A cell showing "0" is reset, Tag and Value both, so the first typed
                        // digit replaces the zero. Typing 5 gives Tag "5", not "05".
                        if (grid1["bedehkar", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                        {
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = "";
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Value = "";
                        }
                    }

                    // With a null Tag no key is stored for this cell. In this method, the zero
                    // reset above is the only step that makes Tag non-null.
                    if (grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag != null)
                    {
                        // Key code 8 is Backspace. It is not appended to the buffer, so the stored
                        // digits never contain a control character; it drops the last digit instead.
                        if (e.KeyChar != 8)
                        {
                            // Tag is an object, so the concatenation turns any non-string Tag into
                            // text first. Tag "12" plus key '3' gives "123", and Value becomes
                            // money("123").
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag
                                = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag + e.KeyChar.ToString();
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Value
                                = Public.Class1.money(grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1.EndEdit();
                        }
                        else if (grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString() != "")
                        {
                            // For example, Tag "123" becomes "12", and Value becomes money("12").
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag
                                = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString().Remove(grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Value
                                = Public.Class1.money(grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                    grid1.EndEdit();
                }
            }
            catch
            {
            }

            // The bestankar block repeats the bedehkar logic in its own try. An exception in the
            // first block therefore does not stop this one from running.
            try
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bestankar")
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bestankar")
                    {
                        if (grid1["bestankar", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            // Same zero reset as for bedehkar: a "0" cell is emptied before the
                            // key is appended.
                            if (grid1["bestankar", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "";
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "";
                            }
                        }
                        // A null Tag again means the key is not stored.
                        if (grid1["bestankar", grid1.CurrentCell.RowIndex].Tag != null)
                        {
                            // Backspace is handled the same way as in the bedehkar block: it
                            // removes the last digit instead of being appended.
                            if (e.KeyChar != 8)
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag
                                    = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag + e.KeyChar.ToString();
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Value
                                    = Public.Class1.money(grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString());
                                grid1.EndEdit();
                            }
                            else if (grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString() != "")
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag
                                    = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString().Remove(grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Value
                                    = Public.Class1.money(grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                        }
                        grid1.EndEdit();


                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaches the money and description key handlers to grid1's TextBox editing control.
        /// </summary>
        private void grid1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // "as TextBox" yields null for editing controls of other kinds, which are left
                // without these handlers.
                var tb = e.Control as TextBox;
                if (tb != null)
                {
                    // DataGridView reuses its editing control across cells, so each handler is
                    // removed before it is added. Without the removal, every new edit would add
                    // another copy, and one key press would append its digit several times.
                    tb.KeyPress -= new KeyPressEventHandler(txt_KeyPress);
                    tb.KeyUp -= new KeyEventHandler(txt_KeyUp);
                    tb.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                    tb.KeyUp += new KeyEventHandler(txt_KeyUp);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records in wichCol which money column was entered last. Entering any other column leaves
        /// the earlier value unchanged.
        /// </summary>
        private void grid1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bedehkar")
            {
                wichCol = "bedehkar";
            }

            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bestankar")
            {
                wichCol = "bestankar";
            }

            try
            {
                // When the user enters an empty description cell on a row past the first, and the
                // row above has a description, a space keystroke is sent. The space starts editing
                // in that cell.
                if (e.RowIndex != 0)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "description")
                    {
                        // If the row above has a null description, ToString throws, the catch
                        // swallows it and no key is sent.
                        if (grid1["description", e.RowIndex - 1].Value.ToString() != string.Empty)
                        {
                            if (grid1["description", e.RowIndex].Value == null)
                            {
                                System.Windows.Forms.SendKeys.Send(" ");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the current row's shenavarText and sets its edit cell to "1". It also resets the
        /// shenavar cell's background to white.
        /// </summary>
        private void حذفشناوراینسطرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid1["shenavarText", grid1.CurrentCell.RowIndex].Value = string.Empty;
            grid1["edit", grid1.CurrentCell.RowIndex].Value = "1";
            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["shenavar"].Style.BackColor = Color.White;
        }

        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Pressing numeric-keypad plus in a money cell multiplies the entry by 1000: Tag "25"
        /// becomes "25000" and Value is rebuilt from it.
        /// </summary>
        private void SanadHesabdari_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Add)
            {
                try
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bedehkar")
                    {
                        // The chained assignments all store the same string, Tag + "000". A null
                        // Tag concatenates as empty, giving "000".
                        grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag
                        = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag
                        = grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag + "000";

                        grid1["bedehkar", grid1.CurrentCell.RowIndex].Value
                           = Public.Class1.money(grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag.ToString());
                        grid1.EndEdit();
                    }

                    // Same step for the credit column, with the same null-Tag result.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bestankar")
                    {
                        grid1["bestankar", grid1.CurrentCell.RowIndex].Tag
                        = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag
                        = grid1["bestankar", grid1.CurrentCell.RowIndex].Tag + "000";

                        grid1["bestankar", grid1.CurrentCell.RowIndex].Value
                           = Public.Class1.money(grid1["bestankar", grid1.CurrentCell.RowIndex].Tag.ToString());
                        grid1.EndEdit();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Type 64 listing, with no status cap.
        /// </summary>
        private void تولیدToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
                + Public.PublicVars.fpCode + ") and shheader.type = 64 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Prints the document under grid2's current row, identified by its pk1 cell, through Print
        /// with false as the first argument.
        /// </summary>
        private void چاپToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Print(false, Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value));
        }

        /// <summary>
        /// Opens print-layout customization for the "SanadHesabdari1" layout, using the
        /// SHPrintPortrate.mrt template in the print\hesabdari folder under the application's
        /// startup path.
        /// </summary>
        private void شخصیسازیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Public.PrintCustomize.PCMain2 f = new Public.PrintCustomize.PCMain2
                ("SanadHesabdari", "SanadHesabdari1", Application.StartupPath + @"\print\hesabdari\", "SHPrintPortrate.mrt",0);
            f.ShowDialog();
        }

        /// <summary>
        /// Same as the print handler above, but goes through Print2, the second layout.
        /// </summary>
        private void چاپToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Print2(false, Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value));
        }

        /// <summary>
        /// Customization for the second layout, "SanadHesabdari2", with its own template file
        /// SHPrintPortrate2.mrt.
        /// </summary>
        private void شخصیسازیToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Public.PrintCustomize.PCMain2 f = new Public.PrintCustomize.PCMain2
                ("SanadHesabdari", "SanadHesabdari2", Application.StartupPath + @"\print\hesabdari\", "SHPrintPortrate2.mrt",0);
            f.ShowDialog();
        }

        /// <summary>
        /// Type 42 listing, with no status cap.
        /// </summary>
        private void انتقالبینانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
               + Public.PublicVars.fpCode + ") and shheader.type = 42 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 65 listing, with no status cap.
        /// </summary>
        private void رسیدانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
               + Public.PublicVars.fpCode + ") and shheader.type = 65 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Type 66 listing, with no status cap.
        /// </summary>
        private void حوالهانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = "
              + Public.PublicVars.fpCode + ") and shheader.type = 66 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Numbers grid1's rows from 1 in the radif column, so three rows get 1, 2 and 3. Nothing
        /// is renumbered while isLoadingSanad is true. An exception stops the loop and is
        /// swallowed, so later rows keep their old numbers.
        /// </summary>
        private void SetRadif()
        {
            try
            {
                if (!isLoadingSanad)
                {
                    for (int rCount = 0; rCount < grid1.Rows.Count; rCount++)
                    {

                        grid1["radif", rCount].Value = rCount + 1;

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// RowsAdded fires for each add, and every time it rewrites the whole radif column, not
        /// just the new rows.
        /// </summary>
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            SetRadif();
        }

        /// <summary>
        /// A header click can re-sort the rows, so radif is rewritten to follow their new order on
        /// screen.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRadif();
        }

        /// <summary>
        /// Swaps the current row's debit and credit amounts, then recomputes the totals with
        /// TotalBedBes. For example, bedehkar 1500 and bestankar 0 become bedehkar 0 and bestankar
        /// 1500.
        /// </summary>
        private void جابجاییمبلغبدهکاروبستانکارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double bedehkar = Amount(grid1["bedehkar", grid1.CurrentCell.RowIndex].Value);
            double bestankar = Amount(grid1["bestankar", grid1.CurrentCell.RowIndex].Value);

            // Tag now holds a double rather than a digit string. The key handlers' concatenation
            // still works on it: 1500 followed by the key '5' gives Tag "15005".
            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = bestankar;
            grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = bedehkar;

            grid1["bedehkar", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(bestankar.ToString());
            grid1["bestankar", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(bedehkar.ToString());

            TotalBedBes();
        }

        /// <summary>
        /// Lists only unbalanced documents. Debit and credit are summed per header across its
        /// SHBody rows, and a header is kept when the two sums differ. For example, body rows 100/0
        /// and 0/90 sum to 100 against 90, so that header is listed. The inner join leaves out
        /// headers with no body rows.
        /// </summary>
        private void تماماسنادغیرترازToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT SUM(SHBody.bedehkar) AS totalBedehkar, SUM(SHBody.bestankar) AS totalBestankar, SHHeader.mabna, SanadType.name AS typeName, " +
                "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description,  SHHeader.status, SHHeader.type, SHHeader.fpCode, SanadType.pk AS Expr1, " +
                "SanadType.code AS Expr2, SanadType.name " +
                "FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type INNER JOIN " +
                " SHBody ON SHBody.headerPK = SHHeader.pk " +
                "WHERE(SHHeader.fpCode = " + Public.PublicVars.fpCode + ")  GROUP BY SHHeader.code, SHHeader.date, SHHeader.mabna, SanadType.name, SHHeader.pk, SHHeader.description, SHHeader.status, " +
                "SHHeader.type, SHHeader.fpCode, SanadType.pk, SanadType.code, SanadType.name " +
                " HAVING(SUM(SHBody.bedehkar) <> SUM(SHBody.bestankar)) ORDER BY SHHeader.code, SHHeader.date ";
            grid2_Refresh(query);
        }
        /// <summary>
        /// Passes the clicked row index to Grid1_Select. A click on the column header passes -1.
        /// </summary>
        private void grid1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid1_Select(e.RowIndex);
        }

        /// <summary>
        /// Loads the clicked document. Its hesabdariCode goes into nTextBox1 and its pk1 into
        /// nTextBox1.Tag before getInfo runs.
        /// </summary>
        private void grid2_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                nTextBox1.Text = grid2["hesabdariCode", e.RowIndex].Value.ToString();
                nTextBox1.Tag = grid2["pk1", e.RowIndex].Value.ToString();
                getInfo();
                // status is set to "edit" only if every step above succeeds. A header click, or a
                // null cell, throws in the indexer or ToString, and the swallowed exception leaves
                // status unchanged.
                status = "edit";
            }
            catch
            {
            }
        }

    }
}
