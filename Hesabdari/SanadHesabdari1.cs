/*
 * Handles toolbar buttons, menu items and focus events on the SanadHesabdari form for listing,
 * copying and editing documents. Most menu handlers build a SELECT over SHHeader joined to
 * SanadType, limited to Public.PublicVars.fpCode and to one status or type value. Each stores that
 * SELECT in the shared query field and passes it to grid2_Refresh, which reloads grid2. Because
 * query keeps the last filter chosen, later refreshes reload that same list, such as the one after
 * the restore dialog. The copy handler duplicates the grid2 row through Public.Class1.CopySanad
 * and then switches grid2 to the status 2, type 1 list. The clipboard buttons move text between
 * the clipboard and the description column of grid1's current row.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.SqlClient;
using Stimulsoft.Report;
using System.Data.OleDb;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
        /// <summary>
        /// Copies the document selected in grid2 after the user answers Yes to the confirmation
        /// box. The pk1 column of the current row supplies the key, which is passed with fpCode to
        /// Public.Class1.CopySanad. The first two elements of the returned array are shown to the
        /// user. Any exception ends in a message box with the exception text rather than a crash,
        /// including a null CurrentCell when nothing is selected.
        /// </summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty grid has no row to copy, so the handler returns without prompting.
                if (grid2.Rows.Count > 0)
                {
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید از این سند یک کپی تهیه نمائید", "توجه",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A DBNull or non-numeric pk1 value makes Convert.ToInt64 throw before
                        // CopySanad runs, so nothing is copied and the catch reports the error.
                        long[] s = Public.Class1.CopySanad(Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value), Public.PublicVars.fpCode);
                        // This overwrites whatever filter query held, so after a copy grid2 always
                        // shows the status 2, type 1 list, even if another menu filter was active
                        // before. Later refreshes, such as the one after the restore dialog, also
                        // use this filter until another menu item replaces it.
                        query = "SELECT mabna,SanadType.name AS typeName, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                             "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                            " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status = 2 and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";

                        // The refresh runs before the message box, so grid2 already reflects the
                        // database when the user reads the new values.
                        grid2_Refresh(query);

                        // s[0] and s[1] are read without a length check, so CopySanad must return
                        // at least two elements. A shorter array throws IndexOutOfRangeException,
                        // which the catch reports after the copy has already been made.
                        MessageBox.Show("سند جدید با کد " + s[0].ToString() + " و شماره مبنای " + s[1].ToString() + " ایجاد شد ", "توجه",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Puts the description of grid1's current row on the clipboard. A null cell value makes
        /// ToString throw, and Clipboard.SetText rejects an empty string. These exceptions, and a
        /// missing current cell, are swallowed silently, so the clipboard keeps its previous
        /// content and the user gets no message.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(grid1["description", grid1.CurrentCell.RowIndex].Value.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the clipboard text into the description cell of grid1's current row, replacing
        /// its previous value. Clipboard.GetText returns an empty string when the clipboard holds
        /// no text, so in that case the cell is cleared rather than left as it was. A missing
        /// current cell throws, and the empty catch swallows the exception without a message.
        /// </summary>
        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            try
            {
                grid1["description", grid1.CurrentCell.RowIndex].Value = Clipboard.GetText();
                // EndEdit ends any edit in progress on grid1, so the grid leaves edit mode after
                // the assignment instead of keeping the cell open.
                grid1.EndEdit();
            }
            catch
            { }

        }


        /// <summary>
        /// Opens RestoreDeletedSanad modally. ShowDialog blocks until the dialog closes, so the
        /// refresh below runs only afterwards. It reloads grid2 with the last filter stored in
        /// query, so documents restored in the dialog appear only if they match that filter.
        /// </summary>
        private void toolStripButton20_Click(object sender, EventArgs e)
        {
            RestoreDeletedSanad fr = new RestoreDeletedSanad();
            fr.ShowDialog();
            grid2_Refresh(query);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here,
            // after grid2 has been refreshed.
            fr.Dispose();

        }


        /// <summary>
        /// Lists type 1 documents whose status is 3 for the current fpCode, sorted by code and then
        /// by date. Like the other type 1 lists in this file, its column list has no sanadCode
        /// alias.
        /// </summary>
        private void بررسیشدهدستیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status = 3 and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";

            grid2_Refresh(query);
        }

        /// <summary>
        /// Enter in comboBox1 moves focus to textBox1, so keyboard entry can continue without the
        /// mouse. Every other key is left to the combo box's normal handling.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox1.Focus();
            }
        }


        /// <summary>
        /// Status 0 and status 1 are joined with OR inside parentheses so that the AND on type 1
        /// applies to both. Without the parentheses, AND would bind more tightly, type 1 would
        /// restrict only status 1, and status 0 documents of every type would be listed.
        /// </summary>
        private void اسنادحسابداریدستیغیرترازToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and (shheader.status = 1 or shheader.status = 0) and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// comboBox1 turns yellow when it gets focus and back to white in the Leave handler below,
        /// so the field being edited stands out.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Resets the background to white on Leave, so the yellow highlight lasts only while
        /// comboBox1 has focus.
        /// </summary>
        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// From here on, each menu handler filters on a single SHHeader.type value with no status
        /// condition, so documents of every status with that type are listed. Each one also selects
        /// SHHeader.code a second time under the alias sanadCode, which gives grid2 a column the
        /// type 1 lists lack. This handler selects type 8.
        /// </summary>
        private void تخفیفاتفروشرویهرسطرToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 8 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Same column list and ordering as the handler above; only the type value changes, here to
        /// 12.
        /// </summary>
        private void تخفیفاتفروشرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 12 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 10. The INNER JOIN drops any SHHeader row whose type has no matching
        /// SanadType.code, so a type missing from SanadType yields an empty list.
        /// </summary>
        private void تخفیفاتخریدرویهرسطرToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 10 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 14. The join compares SanadType.code with SHHeader.type, not SanadType.pk,
        /// so the number in the WHERE clause must match a SanadType code.
        /// </summary>
        private void تخفیفاتخریدرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                               "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                              " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 14 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 9. Rows are ordered by SHHeader.code and then by date, so documents sharing
        /// a code appear in date order.
        /// </summary>
        private void تخفیفاتبرگشتازفروشروزهرسطرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 9 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 13. The fpCode value is concatenated into the text, so each click rebuilds
        /// the query from the current Public.PublicVars.fpCode.
        /// </summary>
        private void تخفیفاتبرگشتازفروشرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 13 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 11. After this runs, the restore dialog's refresh and any other reuse of
        /// query also reload type 11.
        /// </summary>
        private void تخفیفاتبرگشتازخریدرویهرسطرToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                    "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                   " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 11 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 15. It differs from the handler above only in this number and in its menu
        /// item.
        /// </summary>
        private void تخفیفاتبرگشتازخریدرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 15 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 4 across all statuses for the current fpCode.
        /// </summary>
        private void فروشToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 4 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 5. Its column list aliases SHHeader.code as sanadCode, the same column the
        /// lower-case shheader spelling selects in the other handlers.
        /// </summary>
        private void خریدToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,SHHeader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                      "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                     " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 5 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 6, with the same columns and ordering as the handler above.
        /// </summary>
        private void برگشتازفروشToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,SHHeader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 6 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 7. This is the last handler in the run of consecutive type numbers 4 to 7.
        /// </summary>
        private void برگشتازخریدToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,SHHeader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                      "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                     " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 7 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 16. Several menu items share this name stem and differ only in their
        /// numeric suffix, which determines the type queried.
        /// </summary>
        private void ارزشافزودهرویهرسطرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 16 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 20, not 17. This name stem's type values do not follow the order of the
        /// handlers.
        /// </summary>
        private void ارزشافزودهرویکلفاکتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 20 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Has the same name stem as the type 16 handler, with suffix 1, and selects type 18.
        /// </summary>
        private void ارزشافزودهرویهرسطرToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 18 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 1 of this name stem selects type 22.
        /// </summary>
        private void ارزشافزودهرویکلفاکتورToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 22 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 3 of the first name stem selects type 17, so the suffixes do not follow the type
        /// numbers.
        /// </summary>
        private void ارزشافزودهرویهرسطرToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 17 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 3 of this name stem selects type 21.
        /// </summary>
        private void ارزشافزودهرویکلفاکتورToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 21 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 2 selects type 19.
        /// </summary>
        private void ارزشافزودهرویهرسطرToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 19 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 2 of this name stem selects type 23, completing the types from 16 to 23 reached
        /// through these eight handlers.
        /// </summary>
        private void ارزشافزودهرویکلفاکتورToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 23 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 24. Rows of every status are included because the WHERE clause has no
        /// status condition.
        /// </summary>
        private void نقدیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 24 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 25, with the same columns, join and ordering as the type 24 handler.
        /// </summary>
        private void بانکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 25 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 1 of the type 24 handler's name selects type 27, not 25.
        /// </summary>
        private void نقدیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                     "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                    " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 27 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 1 of the type 25 handler's name selects type 28.
        /// </summary>
        private void بانکToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                    "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                   " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 28 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 26, which lies between the values used by the two handler pairs above.
        /// </summary>
        private void بهحسابگذاشتنچکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                    "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                   " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 26 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 29. Like every filter here, it overwrites query, so the previous list is
        /// not kept anywhere.
        /// </summary>
        private void پرداختچکمشتریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 29 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 30.
        /// </summary>
        private void پرداختچکخودمانToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                              "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                             " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 30 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 31.
        /// </summary>
        private void نقدکردنچکمشتریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                               "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                              " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 31 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 32.
        /// </summary>
        private void نقدکردنچکخودمانToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                               "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                              " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 32 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 33.
        /// </summary>
        private void وصولچکمشتریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 33 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 35. The following handler selects 34, so the handler order does not follow
        /// the type numbers.
        /// </summary>
        private void وصولچکخودمانToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                               "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                              " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 35 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 34.
        /// </summary>
        private void برگشتچکمشتریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                               "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                              " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 34 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 36, the highest value in the consecutive run starting at 24.
        /// </summary>
        private void برگشتچکخودمانToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                               " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 36 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 2, the lowest type value used by any handler in this file.
        /// </summary>
        private void دریافتچکمشتریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                              "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                             " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 2 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 43. The similarly named handler below, with suffix 1, selects 40.
        /// </summary>
        private void تخفیفToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                  "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                 " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 43 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Suffix 1 of this name selects type 40 rather than 43.
        /// </summary>
        private void تخفیفToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                 "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 40 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Selects type 44, the highest type value queried here, with the same columns and ordering
        /// as the other type-only filters.
        /// </summary>
        private void بهایتمامشدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                                   "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name" +
                                  " FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 44 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
    }
}
