// Stand-in for the Stimulsoft viewer control: shows the listing of the report assigned to it.
using System.Windows.Forms;
using Stimulsoft.Report.Preview;

namespace Stimulsoft.Report.Viewer
{
    public class StiViewerControl : Control
    {
        public StiReport Report { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Report != null)
            {
                StiPreviewForm.Fill(this, Report);
            }
        }
    }
}
