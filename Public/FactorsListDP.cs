using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Invoices of the given types and dates that a receipt or payment can be tied to; the choice goes to the static relatedFactorPK and relatedFactorSource of the caller named by source.</summary>
    public class FactorsListDP : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "daryaft", "Khazaneh.Daryaft" },
            { "pardakht", "Khazaneh.Pardakht" }
        };

        /// <summary>Set by the caller before ShowDialog.</summary>
        public static bool showPrice;

        string source;

        public FactorsListDP(ArrayList factorTypes, string date1, string date2, string source)
        {
            this.source = source;
            Text = "لیست فاکتورها";
            FillFactors(factorTypes, date1, date2);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
            {
                DialogData.SetCaller(row["factorType"].ToString(), type + ".relatedFactorSource");
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), type + ".relatedFactorPK");
            }
            return true;
        }
    }
}
