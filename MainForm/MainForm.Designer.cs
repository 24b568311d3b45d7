namespace MainForm
{
    partial class MainForm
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuCarFix = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCRM = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCustomization = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDossiers = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHesabdari = new System.Windows.Forms.ToolStripMenuItem();
            this.menuKharidforoosh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuKhazaneh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReports = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSandoq = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTolid = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControls = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDossiers,
            this.menuHesabdari,
            this.menuKharidforoosh,
            this.menuKhazaneh,
            this.menuReports,
            this.menuSandoq,
            this.menuCarFix,
            this.menuCRM,
            this.menuTolid,
            this.menuCustomization,
            this.menuControls});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuCarFix.Name = "menuCarFix";
            this.menuCarFix.Text = "تعمیرگاه";
            this.menuCRM.Name = "menuCRM";
            this.menuCRM.Text = "CRM";
            this.menuCustomization.Name = "menuCustomization";
            this.menuCustomization.Text = "سفارشی";
            this.menuDossiers.Name = "menuDossiers";
            this.menuDossiers.Text = "پرونده‌ها";
            this.menuHesabdari.Name = "menuHesabdari";
            this.menuHesabdari.Text = "حسابداری";
            this.menuKharidforoosh.Name = "menuKharidforoosh";
            this.menuKharidforoosh.Text = "خرید و فروش";
            this.menuKhazaneh.Name = "menuKhazaneh";
            this.menuKhazaneh.Text = "خزانه";
            this.menuReports.Name = "menuReports";
            this.menuReports.Text = "گزارش‌ها";
            this.menuSandoq.Name = "menuSandoq";
            this.menuSandoq.Text = "صندوق";
            this.menuTolid.Name = "menuTolid";
            this.menuTolid.Text = "تولید";
            this.menuControls.Name = "menuControls";
            this.menuControls.Text = "ابزارها";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem menuCarFix;
        internal System.Windows.Forms.ToolStripMenuItem menuCRM;
        internal System.Windows.Forms.ToolStripMenuItem menuCustomization;
        internal System.Windows.Forms.ToolStripMenuItem menuDossiers;
        internal System.Windows.Forms.ToolStripMenuItem menuHesabdari;
        internal System.Windows.Forms.ToolStripMenuItem menuKharidforoosh;
        internal System.Windows.Forms.ToolStripMenuItem menuKhazaneh;
        internal System.Windows.Forms.ToolStripMenuItem menuReports;
        internal System.Windows.Forms.ToolStripMenuItem menuSandoq;
        internal System.Windows.Forms.ToolStripMenuItem menuTolid;
        internal System.Windows.Forms.ToolStripMenuItem menuControls;
    }
}
