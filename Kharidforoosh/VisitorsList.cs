using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>Chooses one of the given visitors (a table with a visitorPK column of user pks); the choice goes to the static visitorPK of the caller named by source.</summary>
    public class VisitorsList : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "MainFormFactor", "Kharidforoosh.MainFormFactor.visitorPK" },
            { "KhadamatFactor", "CarFix.KhadamatFactor.visitorPK" }
        };

        string source;

        public VisitorsList(DataTable visitors, string source)
        {
            this.source = source;
            Text = "بازاریاب ها";
            List<object> pks = new List<object>();
            foreach (DataRow r in visitors.Rows)
                pks.Add(r["visitorPK"]);
            List<object> p = new List<object>();
            Fill("select pk, code, trim(ifnull(name, '') || ' ' || ifnull(family, '')) as name, userName from users where pk in (" + InList(pks, "@u", p) + ") order by code", p.ToArray());
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            if (callers.ContainsKey(source))
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), callers[source]);
            return true;
        }
    }
}
