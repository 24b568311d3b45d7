using System;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Reports
{
    /// <summary>What the plain report windows of this part share: one read-only list, read from the database
    /// with its values as parameters (name, value, ...).</summary>
    public class GridReport : Form
    {
        protected readonly DataGridView grid1 = new DataGridView();
        protected DataTable table = new DataTable();

        public GridReport(string caption)
        {
            Text = caption;
            RightToLeft = RightToLeft.Yes;
            ClientSize = new System.Drawing.Size(800, 450);
            StartPosition = FormStartPosition.CenterScreen;
            ReportLayout.SetGrid(grid1);
            grid1.Dock = DockStyle.Fill;
            Controls.Add(grid1);
        }

        /// <summary>Reads the list; it is shown once the Load handlers (which may add worked-out columns) have run.</summary>
        internal void FillReport(string sql, params object[] nameValues)
        {
            table = MainAction.PublicSelectParams(sql, nameValues);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowTable();
        }

        protected void ShowTable()
        {
            grid1.DataSource = null;
            grid1.DataSource = table;
            foreach (DataGridViewColumn col in grid1.Columns)
            {
                col.Visible = !col.Name.EndsWith("PK", StringComparison.OrdinalIgnoreCase) && col.Name != "pk";
            }
        }
    }

    /// <summary>Layout helpers of the Designer parts of this part's forms.</summary>
    internal static class ReportLayout
    {
        /// <summary>The name a contact is shown by: family, name and company name.</summary>
        public const string ContactName = "trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, ''))";

        public static void SetGrid(DataGridView grid)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Dock = DockStyle.Fill;
        }

        /// <summary>Adds text columns "name:header"; a column given without a header stays hidden.</summary>
        public static void Cols(DataGridView grid, params string[] cols)
        {
            SetGrid(grid);
            foreach (string col in cols)
            {
                string[] part = col.Split(':');
                int i = grid.Columns.Add(part[0], part.Length > 1 ? part[1] : part[0]);
                grid.Columns[i].Visible = part.Length > 1;
            }
        }

        /// <summary>A tool strip holding the items (Mono does not show items given to the ToolStrip constructor).</summary>
        public static ToolStrip Strip(params ToolStripItem[] items)
        {
            ToolStrip strip = new ToolStrip();
            strip.Items.AddRange(items);
            return strip;
        }

        /// <summary>A tab page holding a grid with its tool strip above it.</summary>
        public static TabPage Page(string caption, Control grid, ToolStrip strip)
        {
            TabPage page = new TabPage(caption);
            page.Controls.Add(grid);
            if (strip != null)
            {
                strip.Dock = DockStyle.Top;
                page.Controls.Add(strip);
            }
            return page;
        }

        /// <summary>A caption label followed by a value label, for a flow of totals.</summary>
        public static void Total(Control parent, string caption, Label value)
        {
            parent.Controls.Add(new Label { Text = caption, AutoSize = true });
            value.AutoSize = true;
            value.Text = "0";
            value.Tag = "0";
            parent.Controls.Add(value);
        }
    }
}
