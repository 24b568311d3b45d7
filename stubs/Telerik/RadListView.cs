// Stands in for the Telerik WinControls RadListView and ListViewDataItem: a Windows Forms ListView
// showing its items as large images (ItemSize), with SelectedIndex, SelectedItem,
// SelectedItemChanged and ItemMouseClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);

    public class RadListView : ListView, ISupportInitialize
    {
        public RadListView()
        {
            View = View.LargeIcon;
            MultiSelect = false;
            HideSelection = false;
            LargeImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            Items = new ListViewDataItemCollection(this);
        }

        public new ListViewDataItemCollection Items { get; }

        internal ListViewItemCollection BaseItems => base.Items;

        public Size ItemSize
        {
            get { return LargeImageList.ImageSize; }
            set
            {
                // Sizes are cut to 256 pixels a side, the most an ImageList holds, while Telerik's
                // ItemSize has no such cap.
                Size size = new Size(Math.Min(value.Width, 256), Math.Min(value.Height, 256));
                if (LargeImageList.ImageSize != size)
                {
                    LargeImageList.ImageSize = size;
                }
            }
        }

        public int SelectedIndex => SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;

        public ListViewDataItem SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];

        public event EventHandler SelectedItemChanged;

        public event ListViewItemEventHandler ItemMouseClick;

        internal void ShowImage(ListViewDataItem item)
        {
            if (item.Image != null)
            {
                LargeImageList.Images.Add(item.Image);
                item.ImageIndex = LargeImageList.Images.Count - 1;
            }
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            if (e.IsSelected)
            {
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (GetItemAt(e.X, e.Y) != null)
            {
                // The arguments are empty here, while Telerik's ListViewItemEventArgs give the
                // clicked Item.
                ItemMouseClick?.Invoke(this, new ListViewItemEventArgs());
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ListViewDataItemCollection
    {
        private readonly RadListView view;

        internal ListViewDataItemCollection(RadListView view)
        {
            this.view = view;
        }

        public ListViewDataItem this[int index] => (ListViewDataItem)view.BaseItems[index];

        public int Count => view.BaseItems.Count;

        public void Add(ListViewDataItem item)
        {
            view.BaseItems.Add(item);
            view.ShowImage(item);
        }

        public void Clear()
        {
            view.BaseItems.Clear();
            view.LargeImageList.Images.Clear();
        }
    }

    public class ListViewDataItem : ListViewItem
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                (ListView as RadListView)?.ShowImage(this);
            }
        }

        /// <summary>
        /// Only stored here; it does not move the image as Telerik's does.
        /// </summary>
        public ContentAlignment ImageAlignment { get; set; }

        // The item stays in its list; nothing is held that needs freeing.
        public void Dispose()
        {
        }
    }

    public class ListViewItemEventArgs : EventArgs
    {
    }
}
