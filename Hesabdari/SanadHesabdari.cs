/*
 * Handlers for a form that lists SHHeader/SanadType header rows in grid2 and edits line rows in
 * grid1. On each activation, SanadHesabdari_Activated reads one-shot values set before the form
 * regains focus (sanadPK, sanadCode, asnadListPK, searchResult, wichFocus with its code and pk
 * fields), acts on each one and resets it so a later activation does not repeat the work. grid1
 * key, row-enter and row-leave handlers copy amounts, move the current cell, and call
 * SetShenavarElementsRow and Grid1_Select. The toolbar handlers insert rows, delete rows while
 * recording their pk in deletedRows, and reset the whole form for a new entry with status "new".
 */
using Stimulsoft.Report;
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {

        /// <summary>
        /// Activated fires every time the form becomes active again, so each block below is guarded
        /// by a sentinel value ("-1", an empty list, null or an empty wichFocus) and puts that
        /// sentinel back when it finishes.
        /// </summary>
        private void SanadHesabdari_Activated(object sender, EventArgs e)
        {
            Public.Class1 publicClass = new Public.Class1();
            // Runs only when sanadPK holds a value other than -1, and sets it back to "-1" at the
            // end.
            if (Convert.ToDouble(this.sanadPK) != -1.0 && this.sanadPK != null) {
                // The text box gets the code that Class1 looks up from the pk, while the query
                // below still filters by the pk itself.
                this.nTextBox1.Text = publicClass.GetSanadHesabdariCode(Convert.ToInt64(this.sanadPK)).ToString();
                this.status = "edit";
                // When shLevel is 0 there is no status filter. Otherwise only headers whose status
                // is at most shLevel are loaded, so shLevel 2 keeps statuses 0, 1 and 2. Both
                // queries are limited to PublicVars.fpCode.
                if (this.shLevel == 0) {
                    this.query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode ,SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode," + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " + "shheader.pk = " + sanadPK + " and (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") ORDER BY SHHeader.code, SHHeader.date";
                }
                else {
                    this.query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode ,SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode," + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " + "shheader.pk = " + sanadPK + " and (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status <= " + shLevel + " ORDER BY SHHeader.code, SHHeader.date";
                }
                grid2_Refresh(query);
                // Moves the current cell to column 1 of the row whose hesabdariCode equals
                // sanadPK. The loop does not stop early, so if several rows match, the last one
                // ends up selected.
                for (int row = 0; row < this.grid2.Rows.Count; row++) {
                    if (this.grid2["hesabdariCode", row].Value.ToString() == sanadPK) {
                        this.grid2.CurrentCell = this.grid2[1, row];
                    }
                }
                // getInfo is called only after the current cell has been moved to the matching
                // row.
                this.getInfo();
                this.sanadPK = "-1";
            }
            // Unlike the pk branch, this loads every header for PublicVars.fpCode, still filtered
            // by shLevel when it is nonzero, and then selects the row whose hesabdariCode equals
            // sanadCode.
            if (Convert.ToDouble(sanadCode) != -1.0 && sanadCode != null) {
                this.nTextBox1.Text = sanadCode;
                this.status = "edit";
                // dontDoAnything stays true while grid1 is cleared, grid2 is reloaded and the row
                // is selected, and goes back to false only after getInfo.
                this.dontDoAnything = true;
                this.grid1.Rows.Clear();
                this.query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode ,SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode," + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " + "(SHHeader.fpCode = " + Public.PublicVars.fpCode + ")" + (this.shLevel == 0 ? string.Empty : " and shheader.status <= " + shLevel) + " ORDER BY SHHeader.code, SHHeader.date";
                grid2_Refresh(query);
                this.grid2.Focus();
                for (int row = 0; row < this.grid2.Rows.Count; row++) {
                    if (this.grid2["hesabdariCode", row].Value.ToString() == sanadCode) {
                        this.grid2.CurrentCell = this.grid2[1, row];
                    }
                }
                this.getInfo();
                this.dontDoAnything = false;
                sanadCode = "-1";
            }
            // Builds an OR list of pks. For example, pks 5 and 9 give "( shheader.pk = 5 or
            // shheader.pk = 9)", which is ANDed with the fpCode filter and, when shLevel is
            // nonzero, the status filter.
            if (this.asnadListPK.Count > 0) {
                string condition = string.Empty;
                condition = "(";
                for (int i = 0; i < this.asnadListPK.Count; i++) {
                    if (i == 0) {
                        condition = condition + " shheader.pk = " + this.asnadListPK[i];
                    }
                    else {
                        condition = condition + " or shheader.pk = " + this.asnadListPK[i];
                    }
                }
                condition += ")";
                this.query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode ,SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode," + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " + "(SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and " + condition + (this.shLevel == 0 ? string.Empty : " and shheader.status <= " + shLevel) + " ORDER BY SHHeader.code, SHHeader.date";
                grid2_Refresh(this.query);
                // If no header matched, nothing is selected and getInfo is skipped. The list is
                // cleared either way.
                if (this.grid2.Rows.Count > 0) {
                    this.grid2.CurrentCell = this.grid2[1, 0];
                    this.nTextBox1.Text = this.grid2["hesabdariCode", 0].Value.ToString();
                    this.getInfo();
                }
                this.asnadListPK.Clear();
            }
            // Builds the same kind of OR filter as the list above, but with the leading " and"
            // inside it. For example, {3, 7} gives " and (shheader.pk = 3 or shheader.pk = 7)". An
            // empty array leaves the condition empty, so every header for fpCode is listed. This
            // query applies no shLevel filter.
            if (searchResult != null) {
                string searchCondition = string.Empty;
                for (int i = 0; i < searchResult.Length; i++) {
                    if (i == 0) {
                        searchCondition = searchCondition + " and (shheader.pk = " + searchResult[i];
                    }
                    else {
                        searchCondition = searchCondition + " or shheader.pk = " + searchResult[i];
                    }
                }
                if (searchCondition.Length > 0) {
                    searchCondition += ")";
                }
                this.query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode," + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " + "(SHHeader.fpCode = " + Public.PublicVars.fpCode + ")" + searchCondition + " ORDER BY SHHeader.code, SHHeader.date";
                grid2_Refresh(this.query);
                searchResult = null;
            }
            // wichFocus names the grid1 column whose lookup value is waiting. The code goes into
            // the cell's Value and the pk into its Tag, both on the current row. When kolCode is
            // 0, the same zero code and kolPK are written into moeen and all four tafsili cells.
            // Any other kol code sets only kol and selects its column.
            if (this.wichFocus == "kol") {
                if (kolCode == 0L) {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["kol"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["kol"].Tag = (kolPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = (kolPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = (kolPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = (kolPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (kolPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (kolPK);
                }
                else {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["kol"].Value = kolCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["kol"].Tag = (kolPK);
                    this.grid1.Columns["kol"].Selected = true;
                }
            }
            if (this.wichFocus == "moeen") {
                // A zero moeen code resets tafsili1 through tafsili4 to 0 in both Value and Tag. A
                // nonzero code sets only moeen.
                if (moeenCode == 0L) {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Value = moeenCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = (moeenPK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (0);
                }
                else {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Value = moeenCode;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = (moeenPK);
                    this.grid1.Columns["moeen"].Selected = true;
                }
            }
            // Each tafsili level works like moeen: a zero code resets only the levels after it to
            // 0, and a nonzero code sets only its own cell and selects that column.
            if (this.wichFocus == "tafsili1") {
                if (tafsili1Code == 0L) {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = tafsili1Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = (tafsili1PK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (0);
                }
                else {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = tafsili1Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = (tafsili1PK);
                    this.grid1.Columns["tafsili1"].Selected = true;
                }
            }
            if (this.wichFocus == "tafsili2") {
                if (tafsili2Code == 0L) {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = tafsili2Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = (tafsili2PK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (0);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (0);
                }
                else {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = tafsili2Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = (tafsili2PK);
                    this.grid1.Columns["tafsili2"].Selected = true;
                }
            }
            if (this.wichFocus == "tafsili3") {
                if (tafsili3Code == 0L) {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = tafsili3Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (tafsili3PK);
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = 0;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (0);
                }
                else {
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = tafsili3Code;
                    this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = (tafsili3PK);
                    this.grid1.Columns["tafsili3"].Selected = true;
                }
            }
            // tafsili4 has no later level, so there is no zero branch and the code and pk are
            // always written.
            if (this.wichFocus == "tafsili4") {
                this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = tafsili4Code;
                this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = (tafsili4PK);
                this.grid1.Columns["tafsili4"].Selected = true;
            }
            // Cleared so the next activation does not write the same lookup into the row again.
            this.wichFocus = string.Empty;
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            try {
                // F9 copies an amount from the row above into the current row's cell in the column
                // named by wichCol. Tag holds the amount that is tested and Value the displayed
                // text. Row 0 has no row above and is skipped. For example, if the row above has a
                // bestankar Tag of 1500 and wichCol is "bedehkar", the current bedehkar cell gets
                // 1500.
                if (e.KeyCode == Keys.F9) {
                    if (this.grid1.CurrentCell.RowIndex != 0) {
                        if (Convert.ToDouble(this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex - 1].Tag) > 0.0) {
                            if (this.wichCol == "bedehkar") {
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Tag = this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex - 1].Tag;
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Value = this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex - 1].Value;
                            }
                            if (this.wichCol == "bestankar") {
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Tag = this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex - 1].Tag;
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Value = this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex - 1].Value;
                            }
                        }
                        // This check runs after the bedehkar one. If the row above has both
                        // amounts above 0, the bestankar copy happens second and overwrites the
                        // first.
                        if (Convert.ToDouble(this.grid1["bestankar", this.grid1.CurrentCell.RowIndex - 1].Tag) > 0.0) {
                            if (this.wichCol == "bedehkar") {
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Tag = this.grid1["bestankar", this.grid1.CurrentCell.RowIndex - 1].Tag;
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Value = this.grid1["bestankar", this.grid1.CurrentCell.RowIndex - 1].Value;
                            }
                            if (this.wichCol == "bestankar") {
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Tag = this.grid1["bestankar", this.grid1.CurrentCell.RowIndex - 1].Tag;
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Value = this.grid1["bestankar", this.grid1.CurrentCell.RowIndex - 1].Value;
                            }
                        }
                    }
                }
                // Enter on column 10 jumps to column 0 of the next row. On the last row, that
                // index is out of range and the exception is caught below, so the cell does not
                // move.
                if (e.KeyData == Keys.Return) {
                    try {
                        if (this.grid1.CurrentCell.ColumnIndex == 10) {
                            this.grid1.CurrentCell = this.grid1[0, this.grid1.CurrentCell.RowIndex + 1];
                        }
                        else if (this.nextIndex == -1) {
                            int previousIndex = this.nextIndex;
                            this.grid1.CurrentCell = this.grid1[this.getNextVisibleColIndex(this.grid1.CurrentCell.ColumnIndex), this.grid1.CurrentCell.RowIndex];
                            if (previousIndex != this.nextIndex) {
                                if (this.nextRow == -1) {
                                    this.nextRow = this.grid1.CurrentCell.RowIndex;
                                }
                                this.grid1.CurrentCell = this.grid1[this.nextIndex, this.nextRow];
                                this.nextIndex = -1;
                                this.nextRow = -1;
                            }
                        }
                        else {
                            this.nextIndex = -1;
                            this.nextRow = -1;
                        }
                        // Marking the key handled stops the grid's own Enter behaviour, which
                        // would otherwise move the cell as well.
                        e.Handled = true;
                    }
                    catch (Exception) {
                    }
                }
            }
            catch (Exception) {
            }
        }

        private void grid1_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            try {
                // Records the row being left in lastRow and passes that row to
                // SetShenavarElementsRow. Exceptions are ignored, so a failure leaves lastRow
                // possibly set but the rest unapplied.
                this.lastRow = e.RowIndex;
                this.SetShenavarElementsRow(e.RowIndex);
            }
            catch (Exception) {
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try {
                // Insert(index, 1) adds one blank row at the current index and pushes the current
                // row down. Both branches do the same thing, because the current index is 0 in the
                // first. With no current cell, the exception is swallowed and nothing is added.
                if (this.grid1.CurrentCell.RowIndex == 0) {
                    this.grid1.Rows.Insert(0, 1);
                }
                else {
                    this.grid1.Rows.Insert(this.grid1.CurrentCell.RowIndex, 1);
                }
            }
            catch {
            }
        }

        private void grid1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Passes the index of the row being entered to Grid1_Select.
            this.Grid1_Select(e.RowIndex);
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try {
                // Rows that carry a pk value are added to deletedRows before the row is removed.
                // Rows with no pk are just dropped.
                if (this.grid1["pk", this.grid1.CurrentCell.RowIndex].Value != null) {
                    this.deletedRows.Add(this.grid1["pk", this.grid1.CurrentCell.RowIndex].Value);
                }
                this.grid1.Rows.RemoveAt(this.grid1.CurrentCell.RowIndex);
                // TotalBedBes runs after the removal, so its totals no longer include the deleted
                // row.
                this.TotalBedBes();
            }
            catch {
            }
        }

        /// <summary>
        /// Resets the form for a new entry. It empties imageTbl, shenavarTbl, deletedRows and
        /// grid1, enables the editing controls, disables grid2 and sets status to "new".
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            imageTbl.Rows.Clear();
            shenavarTbl.Rows.Clear();
            this.toolStripButton3.Enabled = true;
            this.buttonX1.Enabled = true;
            this.nTextBox1.ReadOnly = false;
            this.textBox1.ReadOnly = false;
            this.calendar2.Enabled = true;
            this.grid1.ReadOnly = false;
            this.buttonX1.Visible = true;
            this.deletedRows.Clear();
            this.status = "new";
            this.grid2.Enabled = false;
            // buttonX2's click handler runs before grid1 is cleared and before the text, date and
            // comboBox1 are reset.
            this.buttonX2.PerformClick();
            this.buttonX3.Visible = true;
            this.grid1.Rows.Clear();
            this.textBox1.Text = string.Empty;
            this.calendar2.ClearDate();
            // comboBox1 starts a new entry at index 1, not at 0.
            this.comboBox1.SelectedIndex = 1;
            this.nTextBox1.Focus();
        }
    }
}
