// Stands in for the DevComponents DotNetBar Line control: draws a horizontal or vertical line
// through the middle of its bounds.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class Line : Control
    {
        public bool VerticalLine { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (VerticalLine)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, Width / 2, 0, Width / 2, Height);
            }
            else
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height / 2, Width, Height / 2);
            }
        }
    }
}
