namespace Customization.Kharidforoosh
{
    partial class FactorMotori
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.CheckBox checkBox1;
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "نام پیک";
            this.textBox1.Location = new System.Drawing.Point(100, 12);
            this.textBox1.Size = new System.Drawing.Size(200, 22);
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "تلفن";
            this.textBox2.Location = new System.Drawing.Point(100, 42);
            this.textBox2.Size = new System.Drawing.Size(200, 22);
            this.checkBox1.Location = new System.Drawing.Point(100, 72);
            this.checkBox1.Size = new System.Drawing.Size(200, 22);
            this.checkBox1.Text = "پرداخت شده";
            this.buttonX1.Location = new System.Drawing.Point(100, 102);
            this.buttonX1.Size = new System.Drawing.Size(90, 26);
            this.buttonX1.Text = "تایید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(320, 140);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.buttonX1);
            this.Name = "FactorMotori";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "پیک";
            this.Load += new System.EventHandler(this.FactorMotori_Load);
            this.ResumeLayout(false);
        }
    }
}
