namespace Public
{
    partial class CreateCodesQuick
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Text = "نام حساب جدید";
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonX1.Text = "ثبت";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.AcceptButton = this.buttonX1;
            this.ClientSize = new System.Drawing.Size(400, 80);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تعریف سریع حساب";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonX1;
    }
}
