/*
 * Lists the purchase requests of the current fiscal period whose date falls in a range, newest
 * number first, and on acceptance passes the chosen request's customer and pk to the targets named
 * under Kharidforoosh.ResidHavaleh through DialogData.SetCaller. The customerPK column is fetched
 * only to be passed on, so it is hidden once the grid binds.
 */
using System;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>Purchase requests (factorType darkhastkharid) in a date range; the chosen one goes to ResidHavaleh's darkhastKharidPK and darkhastKharidCustomer, which it fills its lines from after ShowDialog.</summary>
    public class DarkhastKharidList : PickerForm
    {
        public DarkhastKharidList(string date1, string date2, string source)
        {
            Text = "درخواستهای خرید";
            // Only the first ten characters of the stored date are compared, so a date stored with
            // a time after it still matches. Both bounds are inclusive, and the comparison is on
            // text, so the dates must share one fixed-width year/month/day form.
            Fill("select factorHeader.pk, factorHeader.code, substr(factorHeader.date, 1, 10) as date, factorHeader.customerPK, " + ContactName + " as customer"
                + " from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.fpCode = @fp and factorHeader.factorType = 'darkhastkharid'"
                + " and substr(factorHeader.date, 1, 10) between @d1 and @d2 order by factorHeader.code desc", "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2);
            // The column exists only after binding, which is why the check runs here. It runs on
            // every binding, so a refill hides it again.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("customerPK")) grid1.Columns["customerPK"].Visible = false; };
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            // A request with no customer passes 0 as its customer.
            DialogData.SetCaller(Convert.ToInt64(row["customerPK"] == DBNull.Value ? 0 : row["customerPK"]), "Kharidforoosh.ResidHavaleh.darkhastKharidCustomer");
            DialogData.SetCaller(Convert.ToInt64(row["pk"]), "Kharidforoosh.ResidHavaleh.darkhastKharidPK");
            return true;
        }
    }
}
