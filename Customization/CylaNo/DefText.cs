using System;
using System.Text;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    /// <summary>
    /// The stock texts of one of the invoice's terms boxes (descriptionMNG titles, per fiscal period,
    /// whose source is the box's name).
    /// Add stores the typed text; OK hands the chosen one, as rich text, to MainFormFactor.defText,
    /// which the invoice puts in the box it named when it is active again.
    /// </summary>
    public class DefText : TableDialog
    {
        readonly string source;

        public DefText(string source)
        {
            this.source = source;
            Text = "متن های پیش فرض";
            label1.Text = "Text";
        }

        protected override void RefreshRows()
        {
            Fill("select pk, title from descriptionMNG where source = @s and fpcode = @fp order by title", "@s", source, "@fp", PublicVars.fpCode);
        }

        protected override void AddRow(string text)
        {
            Execute("insert into descriptionMNG (source, title, fpcode) values (@s, @t, @fp)", "@s", source, "@t", text, "@fp", PublicVars.fpCode);
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from descriptionMNG where pk = @pk", "@pk", pk);
        }

        protected override void Accept()
        {
            if (SelectedPK == 0)
            {
                return;
            }
            // Written as RTF with \u escapes: Mono's RichTextBox.Rtf does not write Persian letters.
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi ");
            foreach (char c in Convert.ToString(grid1.CurrentRow.Cells["title"].Value))
            {
                rtf.Append(c > 127 ? @"\u" + (int)c + "?" : "{}\\".IndexOf(c) >= 0 ? "\\" + c : c.ToString());
            }
            MainFormFactor.defText = rtf.Append("}").ToString();
            Close();
        }
    }
}
