namespace Public.CustomersHistory
{
    partial class CustomerHistory
    {
        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox1.Multiline = true;
            this.textBox1.Height = 60;
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonX1.Text = "ثبت یادداشت";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(550, 450);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonX1);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تاریخچه مشتری";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grid1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonX1;
    }
}
