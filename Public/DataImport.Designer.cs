namespace Public
{
    partial class DataImport
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.textBox1, this.buttonX1, this.buttonX2, this.label1 });
            this.textBox1.Width = 300;
            this.buttonX1.Text = "انتخاب فایل";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "ورود اطلاعات";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.label1.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(480, 90);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ورود اطلاعات از اکسل";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
        private System.Windows.Forms.Label label1;
    }
}
