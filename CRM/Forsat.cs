/*
 * Hosts a library control docked to fill a fixed-size, centered window and gates it on a
 * permission check. When the form loads, a user without the "crmforsat" permission gets a warning
 * box and the window closes. Otherwise the title gains the two shared session values, and the
 * hosted control is loaded with "new" and zero. The constructor publishes each new instance
 * through a static field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CRM
{
    public class Forsat : System.Windows.Forms.Form
    {

        /// <summary>
        /// Each constructor call overwrites this with the newest form, and nothing in this class
        /// clears it.
        /// </summary>
        public static Forsat _instance;
        private WindowsFormsControlLibrary1.CRM1.Forsat forsat1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public Forsat()
        {
            _instance = this;
            InitializeComponent();


        }


        private void forsat1_Load(object sender, System.EventArgs e)
        {

        }

        private void Forsat_Load(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("crmforsat"))
            {
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Closing inside Load ends the form, and the return stops the title change and
                // control loading below.
                this.Close();
                return;
            }

            // Appends to the designer title, giving for example "فرصت-X-Y" for the two session
            // values.
            Text = Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            forsat1.GetInfoLoad("new", 0L);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.forsat1 = new WindowsFormsControlLibrary1.CRM1.Forsat();
            this.SuspendLayout();
            // 
            // forsat1
            // 
            this.forsat1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.forsat1.Location = new System.Drawing.Point(0, 0);
            this.forsat1.Name = "forsat1";
            this.forsat1.Size = new System.Drawing.Size(650, 611);
            this.forsat1.TabIndex = 0;
            this.forsat1.Load += new System.EventHandler(this.forsat1_Load);
            // 
            // Forsat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 611);
            this.Controls.Add(this.forsat1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Forsat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "فرصت";
            this.Load += new System.EventHandler(this.Forsat_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
