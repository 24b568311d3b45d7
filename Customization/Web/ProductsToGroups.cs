/*
 * Maintains the shop's two-level product groups through the TableDialog hooks. A ParentPK of 0
 * makes the list, Add and Delete work on productGroups1; any other value makes them work on the
 * productGroups2 rows under that main group. The parent list is loaded on Load and again after
 * each main-group add or delete, so it stays in step with productGroups1.
 */
using System.Data;

namespace Customization.Web
{
    /// <summary>
    /// The shop's two-level product groups: with "-" chosen above, the list and Add work on the main
    /// groups (productGroups1); with a main group chosen, on its sub-groups (productGroups2).
    /// </summary>
    public class ProductsToGroups : TableDialog
    {
        public ProductsToGroups(string conStringWeb, string source, long ownerPK)
        {
            conString = conStringWeb;
            Text = "گروه های کالا";
            Load += (s, e) => LoadParents();
        }

        void LoadParents()
        {
            // The union adds a pk 0 "-" entry to the parents, and choosing it gives ParentPK 0,
            // which is main-group mode.
            DataTable parents = Select("select 0 as pk, '-' as name union all select pk, name from productGroups1");
            FillParents(parents);
        }

        protected override void RefreshRows()
        {
            if (ParentPK == 0)
                Fill("select pk, name from productGroups1 order by name");
            else
                Fill("select pk, name from productGroups2 where group1PK = @g order by name", "@g", ParentPK);
        }

        protected override void AddRow(string text)
        {
            if (ParentPK == 0)
            {
                Execute("insert into productGroups1 (name) values (@n)", "@n", text);
                LoadParents();
            }
            else
                Execute("insert into productGroups2 (name, group1PK) values (@n, @g)", "@n", text, "@g", ParentPK);
        }

        protected override void DeleteRow(long pk)
        {
            if (ParentPK == 0)
            {
                // A main group's sub-groups are deleted before the group itself, in the same
                // batch.
                Execute("delete from productGroups2 where group1PK = @pk; delete from productGroups1 where pk = @pk", "@pk", pk);
                LoadParents();
            }
            else
                Execute("delete from ProductToGroup where group2PK = @pk; delete from productGroups2 where pk = @pk", "@pk", pk);
        }
    }
}
