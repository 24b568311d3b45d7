namespace Public
{
    partial class ImageList
    {
        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.RowTemplate.Height = 120;
            this.flow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flow.AutoSize = true;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.buttonX1, this.buttonX2 });
            this.buttonX1.Text = "افزودن";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "حذف";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.ClientSize = new System.Drawing.Size(500, 450);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تصاویر سند";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grid1;
        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
    }
}
