namespace CRM
{
    partial class CarTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.carTable1 = new WindowsFormsControlLibrary1.CarTable();
            this.SuspendLayout();
            // 
            // carTable1
            // 
            this.carTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.carTable1.Location = new System.Drawing.Point(0, 0);
            this.carTable1.Name = "carTable1";
            this.carTable1.Size = new System.Drawing.Size(1008, 661);
            this.carTable1.TabIndex = 0;
            this.carTable1.Load += new System.EventHandler(this.carTable1_Load);
            // 
            // CarTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(1008, 661);
            this.Controls.Add(this.carTable1);
            this.Name = "CarTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CarTable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CarTable_FormClosing);
            this.Load += new System.EventHandler(this.CarTable_Load);
            this.Shown += new System.EventHandler(this.CarTable_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsFormsControlLibrary1.CarTable carTable1;
    }
}
