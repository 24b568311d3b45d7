/*
 * Replaces one text with another inside the descriptions of the current fiscal period's voucher
 * headers (shHeader) and voucher lines (shBody). It then reports how many lines held the old text.
 * Both words are trimmed before use.
 */
using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Hesabdari
{
    /// <summary>Replaces a word with another in the descriptions of the period's vouchers, their headers and their lines.</summary>
    public partial class ChangeWord : Form
    {
        public ChangeWord()
        {
            InitializeComponent();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // A blank or all-space word is refused here, so no update ever runs with an empty
            // search text.
            if (textBox1.Text.Trim() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی ، لطفا کلمه را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textBox1.Focus();
                return;
            }
            object[] p = { "@old", textBox1.Text.Trim(), "@new", textBox2.Text.Trim(), "@fp", PublicVars.fpCode };
            // The lines are counted before the updates, because afterwards the old text may be
            // gone. Only shBody is counted, so a word found only in headers reports 0.
            long count = Convert.ToInt64(MainAction.PublicSelectParams("select count(*) as co from shBody where fpCode = @fp and instr(description, @old) > 0", p).Rows[0]["co"]);
            MainAction.Execute("update shHeader set description = replace(description, @old, @new) where fpCode = @fp and instr(description, @old) > 0", PublicVars.publicConString, p);
            MainAction.Execute("update shBody set description = replace(description, @old, @new) where fpCode = @fp and instr(description, @old) > 0", PublicVars.publicConString, p);
            MessageBox.Show("کاربر گرامی ، شرح " + count + " آرتیکل تغییر کرد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
