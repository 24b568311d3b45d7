/*
 * Adds the customer-specific screens. Seven invoice kinds share MainFormFactor, and the shop
 * settings come from three separate integrations.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuCustomization()
        {
            // The first argument picks the invoice kind ("foroosh", "kharid", "bforoosh",
            // "bkharid", "pishfactorforoosh", "pamani", "damani"); each item passes an empty
            // second argument.
            AddScreen(menuCustomization, "فاکتور فروش (CylaNo)", () => new Customization.CylaNo.MainFormFactor("foroosh", ""));
            AddScreen(menuCustomization, "فاکتور خرید (CylaNo)", () => new Customization.CylaNo.MainFormFactor("kharid", ""));
            AddScreen(menuCustomization, "برگشت از فروش (CylaNo)", () => new Customization.CylaNo.MainFormFactor("bforoosh", ""));
            AddScreen(menuCustomization, "برگشت از خرید (CylaNo)", () => new Customization.CylaNo.MainFormFactor("bkharid", ""));
            AddScreen(menuCustomization, "پیش فاکتور فروش (CylaNo)", () => new Customization.CylaNo.MainFormFactor("pishfactorforoosh", ""));
            AddScreen(menuCustomization, "پرداخت کالای امانی (CylaNo)", () => new Customization.CylaNo.MainFormFactor("pamani", ""));
            AddScreen(menuCustomization, "دریافت کالای امانی (CylaNo)", () => new Customization.CylaNo.MainFormFactor("damani", ""));
            AddScreen(menuCustomization, "کالاها (CylaNo)", () => new Customization.CylaNo.Products());
            AddScreen(menuCustomization, "اشخاص (CylaNo)", () => new Customization.CylaNo.ContactsSimple1());
            // Opens the Mehler fabric-price form in "new" mode with 0 as its second argument.
            AddScreen(menuCustomization, "قیمت پارچه (Mehler)", () => new Customization.CylaNo.Mehler("new", 0));
            AddScreen(menuCustomization, "فروشگاه اینترنتی", () => new Customization.Web.Setting());
            AddScreen(menuCustomization, "فروشگاه وردپرس", () => new Customization.WordPress.Setting());
            AddScreen(menuCustomization, "فروشگاه دالریا", () => new Customization.DalriRia.Setting());
        }
    }
}
