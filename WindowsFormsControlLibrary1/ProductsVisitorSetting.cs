/*
 * Edits the visitors' commission rows of one product in the current fiscal period, with one grid
 * row per user. SetProductPK must be called before ShowData or SaveData. ShowData lists every user
 * through ClearData and then overlays the saved rows. SaveData replaces those rows with the ticked
 * grid rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>
    /// The visitors' commission on one good (table visitors): each ticked user gets a price and
    /// whether it is a percent (calc type 1) or an amount (2).
    /// </summary>
    public class ProductsVisitorSetting : UserControl
    {
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        long productPK;

        public ProductsVisitorSetting()
        {
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "tik", HeaderText = "" });
            grid.Columns.Add("name", "name");
            grid.Columns.Add("calcType", "calcType");
            grid.Columns.Add("price", "price");
            grid.Columns.Add("pk", "pk");
            // The hidden pk holds the user's key. It is matched against visitors.userPK and saved
            // as userPK.
            grid.Columns["pk"].Visible = false;
            grid.Columns["name"].ReadOnly = true;
            Controls.Add(grid);
        }

        public void SetProductPK(long productPK)
        {
            this.productPK = productPK;
        }

        public void ClearData()
        {
            grid.Rows.Clear();
            // Each user starts unticked, with calc type 1 and price 0.
            foreach (DataRow r in MainAction.PublicSelect("select pk, name from users order by name").Rows)
                grid.Rows.Add(false, r["name"], 1, 0, r["pk"]);
        }

        public void ShowData()
        {
            ClearData();
            DataTable dt = MainAction.PublicSelectParams("select * from visitors where productPk = @p and fpCode = @fp", "@p", productPK, "@fp", PublicVars.fpCode);
            foreach (DataGridViewRow row in grid.Rows)
                foreach (DataRow r in dt.Rows)
                    if (r["userPK"].ToString() == row.Cells["pk"].Value.ToString())
                    {
                        row.Cells["tik"].Value = true;
                        row.Cells["calcType"].Value = r["visitorCalcType"];
                        row.Cells["price"].Value = r["visitorPrice"];
                    }
        }

        /// <summary>With no visitor ticked, every visitor's commission is set back to nothing.</summary>
        public void SetToNoPoorsantIfNothingChecked()
        {
            // One ticked row is enough to leave the prices as they are.
            foreach (DataGridViewRow row in grid.Rows)
                if (Convert.ToBoolean(row.Cells["tik"].Value))
                    return;
            // This changes only the grid; nothing is stored until SaveData.
            foreach (DataGridViewRow row in grid.Rows)
                row.Cells["price"].Value = 0;
        }

        public void SaveData()
        {
            // Committing the cell still being edited makes its value part of the save.
            grid.EndEdit();
            // All of the product's rows for this period are deleted first, so unticked users are
            // left with no row at all.
            MainAction.Execute("delete from visitors where productPk = @p and fpCode = @fp", PublicVars.publicConString, "@p", productPK, "@fp", PublicVars.fpCode);
            foreach (DataGridViewRow row in grid.Rows)
                if (Convert.ToBoolean(row.Cells["tik"].Value))
                    MainAction.Execute("insert into visitors (fpCode, productPk, userPK, visitorCalcType, visitorPrice) values (@fp, @p, @u, @c, @v)", PublicVars.publicConString,
                        "@fp", PublicVars.fpCode, "@p", productPK, "@u", row.Cells["pk"].Value, "@c", Convert.ToDouble(row.Cells["calcType"].Value), "@v", Convert.ToDouble(row.Cells["price"].Value));
        }
    }
}
