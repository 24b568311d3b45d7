using System;
using System.Collections.Generic;
using System.Data;
using Public;
using Public.DBManagement;

namespace Dossiers.Product
{
    public partial class Products
    {
        static readonly string[] codingSlots = { "foroosh", "kharid", "bForoosh", "bkharid", "tForoosh", "tKharid", "tbForoosh", "tbKharid", "aff", "afk", "afbf", "afbk" };

        /// <summary>
        /// Writes the shCoding row of a product or service that has none: in each posting slot an
        /// account with its code and name, one level under the slot's account in the row of
        /// product 0, whose source (products, khadamat) and sourcePK lead the edit's renames to it.
        /// </summary>
        internal static void SubmitSHCoding(long productPK, long code, string name, string source)
        {
            long fp = PublicVars.fpCode;
            DataTable parents = MainAction.PublicSelectParams("select * from shCoding where productPK = 0 and fpCode = @fp", "@fp", fp);
            if (parents.Rows.Count == 0 || MainAction.PublicSelectParams("select pk from shCoding where productPK = @p and fpCode = @fp", "@p", productPK, "@fp", fp).Rows.Count > 0)
                return;
            string[] levels = { "Kol", "Moeen", "Tafsili1", "Tafsili2", "Tafsili3", "Tafsili4" };
            string columns = "productPK, fpCode", values = "@p, @fp";
            List<object> args = new List<object> { "@p", productPK, "@fp", fp };
            foreach (string slot in codingSlots)
            {
                long[] c = new long[6];
                for (int i = 0; i < 6; i++)
                    c[i] = parents.Rows[0][slot + levels[i]] == DBNull.Value ? 0 : Convert.ToInt64(parents.Rows[0][slot + levels[i]]);
                c = Class1.CreateMaliCodes3(c[0], c[1], c[2], c[3], c[4], c[5], code, name, source, productPK, fp);
                for (int i = 0; i < 6; i++)
                {
                    columns += ", " + slot + levels[i];
                    values += ", @" + slot + i;
                    args.Add("@" + slot + i);
                    args.Add(c[i]);
                }
            }
            MainAction.Execute("insert into shCoding (" + columns + ") values (" + values + ")", PublicVars.publicConString, args.ToArray());
        }
    }
}
