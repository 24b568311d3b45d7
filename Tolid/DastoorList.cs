/*
 * Lists this fpCode's production orders, newest code first. On Accept it passes the chosen pk to
 * DialogData.SetCaller, together with the field path mapped from source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Tolid
{
    /// <summary>Production order picker: the chosen order's pk goes to the static sanadPK of the caller named by source, which loads it when activated again.</summary>
    public class DastoorList : PickerForm
    {
        /// <summary>
        /// Maps a source name, matched without regard to case, to the static field that receives
        /// the pk; only "toliddastoor" is known.
        /// </summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "toliddastoor", "Tolid.TolidDastoor.sanadPK" }
        };

        string source;

        public DastoorList(string source)
        {
            this.source = source;
            Text = "لیست دستورهای تولید";
            Fill("select TolidDastoorHeader.pk, TolidDastoorHeader.code, substr(TolidDastoorHeader.date, 1, 10) as date, products.name, TolidDastoorHeader.quantity from TolidDastoorHeader"
                + " left join products on products.pk = TolidDastoorHeader.productPK where TolidDastoorHeader.fpCode = @fp order by TolidDastoorHeader.code desc", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            // With no current row Accept returns false; an unknown source still returns true
            // without passing anything on.
            if (row == null)
                return false;
            string path;
            if (callers.TryGetValue(source, out path))
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), path);
            return true;
        }
    }
}
