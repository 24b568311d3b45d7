namespace Public.FactorHistory
{
    partial class FactorHistory
    {
        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.grid1);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "سابقه فاکتور";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grid1;
    }
}
