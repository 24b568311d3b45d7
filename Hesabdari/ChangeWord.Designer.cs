namespace Hesabdari
{
    partial class ChangeWord
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            this.label1.Text = "کلمه";
            this.label1.Location = new System.Drawing.Point(300, 15);
            this.label1.Size = new System.Drawing.Size(80, 22);
            this.textBox1.Location = new System.Drawing.Point(20, 15);
            this.textBox1.Size = new System.Drawing.Size(270, 22);
            this.label2.Text = "کلمه جدید";
            this.label2.Location = new System.Drawing.Point(300, 45);
            this.label2.Size = new System.Drawing.Size(80, 22);
            this.textBox2.Location = new System.Drawing.Point(20, 45);
            this.textBox2.Size = new System.Drawing.Size(270, 22);
            this.buttonX1.Text = "تغییر";
            this.buttonX1.Location = new System.Drawing.Point(20, 80);
            this.buttonX1.Size = new System.Drawing.Size(90, 28);
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(390, 120);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.buttonX1 });
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تغییر کلمه در شرح اسناد";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
    }
}
