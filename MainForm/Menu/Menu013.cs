namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenu013()
        {
            AddScreen(menuTolid, "فرمول ساخت", () => new Tolid.TolidFormule());
            AddScreen(menuTolid, "دستور تولید", () => new Tolid.TolidDastoor());
        }
    }
}
