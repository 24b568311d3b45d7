// Stands in for the DevComponents DotNetBar ComboBoxEx: a plain Windows Forms ComboBox.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
    }
}
