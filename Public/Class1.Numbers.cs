using System;
using System.Collections.Generic;

namespace Public
{
    public partial class Class1
    {
        static string Name(string identifier)
        {
            return "[" + identifier.Replace("]", "") + "]";
        }

        /// <summary>One more than the largest value of the column among the rows that match, 1 when there is none.</summary>
        static long Next(string column, string table, string where, string conString, params object[] nameValues)
        {
            string sql = "select max(" + Name(column) + ") from " + Name(table) + (where == string.Empty ? "" : " where " + where);
            object o = DBManagement.MainAction.PublicSelectParamsWithConString(sql, conString, nameValues).Rows[0][0];
            return o == DBNull.Value ? 1 : Convert.ToInt64(o) + 1;
        }

        static bool HasFpCode(string table)
        {
            return Number("select count(*) from pragma_table_info(@t) where lower(name) = 'fpcode'", "@t", table) > 0;
        }

        /// <summary>The next number of a table's column in the fiscal period (over the whole table when it has no fpCode).</summary>
        public static long maxNumber(string column, string table, long fpCode)
        {
            return HasFpCode(table) ? maxNumberWithFpCode(column, table, fpCode) : maxNumberWithoutFPCode(column, table);
        }

        public static long maxNumberWithFpCode(string column, string table, long fpCode)
        {
            return Next(column, table, "fpCode = @fp", PublicVars.publicConString, "@fp", fpCode);
        }

        public static long maxNumberWithoutFPCode(string column, string table)
        {
            return Next(column, table, string.Empty, PublicVars.publicConString);
        }

        /// <summary>The next number of a column in another database (the web shop's).</summary>
        public static long maxNumberWithConString(string column, string table, string conString)
        {
            return Next(column, table, string.Empty, conString);
        }

        /// <summary>The next invoice code of one invoice type in the fiscal period.</summary>
        public static long maxNumberFactor(string factorType, long fpCode)
        {
            return Next("code", "factorHeader", "factorType = @t and fpCode = @fp", PublicVars.publicConString, "@t", factorType, "@fp", fpCode);
        }

        /// <summary>The next invoice code shared by several invoice types.</summary>
        public static long maxNumberFactorMultiType(List<string> factorTypes, long fpCode)
        {
            long next = 1;
            foreach (string t in factorTypes)
                next = Math.Max(next, maxNumberFactor(t, fpCode));
            return next;
        }

        /// <summary>The next code of a receipt or dispatch type in the current fiscal period.</summary>
        public static long maxNumberRH(string factorType)
        {
            return maxNumberFactor(factorType, PublicVars.fpCode);
        }

        /// <summary>The next number of the day: the column counts again from 1 on each date.</summary>
        public static long maxNumberDailyCode(string column, string table, string date)
        {
            return Next(column, table, "date = @d and fpCode = @fp", PublicVars.publicConString, "@d", date, "@fp", PublicVars.fpCode);
        }

        public static long maxNumberMoeen(long kolPK, long fpCode)
        {
            return Next("code", "moeen", "kolPK = @k and fpCode = @fp", PublicVars.publicConString, "@k", kolPK, "@fp", fpCode);
        }

        public static long maxNumberTafsili1(long fpCode)
        {
            return maxNumberWithFpCode("code", "tafsili1", fpCode);
        }

        public static long maxNumberTafsili2(long fpCode)
        {
            return maxNumberWithFpCode("code", "tafsili2", fpCode);
        }

        public static long maxNumberTafsili3(long fpCode)
        {
            return maxNumberWithFpCode("code", "tafsili3", fpCode);
        }

        public static long maxNumberTafsili4(long fpCode)
        {
            return maxNumberWithFpCode("code", "tafsili4", fpCode);
        }

        public bool CheckFactorExist(string factorType, long code, long fpCode)
        {
            return Number("select count(*) from factorHeader where factorType = @t and code = @c and fpCode = @fp", "@t", factorType, "@c", code, "@fp", fpCode) > 0;
        }
    }
}
