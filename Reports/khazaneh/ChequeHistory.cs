/*
 * Builds one event history for a set of cheques. A union of queries runs over the receipt,
 * payment, deposit, cash-in, return and cash tables, and each branch gives a date, an action label
 * and a cheque pk. The whole union is sorted by date. The cheque pks and numbers are static lists
 * that must be filled before the form loads, and the numbers are used only in the caption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Public;

namespace Reports.khazaneh
{
    /// <summary>What happened to the given cheques (chequesPK, set before it is shown): received, paid on, deposited, cashed, returned, in date order.</summary>
    public class ChequeHistory : GridReport
    {
        public static ArrayList chequesPK = new ArrayList();
        public static ArrayList chequesNumber = new ArrayList();

        public ChequeHistory()
            : base("تاریخچه چک")
        {
            Load += delegate
            {
                Text += " " + string.Join(", ", chequesNumber.ToArray());
                List<object> p = new List<object>();
                string list = string.Empty;
                // Makes one named parameter per cheque. For three cheques, list becomes "@c0, @c1,
                // @c2" and p holds name and value pairs, so the same list can be reused in every
                // branch of the union.
                for (int i = 0; i < chequesPK.Count; i++)
                {
                    list += (i == 0 ? "@c0" : ", @c" + i);
                    p.Add("@c" + i);
                    p.Add(Convert.ToInt64(chequesPK[i]));
                }
                string sql = "select daryaft.date, 'دریافت' as action, daryaftCheque.chequePK from daryaftCheque inner join daryaft on daryaft.pk = daryaftCheque.daryaftPK where daryaftCheque.chequePK in (" + list + ")"
                    + " union all select pardakht.date, 'پرداخت', pardakhtChequeCustomer.chequePK from pardakhtChequeCustomer inner join pardakht on pardakht.pk = pardakhtChequeCustomer.pardakhtPK where pardakhtChequeCustomer.chequePK in (" + list + ")"
                    + " union all select pardakht.date, 'پرداخت', pardakhtChequeUS.chequePK from pardakhtChequeUS inner join pardakht on pardakht.pk = pardakhtChequeUS.pardakhtPK where pardakhtChequeUS.chequePK in (" + list + ")";
                // Each pair is a table name and its action label. The Customer and US tables of a
                // kind share one label, so their rows look the same in the result.
                foreach (string[] t in new[] { new[] { "chequeToHesab", "خواباندن به حساب" }, new[] { "vosooleChequeCustomer", "وصول" }, new[] { "vosooleChequeUS", "وصول" },
                    new[] { "bargashtChequeCustomer", "برگشت" }, new[] { "bargashtChequeUS", "برگشت" }, new[] { "naqdChequeCustomer", "نقد" }, new[] { "naqdChequeUS", "نقد" } })
                {
                    sql += " union all select date, '" + t[1] + "', chequePK from " + t[0] + " where chequePK in (" + list + ")";
                }
                // With no cheques, a one-row placeholder with empty date and action is shown
                // instead of the union. "order by 1" sorts by the first selected column, the date.
                FillReport(chequesPK.Count == 0 ? "select '' as date, '' as action" : sql + " order by 1", p.ToArray());
            };
        }
    }
}
