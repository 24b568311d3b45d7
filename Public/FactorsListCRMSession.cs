using System;
using System.Collections;
using System.Data;

namespace Public
{
    /// <summary>Invoices and orders a receipt or issue (ResidHavaleh) is made from; the choice goes to ResidHavaleh's static exType, exPK and factorHeaderPKForSession, which it fills its lines from after ShowDialog.</summary>
    public class FactorsListCRMSession : PickerForm
    {
        public FactorsListCRMSession(ArrayList factorTypes, string date1, string date2, string factorType, string exType, long exPK)
        {
            Text = "لیست فاکتورها";
            FillFactors(factorTypes, date1, date2);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            long pk = Convert.ToInt64(row["pk"]);
            DialogData.SetCaller(row["factorType"].ToString(), "Kharidforoosh.ResidHavaleh.exType");
            DialogData.SetCaller(pk, "Kharidforoosh.ResidHavaleh.exPK", "Kharidforoosh.ResidHavaleh.factorHeaderPKForSession");
            return true;
        }
    }
}
