// Stands in for the DevComponents DotNetBar ProgressBarX: a Windows Forms ProgressBar with the
// style properties kept as plain properties.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Color ChunkColor { get; set; }
        public Color ChunkColor2 { get; set; }
        public eProgressBarItemColor ColorTable { get; set; }
        public new eDotNetBarStyle Style { get; set; }
        public bool TextVisible { get; set; }
    }
}
