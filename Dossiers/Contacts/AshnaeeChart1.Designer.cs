namespace Dossiers.Contacts {
    partial class AshnaeeChart1 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.contactsAshnaeeChart1 = new WindowsFormsControlLibrary1.Carfix.ContactsAshnaeeChart();
            this.SuspendLayout();
            // 
            // contactsAshnaeeChart1
            // 
            this.contactsAshnaeeChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactsAshnaeeChart1.Location = new System.Drawing.Point(0, 0);
            this.contactsAshnaeeChart1.Name = "contactsAshnaeeChart1";
            this.contactsAshnaeeChart1.Size = new System.Drawing.Size(1008, 681);
            this.contactsAshnaeeChart1.TabIndex = 0;
            this.contactsAshnaeeChart1.Load += new System.EventHandler(this.contactsAshnaeeChart1_Load);
            // 
            // AshnaeeChart1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(1008, 681);
            this.Controls.Add(this.contactsAshnaeeChart1);
            this.KeyPreview = true;
            this.Name = "AshnaeeChart1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "گزارش نموداری نحوه آشنایی";
            this.Load += new System.EventHandler(this.ForooshKPChart1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ForooshKPChart1_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsFormsControlLibrary1.Carfix.ContactsAshnaeeChart contactsAshnaeeChart1;
    }
}
