/*
 * Adds the CRM screens; the lead form's static leadPK is reset to 0 before each new LeadDefine is
 * created.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuCRM()
        {
            AddScreen(menuCRM, "میز کار", () => new CRM.MizKar());
            AddScreen(menuCRM, "فرصت فروش", () => new CRM.Forsat());
            AddScreen(menuCRM, "کارتابل", () => new CRM.CarTable());
            AddScreen(menuCRM, "تعریف سرنخ", () => { CRM.Lead.LeadDefine.leadPK = 0; return new CRM.Lead.LeadDefine(); });
        }
    }
}
