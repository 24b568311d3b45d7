namespace Public
{
    partial class CodesSelect
    {
        private void InitializeComponent()
        {
            string[] titles = { "کل", "معین", "تفصیلی 1", "تفصیلی 2", "تفصیلی 3", "تفصیلی 4" };
            this.boxes = new System.Windows.Forms.TextBox[6];
            this.buttons = new System.Windows.Forms.Button[6];
            this.buttonX1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            for (int i = 0; i < 6; i++)
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.Text = titles[i];
                label.Location = new System.Drawing.Point(200, 12 + i * 30);
                label.Size = new System.Drawing.Size(70, 23);
                this.boxes[i] = new System.Windows.Forms.TextBox();
                this.boxes[i].ReadOnly = true;
                this.boxes[i].Location = new System.Drawing.Point(60, 12 + i * 30);
                this.boxes[i].Size = new System.Drawing.Size(130, 23);
                this.buttons[i] = new System.Windows.Forms.Button();
                this.buttons[i].Text = "...";
                this.buttons[i].Location = new System.Drawing.Point(12, 12 + i * 30);
                this.buttons[i].Size = new System.Drawing.Size(40, 23);
                this.buttons[i].Click += new System.EventHandler(this.level_Click);
                this.Controls.AddRange(new System.Windows.Forms.Control[] { label, this.boxes[i], this.buttons[i] });
            }
            this.buttonX1.Text = "تائید";
            this.buttonX1.Location = new System.Drawing.Point(12, 195);
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.Controls.Add(this.buttonX1);
            this.ClientSize = new System.Drawing.Size(280, 230);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "انتخاب کدهای حسابداری";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox[] boxes;
        private System.Windows.Forms.Button[] buttons;
        private System.Windows.Forms.Button buttonX1;
    }
}
