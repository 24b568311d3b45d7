/*
 * Lists this fpCode's production formulas by code. On Accept it passes the chosen pk to
 * DialogData.SetCaller, together with the field path mapped from source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Tolid
{
    /// <summary>Production formula picker: the chosen formula's pk goes to the static sanadPK1 of the caller named by source, which loads it when activated again.</summary>
    public class FormuleList : PickerForm
    {
        /// <summary>
        /// Maps a source name, matched without regard to case, to the static field that receives
        /// the pk; only "TolidFormule" is known.
        /// </summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TolidFormule", "Tolid.TolidFormule.sanadPK1" }
        };

        string source;

        public FormuleList(string source)
        {
            this.source = source;
            Text = "لیست فرمول های ساخت";
            Fill("select TolidFormuleHeader.pk, TolidFormuleHeader.code, TolidFormuleHeader.name, products.name as product, TolidFormuleHeader.quantity from TolidFormuleHeader"
                + " left join products on products.pk = TolidFormuleHeader.productPK where TolidFormuleHeader.fpCode = @fp order by TolidFormuleHeader.code", "@fp", PublicVars.fpCode);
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
