/*
 * Lists every line of the current period's vouchers with tick boxes. On accept, it appends copies
 * of the ticked lines to the manual voucher (type 1) whose number is typed in targetTxt. Each copy
 * keeps the source line's accounts, amounts and description. It takes the target's pk, the next
 * row numbers and the target header's status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Hesabdari
{
    /// <summary>Copies the ticked lines (articles) of the period's vouchers to the end of the manual voucher whose number is typed below the list.</summary>
    public class CopyArticle : PickerForm
    {
        NumericTextBox.NTextBox targetTxt = new NumericTextBox.NTextBox();

        public CopyArticle()
        {
            Text = "کپی آرتیکل";
            checkable = true;
            Fill("select shBody.pk, shHeader.code, shHeader.date, shBody.description, shBody.bedehkar, shBody.bestankar from shBody inner join shHeader on shHeader.pk = shBody.headerPK"
                + " where shHeader.fpCode = @fp order by shHeader.code, shBody.radif", "@fp", PublicVars.fpCode);
            grid1.Columns["description"].HeaderText = "شرح";
            grid1.Columns["bedehkar"].HeaderText = "بدهکار";
            grid1.Columns["bestankar"].HeaderText = "بستانکار";
            Label label = new Label();
            label.Text = "به سند شماره";
            label.AutoSize = true;
            panel1.Controls.Add(label);
            panel1.Controls.Add(targetTxt);
        }

        protected override bool Accept()
        {
            List<DataRow> rows = CheckedRows();
            if (rows.Count == 0)
                return false;
            // Only a type 1 voucher of the current period matches. If none does, Accept returns
            // false after the message and nothing is inserted.
            DataTable target = MainAction.PublicSelectParams("select pk, status from shHeader where code = @code and type = 1 and fpCode = @fp", "@code", targetTxt.SimpleText, "@fp", PublicVars.fpCode);
            if (target.Rows.Count == 0)
            {
                MessageBox.Show("کاربر گرامی ، سند دستی با این شماره یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            long headerPK = Convert.ToInt64(target.Rows[0]["pk"]);
            // New rows are numbered on from the target's current line count. A target with 3 lines
            // gets radif 3 for the first copy and 4 for the second, since radif++ hands out the
            // value before raising it.
            long radif = Convert.ToInt64(MainAction.PublicSelectParams("select count(*) as co from shBody where headerPK = @h", "@h", headerPK).Rows[0]["co"]);
            foreach (DataRow row in rows)
            {
                // The copy is made by insert-select on the server, one statement per ticked line.
                // Type is forced to 1, and status comes from the target header, not from the
                // source line.
                MainAction.Execute("insert into shBody (headerPK, radif, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, bedBes, shenavar, atf, status, type, fpCode)"
                    + " select @h, @radif, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, bedBes, shenavar, atf, @status, 1, fpCode from shBody where pk = @pk",
                    PublicVars.publicConString, "@h", headerPK, "@radif", radif++, "@status", target.Rows[0]["status"], "@pk", row["pk"]);
            }
            return true;
        }
    }
}
