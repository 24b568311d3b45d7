/*
 * Fills the dossiers menu with one entry for each screen, pairing each label with a lambda so that
 * AddScreen receives a way to build the form rather than a built form. The entries are passed to
 * AddScreen in the order of these calls.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuDossiers()
        {
            AddScreen(menuDossiers, "اشخاص", () => new Dossiers.Contacts.Contacts());
            AddScreen(menuDossiers, "اشخاص (خلاصه)", () => new Dossiers.Contacts.ContactsSimple1("customer"));
            AddScreen(menuDossiers, "گروه‌های اشخاص (سطح ۱)", () => new Dossiers.Contacts.Group1());
            AddScreen(menuDossiers, "گروه‌های اشخاص (سطح ۲)", () => new Dossiers.Contacts.Group2());
            AddScreen(menuDossiers, "VIP اشخاص", () => new Dossiers.Contacts.ContactsVIP());
            // The acquaintance chart has no form of its own here; it opens through
            // Public.PublicSelectDate, constructed with a string argument.
            AddScreen(menuDossiers, "نمودار آشنایی", () => new Public.PublicSelectDate("contactsAshnaeeChart1"));
            AddScreen(menuDossiers, "درخت حساب‌ها", () => new Dossiers.Mali.Derakhtvareh());
            AddScreen(menuDossiers, "کالاها", () => new Dossiers.Product.Products());
            AddScreen(menuDossiers, "خدمات", () => new Dossiers.Product.Khadamat());
            AddScreen(menuDossiers, "انبارها", () => new Dossiers.Depo.Depo());
            AddScreen(menuDossiers, "بانک‌ها", () => new Dossiers.Khazaneh.Bank1());
        }
    }
}
