using System.Data;
using System.Windows.Forms;

namespace Customization.DalriRia
{
    public partial class Setting : Form
    {
        /// <summary>Fills the brand list from the shop's ProductBrand table (name shown, code in Tag).</summary>
        private void Rad10_Refresh()
        {
            try
            {
                Public.DBManagement.MainAction mainAction = new Public.DBManagement.MainAction();
                DataTable dtbl = mainAction.PublicSelectThread("select * from ProductBrand order by name", conStringWeb);
                for (int i = 0; i < dtbl.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem item = new Telerik.WinControls.UI.RadListDataItem();
                    item.Text = dtbl.Rows[i]["name"].ToString();
                    item.Value = dtbl.Rows[i]["name"].ToString();
                    item.Tag = dtbl.Rows[i]["code"].ToString();
                    radDropDownList10.Items.Add(item);
                }
            }
            catch
            {
            }
        }

        private void LoadInfo()
        {
            Grid1_Refresh();
        }
    }
}
