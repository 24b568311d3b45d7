/*
 * Saves a note typed for one contact into CustomersHistory and closes; a blank note is ignored and
 * the window stays open.
 */
using System;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.CustomersHistory
{
    /// <summary>Adds a note to a contact's history (table CustomersHistory).</summary>
    public partial class HistorySubmit : Form
    {
        long contactPK;

        public HistorySubmit(long contactPK)
        {
            InitializeComponent();
            this.contactPK = contactPK;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty)
                return;
            // The text is stored trimmed, under the contactPK given to the constructor.
            MainAction.Execute("insert into CustomersHistory (customerPK, body) values (@c, @b)", PublicVars.publicConString, "@c", contactPK, "@b", textBox1.Text.Trim());
            Close();
        }
    }
}
