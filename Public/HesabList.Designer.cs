namespace Public
{
    partial class HesabList
    {
        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.buttonX3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.RowHeadersVisible = false;
            this.grid1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid1_CellEndEdit);
            this.flow.AutoSize = true;
            this.flow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.buttonX1, this.buttonX2, this.buttonX3, this.label1 });
            this.buttonX1.Text = "تائید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "افزودن";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.buttonX3.Text = "حذف";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            this.label1.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "لیست حسابها";
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.flow.ResumeLayout(false);
            this.flow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView grid1;
        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
        private System.Windows.Forms.Button buttonX3;
        private System.Windows.Forms.Label label1;
    }
}
