using System;
using System.Windows.Forms;
using Public;

namespace MainForm
{
    public partial class MainForm : Form
    {
        static MainForm instance;

        public MainForm()
        {
            InitializeComponent();
            instance = this;
            Text = "Enterprise - " + PublicVars.fpName + " - " + PublicVars.userName + (PublicVars.hasLock ? string.Empty : " (نسخه آزمایشی)");
            AddMenuCarFix();
            AddMenuCRM();
            AddMenuCustomization();
            AddMenuDossiers();
            AddMenuHesabdari();
            AddMenuKharidforoosh();
            AddMenuKhazaneh();
            AddMenuReports();
            AddMenuSandoq();
            AddMenuTolid();
            AddMenuWindowsFormsControlLibrary1();
        }

        // Each part that is in the build adds its screens under its own entry (MainForm/Menu/MenuNNN.cs).
        partial void AddMenuCarFix();
        partial void AddMenuCRM();
        partial void AddMenuCustomization();
        partial void AddMenuDossiers();
        partial void AddMenuHesabdari();
        partial void AddMenuKharidforoosh();
        partial void AddMenuKhazaneh();
        partial void AddMenuReports();
        partial void AddMenuSandoq();
        partial void AddMenuTolid();
        partial void AddMenuWindowsFormsControlLibrary1();

        /// <summary>Adds a screen under a part's menu entry; the form is made anew each time it is chosen.</summary>
        void AddScreen(ToolStripMenuItem part, string caption, Func<Form> create)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(caption);
            item.Click += delegate { create().Show(this); };
            part.DropDownItems.Add(item);
        }

        /// <summary>Forms pass the keys they do not handle here, so that the main menu's shortcuts work from any open form.</summary>
        public static void CallHotWideKey(int keyCode)
        {
            if (instance != null)
                instance.ClickShortcut(instance.menuStrip1.Items, (Keys)keyCode);
        }

        bool ClickShortcut(ToolStripItemCollection items, Keys key)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;
                if (menuItem.ShortcutKeys == key && menuItem.Enabled)
                {
                    menuItem.PerformClick();
                    return true;
                }
                if (ClickShortcut(menuItem.DropDownItems, key))
                    return true;
            }
            return false;
        }
    }
}
