namespace Public
{
    partial class PublicSelectDate
    {
        private void InitializeComponent()
        {
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.calendar1 = new WindowsFormsControlLibrary1.Calendar();
            this.label2 = new System.Windows.Forms.Label();
            this.calendar2 = new WindowsFormsControlLibrary1.Calendar();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.calendar1, this.label2, this.calendar2, this.buttonX1 });
            this.label1.Text = "از تاریخ";
            this.label2.Text = "تا تاریخ";
            this.buttonX1.Text = "تائید";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.AcceptButton = this.buttonX1;
            this.ClientSize = new System.Drawing.Size(280, 110);
            this.Controls.Add(this.flow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "انتخاب تاریخ";
            this.flow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flow;
        private System.Windows.Forms.Label label1;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private System.Windows.Forms.Label label2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.Button buttonX1;
    }
}
