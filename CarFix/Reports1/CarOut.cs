/*
 * Lists the current fiscal period's car exits, newest first, each with its reception number, the
 * customer's joined name, chassis and plate; left joins keep an exit whose reception or contact
 * row is missing, with those columns empty.
 */
using System.Data;
using Public;
using Public.DBManagement;

namespace CarFix.Reports1
{
    /// <summary>Report of the cars that left the workshop (carout), with their reception and customer.</summary>
    public class CarOut : CarListForm
    {
        public CarOut()
            : base("گزارش خروج خودرو")
        {
        }

        protected override DataTable GetRows()
        {
            return MainAction.PublicSelectParams("select carout.pk, carout.outTime, carreception.pCode as reception, trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as customer, carreception.shasiNo, carreception.pelakIran from carout left join carreception on carreception.pk = carout.receptionpk left join contacts on contacts.pk = carreception.customerPK where carout.fpCode = @fp order by carout.pk desc", "@fp", PublicVars.fpCode);
        }
    }
}
