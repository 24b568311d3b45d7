/*
 * Registers the report screens and gives them their date ranges. The daily ledger runs from
 * today's date to the end of today. The profit and loss reports start at the fiscal period's first
 * day, which FiscalStart009 reads from companyFp each time a screen is built.
 */
using System;
using Public;
using Public.DBManagement;

namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuReports()
        {
            AddScreen(menuReports, "گزارش مدیریتی", () => new Reports.ManagementReport1());
            // The same date is passed twice, and " 23:59:59" is appended to the second, so the
            // range ends at the last second of today rather than at its start.
            AddScreen(menuReports, "دفتر روزانه اسناد", () => new Reports.CardexADateGrid(Class1.GetCurrentDate(), Class1.GetCurrentDate() + " 23:59:59"));
            AddScreen(menuReports, "گزارش امانی", () => new Reports.KharidForoosh.Amani());
            AddScreen(menuReports, "نقدینگی", () => new Reports.Naqdinegi());
            AddScreen(menuReports, "سود و زیان دوره", () => new Reports.SoodoZian.SoodoZianCalc(FiscalStart009(), Class1.GetCurrentDate(), 1, "all"));
            // The product query runs when the lambda runs, so products added after the menu was
            // built are included. Each row carries only the product pk, ordered by name.
            AddScreen(menuReports, "سود و زیان کالاها", () => new Reports.SoodoZian.SZKalaGrid(FiscalStart009(), Class1.GetCurrentDate() + " 23:59:59", FiscalStart009(),
                MainAction.PublicSelectParams("select pk from products where fpCode = @fp order by name", "@fp", PublicVars.fpCode), "standard"));
            AddScreen(menuReports, "سود و زیان بازه زمانی", () => new Reports.SoodoZian.SZDateRange.SZDateRange());
            AddScreen(menuReports, "سود و زیان تمام فاکتورها", () => new Reports.SoodoZian.SZAllFactors());
            AddScreen(menuReports, "بدهکاران", () => new Reports.BedehkararanGrid());
            AddScreen(menuReports, "بستانکاران", () => new Reports.BestankararanGrid());
        }

        /// <summary>The first day of the current fiscal period.</summary>
        static string FiscalStart009()
        {
            // When companyFp has no row for the current period, or its datestart is null, the
            // fixed string "1300/01/01" is returned so that the reports still receive a start
            // date.
            object start = MainAction.PublicScalarParams("select datestart from companyFp where code = @fp", "@fp", PublicVars.fpCode);
            return start == null || start == DBNull.Value ? "1300/01/01" : start.ToString();
        }
    }
}
