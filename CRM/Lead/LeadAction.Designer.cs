namespace CRM.Lead
{
    partial class LeadAction
    {
        private System.ComponentModel.IContainer components = null;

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
            this.leadInfo1 = new WindowsFormsControlLibrary1.CRM1.Lead.LeadInfo();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            this.leadInfo1.Dock = System.Windows.Forms.DockStyle.Top;
            this.leadInfo1.Name = "leadInfo1";
            this.leadInfo1.Size = new System.Drawing.Size(560, 130);
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(560, 60);
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(130, 35);
            this.buttonX1.Text = "پایان کار";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(130, 35);
            this.buttonX2.Text = "ارجاع به مرحله بعد";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Size = new System.Drawing.Size(130, 35);
            this.buttonX3.Text = "کپی / انتقال";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.buttonX1, this.buttonX2, this.buttonX3 });
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(560, 45);
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.leadInfo1);
            this.KeyPreview = true;
            this.Name = "LeadAction";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "پیگیری سرنخ";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeadAction_KeyDown);
            this.Load += new System.EventHandler(this.LeadAction_Load);
            this.ResumeLayout(false);
        }

        private WindowsFormsControlLibrary1.CRM1.Lead.LeadInfo leadInfo1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.FlowLayoutPanel panel1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.ButtonX buttonX3;
    }
}
