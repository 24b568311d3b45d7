/*
 * Lists every printCustomize layout of the current fpCode and previews invoice factorPK with the
 * one the user selects. On print, the selected layout's stored bytes are written as a file in the
 * temp folder under the startup path. That file's path then goes to Class1.PrintCustomize in
 * preview mode with one copy and the key given at construction.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.PrintCustomize
{
    /// <summary>Prints one invoice on a customized layout chosen from printCustomize.</summary>
    public partial class PCMain : Form
    {
        string key;
        long factorPK;

        public PCMain(string key, long factorPK)
        {
            InitializeComponent();
            this.key = key;
            this.factorPK = factorPK;
            grid1.DataSource = MainAction.PublicSelectParams("select pk, sourceForm, sourcePattern, fileName from printCustomize where fpCode = @fp order by sourceForm, sourcePattern", "@fp", PublicVars.fpCode);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (grid1.CurrentRow == null)
                return;
            // The grid holds only the layout names, so the report bytes are read again by the
            // selected pk.
            DataTable layout = MainAction.PublicSelectParams("select fileName, reportFile from printCustomize where pk = @pk", "@pk", grid1.CurrentRow.Cells["pk"].Value);
            string dir = Path.Combine(Application.StartupPath, "temp");
            Class1.ConvertByteToFile(dir, layout.Rows[0]["fileName"].ToString(), (byte[])layout.Rows[0]["reportFile"]);
            Class1.PrintCustomize(factorPK, "preview", PublicVars.fpCode, key, 1, Path.Combine(dir, layout.Rows[0]["fileName"].ToString()), string.Empty);
        }
    }
}
