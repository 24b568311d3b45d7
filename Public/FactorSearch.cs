using System;
using System.Data;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Finds an invoice of one type; the choice goes to the static dPK1 of the invoice form it was opened from, which opens that invoice when it is activated again.</summary>
    public class FactorSearch : PickerForm
    {
        /// <summary>Both invoice forms (Kharidforoosh and CylaNo MainFormFactor) pass only the invoice type, so the caller is the form that was active when the search was opened.</summary>
        Form caller = Form.ActiveForm;

        public FactorSearch(string factorType)
        {
            Text = "جستجوی فاکتور";
            FillFactors(new[] { factorType }, "1300/01/01", "1450/01/01");
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            if (caller != null)
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), caller.GetType().FullName + ".dPK1");
            return true;
        }
    }
}
