/*
 * Lists the current year's warehouse transfer vouchers, newest number first, with one row per
 * sanadNo: its earliest date cut to 10 characters and how many anbarToAnbar rows share that
 * number. Accept passes the number as a long to AnbarToAnbar.sanadNo and returns true.
 */
using System;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>The warehouse transfer vouchers; the chosen number goes to AnbarToAnbar.sanadNo, which it opens after ShowDialog.</summary>
    public class AnbarToAnbarAsnadList : PickerForm
    {
        public AnbarToAnbarAsnadList(string source)
        {
            Text = "اسناد انبار به انبار";
            Fill("select sanadNo as pk, sanadNo as number, substr(min(date), 1, 10) as date, count(pk) as quantity from anbarToAnbar where fpCode = @fp group by sanadNo order by sanadNo desc", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            DialogData.SetCaller(Convert.ToInt64(row["number"]), "Kharidforoosh.AnbarToAnbar.sanadNo");
            return true;
        }
    }
}
