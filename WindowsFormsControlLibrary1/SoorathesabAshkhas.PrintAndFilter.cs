/*
 * Builds the balance totals, filtering and export side of a control that lists a contact's account
 * entries in grid1. Each row's Tag holds its raw number and its Value holds the displayed text.
 * TotalBedBes sums the debit and credit Tags and reads the closing balance from the last row. The
 * search box and the tick-based hide mode both work only by toggling row visibility. PrintA4
 * exports just the visible rows to a report, so any filter or hiding applied beforehand carries
 * into printed, saved and emailed output.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas:UserControl
    {
        /// <summary>
        /// Tags are reset to "0" first so the += style accumulation below starts from zero and an
        /// empty grid leaves every label at zero with no status text.
        /// </summary>
        void TotalBedBes()
        {
            totalBedLBL.Text = "0";
            totalBedLBL.Tag = "0";
            totalBesLBL.Tag = "0";
            totalBesLBL.Text = "0";
            totalMandehLBL.Tag = "0";
            totalMandehLBL.Text = "0";
            label1.Text = string.Empty;

            if (grid1.Rows.Count > 0)
            {

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    totalBedLBL.Tag = Convert.ToDouble(totalBedLBL.Tag) +
                        Convert.ToDouble(grid1["bedehkar", i].Tag);

                    totalBesLBL.Tag = Convert.ToDouble(totalBesLBL.Tag) +
                        Convert.ToDouble(grid1["bestankar", i].Tag);
                }

                totalBedLBL.Text = Public.Class1.money(totalBedLBL.Tag.ToString());
                totalBesLBL.Text = Public.Class1.money(totalBesLBL.Tag.ToString());

                // The balance is not derived from the two sums; it is the mandeh Tag of the last
                // row, so it relies on that row holding the final running balance.
                totalMandehLBL.Tag = Convert.ToDouble(grid1["mandeh", grid1.Rows.Count - 1].Tag);
                // The magnitude is shown without sign; the sign is instead shown by label1 and,
                // for a positive balance, by parentheses (e.g. 1500 shows as "(1,500)"-style money
                // text, -1500 without them).
                totalMandehLBL.Text = 
                    Public.Class1.money(Math.Abs(Convert.ToDouble(totalMandehLBL.Tag)).ToString());
                if (Convert.ToDouble(totalMandehLBL.Tag) > 0)
                {
                    label1.Text = "بستانکار";
                    totalMandehLBL.Text = "(" + totalMandehLBL.Text + ")";
                }
                if (Convert.ToDouble(totalMandehLBL.Tag) < 0)
                    label1.Text = "بدهکار";
                if (Convert.ToDouble(totalMandehLBL.Tag) == 0)
                    label1.Text = "تسویه";
            }
        }
        /// <summary>
        /// Numbers rows 1..n by position, counting hidden rows too, so numbering does not close
        /// gaps left by a filter.
        /// </summary>
        void SetRowNo()
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1["radif", i].Value = i + 1;
            }
        }
        /// <summary>
        /// Switches viewMode to 2 and reloads with the contact, date range and hfName already
        /// stored on the control.
        /// </summary>
        private void کلیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewMode = 2;
            StartGetInfo(contactPK, firstDate, secondDate,hfName);
        }
        /// <summary>
        /// type, path and fileType are passed straight to Public.Class1.ReportType, which decides
        /// whether to show, save or export; any failure in building or loading is shown in a
        /// message box instead of propagating.
        /// </summary>
        void PrintA4(string type, string path, string fileType)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("sanadNo", typeof(string));
                dt.Columns.Add("baseCode", typeof(string));
                dt.Columns.Add("date", typeof(string));
                dt.Columns.Add("description", typeof(string));
                dt.Columns.Add("uniqPrice", typeof(double));
                dt.Columns.Add("bedehkar", typeof(double));
                dt.Columns.Add("bestankar", typeof(double));
                dt.Columns.Add("mandeh", typeof(double));
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    // Only visible rows are exported, so the current text filter and hidden ticked
                    // rows shape the report.
                    if(grid1.Rows[i].Visible==true)
                    {
                        DataRow dr = dt.NewRow();
                        dr["sanadNo"] = grid1["code", i].Value.ToString();
                        dr["baseCode"] = grid1["baseCode", i].Value.ToString();
                        dr["date"] = grid1["date", i].Value.ToString();
                        dr["description"] = grid1["description", i].Value.ToString();
                        if (grid1["uniqPrice", i].Tag.ToString() == string.Empty)
                        {
                            dr["uniqPrice"] = 0;
                        }
                        else
                        {
                            dr["uniqPrice"] = Convert.ToDouble(grid1["uniqPrice", i].Tag);
                        }

                        dr["bedehkar"] = Convert.ToDouble(grid1["bedehkar", i].Tag);
                        dr["bestankar"] = Convert.ToDouble(grid1["bestankar", i].Tag);
                        dr["mandeh"] = Convert.ToDouble(grid1["mandeh", i].Tag);
                        dt.Rows.Add(dr);
                    }
                    
                }

                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.RegData(dt);
                Stimulsoft.Report.Viewer.StiViewerControl viewer =
                    new Stimulsoft.Report.Viewer.StiViewerControl();
                viewer.Report = report;
                // The layout is loaded after RegData and before Compile; the watermark and font
                // helpers run around Compile using the same report name and paper key.
                report.Load(Application.StartupPath + "\\print\\reports\\ContactActionHistory.mrt");
                Public.Class1.SetWMPic("ContactActionHistory", "a4portrate", report);
                Public.Class1.SetWMText("ContactActionHistory", "a4portrate", report);
                report.Compile();
                Public.Class1.SetPrintFont("ContactActionHistory",
                    "a4portrate", report, false);

                DataTable dt1 = new DataTable();
                dt1 = Public.DBManagement.MainAction.PublicSelect(
                    "select * from settingPublic1 where fpcode = " + Public.PublicVars.fpCode);

                if (dt1.Rows.Count < 1)
                {

                }
                else
                {
                    // A missing or non-image printLogo is swallowed so the report still prints
                    // without a logo.
                    try
                    {
                        byte[] imageBt = (byte[])dt1.Rows[0]["printLogo"];
                        System.IO.MemoryStream ms = new System.IO.MemoryStream(imageBt);
                        report["logo"] = Image.FromStream(ms);
                    }
                    catch { }
                }

                report["date1"] = Public.Class1.GetCurrentDate();
                // The header balance and status come from the labels filled by TotalBedBes, not
                // from the exported rows, so they reflect all rows even when some are filtered
                // out.
                report["priceBedBes"] = Public.Class1.money(Convert.ToString(Math.Abs(Convert.ToDouble(totalMandehLBL.Tag))));
                report["bedBesStatus"] = label1.Text.Trim();
                report["customerName"] = Public.Class1.GetCustomerName(Convert.ToInt64(contactPK));
                Public.Class1.ReportType(report, viewer, type, path, fileType,"");
                dt.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // The path returned by the save dialog is used as-is for the Excel output.
            string ret = Public.Class1.SaveFileDialog("");
            PrintA4("output", ret, "excel");
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            string ret = Public.Class1.SaveFileDialog("");
            PrintA4("output", ret, "word");
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // The file is written first to report.xls in the startup folder, and the email form is
            // opened afterwards.
            PrintA4("report", Application.StartupPath + "\\report.xls", "excel");
            Email.EmailReport er = new Email.EmailReport(true);
            er.Show();
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Down or Enter moves focus into the grid, but only when it has rows to move to.
            if (e.KeyCode == Keys.Down || 
                e.KeyCode==Keys.Return)
            {
                if(grid1.Rows.Count>0)
                {
                    grid1.Focus();
                }
            }
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Clearing the search text shows every row again, which also undoes hiding done by the
            // tick mode.
            if (textBox1.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is this form of yeh, every occurrence in the text
                // is replaced by the other code point. Setting Text re-raises TextChanged; that
                // nested call no longer ends with the first form, so it runs the filter once and
                // returns. The caret is then moved to the end.
                if (textBox1.Text.Substring(textBox1.Text.Length - 1, 1) == "ی")
                {
                    textBox1.Text = textBox1.Text.Replace("ی", "ي");
                    textBox1.Select(textBox1.Text.Length, 1);
                }

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    // A row stays visible if any of these eight column texts contains the trimmed
                    // search text; matching is on displayed Values, so numbers are matched in
                    // their formatted form.
                    if ((grid1["basecode", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["code", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["date", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["description", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["uniqPrice", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["bedehkar", i].Value.ToString().Contains(textBox1.Text.Trim()) ||
                            grid1["bestankar", i].Value.ToString().Contains(textBox1.Text.Trim())) ||
                            grid1["mandeh", i].Value.ToString().Contains(textBox1.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            }
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the state flag: each click flips showMode and swaps
            // the caption to name the other action.
            if (toolStripButton11.Text == "مخفی کردن")
            {
                showMode = "hide";
                toolStripButton11.Text = "تیک زدن";
            }
            else
            {
                showMode = "tik";
                toolStripButton11.Text = "مخفی کردن";
            }
            SetShowMode();
        }
        void SetShowMode()
        {
            // "tik" shows every row, clearing the text filter's effect as well.
            if (showMode == "tik")
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }

            // "hide" hides ticked rows but never unhides anything, so rows already hidden by the
            // search stay hidden.
            if (showMode == "hide")
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid1["tik", i].Value))
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            }
        }
    }
}
