using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;

namespace WindowsFormsControlLibrary1
{
    /// <summary>The shenavar (floating tags) of a document: the ticked (group, pk) items that its vouchers carry besides the accounts.
    /// The form sets items from its fields (SetManual/UnSetManual); the user may tick or untick them; GetData hands the table to the save.</summary>
    public class TShenavar : UserControl
    {
        readonly DataGridView grid1;
        DataTable data = Class1.MakeStringToShenavar(string.Empty);

        public TShenavar()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoGenerateColumns = false };
            grid1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "tik", DataPropertyName = "tik", Width = 30 });
            grid1.Columns.Add(new DataGridViewTextBoxColumn { Name = "group", DataPropertyName = "group", HeaderText = "گروه", ReadOnly = true });
            grid1.Columns.Add(new DataGridViewTextBoxColumn { Name = "name", DataPropertyName = "name", HeaderText = "نام", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Controls.Add(grid1);
            Size = new Size(300, 150);
            grid1.DataSource = data;
        }

        public DataTable GetData()
        {
            grid1.EndEdit();
            return data;
        }

        public void SetData(DataTable shenavar)
        {
            data = Class1.MakeStringToShenavar(Class1.MakeShenavarToString(shenavar));
            foreach (DataRow r in data.Rows)
                r["name"] = NameOf(r["group"].ToString(), r["pk"].ToString());
            grid1.DataSource = data;
        }

        /// <summary>Ticks each item {group, pk}, adding it when it is not in the list.</summary>
        public void SetManual(List<string[]> items)
        {
            foreach (string[] item in items)
            {
                DataRow row = Find(item[0], item[1]);
                if (row != null)
                    row["tik"] = true;
                else
                    data.Rows.Add(item[0], Convert.ToInt64(item[1]), NameOf(item[0], item[1]), true);
            }
        }

        /// <summary>Takes each item {group, pk} out of the list.</summary>
        public void UnSetManual(List<string[]> items)
        {
            foreach (string[] item in items)
            {
                DataRow row = Find(item[0], item[1]);
                if (row != null)
                    data.Rows.Remove(row);
            }
        }

        /// <summary>Empties the list (a new document).</summary>
        public void UnSelectItems()
        {
            data.Rows.Clear();
        }

        public void UnTikaShenavarGroupItems(Class1.ShenavarGroups group)
        {
            new Class1().UnTikaShenavarGroupItems(data, group);
        }

        DataRow Find(string group, string pk)
        {
            foreach (DataRow r in data.Rows)
                if (string.Equals(r["group"].ToString(), group, StringComparison.OrdinalIgnoreCase) && r["pk"].ToString() == pk)
                    return r;
            return null;
        }

        static string NameOf(string group, string pk)
        {
            long key;
            if (group.ToLower() == "ashkhas" && long.TryParse(pk, out key))
                return Class1.GetCustomerName(key);
            return pk;
        }
    }
}
