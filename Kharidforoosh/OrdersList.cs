/*
 * Lists the orders of the current fiscal period in a date range, limited to the given customers
 * when the list is not empty, newest number first. On acceptance it walks every open form and its
 * whole control tree. It calls StartGetInfo on each Order control found, passing the order's
 * customer and pk together with the exPK and exType given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;

namespace Kharidforoosh
{
    /// <summary>Orders (factorType order) in a date range, of the given customers (all when none is given); the chosen one is opened in the open order form.</summary>
    public class OrdersList : PickerForm
    {
        /// <summary>
        /// Kept only to be forwarded to StartGetInfo.
        /// </summary>
        string exType;
        long exPK;

        public OrdersList(List<long> customerPKs, string date1, string date2, string sourceForm, string exType, long exPK)
        {
            this.exType = exType;
            this.exPK = exPK;
            Text = "سفارشها";
            // Name/value pairs for the query. InList receives this list along with the "@c"
            // prefix, and the list is turned into an array only after the query text has been
            // built, so any parameters InList adds reach Fill.
            List<object> p = new List<object> { "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2 };
            Fill("select factorHeader.pk, factorHeader.code, substr(factorHeader.date, 1, 10) as date, factorHeader.customerPK, " + ContactName + " as customer"
                + " from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.fpCode = @fp and factorHeader.factorType = 'order'"
                + " and substr(factorHeader.date, 1, 10) between @d1 and @d2" + (customerPKs.Count > 0 ? " and factorHeader.customerPK in (" + InList(customerPKs, "@c", p) + ")" : "")
                + " order by factorHeader.code desc", p.ToArray());
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            // Every open form is searched, and every Order control found receives the chosen
            // order, not only the first.
            foreach (Form form in Application.OpenForms)
                StartOrders(form, row);
            return true;
        }

        void StartOrders(Control control, DataRow row)
        {
            // Order controls can sit at any depth, so each control's children are searched
            // recursively.
            WindowsFormsControlLibrary1.KF.Order order = control as WindowsFormsControlLibrary1.KF.Order;
            if (order != null)
                order.StartGetInfo(Convert.ToInt64(row["customerPK"]), exPK, exType, Convert.ToInt64(row["pk"]));
            foreach (Control child in control.Controls)
                StartOrders(child, row);
        }
    }
}
