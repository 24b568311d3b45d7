/*
 * Shows the notes stored for one contact under all of its pks, newest first, and adds new notes.
 * The constructor turns the pks into numbered SQL parameters once. grid1_Refresh reuses them for
 * every reload, including the one after each insert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.CustomersHistory
{
    /// <summary>A contact's history over the contact's pks in several fiscal periods (fpCode to pk), with a box to add a note to this contact.</summary>
    public partial class CustomerHistory : Form
    {
        long contactPK;
        string inList = "0";
        List<object> pkParams = new List<object>();

        public CustomerHistory(Hashtable pks, long contactPK)
        {
            InitializeComponent();
            this.contactPK = contactPK;
            ArrayList all = new ArrayList(pks.Values);
            all.Add(contactPK);
            foreach (object pk in all)
            {
                // Count / 2 numbers the parameters, since each pk adds a name and a value: the
                // first pk is @p0, the next @p1.
                inList += ", @p" + pkParams.Count / 2;
                pkParams.Add("@p" + pkParams.Count / 2);
                pkParams.Add(Convert.ToInt64(pk));
            }
            grid1_Refresh();
        }

        void grid1_Refresh()
        {
            grid1.DataSource = MainAction.PublicSelectParams("select body from CustomersHistory where customerPK in (" + inList + ") order by pk desc", pkParams.ToArray());
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty)
                return;
            // New notes go only under the contactPK passed in, though the grid also shows notes
            // stored under the other pks.
            MainAction.Execute("insert into CustomersHistory (customerPK, body) values (@c, @b)", PublicVars.publicConString, "@c", contactPK, "@b", textBox1.Text.Trim());
            textBox1.Clear();
            grid1_Refresh();
        }
    }
}
