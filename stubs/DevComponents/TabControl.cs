// Stands in for the DevComponents DotNetBar TabControl: a strip of tab buttons above the panels
// (TabControlPanel); choosing a tab shows the panel attached to it and hides the others.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class TabControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Tabs here are ToolStrip buttons on a strip docked at the top, not the tab shapes
        /// DotNetBar draws itself.
        /// </summary>
        private readonly ToolStrip strip = new ToolStrip();
        private TabItem selectedTab;
        private int wantedIndex;
        private bool picked = true;

        public TabControl()
        {
            Tabs = new TabsCollection(this);
            strip.Dock = DockStyle.Top;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(strip);
        }

        public event EventHandler<TabStripTabChangedEventArgs> SelectedTabChanged;
        public event EventHandler TabItemOpen;

        public TabsCollection Tabs { get; }

        public TabItem SelectedTab
        {
            get { return selectedTab; }
            set
            {
                if (value == selectedTab || value == null || !Tabs.Contains(value))
                {
                    return;
                }
                selectedTab = value;
                wantedIndex = Tabs.IndexOf(value);
                picked = false;
                UpdateTabs();
                SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs());
            }
        }

        public int SelectedTabIndex
        {
            get { return Tabs.IndexOf(selectedTab); }
            set
            {
                wantedIndex = value;
                if (value >= 0 && value < Tabs.Count)
                {
                    SelectedTab = Tabs[value];
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            UpdateTabs();
        }

        internal void AddButton(TabItem tab, int index)
        {
            tab.Owner = this;
            tab.Button.Click += (s, e) => SelectedTab = tab;
            strip.Items.Insert(index, tab.Button);
            UpdateTabs();
        }

        internal void RemoveButton(TabItem tab)
        {
            tab.Owner = null;
            strip.Items.Remove(tab.Button);
            UpdateTabs();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != strip)
            {
                strip.SendToBack();
                UpdateTabs();
            }
        }

        // Keeps the chosen tab valid (the one the designer asked for while tabs are still being
        // added, else the first visible one) and shows its panel only.
        internal void UpdateTabs()
        {
            if (selectedTab == null || picked || !Tabs.Contains(selectedTab) || !selectedTab.Visible)
            {
                selectedTab = null;
                if (wantedIndex >= 0 && wantedIndex < Tabs.Count && Tabs[wantedIndex].Visible)
                {
                    selectedTab = Tabs[wantedIndex];
                }
                foreach (TabItem tab in Tabs)
                {
                    if (selectedTab == null && tab.Visible)
                    {
                        selectedTab = tab;
                    }
                }
                picked = true;
            }
            foreach (TabItem tab in Tabs)
            {
                tab.Button.Text = tab.Text;
                tab.Button.Visible = tab.Visible;
                tab.Button.Enabled = tab.Enabled;
                tab.Button.Checked = tab == selectedTab;
                if (tab.AttachedControl != null)
                {
                    tab.AttachedControl.Visible = tab == selectedTab;
                }
            }
        }
    }

    public class TabsCollection : System.Collections.ObjectModel.Collection<TabItem>
    {
        private readonly TabControl owner;

        internal TabsCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public TabItem this[string name]
        {
            get
            {
                foreach (TabItem tab in this)
                {
                    if (tab.Name == name)
                    {
                        return tab;
                    }
                }
                return null;
            }
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Add((TabItem)item);
            }
        }

        protected override void InsertItem(int index, TabItem item)
        {
            base.InsertItem(index, item);
            owner.AddButton(item, index);
        }

        protected override void RemoveItem(int index)
        {
            TabItem item = this[index];
            base.RemoveItem(index);
            owner.RemoveButton(item);
        }
    }

    public class TabItem : BaseItem
    {
        private Control attachedControl;
        internal readonly ToolStripButton Button = new ToolStripButton();
        internal TabControl Owner;

        public Control AttachedControl
        {
            get { return attachedControl; }
            set { attachedControl = value; OnChanged(); }
        }

        public bool IsSelected
        {
            get { return Owner != null && Owner.SelectedTab == this; }
        }

        protected override void OnChanged()
        {
            Owner?.UpdateTabs();
        }
    }

    public class TabControlPanel : PanelEx
    {
        private TabItem tabItem;

        public TabItem TabItem
        {
            get { return tabItem; }
            set
            {
                tabItem = value;
                if (value != null && value.AttachedControl == null)
                {
                    value.AttachedControl = this;
                }
            }
        }
    }

    /// <summary>
    /// These arguments carry no data in this stub; DotNetBar's own TabStripTabChangedEventArgs
    /// reports the old and the new tab.
    /// </summary>
    public class TabStripTabChangedEventArgs : EventArgs
    {
    }
}
