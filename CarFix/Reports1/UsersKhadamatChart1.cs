/*
 * Shows a per-user chart control filling a maximized window, with no access check. The user key
 * given to the constructor is held until Load, then passed to the control with SetUserPK before
 * GetInfoLoad, so the data is fetched for that user. With KeyPreview on, keys reach the form first
 * and go to MainForm's hot-key handler, and Escape closes the form.
 */
using System;
using System.Windows.Forms;
namespace CarFix.Reports1
{
    public class UsersKhadamatChart1 : Form
    {
        private WindowsFormsControlLibrary1.Carfix.UsersKhadamatChart1 usersKhadamatChart11;
        private long userPK = 0;
        private System.ComponentModel.IContainer components = null;
        public UsersKhadamatChart1(long userPK)
        {
            this.userPK = userPK;
            InitializeComponent();
        }
        private void ForooshKPChart1_Load(object sender, EventArgs e)
        {
            this.usersKhadamatChart11.SetUserPK(this.userPK);
            this.usersKhadamatChart11.GetInfoLoad();
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }
        private void ForooshKPChart1_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.usersKhadamatChart11 = new WindowsFormsControlLibrary1.Carfix.UsersKhadamatChart1();
            this.SuspendLayout();
            // 
            // usersKhadamatChart11
            // 
            this.usersKhadamatChart11.Dock = DockStyle.Fill;
            this.usersKhadamatChart11.Location = new System.Drawing.Point(0, 0);
            this.usersKhadamatChart11.Name = "usersKhadamatChart11";
            this.usersKhadamatChart11.Size = new System.Drawing.Size(1008, 681);
            this.usersKhadamatChart11.TabIndex = 0;
            // 
            // UsersKhadamatChart1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.ClientSize = new System.Drawing.Size(1008, 681);
            this.Controls.Add(this.usersKhadamatChart11);
            this.KeyPreview = true;
            this.Name = "UsersKhadamatChart1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "گزارش ماهانه نموداری  خدمات کاربران";
            this.Load += new System.EventHandler(this.ForooshKPChart1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ForooshKPChart1_KeyDown);
            this.ResumeLayout(false);
        }
    } //Class
} //Namespace
