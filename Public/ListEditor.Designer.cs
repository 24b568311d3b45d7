namespace Public
{
    partial class ListEditor
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Top;
            this.flow.AutoSize = true;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.comboBox1, this.label2, this.textBox1, this.buttonX1, this.buttonX2 });
            this.label1.Text = "گروه";
            this.label1.AutoSize = true;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Width = 150;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label2.Text = "نام";
            this.label2.AutoSize = true;
            this.textBox1.Width = 180;
            this.buttonX1.Text = "ثبت";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "حذف";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AcceptButton = this.buttonX1;
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.flow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.FlowLayoutPanel flow;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.ComboBox comboBox1;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.TextBox textBox1;
        protected System.Windows.Forms.Button buttonX1;
        protected System.Windows.Forms.Button buttonX2;
        protected System.Windows.Forms.DataGridView grid1;
    }
}
