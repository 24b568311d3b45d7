/*
 * Lists SHHeader rows of one type for the current fiscal period, and edits the shenavar text held
 * on a grid1 line. Three menu handlers each build a query joining SHHeader to SanadType, differing
 * only in the fixed type value, store it in the shared query field and pass it to grid2_Refresh.
 * Clicking a button cell in grid1 parses that row's shenavarText into a table and shows the
 * Shenavar dialog. When the dialog is accepted, the serialized result is written back and the row
 * is flagged as edited. Dispose releases the designer components.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
        #region منتوی جست و جوی اسناد
        private void بستنحسابهایموقتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other two handlers, this one also keeps only headers whose status is at
            // most shLevel.
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, " +
                " SHHeader.code, SHHeader.date, SHHeader.description, " +
                " SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type" +
                " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status <= " + shLevel + " and shheader.type = 67 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
        private void دریافتحسابToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The column list matches the other handlers, so grid2_Refresh always receives the
            // same shape and only the type filter changes.
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, " +
               " SHHeader.code, SHHeader.date, SHHeader.description, " +
               " SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type" +
               " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 69 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
        private void پرداختحسابToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, " +
              " SHHeader.code, SHHeader.date, SHHeader.description, " +
              " SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type" +
              " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type = 68 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
        #endregion
        #region read shenavar line
        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only button columns react, and the header row's index of -1 is excluded, so
                // every later use of e.RowIndex refers to a data row.
                if (((grid1.Columns[e.ColumnIndex]) is DataGridViewButtonColumn) && e.RowIndex >= 0)
                {
                    DataTable tblpr = new DataTable();
                    // A null cell leaves tblpr as the empty table created above, so the dialog
                    // opens with no rows.
                    if (grid1["shenavarText", e.RowIndex].Value != null)
                    {
                        tblpr = Public.Class1.MakeStringToShenavar(grid1["shenavarText", e.RowIndex].Value.ToString());
                    }

                    Public.Shenavar shenavarForm = new Public.Shenavar(tblpr, "SanadHesabdariLine");
                    shenavarTblLine = new DataTable();
                    shenavarForm.ShowDialog();

                    // shenavarTblLine is static and is read here, not returned by the dialog, which
                    // sets it only when accepted; emptied before the dialog opens, a Rows.Count of
                    // zero (closed without accepting) leaves the line untouched.
                    if (shenavarTblLine.Rows.Count > 0)
                    {

                        grid1["shenavarText", e.RowIndex].Value = Public.Class1.MakeShenavarToString(shenavarTblLine);
                        // Setting edit to "1" and colouring the cell orange marks the line as
                        // changed.
                        grid1["edit", e.RowIndex].Value = "1";
                        grid1.Rows[e.RowIndex].Cells["shenavarText"].Style.BackColor = System.Drawing.Color.Orange;

                    }
                    tblpr.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing, the dialog or the write-back is only shown to the user
                // and is not rethrown.
                MessageBox.Show(ex.Message);
            }


        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is null when the designer added none, so it is checked first, and
            // base.Dispose runs in either case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
