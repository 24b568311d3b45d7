using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>Receipts or issues (resid, havaleh) in a date range; the chosen one is opened in the caller: ResidHavaleh loads it, MainFormFactor takes it as residHavalehPK to fill an invoice from.</summary>
    public class FactorsListResidHavaleh : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ResidHavaleh", "Kharidforoosh.ResidHavaleh.openPK" },
            { "MainFormFactor", "Kharidforoosh.MainFormFactor.residHavalehPK" }
        };

        string source;

        /// <summary>freeOnly: only documents no invoice was made from yet.</summary>
        public FactorsListResidHavaleh(string factorType, string date1, string date2, string source, bool freeOnly)
        {
            this.source = source;
            Text = factorType == "resid" ? "رسیدهای انبار" : "حواله های انبار";
            FillFactors(new[] { factorType }, date1, date2);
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
