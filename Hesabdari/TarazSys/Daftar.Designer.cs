namespace Hesabdari.TarazSys
{
    partial class Daftar
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.SuspendLayout();
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Height = 28;
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Height = 28;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.ReadOnly = true;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid1.Columns.Add("date", "تاریخ");
            this.grid1.Columns.Add("code", "شماره سند");
            this.grid1.Columns.Add("description", "شرح");
            this.grid1.Columns.Add("bedehkar", "بدهکار");
            this.grid1.Columns.Add("bestankar", "بستانکار");
            this.grid1.Columns.Add("mandeh", "مانده");
            this.grid1.Columns.Add("mahiat", "تشخیص");
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.KeyPreview = true;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "دفتر حساب";
            this.Activated += new System.EventHandler(this.Daftar_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Daftar_KeyDown);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
    }
}
