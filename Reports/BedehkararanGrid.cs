using System;
using System.Collections;
using System.Data;
using Public;

namespace Reports
{
    /// <summary>The parties who owe us: each contact whose account balance (debit less credit) is above zero.
    /// Forms that change balances set refresh, and the open list reads itself again when it is next activated.</summary>
    public class BedehkararanGrid : GridReport
    {
        public static bool refresh;

        public BedehkararanGrid()
            : this("بدهکاران", 1)
        {
        }

        protected BedehkararanGrid(string caption, int sign)
            : base(caption)
        {
            EventHandler read = delegate
            {
                refresh = BestankararanGrid.refresh = false;
                Hashtable balances = new Class1().BedBesQuickFromRoot(0, PublicVars.fpCode, PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 23:59:59");
                table = new DataTable();
                table.Columns.Add("pk", typeof(long));
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("price", typeof(double));
                foreach (DictionaryEntry b in balances)
                {
                    double price = sign * Convert.ToDouble(b.Value);
                    if (price > 0)
                    {
                        table.Rows.Add(b.Key, Class1.GetCustomerName(Convert.ToInt64(b.Key)), price);
                    }
                }
                table.DefaultView.Sort = "name";
                ShowTable();
            };
            Load += read;
            Activated += delegate
            {
                if (refresh || BestankararanGrid.refresh)
                {
                    read(null, null);
                }
            };
        }
    }
}
