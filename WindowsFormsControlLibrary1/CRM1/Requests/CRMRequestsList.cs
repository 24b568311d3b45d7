/*
 * Lists listener requests in a read-only grid for a date period. StartGetInfo only stores the
 * period, and GetInfo adds status, contact-text and request-name filters to the shared RequestsSql
 * and binds the result. A double-click on a row opens CRMRequestAction for that row's hidden pk.
 * RequestsSql is public so that ReqCard2 can reuse the same columns and period rule.
 */
using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Requests
{
    /// <summary>The listener requests (CRMTasksShenavar) of a period, open or finished; a double-click opens the request's action window.</summary>
    public class CRMRequestsList : UserControl
    {
        /// <summary>
        /// Points at the most recently constructed instance, because the constructor overwrites it
        /// each time.
        /// </summary>
        public static CRMRequestsList _instance;
        /// <summary>The requests of period @f..@t with the contact and request names; a request without a date belongs to every period.</summary>
        public const string RequestsSql = "select CRMTasksShenavar.pk, CRMTasksShenavar.session as [جلسه], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [مخاطب], contacts.haMobile as [موبایل], CRMShenavarRequest.name as [درخواست], CRMTasksShenavar.createDateTime as [تاریخ], trim(ifnull(users.name, '') || ' ' || ifnull(users.family, '')) as [کاربر], CRMTasksShenavar.description as [توضیحات] from CRMTasksShenavar inner join contacts on contacts.pk = CRMTasksShenavar.contactPK left join CRMShenavarRequest on CRMShenavarRequest.pk = CRMTasksShenavar.requestPK left join users on users.pk = CRMTasksShenavar.userPK where ifnull(CRMTasksShenavar.createDateTime, @f) between @f and @t";
        readonly DataGridView grid1;
        /// <summary>
        /// The bounds are compared with between as text, so they order correctly only in this
        /// zero-padded yyyy/MM/dd HH:mm:ss form. These defaults apply until StartGetInfo is called.
        /// </summary>
        string fromDateTime = "1300/01/01 00:00:00", toDateTime = "1450/01/01 23:59:59";

        public CRMRequestsList()
        {
            _instance = this;
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The pk column stays in the bound table so the double-click handler can read it, but
            // it is hidden again after every rebind.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("pk")) { grid1.Columns["pk"].Visible = false; } };
            grid1.CellDoubleClick += grid1_CellDoubleClick;
            Controls.Add(grid1);
        }

        public void StartGetInfo(string fromDateTime, string toDateTime)
        {
            this.fromDateTime = fromDateTime;
            this.toDateTime = toDateTime;
        }

        /// <summary>Lists the open (or finished) requests whose contact matches text and, when requestName is given, of that request.</summary>
        public void GetInfo(string text, bool finished, string requestName)
        {
            // Empty text becomes "%%", which passes every contact with a non-null name part or
            // mobile. An empty requestName turns off the request filter, and a null finished flag
            // counts as open (0).
            grid1.DataSource = MainAction.PublicSelectParams(RequestsSql + " and ifnull(CRMTasksShenavar.finished, 0) = @fin and (contacts.HAFamily like @x or contacts.HAName like @x or contacts.HOName like @x or contacts.haMobile like @x) and (@r = '' or CRMShenavarRequest.name = @r) order by CRMTasksShenavar.pk desc",
                "@f", fromDateTime, "@t", toDateTime, "@fin", finished ? 1 : 0, "@x", "%" + text + "%", "@r", requestName);
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the column header row, which has no request behind it.
            if (e.RowIndex >= 0)
                new CRMRequestAction(Convert.ToInt64(grid1["pk", e.RowIndex].Value)).Show();
        }
    }
}
