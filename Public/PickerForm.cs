using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Public
{
    /// <summary>What the picker dialogs share: a list read from the database, a search box that narrows it, and an accept button that hands the choice back.</summary>
    public partial class PickerForm : Form
    {
        static readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "tik", "انتخاب" }, { "code", "کد" }, { "name", "نام" }, { "serialNo", "سریال" }, { "barCode", "بارکد" },
            { "date", "تاریخ" }, { "customer", "طرف حساب" }, { "factorType", "نوع" }, { "number", "شماره" },
            { "price", "مبلغ" }, { "quantity", "تعداد" }, { "dahandeh", "دهنده" }, { "userName", "نام کاربری" }
        };

        protected DataTable table = new DataTable();
        /// <summary>When set before Fill, the list gets a tick column and several rows can be chosen.</summary>
        protected bool checkable;

        public PickerForm()
        {
            InitializeComponent();
        }

        /// <summary>Reads the list with its values as parameters (name, value, ...) and shows it; the pk column stays hidden.</summary>
        protected void Fill(string sql, params object[] nameValues)
        {
            table = DialogData.Select(sql, nameValues);
            if (checkable)
            {
                table.Columns.Add("tik", typeof(bool)).SetOrdinal(0);
                foreach (DataRow row in table.Rows)
                    row["tik"] = false;
            }
            grid1.DataSource = table.DefaultView;
            Filter();
        }

        /// <summary>Mono makes the columns of the list only when it is shown.</summary>
        private void grid1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn col in grid1.Columns)
            {
                col.ReadOnly = col.Name != "tik";
                col.Visible = col.Name != "pk";
                if (headers.ContainsKey(col.Name))
                    col.HeaderText = headers[col.Name];
            }
        }

        /// <summary>Invoices of the given types in a date range, newest first.</summary>
        protected void FillFactors(IEnumerable types, string date1, string date2)
        {
            List<object> p = new List<object> { "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2 };
            Fill("select factorHeader.pk, factorHeader.code, factorHeader.factorType, substr(factorHeader.date, 1, 10) as date, " + ContactName + " as customer"
                + " from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.fpCode = @fp and factorHeader.factorType in ("
                + InList(types, "@t", p) + ") and substr(factorHeader.date, 1, 10) between @d1 and @d2 order by factorHeader.code desc", p.ToArray());
        }

        /// <summary>The name a contact is shown by: family, name and company name.</summary>
        protected const string ContactName = "trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, ''))";

        /// <summary>Parameter names for each value (skipping empty ones), added to p; "null" when there is none.</summary>
        protected static string InList(IEnumerable values, string prefix, List<object> p)
        {
            string names = string.Empty;
            foreach (object v in values)
            {
                if (v == null || v == DBNull.Value)
                    continue;
                string name = prefix + (p.Count / 2);
                names += (names == string.Empty ? "" : ", ") + name;
                p.Add(name);
                p.Add(v);
            }
            return names == string.Empty ? "null" : names;
        }

        protected DataRow CurrentRow
        {
            get { return grid1.CurrentRow == null ? null : ((DataRowView)grid1.CurrentRow.DataBoundItem).Row; }
        }

        protected List<DataRow> CheckedRows()
        {
            grid1.EndEdit();
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in table.Rows)
                if (Convert.ToBoolean(row["tik"]))
                    rows.Add(row);
            return rows;
        }

        /// <summary>Hands the choice back; false keeps the dialog open.</summary>
        protected virtual bool Accept()
        {
            return false;
        }

        void Filter()
        {
            string text = string.Empty;
            foreach (char c in textBox1.Text.Trim())
                text += c == '[' || c == ']' || c == '*' || c == '%' ? "[" + c + "]" : c == '\'' ? "''" : c.ToString();
            string filter = string.Empty;
            if (text != string.Empty)
                foreach (DataColumn col in table.Columns)
                    if (col.ColumnName != "pk" && col.ColumnName != "tik")
                        filter += (filter == string.Empty ? "" : " or ") + "Convert([" + col.ColumnName + "], 'System.String') like '%" + text + "%'";
            table.DefaultView.RowFilter = filter;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            Filter();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
                grid1.Focus();
            if (e.KeyCode == Keys.Return)
                buttonX1.PerformClick();
        }

        /// <summary>Enter on the list takes the row it is on (Mono moves to the next row before KeyDown).</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.Return || !grid1.Focused)
                return base.ProcessCmdKey(ref msg, keyData);
            buttonX1.PerformClick();
            return true;
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && !checkable)
                buttonX1.PerformClick();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (Accept())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
