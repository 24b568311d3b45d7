namespace Public.PrintCustomize
{
    partial class PCMain2
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.buttonX3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.buttonX1, this.buttonX2, this.buttonX3 });
            this.label1.AutoSize = true;
            this.buttonX1.Text = "ذخیره قالب پیش فرض برای ویرایش";
            this.buttonX1.AutoSize = true;
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Text = "بارگذاری قالب سفارشی";
            this.buttonX2.AutoSize = true;
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.buttonX3.Text = "بازگشت به قالب پیش فرض";
            this.buttonX3.AutoSize = true;
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            this.ClientSize = new System.Drawing.Size(450, 160);
            this.Controls.Add(this.flow);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "شخصی سازی چاپ";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
        private System.Windows.Forms.Button buttonX3;
    }
}
