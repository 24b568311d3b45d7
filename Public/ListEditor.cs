/*
 * Edits one table of named rows generically. It lists rows filtered by fiscal period and by a
 * parent key when so configured, inserts the name from the text box, and deletes the selected row.
 * Constructor settings decide the filters and the extra insert columns. Derived editors pass those
 * settings and may add columns through AddValues. Each insert or delete refreshes the grid, and so
 * does a change in the parent combo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>The plain list editors (Country, Ostan, City, ProductsPlaces, MFProductsType): names in one table, under the parent picked in the combo when the table has one.</summary>
    public partial class ListEditor : Form
    {
        /// <summary>
        /// table and parentColumn go into the SQL text inside brackets, since names cannot be
        /// passed as parameters.
        /// </summary>
        string table, parentColumn;
        bool perFp, withCode;

        public ListEditor(string title, string table, string parentColumn, string parentSql, bool perFp, bool withCode)
        {
            InitializeComponent();
            Text = title;
            this.table = table;
            this.parentColumn = parentColumn;
            this.perFp = perFp;
            this.withCode = withCode;
            // With no parent column the combo stays hidden and unbound, so ParentPK reads 0.
            label1.Visible = comboBox1.Visible = parentColumn != null;
            if (parentColumn != null)
            {
                comboBox1.DisplayMember = "name";
                comboBox1.ValueMember = "pk";
                // parentSql is given @fp whether or not its text uses it; binding can also raise
                // SelectedIndexChanged, refreshing the grid before the call below.
                comboBox1.DataSource = MainAction.PublicSelectParams(parentSql, "@fp", PublicVars.fpCode);
            }
            grid1_Refresh();
        }

        protected long ParentPK
        {
            get { return comboBox1.SelectedValue == null ? 0 : Convert.ToInt64(comboBox1.SelectedValue); }
        }

        protected long SelectedPK
        {
            get { return grid1.CurrentRow == null ? 0 : Convert.ToInt64(grid1.CurrentRow.Cells["pk"].Value); }
        }

        protected void grid1_Refresh()
        {
            // where 1 = 1 lets each optional filter start with and: perFp with a parent gives
            // where 1 = 1 and fpCode = @fp and [countryPK] = @parent, sorted by name.
            grid1.DataSource = MainAction.PublicSelectParams("select * from [" + table + "] where 1 = 1" + (perFp ? " and fpCode = @fp" : "") +
                (parentColumn != null ? " and [" + parentColumn + "] = @parent" : "") + " order by name", "@fp", PublicVars.fpCode, "@parent", ParentPK);
        }

        /// <summary>Further columns of a new row.</summary>
        protected virtual void AddValues(List<string> cols, List<object> vals)
        {
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            grid1_Refresh();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty)
                return;
            List<string> cols = new List<string> { "name" };
            List<object> vals = new List<object> { textBox1.Text.Trim() };
            if (parentColumn != null)
            {
                cols.Add(parentColumn);
                vals.Add(ParentPK);
            }
            if (perFp)
            {
                cols.Add("fpCode");
                vals.Add(PublicVars.fpCode);
            }
            if (withCode)
            {
                cols.Add("code");
                // The new code is the period's largest code plus one, so 7 follows 6, or 1 when
                // the period has none.
                vals.Add(MainAction.PublicSelectParams("select ifnull(max(code), 0) + 1 as c from [" + table + "] where fpCode = @fp", "@fp", PublicVars.fpCode).Rows[0]["c"]);
            }
            // Derived editors append their columns after the base ones, and cols and vals must
            // stay paired index by index.
            AddValues(cols, vals);
            List<object> p = new List<object>();
            // Each value gets @v plus its index, so name and countryPK become @v0 and @v1,
            // matching the placeholders built into the insert text.
            for (int i = 0; i < cols.Count; i++)
            {
                p.Add("@v" + i);
                p.Add(vals[i]);
            }
            MainAction.Execute("insert into [" + table + "] ([" + string.Join("], [", cols) + "]) values (@v" + string.Join(", @v", System.Linq.Enumerable.Range(0, cols.Count)) + ")",
                PublicVars.publicConString, p.ToArray());
            textBox1.Clear();
            grid1_Refresh();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // SelectedPK is 0 when no row is current, so the click then does nothing.
            if (SelectedPK == 0)
                return;
            MainAction.Execute("delete from [" + table + "] where pk = @pk", PublicVars.publicConString, "@pk", SelectedPK);
            grid1_Refresh();
        }
    }
}
