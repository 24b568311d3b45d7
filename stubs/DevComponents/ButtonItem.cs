// Stands in for the DevComponents DotNetBar BaseItem and ButtonItem: items with a text; a
// ButtonItem has a Click event and is shown in the drop-down menu of a ButtonX (SubItems).
using System;
using System.ComponentModel;

namespace DevComponents.DotNetBar
{
    public class BaseItem : Component
    {
        private string text;
        private bool visible = true;
        private bool enabled = true;

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; OnChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        protected virtual void OnChanged()
        {
        }
    }

    public class ButtonItem : BaseItem
    {
        public event EventHandler Click;

        public void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
