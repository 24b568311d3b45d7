/*
 * Adds the two shop till screens, the till itself and its default customer, to the till menu.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuSandoq()
        {
            AddScreen(menuSandoq, "صندوق فروشگاهی", () => new Sandoq.SandoqMain());
            AddScreen(menuSandoq, "مشتری پیش فرض صندوق", () => new Sandoq.DefualtCustomer());
        }
    }
}
