namespace Public
{
    partial class SettingPrintWatermark
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.buttonX3 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Top;
            this.flow.AutoSize = true;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textBox1, this.buttonX1, this.buttonX2, this.buttonX3 });
            this.label1.Text = "متن واترمارک";
            this.label1.AutoSize = true;
            this.textBox1.Width = 200;
            this.buttonX1.Text = "انتخاب تصویر";
            this.buttonX1.AutoSize = true;
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "حذف تصویر";
            this.buttonX2.AutoSize = true;
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.buttonX3.Text = "ثبت";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "واترمارک چاپ";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
        private System.Windows.Forms.Button buttonX3;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
