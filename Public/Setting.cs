/*
 * Reads the row of this fiscal period from the module's settings table into a two-column grid of
 * name and value, one line per column, leaving out pk, fpCode and binary columns. The button
 * writes every line back to that row, keyed by fpCode, and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Edits the fiscal period's row of the settings table of the module it names ("kharidforoosh" edits settingKharidForoosh), one line per column.</summary>
    public partial class Setting : Form
    {
        string table;
        DataTable values = new DataTable();

        public Setting(string module)
        {
            InitializeComponent();
            table = "setting" + module;
            DataRow row = DialogData.FindRow(table, "fpCode", PublicVars.fpCode);
            values.Columns.Add("column");
            values.Columns.Add("value");
            foreach (DataColumn c in row.Table.Columns)
                if (c.ColumnName.ToLower() != "pk" && c.ColumnName.ToLower() != "fpcode" && c.DataType != typeof(byte[]))
                    values.Rows.Add(c.ColumnName, row[c].ToString());
            // Names are fixed so each saved value goes back to its own column.
            values.Columns["column"].ReadOnly = true;
            grid1.DataSource = values;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited; without these two calls the last typed value
            // would be missed.
            grid1.EndEdit();
            BindingContext[values].EndCurrentEdit();
            List<string> cols = new List<string>();
            List<object> vals = new List<object>();
            foreach (DataRow r in values.Rows)
            {
                cols.Add(r["column"].ToString());
                // A cleared cell is saved as null; other values are saved as text.
                vals.Add(r["value"].ToString() == string.Empty ? (object)DBNull.Value : r["value"].ToString());
            }
            DialogData.SaveRow(table, new object[] { "fpCode", PublicVars.fpCode }, cols.ToArray(), vals.ToArray());
            Close();
        }
    }
}
