namespace Public
{
    partial class DateTimeCP
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.calendar1 = new WindowsFormsControlLibrary1.Calendar();
            this.time1 = new WindowsFormsControlLibrary1.Time();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.calendar1, this.time1, this.buttonX1 });
            this.buttonX1.Text = "تائید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.AcceptButton = this.buttonX1;
            this.ClientSize = new System.Drawing.Size(330, 60);
            this.Controls.Add(this.flow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تاریخ و زمان";
            this.flow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private WindowsFormsControlLibrary1.Time time1;
        private System.Windows.Forms.Button buttonX1;
    }
}
