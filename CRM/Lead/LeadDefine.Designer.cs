namespace CRM.Lead
{
    partial class LeadDefine
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            string[] captions = { "نام", "نام خانوادگی", "نام شرکت", "موبایل", "تلفن", "آدرس", "توضیحات", "طرح کار" };
            System.Windows.Forms.Control[] boxes = { this.textBox1, this.textBox2, this.textBox3, this.textBox4, this.textBox5, this.textBox6, this.textBox7, this.comboBox1 };
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Name = i < 7 ? "textBox" + (i + 1) : "comboBox1";
                boxes[i].Width = 280;
                boxes[i].TabIndex = i;
                this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = captions[i], AutoSize = true }, 0, i);
                this.tableLayoutPanel1.Controls.Add(boxes[i], 1, i);
            }
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(120, 35);
            this.buttonX1.TabIndex = 8;
            this.buttonX1.Text = "ثبت (F2)";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.tableLayoutPanel1.Controls.Add(this.buttonX1, 1, 8);
            this.ClientSize = new System.Drawing.Size(420, 340);
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.Name = "LeadDefine";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تعریف سرنخ";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeadDefine_KeyDown);
            this.Load += new System.EventHandler(this.LeadDefine_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.ComboBox comboBox1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
    }
}
