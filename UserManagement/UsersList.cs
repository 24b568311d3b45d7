/*
 * Lists the active users of the current fpCode in a picker and, on accept, passes the chosen row's
 * pk to DialogData.SetCaller together with a path looked up by source, so that the right caller
 * receives the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace UserManagement
{
    /// <summary>User picker; the chosen user goes to the static userPK of the caller named by source.</summary>
    public class UsersList : PickerForm
    {
        /// <summary>
        /// Keys are compared ignoring case, so a source of "qc" still finds the QC path.
        /// </summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "QC", "CarFix.QC.userPK" },
            { "Reception", "CarFix.Reception.userPK" }
        };

        string source;

        public UsersList(string source)
        {
            this.source = source;
            Text = "انتخاب کاربر";
            Fill("select pk, userName, trim(ifnull(name, '') || ' ' || ifnull(family, '')) as name from users where fpCode = @fp and active = 1 order by pk", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            // With no current row, Accept returns false.
            if (row == null)
                return false;
            string path;
            // An unknown source skips SetCaller but still returns true, so the picker accepts
            // without handing on a user.
            if (callers.TryGetValue(source, out path))
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), path);
            return true;
        }
    }
}
