using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>What the Public dialogs share: the hand-back to the caller's field, and the load and save of one settings-like row.</summary>
    internal static class DialogData
    {
        /// <summary>Sets each field named "Namespace.Type.field" that exists in this program: a static one, or the field of each open form or control of that type.</summary>
        public static void SetCaller(object value, params string[] paths)
        {
            foreach (string path in paths)
            {
                int dot = path.LastIndexOf('.');
                Type type = Assembly.GetExecutingAssembly().GetType(path.Substring(0, dot));
                FieldInfo field = type == null ? null : type.GetField(path.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
                if (field == null)
                    continue;
                object v = value == null || field.FieldType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, field.FieldType);
                if (field.IsStatic)
                    field.SetValue(null, v);
                else
                    foreach (Form form in Application.OpenForms)
                        SetOn(form, type, field, v);
            }
        }

        static void SetOn(Control control, Type type, FieldInfo field, object v)
        {
            if (type.IsInstanceOfType(control))
                field.SetValue(control, v);
            foreach (Control child in control.Controls)
                SetOn(child, type, field, v);
        }

        /// <summary>A select whose values are parameters (the pickers read through this).</summary>
        public static DataTable Select(string sql, params object[] nameValues)
        {
            return MainAction.PublicSelectParams(sql, nameValues);
        }

        /// <summary>The row of a table whose key columns hold the given values (column, value, ...), or a new blank row of that table when there is none.</summary>
        public static DataRow FindRow(string table, params object[] keys)
        {
            DataTable dt = MainAction.PublicSelectParams("select * from [" + table + "] where " + Where(keys), Params(keys));
            return dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
        }

        /// <summary>Writes the given columns of that row, making the row first when it is missing.</summary>
        public static void SaveRow(string table, object[] keys, string[] columns, object[] values)
        {
            if (MainAction.PublicSelectParams("select pk from [" + table + "] where " + Where(keys), Params(keys)).Rows.Count == 0)
            {
                string cols = string.Empty, vals = string.Empty;
                for (int i = 0; i < keys.Length; i += 2)
                {
                    cols += (i > 0 ? ", [" : "[") + keys[i] + "]";
                    vals += (i > 0 ? ", @k" : "@k") + i;
                }
                MainAction.Execute("insert into [" + table + "] (" + cols + ") values (" + vals + ")", PublicVars.publicConString, Params(keys));
            }
            string set = string.Empty;
            List<object> p = new List<object>(Params(keys));
            for (int i = 0; i < columns.Length; i++)
            {
                set += (i > 0 ? ", [" : "[") + columns[i] + "] = @v" + i;
                p.Add("@v" + i);
                p.Add(values[i]);
            }
            MainAction.Execute("update [" + table + "] set " + set + " where " + Where(keys), PublicVars.publicConString, p.ToArray());
        }

        static string Where(object[] keys)
        {
            string where = string.Empty;
            for (int i = 0; i < keys.Length; i += 2)
                where += (i > 0 ? " and [" : "[") + keys[i] + "] = @k" + i;
            return where;
        }

        static object[] Params(object[] keys)
        {
            object[] p = new object[keys.Length];
            for (int i = 0; i < keys.Length; i += 2)
            {
                p[i] = "@k" + i;
                p[i + 1] = keys[i + 1];
            }
            return p;
        }
    }
}
