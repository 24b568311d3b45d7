/*
 * Lists the car receptions of the current fiscal period, newest first, and on a pick writes the
 * chosen row's pk and code into DialogData under the key prefix that source selects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;
using Public.DBManagement;

namespace CarFix
{
    /// <summary>Reception picker: the chosen reception's pk and number go to the caller named by source (QC, CarResidHavaleh, KhadamatFactor).</summary>
    public class ReceptionList : CarListForm
    {
        /// <summary>
        /// Maps a source name to the key prefix used with DialogData; a source missing here makes
        /// Pick write nothing.
        /// </summary>
        private static readonly Dictionary<string, string> callers = new Dictionary<string, string>
        {
            { "QC", "CarFix.QC" },
            { "CarResidHavaleh", "CarFix.CarResidHavaleh" },
            { "Reception", "CarFix.Reception" },
            { "KhadamatFactor", "CarFix.KhadamatFactor" }
        };
        private readonly string source;

        public ReceptionList(string source)
            : base("لیست پذیرش ها")
        {
            this.source = source;
        }

        protected override DataTable GetRows()
        {
            // Left joins keep receptions that have no customer or model; the name joins family,
            // name and HOName with single spaces and trims only the ends, e.g. a lone HOName "X"
            // gives "X".
            return MainAction.PublicSelectParams("select carreception.pk, carreception.pCode as code, carreception.pdate as date, trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as customer, carModel.description as model, carreception.shasiNo, carreception.pelakIran from carreception left join contacts on contacts.pk = carreception.customerPK left join carModel on carModel.pk = carreception.modelPK where carreception.fpCode = @fp order by carreception.pk desc", "@fp", PublicVars.fpCode);
        }

        protected override void Pick(DataRow row)
        {
            string caller;
            if (!callers.TryGetValue(source, out caller))
                return;
            long code;
            // An empty or non-numeric code leaves code at 0, while pk must convert.
            long.TryParse(row["code"].ToString(), out code);
            DialogData.SetCaller(Convert.ToInt64(row["pk"]), caller + ".receptionPK");
            DialogData.SetCaller(code, caller + ".receptionCode");
        }
    }
}
