/*
 * Sums the final line totals of workshop and sales invoices of the current fiscal period for each
 * month, one series per product type, and draws the series as grouped bars under a legend.
 * GetInfoLoad names the series and calls Fill. Fill runs one query per series, writes Totals and
 * repaints. OnPaint scales every bar to the largest monthly total. UsersKhadamatChart1 overrides
 * GetInfoLoad to pass Fill a single series and an extra condition.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.Carfix
{
    /// <summary>Monthly sales of the fiscal period on the workshop and sales invoices: goods and services, a column each a month.
    /// Drawn by hand: Mono's DataVisualization chart is not implemented.</summary>
    public class ForooshKPChart : UserControl
    {
        /// <summary>
        /// Series colours, reused in turn when there are more than two series.
        /// </summary>
        private static readonly Brush[] brushes = { Brushes.SteelBlue, Brushes.IndianRed };
        /// <summary>
        /// Fill keeps this the same length as Totals, so OnPaint can pair each legend name with its
        /// series.
        /// </summary>
        private string[] names = new string[0];

        /// <summary>The drawn totals: one array a series, twelve months.</summary>
        public double[][] Totals = new double[0][];

        public ForooshKPChart()
        {
            // DoubleBuffered draws off-screen first, so repaints do not flicker.
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public virtual void GetInfoLoad()
        {
            // Type 1 is goods and type 2 is services, the same codes ComboBoxPublic.SetProductType
            // uses.
            Fill(new[] { "کالا", "خدمات" }, new[] { 1, 2 }, string.Empty);
        }

        /// <summary>One series a product type: per month (characters 6-7 of the Shamsi date), the sum of the lines' final totals.</summary>
        protected void Fill(string[] names, int[] types, string where, params object[] nameValues)
        {
            this.names = names;
            Totals = new double[names.Length][];
            for (int s = 0; s < names.Length; s++)
            {
                Totals[s] = new double[12];
                // The caller's name/value pairs come first, followed by @fp and @type. The where
                // text must start with " and" and may use only names given in nameValues.
                object[] p = new object[nameValues.Length + 4];
                nameValues.CopyTo(p, 0);
                p[nameValues.Length] = "@fp";
                p[nameValues.Length + 1] = PublicVars.fpCode;
                p[nameValues.Length + 2] = "@type";
                p[nameValues.Length + 3] = types[s];
                // In a yyyy/MM/dd date the month is at characters 6-7. A month with no sales
                // returns no row and stays at 0.
                DataTable dt = MainAction.PublicSelectParams("select substr(factorHeader.date, 6, 2) as month, sum(factorBody.totalPrice3) as total from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode inner join products on products.pk = factorBody.productPK where factorHeader.factorType in ('carfix', 'foroosh') and factorHeader.fpCode = @fp and products.type = @type" + where + " group by substr(factorHeader.date, 6, 2)", p);
                foreach (DataRow r in dt.Rows)
                {
                    int month;
                    // Rows whose month falls outside 1-12 or whose sum is null are skipped. Month
                    // 5 lands at index 4.
                    if (int.TryParse(r["month"].ToString(), out month) && month >= 1 && month <= 12 && r["total"] != DBNull.Value)
                        Totals[s][month - 1] = Convert.ToDouble(r["total"]);
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Starting at 1 avoids dividing by zero when nothing was sold.
            double max = 1;
            foreach (double[] series in Totals)
                foreach (double v in series)
                    max = Math.Max(max, v);
            // Example: a width of 620 gives 50 px per month. With two series each bar is 50/2 - 4
            // = 21 px wide, and the second bar sits 23 px to the right of the first.
            int slot = (ClientSize.Width - 20) / 12, bar = Math.Max(slot / Math.Max(Totals.Length, 1) - 4, 1);
            for (int s = 0; s < Totals.Length; s++)
            {
                // The legend is a 12 px square with the name beside it, one entry every 120 px
                // along the top.
                e.Graphics.FillRectangle(brushes[s % brushes.Length], 10 + s * 120, 5, 12, 12);
                e.Graphics.DrawString(names[s], Font, Brushes.Black, 26 + s * 120, 4);
                for (int m = 0; m < 12; m++)
                {
                    // All series share one scale, so their bars can be compared directly.
                    int height = (int)((ClientSize.Height - 60) * Totals[s][m] / max);
                    e.Graphics.FillRectangle(brushes[s % brushes.Length], 10 + m * slot + s * (bar + 2), ClientSize.Height - 30 - height, bar, height);
                }
            }
            for (int m = 0; m < 12; m++)
                e.Graphics.DrawString((m + 1).ToString(), Font, Brushes.Black, 10 + m * slot, ClientSize.Height - 25);
        }
    }
}
