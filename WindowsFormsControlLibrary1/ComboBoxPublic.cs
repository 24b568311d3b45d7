/*
 * Fills a tickable grid from one of a fixed set of queries, chosen by a source key, and returns
 * the pks of ticked rows or of all rows. For the products source, SetProductType must run before
 * startLoadInfo to take effect. startLoadInfo clears the list and the filter and reloads them.
 * Typing in the box only hides rows whose name lacks the text, so ticks on hidden rows are kept
 * and are still returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A list to tick several items of one kind (contacts, products, depots, groups, car data ...) for a report's filter;
    /// the callers read the ticked items' pks. The box above filters the list by name.</summary>
    public class ComboBoxPublic : UserControl
    {
        static readonly Dictionary<string, string> sources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "contacts", "select pk, trim(ifnull(haName,'') || ' ' || ifnull(haFamily,'') || ' ' || ifnull(hoName,'')) as name from contacts where fpCode = @fp order by name" },
            { "products", "select pk, name from products where fpCode = @fp and (@type = 0 or type = @type) order by name" },
            { "depo", "select pk, name from depo where fpCode = @fp order by name" },
            { "contacttype", "select 1 as pk, 'حقیقی' as name union all select 2, 'حقوقی'" },
            { "city", "select pk, name from city order by name" },
            { "ContactsGroups1", "select pk, name from ContactsGroups1 where fpCode = @fp order by name" },
            { "ContactsGroups2", "select pk, name from ContactsGroups2 where fpCode = @fp order by name" },
            { "carbrand", "select pk, name from carBrand where fpCode = @fp order by name" },
            { "cartype", "select pk, name from carType where fpCode = @fp order by name" },
            { "carmodel", "select pk, description as name from carModel where fpCode = @fp order by name" },
            { "carclass", "select pk, description as name from carClass where fpCode = @fp order by name" },
            { "cartip", "select pk, description as name from carTip where fpCode = @fp order by name" },
            { "carcolor", "select pk, description as name from carColor where fpCode = @fp order by name" },
            { "productbrand1", "select pk, name from brand where fpCode = @fp order by name" },
            { "productbrand2", "select pk, name from brand2 where fpCode = @fp order by name" },
            { "visitor", "select pk, trim(ifnull(name,'') || ' ' || ifnull(family,'')) as name from users order by name" }
        };

        readonly TextBox textBox1;
        readonly DataGridView grid1;
        int productType;

        public ComboBoxPublic()
        {
            textBox1 = new TextBox { Name = "textBox1", Dock = DockStyle.Top };
            textBox1.TextChanged += textBox1_TextChanged;
            // The grid is not read-only so the tick column can be clicked; the name column is
            // locked separately below.
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false };
            grid1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "tik", Width = 30 });
            grid1.Columns.Add("pk", "pk");
            grid1.Columns["pk"].Visible = false;
            grid1.Columns.Add("name", "name");
            grid1.Columns["name"].ReadOnly = true;
            grid1.Columns["name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The grid is added before the box, so the Fill grid takes the space under the
            // top-docked box.
            Controls.Add(grid1);
            Controls.Add(textBox1);
            Size = new Size(250, 150);
        }

        /// <summary>Fills the list with the items of the source ("contacts", "products", "depo", ...), none ticked.</summary>
        public void startLoadInfo(string source)
        {
            // A source ending in "amani" uses the same list as the name without it:
            // "productsamani" loads "products".
            string key = source.EndsWith("amani", StringComparison.OrdinalIgnoreCase) ? source.Substring(0, source.Length - 5) : source;
            grid1.Rows.Clear();
            // Resetting the filter stops an earlier search text from carrying over to the new
            // rows.
            textBox1.Text = string.Empty;
            // An unknown key leaves the list empty.
            if (!sources.ContainsKey(key))
                return;
            foreach (DataRow r in MainAction.PublicSelectParams(sources[key], "@fp", PublicVars.fpCode, "@type", productType).Rows)
                grid1.Rows.Add(false, r["pk"], r["name"]);
        }

        /// <summary>The kind of products the next startLoadInfo("products") lists: "product" (type 1), "khadamat" (type 2) or "all".</summary>
        public void SetProductType(string type)
        {
            // Any other string, "all" included, gives 0.
            productType = type == "product" ? 1 : type == "khadamat" ? 2 : 0;
        }

        public void SetControlHeight(int height)
        {
            Height = height;
        }

        public bool GridHasTik()
        {
            return GetSelectedItems().Count > 0;
        }

        public List<long> GetSelectedItems()
        {
            // EndEdit commits a tick still being edited in the current cell, so the click just
            // made is counted.
            grid1.EndEdit();
            List<long> pks = new List<long>();
            foreach (DataGridViewRow row in grid1.Rows)
                if (Convert.ToBoolean(row.Cells["tik"].Value))
                    pks.Add(Convert.ToInt64(row.Cells["pk"].Value));
            return pks;
        }

        public List<long> GetAllItems()
        {
            List<long> pks = new List<long>();
            // Rows hidden by the filter are included.
            foreach (DataGridViewRow row in grid1.Rows)
                pks.Add(Convert.ToInt64(row.Cells["pk"].Value));
            return pks;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in grid1.Rows)
                row.Visible = Convert.ToString(row.Cells["name"].Value).Contains(textBox1.Text.Trim());
        }
    }
}
