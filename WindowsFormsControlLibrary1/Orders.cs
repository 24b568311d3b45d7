using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A customer's sales order (KF.Order) in a window: the statement opens it for an order row.</summary>
    public partial class Orders : Form
    {
        public Orders(long contactPK, long exPK, string exType, long orderPK)
        {
            InitializeComponent();
            order1.StartGetInfo(contactPK, exPK, exType, orderPK);
        }
    }
}
