/*
 * Exercises Class1's helpers: money formatting, Shamsi and Gregorian date conversion, next codes
 * per fiscal period, the signed-in user's rights, the account tree and report output to a file.
 * Database tests begin with TestDatabase.Start and insert their own rows through Sql or
 * MainAction.Execute.
 */
using System;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class PublicHelpersTests
    {
        static void Sql(string sql, params object[] nameValues)
        {
            MainAction.Execute(sql, PublicVars.publicConString, nameValues);
        }

        [Fact]
        public void MoneyGroupsThousandsAndKeepsWhatIsNoNumber()
        {
            // The fraction's trailing zero is dropped; text already grouped and text that is no
            // number come back as given.
            Assert.Equal("1,234,567.5", Class1.money("1234567.50"));
            Assert.Equal("-1,234", Class1.money(-1234.0));
            Assert.Equal("1,000", Class1.money("1,000"));
            Assert.Equal("0", Class1.money("0"));
            Assert.Equal("abc", Class1.money("abc"));
        }

        [Fact]
        public void ShamsiAndGregorianDatesConvertBothWays()
        {
            Assert.Equal("2024/03/20", Class1.ConvertShamsiDateToMiladiDate("1403/01/01"));
            // 1403/12/30 is accepted as a last day of 1403 and maps to 2025/03/20, keeping its
            // time.
            Assert.Equal("2025/03/20 08:05:09", Class1.ConvertShamsiDateToMiladiDateHMS("1403/12/30 08:05:09"));
            Assert.Equal("1403/01/01", Class1.ConvertMiladiDatetoShamsiDate(new DateTime(2024, 3, 20)));
            // One day after the last day of the sixth month is the first of the seventh; the time
            // is kept.
            Assert.Equal("1403/07/01 10:00:00", new Class1().AddDaysToDate("1403/06/31 10:00:00", 1));
            Assert.Equal(Class1.GetCurrentDate(), Class1.ConvertMiladiDatetoShamsiDate(DateTime.Today));
        }

        [Fact]
        public void MaxNumberGivesTheNextCodeOfTheFiscalPeriod()
        {
            TestDatabase.Start();
            // On empty tables the next code is 1.
            Assert.Equal(1, Class1.maxNumber("code", "depo", 1));
            Assert.Equal(1, Class1.maxNumberFactor("foroosh", 1));

            // Codes are counted per fiscal period: depo holds 5 in period 1 and 9 in period 2, so
            // the next codes are 6 and 10.
            Sql("insert into depo (code, fpCode) values (5, 1), (9, 2)");
            Sql("insert into factorHeader (code, factorType, fpCode) values (3, 'foroosh', 1), (8, 'kharid', 1)");
            Assert.Equal(6, Class1.maxNumber("code", "depo", 1));
            Assert.Equal(10, Class1.maxNumber("code", "depo", 2));
            // Only foroosh factors count here, so 3 gives 4; across both types the highest is 8,
            // giving 9.
            Assert.Equal(4, Class1.maxNumberFactor("foroosh", 1));
            Assert.Equal(9, Class1.maxNumberFactorMultiType(new System.Collections.Generic.List<string> { "foroosh", "kharid" }, 1));
        }

        [Fact]
        public void AccessIsAllowedOnlyForTheSignedInUsersRights()
        {
            TestDatabase.Start();
            // The started admin passes both checks, and right names are matched without regard to
            // case.
            Assert.True(Class1.HasAccess("daryaft"));
            Assert.True(Class1.HasAccessIUD("DaryaftNew"));
            Assert.False(Class1.HasAccess("noSuchRight"));

            // HasAccess checks PublicVars.userPK, so setting it to a new user with no usersAccess
            // rows makes that user the signed-in one.
            PublicVars.userPK = MainAction.Execute("insert into users (fpCode, userName) values (1, 'clerk')", PublicVars.publicConString);
            Assert.False(Class1.HasAccess("Daryaft"));
            // Granting 'Daryaft' allows that right but not 'DaryaftNew', which HasAccessIUD
            // checks.
            Sql("insert into usersAccess (fpCode, userPK, name) values (1, @u, 'Daryaft')", "@u", PublicVars.userPK);
            Assert.True(Class1.HasAccess("daryaft"));
            Assert.False(Class1.HasAccessIUD("daryaftnew"));
        }

        [Fact]
        public void AccountsAreCreatedUnderTheirParentsAndLinesMustEndAtALeaf()
        {
            TestDatabase.Start();
            // The returned array holds the pks of the path, as the calls below use them: index 0
            // the kol, 1 the moeen, 2 the tafsili1.
            long[] kol = Class1.CreateMaliCodes3(0, 0, 0, 0, 0, 0, 10, "بانکها", "", 0, 1);
            long[] moeen = Class1.CreateMaliCodes3(kol[0], 0, 0, 0, 0, 0, 1, "بانک ملی", "", 0, 1);
            long[] tafsili1 = Class1.CreateMaliCodes3(kol[0], moeen[1], 0, 0, 0, 0, 7, "حساب جاری", "contacts", 3, 1);

            Assert.Equal("10", Class1.GetKolCode(kol[0], 1));
            Assert.Equal("بانک ملی", Class1.GetMoeenDescription(moeen[1], kol[0], 1));
            // The path reaches tafsili1, so that is its last level.
            Assert.Equal("tafsili1", Class1.GetMaliCodesLastLevel(tafsili1[0], tafsili1[1], tafsili1[2], 0, 0, 0));
            // Only moeen code 1 exists under this kol, so the next is 2.
            Assert.Equal(2, Class1.maxNumberMoeen(kol[0], 1));
            // A line ending at a moeen that has a tafsili1 beneath it is refused; it passes when
            // it reaches the tafsili1, and skipping the moeen is refused.
            Assert.False(Class1.CheckCodesAreOK(kol[0], moeen[1], 0, 0, 0, 0));
            Assert.True(Class1.CheckCodesAreOK(kol[0], moeen[1], tafsili1[2], 0, 0, 0));
            Assert.False(Class1.CheckCodesAreOK(kol[0], 0, tafsili1[2], 0, 0, 0));
        }

        [Fact]
        public void AReportSentToOutputIsWrittenToItsFile()
        {
            System.Data.DataTable table = new System.Data.DataTable("lines");
            table.Columns.Add("name");
            table.Rows.Add("Ali");
            Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
            report.RegData(table);
            report["date1"] = "1403/01/01";
            string path = System.IO.Path.GetTempFileName();
            // In output mode the excel format writes report variables as name, tab, value lines,
            // then a form-feed line, then the data's header and rows.
            Class1.ReportType(report, null, "output", path, "excel", "");
            Assert.Equal(new[] { "date1\t1403/01/01", "\f", "name", "Ali" }, System.IO.File.ReadAllLines(path));
        }
    }
}
