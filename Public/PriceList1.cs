/*
 * Lists the earlier invoice lines for one product, customer and invoice type, up to and including
 * the given date, with the newest first. On accept it passes the selected row's uniqPrice, along
 * with the paths mapped to source, to DialogData.SetCaller. The grid is bound once in the
 * constructor. A double-click and the button both run buttonX1_Click, which closes the dialog
 * whether or not a price was passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>The prices this customer had for the product on earlier invoices of the type; the chosen price goes to the caller's uPrice.</summary>
    public partial class PriceList1 : Form
    {
        /// <summary>
        /// Keys are the source values callers pass in. Each maps to one or more type.field paths
        /// that get the same price in one SetCaller call, so MainForm lists two.
        /// </summary>
        static readonly Dictionary<string, string[]> prices = new Dictionary<string, string[]>
        {
            { "MainForm", new[] { "Kharidforoosh.MainFormFactor.uPrice", "Customization.CylaNo.MainFormFactor.uPrice" } },
            { "KhadamatFactor", new[] { "CarFix.KhadamatFactor.uPrice" } }
        };

        string source;

        public PriceList1(long productPK, long customerPK, string factorType, string source, string date)
        {
            InitializeComponent();
            this.source = source;
            grid1.DataSource = MainAction.PublicSelectParams("select factorHeader.code, factorHeader.date, factorBody.quantity, factorBody.uniqPrice from factorBody " +
                "inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.productPK = @p and factorHeader.customerPK = @c " +
                "and factorHeader.factorType = @t and factorHeader.fpCode = @fp and factorHeader.date <= @d order by factorHeader.date desc, factorHeader.code desc",
                "@p", productPK, "@c", customerPK, "@t", factorType, "@fp", PublicVars.fpCode, "@d", date);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // With no current row or an unmapped source, nothing is passed on but the form still
            // closes.
            if (grid1.CurrentRow != null && prices.ContainsKey(source))
                DialogData.SetCaller(Convert.ToDouble(grid1.CurrentRow.Cells["uniqPrice"].Value), prices[source]);
            Close();
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            buttonX1.PerformClick();
        }
    }
}
