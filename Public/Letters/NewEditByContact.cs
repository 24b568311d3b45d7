/*
 * Loads a letter by letterPK into the number, date and text fields. When no row has that pk, it
 * proposes the next number for the fiscal period and today's date instead. The top label shows the
 * contact's name, using the letter's own contact when a row was found. Save requires text and a
 * date, then inserts a new row for contactPK or updates the existing letter, shows a success
 * message and closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.Letters
{
    /// <summary>Writes a letter to a contact (letterPK 0 and the contact's pk) or edits a letter (its pk and contact 0): number, date and text in table letters.</summary>
    public partial class NewEditByContact : Form
    {
        /// <summary>
        /// contactPK is replaced on load by the stored contact when the letter row is found.
        /// </summary>
        long letterPK, contactPK;

        public NewEditByContact(long letterPK, long contactPK)
        {
            this.letterPK = letterPK;
            this.contactPK = contactPK;
            InitializeComponent();
        }

        private void NewEditByContact_Load(object sender, EventArgs e)
        {
            DataTable dt = MainAction.PublicSelectParams("select * from letters where pk = @pk", "@pk", letterPK);
            if (dt.Rows.Count > 0)
            {
                contactPK = Convert.ToInt64(dt.Rows[0]["contactPK"]);
                nTextBox1.Text = dt.Rows[0]["number"].ToString();
                calendar1.SetDate(dt.Rows[0]["date"].ToString());
                textBox1.Text = dt.Rows[0]["subject"].ToString();
            }
            else
            {
                // The next number is the period's largest plus one, or 1 when the period has no
                // letters; for example, a max of 14 gives 15. The user may still change it.
                nTextBox1.Text = MainAction.PublicScalarParams("select ifnull(max(number), 0) + 1 from letters where fpCode = @fp", "@fp", PublicVars.fpCode).ToString();
                calendar1.SetDate(CommonHelpers.GetCurrentDate());
            }
            label4.Text = CommonHelpers.GetCustomerName(contactPK);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == string.Empty || calendar1.GetDate() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی ، لطفا تاریخ و متن نامه را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Insert or update is chosen by letterPK being 0, not by whether load found a row; the
            // update leaves the stored contactPK and fpCode unchanged.
            if (letterPK == 0)
                MainAction.Execute("insert into letters (contactPK, number, date, subject, fpCode) values (@c, @n, @d, @s, @fp)", PublicVars.publicConString,
                    "@c", contactPK, "@n", nTextBox1.SimpleText, "@d", calendar1.GetDate(), "@s", textBox1.Text.Trim(), "@fp", PublicVars.fpCode);
            else
                MainAction.Execute("update letters set number = @n, date = @d, subject = @s where pk = @pk", PublicVars.publicConString,
                    "@n", nTextBox1.SimpleText, "@d", calendar1.GetDate(), "@s", textBox1.Text.Trim(), "@pk", letterPK);
            CommonHelpers.SuccessMessage();
            Close();
        }
    }
}
