/*
 * Base form for pickers and lists: a search box above a read-only grid bound to a DataTable.
 * Subclasses override GetRows to supply the rows on Load and Pick to take the chosen one. Typing
 * in the box filters the bound view across every column. Enter, a double click or PickCurrent
 * passes the current row to Pick, sets DialogResult to OK and closes the form; Escape closes it
 * without a pick.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace CarFix
{
    /// <summary>What the part's pickers and lists share: a search box over a grid of rows; Enter or a double click picks the current row.</summary>
    public class CarListForm : Form
    {
        /// <summary>
        /// Shared with subclasses, which may read or extend it.
        /// </summary>
        protected readonly TextBox search = new TextBox();
        protected readonly DevComponents.DotNetBar.Controls.DataGridViewX grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
        /// <summary>
        /// The table the grid is bound to; Filter builds its conditions from this table's columns.
        /// </summary>
        protected DataTable rows = new DataTable();

        public CarListForm(string title)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(760, 460);
            // KeyPreview lets the form see Enter and Escape before the grid or the search box
            // handles them.
            KeyPreview = true;
            search.Dock = DockStyle.Top;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(grid);
            Controls.Add(search);
            search.TextChanged += (s, e) => Filter();
            grid.DoubleClick += (s, e) => PickCurrent();
            KeyDown += List_KeyDown;
            // Rows are fetched only when the form opens, and every column except pk is shown.
            Load += (s, e) => { rows = GetRows(); grid.DataSource = rows; foreach (DataGridViewColumn c in grid.Columns) c.Visible = c.Name != "pk"; };
        }

        /// <summary>
        /// The default gives back the empty table, so a subclass that does not override this shows
        /// an empty grid.
        /// </summary>
        protected virtual DataTable GetRows()
        {
            return rows;
        }

        /// <summary>Hands the row back to the caller; the list then closes.</summary>
        protected virtual void Pick(DataRow row)
        {
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
            // Handled stops the grid from also moving to the next row on Enter.
            if (e.KeyCode == Keys.Return && grid.CurrentRow != null)
            {
                e.Handled = true;
                PickCurrent();
            }
        }

        protected void PickCurrent()
        {
            if (grid.CurrentRow == null)
                return;
            Pick(((DataRowView)grid.CurrentRow.DataBoundItem).Row);
            // DialogResult is set after Pick, so a caller that sees OK finds the row already
            // handed over.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Shows the rows where any column holds the search text.</summary>
        private void Filter()
        {
            // Quotes are doubled and brackets, % and * are wrapped in brackets so they match
            // literally in a RowFilter LIKE; for example, "50%" becomes "50[%]".
            string text = search.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            string where = string.Empty;
            // Each column is compared as a string, so numbers and dates match on their text too.
            foreach (DataColumn c in rows.Columns)
                where += (where == string.Empty ? "" : " or ") + "Convert([" + c.ColumnName + "], 'System.String') like '%" + text + "%'";
            // Empty search text clears the filter and shows every row.
            rows.DefaultView.RowFilter = text == string.Empty ? string.Empty : where;
        }
    }
}
