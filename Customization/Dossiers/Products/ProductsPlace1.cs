/*
 * Links one product to storage places in one depot for the current fiscal period. The combo lists
 * the depot's places and the grid shows the places already linked. Add links the chosen place, and
 * Delete removes a link by its pk.
 */
using Public;

namespace Customization.Dossiers.Products
{
    /// <summary>The places in a depot where a product is kept (ProductToPlace): pick a place above and Add, or Delete one.</summary>
    public class ProductsPlace1 : TableDialog
    {
        readonly long depoPK, productPK;

        public ProductsPlace1(long depoPK, long productPK)
        {
            this.depoPK = depoPK;
            this.productPK = productPK;
            Text = "محل کالا در انبار";
            textBox1.Visible = label1.Visible = false;
            // This runs after the base Load handler, which subscribed first, so RefreshRows has
            // already filled the grid when the place list arrives.
            Load += (s, e) => FillParents(Select("select pk, name from productPlaceGroupLevel where depoPK = @d and fpCode = @fp order by name", "@d", depoPK, "@fp", PublicVars.fpCode));
        }

        protected override void RefreshRows()
        {
            Fill("select ProductToPlace.pk, productPlaceGroupLevel.name from ProductToPlace inner join productPlaceGroupLevel on productPlaceGroupLevel.pk = ProductToPlace.placePK where ProductToPlace.productPK = @p and ProductToPlace.depoPK = @d and ProductToPlace.fpCode = @fp",
                "@p", productPK, "@d", depoPK, "@fp", PublicVars.fpCode);
        }

        protected override void AddRow(string text)
        {
            // The entry box is hidden, so the base click handler skips its empty check and text
            // goes unused. Nothing is added when no place is picked or when this product already
            // has that place in this fiscal period.
            if (ParentPK == 0 || Select("select pk from ProductToPlace where productPK = @p and placePK = @pl and fpCode = @fp", "@p", productPK, "@pl", ParentPK, "@fp", PublicVars.fpCode).Rows.Count > 0)
            {
                return;
            }
            Execute("insert into ProductToPlace (productPK, depoPK, placePK, fpCode) values (@p, @d, @pl, @fp)", "@p", productPK, "@d", depoPK, "@pl", ParentPK, "@fp", PublicVars.fpCode);
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from ProductToPlace where pk = @pk", "@pk", pk);
        }
    }
}
