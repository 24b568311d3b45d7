using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>The exit of a reception's car from the workshop (carout): lists its exits and records one now.</summary>
    public class FreeUpCarTable : CarListForm
    {
        private readonly long receptionPK;

        public FreeUpCarTable(long receptionPK)
            : base("ترخیص خودرو")
        {
            this.receptionPK = receptionPK;
            ToolStrip strip = new ToolStrip();
            ToolStripButton free = new ToolStripButton("ثبت خروج خودرو");
            strip.Items.Add(free);
            Controls.Add(strip);
            free.Click += (s, e) => FreeUp();
        }

        protected override DataTable GetRows()
        {
            return MainAction.PublicSelectParams("select pk, outTime from carout where receptionpk = @r and fpCode = @fp order by pk", "@r", receptionPK, "@fp", PublicVars.fpCode);
        }

        /// <summary>Records the exit at the current date and time; a car already out is refused.</summary>
        private void FreeUp()
        {
            if (GetRows().Rows.Count > 0)
            {
                MessageBox.Show("خروج این خودرو قبلا ثبت شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            MainAction.Execute("insert into carout (fpCode, outTime, receptionpk) values (@fp, @t, @r)", PublicVars.publicConString, "@fp", PublicVars.fpCode, "@t", Class1.GetCurrentDate() + " " + Class1.GetCurrentTime(), "@r", receptionPK);
            rows = GetRows();
            grid.DataSource = rows;
        }
    }
}
