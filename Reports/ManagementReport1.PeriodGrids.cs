/*
 * Fills the report form's period-selection grids with calendar periods built from the fiscal-year
 * range in fpDates, and handles the controls that switch between period kinds and tick rows. Each
 * refresh method clears its grid, reads the four-digit start and end years from the first fpDates
 * row, and appends one row per period for every year in that inclusive range. Each row gets a
 * label, a start date and an end date, with the dates as "yyyy/mm/dd" text. grid6 and grid2 get
 * months, grid3 and grid7 get seasons, and grid8 and grid4 get half-years, each pair filled the
 * same way apart from column suffixes. The radio buttons choose the tab for a period kind, and
 * four toolbar buttons set or clear the tick column of grid2 or grid3.
 */
using Customization;

namespace Reports
{
    public partial class ManagementReport1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds grid6 with twelve rows per year, one per month from 01 to 12, each labelled
        /// with the month name followed by the year and spanning day 01 to day 31 of that month.
        /// </summary>
        private void Grid6_Refresh()
        {
            //=============================== سال مالی
            grid6.Rows.Clear();
            // With no fpDates rows the method stops before touching Rows[0], so the grid is left
            // empty. The Clear above has already run, so stale rows from an earlier refresh never
            // survive.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            // The year values are held as long, but the loop counter below is int, so the start
            // year is converted back with Convert.ToInt32.
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            // Only the first fpDates row is read, and only the first four characters of each date
            // text, so both dates must begin with a four-digit year: "1401/07/01" gives 1401. Text
            // that is shorter than four characters or not numeric makes Substring or Convert
            // throw.
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // The range is inclusive and covers whole years. A start of 1401/07/01 and an end of
            // 1402/06/31 yields years 1401 and 1402, so 24 month rows, including months outside
            // the exact start and end dates. If the end year is before the start year, the loop
            // never runs and the grid stays empty.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                // Every cell write below targets Rows.Count - 1, so it relies on the row just
                // added being the last row in the grid.
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " فروردین  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/01/01";
                // End dates are plain composed text that uses day 31 for every month, for example
                // "1401/07/31". Nothing here parses them, and the zero-padded yyyy/mm/dd form
                // keeps rows in order when they are compared as text.
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/01/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " اردیبهشت  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/02/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/02/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " خرداد  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/03/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/03/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " تیر  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/04/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/04/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " مرداد  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/05/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/05/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " شهریور  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/06/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " مهر  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/07/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/07/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " آبان  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/08/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/08/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " آذر  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/09/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/09/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " دی  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/10/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/10/31";
                grid6.Rows.Add();
                grid6["name6", grid6.Rows.Count - 1].Value = " بهمن  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/11/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/11/31";
                grid6.Rows.Add();
                // This is the last month of the year. The next iteration starts again at month 01
                // of the following year, so rows stay in chronological order across years.
                grid6["name6", grid6.Rows.Count - 1].Value = " اسفند  " + index.ToString();
                grid6["startdate6", grid6.Rows.Count - 1].Value = index.ToString() + "/12/01";
                grid6["enddate6", grid6.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// Builds the same monthly rows as Grid6_Refresh, writing into the name2, startdate2 and
        /// enddate2 columns. Because the rows are cleared first, any tik2 marks set with the
        /// toolbar buttons are discarded on each refresh.
        /// </summary>
        private void Grid2_Refresh()
        {
            //=============================== سال مالی
            grid2.Rows.Clear();
            // This guard works the same way as in Grid6_Refresh: an empty fpDates leaves grid2
            // cleared and empty.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            // The end year comes from the first four characters of dateend, just as the start year
            // comes from datestart.
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // Each year in the inclusive range adds twelve rows, so three fiscal years give 36
            // rows.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " فروردین  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/01/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/01/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " اردیبهشت  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/02/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/02/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " خرداد  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/03/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/03/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " تیر  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/04/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/04/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " مرداد  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/05/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/05/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " شهریور  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/06/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " مهر  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/07/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/07/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " آبان  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/08/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/08/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " آذر  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/09/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/09/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " دی  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/10/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/10/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " بهمن  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/11/01";
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/11/31";
                grid2.Rows.Add();
                grid2["name2", grid2.Rows.Count - 1].Value = " اسفند  " + index.ToString();
                grid2["startdate2", grid2.Rows.Count - 1].Value = index.ToString() + "/12/01";
                // Closes the year with the month 12 row, so the following year's month 01 row
                // comes directly after it.
                grid2["enddate2", grid2.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// Rebuilds grid3 with four season rows per year, each spanning three months: 01/01–03/31,
        /// 04/01–06/31, 07/01–09/31 and 10/01–12/31.
        /// </summary>
        private void Grid3_Refresh()
        {
            //=============================== سال مالی
            grid3.Rows.Clear();
            // An empty fpDates leaves grid3 cleared and returns before Rows[0] is read.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // The years are taken the same way as for the monthly grids, so the range 1401 to 1402
            // gives 8 season rows.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                grid3.Rows.Add();
                grid3["name3", grid3.Rows.Count - 1].Value = " بهار  " + index.ToString();
                grid3["startdate3", grid3.Rows.Count - 1].Value = index.ToString() + "/01/01";
                // Each season starts on day 01 of its first month and ends on day 31 of its third
                // month; for 1402 the first row runs from "1402/01/01" to "1402/03/31".
                grid3["enddate3", grid3.Rows.Count - 1].Value = index.ToString() + "/03/31";
                grid3.Rows.Add();
                grid3["name3", grid3.Rows.Count - 1].Value = " تابستان  " + index.ToString();
                grid3["startdate3", grid3.Rows.Count - 1].Value = index.ToString() + "/04/01";
                grid3["enddate3", grid3.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid3.Rows.Add();
                grid3["name3", grid3.Rows.Count - 1].Value = " پائیز  " + index.ToString();
                grid3["startdate3", grid3.Rows.Count - 1].Value = index.ToString() + "/07/01";
                grid3["enddate3", grid3.Rows.Count - 1].Value = index.ToString() + "/09/31";
                grid3.Rows.Add();
                grid3["name3", grid3.Rows.Count - 1].Value = " زمستان  " + index.ToString();
                grid3["startdate3", grid3.Rows.Count - 1].Value = index.ToString() + "/10/01";
                // The last season ends on month 12 of the same year, so no period crosses into the
                // next year.
                grid3["enddate3", grid3.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// Builds the same four season rows per year as Grid3_Refresh, writing into the name7,
        /// startdate7 and enddate7 columns.
        /// </summary>
        private void Grid7_Refresh()
        {
            //=============================== سال مالی
            grid7.Rows.Clear();
            // An empty fpDates leaves grid7 cleared and empty.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // Each year in the inclusive range adds four rows.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                grid7.Rows.Add();
                grid7["name7", grid7.Rows.Count - 1].Value = " بهار  " + index.ToString();
                grid7["startdate7", grid7.Rows.Count - 1].Value = index.ToString() + "/01/01";
                grid7["enddate7", grid7.Rows.Count - 1].Value = index.ToString() + "/03/31";
                grid7.Rows.Add();
                grid7["name7", grid7.Rows.Count - 1].Value = " تابستان  " + index.ToString();
                grid7["startdate7", grid7.Rows.Count - 1].Value = index.ToString() + "/04/01";
                grid7["enddate7", grid7.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid7.Rows.Add();
                grid7["name7", grid7.Rows.Count - 1].Value = " پائیز  " + index.ToString();
                grid7["startdate7", grid7.Rows.Count - 1].Value = index.ToString() + "/07/01";
                grid7["enddate7", grid7.Rows.Count - 1].Value = index.ToString() + "/09/31";
                grid7.Rows.Add();
                grid7["name7", grid7.Rows.Count - 1].Value = " زمستان  " + index.ToString();
                grid7["startdate7", grid7.Rows.Count - 1].Value = index.ToString() + "/10/01";
                grid7["enddate7", grid7.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// Rebuilds grid8 with two half-year rows per year: months 01 to 06 and months 07 to 12.
        /// </summary>
        private void Grid8_Refresh()
        {
            //=============================== سال مالی
            grid8.Rows.Clear();
            // An empty fpDates leaves grid8 cleared and returns early.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // With a start year of 1401 and an end year of 1403, this loop adds 6 rows.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                grid8.Rows.Add();
                grid8["name8", grid8.Rows.Count - 1].Value = " شش ماه اول  " + index.ToString();
                grid8["startdate8", grid8.Rows.Count - 1].Value = index.ToString() + "/01/01";
                // The first half ends on text "yyyy/06/31", and the second half starts on
                // "yyyy/07/01".
                grid8["enddate8", grid8.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid8.Rows.Add();
                grid8["name8", grid8.Rows.Count - 1].Value = " شش ماه دوم  " + index.ToString();
                grid8["startdate8", grid8.Rows.Count - 1].Value = index.ToString() + "/07/01";
                // The second half runs to month 12 of the same year, so each year's two rows
                // together cover months 01 to 12.
                grid8["enddate8", grid8.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// Builds the same two half-year rows per year as Grid8_Refresh, writing into the name4,
        /// startdate4 and enddate4 columns.
        /// </summary>
        private void Grid4_Refresh()
        {
            //=============================== سال مالی
            grid4.Rows.Clear();
            // An empty fpDates leaves grid4 cleared and empty.
            if (fpDates.Rows.Count < 1)
            {
                return;
            }
            long year;
            long Yearend = 0;
            //---تقسیم تاریخ و استفاده از سال
            year = System.Convert.ToInt64(fpDates.Rows[0]["datestart"].ToString().Substring(0, 4));
            Yearend = System.Convert.ToInt64(fpDates.Rows[0]["dateend"].ToString().Substring(0, 4));
            // Each year in the inclusive range adds two rows.
            for (int index = System.Convert.ToInt32(year); index <= Yearend; index++)
            {
                grid4.Rows.Add();
                grid4["name4", grid4.Rows.Count - 1].Value = " شش ماه اول  " + index.ToString();
                grid4["startdate4", grid4.Rows.Count - 1].Value = index.ToString() + "/01/01";
                grid4["enddate4", grid4.Rows.Count - 1].Value = index.ToString() + "/06/31";
                grid4.Rows.Add();
                grid4["name4", grid4.Rows.Count - 1].Value = " شش ماه دوم  " + index.ToString();
                grid4["startdate4", grid4.Rows.Count - 1].Value = index.ToString() + "/07/01";
                grid4["enddate4", grid4.Rows.Count - 1].Value = index.ToString() + "/12/31";
            }
        }
        /// <summary>
        /// CheckedChanged fires both for the button being checked and for the one being unchecked.
        /// The Checked test makes sure only the newly selected button switches the tab, here to the
        /// tab keyed "month".
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            // When radioButton1 is being unchecked, the handler does nothing and leaves the tab
            // switch to the newly checked button's handler.
            if (radioButton1.Checked == true)
            {
                tabControl6.SelectedTab = tabControl6.Tabs["month"];
            }
        }
        /// <summary>
        /// Selects the tab keyed "fasl" when radioButton2 becomes checked, and ignores the event
        /// when radioButton2 is being unchecked.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton2.Checked == true)
            {
                tabControl6.SelectedTab = tabControl6.Tabs["fasl"];
            }
        }
        /// <summary>
        /// Selects the tab keyed "six" when radioButton3 becomes checked, and ignores the event
        /// when radioButton3 is being unchecked.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton3.Checked == true)
            {
                tabControl6.SelectedTab = tabControl6.Tabs["six"];
            }
        }

        /// <summary>
        /// Ticks every row of grid2 by setting its tik2 cell to true. On an empty grid the loop
        /// does not run.
        /// </summary>
        private void toolStripButton5_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = true;
            }
        }

        /// <summary>
        /// Clears the tik2 cell of every grid2 row by setting it to false, which reverses
        /// toolStripButton5.
        /// </summary>
        private void toolStripButton6_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = false;
            }
        }

        /// <summary>
        /// Ticks every row of grid3 by setting its tik3 cell to true. The marks last only until
        /// Grid3_Refresh clears the rows.
        /// </summary>
        private void toolStripButton8_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid3.Rows.Count; i++)
            {
                grid3["tik3", i].Value = true;
            }
        }

        /// <summary>
        /// Clears the tik3 cell of every grid3 row by setting it to false. On an empty grid the
        /// loop does nothing.
        /// </summary>
        private void toolStripButton9_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid3.Rows.Count; i++)
            {
                grid3["tik3", i].Value = false;
            }
        }
    }
}
