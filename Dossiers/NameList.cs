/*
 * The constructor adds a hidden pk column and the given columns, then loads the table's rows
 * through Filter. Save walks the grid rows. A blank first column deletes the row if it has a pk, a
 * row with a pk is updated, and any other row is inserted, with fpCode and the extra where column
 * when those apply. The grid is then reloaded. Subclasses may override SaveRows and still call the
 * base, as the grid and LoadRows are protected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Dossiers
{
    /// <summary>
    /// The plain editor behind this part's small dossier lists (VIP, how-heard, jobs, groups, brands,
    /// price types, warehouses, banks): a grid of the table's rows, in this fiscal period where the
    /// table has one, saved back on Save; a row left with an empty name is deleted.
    /// </summary>
    public class NameList : Form
    {
        protected readonly DataGridView grid = new DataGridView();
        readonly string table;
        readonly string[] columns;
        readonly string where;
        readonly bool fpCode;

        public NameList(string table, string title, bool fpCode, string where, params string[] columns)
        {
            this.table = table;
            this.fpCode = fpCode;
            this.where = where;
            // With no columns given, only "name" is edited; the first column is the one whose
            // blank text deletes a row.
            this.columns = columns.Length == 0 ? new[] { "name" } : columns;
            Text = title;
            ClientSize = new System.Drawing.Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            grid.Dock = DockStyle.Fill;
            grid.Columns.Add("pk", "pk");
            grid.Columns["pk"].Visible = false;
            foreach (string c in this.columns)
                grid.Columns.Add(c, c);
            Button save = new Button { Text = "Save", Dock = DockStyle.Bottom, Name = "buttonSave" };
            save.Click += (s, e) => SaveRows();
            Controls.Add(grid);
            Controls.Add(save);
            LoadRows();
        }

        string Filter()
        {
            // " where 1 = 1" lets the extra condition always be joined with " and ".
            string w = fpCode ? " where fpCode = " + PublicVars.fpCode : " where 1 = 1";
            return w + (where == null ? "" : " and " + where);
        }

        protected void LoadRows()
        {
            grid.Rows.Clear();
            foreach (DataRow r in MainAction.PublicSelect("select * from " + table + Filter() + " order by pk").Rows)
            {
                int i = grid.Rows.Add();
                grid["pk", i].Value = r["pk"];
                foreach (string c in columns)
                    grid[c, i].Value = r[c];
            }
        }

        protected virtual void SaveRows()
        {
            // Commits the cell still being edited, so its value is saved too.
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Skips the grid's empty row for new entries.
                if (row.IsNewRow)
                    continue;
                object pk = row.Cells["pk"].Value;
                string name = Convert.ToString(row.Cells[columns[0]].Value).Trim();
                if (name == string.Empty)
                {
                    // A blank row that was never saved has no pk and is simply skipped.
                    if (pk != null)
                        MainAction.Execute("delete from " + table + " where pk = @pk", PublicVars.publicConString, "@pk", pk);
                    continue;
                }
                // args holds a name and a value for each column, then "@k". Example: columns name
                // and code give @c0, @c1 and @k in six entries. @k carries the pk for an update
                // and the fiscal period for an insert.
                object[] args = new object[columns.Length * 2 + 2];
                string sets = "", names = "", values = "";
                for (int i = 0; i < columns.Length; i++)
                {
                    args[i * 2] = "@c" + i;
                    args[i * 2 + 1] = Convert.ToString(row.Cells[columns[i]].Value);
                    // sets has no leading comma, while names and values each start with ", ",
                    // which the insert without fpCode strips with Substring(2).
                    sets += (i > 0 ? ", " : "") + columns[i] + " = @c" + i;
                    names += ", " + columns[i];
                    values += ", @c" + i;
                }
                args[args.Length - 2] = "@k";
                args[args.Length - 1] = pk == null ? (object)PublicVars.fpCode : pk;
                if (pk != null)
                    MainAction.Execute("update " + table + " set " + sets + " where pk = @k", PublicVars.publicConString, args);
                else if (fpCode)
                {
                    if (where != null)
                    {
                        // Splits a "column = value" condition, e.g. "type = 4", into column "type
                        // " and value " 4", so a new row gets the same value the filter loads by;
                        // this holds only for a condition of that single form.
                        names += ", " + where.Split('=')[0];
                        values += ", " + where.Split('=')[1];
                    }
                    MainAction.Execute("insert into " + table + " (fpCode" + names + ") values (@k" + values + ")", PublicVars.publicConString, args);
                }
                else
                    MainAction.Execute("insert into " + table + " (" + names.Substring(2) + ") values (" + values.Substring(2) + ")", PublicVars.publicConString, args);
            }
            // Reloads so new rows show their pks and deleted rows disappear.
            LoadRows();
        }
    }
}
