using System;
using Public.DBManagement;

namespace Public
{
    /// <summary>Records each change of a table's row (tablesRec) with the row as it is, for sending to the other side.</summary>
    public class TablesRec
    {
        public static void factorHeaderRec(long pk, string action, long fpCode)
        {
            MainAction.Execute("insert into tablesRec (tableName, recordPK, action, data, date, time, userPK, fpCode) values ('factorHeader', @pk, @a, @d, @date, @time, @u, @fp)", PublicVars.publicConString,
                "@pk", pk, "@a", action, "@d", Class1.HistorySubmit("factorHeader", pk, action), "@date", Class1.GetCurrentDate(), "@time", Class1.GetCurrentTime(), "@u", PublicVars.userPK, "@fp", fpCode);
        }
    }
}
