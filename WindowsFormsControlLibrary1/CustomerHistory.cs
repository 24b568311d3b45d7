/*
 * Reads and adds history notes for a contact whose record may exist once in each fiscal period.
 * StartGetInfo sets the contact and the list of its pks, then loads the grid. grid1_Refresh
 * queries the notes of all those pks. The add button saves a note under contactPK alone and
 * reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A contact's history notes (CustomersHistory), over its records in every fiscal period, with a box to add a note.</summary>
    public class CustomerHistory : UserControl
    {
        readonly DataGridView grid1;
        readonly TextBox textBox1;
        readonly Button buttonX1;
        /// <summary>
        /// 0 until StartGetInfo runs, and adding a note is refused while it is 0.
        /// </summary>
        long contactPK;
        /// <summary>
        /// contactPK comes first, then each Hashtable value. A repeated pk only repeats an entry in
        /// the IN list.
        /// </summary>
        List<object> pks = new List<object>();

        public CustomerHistory()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            textBox1 = new TextBox { Name = "textBox1", Dock = DockStyle.Bottom };
            buttonX1 = new Button { Name = "buttonX1", Dock = DockStyle.Bottom, Text = "ثبت" };
            buttonX1.Click += buttonX1_Click;
            Controls.Add(grid1);
            Controls.Add(textBox1);
            Controls.Add(buttonX1);
        }

        /// <summary>Shows the history of the contact; pks is the contact's pk per fiscal period (a Hashtable), or the contact's pk itself.</summary>
        public void StartGetInfo(object pks, long contactPK)
        {
            this.contactPK = contactPK;
            this.pks = new List<object> { contactPK };
            if (pks is Hashtable)
                this.pks.AddRange(new ArrayList(((Hashtable)pks).Values).ToArray());
            grid1_Refresh();
        }

        void grid1_Refresh()
        {
            // The leading 0 keeps the IN list valid. Two pks give "in (0, @p0, @p1)", each value
            // bound as a long.
            string inList = "0";
            List<object> parameters = new List<object>();
            for (int i = 0; i < pks.Count; i++)
            {
                inList += ", @p" + i;
                parameters.Add("@p" + i);
                parameters.Add(Convert.ToInt64(pks[i]));
            }
            // Only the note text is shown, highest pk first.
            grid1.DataSource = MainAction.PublicSelectParams("select body from CustomersHistory where customerPK in (" + inList + ") order by pk desc", parameters.ToArray());
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty || contactPK == 0)
                return;
            // The note is saved under the current contactPK only, yet it shows again through the
            // full pk list.
            MainAction.Execute("insert into CustomersHistory (customerPK, body) values (@c, @b)", PublicVars.publicConString, "@c", contactPK, "@b", textBox1.Text.Trim());
            textBox1.Clear();
            grid1_Refresh();
        }
    }
}
