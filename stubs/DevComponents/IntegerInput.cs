// Stands in for the DevComponents Editors IntegerInput: a text box that takes digits and reports
// them as its Value.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.Editors
{
    public class IntegerInput : TextBox, ISupportInitialize
    {
        public int Value
        {
            get
            {
                int value;
                return int.TryParse(Text, out value) ? value : 0;
            }
            set { Text = value.ToString(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-';
            base.OnKeyPress(e);
        }
    }
}
