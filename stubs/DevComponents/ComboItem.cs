// Stands in for the DevComponents Editors ComboItem: an item of a ComboBoxEx with a text and a
// value; the list shows its text.
using System.ComponentModel;

namespace DevComponents.Editors
{
    public class ComboItem : Component
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
