namespace Public
{
    partial class GetPassword
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.buttonX1, this.buttonX2 });
            this.label1.Text = "رمز عبور";
            this.textBox1.UseSystemPasswordChar = true;
            this.textBox1.Width = 200;
            this.label2.Text = "علت حذف";
            this.textBox2.Width = 200;
            this.buttonX1.Text = "تائید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "انصراف";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.AcceptButton = this.buttonX1;
            this.CancelButton = this.buttonX2;
            this.ClientSize = new System.Drawing.Size(340, 110);
            this.Controls.Add(this.flow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "رمز عبور";
            this.flow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
    }
}
