// Stands in for the DevComponents DotNetBar RichTextBoxEx: a plain Windows Forms RichTextBox.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class RichTextBoxEx : RichTextBox
    {
    }
}
