using System.Data;

namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuHesabdari()
        {
            AddScreen(menuHesabdari, "سند حسابداری", () => new Hesabdari.SanadHesabdari());
            // Nothing in the program opens the level-2 trial balance, so the menu asks for its kol, moeen and
            // tafsili1 (CodesSelect keeps the chosen path in its statics) and takes the fiscal period's dates.
            AddScreen(menuHesabdari, "تراز تفصیلی 2", () =>
            {
                Public.CodesSelect codes = new Public.CodesSelect("Tafsili2");
                codes.ShowDialog();
                DataRow fp = Public.DBManagement.MainAction.PublicSelectParams("select dateStart, dateEnd from companyFp where code = @fp", "@fp", Public.PublicVars.fpCode).Rows[0];
                long[] pk = Public.CodesSelect.PK;
                return new Hesabdari.TarazSys.Tafsili2(fp["dateStart"].ToString(), fp["dateEnd"].ToString(), pk[0].ToString(), pk[1].ToString(), pk[2].ToString(), "", "");
            });
        }
    }
}
