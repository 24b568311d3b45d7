/*
 * Builds two Windows Forms charts for a management report from rows already held in grids, and
 * wires the form's buttons, check boxes and radio buttons that load data, redraw charts, export
 * them and tick grid rows. SetChartVisitor reads grid5, where each row has a date, a user and a
 * price, and draws one series per distinct user or a single pie series. SetChartKF reads grid9,
 * where each row has a date and a price, and draws one series per date or a single series. Both
 * methods clear and rebuild their chart on every call, take the chart type from a drop-down's
 * text, and show any exception in a message box. The chart buttons call GetInfoVisitor or
 * GetInfoKF before the matching chart method.
 */
using Public;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using Telerik.WinControls;
using Stimulsoft.Report.Viewer;
using System.Windows.Forms.DataVisualization.Charting;

namespace Reports
{
    public partial class ManagementReport1 : Form
    {
        /// <summary>
        /// Draws chart1 from the grid5 columns dateName5, userName5 and price5. Date groups are
        /// found only by comparing each row with the row above, so rows with the same date that are
        /// not adjacent form separate groups. In every mode except pie, each distinct user gets its
        /// own series, and users with no row in a finished date group get a zero point there. In
        /// pie mode every row becomes one slice of a single series.
        /// </summary>
        private void SetChartVisitor()
        {
            try
            {
                //----------
                if (radDropDownList1.SelectedIndex == -1)
                {
                    // SelectedItem is read many times below and would be null with no selection,
                    // so the method stops here with a right-aligned warning and moves focus back
                    // to the drop-down.
                    MessageBox.Show("لطفا نوع نمودار را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList1.Focus();
                    return;
                }
                //----------
                DataTable dt = new DataTable();

                // This one-column table only collects user names so that DataView.ToTable can
                // remove duplicates from them.
                dt.Columns.Add("userName", typeof(string));

                // Every grid5 row adds its user here, repeats included; the repeats are removed in
                // the next step.
                for (int i = 0; i < grid5.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["userName"] = grid5["userName5", i].Value;

                    dt.Rows.Add(dr);
                }

                // ToTable(true, ...) keeps distinct userName values in first-seen order. For
                // example, rows A, B, A, C give A, B, C. These rows set both the list of series
                // and the set of users checked for padding at each date change.
                dt = dt.DefaultView.ToTable(true, new string[] { "userName" });
                //-----------
                chart1.ChartAreas.Clear();
                // Areas, legends, series and titles are all removed before each rebuild. A second
                // call after new data is loaded therefore starts from an empty chart instead of
                // adding to the old one.
                chart1.Legends.Clear();
                chart1.ResetAutoValues();
                chart1.ResetText();
                chart1.Series.Clear();
                chart1.Titles.Clear();
                ChartArea dynamicChartArea = new ChartArea();

                // When checkBox21 is cleared, the major grid lines of both axes get dash style
                // NotSet, which leaves them undrawn. When it is checked, the library's default
                // grid style stays.
                if (checkBox21.Checked == false)
                {
                    dynamicChartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
                    dynamicChartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
                }
                dynamicChartArea.BackColor = Color.Transparent;
                // With the axis margin off, the first and last x values sit on the edges of the
                // plot area instead of being inset from them.
                dynamicChartArea.AxisX.IsMarginVisible = false;
                chart1.ChartAreas.Add(dynamicChartArea);
                chart1.BackColor = Color.Transparent;
                // ChartAreas[0] is the area added just above, because the collection was emptied
                // at the start of the rebuild.
                chart1.ChartAreas[0].AxisY.LabelStyle.Font = new Font("b traffic", 10, FontStyle.Bold);
                chart1.ChartAreas[0].AxisY.LabelStyle.Format = "MyAxisYCustomFormat";
                chart1.ChartAreas[0].AxisX.LabelStyle.Font = new Font("b traffic", 12, FontStyle.Bold);

                string cost = string.Empty;
                //-------
                if (radDropDownList1.SelectedItem.Text.ToLower() != "pie")
                {

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        chart1.Series.Add(dt.Rows[i]["userName"].ToString());
                    }

                }
                //--------
                if (radDropDownList1.SelectedItem.Text.ToLower() == "pie")
                {
                    // Pie mode uses a single series named taha, which holds one slice per grid5
                    // row and is reached later through Series[0].
                    chart1.Series.Add("taha");
                }


                //////---------
                Title title = new Title();
                title.Font = new Font("b traffic", 12, FontStyle.Bold);
                // The title is a fixed prefix followed by the trimmed text of label2, so it shows
                // whatever label2 holds when this method runs.
                title.Text = "کل فروش : " + label2.Text.Trim();
                chart1.Titles.Add(title);

                // ht holds the users that already have a point in the current date group. It
                // decides which users need a zero filler point when that group ends, and it is
                // cleared at each date change.
                Hashtable ht = new Hashtable();
                for (int i = 0; i < grid5.Rows.Count; i++)
                {

                    if (radDropDownList1.SelectedItem.Text.ToLower() != "pie")
                    {

                        // Row 0 has no previous row to compare with, so padding can only happen
                        // from the second row onward.
                        if (i != 0)
                        {
                            // A change in dateName5 between this row and the one above closes the
                            // previous date group.
                            if (grid5["dateName5", i].Value.ToString() != grid5["dateName5", i - 1].Value.ToString())
                            {
                                // Each distinct user missing from the closed group gets a point
                                // with value 0 at the previous date, so that every series has a
                                // point at that x value. Example: rows (d1,A,5), (d1,B,3),
                                // (d2,A,7) with users A, B, C. At the third row ht holds A and B,
                                // so only C gets (d1,0). The last group is never closed, so B and
                                // C get no point at d2.
                                for (int m = 0; m < dt.Rows.Count; m++)
                                {
                                    if (ht.ContainsKey(dt.Rows[m]["userName"]) == true)
                                    {
                                        continue;
                                    }
                                    //----
                                    DataPoint dp1 = new DataPoint();
                                    dp1.SetValueXY(grid5["dateName5", i - 1].Value.ToString(), 0);
                                    // Filler points get an empty label and only the user name as a
                                    // tooltip. The zero is therefore not printed even when
                                    // checkBox20 is checked.
                                    dp1.Label = "";
                                    dp1.LabelToolTip = dt.Rows[m]["userName"].ToString();
                                    dp1.Font = new Font("b traffic", 10, FontStyle.Bold);
                                    dp1.LabelAngle = 90;

                                    chart1.Series[dt.Rows[m]["userName"].ToString()].Points.Add(dp1);
                                    ht.Add(dt.Rows[m]["userName"].ToString(), 1);

                                }
                                // Clearing ht here starts tracking for the new date group that the
                                // current row opens.
                                ht.Clear();
                            }
                        }

                        //---------
                        DataPoint dp = new DataPoint();
                        dp.SetValueXY(grid5["dateName5", i].Value.ToString(), Convert.ToDouble(grid5["price5", i].Value));
                        if (checkBox20.Checked == true)
                        {
                            // With checkBox20 checked, the price text is shown as the point's
                            // label.
                            dp.Label = grid5["price5", i].Value.ToString();
                        }
                        dp.LabelToolTip = grid5["userName5", i].Value.ToString();
                        dp.Font = new Font("b traffic", 10, FontStyle.Bold);
                        dp.LabelAngle = 90;

                        // The series is found by the row's user name. It exists because dt was
                        // built from this same column.
                        chart1.Series[grid5["userName5", i].Value.ToString()].Points.Add(dp);
                        // Hashtable.Add throws when the key is already present. If one user has
                        // two rows in the same date group, the method stops here, the exception
                        // message is shown, and the chart is left partly built.
                        ht.Add(grid5["userName5", i].Value.ToString(), 1);
                    }

                    if (radDropDownList1.SelectedItem.Text.ToLower() == "pie")
                    {
                        DataPoint dp = new DataPoint();
                        // In pie mode the user name is both the x value and the legend text, so
                        // each grid5 row becomes its own slice and legend entry, even when a user
                        // repeats.
                        dp.SetValueXY(grid5["userName5", i].Value.ToString(), Convert.ToDouble(grid5["price5", i].Value));
                        if (checkBox20.Checked == true)
                        {
                            dp.Label = grid5["price5", i].Value.ToString();
                        }
                        dp.LabelToolTip = grid5["userName5", i].Value.ToString();
                        dp.Font = new Font("b traffic", 10, FontStyle.Bold);
                        dp.LegendText = grid5["userName5", i].Value.ToString();
                        dp.LabelAngle = 90;
                        chart1.Series[0].Points.Add(dp);
                    }

                    //-----------
                    SeriesChartType t1 = SeriesChartType.Point;
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "area")
                    {
                        t1 = SeriesChartType.Area;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "bar")
                    {
                        t1 = SeriesChartType.Bar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "boxplot")
                    {
                        t1 = SeriesChartType.BoxPlot;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "bubble")
                    {
                        t1 = SeriesChartType.Bubble;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "candlestick")
                    {
                        t1 = SeriesChartType.Candlestick;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "column")
                    {
                        t1 = SeriesChartType.Column;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "doughnut")
                    {
                        t1 = SeriesChartType.Doughnut;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "errorbar")
                    {
                        t1 = SeriesChartType.ErrorBar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "fastline")
                    {
                        t1 = SeriesChartType.FastLine;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "fastpoint")
                    {
                        t1 = SeriesChartType.FastPoint;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "funnel")
                    {
                        t1 = SeriesChartType.Funnel;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "kagi")
                    {
                        t1 = SeriesChartType.Kagi;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "line")
                    {
                        t1 = SeriesChartType.Line;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "pie")
                    {
                        t1 = SeriesChartType.Pie;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "point")
                    {
                        t1 = SeriesChartType.Point;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "pointandfigure")
                    {
                        t1 = SeriesChartType.PointAndFigure;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "polar")
                    {
                        t1 = SeriesChartType.Polar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "pyramid")
                    {
                        t1 = SeriesChartType.Pyramid;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "radar")
                    {
                        t1 = SeriesChartType.Radar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "range")
                    {
                        t1 = SeriesChartType.Range;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "rangebar")
                    {
                        t1 = SeriesChartType.RangeBar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "rangecolumn")
                    {
                        t1 = SeriesChartType.RangeColumn;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "renko")
                    {
                        t1 = SeriesChartType.Renko;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "spline")
                    {
                        t1 = SeriesChartType.Spline;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "splinearea")
                    {
                        t1 = SeriesChartType.SplineArea;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "splinerange")
                    {
                        t1 = SeriesChartType.SplineRange;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedarea")
                    {
                        t1 = SeriesChartType.StackedArea;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedarea100")
                    {
                        t1 = SeriesChartType.StackedArea100;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedbar")
                    {
                        t1 = SeriesChartType.StackedBar;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedbar100")
                    {
                        t1 = SeriesChartType.StackedBar100;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedcolumn")
                    {
                        t1 = SeriesChartType.StackedColumn;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stackedcolumn100")
                    {
                        t1 = SeriesChartType.StackedColumn100;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stepline")
                    {
                        t1 = SeriesChartType.StepLine;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "stock")
                    {
                        t1 = SeriesChartType.Stock;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "threelinebreak")
                    {
                        t1 = SeriesChartType.ThreeLineBreak;
                    }

                    //--------

                    if (radDropDownList1.SelectedItem.Text.ToLower() != "pie")
                    {
                        // Each user series receives the type whenever one of its rows is
                        // processed. Every user in dt comes from grid5, so every series is reached
                        // at least once.
                        chart1.Series[grid5["userName5", i].Value.ToString()].ChartType = t1;
                    }
                    if (radDropDownList1.SelectedItem.Text.ToLower() == "pie")
                    {
                        // The single pie series gets the same type again on every row.
                        chart1.Series[0].ChartType = t1;
                    }


                }

                // The legend is added with an empty name and then renamed users. It is styled
                // through Legends[0] because it is the only legend after the clear at the start.
                chart1.Legends.Add("");
                chart1.Legends[0].Name = "users";
                chart1.Legends[0].Font = new Font("b traffic", 10, FontStyle.Bold);
                chart1.Legends[0].Alignment = StringAlignment.Center;
                chart1.Legends[0].BackColor = Color.Transparent;

            }
            catch (Exception ex)
            {
                // Any failure, such as a duplicate key, a missing series name or a bad price, is
                // shown as its message only. The chart keeps whatever state it had reached.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Draws chart2 from the grid9 columns dateName9 and price9. In column mode every row
        /// becomes its own series named after its date, which gives each column its own colour and
        /// legend entry. In every other mode all rows are points of one series named taha. X-axis
        /// labels are switched off, so the dates show through the legend and the tooltips.
        /// </summary>
        private void SetChartKF()
        {
            try
            {
                //----------
                if (radDropDownList2.SelectedIndex == -1)
                {
                    // As in SetChartVisitor, a missing selection would make SelectedItem null
                    // later, so the method stops with a warning and moves focus back.
                    MessageBox.Show("لطفا نوع نمودار را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList2.Focus();
                    return;
                }
                //----------
                chart2.ChartAreas.Clear();
                chart2.Legends.Clear();
                chart2.ResetAutoValues();
                chart2.ResetText();
                chart2.Series.Clear();
                chart2.Titles.Clear();
                ChartArea dynamicChartArea = new ChartArea();

                // checkBox22 controls the major grid lines of chart2 the same way checkBox21 does
                // for chart1.
                if (checkBox22.Checked == false)
                {
                    dynamicChartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
                    dynamicChartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
                }
                dynamicChartArea.BackColor = Color.Transparent;
                dynamicChartArea.AxisX.IsMarginVisible = false;
                chart2.ChartAreas.Add(dynamicChartArea);
                chart2.BackColor = Color.Transparent;
                chart2.ChartAreas[0].AxisY.LabelStyle.Font = new Font("b traffic", 10, FontStyle.Bold);
                chart2.ChartAreas[0].AxisY.LabelStyle.Format = "MyAxisYCustomFormat";
                chart2.ChartAreas[0].AxisX.LabelStyle.Font = new Font("b traffic", 12, FontStyle.Bold);


                if (radDropDownList2.SelectedItem.Text.ToLower() == "column")
                {

                    for (int i = 0; i < grid9.Rows.Count; i++)
                    {
                        // Series.Add throws on a duplicate name. Two grid9 rows with the same date
                        // name therefore end the method in the catch before any point is drawn.
                        chart2.Series.Add(grid9["datename9", i].Value.ToString());
                    }
                }
                //--------
                if (radDropDownList2.SelectedItem.Text.ToLower() != "column")
                {
                    chart2.Series.Add("taha");
                }


                //----
                chart2.ChartAreas[0].AxisX.LabelStyle.Enabled = false;

                //---------
                Title title = new Title();
                title.Font = new Font("b traffic", 12, FontStyle.Bold);
                // The title takes its figure from label46, the counterpart of label2 in the other
                // chart.
                title.Text = "کل فروش : " + label46.Text.Trim();
                chart2.Titles.Add(title);


                for (int i = 0; i < grid9.Rows.Count; i++)
                {

                    //---------
                    DataPoint dp = new DataPoint();
                    dp.SetValueXY(grid9["dateName9", i].Value.ToString(), Convert.ToDouble(grid9["price9", i].Value));
                    if (checkBox23.Checked == true)
                    {
                        dp.Label = grid9["price9", i].Value.ToString();
                    }
                    dp.LabelToolTip = grid9["dateName9", i].Value.ToString();
                    dp.Font = new Font("b traffic", 10, FontStyle.Bold);
                    // LegendText and AxisLabel are both set to the date. The axis labels are
                    // disabled above, so the date appears only where the chart type lists points
                    // in the legend and in the tooltip.
                    dp.LegendText = grid9["dateName9", i].Value.ToString();
                    dp.AxisLabel = grid9["dateName9", i].Value.ToString();
                    dp.LabelAngle = 90;

                    if (radDropDownList2.SelectedItem.Text.ToLower() != "column")
                    {
                        chart2.Series[0].Points.Add(dp);
                    }

                    if (radDropDownList2.SelectedItem.Text.ToLower() == "column")
                    {
                        // In column mode each point goes to the series named after its own date,
                        // so each of those series holds exactly one point.
                        chart2.Series[grid9["dateName9", i].Value.ToString()].Points.Add(dp);
                    }

                    CustomLabel cl;
                    cl = new CustomLabel(i, i + 1, grid9["dateName9", i].Value.ToString(), 0, LabelMarkStyle.None);
                    chart2.ChartAreas[0].AxisX.CustomLabels.Clear();
                    //----------
                    SeriesChartType t1 = SeriesChartType.Point;
                    // The mapping is the same as in SetChartVisitor: lower-cased drop-down text to
                    // a chart type, with Point kept for unmatched text. The result is assigned
                    // only to Series[0]. In column mode the other per-date series keep the
                    // library's default type, which is also Column.
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "area")
                    {
                        t1 = SeriesChartType.Area;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "bar")
                    {
                        t1 = SeriesChartType.Bar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "boxplot")
                    {
                        t1 = SeriesChartType.BoxPlot;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "bubble")
                    {
                        t1 = SeriesChartType.Bubble;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "candlestick")
                    {
                        t1 = SeriesChartType.Candlestick;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "column")
                    {
                        t1 = SeriesChartType.Column;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "doughnut")
                    {
                        t1 = SeriesChartType.Doughnut;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "errorbar")
                    {
                        t1 = SeriesChartType.ErrorBar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "fastline")
                    {
                        t1 = SeriesChartType.FastLine;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "fastpoint")
                    {
                        t1 = SeriesChartType.FastPoint;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "funnel")
                    {
                        t1 = SeriesChartType.Funnel;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "kagi")
                    {
                        t1 = SeriesChartType.Kagi;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "line")
                    {
                        t1 = SeriesChartType.Line;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "pie")
                    {
                        t1 = SeriesChartType.Pie;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "point")
                    {
                        t1 = SeriesChartType.Point;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "pointandfigure")
                    {
                        t1 = SeriesChartType.PointAndFigure;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "polar")
                    {
                        t1 = SeriesChartType.Polar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "pyramid")
                    {
                        t1 = SeriesChartType.Pyramid;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "radar")
                    {
                        t1 = SeriesChartType.Radar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "range")
                    {
                        t1 = SeriesChartType.Range;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "rangebar")
                    {
                        t1 = SeriesChartType.RangeBar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "rangecolumn")
                    {
                        t1 = SeriesChartType.RangeColumn;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "renko")
                    {
                        t1 = SeriesChartType.Renko;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "spline")
                    {
                        t1 = SeriesChartType.Spline;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "splinearea")
                    {
                        t1 = SeriesChartType.SplineArea;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "splinerange")
                    {
                        t1 = SeriesChartType.SplineRange;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedarea")
                    {
                        t1 = SeriesChartType.StackedArea;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedarea100")
                    {
                        t1 = SeriesChartType.StackedArea100;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedbar")
                    {
                        t1 = SeriesChartType.StackedBar;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedbar100")
                    {
                        t1 = SeriesChartType.StackedBar100;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedcolumn")
                    {
                        t1 = SeriesChartType.StackedColumn;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stackedcolumn100")
                    {
                        t1 = SeriesChartType.StackedColumn100;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stepline")
                    {
                        t1 = SeriesChartType.StepLine;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "stock")
                    {
                        t1 = SeriesChartType.Stock;
                    }
                    if (radDropDownList2.SelectedItem.Text.ToLower() == "threelinebreak")
                    {
                        t1 = SeriesChartType.ThreeLineBreak;
                    }

                    //--------

                    chart2.Series[0].ChartType = t1;

                }

                // A single legend named dates is added after the points are placed and is styled
                // through Legends[0].
                chart2.Legends.Add("dates");
                chart2.Legends[0].Font = new Font("b traffic", 10, FontStyle.Bold);
                chart2.Legends[0].Alignment = StringAlignment.Center;
                chart2.Legends[0].BackColor = Color.Transparent;

            }
            catch (Exception ex)
            {
                // Any exception is reported as its message only, and chart2 keeps whatever state
                // it had reached.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// GetInfoVisitor runs first and SetChartVisitor then reads grid5 and label2 as they stand.
        /// An exception from either call is shown in a message box instead of leaving the handler.
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            try
            {
                GetInfoVisitor();

                SetChartVisitor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonX7_Click_1(object sender, EventArgs e)
        {
            // Passes chart1 to Class1.GetControlImageJPEG with two empty strings as the remaining
            // arguments.
            Class1.GetControlImageJPEG(chart1, "", "");
        }

        /// <summary>
        /// Both check boxes, this one and checkBox16, call SetProductTypeVisitors whenever their
        /// state changes.
        /// </summary>
        private void checkBox17_CheckedChanged(object sender, EventArgs e)
        {
            SetProductTypeVisitors();
        }

        private void checkBox16_CheckedChanged(object sender, EventArgs e)
        {
            SetProductTypeVisitors();
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when a radio button is cleared, so only the button that
            // became checked switches the tab. Tabs are looked up by their name key.
            if (radioButton8.Checked == true)
            {
                tabControl8.SelectedTab = tabControl8.Tabs["tabItem10"];
            }
        }

        /// <summary>
        /// Shows tabItem12 only when this button becomes checked, not when it is cleared.
        /// </summary>
        private void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton7.Checked == true)
            {
                tabControl8.SelectedTab = tabControl8.Tabs["tabItem12"];
            }
        }

        /// <summary>
        /// Shows tabItem11 only when this button becomes checked, not when it is cleared.
        /// </summary>
        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton6.Checked == true)
            {
                tabControl8.SelectedTab = tabControl8.Tabs["tabItem11"];
            }
        }

        /// <summary>
        /// Both check boxes, this one and checkBox18, call SetProductTypeKF whenever their state
        /// changes.
        /// </summary>
        private void checkBox19_CheckedChanged(object sender, EventArgs e)
        {
            SetProductTypeKF();
        }

        private void checkBox18_CheckedChanged(object sender, EventArgs e)
        {
            SetProductTypeKF();
        }

        private void buttonX9_Click(object sender, EventArgs e)
        {
            // Passes chart2 to the same Class1.GetControlImageJPEG call used for chart1.
            Class1.GetControlImageJPEG(chart2, "", "");
        }

        /// <summary>
        /// Sets the tik6 cell to true on every grid6 row. The next handler clears them all.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                grid6["tik6", i].Value = true;
            }
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                grid6["tik6", i].Value = false;
            }
        }

        /// <summary>
        /// Sets the tik7 cell to true on every grid7 row. The next handler clears them all.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid7.Rows.Count; i++)
            {
                grid7["tik7", i].Value = true;
            }
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid7.Rows.Count; i++)
            {
                grid7["tik7", i].Value = false;
            }
        }

        /// <summary>
        /// Runs GetInfoKF only. chart2 is not redrawn by this button.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            GetInfoKF();
        }

        /// <summary>
        /// Same order as the other chart button: GetInfoKF, then SetChartKF, with any exception
        /// shown as a message.
        /// </summary>
        private void buttonX10_Click(object sender, EventArgs e)
        {
            try
            {
                GetInfoKF();

                SetChartKF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ManagementReport1_ResizeEnd(object sender, System.EventArgs e)
        {
            // ResizeEnd fires once when the user finishes resizing or moving the form. The current
            // width and height are passed under the key managementreport1, and only while
            // doChangeColWidth is true.
            if (doChangeColWidth == true) { Class1.SaveFormSize("managementreport1", this.Width, this.Height); }
        }

    }

}
