using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace CarFix.Reports1
{
    partial class ForooshReport
    {
        private ToolStrip toolStrip1;

        private ToolStripSeparator toolStripButton1;

        private ToolStripButton toolStripButton2;

        private ToolStripSeparator toolStripButton4;

        private ToolStripLabel toolStripButton5;

        private ToolStripTextBox textBox1;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar progressBar1;
        private Label label2;
        private Label label1;
        private Label label4;
        private Label label3;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForooshReport));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.باستونسودToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.بدونستونسودToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripLabel();
            this.textBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minForooshPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastPriceForooshUntilDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastPriceForoosh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.forooshQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.forooshTotalPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastKharidPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalPriceKharid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.averageKharidPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalKharidAverage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.soodLastKF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mojoodiNow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mojoodiToReport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastMinForooshTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastEstelam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastEstelamSZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastEstelamDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastEstelamMinPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastEstelamMinPriceSZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton4,
            this.toolStripButton5,
            this.textBox1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip1.Size = new System.Drawing.Size(1018, 63);
            this.toolStrip1.TabIndex = 53;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.باستونسودToolStripMenuItem,
            this.بدونستونسودToolStripMenuItem});
            this.toolStripButton3.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton3.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(46, 60);
            this.toolStripButton3.Text = "چاپ";
            this.toolStripButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton3.ToolTipText = "Ctrl + P";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // باستونسودToolStripMenuItem
            // 
            this.باستونسودToolStripMenuItem.Name = "باستونسودToolStripMenuItem";
            this.باستونسودToolStripMenuItem.Size = new System.Drawing.Size(200, 28);
            this.باستونسودToolStripMenuItem.Text = "با ستون سود و زیان";
            this.باستونسودToolStripMenuItem.Click += new System.EventHandler(this.باستونسودToolStripMenuItem_Click);
            // 
            // بدونستونسودToolStripMenuItem
            // 
            this.بدونستونسودToolStripMenuItem.Name = "بدونستونسودToolStripMenuItem";
            this.بدونستونسودToolStripMenuItem.Size = new System.Drawing.Size(200, 28);
            this.بدونستونسودToolStripMenuItem.Text = "بدون ستون سود و زیان";
            this.بدونستونسودToolStripMenuItem.Click += new System.EventHandler(this.بدونستونسودToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 63);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton2.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(43, 60);
            this.toolStripButton2.Text = "اکسل";
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton2.ToolTipText = "Ctrl + E";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(6, 63);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton5.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(77, 60);
            this.toolStripButton5.Text = "جستجو";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 63);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusStrip1.BackgroundImage")));
            this.statusStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 700);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1018, 22);
            this.statusStrip1.TabIndex = 54;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(250, 17);
            this.progressBar1.Visible = false;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(749, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(191, 29);
            this.label2.TabIndex = 59;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(946, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 29);
            this.label1.TabIndex = 58;
            this.label1.Text = "از تاریخ ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new System.Drawing.Point(669, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 29);
            this.label4.TabIndex = 60;
            this.label4.Text = "تا تاریخ ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(472, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(191, 29);
            this.label3.TabIndex = 61;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grid1
            // 
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AllowUserToDeleteRows = false;
            this.grid1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid1.BackgroundColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.serial,
            this.name,
            this.minForooshPrice,
            this.lastPriceForooshUntilDate,
            this.lastPriceForoosh,
            this.forooshQuantity,
            this.forooshTotalPrice,
            this.lastKharidPrice,
            this.totalPriceKharid,
            this.averageKharidPrice,
            this.totalKharidAverage,
            this.soodLastKF,
            this.mojoodiNow,
            this.mojoodiToReport,
            this.lastMinForooshTime,
            this.lastEstelam,
            this.lastEstelamSZ,
            this.lastEstelamDate,
            this.lastEstelamMinPrice,
            this.lastEstelamMinPriceSZ,
            this.pk});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid1.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid1.EnableHeadersVisualStyles = false;
            this.grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.grid1.Location = new System.Drawing.Point(-1, 94);
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grid1.RowHeadersVisible = false;
            this.grid1.Size = new System.Drawing.Size(1018, 603);
            this.grid1.TabIndex = 0;
            this.grid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid1_MouseDoubleClick);
            this.grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid1_KeyDown);
            // 
            // serial
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.serial.DefaultCellStyle = dataGridViewCellStyle4;
            this.serial.HeaderText = "شماره فنی";
            this.serial.Name = "serial";
            this.serial.ReadOnly = true;
            this.serial.Width = 150;
            // 
            // name
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.name.DefaultCellStyle = dataGridViewCellStyle5;
            this.name.HeaderText = "نام کالا";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 250;
            // 
            // minForooshPrice
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.minForooshPrice.DefaultCellStyle = dataGridViewCellStyle6;
            this.minForooshPrice.HeaderText = "حداقل قیمت فروش";
            this.minForooshPrice.Name = "minForooshPrice";
            this.minForooshPrice.ReadOnly = true;
            this.minForooshPrice.Width = 120;
            // 
            // lastPriceForooshUntilDate
            // 
            dataGridViewCellStyle7.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastPriceForooshUntilDate.DefaultCellStyle = dataGridViewCellStyle7;
            this.lastPriceForooshUntilDate.HeaderText = "آخرین قیمت فروش تا تاریخ گزارش";
            this.lastPriceForooshUntilDate.Name = "lastPriceForooshUntilDate";
            this.lastPriceForooshUntilDate.ReadOnly = true;
            this.lastPriceForooshUntilDate.Width = 130;
            // 
            // lastPriceForoosh
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastPriceForoosh.DefaultCellStyle = dataGridViewCellStyle8;
            this.lastPriceForoosh.HeaderText = "آخرین قیمت فروش تا الان";
            this.lastPriceForoosh.Name = "lastPriceForoosh";
            this.lastPriceForoosh.ReadOnly = true;
            this.lastPriceForoosh.Width = 130;
            // 
            // forooshQuantity
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.forooshQuantity.DefaultCellStyle = dataGridViewCellStyle9;
            this.forooshQuantity.HeaderText = "تعداد فروش";
            this.forooshQuantity.Name = "forooshQuantity";
            this.forooshQuantity.ReadOnly = true;
            this.forooshQuantity.Width = 130;
            // 
            // forooshTotalPrice
            // 
            dataGridViewCellStyle10.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.forooshTotalPrice.DefaultCellStyle = dataGridViewCellStyle10;
            this.forooshTotalPrice.HeaderText = "جمع فروش";
            this.forooshTotalPrice.Name = "forooshTotalPrice";
            this.forooshTotalPrice.ReadOnly = true;
            this.forooshTotalPrice.Width = 150;
            // 
            // lastKharidPrice
            // 
            dataGridViewCellStyle11.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastKharidPrice.DefaultCellStyle = dataGridViewCellStyle11;
            this.lastKharidPrice.HeaderText = "آخرین قیمت خرید تا تاریخ گزارش";
            this.lastKharidPrice.Name = "lastKharidPrice";
            this.lastKharidPrice.ReadOnly = true;
            this.lastKharidPrice.Width = 150;
            // 
            // totalPriceKharid
            // 
            dataGridViewCellStyle12.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.totalPriceKharid.DefaultCellStyle = dataGridViewCellStyle12;
            this.totalPriceKharid.HeaderText = "جمع قیمت خرید";
            this.totalPriceKharid.Name = "totalPriceKharid";
            this.totalPriceKharid.ReadOnly = true;
            this.totalPriceKharid.Width = 150;
            // 
            // averageKharidPrice
            // 
            dataGridViewCellStyle13.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.averageKharidPrice.DefaultCellStyle = dataGridViewCellStyle13;
            this.averageKharidPrice.HeaderText = "فی متوسط خرید";
            this.averageKharidPrice.Name = "averageKharidPrice";
            this.averageKharidPrice.ReadOnly = true;
            this.averageKharidPrice.Width = 150;
            // 
            // totalKharidAverage
            // 
            dataGridViewCellStyle14.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.totalKharidAverage.DefaultCellStyle = dataGridViewCellStyle14;
            this.totalKharidAverage.HeaderText = "جمع متوسط خرید";
            this.totalKharidAverage.Name = "totalKharidAverage";
            this.totalKharidAverage.ReadOnly = true;
            this.totalKharidAverage.Width = 150;
            // 
            // soodLastKF
            // 
            dataGridViewCellStyle15.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.soodLastKF.DefaultCellStyle = dataGridViewCellStyle15;
            this.soodLastKF.HeaderText = "سود نسبت به آخرین خرید و فروش";
            this.soodLastKF.Name = "soodLastKF";
            this.soodLastKF.ReadOnly = true;
            this.soodLastKF.Width = 150;
            // 
            // mojoodiNow
            // 
            dataGridViewCellStyle16.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.mojoodiNow.DefaultCellStyle = dataGridViewCellStyle16;
            this.mojoodiNow.HeaderText = "موجودی فعلی";
            this.mojoodiNow.Name = "mojoodiNow";
            this.mojoodiNow.ReadOnly = true;
            // 
            // mojoodiToReport
            // 
            dataGridViewCellStyle17.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.mojoodiToReport.DefaultCellStyle = dataGridViewCellStyle17;
            this.mojoodiToReport.HeaderText = "موجودی تا تاریخ گزارش";
            this.mojoodiToReport.Name = "mojoodiToReport";
            this.mojoodiToReport.ReadOnly = true;
            // 
            // lastMinForooshTime
            // 
            dataGridViewCellStyle18.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastMinForooshTime.DefaultCellStyle = dataGridViewCellStyle18;
            this.lastMinForooshTime.HeaderText = "آخرین زمان تغییر حداقل قیمت فروش";
            this.lastMinForooshTime.Name = "lastMinForooshTime";
            this.lastMinForooshTime.ReadOnly = true;
            this.lastMinForooshTime.Width = 150;
            // 
            // lastEstelam
            // 
            dataGridViewCellStyle19.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastEstelam.DefaultCellStyle = dataGridViewCellStyle19;
            this.lastEstelam.HeaderText = "آخرین استعلام(مدیر)";
            this.lastEstelam.Name = "lastEstelam";
            this.lastEstelam.ReadOnly = true;
            this.lastEstelam.Width = 150;
            // 
            // lastEstelamSZ
            // 
            dataGridViewCellStyle20.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastEstelamSZ.DefaultCellStyle = dataGridViewCellStyle20;
            this.lastEstelamSZ.HeaderText = "سود نسبت به استعلام(مدیر)";
            this.lastEstelamSZ.Name = "lastEstelamSZ";
            this.lastEstelamSZ.ReadOnly = true;
            this.lastEstelamSZ.Width = 150;
            // 
            // lastEstelamDate
            // 
            dataGridViewCellStyle21.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastEstelamDate.DefaultCellStyle = dataGridViewCellStyle21;
            this.lastEstelamDate.HeaderText = "تاریخ استعلام";
            this.lastEstelamDate.Name = "lastEstelamDate";
            this.lastEstelamDate.ReadOnly = true;
            // 
            // lastEstelamMinPrice
            // 
            dataGridViewCellStyle22.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastEstelamMinPrice.DefaultCellStyle = dataGridViewCellStyle22;
            this.lastEstelamMinPrice.HeaderText = "آخرین استعلام(حداقل قیمت)";
            this.lastEstelamMinPrice.Name = "lastEstelamMinPrice";
            this.lastEstelamMinPrice.ReadOnly = true;
            this.lastEstelamMinPrice.Width = 150;
            // 
            // lastEstelamMinPriceSZ
            // 
            dataGridViewCellStyle23.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lastEstelamMinPriceSZ.DefaultCellStyle = dataGridViewCellStyle23;
            this.lastEstelamMinPriceSZ.HeaderText = "سود نسبت به استعلام(حداقل قیمت)";
            this.lastEstelamMinPriceSZ.Name = "lastEstelamMinPriceSZ";
            this.lastEstelamMinPriceSZ.ReadOnly = true;
            this.lastEstelamMinPriceSZ.Width = 150;
            // 
            // pk
            // 
            this.pk.HeaderText = "pk";
            this.pk.Name = "pk";
            this.pk.Visible = false;
            // 
            // ForooshReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1018, 722);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.grid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ForooshReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "آمار فروش کالا";
            this.Load += new System.EventHandler(this.ForooshReport_Load);
            this.Shown += new System.EventHandler(this.ForooshReport_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ForooshReport_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStripDropDownButton toolStripButton3;
        private ToolStripMenuItem باستونسودToolStripMenuItem;
        private ToolStripMenuItem بدونستونسودToolStripMenuItem;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DataGridViewTextBoxColumn serial;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn minForooshPrice;
        private DataGridViewTextBoxColumn lastPriceForooshUntilDate;
        private DataGridViewTextBoxColumn lastPriceForoosh;
        private DataGridViewTextBoxColumn forooshQuantity;
        private DataGridViewTextBoxColumn forooshTotalPrice;
        private DataGridViewTextBoxColumn lastKharidPrice;
        private DataGridViewTextBoxColumn totalPriceKharid;
        private DataGridViewTextBoxColumn averageKharidPrice;
        private DataGridViewTextBoxColumn totalKharidAverage;
        private DataGridViewTextBoxColumn soodLastKF;
        private DataGridViewTextBoxColumn mojoodiNow;
        private DataGridViewTextBoxColumn mojoodiToReport;
        private DataGridViewTextBoxColumn lastMinForooshTime;
        private DataGridViewTextBoxColumn lastEstelam;
        private DataGridViewTextBoxColumn lastEstelamSZ;
        private DataGridViewTextBoxColumn lastEstelamDate;
        private DataGridViewTextBoxColumn lastEstelamMinPrice;
        private DataGridViewTextBoxColumn lastEstelamMinPriceSZ;
        private DataGridViewTextBoxColumn pk;
    }
}
