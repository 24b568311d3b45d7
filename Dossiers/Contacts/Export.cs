/*
 * Shows the contacts of the current fiscal period in a read-only grid ordered by code, with a
 * button that exports that grid to Excel.
 */
using System;
using System.Windows.Forms;
using Public.DBManagement;

namespace Dossiers.Contacts
{
    /// <summary>Lists the contacts of this fiscal period and exports the list to Excel.</summary>
    public class Export : Form
    {
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public Export()
        {
            Text = "Export";
            ClientSize = new System.Drawing.Size(700, 450);
            Button excel = new Button { Text = "Excel", Dock = DockStyle.Bottom, Name = "buttonExcel" };
            // The whole grid is handed to ExportToExcel, so the export has the columns the query
            // returns.
            excel.Click += (s, e) => Public.Class1.ExportToExcel(grid);
            Controls.Add(grid);
            Controls.Add(excel);
            // Lists only the contacts of the current fiscal period, ordered by code.
            grid.DataSource = MainAction.PublicSelectParams("select code, haName, haFamily, hoName, haMobile, haHomeTel, haHomeAddress, haNationalCode, hoEqtesadiCode from contacts where fpCode = @fp order by code", "@fp", Public.PublicVars.fpCode);
        }
    }
}
