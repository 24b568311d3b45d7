/*
 * Adds six treasury screens to the treasury menu: receipts, payments, other income, expenses, cash
 * and bank transfers, and bank interest deposits. Each screen is built with a parameterless
 * constructor when AddScreen calls its lambda.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuKhazaneh()
        {
            AddScreen(menuKhazaneh, "دریافت", () => new Khazaneh.Daryaft());
            AddScreen(menuKhazaneh, "پرداخت", () => new Khazaneh.Pardakht());
            AddScreen(menuKhazaneh, "سایر درآمدها", () => new Khazaneh.Daramad());
            AddScreen(menuKhazaneh, "هزینه ها", () => new Khazaneh.Hazineh());
            AddScreen(menuKhazaneh, "جابجایی بین صندوق و بانک", () => new Khazaneh.VarizNaqdi());
            AddScreen(menuKhazaneh, "واریز سود بانکی", () => new Khazaneh.VarizSoodeBanki());
        }
    }
}
