namespace Public
{
    partial class DoSave
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.buttonX2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Height = 50;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Text = "اطلاعات ذخیره نشده است، آیا ذخیره شود؟";
            this.buttonX1.Location = new System.Drawing.Point(170, 60);
            this.buttonX1.Text = "بله";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Location = new System.Drawing.Point(70, 60);
            this.buttonX2.Text = "خیر";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.AcceptButton = this.buttonX1;
            this.CancelButton = this.buttonX2;
            this.ClientSize = new System.Drawing.Size(320, 100);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.buttonX2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ذخیره";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonX1;
        private System.Windows.Forms.Button buttonX2;
    }
}
