// Stands in for the DevComponents DotNetBar SuperTabControl, SuperTabItem and
// SuperTabControlPanel: the same working tab switcher as the TabControl stand-in.
namespace DevComponents.DotNetBar
{
    public class SuperTabControl : TabControl
    {
    }

    public class SuperTabItem : TabItem
    {
    }

    public class SuperTabControlPanel : TabControlPanel
    {
    }
}
