using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    /// <summary>
    /// What the cheque operation screens share (a cheque put to an account, collected, cashed or
    /// bounced): the operation document of the given table, opened by its key, with its date and
    /// the details of its cheque.
    /// </summary>
    public class ChequeDocument : Form
    {
        protected readonly DataGridView grid1 = new DataGridView();

        public ChequeDocument(string table, string title, long pk)
        {
            Text = title;
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(460, 300);
            grid1.Dock = DockStyle.Fill;
            grid1.ReadOnly = true;
            grid1.AllowUserToAddRows = false;
            grid1.RowHeadersVisible = false;
            grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid1.Columns.Add("title", "");
            grid1.Columns.Add("value", "");
            Controls.Add(grid1);
            DataTable dt = MainAction.PublicSelectParams("select d.date, d.time, cheque.number, cheque.hesab, cheque.shobe, cheque.sarresidDate, cheque.price, cheque.description from [" + table +
                "] d left join cheque on cheque.pk = d.chequePK where d.pk = @pk and d.fpCode = @fp", "@pk", pk, "@fp", PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }
            string[] titles = { "تاریخ", "ساعت", "شماره چک", "شماره حساب", "شعبه", "سررسید", "مبلغ", "شرح" };
            for (int i = 0; i < titles.Length; i++)
            {
                grid1.Rows.Add(titles[i], i == 6 ? Class1.money(dt.Rows[0][i].ToString()) : dt.Rows[0][i].ToString());
            }
        }
    }
}
