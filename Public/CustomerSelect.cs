using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Contact picker limited to the given contact types (customer, shoraka, hazineh, daramad). The chosen contact goes to the static customerPK and customerName of the caller named by source.</summary>
    public class CustomerSelect : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Daryaft", "Khazaneh.Daryaft" },
            { "Pardakht", "Khazaneh.Pardakht" },
            { "MainFormFactor", "Kharidforoosh.MainFormFactor" },
            { "CylaNoMainFormFactor", "Customization.CylaNo.MainFormFactor" }
        };

        /// <summary>Set by the caller before ShowDialog: whether the window has its control box, and the invoice type it is opened for.</summary>
        public static bool showControlBox = true;
        public static string sourceHidden = string.Empty;
        public string accessCustomers = string.Empty;

        string source;

        public CustomerSelect(string source, params string[] types)
        {
            this.source = source;
            Text = "انتخاب طرف حساب";
            List<object> p = new List<object> { "@fp", PublicVars.fpCode };
            Fill("select pk, code, " + ContactName + " as name from contacts where fpCode = @fp and type in (" + InList(types, "@t", p) + ") order by code", p.ToArray());
            Load += (s, e) => ControlBox = showControlBox;
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
            {
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), type + ".customerPK");
                DialogData.SetCaller(row["name"].ToString(), type + ".customerName");
            }
            return true;
        }
    }
}
