namespace Public
{
    partial class ProductsSelect
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1.AutoSize = true;
            this.textBox2.Width = 150;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textBox2 });
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox2;
    }
}
