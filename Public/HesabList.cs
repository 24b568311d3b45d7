/*
 * Spreads an amount over account rows in a table the caller passes in. The grid edits that table
 * directly, so the caller sees every change. Only the price column can be edited. New rows come
 * from CodesSelect with the unassigned remainder prefilled, and the label shows the amount and
 * that remainder after each add, delete or cell edit. Confirm commits a pending cell edit and
 * closes.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Splits an amount of a receipt or payment over accounts: edits the caller's table (kolPK, moeenPK, tafsili1PK..tafsili4PK, price) in place.</summary>
    public partial class HesabList : Form
    {
        DataTable tbl;
        double amount;

        public HesabList(string source, double amount, DataTable tbl)
        {
            InitializeComponent();
            this.amount = amount;
            this.tbl = tbl;
            grid1.DataSource = tbl;
            // Columns are locked after binding, because the grid builds them from tbl when
            // DataSource is set.
            foreach (DataGridViewColumn col in grid1.Columns)
                col.ReadOnly = col.Name != "price";
            ShowRest();
        }

        /// <summary>
        /// The remainder is amount minus the sum of prices, with a null price counted as zero:
        /// amount 1000 with prices 300 and null gives 700. It goes negative when the prices exceed
        /// the amount.
        /// </summary>
        double Rest()
        {
            double sum = 0;
            foreach (DataRow row in tbl.Rows)
                sum += row["price"] == DBNull.Value ? 0 : Convert.ToDouble(row["price"]);
            return amount - sum;
        }

        void ShowRest()
        {
            label1.Text = "مبلغ : " + amount + "   مانده : " + Rest();
        }

        /// <summary>Adds the account path picked in CodesSelect with what is left of the amount.</summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            CodesSelect codes = new CodesSelect("HesabList");
            codes.ShowDialog();
            // A zero first entry in CodesSelect.PK means no kol account was picked, so no row is
            // added; entries 2 to 5 fill tafsili1PK to tafsili4PK.
            if (codes.DialogResult == DialogResult.OK && CodesSelect.PK[0] != 0)
            {
                DataRow row = tbl.NewRow();
                row["kolPK"] = CodesSelect.PK[0];
                row["moeenPK"] = CodesSelect.PK[1];
                for (int i = 1; i <= 4; i++)
                    row["tafsili" + i + "PK"] = CodesSelect.PK[i + 1];
                row["price"] = Rest();
                tbl.Rows.Add(row);
            }
            codes.Dispose();
            ShowRest();
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            if (grid1.CurrentRow != null)
                tbl.Rows.Remove(((DataRowView)grid1.CurrentRow.DataBoundItem).Row);
            ShowRest();
        }

        private void grid1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ShowRest();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // EndEdit pushes a value still being typed into tbl before the form closes.
            grid1.EndEdit();
            Close();
        }
    }
}
