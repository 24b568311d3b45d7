/*
 * Shows the given products in an editable grid with a count for each row. On print, it expands
 * each product into that many label rows and hands them to a Stimulsoft report loaded from
 * print\Barcode.mrt under the startup folder.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Public.BarCode
{
    /// <summary>Prints barcode labels for the given products (pk, name, serialNo, barcode), as many of each as its count says.</summary>
    public partial class BarcodePrint : Form
    {
        DataTable products;

        public BarcodePrint(DataTable products)
        {
            InitializeComponent();
            this.products = products;
            // The count column is added to the caller's own table, and rows without a count
            // default to one label.
            if (!products.Columns.Contains("count"))
                products.Columns.Add("count", typeof(int));
            foreach (DataRow dr in products.Rows)
                if (dr["count"] == DBNull.Value)
                    dr["count"] = 1;
            grid1.DataSource = products;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Both commits are needed so that a count still being typed in the grid reaches the
            // DataTable before the rows are copied.
            grid1.EndEdit();
            BindingContext[products].EndCurrentEdit();
            // Clone copies the columns but no rows, and RegData registers the table under its name
            // "barcode". A product with count 3 is imported three times and gives three labels; a
            // count of 0 gives none.
            DataTable labels = products.Clone();
            labels.TableName = "barcode";
            foreach (DataRow dr in products.Rows)
                for (int i = 0; i < Convert.ToInt32(dr["count"]); i++)
                    labels.ImportRow(dr);
            StiReport report = new StiReport();
            report.Load(Application.StartupPath + "\\print\\Barcode.mrt");
            report.RegData(labels);
            report.Compile();
            report.Show(this);
        }
    }
}
