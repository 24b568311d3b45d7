namespace Hesabdari
{
    partial class SHShow
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.SuspendLayout();
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Height = 28;
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Height = 28;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ClientSize = new System.Drawing.Size(900, 450);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "نمایش سند حسابداری";
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label label2;
        protected DevComponents.DotNetBar.Controls.DataGridViewX grid1;
    }
}
