// Stands in for the DevComponents DotNetBar ButtonX: a Windows Forms Button; its ButtonItem
// sub-items drop down as a menu when the button is clicked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        /// <summary>
        /// These are stored only: colour table, image size and position, spacing, style and tooltip
        /// are never applied, unlike in DotNetBar.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public Size ImageFixedSize { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int ImageTextSpacing { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string Tooltip { get; set; }
        public List<BaseItem> SubItems { get; } = new List<BaseItem>();

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (SubItems.Count == 0)
            {
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (BaseItem item in SubItems)
            {
                ButtonItem button = item as ButtonItem;
                if (button != null && button.Visible)
                {
                    menu.Items.Add(button.Text, null, (s, a) => button.RaiseClick()).Enabled = button.Enabled;
                }
            }
            menu.Closed += (s, a) => BeginInvoke(new Action(menu.Dispose));
            menu.Show(this, new Point(0, Height));
        }
    }
}
