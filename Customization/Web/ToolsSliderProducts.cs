/*
 * Lists, adds and deletes the tools rows of type sliderProducts for one place, in toolRadif order.
 * AddRow starts the static Tools record with Tools.Reset(), sets its title, name, type, radif and
 * place, and inserts it; no other state is shared.
 */
using Public;
using Public.DBManagement.MainDB.Web;

namespace Customization.Web
{
    /// <summary>The "sliderProducts" tools of one page place (Tools of the web database): add one by its title, delete one.</summary>
    public class ToolsSliderProducts : TableDialog
    {
        /// <summary>
        /// Every query and insert is filtered by this place or tagged with it.
        /// </summary>
        readonly string place;

        public ToolsSliderProducts(string ftpHost, string ftpUserName, string ftpPassword, string ftpFolder, string conStringWeb, string place)
        {
            this.place = place;
            conString = conStringWeb;
            Text = "اسلایدر کالاها";
            label1.Text = "Title";
        }

        protected override void RefreshRows()
        {
            Fill("select pk, toolTitle, toolRadif from tools where toolType = 'sliderProducts' and place = @p order by toolRadif", "@p", place);
        }

        protected override void AddRow(string text)
        {
            Tools.Reset();
            Tools.Tools_toolName = text;
            Tools.Tools_toolTitle = text;
            Tools.Tools_toolType = "sliderProducts";
            // The radif is the number maxNumberWithConString gives for toolRadif over the whole
            // tools table, not only over this type or place.
            Tools.Tools_toolRadif = CommonHelpers.maxNumberWithConString("toolRadif", "tools", conString);
            Tools.Tools_place = place;
            Tools.Insert(conString);
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from tools where pk = @pk", "@pk", pk);
        }
    }
}
