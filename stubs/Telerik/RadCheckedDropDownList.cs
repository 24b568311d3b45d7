// Stands in for the Telerik WinControls RadCheckedDropDownList and RadCheckedListDataItem: a
// Windows Forms CheckedListBox whose items are RadCheckedListDataItems that know their check state.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// This is an always-open list, not a drop-down as in Telerik, and BeginInit and EndInit do
    /// nothing.
    /// </summary>
    public class RadCheckedDropDownList : CheckedListBox, ISupportInitialize
    {
        public RadCheckedDropDownList()
        {
            CheckOnClick = true;
            Items = new RadCheckedListDataItemCollection(this);
        }

        public new RadCheckedListDataItemCollection Items { get; }

        internal ObjectCollection BaseItems => base.Items;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadCheckedListDataItemCollection
    {
        private readonly RadCheckedDropDownList list;

        internal RadCheckedListDataItemCollection(RadCheckedDropDownList list)
        {
            this.list = list;
        }

        public RadCheckedListDataItem this[int index] => (RadCheckedListDataItem)list.BaseItems[index];

        public int Count => list.BaseItems.Count;

        public void Add(RadCheckedListDataItem item)
        {
            list.BaseItems.Add(item, item.Checked);
            item.Owner = list;
        }

        public void Clear()
        {
            list.BaseItems.Clear();
        }
    }

    public class RadCheckedListDataItem : RadListDataItem
    {
        private bool isChecked;

        internal RadCheckedDropDownList Owner { get; set; }

        public bool Checked
        {
            get { return Owner == null ? isChecked : Owner.GetItemChecked(Owner.BaseItems.IndexOf(this)); }
            set
            {
                isChecked = value;
                Owner?.SetItemChecked(Owner.BaseItems.IndexOf(this), value);
            }
        }
    }
}
