/*
 * Shows a report form of how contacts were met, holding one chart control that fills the window.
 * The two date strings from the constructor are handed to that control when the form loads, and
 * Escape closes the form.
 */
using System.Windows.Forms;

namespace Dossiers.Contacts {
    public partial class AshnaeeChart1 : Form {
        private string date1 = string.Empty, date2 = string.Empty;

        public AshnaeeChart1(string date1, string date2) {
            this.date1 = date1;
            this.date2 = date2;
            InitializeComponent();
        }

        private void ForooshKPChart1_Load(object sender, System.EventArgs e) {
            contactsAshnaeeChart1.SetDate(date1, date2);
            contactsAshnaeeChart1.GetInfoLoad();
            this.WindowState = FormWindowState.Maximized;

        }

        private void ForooshKPChart1_KeyDown(object sender, KeyEventArgs e) {
            // The designer turns on KeyPreview, so Escape reaches this handler even while the
            // chart control has focus.
            if (e.KeyCode == Keys.Escape) { this.Close(); }
        }

        private void contactsAshnaeeChart1_Load(object sender, System.EventArgs e) {

        }
    }
}
