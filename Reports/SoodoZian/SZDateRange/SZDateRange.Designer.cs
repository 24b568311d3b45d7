using Public;
namespace Reports.SoodoZian.SZDateRange
{
    partial class SZDateRange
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            label2 = new System.Windows.Forms.Label();
            calendar2 = new WindowsFormsControlLibrary1.Calendar();
            label1 = new System.Windows.Forms.Label();
            calendar1 = new WindowsFormsControlLibrary1.Calendar();
            buttonX1 = new DevComponents.DotNetBar.ButtonX();
            groupPanel1.SuspendLayout();
            SuspendLayout();
            // groupPanel1
            groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            groupPanel1.Controls.Add(label2);
            groupPanel1.Controls.Add(calendar2);
            groupPanel1.Controls.Add(label1);
            groupPanel1.Controls.Add(calendar1);
            groupPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            groupPanel1.Location = new System.Drawing.Point(9, 12);
            groupPanel1.Name = "groupPanel1";
            groupPanel1.Size = new System.Drawing.Size(470, 100);
            groupPanel1.Style.BackColor = System.Drawing.Color.White;
            groupPanel1.Style.BackColor2 = System.Drawing.Color.FromArgb(222, 234, 255);
            groupPanel1.Style.BackColorGradientAngle = 90;
            groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderBottomWidth = 1;
            groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderLeftWidth = 1;
            groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderRightWidth = 1;
            groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderTopWidth = 1;
            groupPanel1.Style.CornerDiameter = 4;
            groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedText;
            groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            groupPanel1.TabIndex = 1;
            // label2
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            label2.Location = new System.Drawing.Point(167, 41);
            label2.Name = "label2";
            label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            label2.Size = new System.Drawing.Size(56, 29);
            label2.TabIndex = 3;
            label2.Text = "تا تاریخ";
            // calendar2
            calendar2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            calendar2.BackColor = System.Drawing.Color.Transparent;
            calendar2.Location = new System.Drawing.Point(3, 23);
            calendar2.Name = "calendar2";
            calendar2.Size = new System.Drawing.Size(158, 47);
            calendar2.TabIndex = 2;
            calendar2.KeyDown += calendar2_KeyDown;
            // label1
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            label1.Location = new System.Drawing.Point(397, 41);
            label1.Name = "label1";
            label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            label1.Size = new System.Drawing.Size(57, 29);
            label1.TabIndex = 1;
            label1.Text = "از تاریخ";
            // calendar1
            calendar1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            calendar1.BackColor = System.Drawing.Color.Transparent;
            calendar1.Location = new System.Drawing.Point(229, 23);
            calendar1.Name = "calendar1";
            calendar1.Size = new System.Drawing.Size(162, 47);
            calendar1.TabIndex = 0;
            calendar1.KeyDown += calendar1_KeyDown;
            // buttonX1
            buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            buttonX1.Font = new System.Drawing.Font("B Traffic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            buttonX1.Location = new System.Drawing.Point(163, 118);
            buttonX1.Name = "buttonX1";
            buttonX1.Size = new System.Drawing.Size(163, 35);
            buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            buttonX1.TabIndex = 46;
            buttonX1.Text = "(F2)  مشاهده";
            buttonX1.Click += buttonX1_Click;
            // SZDateRange
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.WhiteSmoke;
            ClientSize = new System.Drawing.Size(491, 161);
            Controls.Add(buttonX1);
            Controls.Add(groupPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SZDateRange";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "سود و زیان در بازه تاریخ";
            Load += SZKala_Load;
            KeyDown += SZKala_KeyDown;
            groupPanel1.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.Label label2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.Label label1;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
    }
}
