// Stand-in for the Stimulsoft preview window: a plain form listing the report's template path,
// variables and components, and one read-only grid per registered data table.
using System.Data;
using System.Windows.Forms;

namespace Stimulsoft.Report.Preview
{
    /// <summary>
    /// Shows a text listing and data grids, not the rendered report pages that the Stimulsoft
    /// preview window displays.
    /// </summary>
    public class StiPreviewForm : Form
    {
        public StiPreviewForm(StiReport report, string title)
        {
            Text = title + " - " + report.ReportFile;
            Width = 800;
            Height = 600;
            Fill(this, report);
        }

        internal static void Fill(Control host, StiReport report)
        {
            host.Controls.Clear();
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            TabPage page = new TabPage("Report");
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Dock = DockStyle.Fill;
            text.Text = report.Listing();
            page.Controls.Add(text);
            tabs.TabPages.Add(page);
            foreach (DataTable t in report.Data)
            {
                page = new TabPage(t.TableName);
                DataGridView grid = new DataGridView();
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.Dock = DockStyle.Fill;
                grid.DataSource = t;
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
            }
            host.Controls.Add(tabs);
        }
    }
}
