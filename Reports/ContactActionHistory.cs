/*
 * Builds a party's statement from one query joining three sources: invoices, receipts and
 * payments. One read delegate serves both Load and Activated. It reads every row of the current
 * fiscal period and then narrows them to the date range through the view's filter, not through the
 * SQL.
 */
using System;
using Public;

namespace Reports
{
    /// <summary>A party's statement in a date range: its invoices, receipts and payments in date order.
    /// Forms that change them set refresh, and the open statement reads itself again when it is next activated.</summary>
    public class ContactActionHistory : GridReport
    {
        public static bool refresh;

        public ContactActionHistory(string customerPK, string date1, string date2)
            : base("صورتحساب - " + Class1.GetCustomerName(Convert.ToInt64(customerPK)))
        {
            EventHandler read = delegate
            {
                // The flag is cleared before reading.
                refresh = false;
                // Each invoice's total is the sum of its lines' totalPrice3, taken in a subquery.
                // Receipts and payments add their amount columns, and ifnull turns a missing part
                // into zero.
                FillReport("select date, 'factor' as source, factorType as type, code, total as price from (select factorHeader.date, factorHeader.factorType, factorHeader.code,"
                    + " (select sum(totalPrice3) from factorBody where factorBody.headerCode = factorHeader.pk) as total from factorHeader where customerPK = @c and fpCode = @fp)"
                    + " union all select date, 'daryaft', 'daryaft', code, ifnull(naqd, 0) + ifnull(bankPrice, 0) + ifnull(asnad, 0) from daryaft where customerPK = @c and fpCode = @fp"
                    + " union all select date, 'pardakht', 'pardakht', code, ifnull(naqd, 0) + ifnull(bankPrice, 0) + ifnull(asnad1, 0) + ifnull(asnad2, 0) from pardakht where customerPK = @c and fpCode = @fp",
                    "@c", Convert.ToInt64(customerPK), "@fp", PublicVars.fpCode);
                // Dates are compared as text, so the range holds only while stored dates share one
                // fixed-width format. Quotes are doubled so that a quote in a date cannot break
                // the filter expression.
                table.DefaultView.RowFilter = "date >= '" + date1.Replace("'", "''") + "' and date <= '" + date2.Replace("'", "''") + "'";
                table.DefaultView.Sort = "date";
                ShowTable();
            };
            Load += read;
            Activated += delegate
            {
                if (refresh)
                {
                    read(null, null);
                }
            };
        }
    }
}
