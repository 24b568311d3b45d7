/*
 * Lists the current fiscal year's vouchers that have lines on one account, one row per voucher,
 * with the debit and credit of those lines summed. The constructor turns each nonzero pk into a
 * filter and a parameter before Fill runs the query, and Accept opens the chosen voucher in
 * SHShow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Hesabdari.TarazSys
{
    /// <summary>The vouchers with lines on an account (kol, moeen, tafsili1-4 pks; 0 is any) and their amounts on it; the chosen one is shown by SHShow.</summary>
    public class AsnadListDate : PickerForm
    {
        public AsnadListDate(string source, long kolPK, long moeenPK, long tafsili1PK, long tafsili2PK, long tafsili3PK, long tafsili4PK)
        {
            Text = "لیست اسناد حساب";
            // Names and values alternate in this list, the form Fill takes them in; each filtered
            // level below adds one more pair.
            List<object> p = new List<object> { "@fp", PublicVars.fpCode };
            string where = string.Empty;
            string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
            long[] pks = { kolPK, moeenPK, tafsili1PK, tafsili2PK, tafsili3PK, tafsili4PK };
            for (int i = 0; i < levels.Length; i++)
            {
                // A pk of 0 leaves that level unfiltered: with kolPK 5, moeenPK 12 and the rest 0
                // the filter is " and shBody.kol = @kol and shBody.moeen = @moeen", with @kol 5
                // and @moeen 12.
                if (pks[i] == 0)
                    continue;
                where += " and shBody." + levels[i] + " = @" + levels[i];
                p.Add("@" + levels[i]);
                p.Add(pks[i]);
            }
            Fill("select shHeader.pk, shHeader.code, shHeader.date, shHeader.description, sum(shBody.bedehkar) as bedehkar, sum(shBody.bestankar) as bestankar from shBody inner join shHeader on shHeader.pk = shBody.headerPK"
                + " where shHeader.fpCode = @fp" + where + " group by shHeader.pk, shHeader.code, shHeader.date, shHeader.description order by shHeader.date, shHeader.code", p.ToArray());
            grid1.Columns["description"].HeaderText = "شرح";
            grid1.Columns["bedehkar"].HeaderText = "بدهکار";
            grid1.Columns["bestankar"].HeaderText = "بستانکار";
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row != null)
            {
                SHShow f = new SHShow(Convert.ToInt64(row["pk"]));
                f.ShowDialog();
                f.Dispose();
            }
            // Returns false whether or not a row was chosen, whereas the pickers that hand a value
            // back to their caller return true.
            return false;
        }
    }
}
