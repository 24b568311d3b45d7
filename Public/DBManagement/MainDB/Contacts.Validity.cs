using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Public.DBManagement.MainDB
{
    public static partial class Contacts
    {
        /// <summary>The fixed formats: a column whose name ends like the key must match the pattern when it is not empty.</summary>
        static readonly string[,] formats =
        {
            { "nationalcode", @"^\d{10}$", "کد ملی باید 10 رقم باشد" },
            { "shenasehmelli", @"^\d{11}$", "شناسه ملی باید 11 رقم باشد" },
            { "postalcode", @"^\d{10}$", "کد پستی باید 10 رقم باشد" },
            { "mobile", @"^09\d{9}$", "شماره همراه باید 11 رقم و با 09 باشد" },
            { "email", @"^[^@\s]+@[^@\s]+\.[^@\s]+$", "پست الکترونیک درست نیست" },
        };

        /// <summary>The messages of the contacts_* fields that break their format; empty when the row may be inserted.</summary>
        public static List<string> CheckDataValidity(string table)
        {
            List<string> fields = new List<string>();
            foreach (FieldInfo f in typeof(Contacts).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (f.FieldType == typeof(string))
                    fields.Add(f.Name.Substring(f.Name.IndexOf('_') + 1) + "-" + f.GetValue(null));
            return CheckDataValidityEdit(fields, table);
        }

        /// <summary>The same check on "column-value" items.</summary>
        public static List<string> CheckDataValidityEdit(List<string> fields, string table)
        {
            List<string> errors = new List<string>();
            foreach (string item in fields)
            {
                int dash = item.IndexOf('-');
                string column = item.Substring(0, dash).ToLower(), value = item.Substring(dash + 1).Trim();
                for (int i = 0; i < formats.GetLength(0); i++)
                    if (value != string.Empty && column.EndsWith(formats[i, 0]) && !Regex.IsMatch(value, formats[i, 1]))
                        errors.Add(formats[i, 2]);
            }
            return errors;
        }
    }
}
