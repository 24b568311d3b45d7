/*
 * Lists the workshop appointments of the current fpCode, newest first, and passes the picked one's
 * pk back to the caller. GetRows supplies the rows and Pick gets the chosen row; both override
 * CarListForm.
 */
using System;
using System.Data;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>Search of the workshop appointments (carfixNobatdehi): the chosen one goes to the contact form (ContactsSimple1.nobatDehiPK), which copies its person.</summary>
    public class CarNobatDehiSearch : CarListForm
    {
        private readonly string source;

        public CarNobatDehiSearch(string source)
            : base("جستجوی نوبت دهی")
        {
            this.source = source;
        }

        protected override DataTable GetRows()
        {
            // fpCode is bound as the @fp parameter, not concatenated into the text. Ordering by pk
            // descending puts the latest appointments first.
            return MainAction.PublicSelectParams("select pk, haFamily, haname, honame, mobile, nationalCode, eqtesadiCode from carfixNobatdehi where fpCode = @fp order by pk desc", "@fp", PublicVars.fpCode);
        }

        protected override void Pick(DataRow row)
        {
            // Only the "contactssimple" source does anything; any other source makes a pick do
            // nothing.
            if (source == "contactssimple")
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), "Customization.CylaNo.ContactsSimple1.nobatDehiPK", "Dossiers.Contacts.ContactsSimple1.nobatDehiPK");
        }
    }
}
