/*
 * Adds the production screens, build formulas and production orders, to the production menu.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuTolid()
        {
            AddScreen(menuTolid, "فرمول ساخت", () => new Tolid.TolidFormule());
            AddScreen(menuTolid, "دستور تولید", () => new Tolid.TolidDastoor());
        }
    }
}
