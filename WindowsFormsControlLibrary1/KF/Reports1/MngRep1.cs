/*
 * Shows one dashboard figure for a date range in a small tile, computing it on a background thread
 * so the UI stays responsive. StartGetInfo resets the tile and starts a worker thread. The worker
 * calls GetInfo, which runs the SQL or balance calculation for the requested kind, and stores the
 * formatted text in result. That text reaches the labels on the UI thread through ShowResult,
 * either posted at once or, if the handle does not yet exist, from OnHandleCreated. AbortThread
 * stops the worker before it posts anything.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.KF.Reports1
{
    /// <summary>A tile of the management dashboard: a caption and one figure of a date range, worked out in the background.</summary>
    public class MngRep1 : UserControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label value = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold) };
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 8, Style = ProgressBarStyle.Marquee };
        private Thread thread;
        private string result;

        public MngRep1()
        {
            Size = new Size(200, 90);
            BorderStyle = BorderStyle.FixedSingle;
            // The Fill label is added first and the docked bars after it, so the bars are laid out
            // first and the figure takes the space left between them.
            Controls.Add(value);
            Controls.Add(progress);
            Controls.Add(caption);
        }

        /// <summary>The progress bar takes the whole tile while the figure is worked out.</summary>
        public void ProgressFullSize()
        {
            progress.Dock = DockStyle.Fill;
        }

        /// <summary>Works out the figure of the given kind between the two date-times in the background.</summary>
        public void StartGetInfo(string kind, string dateTime1, string dateTime2, string title)
        {
            caption.Text = title;
            value.Text = string.Empty;
            progress.Visible = true;
            // Clearing result keeps OnHandleCreated from showing a figure left over from an
            // earlier run.
            result = null;
            thread = new Thread(() =>
            {
                string text;
                try
                {
                    text = Class1.money(GetInfo(kind, dateTime1, dateTime2));
                }
                catch (ThreadAbortException)
                {
                    // An aborted worker returns before result is set, so the tile keeps its empty
                    // figure and running progress bar.
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure shows its message in place of the figure.
                    text = ex.Message;
                }
                result = text;
                // Without a handle, BeginInvoke cannot post to the UI thread, so the text waits in
                // result for OnHandleCreated.
                if (IsHandleCreated)
                {
                    BeginInvoke((MethodInvoker)ShowResult);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void AbortThread()
        {
            if (thread != null && thread.IsAlive)
            {
                // The worker catches the abort and returns, so no result is posted.
                thread.Abort();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // This shows a figure the worker finished before the tile had a handle.
            if (result != null)
            {
                BeginInvoke((MethodInvoker)ShowResult);
            }
        }

        private void ShowResult()
        {
            value.Text = result;
            progress.Visible = false;
        }

        /// <summary>The figure of a kind: invoice totals, party balances, cash and bank, profit, cheques in hand, expenses, stock value.</summary>
        public static double GetInfo(string kind, string dateTime1, string dateTime2)
        {
            // The documents keep their date apart from their time, so their dates are compared with the dates of the bounds.
            object[] p = { "@fp", PublicVars.fpCode, "@d1", dateTime1.Substring(0, Math.Min(10, dateTime1.Length)), "@d2", dateTime2.Substring(0, Math.Min(10, dateTime2.Length)) };
            // Each case adds the extra parameters it needs to the shared @fp, @d1 and @d2 pairs. A
            // kind that is not listed returns 0.
            switch (kind)
            {
                case "foroosh":
                case "kharid":
                case "bforoosh":
                case "bkharid":
                    // The kind itself is the factorType, passed as @t.
                    return Sum("select sum(factorBody.totalPrice3) from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode"
                        + " where factorHeader.fpCode = @fp and factorHeader.factorType = @t and factorHeader.date >= @d1 and factorHeader.date <= @d2", "@t", kind, p);
                case "bedehkaran":
                case "bestankaran":
                    double total = 0;
                    foreach (DictionaryEntry balance in new Class1().BedBesQuickFromRoot(0, PublicVars.fpCode, PublicVars.publicConString, dateTime1, dateTime2))
                    {
                        double b = Convert.ToDouble(balance.Value);
                        // A positive balance counts toward the debtors and a negative one toward
                        // the creditors. For balances of 50, -30 and 20, the debtors total 70 and
                        // the creditors total 30.
                        total += kind == "bedehkaran" ? Math.Max(b, 0) : Math.Max(-b, 0);
                    }
                    return total;
                case "mojoodibank":
                case "mojoodisandoq":
                    string col = kind == "mojoodibank" ? "bankPrice" : "naqd";
                    // This is the balance at the end of the range: receipts minus payments up to
                    // @d2, with no lower bound, so @d1 is not used.
                    return Sum("select sum(" + col + ") from daryaft where fpCode = @fp and date <= @d2", null, null, p)
                        - Sum("select sum(" + col + ") from pardakht where fpCode = @fp and date <= @d2", null, null, p);
                case "sz":
                    double sz = 0;
                    Class1 c = new Class1();
                    foreach (DataRow r in MainAction.PublicSelectParams("select pk from factorHeader where fpCode = @fp and (factorType = 'foroosh' or factorType = 'carfix') and date >= @d1 and date <= @d2", p).Rows)
                    {
                        // Each sales or carfix invoice in the range adds its own figure from
                        // SZFactor.
                        sz += c.SZFactor(Convert.ToInt64(r["pk"]));
                    }
                    return sz;
                case "chequecustomer":
                case "chequeus":
                    // These cheque totals ignore the date range. They count cheques whose state is
                    // null or not 3, 4 or 5, and that have a payer (customer) or payee (us).
                    return Sum("select sum(price) from cheque where fpCode = @fp and (state is null or state not in (3, 4, 5)) and ifnull(" + (kind == "chequecustomer" ? "dahandeh" : "girandeh") + ", 0) > 0", null, null, p);
                case "hazineh":
                    return Sum("select sum(price) from hazineh where fpCode = @fp and date >= @d1 and date <= @d2", null, null, p);
                case "anbarprice":
                    // Each product's quantity in stock at the end of the range, at its average purchase price.
                    return Sum("select sum(q * a) from (select sum(case when factorHeader.factorType in ('kharid', 'bforoosh') then factorBody.quantity"
                        + " when factorHeader.factorType in ('foroosh', 'bkharid', 'carfix') then -factorBody.quantity else 0 end) as q,"
                        + " sum(case when factorHeader.factorType = 'kharid' then factorBody.totalPrice3 else 0 end) / nullif(sum(case when factorHeader.factorType = 'kharid' then factorBody.quantity else 0 end), 0) as a"
                        + " from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.fpCode = @fp and factorHeader.date <= @d2 group by factorBody.productPK)", null, null, p);
            }
            // An unknown kind gives zero instead of an error.
            return 0;
        }

        private static double Sum(string sql, string name, object value, object[] p)
        {
            // The optional name/value pair goes after the shared pairs. For example, six shared
            // entries plus @t and its value make eight.
            object[] all = new object[p.Length + (name == null ? 0 : 2)];
            p.CopyTo(all, 0);
            if (name != null)
            {
                all[p.Length] = name;
                all[p.Length + 1] = value;
            }
            object sum = MainAction.PublicScalarParams(sql, all);
            // A sum over no rows comes back as DBNull and is treated as 0.
            return sum == null || sum == DBNull.Value ? 0 : Convert.ToDouble(sum);
        }
    }
}
