using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Dossiers.Products
{
    /// <summary>The features goods may have, each under a feature header: the header column takes the header's name, kept in featuresHeader, and the feature keeps its pk (headerPK).</summary>
    public class Features : Dossiers.NameList
    {
        public Features()
            : base("features", "Features", true, null, "name", "headerPK")
        {
            grid.Columns["headerPK"].HeaderText = "header";
            ShowHeaderNames();
        }

        void ShowHeaderNames()
        {
            foreach (DataGridViewRow row in grid.Rows)
                if (!row.IsNewRow)
                    row.Cells["headerPK"].Value = MainAction.PublicScalarParams("select name from featuresHeader where pk = @pk", "@pk", row.Cells["headerPK"].Value) ?? row.Cells["headerPK"].Value;
        }

        /// <summary>A header name not yet in featuresHeader is added there; each feature is saved with its header's pk.</summary>
        protected override void SaveRows()
        {
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string header = Convert.ToString(row.Cells["headerPK"].Value).Trim();
                if (!row.IsNewRow && header != string.Empty)
                    row.Cells["headerPK"].Value = MainAction.PublicScalarParams("select pk from featuresHeader where name = @n", "@n", header) ?? MainAction.Execute("insert into featuresHeader (name) values (@n)", PublicVars.publicConString, "@n", header);
            }
            base.SaveRows();
            ShowHeaderNames();
        }
    }
}
