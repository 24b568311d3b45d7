using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Hesabdari
{
    partial class SanadHesabdari
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new ToolStrip();
            this.grid1 = new DataGridViewX();
            this.grid2 = new DataGridViewX();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.nTextBox1 = new NumericTextBox.NTextBox();
            this.comboBox1 = new ComboBox();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.calendar2 = new WindowsFormsControlLibrary1.Calendar();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.label11 = new Label();
            Panel header = new Panel();
            Panel bottom = new Panel();
            this.SuspendLayout();

            // Toolbar
            this.toolStripButton1 = Button("جدید", this.toolStripButton1_Click);
            Separator();
            this.toolStripButton3 = new ToolStripSplitButton("حذف سند");
            this.toolStripButton3.ButtonClick += new EventHandler(this.toolStripButton3_ButtonClick);
            Item(this.toolStripButton3.DropDownItems, "حذف پیشرفته", this.حذفپیشرToolStripMenuItem_Click);
            this.toolStrip1.Items.Add(this.toolStripButton3);
            this.toolStripButton2 = Button("درج سطر", this.toolStripButton2_Click);
            this.toolStripButton6 = Button("حذف سطر", this.toolStripButton6_Click);
            this.toolStripButton25 = Button("سطر بالا", this.toolStripButton25_Click);
            this.toolStripButton26 = Button("سطر پائین", this.toolStripButton26_Click);
            this.toolStripButton17 = Button("کپی شرح", this.toolStripButton17_Click);
            this.toolStripButton18 = Button("چسباندن شرح", this.toolStripButton18_Click);
            Separator();
            this.toolStripButton16 = Button("کپی سند", this.toolStripButton16_Click);
            this.toolStripButton21 = Button("کپی آرتیکل", this.toolStripButton21_Click);
            this.toolStripButton20 = Button("بازیابی اسناد حذف شده", this.toolStripButton20_Click);
            this.toolStripButton22 = Button("جستجو", this.toolStripButton22_Click);
            this.toolStripButton14 = Button("تغییر کلمه", this.toolStripButton14_Click);
            this.toolStripButton24 = Button("تصاویر", this.toolStripButton24_Click);
            this.toolStripButton30 = Button("شناور", this.toolStripButton30_Click);
            this.toolStripButton11 = Button("اکسل", this.toolStripButton11_Click);
            this.toolStripButton13 = Button("تنظیمات", this.toolStripButton13_Click);
            ToolStripDropDownButton print = new ToolStripDropDownButton("چاپ");
            this.Print1Btn = Item(print.DropDownItems, "چاپ فرم 1", this.چاپToolStripMenuItem_Click_1);
            Item(print.DropDownItems, "شخصی سازی فرم 1", this.شخصیسازیToolStripMenuItem1_Click);
            Item(print.DropDownItems, "چاپ فرم 2", this.چاپToolStripMenuItem1_Click);
            Item(print.DropDownItems, "شخصی سازی فرم 2", this.شخصیسازیToolStripMenuItem2_Click);
            this.toolStrip1.Items.Insert(0, print);

            // The voucher list filters, by status and by the voucher type (SanadType code) each lists.
            ToolStripDropDownButton filter = new ToolStripDropDownButton("فیلتر اسناد");
            ToolStripItemCollection f = filter.DropDownItems;
            Item(f, "تمام اسناد", this.تماماسنادToolStripMenuItem_Click);
            Item(f, "پیش نویس دستی", this.پیشنویسدستیToolStripMenuItem_Click);
            Item(f, "بررسی شده دستی", this.بررسیشدهدستیToolStripMenuItem_Click);
            Item(f, "قطعی دستی", this.قطعیدستیToolStripMenuItem_Click);
            Item(f, "اسناد حسابداری دستی غیر تراز", this.اسنادحسابداریدستیغیرترازToolStripMenuItem_Click);
            Item(f, "تمام اسناد غیر تراز", this.تماماسنادغیرترازToolStripMenuItem_Click);
            Item(f, "تمام سیستمی ها", this.تمامسیستمیهاToolStripMenuItem_Click);
            Item(f, "سند افتتاحیه", this.سندافتتاحیهToolStripMenuItem_Click);
            Item(f, "بستن حساب های موقت", this.بستنحسابهایموقتToolStripMenuItem_Click);
            Item(f, "ثبت سریع حساب", this.ثبتسریعحسابToolStripMenuItem_Click);
            Item(f, "اسناد نوع 56", this.toolStripMenuItem1_Click);
            ToolStripItemCollection g = Item(f, "فروش", this.فروشToolStripMenuItem_Click).DropDownItems;
            Item(g, "فروش", this.فروشToolStripMenuItem1_Click);
            Item(g, "تخفیفات فروش روی هر سطر", this.تخفیفاتفروشرویهرسطرToolStripMenuItem1_Click);
            Item(g, "تخفیفات فروش روی کل فاکتور", this.تخفیفاتفروشرویکلفاکتورToolStripMenuItem1_Click);
            Item(g, "ارزش افزوده روی هر سطر", this.ارزشافزودهرویهرسطرToolStripMenuItem_Click);
            Item(g, "ارزش افزوده روی کل فاکتور", this.ارزشافزودهرویکلفاکتورToolStripMenuItem_Click);
            Item(g, "هزینه روی کل فاکتور", this.هزینهرویکلفاکتورToolStripMenuItem_Click);
            Item(g, "هزینه حمل روی کل فاکتور", this.هزینهحملرویکلفاکتورToolStripMenuItem_Click);
            Item(g, "هزینه سرویس روی کل فاکتور", this.هزینهسرویسرویکلفاکتورToolStripMenuItem_Click);
            g = Item(f, "خرید", null).DropDownItems;
            Item(g, "خرید", this.خریدToolStripMenuItem1_Click);
            Item(g, "تخفیفات خرید روی هر سطر", this.تخفیفاتخریدرویهرسطرToolStripMenuItem1_Click);
            Item(g, "تخفیفات خرید روی کل فاکتور", this.تخفیفاتخریدرویکلفاکتورToolStripMenuItem1_Click);
            Item(g, "ارزش افزوده روی هر سطر", this.ارزشافزودهرویهرسطرToolStripMenuItem1_Click);
            Item(g, "ارزش افزوده روی کل فاکتور", this.ارزشافزودهرویکلفاکتورToolStripMenuItem1_Click);
            Item(g, "هزینه روی کل فاکتور", this.هزینهرویکلفاکتورToolStripMenuItem1_Click);
            g = Item(f, "برگشت از فروش", null).DropDownItems;
            Item(g, "برگشت از فروش", this.برگشتازفروشToolStripMenuItem1_Click);
            Item(g, "تخفیفات برگشت از فروش روی هر سطر", this.تخفیفاتبرگشتازفروشروزهرسطرToolStripMenuItem_Click);
            Item(g, "تخفیفات برگشت از فروش روی کل فاکتور", this.تخفیفاتبرگشتازفروشرویکلفاکتورToolStripMenuItem1_Click);
            Item(g, "ارزش افزوده روی هر سطر", this.ارزشافزودهرویهرسطرToolStripMenuItem3_Click);
            Item(g, "ارزش افزوده روی کل فاکتور", this.ارزشافزودهرویکلفاکتورToolStripMenuItem3_Click);
            Item(g, "هزینه روی کل فاکتور", this.هزینهرویکلفاکتورToolStripMenuItem2_Click);
            g = Item(f, "برگشت از خرید", null).DropDownItems;
            Item(g, "برگشت از خرید", this.برگشتازخریدToolStripMenuItem1_Click);
            Item(g, "تخفیفات برگشت از خرید روی هر سطر", this.تخفیفاتبرگشتازخریدرویهرسطرToolStripMenuItem1_Click);
            Item(g, "تخفیفات برگشت از خرید روی کل فاکتور", this.تخفیفاتبرگشتازخریدرویکلفاکتورToolStripMenuItem1_Click);
            Item(g, "ارزش افزوده روی هر سطر", this.ارزشافزودهرویهرسطرToolStripMenuItem2_Click);
            Item(g, "ارزش افزوده روی کل فاکتور", this.ارزشافزودهرویکلفاکتورToolStripMenuItem2_Click);
            Item(g, "هزینه روی کل فاکتور", this.هزینهرویکلفاکتورToolStripMenuItem3_Click);
            g = Item(f, "امانی", null).DropDownItems;
            Item(g, "دریافت کالای امانی", this.دریافتکالایامانیToolStripMenuItem_Click);
            Item(g, "پرداخت کالای امانی", this.پرداختکالایامانیToolStripMenuItem_Click);
            Item(g, "هزینه روی کل فاکتور دریافت امانی", this.هزینهرویکلفاکتوردریافتامانیToolStripMenuItem_Click);
            Item(g, "هزینه روی کل فاکتور پرداخت امانی", this.هزینهرویکلفاکتورپرداختامانیToolStripMenuItem_Click);
            g = Item(f, "دریافت", null).DropDownItems;
            Item(g, "نقدی", this.نقدیToolStripMenuItem_Click);
            Item(g, "بانک", this.بانکToolStripMenuItem_Click);
            Item(g, "دریافت چک مشتری", this.دریافتچکمشتریToolStripMenuItem_Click);
            Item(g, "تخفیف", this.تخفیفToolStripMenuItem_Click);
            Item(g, "دریافت حساب", this.دریافتحسابToolStripMenuItem_Click);
            g = Item(f, "پرداخت", null).DropDownItems;
            Item(g, "نقدی", this.نقدیToolStripMenuItem1_Click);
            Item(g, "بانک", this.بانکToolStripMenuItem1_Click);
            Item(g, "پرداخت چک مشتری", this.پرداختچکمشتریToolStripMenuItem_Click);
            Item(g, "پرداخت چک خودمان", this.پرداختچکخودمانToolStripMenuItem_Click);
            Item(g, "تخفیف", this.تخفیفToolStripMenuItem1_Click);
            Item(g, "پرداخت حساب", this.پرداختحسابToolStripMenuItem_Click);
            g = Item(f, "چک", null).DropDownItems;
            Item(g, "به حساب گذاشتن چک", this.بهحسابگذاشتنچکToolStripMenuItem_Click);
            Item(g, "نقد کردن چک مشتری", this.نقدکردنچکمشتریToolStripMenuItem_Click);
            Item(g, "نقد کردن چک خودمان", this.نقدکردنچکخودمانToolStripMenuItem_Click);
            Item(g, "وصول چک مشتری", this.وصولچکمشتریToolStripMenuItem_Click);
            Item(g, "وصول چک خودمان", this.وصولچکخودمانToolStripMenuItem_Click);
            Item(g, "برگشت چک مشتری", this.برگشتچکمشتریToolStripMenuItem_Click);
            Item(g, "برگشت چک خودمان", this.برگشتچکخودمانToolStripMenuItem_Click);
            g = Item(f, "خزانه داری", null).DropDownItems;
            Item(g, "اسناد هزینه خزانه داری", this.اسنادهزینهخزانهداریToolStripMenuItem_Click);
            Item(g, "واریز سود بانکی", this.واریزسودبانکیToolStripMenuItem_Click);
            g = Item(f, "انبار", null).DropDownItems;
            Item(g, "انتقال بین انبار", this.انتقالبینانبارToolStripMenuItem_Click);
            Item(g, "رسید انبار", this.رسیدانبارToolStripMenuItem_Click);
            Item(g, "حواله انبار", this.حوالهانبارToolStripMenuItem_Click);
            Item(g, "بهای تمام شده", this.بهایتمامشدهToolStripMenuItem_Click);
            Item(g, "اسناد هزینه ضایعات", this.اسنادهزینهضایعاتToolStripMenuItem_Click);
            Item(g, "تولید", this.تولیدToolStripMenuItem_Click);
            g = Item(f, "تعمیرگاه", null).DropDownItems;
            Item(g, "اجرت تکنسین تعمیرگاه خودرو", this.اجرتتکنسینتعمیرگاهخودروToolStripMenuItem_Click);
            Item(g, "برگشت خدمات تعمیرگاه", this.برگشتخدماتتعمیرگاهToolStripMenuItem_Click);
            Item(g, "اجرت تکنسین برگشت خدمات تعمیرگاه خودرو", this.اجرتتکنسینبرگشتخدماتتعمیرگاهخودروToolStripMenuItem_Click);
            Item(g, "تخفیفات طرح تعمیرگاه خودرو", this.تخفیفاتطرحتعمیرگاهخودروToolStripMenuItem_Click);
            Item(g, "پورسانت ویزیتور", this.پورسانتویزیتورToolStripMenuItem_Click);
            this.toolStrip1.Items.Insert(0, filter);
            this.toolStrip1.Dock = DockStyle.Top;

            // Header: number, status, description, date, mabna, the search and the save/cancel buttons.
            header.Dock = DockStyle.Top;
            header.Height = 96;
            Caption(header, "شماره سند", 880, 8);
            this.nTextBox1.Location = new Point(770, 8);
            this.nTextBox1.Size = new Size(100, 22);
            this.nTextBox1.Enter += new EventHandler(this.nTextBox1_Enter);
            this.nTextBox1.Leave += new EventHandler(this.nTextBox1_Leave);
            this.nTextBox1.KeyDown += new KeyEventHandler(this.nTextBox1_KeyDown);
            this.nTextBox1.KeyPress += new KeyPressEventHandler(this.nTextBox1_KeyPress);
            this.buttonX2 = HeaderButton(header, "شماره جدید", 680, 8, this.buttonX2_Click);
            Caption(header, "وضعیت", 600, 8);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] { "غیر تراز", "پیش نویس", "بررسی شده", "قطعی" });
            this.comboBox1.Location = new Point(470, 8);
            this.comboBox1.Size = new Size(120, 22);
            this.comboBox1.Enter += new EventHandler(this.comboBox1_Enter);
            this.comboBox1.Leave += new EventHandler(this.comboBox1_Leave);
            this.comboBox1.KeyDown += new KeyEventHandler(this.comboBox1_KeyDown);
            Caption(header, "مبنا", 400, 8);
            this.label11.Location = new Point(320, 8);
            this.label11.Size = new Size(70, 22);
            Caption(header, "شرح", 880, 38);
            this.textBox1.Location = new Point(470, 38);
            this.textBox1.Size = new Size(400, 22);
            this.textBox1.Enter += new EventHandler(this.textBox1_Enter);
            this.textBox1.Leave += new EventHandler(this.textBox1_Leave);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            Caption(header, "تاریخ", 400, 44);
            this.calendar2.Location = new Point(285, 40);
            this.calendar2.KeyDown += new KeyEventHandler(this.calendar2_KeyDown);
            this.calendar2.KeyPress += new KeyPressEventHandler(this.calendar2_KeyPress);
            this.calendar2.Leave += new EventHandler(this.calendar2_Leave);
            this.buttonX1 = HeaderButton(header, "ثبت (F2)", 880, 66, this.buttonX1_Click);
            this.buttonX1.Visible = false;
            this.buttonX3 = HeaderButton(header, "انصراف", 790, 66, this.buttonX3_Click);
            this.buttonX3.Visible = false;
            this.buttonX5 = HeaderButton(header, "لیست اسناد (F11)", 680, 66, this.buttonX5_Click);
            this.radioButton1.Text = "شماره سند";
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(170, 8);
            this.radioButton1.Size = new Size(100, 22);
            this.radioButton1.Enter += new EventHandler(this.radioButton1_Enter);
            this.radioButton1.KeyDown += new KeyEventHandler(this.radioButton1_KeyDown);
            this.radioButton2.Text = "شماره مبنا";
            this.radioButton2.Location = new Point(60, 8);
            this.radioButton2.Size = new Size(100, 22);
            this.radioButton2.Enter += new EventHandler(this.radioButton2_Enter);
            this.radioButton2.KeyDown += new KeyEventHandler(this.radioButton2_KeyDown);
            this.textBox2.Location = new Point(90, 38);
            this.textBox2.Size = new Size(180, 22);
            this.textBox2.Enter += new EventHandler(this.textBox2_Enter);
            this.textBox2.Leave += new EventHandler(this.textBox2_Leave);
            this.textBox2.KeyDown += new KeyEventHandler(this.textBox2_KeyDown);
            this.buttonX4 = HeaderButton(header, "جستجو", 10, 38, this.buttonX4_Click);
            header.Controls.AddRange(new Control[] { this.nTextBox1, this.comboBox1, this.label11, this.textBox1, this.calendar2, this.radioButton1, this.radioButton2, this.textBox2 });

            // Bottom: the names of the current line's accounts and the voucher's totals.
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 56;
            this.LKol = Caption(bottom, string.Empty, 700, 4, 220);
            this.LMoeen = Caption(bottom, string.Empty, 470, 4, 220);
            this.LTafsili1 = Caption(bottom, string.Empty, 240, 4, 220);
            this.LTafsili2 = Caption(bottom, string.Empty, 700, 28, 220);
            this.LTafsili3 = Caption(bottom, string.Empty, 470, 28, 220);
            this.LTafsili4 = Caption(bottom, string.Empty, 240, 28, 220);
            this.LTafsili4.VisibleChanged += new EventHandler(this.LTafsili4_VisibleChanged);
            Caption(bottom, "جمع بدهکار", 150, 4, 80);
            this.totalBedLBL = Caption(bottom, "0", 10, 4, 130);
            Caption(bottom, "جمع بستانکار", 150, 28, 80);
            this.totalBesLBL = Caption(bottom, "0", 10, 28, 130);

            // grid1: the voucher's lines. Value holds the account code and Tag its pk; the amounts keep their raw digits in Tag.
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft = RightToLeft.Yes;
            this.grid1.Columns.Add(Column("radif", "ردیف", 40, true));
            foreach (string level in new string[] { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" })
                this.grid1.Columns.Add(Column(level, level == "kol" ? "کل" : level == "moeen" ? "معین" : "تفصیلی " + level.Substring(7), 70, false));
            this.grid1.Columns.Add(Column("description", "شرح", 250, false));
            this.grid1.Columns.Add(Column("bedehkar", "بدهکار", 110, false));
            this.grid1.Columns.Add(Column("bestankar", "بستانکار", 110, false));
            DataGridViewButtonColumn shenavar = new DataGridViewButtonColumn();
            shenavar.Name = "shenavar";
            shenavar.HeaderText = "شناور";
            shenavar.Text = "...";
            shenavar.UseColumnTextForButtonValue = true;
            shenavar.Width = 50;
            this.grid1.Columns.Add(shenavar);
            foreach (string hidden in new string[] { "shenavarText", "atf", "pk", "edit" })
            {
                DataGridViewColumn c = Column(hidden, hidden, 50, false);
                c.Visible = false;
                this.grid1.Columns.Add(c);
            }
            this.grid1.ContextMenuStrip = this.contextMenuStrip2;
            Item(this.contextMenuStrip2.Items, "حذف سطر", this.حذفسطرToolStripMenuItem_Click);
            Item(this.contextMenuStrip2.Items, "حذف شناور این سطر", this.حذفشناوراینسطرToolStripMenuItem_Click);
            Item(this.contextMenuStrip2.Items, "جابجایی مبلغ بدهکار و بستانکار", this.جابجاییمبلغبدهکاروبستانکارToolStripMenuItem_Click);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            this.grid1.CellClick += new DataGridViewCellEventHandler(this.grid1_CellClick);
            this.grid1.CellContentClick += new DataGridViewCellEventHandler(this.grid1_CellContentClick);
            this.grid1.CellEnter += new DataGridViewCellEventHandler(this.grid1_CellEnter);
            this.grid1.CellMouseClick += new DataGridViewCellMouseEventHandler(this.grid1_CellMouseClick);
            this.grid1.CellValidated += new DataGridViewCellEventHandler(this.grid1_CellValidated);
            this.grid1.CellValueChanged += new DataGridViewCellEventHandler(this.grid1_CellValueChanged);
            this.grid1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grid1_ColumnHeaderMouseClick);
            this.grid1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.grid1_EditingControlShowing);
            this.grid1.KeyDown += new KeyEventHandler(this.grid1_KeyDown);
            this.grid1.KeyUp += new KeyEventHandler(this.grid1_KeyUp);
            this.grid1.RowEnter += new DataGridViewCellEventHandler(this.grid1_RowEnter);
            this.grid1.RowLeave += new DataGridViewCellEventHandler(this.grid1_RowLeave);
            this.grid1.RowsAdded += new DataGridViewRowsAddedEventHandler(this.grid1_RowsAdded);

            // grid2: the voucher list; pk1 is the shHeader pk, hesabdariCode the number getInfo loads by.
            this.grid2.Dock = DockStyle.Right;
            this.grid2.Width = 380;
            this.grid2.Name = "grid2";
            this.grid2.RightToLeft = RightToLeft.Yes;
            this.grid2.ReadOnly = true;
            this.grid2.AllowUserToAddRows = false;
            this.grid2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            DataGridViewColumn pk1 = Column("pk1", "pk1", 40, true);
            pk1.Visible = false;
            this.grid2.Columns.Add(pk1);
            this.grid2.Columns.Add(Column("hesabdariCode", "شماره", 55, true));
            this.grid2.Columns.Add(Column("mabna", "مبنا", 45, true));
            this.grid2.Columns.Add(Column("date", "تاریخ", 75, true));
            this.grid2.Columns.Add(Column("type", "نوع", 90, true));
            this.grid2.Columns.Add(Column("description", "شرح", 150, true));
            this.grid2.ContextMenuStrip = this.contextMenuStrip1;
            Item(this.contextMenuStrip1.Items, "حذف سند", this.حذفToolStripMenuItem_Click);
            this.grid2.CellMouseClick += new DataGridViewCellMouseEventHandler(this.grid2_CellMouseClick);
            this.grid2.KeyDown += new KeyEventHandler(this.grid2_KeyDown);
            this.grid2.KeyUp += new KeyEventHandler(this.grid2_KeyUp);
            this.grid2.MouseUp += new MouseEventHandler(this.grid2_MouseUp);

            this.ClientSize = new Size(1200, 640);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.grid2);
            this.Controls.Add(bottom);
            this.Controls.Add(header);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "SanadHesabdari";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "سند حسابداری";
            this.Activated += new EventHandler(this.SanadHesabdari_Activated);
            this.KeyDown += new KeyEventHandler(this.SanadHesabdari_KeyDown);
            this.KeyUp += new KeyEventHandler(this.SanadHesabdari_KeyUp);
            this.SizeChanged += new EventHandler(this.SanadHesabdari_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        ToolStripButton Button(string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Click += click;
            this.toolStrip1.Items.Add(button);
            return button;
        }

        void Separator()
        {
            this.toolStrip1.Items.Add(new ToolStripSeparator());
        }

        static ToolStripMenuItem Item(ToolStripItemCollection parent, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (click != null)
                item.Click += click;
            parent.Add(item);
            return item;
        }

        static Label Caption(Control parent, string text, int x, int y, int width = 80)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(x, y);
            label.Size = new Size(width, 22);
            parent.Controls.Add(label);
            return label;
        }

        static ButtonX HeaderButton(Control parent, string text, int x, int y, EventHandler click)
        {
            ButtonX button = new ButtonX();
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(x < 100 ? 70 : 85, 26);
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        static DataGridViewColumn Column(string name, string header, int width, bool readOnly)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            column.HeaderText = header;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return column;
        }

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripSplitButton toolStripButton3;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton11;
        private ToolStripButton toolStripButton13;
        private ToolStripButton toolStripButton14;
        private ToolStripButton toolStripButton16;
        private ToolStripButton toolStripButton17;
        private ToolStripButton toolStripButton18;
        private ToolStripButton toolStripButton20;
        private ToolStripButton toolStripButton21;
        private ToolStripButton toolStripButton22;
        private ToolStripButton toolStripButton24;
        private ToolStripButton toolStripButton25;
        private ToolStripButton toolStripButton26;
        private ToolStripButton toolStripButton30;
        private ToolStripMenuItem Print1Btn;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;
        private DataGridViewX grid1;
        private DataGridViewX grid2;
        private NumericTextBox.NTextBox nTextBox1;
        private ComboBox comboBox1;
        private TextBox textBox1;
        private TextBox textBox2;
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private ButtonX buttonX1;
        private ButtonX buttonX2;
        private ButtonX buttonX3;
        private ButtonX buttonX4;
        private ButtonX buttonX5;
        private Label label11;
        private Label LKol;
        private Label LMoeen;
        private Label LTafsili1;
        private Label LTafsili2;
        private Label LTafsili3;
        private Label LTafsili4;
        private Label totalBedLBL;
        private Label totalBesLBL;
    }
}
