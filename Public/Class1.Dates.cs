/*
 * Converts between Shamsi date strings and Gregorian DateTime through one shared PersianCalendar,
 * and checks dates against the fiscal period and the weekly holiday. FromShamsi parses and
 * ToShamsi formats; the public converters and AddDaysToDate go through these two. Every Shamsi
 * string is zero-padded "yyyy/MM/dd", so IsDateInFPRange can compare dates as plain strings.
 * GetFpCodeText and CreateFpCodeQuery build fiscal-period filters that are spliced into SQL text.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        static readonly PersianCalendar persian = new PersianCalendar();

        /// <summary>Today in Shamsi, as "1403/01/05".</summary>
        public static string GetCurrentDate()
        {
            return ToShamsi(DateTime.Now);
        }

        /// <summary>Now as "14:05:09".</summary>
        public static string GetCurrentTime()
        {
            // "HH" gives a 24-hour clock, and the invariant culture keeps the digits and
            // separators Latin.
            return DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static string ToShamsi(DateTime d)
        {
            // The padding keeps the width fixed, so month 1 becomes "01". Ordinal string order
            // then matches date order.
            return persian.GetYear(d).ToString("0000") + "/" + persian.GetMonth(d).ToString("00") + "/" + persian.GetDayOfMonth(d).ToString("00");
        }

        /// <summary>"1403/01/05" (optionally followed by a time) as a Gregorian DateTime.</summary>
        static DateTime FromShamsi(string shamsi)
        {
            // The date comes first and the time last. For example, "1403/01/05 10:20:30" splits
            // into "1403/01/05" and "10:20:30".
            string[] parts = shamsi.Trim().Split(' ');
            string[] ymd = parts[0].Split('/', '-');
            // A date with fewer than three parts, a non-numeric part or an out-of-range day throws
            // rather than returning a value.
            DateTime d = persian.ToDateTime(int.Parse(ymd[0]), int.Parse(ymd[1]), int.Parse(ymd[2]), 0, 0, 0, 0);
            if (parts.Length > 1 && parts[parts.Length - 1].Length > 0)
                d = d.Add(TimeSpan.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture));
            return d;
        }

        /// <summary>Shamsi "1403/01/01" to Gregorian "2024/03/20".</summary>
        public static string ConvertShamsiDateToMiladiDate(string shamsiDate)
        {
            return FromShamsi(shamsiDate).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        /// <summary>Shamsi "1403/01/01 10:20:30" to Gregorian "2024/03/20 10:20:30".</summary>
        public static string ConvertShamsiDateToMiladiDateHMS(string shamsiDateTime)
        {
            return FromShamsi(shamsiDateTime).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ConvertMiladiDatetoShamsiDate(DateTime miladiDate)
        {
            return ToShamsi(miladiDate);
        }

        /// <summary>Adds days to a Shamsi date, keeping its time part when it has one.</summary>
        public string AddDaysToDate(string shamsiDateTime, int days)
        {
            DateTime d = FromShamsi(shamsiDateTime).AddDays(days);
            // The time is written back only when the input had one. For example, "1403/01/05
            // 10:20:30" plus 1 day gives "1403/01/06 10:20:30".
            return shamsiDateTime.Trim().Contains(" ") ? ToShamsi(d) + " " + d.ToString("HH:mm:ss", CultureInfo.InvariantCulture) : ToShamsi(d);
        }

        /// <summary>Whether the date lies in the fiscal period's dateStart..dateEnd; tells the user when it does not.</summary>
        public static bool IsDateInFPRange(string date, long fpCode)
        {
            DataTable dt = MainAction.PublicSelectParams("select dateStart, dateEnd from companyFp where code = @fp", "@fp", fpCode);
            // An unknown fiscal period does not restrict the date.
            if (dt.Rows.Count == 0)
                return true;
            string start = dt.Rows[0]["dateStart"].ToString(), end = dt.Rows[0]["dateEnd"].ToString();
            // An empty bound leaves that side open. For example, "1403/05/01" against the start
            // "1403/01/01" differs first at '5' > '1', so it is on or after the start.
            if ((start != string.Empty && string.CompareOrdinal(date, start) < 0) || (end != string.Empty && string.CompareOrdinal(date, end) > 0))
            {
                MessageBox.Show("کاربر گرامی ، تاریخ وارد شده در محدوده سال مالی نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }
            return true;
        }

        /// <summary>Warns when the date is a Friday, the weekly holiday.</summary>
        public static void DateISHoliday(string date)
        {
            // An empty date is skipped, since FromShamsi would throw on it.
            if (date.Trim() != string.Empty && FromShamsi(date).DayOfWeek == DayOfWeek.Friday)
                MessageBox.Show("تاریخ وارد شده روز تعطیل (جمعه) است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        public static string GetFPName(long fpCode)
        {
            return Text("select name from companyFp where code = @fp", "@fp", fpCode);
        }

        /// <summary>The codes of the fiscal periods of the current company, comma separated.</summary>
        public string GetFpCodeText()
        {
            // The subquery finds the current period's company, and the outer query lists all of
            // that company's periods.
            DataTable dt = MainAction.PublicSelectParams("select code from companyFp where companyId = (select companyId from companyFp where code = @fp) order by code", "@fp", PublicVars.fpCode);
            string[] codes = new string[dt.Rows.Count];
            for (int i = 0; i < codes.Length; i++)
                codes[i] = Convert.ToInt64(dt.Rows[i]["code"]).ToString();
            // With no rows it falls back to the current code alone, so the list is never empty.
            return codes.Length == 0 ? PublicVars.fpCode.ToString() : string.Join(",", codes);
        }

        /// <summary>A where-clause part limiting the table to the given fiscal period codes.</summary>
        public string CreateFpCodeQuery(string table, string fpCodes)
        {
            // fpCodes goes into the SQL text as it is, for example ("shbody", "1,2") gives
            // "(shbody.fpCode in (1,2))".
            return "(" + table + ".fpCode in (" + fpCodes + "))";
        }
    }
}
