/*
 * Builds the purchase and sales menu. Eight entries share MainFormFactor and differ only in its
 * first constructor string, and warehouse receipt and dispatch share ResidHavaleh in the same way.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuKharidforoosh()
        {
            // The first argument tells MainFormFactor which document it handles, so a new kind of
            // document needs its own string here. The second argument is empty for every menu
            // entry.
            AddScreen(menuKharidforoosh, "فاکتور فروش", () => new Kharidforoosh.MainFormFactor("foroosh", ""));
            AddScreen(menuKharidforoosh, "فاکتور خرید", () => new Kharidforoosh.MainFormFactor("kharid", ""));
            AddScreen(menuKharidforoosh, "برگشت از فروش", () => new Kharidforoosh.MainFormFactor("bforoosh", ""));
            AddScreen(menuKharidforoosh, "برگشت از خرید", () => new Kharidforoosh.MainFormFactor("bkharid", ""));
            AddScreen(menuKharidforoosh, "پرداخت کالای امانی", () => new Kharidforoosh.MainFormFactor("pamani", ""));
            AddScreen(menuKharidforoosh, "دریافت کالای امانی", () => new Kharidforoosh.MainFormFactor("damani", ""));
            AddScreen(menuKharidforoosh, "پیش فاکتور فروش", () => new Kharidforoosh.MainFormFactor("pishfactorforoosh", ""));
            AddScreen(menuKharidforoosh, "برگشت خدمات", () => new Kharidforoosh.MainFormFactor("bkhadamatcarfix", ""));
            // ResidHavaleh is one form for both warehouse documents, told apart by "resid" or
            // "havaleh".
            AddScreen(menuKharidforoosh, "رسید انبار", () => new Kharidforoosh.ResidHavaleh("resid"));
            AddScreen(menuKharidforoosh, "حواله انبار", () => new Kharidforoosh.ResidHavaleh("havaleh"));
            AddScreen(menuKharidforoosh, "انبار به انبار", () => new Kharidforoosh.AnbarToAnbar());
        }
    }
}
