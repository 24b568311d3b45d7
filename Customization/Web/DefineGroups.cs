/*
 * Shows every sub-group with its parent group name and a tick column. On OK, it replaces the group
 * links of each given product with the ticked sub-groups.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Customization.Web
{
    /// <summary>Puts the given shop products into the ticked sub-groups (ProductToGroup), replacing their groups.</summary>
    public class DefineGroups : TableDialog
    {
        readonly List<long> productPKs;

        public DefineGroups(List<long> productPKs, string conStringWeb)
        {
            this.productPKs = productPKs;
            conString = conStringWeb;
            Text = "اختصاص گروه";
            panel1.Controls.Remove(textBox1);
            buttonX1.Visible = buttonX2.Visible = label1.Visible = false;
        }

        protected override void RefreshRows()
        {
            DataTable dt = Select("select productGroups2.pk, productGroups1.name as group1, productGroups2.name from productGroups2 left join productGroups1 on productGroups1.pk = productGroups2.group1PK order by productGroups1.name, productGroups2.name");
            dt.Columns.Add("tik", typeof(bool));
            foreach (DataRow r in dt.Rows)
            {
                // Ticks reflect current links only when exactly one product is given; with several
                // products every row starts unticked.
                r["tik"] = productPKs.Count == 1 && Select("select pk from ProductToGroup where productPK = @p and group2PK = @g", "@p", productPKs[0], "@g", r["pk"]).Rows.Count > 0;
            }
            // Bound directly rather than through Fill because of the added tik column.
            grid1.DataSource = dt;
            grid1.Columns["pk"].Visible = false;
        }

        protected override void Accept()
        {
            // Commits a checkbox still being edited so its value is in the table before the rows
            // are read.
            grid1.EndEdit();
            foreach (long product in productPKs)
            {
                // Deletes the product's links before inserting the ticked ones; for example, two
                // products with three ticked sub-groups cost two deletes and six inserts.
                Execute("delete from ProductToGroup where productPK = @p", "@p", product);
                foreach (DataRow r in ((DataTable)grid1.DataSource).Rows)
                {
                    if (r["tik"] != DBNull.Value && (bool)r["tik"])
                        Execute("insert into ProductToGroup (productPK, group2PK) values (@p, @g)", "@p", product, "@g", r["pk"]);
                }
            }
            Public.CommonHelpers.SuccessMessage();
            Close();
        }
    }
}
