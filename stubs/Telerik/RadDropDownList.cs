// Stands in for the Telerik WinControls RadDropDownList and RadListDataItem: a Windows Forms
// ComboBox listing RadListDataItems (Text, Value, Tag) that raises SelectedIndexChanged with
// PositionChangedEventArgs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items = new RadListDataItemCollection(base.Items);
        }

        public new RadListDataItemCollection Items { get; }

        public new RadListDataItem SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];

        public new event Data.PositionChangedEventHandler SelectedIndexChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // The arguments are empty here, while Telerik's PositionChangedEventArgs carry the new
            // Position.
            SelectedIndexChanged?.Invoke(this, new Data.PositionChangedEventArgs());
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadListDataItemCollection
    {
        private readonly ComboBox.ObjectCollection items;

        internal RadListDataItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public RadListDataItem this[int index] => (RadListDataItem)items[index];

        public int Count => items.Count;

        public void Add(RadListDataItem item)
        {
            items.Add(item);
        }

        public void Add(string text)
        {
            items.Add(new RadListDataItem { Text = text });
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    public class RadListDataItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public object Tag { get; set; }

        public Font Font { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
    }
}
