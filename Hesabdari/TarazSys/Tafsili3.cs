/*
 * Shows the level 3 detail accounts used under one kol, moeen, tafsili1 and tafsili2 in a date
 * range, with summed debit and credit, the balance and its side. The constructor keeps the pks,
 * the dates and mainQuery in fields because Accept passes them, with the chosen row's pk, to the
 * Daftar it opens.
 */
using System;
using System.Data;
using Public;

namespace Hesabdari.TarazSys
{
    /// <summary>The trial balance at detail level 3 under a kol, moeen, tafsili1 and tafsili2 (pks) between two dates, as Tafsili2 lists level 2; the chosen account opens its ledger (Daftar).</summary>
    public class Tafsili3 : PickerForm
    {
        string firstDate, secondDate, kolPK, moeenPK, tafsili1PK, tafsili2PK, mainQuery;

        public Tafsili3(string firstDate, string secondDate, string kolPK, string moeenPK, string tafsili1PK, string tafsili2PK, string shenavarQuery, string mainQuery)
        {
            this.firstDate = firstDate;
            this.secondDate = secondDate;
            this.kolPK = kolPK;
            this.moeenPK = moeenPK;
            this.tafsili1PK = tafsili1PK;
            this.tafsili2PK = tafsili2PK;
            this.mainQuery = mainQuery;
            Text = "تراز تفصیلی 3 - " + Class1.GetTafsili2Code(Convert.ToInt64(tafsili2PK), PublicVars.fpCode) + " " + Class1.GetTafsili2Description(Convert.ToInt64(tafsili2PK), PublicVars.fpCode);
            string forbidden = new Class1().ForbiddenCoding(PublicVars.userPK);
            // mainQuery is added as it stands, while shenavarQuery and the user's forbidden coding
            // filter each get " and " in front only when they are not empty. The inner join on
            // tafsili3 leaves out lines whose tafsili3 has no row in that table.
            Fill("select tafsili3.pk, tafsili3.code, tafsili3.name, sum(shBody.bedehkar) as bedehkar, sum(shBody.bestankar) as bestankar, abs(sum(shBody.bestankar) - sum(shBody.bedehkar)) as mandeh,"
                + " case when sum(shBody.bestankar) > sum(shBody.bedehkar) then 'بس' when sum(shBody.bestankar) < sum(shBody.bedehkar) then 'بد' else '' end as mahiat"
                + " from shBody inner join shHeader on shBody.headerPK = shHeader.pk inner join tafsili3 on tafsili3.pk = shBody.tafsili3 where shHeader.fpCode = @fp" + mainQuery
                + (shenavarQuery == string.Empty ? string.Empty : " and " + shenavarQuery) + (forbidden == string.Empty ? string.Empty : " and " + forbidden)
                + " and shBody.kol = @kol and shBody.moeen = @moeen and shBody.tafsili1 = @t1 and shBody.tafsili2 = @t2 and shHeader.date >= @d1 and shHeader.date <= @d2"
                + " group by tafsili3.pk, tafsili3.code, tafsili3.name order by tafsili3.name",
                "@fp", PublicVars.fpCode, "@kol", Convert.ToInt64(kolPK), "@moeen", Convert.ToInt64(moeenPK), "@t1", Convert.ToInt64(tafsili1PK), "@t2", Convert.ToInt64(tafsili2PK), "@d1", firstDate, "@d2", secondDate);
            grid1.Columns["name"].HeaderText = "شرح تفصیلی 3";
            grid1.Columns["bedehkar"].HeaderText = "بدهکار";
            grid1.Columns["bestankar"].HeaderText = "بستانکار";
            grid1.Columns["mandeh"].HeaderText = "مانده";
            grid1.Columns["mahiat"].HeaderText = "تشخیص";
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row != null)
            {
                // tafsili4 is passed as "-1" so the ledger covers every level 4 account under the
                // chosen tafsili3.
                Daftar daftar = new Daftar(firstDate, secondDate, kolPK, moeenPK, tafsili1PK, tafsili2PK, row["pk"].ToString(), "-1", mainQuery);
                daftar.ShowDialog();
                daftar.Dispose();
            }
            // Returns false after the ledger closes, unlike the pickers that hand a value back and
            // return true.
            return false;
        }
    }
}
