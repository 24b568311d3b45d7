/*
 * Lists the shop's product property names in productProperty, sorted by name, and adds or deletes
 * them through the TableDialog hooks.
 */
using Customization;

namespace Customization.Web
{
    /// <summary>The property names the shop's products can carry (productProperty of the web database).</summary>
    public class ProductProperty : TableDialog
    {
        public ProductProperty(string conStringWeb)
        {
            conString = conStringWeb;
            Text = "ویژگی های کالا";
        }

        protected override void RefreshRows()
        {
            Fill("select pk, name from productProperty order by name");
        }

        protected override void AddRow(string text)
        {
            Execute("insert into productProperty (name) values (@n)", "@n", text);
        }

        protected override void DeleteRow(long pk)
        {
            // The property's ProductToProperty links are deleted before the property itself, in
            // one batch, so no link points at a removed pk.
            Execute("delete from ProductToProperty where propertyPK = @pk; delete from productProperty where pk = @pk", "@pk", pk);
        }
    }
}
