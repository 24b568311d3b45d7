/*
 * Shows the products, quantities and notes of one invoice grouped by depot. It prints them through
 * a Stimulsoft report when Print (the base OK button) or a row double-click calls Accept.
 */
using System.Data;
using System.Windows.Forms;
using Public;
using Stimulsoft.Report;

namespace Customization.Kharidforoosh
{
    /// <summary>The depot-out slip of an invoice: its lines by depot; OK prints the slip in the size chosen in settingKharidForoosh (A4 or A5).</summary>
    public class DepoOut : TableDialog
    {
        readonly long factorPK;

        public DepoOut(long factorPK)
        {
            this.factorPK = factorPK;
            Text = "حواله خروج از انبار";
            panel1.Controls.Remove(textBox1);
            buttonX1.Visible = buttonX2.Visible = label1.Visible = false;
            buttonX3.Text = "Print";
        }

        protected override void RefreshRows()
        {
            Fill("select depo.name as depo, products.name, factorBody.quantity, factorBody.description from factorBody inner join products on products.pk = factorBody.productPK left join depo on depo.pk = factorBody.depoPK where factorBody.headerCode = @h order by depo.name, factorBody.pk", "@h", factorPK);
        }

        protected override void Accept()
        {
            DataTable setting = Select("select depoOutPrintSelect from settingKharidForoosh where fpCode = @fp", "@fp", PublicVars.fpCode);
            // With no settings row, size is null and Convert.ToString gives an empty string, so
            // the A4 layout is used; only the exact value depoOuta5ToolStripMenuItem picks A5.
            object size = setting.Rows.Count > 0 ? setting.Rows[0][0] : null;
            StiReport report = new StiReport();
            report.Load(Application.StartupPath + (System.Convert.ToString(size) == "depoOuta5ToolStripMenuItem" ? @"\print\kharidforoosh\DepoOutA5.mrt" : @"\print\kharidforoosh\DepoOutA4.mrt"));
            DataTable lines = (DataTable)grid1.DataSource;
            // The report gets the grid's own table, renamed before RegData so that it is
            // registered under DepoOut.
            lines.TableName = "DepoOut";
            report.RegData(lines);
            report.Compile();
            report.Show(this);
        }
    }
}
