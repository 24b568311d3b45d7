/*
 * Shows whether a custom layout is stored for one fpCode, sourceForm and sourcePattern. It lets
 * the user save the stock template to edit, upload a replacement .mrt or delete the stored one.
 * The keys pairs drive DialogData.FindRow and SaveRow. Each change is followed by ShowState, so
 * the label matches the table.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.PrintCustomize
{
    /// <summary>Customizes one print layout: saves a copy of the stock template to edit, and keeps the edited template in printCustomize
    /// (sourceForm, sourcePattern), which the print code loads before the stock file.</summary>
    public partial class PCMain2 : Form
    {
        /// <summary>
        /// Holds alternating column names and values, so the values sit at indexes 1, 3 and 5;
        /// buttonX3_Click reads them by those positions.
        /// </summary>
        object[] keys;
        string template;

        public PCMain2(string sourceForm, string sourcePattern, string dir, string file, long pk)
        {
            InitializeComponent();
            keys = new object[] { "fpCode", PublicVars.fpCode, "sourceForm", sourceForm, "sourcePattern", sourcePattern };
            // A plain concatenation, so dir must end with a separator: dir "Reports\" and file
            // "a.mrt" give "Reports\a.mrt".
            template = dir + file;
            ShowState();
        }

        void ShowState()
        {
            object name = DialogData.FindRow("printCustomize", keys)["fileName"];
            // A DBNull fileName means no custom row, so the stock template path is shown.
            label1.Text = name == DBNull.Value ? "قالب پیش فرض: " + template : "قالب سفارشی: " + name;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = Path.GetFileName(template);
            if (sfd.ShowDialog() == DialogResult.OK)
                File.Copy(template, sfd.FileName, true);
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Report|*.mrt";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            DialogData.SaveRow("printCustomize", keys, new[] { "fileName", "reportFile" }, new object[] { Path.GetFileName(ofd.FileName), File.ReadAllBytes(ofd.FileName) });
            ShowState();
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            MainAction.Execute("delete from printCustomize where fpCode = @k0 and sourceForm = @k2 and sourcePattern = @k4", PublicVars.publicConString,
                "@k0", keys[1], "@k2", keys[3], "@k4", keys[5]);
            ShowState();
        }
    }
}
