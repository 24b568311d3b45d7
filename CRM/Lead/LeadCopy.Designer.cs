namespace CRM.Lead
{
    partial class LeadCopy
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
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            this.label3 = new System.Windows.Forms.Label();
            this.radDropDownList1 = new Telerik.WinControls.UI.RadDropDownList();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.radDropDownList2 = new Telerik.WinControls.UI.RadDropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.radDropDownList3 = new Telerik.WinControls.UI.RadDropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.time1 = new WindowsFormsControlLibrary1.Time();
            this.calendar1 = new WindowsFormsControlLibrary1.Calendar();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList3)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(34, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(304, 34);
            this.label3.TabIndex = 29;
            this.label3.Text = "سرنخ را می خواهید به کدام طرح کار کپی یا انتقال دهید؟";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radDropDownList1
            // 
            this.radDropDownList1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radDropDownList1.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.radDropDownList1.Location = new System.Drawing.Point(31, 172);
            this.radDropDownList1.Name = "radDropDownList1";
            this.radDropDownList1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radDropDownList1.Size = new System.Drawing.Size(307, 29);
            this.radDropDownList1.TabIndex = 30;
            this.radDropDownList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radDropDownList1_KeyDown);
            this.radDropDownList1.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownList1_SelectedIndexChanged);
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX1.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.buttonX1.ImageFixedSize = new System.Drawing.Size(30, 30);
            this.buttonX1.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
            this.buttonX1.ImageTextSpacing = 10;
            this.buttonX1.Location = new System.Drawing.Point(97, 488);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(167, 57);
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX1.TabIndex = 31;
            this.buttonX1.Text = "(F2)  ثبت";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // radDropDownList2
            // 
            this.radDropDownList2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radDropDownList2.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.radDropDownList2.Location = new System.Drawing.Point(31, 255);
            this.radDropDownList2.Name = "radDropDownList2";
            this.radDropDownList2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radDropDownList2.Size = new System.Drawing.Size(307, 29);
            this.radDropDownList2.TabIndex = 33;
            this.radDropDownList2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radDropDownList2_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(34, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(304, 28);
            this.label1.TabIndex = 32;
            this.label1.Text = "کاربر";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label11.Location = new System.Drawing.Point(186, 369);
            this.label11.Name = "label11";
            this.label11.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label11.Size = new System.Drawing.Size(147, 38);
            this.label11.TabIndex = 36;
            this.label11.Text = "ساعت شروع وظیفه";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label10.Location = new System.Drawing.Point(201, 325);
            this.label10.Name = "label10";
            this.label10.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label10.Size = new System.Drawing.Size(132, 38);
            this.label10.TabIndex = 34;
            this.label10.Text = "تاریخ شروع وظیفه";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox1
            // 
            this.checkBox1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.checkBox1.Location = new System.Drawing.Point(256, 417);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox1.Size = new System.Drawing.Size(72, 30);
            this.checkBox1.TabIndex = 38;
            this.checkBox1.Text = "فوری";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.checkBox1_KeyDown);
            // 
            // radDropDownList3
            // 
            this.radDropDownList3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radDropDownList3.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            radListDataItem1.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            radListDataItem1.Tag = "copy";
            radListDataItem1.Text = "کپی";
            radListDataItem2.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            radListDataItem2.Tag = "move";
            radListDataItem2.Text = "انتقال";
            this.radDropDownList3.Items.Add(radListDataItem1);
            this.radDropDownList3.Items.Add(radListDataItem2);
            this.radDropDownList3.Location = new System.Drawing.Point(186, 81);
            this.radDropDownList3.Name = "radDropDownList3";
            this.radDropDownList3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radDropDownList3.Size = new System.Drawing.Size(152, 29);
            this.radDropDownList3.TabIndex = 40;
            this.radDropDownList3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radDropDownList3_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(144, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(194, 34);
            this.label2.TabIndex = 39;
            this.label2.Text = "نوع عملیات را مشخص نمائید";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // time1
            // 
            this.time1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.time1.BackColor = System.Drawing.Color.Transparent;
            this.time1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.time1.Location = new System.Drawing.Point(37, 369);
            this.time1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.time1.Name = "time1";
            this.time1.Size = new System.Drawing.Size(110, 38);
            this.time1.TabIndex = 37;
            this.time1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.time1_KeyDown);
            // 
            // calendar1
            // 
            this.calendar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.calendar1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.calendar1.BackColor = System.Drawing.Color.Transparent;
            this.calendar1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.calendar1.Location = new System.Drawing.Point(31, 309);
            this.calendar1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.calendar1.Name = "calendar1";
            this.calendar1.Size = new System.Drawing.Size(132, 54);
            this.calendar1.TabIndex = 35;
            this.calendar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calendar1_KeyDown);
            // 
            // LeadCopy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(381, 561);
            this.Controls.Add(this.radDropDownList3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.time1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.calendar1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.radDropDownList2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.radDropDownList1);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LeadCopy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "کپی سرنخ به یک طرح کار دیگر";
            this.Load += new System.EventHandler(this.LeadTransfer_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeadCopy_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label1;
        private WindowsFormsControlLibrary1.Time time1;
        private System.Windows.Forms.Label label11;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBox1;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList3;
        private System.Windows.Forms.Label label2;
    }
}
