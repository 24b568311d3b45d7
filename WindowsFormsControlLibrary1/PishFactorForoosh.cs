using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A saved quick pro-forma (KF.PishFactorQuick) opened by its pk for editing, from the statement.</summary>
    public partial class PishFactorForoosh : Form
    {
        public PishFactorForoosh(long pk)
        {
            InitializeComponent();
            pishFactorQuick1.ShowFactor(pk);
        }
    }
}
