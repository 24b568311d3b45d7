/*
 * Maintains the descriptionMNG texts of one source within the current fiscal period. The
 * constructor fixes the source. Grid1_Refresh rebuilds the grid from the table, and the add and
 * delete buttons call it after writing, so the grid always shows what the table holds after a
 * write.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>The texts (descriptionMNG titles) kept for one kind of document, such as the pro-forma's footnotes: add and delete.</summary>
    public partial class DescriptionMngDef : Form
    {
        readonly string source;

        public DescriptionMngDef(string source)
        {
            // The controls must exist before Grid1_Refresh fills the grid.
            InitializeComponent();
            this.source = source;
            Grid1_Refresh();
        }

        void Grid1_Refresh()
        {
            // Rows are rebuilt rather than merged, so deleted texts disappear from the grid.
            grid1.Rows.Clear();
            DataTable dt = MainAction.PublicSelectParams("select pk, title from descriptionMNG where source = @s and fpcode = @fp order by title", "@s", source, "@fp", PublicVars.fpCode);
            foreach (DataRow r in dt.Rows)
                grid1.Rows.Add(r["pk"], r["title"]);
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // An empty or all-space text is rejected, and focus returns to the box.
            if (textBox1.Text.Trim() == string.Empty)
            {
                MessageBox.Show("لطفا متن را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textBox1.Focus();
                return;
            }
            // The text is stored under this window's source and the current fiscal period, so it
            // appears on the refresh below.
            MainAction.Execute("insert into descriptionMNG (source, title, fpcode) values (@s, @t, @fp)", PublicVars.publicConString, "@s", source, "@t", textBox1.Text.Trim(), "@fp", PublicVars.fpCode);
            textBox1.Text = string.Empty;
            Grid1_Refresh();
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (grid1.CurrentRow == null)
                return;
            // Only a Yes answer deletes. The pk comes from the hidden column of the current row.
            if (MessageBox.Show("آیا مطمئن هستید که می خواهید این متن را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MainAction.Execute("delete from descriptionMNG where pk = @pk", PublicVars.publicConString, "@pk", grid1["pk", grid1.CurrentRow.Index].Value);
                Grid1_Refresh();
            }
        }
    }
}
