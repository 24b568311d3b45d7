/*
 * Shows one chart control filling a maximized window, guarded by an access check. On load,
 * Public.Class1.HasAccess is asked with a fixed key; if it refuses, a message is shown and the
 * form closes before the chart loads data. Otherwise the chart's GetInfoLoad runs and the window
 * maximizes. With KeyPreview on, every key goes to MainForm's hot-key handler, and Escape closes
 * the form.
 */
using System;
using System.Windows.Forms;
namespace CarFix.Reports1
{
    public class ForooshKPChart1 : Form
    {
        private WindowsFormsControlLibrary1.Carfix.ForooshKPChart forooshKPChart2;
        private System.ComponentModel.IContainer components = null;
        public ForooshKPChart1()
        {
            InitializeComponent();
        }
        private void ForooshKPChart1_Load(object sender, EventArgs e)
        {
            // اجازه ورود به صفحه
            if (Public.Class1.HasAccess("forooshkpchart"))
            {
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
                // Returning here keeps GetInfoLoad and maximizing from running on a form that is
                // already closing.
                return;
            }
            this.forooshKPChart2.GetInfoLoad();
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }
        private void ForooshKPChart1_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.forooshKPChart2 = new WindowsFormsControlLibrary1.Carfix.ForooshKPChart();
            this.SuspendLayout();
            // 
            // forooshKPChart2
            // 
            this.forooshKPChart2.Dock = DockStyle.Fill;
            this.forooshKPChart2.Location = new System.Drawing.Point(0, 0);
            this.forooshKPChart2.Name = "forooshKPChart2";
            this.forooshKPChart2.Size = new System.Drawing.Size(1008, 681);
            this.forooshKPChart2.TabIndex = 0;
            // 
            // ForooshKPChart1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.ClientSize = new System.Drawing.Size(1008, 681);
            this.Controls.Add(this.forooshKPChart2);
            this.KeyPreview = true;
            this.Name = "ForooshKPChart1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "گزارش ماهانه نموداری فروش کالا و خدمات";
            this.Load += new System.EventHandler(this.ForooshKPChart1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ForooshKPChart1_KeyDown);
            this.ResumeLayout(false);
        }
    } //Class
} //Namespace
