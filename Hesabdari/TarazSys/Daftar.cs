/*
 * Builds an account's ledger for a date range. GetInfo selects the matching voucher lines in date,
 * voucher and line order, adds each one with a running balance, and writes the totals under the
 * grid. The constructor stores the dates, the six pks and the extra filter before
 * InitializeComponent and GetInfo run, since GetInfo reads them. On activation GetInfo runs again
 * when the shared refresh flag is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Hesabdari.TarazSys
{
    /// <summary>The ledger of an account (kol, moeen, tafsili1-4 pks; "-1" is any) between two dates: its voucher lines in date order with the running balance. Other forms set the static refresh after posting, and the ledger reloads when it is activated.</summary>
    public partial class Daftar : Form
    {
        /// <summary>
        /// The flag is static, so one flag covers every open ledger; whichever ledger is activated
        /// first reloads and clears it.
        /// </summary>
        public static bool refresh;
        string firstDate, secondDate, mainQuery;
        string[] pks;

        public Daftar(string firstDate, string secondDate, string kolPK, string moeenPK, string tafsili1PK, string tafsili2PK, string tafsili3PK, string tafsili4PK, string mainQuery)
        {
            this.firstDate = firstDate;
            this.secondDate = secondDate;
            // mainQuery is appended to the SQL as it stands, right after the fiscal year test, so
            // it must be empty or begin with " and".
            this.mainQuery = mainQuery;
            pks = new string[] { kolPK, moeenPK, tafsili1PK, tafsili2PK, tafsili3PK, tafsili4PK };
            InitializeComponent();
            label1.Text = "از تاریخ " + firstDate + " تا تاریخ " + secondDate + " - " + Class1.GetKolDescription(Convert.ToInt64(kolPK), PublicVars.fpCode) + " / " + Class1.GetMoeenDescription(Convert.ToInt64(moeenPK), Convert.ToInt64(kolPK), PublicVars.fpCode);
            GetInfo();
        }

        void GetInfo()
        {
            string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
            List<object> p = new List<object> { "@fp", PublicVars.fpCode, "@d1", firstDate, "@d2", secondDate };
            string where = string.Empty;
            for (int i = 0; i < levels.Length; i++)
            {
                // Here "-1", not 0, marks a level as any; every other value must parse as a long.
                if (pks[i] == "-1")
                    continue;
                where += " and shBody." + levels[i] + " = @" + levels[i];
                p.Add("@" + levels[i]);
                p.Add(Convert.ToInt64(pks[i]));
            }
            DataTable dt = MainAction.PublicSelectParams("select shHeader.code, shHeader.date, shBody.description, shBody.bedehkar, shBody.bestankar from shBody inner join shHeader on shHeader.pk = shBody.headerPK"
                + " where shHeader.fpCode = @fp" + mainQuery + where + " and shHeader.date >= @d1 and shHeader.date <= @d2 order by shHeader.date, shHeader.code, shBody.radif", p.ToArray());
            // The grid is cleared first so that a reload on activation replaces the rows instead
            // of adding to them.
            grid1.Rows.Clear();
            double mandeh = 0, bed = 0, bes = 0;
            foreach (DataRow r in dt.Rows)
            {
                double b = Convert.ToDouble(r["bedehkar"]), s = Convert.ToDouble(r["bestankar"]);
                bed += b;
                bes += s;
                // A positive balance is credit. Example: a line of 100 debit and then one of 30
                // credit give -100 and then -70, shown as 100 بد and 70 بد.
                mandeh += s - b;
                grid1.Rows.Add(r["date"], r["code"], r["description"], Class1.money(b.ToString()), Class1.money(s.ToString()), Class1.money(Math.Abs(mandeh).ToString()), Mahiat(mandeh));
            }
            label2.Text = "جمع بدهکار " + Class1.money(bed.ToString()) + " - جمع بستانکار " + Class1.money(bes.ToString()) + " - مانده " + Class1.money(Math.Abs(mandeh).ToString()) + " " + Mahiat(mandeh);
            dt.Dispose();
        }

        /// <summary>بس for a credit balance, بد for a debit one, as the trial balance forms mark it.</summary>
        static string Mahiat(double mandeh)
        {
            return mandeh > 0 ? "بس" : mandeh < 0 ? "بد" : string.Empty;
        }

        private void Daftar_Activated(object sender, EventArgs e)
        {
            if (refresh)
            {
                GetInfo();
                refresh = false;
            }
        }

        private void Daftar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
    }
}
