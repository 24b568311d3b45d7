using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Public.DBManagement
{
    public partial class MainAction
    {
        /// <summary>Runs a select with its values as parameters (name, value, ...) on the main database.</summary>
        public static DataTable PublicSelectParams(string sql, params object[] nameValues)
        {
            return PublicSelectParamsWithConString(sql, PublicVars.publicConString, nameValues);
        }

        public static DataTable PublicSelectParamsWithConString(string sql, string conString, params object[] nameValues)
        {
            DataTable dt = new DataTable();
            using (SqliteConnection con = new SqliteConnection(conString))
            using (SqliteCommand cmd = new SqliteCommand(sql, con))
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                for (int i = 0; i + 1 < nameValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>The first column of the first row, or null when there is none.</summary>
        public static object PublicScalarParams(string sql, params object[] nameValues)
        {
            DataTable dt = PublicSelectParams(sql, nameValues);
            return dt.Rows.Count > 0 && dt.Columns.Count > 0 ? dt.Rows[0][0] : null;
        }
    }
}
