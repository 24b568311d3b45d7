using System;
using System.Windows.Forms;
using System.Data;

namespace Reports
{
    /// <summary>
    /// فرم نمایش سند های فاکتور
    /// </summary>
    public class FactorsList : Form
    {
        private string formCaption;
        private string action;
        private long productPK;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private Label label7;
        private Label label1;
        private DataGridViewTextBoxColumn pk;
        private DataGridViewTextBoxColumn date;
        private DataGridViewTextBoxColumn price;
        private DataGridViewTextBoxColumn customer;
        private DataGridViewTextBoxColumn factorType;
        private System.ComponentModel.IContainer components = null;

        public FactorsList(string formCaption, string action , long productPK)
        {
            this.formCaption = formCaption;
            this.productPK = productPK;
            this.action = action;
            InitializeComponent();
        }

        /// <summary>
        /// رویداد دگمه ایان
        /// </summary>
        private void FactorsList_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// نمایش سند
        /// </summary>
        private void GotoSource()
        {
            if (grid1.CurrentCell == null)
                return;

            if (grid1["factorType" , grid1.CurrentCell.RowIndex].Value.ToString() == "foroosh")
            {
                Kharidforoosh.MainFormFactor mf = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk" , grid1.CurrentCell.RowIndex].Value) , "foroosh");
                mf.ShowDialog();
            }
            if (grid1["factorType" , grid1.CurrentCell.RowIndex].Value.ToString() == "kharid")
            {
                Kharidforoosh.MainFormFactor mf = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk" , grid1.CurrentCell.RowIndex].Value) , "kharid");
                mf.ShowDialog();
            }
            if (grid1["factorType" , grid1.CurrentCell.RowIndex].Value.ToString() == "bforoosh")
            {
                Kharidforoosh.MainFormFactor mf = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk" , grid1.CurrentCell.RowIndex].Value) , "bforoosh");
                mf.ShowDialog();
            }

            if (grid1["factorType" , grid1.CurrentCell.RowIndex].Value.ToString() == "bkharid")
            {
                Kharidforoosh.MainFormFactor mf = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk" , grid1.CurrentCell.RowIndex].Value) , "bkharid");
                mf.ShowDialog();
            }

            if (grid1["factorType" , grid1.CurrentCell.RowIndex].Value.ToString() == "carfix")
            {
                CarFix.KhadamatFactor mf = new CarFix.KhadamatFactor(Convert.ToInt64(grid1["pk" , grid1.CurrentCell.RowIndex].Value) , "carfix");
                mf.ShowDialog();
            }
        }

        private void FactorsList_Load(object sender, EventArgs e)
        {
            label1.Text = Public.Class1.GetProductName(productPK);
        }

        private void FactorsList_Shown(object sender, EventArgs e)
        {
            if (action == "maxForoosh")
            {
                this.Text = "بالاترین قیمت فروش";

                try
                {
                    System.Data.DataTable dt_Max = new System.Data.DataTable();
                    dt_Max = Public.DBManagement.MainAction.PublicSelect("select max(uniqPrice) as totalPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') and productPK = " + productPK + " and factorHeader.fpCode = " + Public.PublicVars.fpCode);
                    if (dt_Max.Rows.Count >= 1)
                    {
                        System.Data.DataTable dt_Factors = new System.Data.DataTable();
                        dt_Factors = Public.DBManagement.MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.customerPK,factorbody.uniqPrice,factorHeader.factorType from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode  where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + Public.PublicVars.fpCode + " and factorBody.uniqPrice = " + dt_Max.Rows[0]["totalPrice"] + " and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'carfix') order by date");

                        if (dt_Factors.Rows.Count >= 1)
                        {
                            grid1.Rows.Add(dt_Factors.Rows.Count);
                            for (int i = 0; i < dt_Factors.Rows.Count; i++)
                            {
                                grid1["pk" , i].Value = dt_Factors.Rows[i]["pk"];
                                grid1["factorType" , i].Value = dt_Factors.Rows[i]["factorType"];
                                grid1["date" , i].Value = dt_Factors.Rows[i]["date"];
                                grid1["customer" , i].Value = Public.Class1.GetCustomerName(Convert.ToInt64(dt_Factors.Rows[i]["customerPK"]));
                                grid1["price" , i].Value = dt_Factors.Rows[i]["uniqPrice"];
                            }
                        }
                    }
                }
                catch { }
            }

            if (action == "minForoosh")
            {
                this.Text = "پائین ترین قیمت فروش";

                try
                {
                    System.Data.DataTable dt_Max = new System.Data.DataTable();
                    dt_Max = Public.DBManagement.MainAction.PublicSelect("select min(uniqPrice) as totalPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') and productPK = " + productPK + " and factorHeader.fpCode = " + Public.PublicVars.fpCode);
                    if (dt_Max.Rows.Count >= 1)
                    {
                        System.Data.DataTable dt_Factors = new System.Data.DataTable();
                        dt_Factors = Public.DBManagement.MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.customerPK,factorbody.uniqPrice,factorHeader.factorType from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode  where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + Public.PublicVars.fpCode + " and factorBody.uniqPrice = " + dt_Max.Rows[0]["totalPrice"] + " and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'carfix')  order by date");

                        if (dt_Factors.Rows.Count >= 1)
                        {
                            grid1.Rows.Add(dt_Factors.Rows.Count);
                            for (int i = 0; i < dt_Factors.Rows.Count; i++)
                            {
                                grid1["pk" , i].Value = dt_Factors.Rows[i]["pk"];
                                grid1["factorType" , i].Value = dt_Factors.Rows[i]["factorType"];
                                grid1["date" , i].Value = dt_Factors.Rows[i]["date"];
                                grid1["customer" , i].Value = Public.Class1.GetCustomerName(Convert.ToInt64(dt_Factors.Rows[i]["customerPK"]));
                                grid1["price" , i].Value = dt_Factors.Rows[i]["uniqPrice"];
                            }
                        }
                    }
                }
                catch { }
            }

            if (action == "maxKharid")
            {
                this.Text = "بالاترین قیمت خرید";

                try
                {
                    System.Data.DataTable dt_Max = new System.Data.DataTable();
                    dt_Max = Public.DBManagement.MainAction.PublicSelect("select max(uniqPrice) as totalPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh') and productPK = " + productPK + " and factorHeader.fpCode = " + Public.PublicVars.fpCode);
                    if (dt_Max.Rows.Count >= 1)
                    {
                        System.Data.DataTable dt_Factors = new System.Data.DataTable();
                        dt_Factors = Public.DBManagement.MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.customerPK,factorbody.uniqPrice,factorHeader.factorType from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode  where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + Public.PublicVars.fpCode + " and factorBody.uniqPrice = " + dt_Max.Rows[0]["totalPrice"] + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh')  order by date");

                        if (dt_Factors.Rows.Count >= 1)
                        {
                            grid1.Rows.Add(dt_Factors.Rows.Count);
                            for (int i = 0; i < dt_Factors.Rows.Count; i++)
                            {
                                grid1["pk" , i].Value = dt_Factors.Rows[i]["pk"];
                                grid1["date" , i].Value = dt_Factors.Rows[i]["date"];
                                grid1["factorType" , i].Value = dt_Factors.Rows[i]["factorType"];
                                grid1["customer" , i].Value = Public.Class1.GetCustomerName(Convert.ToInt64(dt_Factors.Rows[i]["customerPK"]));
                                grid1["price" , i].Value = dt_Factors.Rows[i]["uniqPrice"];
                            }
                        }
                    }
                }
                catch { }
            }

            if (action == "minKharid")
            {
                this.Text = "پائین ترین قیمت خرید";

                try
                {
                    System.Data.DataTable dt_Max = new System.Data.DataTable();
                    dt_Max = Public.DBManagement.MainAction.PublicSelect("select min(uniqPrice) as totalPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh') and productPK = " + productPK + " and factorHeader.fpCode = " + Public.PublicVars.fpCode);
                    if (dt_Max.Rows.Count >= 1)
                    {
                        System.Data.DataTable dt_Factors = new System.Data.DataTable();
                        dt_Factors = Public.DBManagement.MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.customerPK,factorbody.uniqPrice,factorHeader.factorType from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode  where factorBody.productPK = " + productPK + " and factorBody.fpCode = " + Public.PublicVars.fpCode + " and factorBody.uniqPrice = " + dt_Max.Rows[0]["totalPrice"] + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh')  order by date");

                        if (dt_Factors.Rows.Count >= 1)
                        {
                            grid1.Rows.Add(dt_Factors.Rows.Count);
                            for (int i = 0; i < dt_Factors.Rows.Count; i++)
                            {
                                grid1["pk" , i].Value = dt_Factors.Rows[i]["pk"];
                                grid1["date" , i].Value = dt_Factors.Rows[i]["date"];
                                grid1["factorType" , i].Value = dt_Factors.Rows[i]["factorType"];
                                grid1["customer" , i].Value = Public.Class1.GetCustomerName(Convert.ToInt64(dt_Factors.Rows[i]["customerPK"]));
                                grid1["price" , i].Value = dt_Factors.Rows[i]["uniqPrice"];
                            }
                        }
                    }
                }
                catch { }
            }

            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                GotoSource();
        }

        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GotoSource();
        }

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.pk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.factorType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.SuspendLayout();
            // 
            // grid1
            // 
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.grid1.BackgroundColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("B Traffic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pk,
            this.date,
            this.price,
            this.customer,
            this.factorType});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid1.DefaultCellStyle = dataGridViewCellStyle6;
            this.grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(181)))), ((int)(((byte)(229)))));
            this.grid1.Location = new System.Drawing.Point(2, 51);
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grid1.RowHeadersVisible = false;
            this.grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid1.Size = new System.Drawing.Size(434, 492);
            this.grid1.TabIndex = 5;
            this.grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid1_KeyDown);
            this.grid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid1_MouseDoubleClick);
            // 
            // pk
            // 
            this.pk.HeaderText = "pk";
            this.pk.Name = "pk";
            this.pk.Visible = false;
            // 
            // date
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.date.DefaultCellStyle = dataGridViewCellStyle1;
            this.date.HeaderText = "تاریخ";
            this.date.Name = "date";
            this.date.ReadOnly = true;
            this.date.Width = 110;
            // 
            // price
            // 
            dataGridViewCellStyle2.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.price.DefaultCellStyle = dataGridViewCellStyle2;
            this.price.HeaderText = "قیمت";
            this.price.Name = "price";
            this.price.ReadOnly = true;
            this.price.Width = 150;
            // 
            // customer
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("B Mitra", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.customer.DefaultCellStyle = dataGridViewCellStyle3;
            this.customer.HeaderText = "خریدار";
            this.customer.Name = "customer";
            this.customer.ReadOnly = true;
            this.customer.Width = 150;
            // 
            // factorType
            // 
            this.factorType.HeaderText = "factorType";
            this.factorType.Name = "factorType";
            this.factorType.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label7.Location = new System.Drawing.Point(363, 9);
            this.label7.Name = "label7";
            this.label7.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label7.Size = new System.Drawing.Size(61, 29);
            this.label7.TabIndex = 16;
            this.label7.Text = "نام کالا :";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label1.Size = new System.Drawing.Size(345, 29);
            this.label1.TabIndex = 17;
            // 
            // FactorsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(436, 542);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.grid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FactorsList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FactorsList";
            this.Load += new System.EventHandler(this.FactorsList_Load);
            this.Shown += new System.EventHandler(this.FactorsList_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FactorsList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
