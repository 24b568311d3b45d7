using System;
using Public.DBManagement;

namespace Public
{
    /// <summary>The shared helpers of the program; split by topic into Class1.*.cs.</summary>
    public partial class Class1
    {
        /// <summary>The scalar as text, "" when there is no row or it is null.</summary>
        protected static string Text(string sql, params object[] nameValues)
        {
            object o = MainAction.PublicScalarParams(sql, nameValues);
            return o == null || o == DBNull.Value ? string.Empty : o.ToString();
        }

        /// <summary>The scalar as a number, 0 when there is no row or it is not a number.</summary>
        protected static double Number(string sql, params object[] nameValues)
        {
            double d;
            return double.TryParse(Text(sql, nameValues), out d) ? d : 0;
        }
    }
}
