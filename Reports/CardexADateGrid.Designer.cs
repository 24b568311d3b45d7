namespace Reports
{
    partial class CardexADateGrid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Reports.CardexADateGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripSplitButton();
            this.تنظیمپسزمینهToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.تنظیمقلمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripLabel();
            this.textBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.radif = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sanadNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock =  System.Windows.Forms.DockStyle.Top ;
            this.panel1.Location = new System.Drawing.Point( 0 , 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 1008 , 65 );
            this.panel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size( 32 , 32 );
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton4,
            this.toolStripButton5,
            this.textBox1});
            this.toolStrip1.Location = new System.Drawing.Point( 0 , 0 );
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft =  System.Windows.Forms.RightToLeft.Yes ;
            this.toolStrip1.Size = new System.Drawing.Size( 1008 , 65 );
            this.toolStrip1.TabIndex = 47;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.تنظیمپسزمینهToolStripMenuItem,
            this.تنظیمقلمToolStripMenuItem});
            this.toolStripButton3.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton3.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size( 49 , 62 );
            this.toolStripButton3.Text = "چاپ";
            this.toolStripButton3.TextImageRelation =  System.Windows.Forms.TextImageRelation.ImageAboveText ;
            this.toolStripButton3.ToolTipText = "Ctrl + P";
            this.toolStripButton3.ButtonClick += new System.EventHandler(this.toolStripButton3_ButtonClick);
            // 
            // تنظیمپسزمینهToolStripMenuItem
            // 
            this.تنظیمپسزمینهToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("تنظیمپسزمینهToolStripMenuItem.Image")));
            this.تنظیمپسزمینهToolStripMenuItem.Name = "تنظیمپسزمینهToolStripMenuItem";
            this.تنظیمپسزمینهToolStripMenuItem.Size = new System.Drawing.Size( 163 , 28 );
            this.تنظیمپسزمینهToolStripMenuItem.Text = "تنظیم پس زمینه";
            this.تنظیمپسزمینهToolStripMenuItem.Click += new System.EventHandler(this.تنظیمپسزمینهToolStripMenuItem_Click);
            // 
            // تنظیمقلمToolStripMenuItem
            // 
            this.تنظیمقلمToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("تنظیمقلمToolStripMenuItem.Image")));
            this.تنظیمقلمToolStripMenuItem.Name = "تنظیمقلمToolStripMenuItem";
            this.تنظیمقلمToolStripMenuItem.Size = new System.Drawing.Size( 163 , 28 );
            this.تنظیمقلمToolStripMenuItem.Text = "تنظیم قلم";
            this.تنظیمقلمToolStripMenuItem.Click += new System.EventHandler(this.تنظیمقلمToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size( 6 , 65 );
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton2.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size( 43 , 62 );
            this.toolStripButton2.Text = "اکسل";
            this.toolStripButton2.TextImageRelation =  System.Windows.Forms.TextImageRelation.ImageAboveText ;
            this.toolStripButton2.ToolTipText = "Ctrl + E";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size( 6 , 65 );
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton5.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size( 77 , 62 );
            this.toolStripButton5.Text = "جستجو";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size( 120 , 65 );
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Dock =  System.Windows.Forms.DockStyle.Top ;
            this.panel2.Location = new System.Drawing.Point( 0 , 65 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 1008 , 44 );
            this.panel2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Anchor =  ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ;
            this.label3.BorderStyle =  System.Windows.Forms.BorderStyle.FixedSingle ;
            this.label3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.ForeColor = System.Drawing.Color.Maroon;
            this.label3.Location = new System.Drawing.Point( 392 , 8 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 208 , 29 );
            this.label3.TabIndex = 51;
            this.label3.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter ;
            // 
            // label2
            // 
            this.label2.Anchor =  ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ;
            this.label2.BorderStyle =  System.Windows.Forms.BorderStyle.FixedSingle ;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.ForeColor = System.Drawing.Color.Maroon;
            this.label2.Location = new System.Drawing.Point( 713 , 8 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 208 , 29 );
            this.label2.TabIndex = 50;
            this.label2.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter ;
            // 
            // label1
            // 
            this.label1.Anchor =  ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point( 606 , 8 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 56 , 29 );
            this.label1.TabIndex = 49;
            this.label1.Text = "تا تاریخ";
            this.label1.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter ;
            // 
            // label5
            // 
            this.label5.Anchor =  ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point( 927 , 8 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 57 , 29 );
            this.label5.TabIndex = 48;
            this.label5.Text = "از تاریخ";
            this.label5.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter ;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.panel3.Location = new System.Drawing.Point( 0 , 0 );
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size( 1008 , 712 );
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.panel4.Location = new System.Drawing.Point( 0 , 109 );
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size( 1008 , 603 );
            this.panel4.TabIndex = 2;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.grid1);
            this.panel6.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.panel6.Location = new System.Drawing.Point( 0 , 0 );
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size( 1008 , 579 );
            this.panel6.TabIndex = 8;
            // 
            // grid1
            // 
            this.grid1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.grid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid1.AutoSizeRowsMode =  System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells ;
            this.grid1.BackgroundColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Alignment =  System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter ;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode =  System.Windows.Forms.DataGridViewTriState.True ;
            this.grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid1.ColumnHeadersHeightSizeMode =  System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize ;
            this.grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.radif,
            this.date,
            this.time,
            this.sanadNo,
            this.description,
            this.price,
            this.pk,
            this.type});
            dataGridViewCellStyle7.Alignment =  System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft ;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode =  System.Windows.Forms.DataGridViewTriState.False ;
            this.grid1.DefaultCellStyle = dataGridViewCellStyle7;
            this.grid1.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.grid1.Location = new System.Drawing.Point( 0 , 0 );
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft =  System.Windows.Forms.RightToLeft.Yes ;
            dataGridViewCellStyle8.Alignment =  System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft ;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("B Mitra", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode =  System.Windows.Forms.DataGridViewTriState.True ;
            this.grid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.grid1.RowHeadersVisible = false;
            this.grid1.RowHeadersWidthSizeMode =  System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders ;
            this.grid1.SelectionMode =  System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect ;
            this.grid1.Size = new System.Drawing.Size( 1008 , 579 );
            this.grid1.TabIndex = 7;
            this.grid1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid1_ColumnHeaderMouseClick);
            this.grid1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grid1_ColumnWidthChanged);
            this.grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid1_KeyDown);
            this.grid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid1_MouseDoubleClick);
            // 
            // radif
            // 
            dataGridViewCellStyle3.Alignment =  System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter ;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.radif.DefaultCellStyle = dataGridViewCellStyle3;
            this.radif.HeaderText = "ردیف";
            this.radif.Name = "radif";
            this.radif.ReadOnly = true;
            this.radif.Width = 50;
            // 
            // date
            // 
            dataGridViewCellStyle4.Alignment =  System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter ;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.date.DefaultCellStyle = dataGridViewCellStyle4;
            this.date.HeaderText = "تاریخ";
            this.date.Name = "date";
            this.date.ReadOnly = true;
            // 
            // time
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.time.DefaultCellStyle = dataGridViewCellStyle5;
            this.time.HeaderText = "ساعت";
            this.time.Name = "time";
            this.time.ReadOnly = true;
            this.time.Width = 90;
            // 
            // sanadNo
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.sanadNo.DefaultCellStyle = dataGridViewCellStyle6;
            this.sanadNo.HeaderText = "سند";
            this.sanadNo.Name = "sanadNo";
            this.sanadNo.ReadOnly = true;
            // 
            // description
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.description.DefaultCellStyle = dataGridViewCellStyle9;
            this.description.HeaderText = "شرح";
            this.description.Name = "description";
            this.description.ReadOnly = true;
            this.description.Width = 500;
            // 
            // price
            // 
            dataGridViewCellStyle10.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.price.DefaultCellStyle = dataGridViewCellStyle10;
            this.price.HeaderText = "مبلغ";
            this.price.Name = "price";
            this.price.Width = 150;
            // 
            // pk
            // 
            this.pk.HeaderText = "Column1";
            this.pk.Name = "pk";
            this.pk.Visible = false;
            // 
            // type
            // 
            this.type.HeaderText = "type";
            this.type.Name = "type";
            this.type.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.statusStrip1);
            this.panel5.Dock =  System.Windows.Forms.DockStyle.Bottom ;
            this.panel5.Location = new System.Drawing.Point( 0 , 579 );
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size( 1008 , 24 );
            this.panel5.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusStrip1.BackgroundImage")));
            this.statusStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.statusStrip1.Dock =  System.Windows.Forms.DockStyle.Fill ;
            this.statusStrip1.Location = new System.Drawing.Point( 0 , 0 );
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size( 1008 , 24 );
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // CardexADateGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 13F );
            this.AutoScaleMode =  System.Windows.Forms.AutoScaleMode.Font ;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size( 1008 , 712 );
            this.Controls.Add(this.panel3);
            this.KeyPreview = true;
            this.Name = "CardexADateGrid";
            this.StartPosition =  System.Windows.Forms.FormStartPosition.CenterScreen ;
            this.Text = "کاردکس یک تاریخ خاص";
            this.Activated += new System.EventHandler(this.CardexADateGrid_Activated);
            this.Load += new System.EventHandler(this.CardexADateGrid_Load);
            this.Shown += new System.EventHandler(this.CardexADateGrid_Shown);
            this.ResizeEnd += new System.EventHandler(this.CardexADateGrid_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.CardexADateGrid_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CardexADateGrid_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripLabel toolStripButton5;
        private System.Windows.Forms.ToolStripTextBox textBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.DataGridViewTextBoxColumn radif;
        private System.Windows.Forms.DataGridViewTextBoxColumn date;
        private System.Windows.Forms.DataGridViewTextBoxColumn time;
        private System.Windows.Forms.DataGridViewTextBoxColumn sanadNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewTextBoxColumn price;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton3;
        private System.Windows.Forms.ToolStripMenuItem تنظیمپسزمینهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem تنظیمقلمToolStripMenuItem;
    }
}
