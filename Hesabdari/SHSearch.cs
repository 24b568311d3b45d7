using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Hesabdari
{
    /// <summary>Searches the lines of the period's vouchers (number, date, description, amounts) through the filter box; the vouchers of the lines left go to SanadHesabdari.searchResult, which the form lists when it is activated again.</summary>
    public class SHSearch : PickerForm
    {
        string source;

        public SHSearch(string source)
        {
            this.source = source;
            Text = "جستجوی اسناد حسابداری";
            Fill("select shHeader.pk, shHeader.code, shHeader.date, shBody.description, shBody.bedehkar, shBody.bestankar from shBody inner join shHeader on shHeader.pk = shBody.headerPK"
                + " where shHeader.fpCode = @fp order by shHeader.code, shBody.radif", "@fp", PublicVars.fpCode);
            grid1.Columns["description"].HeaderText = "شرح";
            grid1.Columns["bedehkar"].HeaderText = "بدهکار";
            grid1.Columns["bestankar"].HeaderText = "بستانکار";
        }

        protected override bool Accept()
        {
            List<long> pks = new List<long>();
            foreach (DataRowView line in table.DefaultView)
            {
                long pk = Convert.ToInt64(line["pk"]);
                if (!pks.Contains(pk))
                    pks.Add(pk);
            }
            if (source == "SanadHesabdari")
                SanadHesabdari.searchResult = pks.ToArray();
            return true;
        }
    }
}
