using System;
using System.Windows.Forms;

namespace Customization.Kharidforoosh
{
    /// <summary>The courier of an invoice (name, phone, paid); the caller sets the statics before showing it, OK hands them back to the invoice named by source.</summary>
    public partial class FactorMotori : Form
    {
        public static string motoriName = string.Empty;
        public static string motoriTel = string.Empty;
        public static bool motoriPardakht = false;
        readonly string source;

        public FactorMotori(string source)
        {
            this.source = source;
            InitializeComponent();
        }

        private void FactorMotori_Load(object sender, EventArgs e)
        {
            textBox1.Text = motoriName;
            textBox2.Text = motoriTel;
            checkBox1.Checked = motoriPardakht;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            motoriName = textBox1.Text.Trim();
            motoriTel = textBox2.Text.Trim();
            motoriPardakht = checkBox1.Checked;
            if (source == "MainFormFactor")
            {
                CylaNo.MainFormFactor.motoriName = motoriName;
                CylaNo.MainFormFactor.motoriTel = motoriTel;
                CylaNo.MainFormFactor.motoriPardakht = motoriPardakht;
            }
            Close();
        }
    }
}
