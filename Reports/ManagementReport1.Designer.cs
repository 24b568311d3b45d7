using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Reports
{
    // The designer part of ManagementReport1: its ~350 control fields are declared in ManagementReport1.cs.
    public partial class ManagementReport1
    {
        private void InitializeComponent()
        {
            components = new Container();
            // Each control field is made with its own type and named after its field.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.GetValue(this) == null && typeof(IComponent).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    object item = Activator.CreateInstance(field.FieldType);
                    field.SetValue(this, item);
                    PropertyInfo name = field.FieldType.GetProperty("Name");
                    if (name != null && name.CanWrite)
                    {
                        name.SetValue(item, field.Name);
                    }
                }
            }
            SuspendLayout();
            radListView1.Dock = DockStyle.Right;
            radListView1.Width = 130;
            radListView1.Items.Add(new Telerik.WinControls.UI.ListViewDataItem { Text = "نمای کلی", Tag = "totalView" });
            radListView1.Items.Add(new Telerik.WinControls.UI.ListViewDataItem { Text = "خرید و فروش", Tag = "kf" });
            radListView1.Items.Add(new Telerik.WinControls.UI.ListViewDataItem { Text = "ویزیتورها", Tag = "crm" });
            radListView1.SelectedItemChanged += radListView1_SelectedItemChanged;
            tabControl1.Dock = DockStyle.Fill;
            statusStrip1.Items.Add(progressBar1);
            progressBar1.Visible = false;

            // Totals: the tiles in panelEx7, below the range and its buttons.
            buttonX3.Text = "ساعت";
            buttonX1.Text = "ساعت";
            buttonX2.Text = "بروزرسانی";
            buttonX3.Click += buttonX3_Click;
            buttonX1.Click += buttonX1_Click;
            buttonX2.Click += buttonX2_Click;
            panelEx7.Dock = DockStyle.Fill;
            panelEx7.AutoScroll = true;
            AddTab(tabControl1, totalView, tabControlPanel1, "نمای کلی", panelEx7, Flow(Caption("از تاریخ"), calendar1, buttonX3, Caption("تا تاریخ"), calendar2, buttonX1, buttonX2));

            // Purchases and sales: filters, the list in grid1 with its menu, and the totals.
            buttonX4.Text = "نمایش";
            buttonX4.Click += buttonX4_Click;
            checkBox4.CheckedChanged += checkBox4_CheckedChanged;
            checkBox5.CheckedChanged += checkBox5_CheckedChanged;
            foreach (CheckBox box in new[] { checkBox1, checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8, checkBox9, checkBox10, checkBox11, checkBox12, checkBox13, checkBox14, checkBox15 })
            {
                box.AutoSize = true;
                box.Text = box.Name;
            }
            checkBox1.Text = "تخفیف ردیف";
            checkBox2.Text = "تخفیف فاکتور";
            checkBox3.Text = "ارزش افزوده";
            checkBox4.Text = "کالا";
            checkBox5.Text = "خدمات";
            checkBox6.Text = "پیش فاکتور فروش";
            checkBox7.Text = "دریافت امانی";
            checkBox8.Text = "خرید";
            checkBox9.Text = "فروش";
            checkBox10.Text = "فاکتور تعمیرگاه";
            checkBox11.Text = "صندوق";
            checkBox12.Text = "برگشت از خرید";
            checkBox13.Text = "برگشت از فروش";
            checkBox14.Text = "برگشت خدمات";
            radioButton4.Text = "فاکتور";
            radioButton5.Text = "ردیف";
            radioButton4.Checked = true;
            Panel filters = Flow(comboBoxPublic1, comboBoxPublic2, comboBoxPublic3, comboBoxPublic4, comboBoxPublic5, comboBoxPublic6, comboBoxPublic7, comboBoxPublic8, comboBoxPublic9,
                comboBoxPublic10, comboBoxPublic11, comboBoxPublic12, comboBoxPublic13, comboBoxPublic14, comboBoxPublic15, comboBoxPublic16, checkBox1, checkBox2, checkBox3, checkBox4, checkBox5,
                checkBox6, checkBox7, checkBox8, checkBox9, checkBox10, checkBox11, checkBox12, checkBox13, checkBox14, checkBox15, textBox2, textBox3, textBox4, radioButton4, radioButton5, buttonX4);
            filters.AutoScroll = true;
            filters.MaximumSize = new System.Drawing.Size(0, 160);
            ReportLayout.SetGrid(grid1);
            grid1.Columns.AddRange(factorCode, factorType, factorDate, customerCode, customerName, customerType, city, productCode, product, depo, bigUnitQuantity, littleUnitQuantity,
                quantity, uniqPrice, totalPrice1, takhfif, totalPrice2, af, totalPrice25, hazineh, totalPrice3, takhfifTotal, hazinehTotal, tasviyehDate, uniqPriceArzi, ArzPrice, shasiNo,
                pelak, model, factorDescription, soodPrice, soodPercent, factorPK, productPK, customerPK, depoPK);
            foreach (DataGridViewColumn col in grid1.Columns)
            {
                col.HeaderText = col.Name;
                col.Visible = !col.Name.EndsWith("PK");
            }
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cardexOneProductBtn, oneViewBtn, soorathesabCustomerBtn, szFactorBtn });
            cardexOneProductBtn.Text = "کاردکس کالا";
            oneViewBtn.Text = "در یک نگاه";
            soorathesabCustomerBtn.Text = "صورتحساب طرف حساب";
            szFactorBtn.Text = "سود فاکتور";
            cardexOneProductBtn.Click += کاردکسیککالاToolStripMenuItem_Click;
            oneViewBtn.Click += دریکنگاهToolStripMenuItem_Click;
            soorathesabCustomerBtn.Click += soorathesabCustomerBtn_Click;
            szFactorBtn.Click += szFactorBtn_Click;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            grid1.ContextMenuStrip = contextMenuStrip1;
            textBox1.TextChanged += textBox1_TextChanged;
            textBox1.Enter += textBox1_Enter;
            textBox1.Leave += textBox1_Leave;
            toolStripButton1.Text = "Excel";
            toolStripButton4.Text = "سود";
            toolStripButton7.Text = "ستونها";
            toolStripButton1.Click += toolStripButton1_Click;
            toolStripButton4.Click += toolStripButton4_Click;
            toolStripButton7.Click += toolStripButton7_Click;
            toolStrip1.Items.AddRange(new ToolStripItem[] { textBox1, toolStripButton1, toolStripButton2, toolStripButton4, toolStripSeparator1, toolStripButton7 });
            Panel totals = Flow();
            foreach (Label total in new[] { totalQuantityLbl, totalTotalPrice1Lbl, totalTakhfifRowLbl, totalTotalPrice2Lbl, afLbl, totalHazinehRowLbl, totalTotalPrice3Lbl, totalTakhfifbuttonLbl, totalFinalPriceLbl, totalSZLbl })
            {
                ReportLayout.Total(totals, total.Name.Replace("Lbl", "") + ":", total);
            }
            totals.Dock = DockStyle.Bottom;
            AddTab(tabControl1, kf, tabControlPanel2, "خرید و فروش", grid1, totals, toolStrip1, filters);

            // Visitors: the periods (month, quarter, half-year) in tabControl6, the totals per visitor in grid5 and chart1.
            radioButton1.Text = "ماهانه";
            radioButton2.Text = "فصلی";
            radioButton3.Text = "شش ماهه";
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            radioButton2.CheckedChanged += radioButton2_CheckedChanged;
            radioButton3.CheckedChanged += radioButton3_CheckedChanged;
            PeriodGrid(grid2, pk2, tik2, name2, startDate2, endDate2);
            PeriodGrid(grid3, pk3, tik3, name3, startDate3, endDate3);
            PeriodGrid(grid4, pk4, tik4, name4, startDate4, endDate4);
            grid2.KeyDown += grid2_KeyDown;
            toolStripButton5.Text = "همه";
            toolStripButton6.Text = "هیچ";
            toolStripButton8.Text = "همه";
            toolStripButton9.Text = "هیچ";
            toolStripButton5.Click += toolStripButton5_Click;
            toolStripButton6.Click += toolStripButton6_Click;
            toolStripButton8.Click += toolStripButton8_Click;
            toolStripButton9.Click += toolStripButton9_Click;
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripButton5, toolStripSeparator3, toolStripButton6 });
            toolStrip3.Items.AddRange(new ToolStripItem[] { toolStripButton8, toolStripSeparator4, toolStripButton9 });
            tabControl6.Dock = DockStyle.Fill;
            AddTab(tabControl6, month, tabControlPanel13, "ماهانه", grid2, toolStrip2);
            AddTab(tabControl6, fasl, tabControlPanel14, "فصلی", grid3, toolStrip3);
            AddTab(tabControl6, six, tabControlPanel15, "شش ماهه", grid4);
            ReportLayout.SetGrid(grid5);
            grid5.Columns.AddRange(dateName5, userName5, price5);
            foreach (Telerik.WinControls.UI.RadDropDownList list in new[] { radDropDownList1, radDropDownList2 })
            {
                foreach (string kind in new[] { "Column", "Pie", "Area", "Bar" })
                {
                    list.Items.Add(kind);
                }
            }
            checkBox16.Text = "کالا";
            checkBox17.Text = "خدمات";
            checkBox16.CheckedChanged += checkBox16_CheckedChanged;
            checkBox17.CheckedChanged += checkBox17_CheckedChanged;
            buttonX5.Text = "جمع";
            buttonX6.Text = "نمودار";
            buttonX7.Text = "تصویر";
            buttonX5.Click += buttonX5_Click;
            buttonX6.Click += buttonX6_Click;
            buttonX7.Click += buttonX7_Click_1;
            chart1.FormatNumber += chart1_FormatNumber;
            chart1.Dock = DockStyle.Fill;
            SplitContainer visitors = Split(tabControl6, Split(grid5, chart1, Orientation.Vertical), Orientation.Horizontal);
            panelEx23.Controls.Add(Flow());
            ReportLayout.Total(panelEx23.Controls[0], "جمع:", label2);
            panelEx23.Dock = DockStyle.Bottom;
            panelEx23.Height = 24;
            Panel visitorFilters = Flow(radioButton1, radioButton2, radioButton3, comboBoxPublic17, comboBoxPublic18, comboBoxPublic19, comboBoxPublic20, comboBoxPublic21, comboBoxPublic22,
                comboBoxPublic23, comboBoxPublic24, checkBox16, checkBox17, checkBox20, checkBox21, radDropDownList1, buttonX5, buttonX6, buttonX7);
            AddTab(tabControl1, crm, tabControlPanel3, "ویزیتورها", visitors, panelEx23, visitorFilters);

            // Purchases and sales by period with a chart: tabControl8 holds the period grids, grid9 and chart2 the totals.
            radioButton6.Text = "شش ماهه";
            radioButton7.Text = "فصلی";
            radioButton8.Text = "ماهانه";
            radioButton6.CheckedChanged += radioButton6_CheckedChanged;
            radioButton7.CheckedChanged += radioButton7_CheckedChanged;
            radioButton8.CheckedChanged += radioButton8_CheckedChanged;
            PeriodGrid(grid6, pk6, tik6, name6, startDate6, endDate6);
            PeriodGrid(grid7, pk7, tik7, name7, startDate7, endDate7);
            PeriodGrid(grid8, pk8, tik8, name8, startDate8, endDate8);
            toolStripButton10.Text = "همه";
            toolStripButton11.Text = "هیچ";
            toolStripButton12.Text = "همه";
            toolStripButton13.Text = "هیچ";
            toolStripButton10.Click += toolStripButton10_Click;
            toolStripButton11.Click += toolStripButton11_Click;
            toolStripButton12.Click += toolStripButton12_Click;
            toolStripButton13.Click += toolStripButton13_Click;
            toolStrip4.Items.AddRange(new ToolStripItem[] { toolStripButton10, toolStripSeparator5, toolStripButton11 });
            toolStrip5.Items.AddRange(new ToolStripItem[] { toolStripButton12, toolStripSeparator6, toolStripButton13 });
            tabControl8.Dock = DockStyle.Fill;
            AddTab(tabControl8, tabItem10, tabControlPanel18, "ماهانه", grid6, toolStrip4);
            AddTab(tabControl8, tabItem11, tabControlPanel19, "شش ماهه", grid8);
            AddTab(tabControl8, tabItem12, tabControlPanel20, "فصلی", grid7, toolStrip5);
            ReportLayout.SetGrid(grid9);
            grid9.Columns.AddRange(dateName9, price9);
            foreach (CheckBox box in new[] { checkBox18, checkBox19, checkBox20, checkBox21, checkBox22, checkBox23 })
            {
                box.AutoSize = true;
                box.Text = box.Name;
            }
            checkBox19.Text = "کالا";
            checkBox18.Text = "خدمات";
            checkBox20.Text = "نمایش مبلغ";
            checkBox21.Text = "خطوط شبکه";
            checkBox22.Text = "خطوط شبکه";
            checkBox23.Text = "نمایش مبلغ";
            checkBox18.CheckedChanged += checkBox18_CheckedChanged;
            checkBox19.CheckedChanged += checkBox19_CheckedChanged;
            buttonX8.Text = "جمع";
            buttonX9.Text = "تصویر";
            buttonX10.Text = "نمودار";
            buttonX8.Click += buttonX8_Click;
            buttonX9.Click += buttonX9_Click;
            buttonX10.Click += buttonX10_Click;
            chart2.FormatNumber += chart2_FormatNumber;
            chart2.Dock = DockStyle.Fill;
            SplitContainer periods = Split(tabControl8, Split(grid9, chart2, Orientation.Vertical), Orientation.Horizontal);
            panelEx27.Controls.Add(Flow());
            ReportLayout.Total(panelEx27.Controls[0], "جمع:", label46);
            panelEx27.Dock = DockStyle.Bottom;
            panelEx27.Height = 24;
            Panel periodFilters = Flow(radioButton6, radioButton7, radioButton8, comboBoxPublic25, comboBoxPublic26, comboBoxPublic27, comboBoxPublic28, comboBoxPublic29, comboBoxPublic30,
                comboBoxPublic31, checkBox18, checkBox19, checkBox22, checkBox23, radDropDownList2, buttonX8, buttonX9, buttonX10);
            AddTab(tabControl1, tabItem9, tabControlPanel16, "خرید و فروش دوره ای", periods, panelEx27, periodFilters);

            Controls.Add(tabControl1);
            Controls.Add(radListView1);
            Controls.Add(statusStrip1);
            ClientSize = new System.Drawing.Size(1100, 700);
            RightToLeft = RightToLeft.Yes;
            Text = "گزارش مدیریتی";
            Load += ManagementReport1_Load;
            Shown += ManagementReport1_Shown;
            SizeChanged += ManagementReport1_SizeChanged;
            FormClosing += ManagementReport1_FormClosing;
            Activated += ManagementReport1_Activated;
            ResizeEnd += ManagementReport1_ResizeEnd;
            ResumeLayout(false);
        }

        private static Label Caption(string text)
        {
            return new Label { Text = text, AutoSize = true };
        }

        private static Panel Flow(params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            panel.Controls.AddRange(controls);
            return panel;
        }

        private static SplitContainer Split(Control one, Control two, Orientation orientation)
        {
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = orientation };
            one.Dock = DockStyle.Fill;
            two.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(one);
            split.Panel2.Controls.Add(two);
            return split;
        }

        /// <summary>Adds a tab whose panel holds the given controls, the first filling the rest.</summary>
        private static void AddTab(DevComponents.DotNetBar.TabControl tabs, TabItem tab, TabControlPanel panel, string caption, params Control[] controls)
        {
            tab.Text = caption;
            panel.Dock = DockStyle.Fill;
            controls[0].Dock = DockStyle.Fill;
            panel.Controls.AddRange(controls);
            tabs.Controls.Add(panel);
            tabs.Tabs.Add(tab);
            panel.TabItem = tab;
        }

        private static void PeriodGrid(DataGridView grid, DataGridViewColumn pk, DataGridViewColumn tik, DataGridViewColumn name, DataGridViewColumn start, DataGridViewColumn end)
        {
            ReportLayout.SetGrid(grid);
            grid.ReadOnly = false;
            grid.Columns.AddRange(pk, tik, name, start, end);
            pk.Visible = false;
            tik.HeaderText = "انتخاب";
            name.HeaderText = "دوره";
            name.ReadOnly = start.ReadOnly = end.ReadOnly = true;
            start.HeaderText = "از";
            end.HeaderText = "تا";
        }
    }
}
