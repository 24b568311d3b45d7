/*
 * Asks the signed-in user for their password again and checks it against the users table. On a
 * match it passes true to DialogData.SetCaller for the permit field mapped to source. A wrong
 * password shows a warning and keeps the form open. Only for source MainFormFactor does the form
 * show a reason box, and that trimmed text is passed before the permit. Cancel closes without
 * writing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Asks the signed-in user's password again before a delete or edit; on success sets the permit field of the caller named by source (and, for MainFormFactor, its delete reason).</summary>
    public partial class GetPassword : Form
    {
        /// <summary>
        /// Keys are matched exactly and case-sensitively; an unknown source still closes on a
        /// correct password but sets no permit.
        /// </summary>
        static readonly Dictionary<string, string> permits = new Dictionary<string, string>
        {
            { "CylaNoMainFormFactor", "Customization.CylaNo.MainFormFactor.hasPermitToDeleteFactor" },
            { "MainFormFactor", "Kharidforoosh.MainFormFactor.hasPermitToDeleteFactor" },
            { "KhadamatFactor", "CarFix.KhadamatFactor.hasPermitToDeleteFactor" },
            { "editFactor", "Kharidforoosh.MainFormFactor.hasPermitToEditFactor" },
            { "pardakht", "Khazaneh.Pardakht.hasPermitToDeleteFactor" },
            { "daryaft", "Khazaneh.Daryaft.hasPermitToDeleteFactor" },
            { "pishfactorquickedit", "WindowsFormsControlLibrary1.KF.PishFactorQuick.hasPermitToEditFactor" }
        };

        string source;

        public GetPassword(string source, long pk)
        {
            InitializeComponent();
            this.source = source;
            // Only the invoice delete of MainFormFactor keeps a reason.
            label2.Visible = textBox2.Visible = source == "MainFormFactor";
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // A null stored password is compared as empty text, so a user without one passes with
            // an empty box; zero rows returned means the password did not match.
            if (MainAction.PublicSelectParams("select pk from users where pk = @pk and ifnull(password, '') = @pw", "@pk", PublicVars.userPK, "@pw", textBox1.Text).Rows.Count == 0)
            {
                MessageBox.Show("رمز عبور اشتباه است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox1.SelectAll();
                return;
            }
            // The reason is passed even when empty, since only the source decides whether it is
            // written.
            if (source == "MainFormFactor")
                DialogData.SetCaller(textBox2.Text.Trim(), "Kharidforoosh.MainFormFactor.deleteDescription");
            if (permits.ContainsKey(source))
                DialogData.SetCaller(true, permits[source]);
            Close();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
