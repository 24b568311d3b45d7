using System;
using System.Data;
using Public.DBManagement;

namespace Public
{
    /// <summary>Brings the shop database up to date from the accounting products: the name and price of each shop product linked to one (pkHesabdari).</summary>
    public static class UpdateDalriRia
    {
        public static string conString = string.Empty;
        public static string ftpUserName = string.Empty;
        public static string ftpPassword = string.Empty;
        public static string ftpHost = string.Empty;

        public static void DoUpdate()
        {
            foreach (DataRow r in MainAction.PublicSelectParamsWithConString("select pk, pkHesabdari from products where pkHesabdari > 0", conString).Rows)
            {
                DataTable p = MainAction.PublicSelectParams("select name, salePrice from products where pk = @pk", "@pk", Convert.ToInt64(r["pkHesabdari"]));
                if (p.Rows.Count > 0)
                    MainAction.Execute("update products set name = @n, price = @p where pk = @pk", conString, "@n", p.Rows[0]["name"], "@p", p.Rows[0]["salePrice"], "@pk", r["pk"]);
            }
        }
    }
}
