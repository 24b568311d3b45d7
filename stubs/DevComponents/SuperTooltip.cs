// Stands in for the DevComponents DotNetBar SuperTooltip and SuperTooltipInfo: the header, body
// and footer texts are shown in a plain Windows Forms ToolTip.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SuperTooltip : Component
    {
        private readonly ToolTip tip = new ToolTip();

        public void SetSuperTooltip(Control control, SuperTooltipInfo info)
        {
            tip.SetToolTip(control, info == null ? null
                : (info.HeaderText + "\n" + info.BodyText + "\n" + info.FooterText).Trim());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage,
            Image footerImage, eTooltipColor color)
        {
            // Images and colour are dropped: the tooltip shows text only, unlike DotNetBar's
            // SuperTooltip, which draws them.
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
        }

        public string HeaderText { get; }
        public string FooterText { get; }
        public string BodyText { get; }
    }
}
