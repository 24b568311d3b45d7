using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class PishFactorForoosh
    {
        private KF.PishFactorQuick pishFactorQuick1;

        private void InitializeComponent()
        {
            pishFactorQuick1 = new KF.PishFactorQuick { Dock = DockStyle.Fill };
            SuspendLayout();
            Controls.Add(pishFactorQuick1);
            ClientSize = new Size(1000, 560);
            Name = "PishFactorForoosh";
            Text = "پیش فاکتور فروش";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
