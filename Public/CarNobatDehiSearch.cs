/*
 * Lists the car repair appointments of the current fiscal period, highest pk first, with a display
 * name built from haFamily, haname and honame plus the mobile. Accepting writes the appointment pk
 * into nobatDehiPK of the mapped caller type.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Picker of the car-repair appointments (carfixNobatdehi) of this fiscal period; the chosen appointment goes to nobatDehiPK of the caller named by source.</summary>
    public class CarNobatDehiSearch : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "contactssimple", "Customization.CylaNo.ContactsSimple1" }
        };

        string source;

        public CarNobatDehiSearch(string source)
        {
            this.source = source;
            Text = "جستجوی نوبت";
            // ifnull turns missing parts into empty strings, and trim removes the spaces left at
            // the ends. For example, haFamily "X" with the other two null gives "X  ", which trims
            // to "X".
            Fill("select pk, trim(ifnull(haFamily, '') || ' ' || ifnull(haname, '') || ' ' || ifnull(honame, '')) as name, mobile from carfixNobatdehi where fpCode = @fp order by pk desc", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string type;
            // Only the source "contactssimple", in any case, maps to a caller; any other source
            // accepts without writing anything.
            if (callers.TryGetValue(source, out type))
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), type + ".nobatDehiPK");
            return true;
        }
    }
}
