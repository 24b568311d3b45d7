/*
 * For a return invoice, lists the earlier lines of the same product with the same party in the
 * current fiscal year, newest first, and hands the chosen line's unit price to the caller mapped
 * from source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>For a return (bkharid, bforoosh): the earlier purchase or sale lines of the product with the party up to the date; the chosen line's unit price goes to the caller's static uPrice.</summary>
    public class BKharidForoosh : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "MainFormFactor", "Kharidforoosh.MainFormFactor.uPrice" }
        };

        string source;

        public BKharidForoosh(string source, string factorType, long customerPK, long productPK, string date)
        {
            this.source = source;
            Text = factorType == "bkharid" ? "خریدهای قبلی" : "فروشهای قبلی";
            // A bkharid type searches kharid invoices and any other type searches foroosh. The
            // first 10 characters of the header date are compared with date as text, not as a
            // date.
            Fill("select factorBody.pk, factorHeader.code as number, substr(factorHeader.date, 1, 10) as date, factorBody.quantity, factorBody.uniqPrice as price"
                + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.factorType = @t and factorHeader.customerPK = @c"
                + " and factorBody.productPK = @p and factorHeader.fpCode = @fp and substr(factorHeader.date, 1, 10) <= @d order by factorHeader.date desc",
                "@t", factorType == "bkharid" ? "kharid" : "foroosh", "@c", customerPK, "@p", productPK, "@fp", PublicVars.fpCode, "@d", date);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            if (callers.ContainsKey(source))
                DialogData.SetCaller(Convert.ToDouble(row["price"] == DBNull.Value ? 0 : row["price"]), callers[source]);
            return true;
        }
    }
}
