using System;
using System.Collections;
using System.Data;

namespace Public
{
    /// <summary>Invoices of the given types a receipt or issue (ResidHavaleh) is made from; the choice goes to its factorHeaderPKForSession, which it fills its lines from, and for a sales pre-invoice (rhpishfactorforoosh) to its pishFactorForooshPK1 too.</summary>
    public class FactorsList : PickerForm
    {
        string target;

        public FactorsList(ArrayList factorTypes, string date1, string date2, string target, int mode)
        {
            this.target = target;
            Text = "لیست فاکتورها";
            FillFactors(factorTypes, date1, date2);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            long pk = Convert.ToInt64(row["pk"]);
            if (target == "rhpishfactorforoosh")
                DialogData.SetCaller(pk, "Kharidforoosh.ResidHavaleh.pishFactorForooshPK1");
            DialogData.SetCaller(pk, "Kharidforoosh.ResidHavaleh.factorHeaderPKForSession");
            return true;
        }
    }
}
