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

        /// <summary>Clears the ticks of the listed web orders (after an import).</summary>
        private void toolStripButton10_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                grid6["tik6", i].Value = false;
                grid6.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
        }

        private void LoadInfo()
        {
            Grid1_Refresh();
        }
    }
}
