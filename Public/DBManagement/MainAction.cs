using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Public.DBManagement
{
    /// <summary>Runs the program's SQL text as it stands on the SQLite database.</summary>
    public partial class MainAction
    {
        public static DataTable PublicSelect(string sql)
        {
            return PublicSelectWithConString(sql, PublicVars.publicConString);
        }

        public static void PublicIUD(string sql)
        {
            PublicIUDWithConString(sql, PublicVars.publicConString);
        }

        /// <summary>SQL Server's view of every table's columns, which SQLite lacks, made from each table's table_info; table names compare without case, as SQL Server's do.</summary>
        const string InformationSchemaColumns = "(select m.name collate nocase as TABLE_NAME, p.name as COLUMN_NAME, p.type as DATA_TYPE, p.cid + 1 as ORDINAL_POSITION from sqlite_master m, pragma_table_info(m.name) p where m.type = 'table')";

        public static DataTable PublicSelectWithConString(string sql, string conString)
        {
            return PublicSelectParamsWithConString(Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.COLUMNS\b", InformationSchemaColumns, RegexOptions.IgnoreCase), conString);
        }

        public static void PublicIUDWithConString(string sql, string conString)
        {
            Execute(sql, conString);
        }

        public DataTable PublicSelectThread(string sql, string conString)
        {
            return PublicSelectWithConString(sql, conString);
        }

        public void PublicIUDThread(string sql, string conString)
        {
            PublicIUDWithConString(sql, conString);
        }

        public static void PublicUpdateCMDImage(string table, string column, long pk, byte[] image)
        {
            Execute("update [" + table + "] set [" + column + "] = @image where pk = @pk", PublicVars.publicConString, "@image", image, "@pk", pk);
        }

        /// <summary>Runs new SQL with its values as parameters: name, value, name, value ... Returns the last inserted row id.</summary>
        public static long Execute(string sql, string conString, params object[] nameValues)
        {
            using (SqliteConnection con = new SqliteConnection(conString))
            using (SqliteCommand cmd = new SqliteCommand(sql, con))
            {
                for (int i = 0; i + 1 < nameValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
                con.Open();
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select last_insert_rowid()";
                cmd.Parameters.Clear();
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        /// <summary>Opens a database file, creating it from its schema (and seed) file beside the exe when it is missing: schema.sql and seed.sql for the main database, schemaWeb.sql or schemaDalriRia.sql (no seed) for the web shops.</summary>
        public static string OpenDatabase(string file, string schemaFile = "schema.sql", string seedFile = "seed.sql")
        {
            string conString = "Data Source=" + file + ";Version=3;";
            if (!File.Exists(file))
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                SqliteConnection.CreateFile(file);
                Execute(File.ReadAllText(Path.Combine(dir, schemaFile)), conString);
                if (seedFile != null)
                    Execute(File.ReadAllText(Path.Combine(dir, seedFile)), conString);
            }
            return conString;
        }
    }
}
