/*
 * Edits one table of plain descriptions kept per fiscal period. The constructor takes the table
 * name and, optionally, a flag that copies the text into a name column and a parent table and
 * column that narrow the list. Load fills the parent list and then Grid_Refresh lists the rows.
 * Add and Rename first pass CheckDescription; Add, Rename and Delete each write through MainAction
 * and then list the rows again.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace CarFix.CarDossiers
{
    /// <summary>The list editor of one car dossier table (a description per fiscal period): add, rename in the grid, delete.
    /// An empty or repeated description is refused. A parent table (the brand of a model) picks whose rows are listed.</summary>
    public class CarDossierEditor : Form
    {
        /// <summary>
        /// Table and column names are joined into the SQL text; every value goes in as an @
        /// parameter.
        /// </summary>
        private readonly string table, parentTable, parentColumn;
        /// <summary>
        /// When true, inserts and renames also write the description into a name column.
        /// </summary>
        private readonly bool hasName;
        private readonly TextBox description = new TextBox();
        private readonly ComboBox parent = new ComboBox();
        private readonly DataGridView grid = new DataGridView();
        /// <summary>
        /// Rows behind the parent list, kept in the same order as its items, so an item index is
        /// also a row index here.
        /// </summary>
        private DataTable parents = new DataTable();

        public CarDossierEditor(string table, string title, bool hasName = false, string parentTable = null, string parentColumn = null)
        {
            this.table = table;
            this.hasName = hasName;
            this.parentTable = parentTable;
            this.parentColumn = parentColumn;
            Text = title;
            ClientSize = new System.Drawing.Size(520, 420);
            ToolStrip strip = new ToolStrip();
            ToolStripButton add = new ToolStripButton("ثبت");
            ToolStripButton delete = new ToolStripButton("حذف");
            strip.Items.AddRange(new ToolStripItem[] { add, delete });
            description.Dock = DockStyle.Top;
            parent.Dock = DockStyle.Top;
            parent.DropDownStyle = ComboBoxStyle.DropDownList;
            // The parent list is shown only when a parent table was given.
            parent.Visible = parentTable != null;
            grid.Dock = DockStyle.Fill;
            // Rows are added and deleted only through the toolbar and the text box, so every
            // change goes through the methods below.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.Columns.Add("description", "شرح");
            // Hidden key column that Rename and Delete read to find the database row.
            grid.Columns.Add("pk", "pk");
            grid.Columns["description"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.Columns["pk"].Visible = false;
            // Docking is laid out from the last added control, so from top to bottom this gives
            // the tool strip, the parent list, the text box, and then the grid filling the rest.
            Controls.Add(grid);
            Controls.Add(description);
            Controls.Add(parent);
            Controls.Add(strip);
            add.Click += (s, e) => Add();
            delete.Click += (s, e) => Delete();
            // Pressing Enter in the text box adds the row, just as the first toolbar button does.
            description.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) Add(); };
            // Ending an edit in a grid cell is saved as a rename of that row.
            grid.CellEndEdit += (s, e) => Rename(e.RowIndex);
            // Choosing another parent lists that parent's rows.
            parent.SelectedIndexChanged += (s, e) => Grid_Refresh();
            Load += (s, e) => Editor_Load();
        }

        private long ParentPK
        {
            // Gives 0 when nothing is chosen, which CheckDescription treats as no parent;
            // otherwise gives the pk of the parents row at the same index.
            get { return parent.SelectedIndex < 0 ? 0 : Convert.ToInt64(parents.Rows[parent.SelectedIndex]["pk"]); }
        }

        private string Where
        {
            // For CarModel the filter becomes "fpCode = @fp and brandPK = @parent"; without a
            // parent, only the fiscal period filters.
            get { return "fpCode = @fp" + (parentTable == null ? "" : " and " + parentColumn + " = @parent"); }
        }

        private void Editor_Load()
        {
            if (parentTable != null)
            {
                // Parents of the current fiscal period, sorted like the item list and loaded once
                // when the form opens.
                parents = MainAction.PublicSelectParams("select pk, description from " + parentTable + " where fpCode = @fp order by description", "@fp", PublicVars.fpCode);
                foreach (DataRow r in parents.Rows)
                    parent.Items.Add(r["description"].ToString());
                // Choosing the first parent raises SelectedIndexChanged, which lists its rows
                // before the grid is listed again below.
                if (parent.Items.Count > 0)
                    parent.SelectedIndex = 0;
            }
            Grid_Refresh();
        }

        private void Grid_Refresh()
        {
            grid.Rows.Clear();
            // The grid is rebuilt from the database each time, sorted by description, so it shows
            // what was stored rather than what was typed.
            DataTable dt = MainAction.PublicSelectParams("select pk, description from " + table + " where " + Where + " order by description", "@fp", PublicVars.fpCode, "@parent", ParentPK);
            foreach (DataRow r in dt.Rows)
                grid.Rows.Add(r["description"].ToString(), r["pk"].ToString());
        }

        /// <summary>The text is refused when empty, when no parent is chosen, or when another row of the list already has it.</summary>
        private bool CheckDescription(string text, long pk)
        {
            // pk is the row being renamed and is left out of the duplicate search, so keeping a
            // row's own text passes; Add passes 0. Duplicates count only within the same fiscal
            // period and parent.
            string fault = null;
            if (text == string.Empty)
                fault = "لطفا شرح را وارد نمائید";
            else if (parentTable != null && ParentPK == 0)
                fault = "لطفا ابتدا مورد بالاتر را انتخاب نمائید";
            else if (MainAction.PublicSelectParams("select pk from " + table + " where " + Where + " and description = @d and pk <> @pk", "@fp", PublicVars.fpCode, "@parent", ParentPK, "@d", text, "@pk", pk).Rows.Count > 0)
                fault = "این شرح قبلا ثبت شده است";
            if (fault != null)
                MessageBox.Show(fault, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return fault == null;
        }

        private void Add()
        {
            // The text is trimmed, so text of only spaces counts as empty and is refused.
            string text = description.Text.Trim();
            if (!CheckDescription(text, 0))
                return;
            // With a name column and no parent this gives "fpCode, description, name" and "@fp,
            // @d, @d". With the brand parent of CarModel it gives "fpCode, description, brandPK"
            // and "@fp, @d, @parent".
            string columns = "fpCode, description" + (hasName ? ", name" : "") + (parentTable == null ? "" : ", " + parentColumn);
            string values = "@fp, @d" + (hasName ? ", @d" : "") + (parentTable == null ? "" : ", @parent");
            MainAction.Execute("insert into " + table + " (" + columns + ") values (" + values + ")", PublicVars.publicConString, "@fp", PublicVars.fpCode, "@d", text, "@parent", ParentPK);
            // The box is cleared only after a successful insert, so refused text stays for
            // correction.
            description.Text = string.Empty;
            Grid_Refresh();
        }

        private void Rename(int row)
        {
            // The cell's value after the edit; a null value becomes an empty string and is
            // refused.
            string text = Convert.ToString(grid["description", row].Value).Trim();
            long pk = Convert.ToInt64(grid["pk", row].Value);
            // A refused rename is not written, and the refresh below puts the stored text back in
            // the cell.
            if (CheckDescription(text, pk))
                MainAction.Execute("update " + table + " set description = @d" + (hasName ? ", name = @d" : "") + " where pk = @pk", PublicVars.publicConString, "@d", text, "@pk", pk);
            // The refresh is deferred until the edit event finishes, because clearing the grid's
            // rows while it is still ending the edit would be a reentrant change of its current
            // cell.
            BeginInvoke(new MethodInvoker(Grid_Refresh));
        }

        private void Delete()
        {
            // There is nothing to delete when no row is current, for example when the list is
            // empty.
            if (grid.CurrentRow == null)
                return;
            if (MessageBox.Show("آیا مطمئن هستید که می خواهید این مورد را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The row is deleted by its hidden pk without any further check.
            MainAction.Execute("delete from " + table + " where pk = @pk", PublicVars.publicConString, "@pk", Convert.ToInt64(grid["pk", grid.CurrentRow.Index].Value));
            Grid_Refresh();
        }
    }
}
