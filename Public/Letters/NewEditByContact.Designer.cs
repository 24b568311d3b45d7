namespace Public.Letters
{
    partial class NewEditByContact
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private NumericTextBox.NTextBox nTextBox1;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private System.Windows.Forms.TextBox textBox1;
        private DevComponents.DotNetBar.ButtonX buttonX1;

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nTextBox1 = new NumericTextBox.NTextBox();
            this.calendar1 = new WindowsFormsControlLibrary1.Calendar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            this.label4.Location = new System.Drawing.Point(12, 10);
            this.label4.Size = new System.Drawing.Size(400, 20);
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "شماره";
            this.nTextBox1.Location = new System.Drawing.Point(90, 38);
            this.nTextBox1.Size = new System.Drawing.Size(100, 22);
            this.label2.Location = new System.Drawing.Point(200, 40);
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "تاریخ";
            this.calendar1.Location = new System.Drawing.Point(250, 36);
            this.calendar1.Size = new System.Drawing.Size(170, 26);
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Size = new System.Drawing.Size(70, 20);
            this.label3.Text = "متن";
            this.textBox1.Location = new System.Drawing.Point(90, 70);
            this.textBox1.Multiline = true;
            this.textBox1.Size = new System.Drawing.Size(330, 120);
            this.buttonX1.Location = new System.Drawing.Point(90, 200);
            this.buttonX1.Size = new System.Drawing.Size(90, 26);
            this.buttonX1.Text = "ذخیره";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(440, 240);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.calendar1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonX1);
            this.Name = "NewEditByContact";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "نامه";
            this.Load += new System.EventHandler(this.NewEditByContact_Load);
            this.ResumeLayout(false);
        }
    }
}
