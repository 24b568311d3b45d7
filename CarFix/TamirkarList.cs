/*
 * Lists the users of the current fiscal period, sorted by family and then name, and on a pick
 * writes the chosen pk into DialogData under the path that source selects; when the form is shown,
 * the grid moves to the row of the given tamirkarPK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>Repairman (user) picker: the choice goes to the caller's tamirkarPK; tamirkarPK, when above 0, is the row shown first.</summary>
    public class TamirkarList : CarListForm
    {
        /// <summary>
        /// A source not listed here makes Pick write nothing.
        /// </summary>
        private static readonly Dictionary<string, string> callers = new Dictionary<string, string>
        {
            { "KhadamatFactor", "CarFix.KhadamatFactor.tamirkarPK" },
            { "CarResidHavaleh", "CarFix.CarResidHavaleh.tamirkarPK" },
            { "bkhadamatcarfixuser", "Kharidforoosh.MainFormFactor.tamirkarPK" }
        };
        private readonly string source;
        private readonly long tamirkarPK;

        public TamirkarList(string source, bool multiSelect, long tamirkarPK)
            : base("لیست تعمیرکاران")
        {
            this.source = source;
            this.tamirkarPK = tamirkarPK;
            Shown += (s, e) =>
            {
                // Every row is checked, so with duplicate pks the last match becomes current; with
                // no match, such as tamirkarPK 0, the current cell stays where the grid put it.
                foreach (DataGridViewRow r in grid.Rows)
                    if (Convert.ToInt64(r.Cells["pk"].Value) == this.tamirkarPK)
                        grid.CurrentCell = r.Cells["name"];
            };
        }

        protected override DataTable GetRows()
        {
            return MainAction.PublicSelectParams("select pk, trim(ifnull(family, '') || ' ' || ifnull(name, '')) as name from users where fpCode = @fp order by family, name", "@fp", PublicVars.fpCode);
        }

        protected override void Pick(DataRow row)
        {
            string path;
            if (callers.TryGetValue(source, out path))
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), path);
        }
    }
}
