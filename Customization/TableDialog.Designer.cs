namespace Customization
{
    partial class TableDialog
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.DataGridView grid1;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.ComboBox comboBox1;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.TextBox textBox1;
        protected DevComponents.DotNetBar.ButtonX buttonX1;
        protected DevComponents.DotNetBar.ButtonX buttonX2;
        protected DevComponents.DotNetBar.ButtonX buttonX3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grid1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(8, 8);
            this.comboBox1.Size = new System.Drawing.Size(200, 22);
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Size = new System.Drawing.Size(80, 22);
            this.label1.Text = "Name";
            this.textBox1.Location = new System.Drawing.Point(90, 38);
            this.textBox1.Size = new System.Drawing.Size(200, 22);
            this.buttonX1.Location = new System.Drawing.Point(300, 37);
            this.buttonX1.Size = new System.Drawing.Size(75, 24);
            this.buttonX1.Text = "Add";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Location = new System.Drawing.Point(380, 37);
            this.buttonX2.Size = new System.Drawing.Size(75, 24);
            this.buttonX2.Text = "Delete";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.buttonX3.Location = new System.Drawing.Point(460, 37);
            this.buttonX3.Size = new System.Drawing.Size(75, 24);
            this.buttonX3.Text = "OK";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.buttonX1);
            this.panel1.Controls.Add(this.buttonX2);
            this.panel1.Controls.Add(this.buttonX3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 70;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid1_CellDoubleClick);
            this.ClientSize = new System.Drawing.Size(560, 420);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.panel1);
            this.Name = "TableDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.TableDialog_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
