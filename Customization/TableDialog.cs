/*
 * Base form for simple list dialogs. Subclasses override RefreshRows to fill grid1, AddRow and
 * DeleteRow to change data, and Accept for OK, and the private handlers call these hooks. Load, a
 * new parent choice, Add and a confirmed Delete each end in RefreshRows. All database work goes
 * through Select and Execute against conString, which a subclass may replace in its constructor
 * before Load.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Customization
{
    /// <summary>
    /// The plain list dialogs of this part's screens: the rows of one table in grid1, an entry box,
    /// an optional parent list (comboBox1), and Add / Delete / OK. Values go to SQL as parameters.
    /// </summary>
    public partial class TableDialog : Form
    {
        /// <summary>
        /// Read once per instance; a subclass that assigns another string in its constructor sends
        /// every later query of this dialog there.
        /// </summary>
        protected string conString = PublicVars.publicConString;

        public TableDialog()
        {
            InitializeComponent();
        }

        protected DataTable Select(string sql, params object[] nameValues)
        {
            return MainAction.PublicSelectParamsWithConString(sql, conString, nameValues);
        }

        protected long Execute(string sql, params object[] nameValues)
        {
            return MainAction.Execute(sql, conString, nameValues);
        }

        /// <summary>Shows the rows of sql in grid1; the pk column stays hidden.</summary>
        protected void Fill(string sql, params object[] nameValues)
        {
            grid1.DataSource = Select(sql, nameValues);
            if (grid1.Columns.Contains("pk"))
            {
                grid1.Columns["pk"].Visible = false;
            }
        }

        /// <summary>Fills comboBox1 with name/pk rows and shows it.</summary>
        protected void FillParents(DataTable rows)
        {
            comboBox1.DisplayMember = "name";
            comboBox1.ValueMember = "pk";
            comboBox1.DataSource = rows;
            comboBox1.Visible = true;
        }

        protected long ParentPK
        {
            // Returns 0 when no parent is chosen; ProductsPlace1.AddRow treats that as nothing
            // picked.
            get { return comboBox1.SelectedValue == null ? 0 : Convert.ToInt64(comboBox1.SelectedValue); }
        }

        protected long SelectedPK
        {
            // Returns 0 when no row is current or the rows have no pk column, which makes Delete
            // do nothing.
            get { return grid1.CurrentRow == null || !grid1.Columns.Contains("pk") ? 0 : Convert.ToInt64(grid1.CurrentRow.Cells["pk"].Value); }
        }

        protected virtual void RefreshRows()
        {
        }

        protected virtual void AddRow(string text)
        {
        }

        protected virtual void DeleteRow(long pk)
        {
        }

        protected virtual void Accept()
        {
            Close();
        }

        private void TableDialog_Load(object sender, EventArgs e)
        {
            RefreshRows();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshRows();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // The empty check applies only while the entry box is visible, so dialogs that hide it
            // can still add.
            if (textBox1.Visible && textBox1.Text.Trim() == string.Empty)
            {
                textBox1.Focus();
                return;
            }
            AddRow(textBox1.Text.Trim());
            textBox1.Clear();
            RefreshRows();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            if (SelectedPK == 0)
            {
                return;
            }
            if (MessageBox.Show("آیا مطمئن به حذف هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DeleteRow(SelectedPK);
                RefreshRows();
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so a header double-click does not accept.
            if (e.RowIndex >= 0)
            {
                Accept();
            }
        }
    }
}
