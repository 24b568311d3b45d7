namespace Public.BarCode
{
    partial class BarcodePrint
    {
        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.AllowUserToAddRows = false;
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonX1.Text = "چاپ بارکد";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(550, 350);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.buttonX1);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "چاپ بارکد";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grid1;
        private System.Windows.Forms.Button buttonX1;
    }
}
