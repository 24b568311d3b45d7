using System;
using System.Data;
using Public;
using Public.DBManagement;

namespace Dossiers.Khazaneh
{
    /// <summary>The bank accounts of this fiscal period. A saved bank without a ledger account gets its own, one level under bankDefCodes, as a contact does under contactsDefCodes.</summary>
    public class Bank1 : Dossiers.NameList
    {
        public Bank1()
            : base("bank1", "Banks", true, null, "name", "hesabNo", "cardNo", "benam")
        {
        }

        protected override void SaveRows()
        {
            base.SaveRows();
            long fp = PublicVars.fpCode;
            DataTable def = MainAction.PublicSelectParams("select kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 from bankDefCodes where fpCode = @fp", "@fp", fp);
            if (def.Rows.Count == 0)
                return;
            foreach (DataRow bank in MainAction.PublicSelectParams("select pk, name from bank1 where fpCode = @fp and ifnull(kol, 0) = 0", "@fp", fp).Rows)
            {
                long[] c = new long[6];
                for (int i = 0; i < 6; i++)
                    c[i] = def.Rows[0][i] == DBNull.Value ? 0 : Convert.ToInt64(def.Rows[0][i]);
                // The account is made at the first empty level, numbered after that level's last code.
                int level = Array.IndexOf(c, 0L);
                string table = def.Columns[level < 0 ? 5 : level].ColumnName;
                c = Class1.CreateMaliCodes3(c[0], c[1], c[2], c[3], c[4], c[5], Class1.maxNumberWithFpCode("code", table, fp), bank["name"].ToString(), "bank1", Convert.ToInt64(bank["pk"]), fp);
                MainAction.Execute("update bank1 set kol = @k, moeen = @m, tafsili1 = @t1, tafsili2 = @t2, tafsili3 = @t3, tafsili4 = @t4 where pk = @pk", PublicVars.publicConString,
                    "@k", c[0], "@m", c[1], "@t1", c[2], "@t2", c[3], "@t3", c[4], "@t4", c[5], "@pk", bank["pk"]);
            }
        }
    }
}
