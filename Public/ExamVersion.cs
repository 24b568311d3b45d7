using System;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The trial-limit notice: without a lock the trial limit has been reached. It only informs; it offers no way past the limit.</summary>
    public partial class ExamVersion : Form
    {
        public ExamVersion()
        {
            InitializeComponent();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
