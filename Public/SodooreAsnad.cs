using System;
using System.Collections.Generic;
using System.Data;
using Public.DBManagement;

namespace Public
{
    /// <summary>
    /// Posts the accounting voucher of each document: one shHeader row and its shBody lines, both
    /// with the voucher kind as type (the SanadType code: 4 sale, 24 cash receipt ...). Each line
    /// keeps the document key in sourcePK, so Delete finds a document's voucher by kind and key.
    /// An account is the six levels kol, moeen, tafsili1-4; a missing one is posted as zeros.
    /// </summary>
    public partial class SodooreAsnad
    {
        class Line
        {
            public long[] acc;
            public double bed;
            public double bes;
            public string description;
        }

        static DataTable Query(string sql, params object[] nameValues)
        {
            return MainAction.PublicSelectParams(sql, nameValues);
        }

        static DataRow FirstRow(string sql, params object[] nameValues)
        {
            DataTable dt = Query(sql, nameValues);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        static void Execute(string sql, params object[] nameValues)
        {
            MainAction.Execute(sql, PublicVars.publicConString, nameValues);
        }

        static double Num(DataRow r, string column)
        {
            if (r == null || !r.Table.Columns.Contains(column) || r[column] == DBNull.Value || r[column].ToString().Trim() == string.Empty)
                return 0;
            return Convert.ToDouble(r[column]);
        }

        static string Text(DataRow r, string column)
        {
            return r != null && r.Table.Columns.Contains(column) ? r[column].ToString() : string.Empty;
        }

        /// <summary>The account in the columns prefix+Kol, prefix+Moeen, prefix+Tafsili1..4 (+suffix) of a row.</summary>
        static long[] Acc(DataRow r, string prefix = "", string suffix = "")
        {
            string[] levels = { "Kol", "Moeen", "Tafsili1", "Tafsili2", "Tafsili3", "Tafsili4" };
            long[] acc = new long[6];
            for (int i = 0; i < 6; i++)
                acc[i] = (long)Num(r, prefix + levels[i] + suffix);
            return acc;
        }

        static long[] ContactAcc(object contactPK)
        {
            return Acc(FirstRow("select * from contacts where pk = @pk", "@pk", contactPK));
        }

        static long[] DefAcc(string table, long fpCode)
        {
            return Acc(FirstRow("select * from " + table + " where fpCode = @fp", "@fp", fpCode));
        }

        static long[] SandoqAcc(object pk)
        {
            return Acc(FirstRow("select * from sandoq where pk = @pk", "@pk", pk));
        }

        static long[] BankAcc(object pk)
        {
            return Acc(FirstRow("select * from bank1 where pk = @pk", "@pk", pk));
        }

        /// <summary>A user (visitor, repairman) is paid through the contact of the same name.</summary>
        static long[] UserAcc(object userPK)
        {
            return Acc(FirstRow("select contacts.* from contacts, users where users.pk = @pk and trim(ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HAFamily, '')) = trim(ifnull(users.name, '') || ' ' || ifnull(users.family, ''))", "@pk", userPK));
        }

        /// <summary>A product's account of one posting slot (foroosh, kharid, tForoosh, aff ...) in shCoding.</summary>
        static long[] Coding(Dictionary<long, DataRow> cache, object productPK, string slot, long fpCode)
        {
            long pk = productPK == DBNull.Value ? 0 : Convert.ToInt64(productPK);
            if (!cache.ContainsKey(pk))
                cache[pk] = FirstRow("select * from shCoding where productPK = @p and fpCode = @fp", "@p", pk, "@fp", fpCode);
            return Acc(cache[pk], slot);
        }

        static void Pair(List<Line> lines, long[] debit, long[] credit, double amount, string description)
        {
            if (amount == 0)
                return;
            lines.Add(new Line { acc = debit, bed = amount, description = description });
            lines.Add(new Line { acc = credit, bes = amount, description = description });
        }

        /// <summary>
        /// Writes one voucher of kind type for the document sourcePK, dated as the document row
        /// (date, time). Lines on the same account, side and description are summed. Returns the
        /// shHeader pk, or 0 when there is nothing to post.
        /// </summary>
        static long Post(int type, long sourcePK, DataRow doc, string description, DataTable shenavar, long fpCode, List<Line> lines)
        {
            List<Line> merged = new List<Line>();
            Dictionary<string, Line> byKey = new Dictionary<string, Line>();
            foreach (Line l in lines)
            {
                string key = (l.bed != 0 ? "b" : "s") + string.Join(",", l.acc) + "|" + l.description;
                if (byKey.ContainsKey(key))
                {
                    byKey[key].bed += l.bed;
                    byKey[key].bes += l.bes;
                }
                else
                {
                    byKey[key] = l;
                    merged.Add(l);
                }
            }
            if (merged.Count == 0)
                return 0;

            string date = Text(doc, "date").Trim();
            string time = Text(doc, "time").Trim();
            if (time == string.Empty && date.Length > 11)
                time = date.Substring(11);
            if (date.Length > 10)
                date = date.Substring(0, 10);
            string shenavarText = shenavar != null && shenavar.Rows.Count > 0 ? Class1.MakeShenavarToString(shenavar) : string.Empty;

            long headerPK = MainAction.Execute("insert into shHeader (code, hesabdariCode, mabna, date, time, description, status, type, fpCode, shenavar) values " +
                "((select ifnull(max(code), 0) + 1 from shHeader where fpCode = @fp), (select ifnull(max(code), 0) + 1 from shHeader where fpCode = @fp), " +
                "(select ifnull(max(mabna), 0) + 1 from shHeader where fpCode = @fp), @date, @time, @description, 2, @type, @fp, @shenavar)",
                PublicVars.publicConString, "@fp", fpCode, "@date", date, "@time", time, "@description", description, "@type", type, "@shenavar", shenavarText);
            for (int i = 0; i < merged.Count; i++)
            {
                Line l = merged[i];
                Execute("insert into shBody (headerPK, radif, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, bedBes, status, type, fpCode, sourcePK, shenavar, atf) " +
                    "values (@h, @radif, @kol, @moeen, @t1, @t2, @t3, @t4, @description, @bed, @bes, @bedBes, 2, @type, @fp, @source, @shenavar, '')",
                    "@h", headerPK, "@radif", i, "@kol", l.acc[0], "@moeen", l.acc[1], "@t1", l.acc[2], "@t2", l.acc[3], "@t3", l.acc[4], "@t4", l.acc[5],
                    "@description", l.description, "@bed", l.bed, "@bes", l.bes, "@bedBes", l.bed != 0 ? 1 : 2, "@type", type, "@fp", fpCode,
                    "@source", sourcePK, "@shenavar", shenavarText);
            }
            return headerPK;
        }
    }
}
