namespace Public
{
    partial class PickerForm
    {
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AllowUserToDeleteRows = false;
            this.grid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.MultiSelect = false;
            this.grid1.RowHeadersVisible = false;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid1_CellDoubleClick);
            this.grid1.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.grid1_DataBindingComplete);
            this.panel1.AutoSize = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.buttonX1, this.buttonX2 });
            this.buttonX1.Text = "تائید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "انصراف";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.CancelButton = this.buttonX2;
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected System.Windows.Forms.TextBox textBox1;
        protected System.Windows.Forms.DataGridView grid1;
        protected System.Windows.Forms.FlowLayoutPanel panel1;
        protected System.Windows.Forms.Button buttonX1;
        protected System.Windows.Forms.Button buttonX2;
    }
}
