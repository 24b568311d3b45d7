using System;
using System.Collections.Generic;
using System.Reflection;

namespace Public.DBManagement.MainDB
{
    /// <summary>What the record classes share: a public field named Table_column (or just column) holds that column of the row.</summary>
    internal static class Record
    {
        /// <summary>Empties every field (0, false, "", null); record is null for a static class.</summary>
        public static void Reset(Type type, object record)
        {
            foreach (FieldInfo f in Fields(type, record))
                f.SetValue(record, f.FieldType == typeof(string) ? string.Empty : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        /// <summary>Inserts the fields as one row of the table named like the class, values as parameters; returns the new pk.</summary>
        public static long Insert(Type type, object record, string conString)
        {
            List<string> cols = new List<string>(), names = new List<string>();
            List<object> args = new List<object>();
            foreach (FieldInfo f in Fields(type, record))
            {
                string col = f.Name.Substring(f.Name.IndexOf('_') + 1);
                cols.Add("[" + col + "]");
                names.Add("@" + col);
                args.Add("@" + col);
                args.Add(f.GetValue(record));
            }
            string sql = "insert into [" + type.Name + "] (" + string.Join(", ", cols) + ") values (" + string.Join(", ", names) + ")";
            return MainAction.Execute(sql, conString, args.ToArray());
        }

        static FieldInfo[] Fields(Type type, object record)
        {
            return type.GetFields(BindingFlags.Public | (record == null ? BindingFlags.Static : BindingFlags.Instance));
        }
    }
}
