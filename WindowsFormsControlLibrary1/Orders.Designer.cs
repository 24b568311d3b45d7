using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class Orders
    {
        private KF.Order order1;

        private void InitializeComponent()
        {
            order1 = new KF.Order { Name = "order1", Dock = DockStyle.Fill };
            SuspendLayout();
            Controls.Add(order1);
            ClientSize = new Size(900, 450);
            Name = "Orders";
            Text = "سفارش فروش";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
