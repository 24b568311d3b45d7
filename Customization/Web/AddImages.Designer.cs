namespace Customization.Web
{
    partial class AddImages
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Size = new System.Drawing.Size(400, 400);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.buttonX1.Location = new System.Drawing.Point(8, 416);
            this.buttonX1.Size = new System.Drawing.Size(90, 26);
            this.buttonX1.Text = "Logo";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Location = new System.Drawing.Point(318, 416);
            this.buttonX2.Size = new System.Drawing.Size(90, 26);
            this.buttonX2.Text = "OK";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.openFileDialog1.Filter = "Images|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
            this.ClientSize = new System.Drawing.Size(416, 450);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.buttonX2);
            this.Name = "AddImages";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
