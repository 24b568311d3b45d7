/*
 * Lists the invoice headers of one factorType in the current fpCode whose date part falls between
 * date1 and date2, highest code first, with each header's reception number and user name. GetRows
 * supplies the rows, and Pick hands the chosen row's pk back through DialogData. The filter values
 * are fixed when the list is built, so a new range needs a new instance.
 */
using System;
using System.Data;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>The workshop receipts or issues (factorType) dated between date1 and date2; the chosen one opens in the CarResidHavaleh form (its dPK).</summary>
    public class CarResidHavalehList : CarListForm
    {
        /// <summary>
        /// GetRows reads factorType, date1 and date2 every time it runs, so these are the only
        /// inputs of the query besides PublicVars.fpCode.
        /// </summary>
        private readonly string factorType, date1, date2, source;

        public CarResidHavalehList(string factorType, string date1, string date2, string source)
            : base("لیست اسناد")
        {
            this.factorType = factorType;
            this.date1 = date1;
            this.date2 = date2;
            this.source = source;
        }

        protected override DataTable GetRows()
        {
            // substr(date, 1, 10) drops the time stored after the date, so a header on the last
            // day of the range still matches d2. The left joins keep headers with no reception or
            // user: reception comes back null and userName comes back empty after trim.
            return MainAction.PublicSelectParams("select factorHeader.pk, factorHeader.code, substr(factorHeader.date, 1, 10) as date, carreception.pCode as reception, trim(ifnull(users.family, '') || ' ' || ifnull(users.name, '')) as userName from factorHeader left join carreception on carreception.pk = factorHeader.relatedFactor left join users on users.pk = factorHeader.userPK where factorHeader.factorType = @t and factorHeader.fpCode = @fp and substr(factorHeader.date, 1, 10) between @d1 and @d2 order by factorHeader.code desc",
                "@t", factorType, "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2);
        }

        protected override void Pick(DataRow row)
        {
            // The pk is stored under the caller key that names CarResidHavaleh's dPK, which is the
            // form that opens the chosen document.
            DialogData.SetCaller(Convert.ToInt64(row["pk"]), "CarFix.CarResidHavaleh.dPK");
        }
    }
}
