/*
 * Tests the data layer two ways: one test writes rows through record classes and reads them back
 * with plain selects, and the other scans the project's C# sources for SQL in string literals and
 * checks that every table it names is created in the schema scripts. Statements walks each source
 * once, splits it at ';', '{' and '}', and flags statements that name a web shop connection. The
 * test then checks flagged statements against the web schemas and all others against the main
 * schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Public;
using Public.DBManagement;
using Xunit;
using MainDB = Public.DBManagement.MainDB;

namespace Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void RecordClassesInsertTheirFieldsAndResetEmptiesThem()
        {
            TestDatabase.Start();
            // UsersHistory is used as a static record, so its fields carry over between uses;
            // resetting first keeps values left by other tests out of the row.
            MainDB.UsersHistory.Reset();
            // The text holds a single quote, and the assertion below shows it is stored unchanged.
            MainDB.UsersHistory.UsersHistory_description = "حذف فاکتور 'x'";
            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
            MainDB.UsersHistory.UsersHistory_date = "1403/01/01";
            long first = MainDB.UsersHistory.Insert(PublicVars.publicConString);
            // Resetting between the inserts is what gives the second row an empty description and
            // a zero fpCode, as asserted below.
            MainDB.UsersHistory.Reset();
            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
            long second = MainDB.UsersHistory.Insert(PublicVars.publicConString);

            // Ordering by pk puts the first insert in row 0 and the reset one in row 1.
            DataTable dt = MainAction.PublicSelect("select * from usershistory where pk in (" + first + "," + second + ") order by pk");
            Assert.Equal("حذف فاکتور 'x'", dt.Rows[0]["description"]);
            Assert.Equal("1403/01/01", dt.Rows[0]["date"]);
            Assert.Equal(1L, Convert.ToInt64(dt.Rows[0]["fpCode"]));
            Assert.Equal(string.Empty, dt.Rows[1]["description"]);
            Assert.Equal(0L, Convert.ToInt64(dt.Rows[1]["fpCode"]));

            // HesabList, unlike UsersHistory, is used through an instance.
            MainDB.HesabList hesab = new MainDB.HesabList();
            hesab.Reset();
            hesab.source = "daryaft";
            hesab.price = 1250.5;
            hesab.kolPK = 3;
            hesab.Insert(PublicVars.publicConString);
            dt = MainAction.PublicSelect("select price, kolPK from hesabList where source = 'daryaft'");
            Assert.Equal(1250.5, Convert.ToDouble(dt.Rows[0]["price"]));
            Assert.Equal(3L, Convert.ToInt64(dt.Rows[0]["kolPK"]));
        }

        [Fact]
        public void EveryTableTheCodeNamesIsInTheSchema()
        {
            // Climbs from the test output folder to the one holding Enterprise.sln, which is the
            // root for every other path.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Enterprise.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string dir = Path.Combine(root, "Public", "DBManagement");
            HashSet<string> main = Tables(File.ReadAllText(Path.Combine(dir, "schema.sql")));
            // Web shop statements may use tables from either web schema script, so both scripts
            // are read as one set.
            HashSet<string> web = Tables(File.ReadAllText(Path.Combine(dir, "schemaWeb.sql")) + File.ReadAllText(Path.Combine(dir, "schemaDalriRia.sql")));

            List<string> missing = new List<string>();
            // Only top-level folders whose names start with '0' are scanned, and those starting
            // with '012' are left out.
            foreach (string part in Directory.GetDirectories(root, "0*").Where(d => !Path.GetFileName(d).StartsWith("012")))
                foreach (string file in Directory.GetFiles(part, "*.cs", SearchOption.AllDirectories))
                {
                    // The web shop's own screens keep its connection in a field named conString.
                    string src = File.ReadAllText(file);
                    // The web shop's own screens keep its connection in a field conString and read both databases.
                    bool webScreen = src.Contains("conString = conStringWeb");
                    // Item1 is a statement's joined literal text, and Item2 says the statement
                    // uses a web shop connection.
                    foreach (Tuple<string, bool> statement in Statements(src))
                    {
                        // Literals with no SQL verb, such as messages and captions, are skipped.
                        if (!Regex.IsMatch(statement.Item1, @"\b(select|insert|update|delete)\b", RegexOptions.IgnoreCase))
                            continue;
                        HashSet<string> schema = statement.Item2 ? web : main;
                        foreach (Match m in Regex.Matches(statement.Item1, @"\b(?:from|join|into|update|delete(?!\s+from\b))\s+\[?([A-Za-z_]\w*)\]?(?![\w.\u0001])", RegexOptions.IgnoreCase))
                        {
                            // Lowercased to match Tables, which lowercases the schema names.
                            string table = m.Groups[1].Value.ToLower();
                            // A screen that sets conString from conStringWeb may read either
                            // database, so for it a name found in any schema passes.
                            if (!keywords.Contains(table) && !schema.Contains(table) && !(webScreen && (web.Contains(table) || main.Contains(table))))
                                missing.Add(table + " (" + Path.GetFileName(file) + ")");
                        }
                    }
                }
            // Distinct reports each table and file pair once, however often it occurs.
            Assert.True(missing.Count == 0, "Not in the schema: " + string.Join(", ", missing.Distinct()));
        }

        /// <summary>
        /// Words the table pattern can capture that are SQL words, not table names.
        /// </summary>
        static readonly HashSet<string> keywords = new HashSet<string> { "from", "select", "where", "set", "top", "table" };

        /// <summary>
        /// Collects the names after 'CREATE TABLE IF NOT EXISTS', lowercased; the match is
        /// case-sensitive, so only that uppercase form counts.
        /// </summary>
        static HashSet<string> Tables(string schema)
        {
            return new HashSet<string>(Regex.Matches(schema, @"CREATE TABLE IF NOT EXISTS (\w+)").Cast<Match>().Select(m => m.Groups[1].Value.ToLower()));
        }

        /// <summary>The statements of a C# file: the text of their string literals (joined where only '+' is between them, other code
        /// between them becomes \u0001), and whether they run on a web shop's database.</summary>
        static IEnumerable<Tuple<string, bool>> Statements(string src)
        {
            // One pass over the source: comments and char literals are skipped, string literal
            // bodies go into sb, and any other token is read as a name. An escaped char literal
            // looks for its closing quote from three places on, so the escaped quote is not taken
            // as the end.
            StringBuilder sb = new StringBuilder();
            // gap records that code other than '+' came after text already in sb; web records that
            // the current statement names a web connection.
            bool gap = false, web = false;
            for (int i = 0; i < src.Length; i++)
            {
                char c = src[i];
                if (c == '/' && i + 1 < src.Length && (src[i + 1] == '/' || src[i + 1] == '*'))
                {
                    int end = src[i + 1] == '/' ? src.IndexOf('\n', i) : src.IndexOf("*/", i + 2) + 1;
                    i = end <= 0 ? src.Length : end;
                }
                else if (c == '\'' && i + 2 < src.Length)
                    i = src.IndexOf('\'', src[i + 1] == '\\' ? i + 3 : i + 2);
                else if (c == '"' || ((c == '@' || c == '$') && i + 2 < src.Length && (src[i + 1] == '"' || ("@$".IndexOf(src[i + 1]) >= 0 && src[i + 2] == '"'))))
                {
                    if (gap)
                        sb.Append('\u0001');
                    gap = false;
                    bool verbatim = false, interpolated = false;
                    // Reads the @ and $ prefixes up to the opening quote to learn how the body is
                    // written.
                    while (src[i] != '"')
                    {
                        verbatim |= src[i] == '@';
                        interpolated |= src[i] == '$';
                        i++;
                    }
                    // Copies the body: in a verbatim literal a doubled quote gives one quote;
                    // elsewhere an escape gives its character, with \n becoming a space. The first
                    // quote not doubled or escaped ends the literal.
                    for (i++; i < src.Length; i++)
                    {
                        if (src[i] == '"' && verbatim && i + 1 < src.Length && src[i + 1] == '"')
                            sb.Append(src[++i]);
                        else if (src[i] == '"')
                            break;
                        else if (src[i] == '\\' && !verbatim)
                            sb.Append(src[++i] == 'n' ? ' ' : src[i]);
                        else if (src[i] == '{' && interpolated && src[i + 1] != '{')
                        {
                            i = src.IndexOf('}', i);
                            sb.Append('\u0001');
                        }
                        else
                            sb.Append(src[i]);
                    }
                }
                else if (c == ';' || c == '{' || c == '}')
                {
                    // Braces and semicolons inside literals are consumed by the literal loop, so
                    // these end a statement only in code; its text goes out with its web flag and
                    // both flags start over.
                    yield return Tuple.Create(sb.ToString(), web);
                    sb.Clear();
                    gap = web = false;
                }
                else if (!char.IsWhiteSpace(c) && c != '+')
                {
                    // Any other token marks a gap only when a literal came before it in this
                    // statement.
                    gap = sb.Length > 0;
                    int start = i;
                    // A token starting with a letter, digit or '_' runs on through letters,
                    // digits, '_' and '.', so PublicVars.conStringWeb is read whole; any other
                    // character is a one-character token.
                    while (i + 1 < src.Length && (char.IsLetterOrDigit(src[i + 1]) || src[i + 1] == '_' || src[i + 1] == '.') && (char.IsLetterOrDigit(c) || c == '_'))
                        i++;
                    string name = src.Substring(start, i - start + 1);
                    // Naming either web connection anywhere in the statement, before or after its
                    // SQL, marks the whole statement as web.
                    web |= name.EndsWith("conStringWeb") || name.EndsWith("publicConStringDalriRia");
                }
            }
            // Yields what follows the last delimiter, which may be empty.
            yield return Tuple.Create(sb.ToString(), web);
        }
    }
}
