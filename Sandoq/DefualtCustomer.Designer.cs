using System.Windows.Forms;

namespace Sandoq
{
    partial class DefualtCustomer
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comboBox1;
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
            this.label1 = new Label { Text = "مشتری پیش فرض صندوق", Location = new System.Drawing.Point(250, 15), AutoSize = true };
            this.comboBox1 = new ComboBox { Name = "comboBox1", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(230, 24), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX { Name = "buttonX1", Text = "ثبت", Location = new System.Drawing.Point(12, 48), Size = new System.Drawing.Size(100, 30), TabIndex = 1 };
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            this.ClientSize = new System.Drawing.Size(400, 90);
            this.Controls.AddRange(new Control[] { this.label1, this.comboBox1, this.buttonX1 });
            this.Name = "DefualtCustomer";
            this.Text = "مشتری پیش فرض";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.DefualtCustomer_Load);
        }
    }
}
