using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Warehouse picker. The chosen warehouse's pk, code and name go to the static fields depoPk (or depoPK), depoCode and depoName of the caller named by source.</summary>
    public class DepoSearch1 : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "KhadamatFactor", "CarFix.KhadamatFactor" },
            { "CarResidHavaleh", "CarFix.CarResidHavaleh" },
            { "CylaNoMainForm", "Customization.CylaNo.MainFormFactor" },
            { "MainForm", "Kharidforoosh.MainFormFactor" },
            { "ResidHavaleh", "Kharidforoosh.ResidHavaleh" },
            { "AnbarToAnbar", "Kharidforoosh.AnbarToAnbar" },
            { "TolidDastoor", "Tolid.TolidDastoor" }
        };

        string source;

        /// <summary>productPK is the product the warehouse is chosen for (0 for none).</summary>
        public DepoSearch1(string source, long productPK)
        {
            this.source = source;
            Text = "انتخاب انبار";
            Fill("select pk, code, name from depo where fpCode = @fp order by code", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
            {
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), type + ".depoPk", type + ".depoPK");
                DialogData.SetCaller(row["name"].ToString(), type + ".depoName");
                DialogData.SetCaller(row["code"].ToString(), type + ".depoCode");
            }
            return true;
        }
    }
}
