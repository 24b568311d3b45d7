/*
 * Keeps one CustomVariables row, a variable string with its val, in static fields and hands this
 * class's type to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CustomVariables: set the fields, then Insert.</summary>
    public static class CustomVariables
    {
        public static long CustomVariables_fpCode, CustomVariables_userPK;
        /// <summary>
        /// Both strings are null until assigned.
        /// </summary>
        public static string CustomVariables_val, CustomVariables_variable;

        public static void Reset()
        {
            Record.Reset(typeof(CustomVariables), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CustomVariables), null, conString);
        }
    }
}
