using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Dossiers.Contacts;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        /// <summary>Level-1 contact groups: the group editor, then the refreshed list.</summary>
        private void groups1Btn_Click(object sender, EventArgs e)
        {
            new Group1().ShowDialog();
            combo1_Refresh();
        }

        /// <summary>Clears the ticks of the users allowed to see the contact.</summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = false;
            }
        }

        /// <summary>An appointment picked in CarNobatDehiSearch fills the contact's fields.</summary>
        private void ContactsSimple1_Activated(object sender, EventArgs e)
        {
            if (nobatDehiPK > 0)
            {
                GetInfoNobatDehi();
                nobatDehiPK = 0;
            }
        }

        /// <summary>Lists the letters of the contact selected in grid1 in grid6.</summary>
        private void grid1_Select()
        {
            grid6.Rows.Clear();
            if (grid1.CurrentCell == null)
            {
                return;
            }
            DataTable dt = MainAction.PublicSelect("select * from letters where contactPK = " + Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode + " order by number");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid6.Rows.Add();
                grid6["pk6", i].Value = dt.Rows[i]["pk"];
                grid6["number6", i].Value = dt.Rows[i]["number"];
                grid6["date6", i].Value = dt.Rows[i]["date"];
                grid6["project6", i].Value = CommonHelpers.GetProjectName(Convert.ToInt64(dt.Rows[i]["projectPK"] == DBNull.Value ? 0 : dt.Rows[i]["projectPK"]));
            }
        }

        /// <summary>The picked row of grid4 or grid5 opens in grid1 as the current contact.</summary>
        private void Grid4_Select()
        {
            SelectInGrid1(grid4);
        }

        private void Grid5_Select()
        {
            SelectInGrid1(grid5);
        }

        private void SelectInGrid1(DataGridView grid)
        {
            if (grid.CurrentRow == null || grid.CurrentRow.Cells[0].Value == null)
            {
                return;
            }
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToString(grid1["pk", i].Value) == grid.CurrentRow.Cells[0].Value.ToString())
                {
                    grid1.CurrentCell = grid1["pk", i].Visible ? grid1["pk", i] : grid1.Rows[i].Cells[grid1.FirstDisplayedCell == null ? 0 : grid1.FirstDisplayedCell.ColumnIndex];
                    grid1_Select();
                    return;
                }
            }
        }
    }
}
