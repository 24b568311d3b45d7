namespace Reports.SoodoZian
{
    partial class SZKalaGrid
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SZKalaGrid));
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارفروشماهانهوفصلیToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ماهانهToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.فصلیToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ماههToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارخریدماهانهوفصلیToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارفروشماهانهکالاToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.سودوزیانتمامفاکتورهاToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ریزسودوزیانToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.کاردکسمقداریریالیToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارفروشماهانهوفصلیToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ماهانهToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.فصلیToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ماههToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارخریدماهانهوفصلیToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.آمارفروشماهانهکالاToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.چهتعداداینکالارااماToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.نتToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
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
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip1.Size = new System.Drawing.Size(1018, 68);
            this.toolStrip1.TabIndex = 48;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton3.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(37, 65);
            this.toolStripButton3.Text = "چاپ";
            this.toolStripButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton3.ToolTipText = "Ctrl + P";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 68);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem,
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1,
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1,
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1,
            this.آمارفروشماهانهوفصلیToolStripMenuItem1,
            this.آمارخریدماهانهوفصلیToolStripMenuItem1,
            this.آمارفروشماهانهکالاToolStripMenuItem,
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1,
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1,
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem,
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem,
            this.سودوزیانتمامفاکتورهاToolStripMenuItem});
            this.toolStripButton2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton2.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(111, 65);
            this.toolStripButton2.Text = "سایر اطلاعات";
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem
            // 
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem.Name = "کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem";
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem.Size = new System.Drawing.Size(544, 34);
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem.Text = "کدام مشتری بیشترین خرید تعدادی این کالا را داشته (فاکتورهای فروش) ؟";
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem.Visible = false;
            this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem.Click += new System.EventHandler(this.کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem_Click);
            // 
            // لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1
            // 
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1.Name = "لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1";
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1.Text = "لیست مشتریانی که این کالا را خریده اند";
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1.Click += new System.EventHandler(this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1_Click);
            // 
            // ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1
            // 
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1.Name = "ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1";
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1.Text = "از چه کسی بیشترین خرید این کالا را داشته ایم (فاکتورهای خرید) ؟";
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1.Visible = false;
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1.Click += new System.EventHandler(this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1_Click);
            // 
            // لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1
            // 
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1.Name = "لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1";
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1.Text = "لیست کسانی که این کالا را از آنها خریده ایم";
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1.Click += new System.EventHandler(this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1_Click);
            // 
            // آمارفروشماهانهوفصلیToolStripMenuItem1
            // 
            this.آمارفروشماهانهوفصلیToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ماهانهToolStripMenuItem,
            this.فصلیToolStripMenuItem,
            this.ماههToolStripMenuItem});
            this.آمارفروشماهانهوفصلیToolStripMenuItem1.Name = "آمارفروشماهانهوفصلیToolStripMenuItem1";
            this.آمارفروشماهانهوفصلیToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.آمارفروشماهانهوفصلیToolStripMenuItem1.Text = "آمار سود ناخالص حاصله از کالا در بازهای زمانی مختلف";
            // 
            // ماهانهToolStripMenuItem
            // 
            this.ماهانهToolStripMenuItem.Name = "ماهانهToolStripMenuItem";
            this.ماهانهToolStripMenuItem.Size = new System.Drawing.Size(129, 34);
            this.ماهانهToolStripMenuItem.Text = "ماهانه";
            this.ماهانهToolStripMenuItem.Click += new System.EventHandler(this.ماهانهToolStripMenuItem_Click);
            // 
            // فصلیToolStripMenuItem
            // 
            this.فصلیToolStripMenuItem.Name = "فصلیToolStripMenuItem";
            this.فصلیToolStripMenuItem.Size = new System.Drawing.Size(129, 34);
            this.فصلیToolStripMenuItem.Text = "فصلی";
            this.فصلیToolStripMenuItem.Click += new System.EventHandler(this.فصلیToolStripMenuItem_Click);
            // 
            // ماههToolStripMenuItem
            // 
            this.ماههToolStripMenuItem.Name = "ماههToolStripMenuItem";
            this.ماههToolStripMenuItem.Size = new System.Drawing.Size(129, 34);
            this.ماههToolStripMenuItem.Text = "6 ماهه";
            this.ماههToolStripMenuItem.Click += new System.EventHandler(this.ماههToolStripMenuItem_Click);
            // 
            // آمارخریدماهانهوفصلیToolStripMenuItem1
            // 
            this.آمارخریدماهانهوفصلیToolStripMenuItem1.Name = "آمارخریدماهانهوفصلیToolStripMenuItem1";
            this.آمارخریدماهانهوفصلیToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.آمارخریدماهانهوفصلیToolStripMenuItem1.Text = "آمار خرید ماهانه کالا";
            this.آمارخریدماهانهوفصلیToolStripMenuItem1.Click += new System.EventHandler(this.آمارخریدماهانهوفصلیToolStripMenuItem1_Click);
            // 
            // آمارفروشماهانهکالاToolStripMenuItem
            // 
            this.آمارفروشماهانهکالاToolStripMenuItem.Name = "آمارفروشماهانهکالاToolStripMenuItem";
            this.آمارفروشماهانهکالاToolStripMenuItem.Size = new System.Drawing.Size(544, 34);
            this.آمارفروشماهانهکالاToolStripMenuItem.Text = "آمار فروش ماهانه کالا";
            this.آمارفروشماهانهکالاToolStripMenuItem.Click += new System.EventHandler(this.آمارفروشماهانهکالاToolStripMenuItem_Click);
            // 
            // چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1
            // 
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1.Name = "چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1";
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1.Text = "چقدر تخفیف روی این کالا داده ایم ?";
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1.Click += new System.EventHandler(this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1_Click);
            // 
            // چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1
            // 
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1.Name = "چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1";
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1.Size = new System.Drawing.Size(544, 34);
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1.Text = "چقدر تخفیف روی این کالا گرفته ایم ?";
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1.Click += new System.EventHandler(this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1_Click);
            // 
            // چهتعداداینکالاراامانتدادهایمToolStripMenuItem
            // 
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem.Name = "چهتعداداینکالاراامانتدادهایمToolStripMenuItem";
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem.Size = new System.Drawing.Size(544, 34);
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem.Text = "چه تعداد این کالا را امانت داده ایم ?";
            this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem.Click += new System.EventHandler(this.چهتعداداینکالاراامانتدادهایمToolStripMenuItem_Click);
            // 
            // چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem
            // 
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem.Name = "چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem";
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem.Size = new System.Drawing.Size(544, 34);
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem.Text = "چه تعداد این کالا را امانت گرفته ایم ?";
            this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem.Click += new System.EventHandler(this.چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem_Click);
            // 
            // سودوزیانتمامفاکتورهاToolStripMenuItem
            // 
            this.سودوزیانتمامفاکتورهاToolStripMenuItem.Name = "سودوزیانتمامفاکتورهاToolStripMenuItem";
            this.سودوزیانتمامفاکتورهاToolStripMenuItem.Size = new System.Drawing.Size(544, 34);
            this.سودوزیانتمامفاکتورهاToolStripMenuItem.Text = "سود و زیان تمام فاکتورها";
            this.سودوزیانتمامفاکتورهاToolStripMenuItem.Click += new System.EventHandler(this.سودوزیانتمامفاکتورهاToolStripMenuItem_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(6, 68);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton5.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(43, 65);
            this.toolStripButton5.Text = "اکسل";
            this.toolStripButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton5.ToolTipText = "Ctrl + E";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // grid1
            // 
            this.grid1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid1.BackgroundColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.code,
            this.name,
            this.brand,
            this.serial,
            this.sz,
            this.status,
            this.pk});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid1.DefaultCellStyle = dataGridViewCellStyle3;
            this.grid1.EnableHeadersVisualStyles = false;
            this.grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.grid1.Location = new System.Drawing.Point(0, 107);
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grid1.RowHeadersWidth = 5;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid1.Size = new System.Drawing.Size(1018, 561);
            this.grid1.TabIndex = 47;
            this.grid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid1_CellContentClick);
            this.grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid1_KeyDown);
            this.grid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid1_MouseDoubleClick);
            // 
            // code
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.code.DefaultCellStyle = dataGridViewCellStyle5;
            this.code.HeaderText = "کد کالا";
            this.code.Name = "code";
            this.code.ReadOnly = true;
            // 
            // name
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.name.DefaultCellStyle = dataGridViewCellStyle6;
            this.name.HeaderText = "نام کالا";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 320;
            // 
            // brand
            // 
            dataGridViewCellStyle7.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.brand.DefaultCellStyle = dataGridViewCellStyle7;
            this.brand.HeaderText = "برند";
            this.brand.Name = "brand";
            this.brand.ReadOnly = true;
            // 
            // serial
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.serial.DefaultCellStyle = dataGridViewCellStyle8;
            this.serial.HeaderText = "شماره فنی";
            this.serial.Name = "serial";
            this.serial.ReadOnly = true;
            this.serial.Width = 200;
            // 
            // sz
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle9.Format = "N0";
            dataGridViewCellStyle9.NullValue = null;
            this.sz.DefaultCellStyle = dataGridViewCellStyle9;
            this.sz.HeaderText = "سود/زیان ناخالص";
            this.sz.Name = "sz";
            this.sz.ReadOnly = true;
            this.sz.Width = 170;
            // 
            // status
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.status.DefaultCellStyle = dataGridViewCellStyle10;
            this.status.HeaderText = "سود یا زیان";
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Width = 115;
            // 
            // pk
            // 
            this.pk.HeaderText = "Column1";
            this.pk.Name = "pk";
            this.pk.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusStrip1.BackgroundImage")));
            this.statusStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 699);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1018, 23);
            this.statusStrip1.TabIndex = 49;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(200, 17);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ریزسودوزیانToolStripMenuItem1,
            this.کاردکسمقداریریالیToolStripMenuItem,
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem,
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem,
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem,
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem,
            this.آمارفروشماهانهوفصلیToolStripMenuItem,
            this.آمارخریدماهانهوفصلیToolStripMenuItem,
            this.آمارفروشماهانهکالاToolStripMenuItem1,
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem,
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem,
            this.چهتعداداینکالارااماToolStripMenuItem,
            this.نتToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.contextMenuStrip1.Size = new System.Drawing.Size(539, 446);
            // 
            // ریزسودوزیانToolStripMenuItem1
            // 
            this.ریزسودوزیانToolStripMenuItem1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.ریزسودوزیانToolStripMenuItem1.Name = "ریزسودوزیانToolStripMenuItem1";
            this.ریزسودوزیانToolStripMenuItem1.Size = new System.Drawing.Size(538, 34);
            this.ریزسودوزیانToolStripMenuItem1.Text = "ریز سود و زیان";
            this.ریزسودوزیانToolStripMenuItem1.Click += new System.EventHandler(this.ریزسودوزیانToolStripMenuItem1_Click);
            // 
            // کاردکسمقداریریالیToolStripMenuItem
            // 
            this.کاردکسمقداریریالیToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.کاردکسمقداریریالیToolStripMenuItem.Name = "کاردکسمقداریریالیToolStripMenuItem";
            this.کاردکسمقداریریالیToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.کاردکسمقداریریالیToolStripMenuItem.Text = "کاردکس مقداری ریالی";
            this.کاردکسمقداریریالیToolStripMenuItem.Click += new System.EventHandler(this.کاردکسمقداریریالیToolStripMenuItem_Click);
            // 
            // کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem
            // 
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem.Name = "کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem";
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem.Text = "کدام مشتری بیشترین خرید تعدادی این کالا را داشته (فاکتورهای فروش) ؟";
            this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem.Click += new System.EventHandler(this.کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem_Click);
            // 
            // لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem
            // 
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem.Name = "لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem";
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem.Text = "لیست مشتریانی که این کالا را خریده اند";
            this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem.Click += new System.EventHandler(this.لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem_Click);
            // 
            // ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem
            // 
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem.Name = "ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem";
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem.Text = "از چه کسی بیشترین خرید این کالا را داشته ایم (فاکتورهای خرید) ؟";
            this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem.Click += new System.EventHandler(this.ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem_Click);
            // 
            // لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem
            // 
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem.Name = "لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem";
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem.Text = "لیست کسانی که این کالا را از آنها خریده ایم";
            this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem.Click += new System.EventHandler(this.لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem_Click);
            // 
            // آمارفروشماهانهوفصلیToolStripMenuItem
            // 
            this.آمارفروشماهانهوفصلیToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ماهانهToolStripMenuItem1,
            this.فصلیToolStripMenuItem1,
            this.ماههToolStripMenuItem1});
            this.آمارفروشماهانهوفصلیToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.آمارفروشماهانهوفصلیToolStripMenuItem.Name = "آمارفروشماهانهوفصلیToolStripMenuItem";
            this.آمارفروشماهانهوفصلیToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.آمارفروشماهانهوفصلیToolStripMenuItem.Text = "آمار سود ناخالص حاصله از کالا در بازهای زمانی مختلف";
            // 
            // ماهانهToolStripMenuItem1
            // 
            this.ماهانهToolStripMenuItem1.Name = "ماهانهToolStripMenuItem1";
            this.ماهانهToolStripMenuItem1.Size = new System.Drawing.Size(129, 34);
            this.ماهانهToolStripMenuItem1.Text = "ماهانه";
            this.ماهانهToolStripMenuItem1.Click += new System.EventHandler(this.ماهانهToolStripMenuItem1_Click);
            // 
            // فصلیToolStripMenuItem1
            // 
            this.فصلیToolStripMenuItem1.Name = "فصلیToolStripMenuItem1";
            this.فصلیToolStripMenuItem1.Size = new System.Drawing.Size(129, 34);
            this.فصلیToolStripMenuItem1.Text = "فصلی";
            this.فصلیToolStripMenuItem1.Click += new System.EventHandler(this.فصلیToolStripMenuItem1_Click);
            // 
            // ماههToolStripMenuItem1
            // 
            this.ماههToolStripMenuItem1.Name = "ماههToolStripMenuItem1";
            this.ماههToolStripMenuItem1.Size = new System.Drawing.Size(129, 34);
            this.ماههToolStripMenuItem1.Text = "6 ماهه";
            this.ماههToolStripMenuItem1.Click += new System.EventHandler(this.ماههToolStripMenuItem1_Click);
            // 
            // آمارخریدماهانهوفصلیToolStripMenuItem
            // 
            this.آمارخریدماهانهوفصلیToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.آمارخریدماهانهوفصلیToolStripMenuItem.Name = "آمارخریدماهانهوفصلیToolStripMenuItem";
            this.آمارخریدماهانهوفصلیToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.آمارخریدماهانهوفصلیToolStripMenuItem.Text = "آمار خرید ماهانه کالا";
            // 
            // آمارفروشماهانهکالاToolStripMenuItem1
            // 
            this.آمارفروشماهانهکالاToolStripMenuItem1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.آمارفروشماهانهکالاToolStripMenuItem1.Name = "آمارفروشماهانهکالاToolStripMenuItem1";
            this.آمارفروشماهانهکالاToolStripMenuItem1.Size = new System.Drawing.Size(538, 34);
            this.آمارفروشماهانهکالاToolStripMenuItem1.Text = "آمار فروش ماهانه کالا";
            this.آمارفروشماهانهکالاToolStripMenuItem1.Click += new System.EventHandler(this.آمارفروشماهانهکالاToolStripMenuItem1_Click);
            // 
            // چقدرتخفیفرویاینکالادادهایمToolStripMenuItem
            // 
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem.Name = "چقدرتخفیفرویاینکالادادهایمToolStripMenuItem";
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem.Text = "چقدر تخفیف روی این کالا داده ایم ?";
            this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem.Click += new System.EventHandler(this.چقدرتخفیفرویاینکالادادهایمToolStripMenuItem_Click);
            // 
            // چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem
            // 
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem.Name = "چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem";
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem.Text = "چقدر تخفیف روی این کالا گرفته ایم ?";
            this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem.Click += new System.EventHandler(this.چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem_Click);
            // 
            // چهتعداداینکالارااماToolStripMenuItem
            // 
            this.چهتعداداینکالارااماToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.چهتعداداینکالارااماToolStripMenuItem.Name = "چهتعداداینکالارااماToolStripMenuItem";
            this.چهتعداداینکالارااماToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.چهتعداداینکالارااماToolStripMenuItem.Text = "چه تعداد این کالا را امانت داده ایم ?";
            this.چهتعداداینکالارااماToolStripMenuItem.Click += new System.EventHandler(this.چهتعداداینکالارااماToolStripMenuItem_Click);
            // 
            // نتToolStripMenuItem
            // 
            this.نتToolStripMenuItem.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.نتToolStripMenuItem.Name = "نتToolStripMenuItem";
            this.نتToolStripMenuItem.Size = new System.Drawing.Size(538, 34);
            this.نتToolStripMenuItem.Text = "چه تعداد این کالا را امانت گرفته ایم ?";
            this.نتToolStripMenuItem.Click += new System.EventHandler(this.نتToolStripMenuItem_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.BackColor = System.Drawing.Color.Gainsboro;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 671);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label2.Size = new System.Drawing.Size(260, 28);
            this.label2.TabIndex = 65;
            this.label2.Text = "0";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(266, 671);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(172, 28);
            this.label1.TabIndex = 64;
            this.label1.Text = "جمع سود/زیان ناخالص";
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.Color.White;
            this.textBox4.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.textBox4.Location = new System.Drawing.Point(616, 74);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(327, 27);
            this.textBox4.TabIndex = 66;
            this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            this.textBox4.Enter += new System.EventHandler(this.textBox4_Enter);
            this.textBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox4_KeyDown);
            this.textBox4.Leave += new System.EventHandler(this.textBox4_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(949, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 29);
            this.label5.TabIndex = 67;
            this.label5.Text = "جستجو";
            // 
            // SZKalaGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1018, 722);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.grid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SZKalaGrid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "سود و زیان ناخالص کالاها";
            this.Load += new System.EventHandler(this.SZKalaGrid_Load);
            this.Shown += new System.EventHandler(this.SZKalaGrid_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SZKalaGrid_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چهتعداداینکالارااماToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem نتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem آمارفروشماهانهوفصلیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem آمارخریدماهانهوفصلیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چقدرتخفیفرویاینکالادادهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem آمارفروشماهانهوفصلیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem آمارخریدماهانهوفصلیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem چهتعداداینکالاراامانتدادهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ماهانهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فصلیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ماههToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem آمارفروشماهانهکالاToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripMenuItem ماهانهToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem فصلیToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ماههToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem آمارفروشماهانهکالاToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripMenuItem ریزسودوزیانToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem کاردکسمقداریریالیToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem سودوزیانتمامفاکتورهاToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn brand;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn sz;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
    }
}
