namespace WindowsFormsControlLibrary1
{
    partial class HesabdariCodes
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
            this.nTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.nTextBox2 = new System.Windows.Forms.MaskedTextBox();
            this.nTextBox3 = new System.Windows.Forms.MaskedTextBox();
            this.nTextBox4 = new System.Windows.Forms.MaskedTextBox();
            this.nTextBox6 = new System.Windows.Forms.MaskedTextBox();
            this.nTextBox5 = new System.Windows.Forms.MaskedTextBox();
            this.LTafsili4 = new System.Windows.Forms.Label();
            this.LTafsili3 = new System.Windows.Forms.Label();
            this.LTafsili2 = new System.Windows.Forms.Label();
            this.LTafsili1 = new System.Windows.Forms.Label();
            this.LMoeen = new System.Windows.Forms.Label();
            this.LKol = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nTextBox1
            // 
            this.nTextBox1.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox1.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox1.Location = new System.Drawing.Point(470, 8);
            this.nTextBox1.Mask = "00000000";
            this.nTextBox1.Name = "nTextBox1";
            this.nTextBox1.Size = new System.Drawing.Size(109, 42);
            this.nTextBox1.TabIndex = 59;
            this.nTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox1.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.nTextBox1_MaskInputRejected);
            this.nTextBox1.TextChanged += new System.EventHandler(this.nTextBox1_TextChanged);
            this.nTextBox1.Enter += new System.EventHandler(this.nTextBox1_Enter);
            this.nTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox1_KeyDown);
            this.nTextBox1.Leave += new System.EventHandler(this.nTextBox1_Leave);
            // 
            // nTextBox2
            // 
            this.nTextBox2.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox2.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox2.Location = new System.Drawing.Point(470, 57);
            this.nTextBox2.Mask = "00000000";
            this.nTextBox2.Name = "nTextBox2";
            this.nTextBox2.Size = new System.Drawing.Size(109, 42);
            this.nTextBox2.TabIndex = 60;
            this.nTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox2.TextChanged += new System.EventHandler(this.nTextBox2_TextChanged);
            this.nTextBox2.Enter += new System.EventHandler(this.nTextBox2_Enter);
            this.nTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox2_KeyDown);
            this.nTextBox2.Leave += new System.EventHandler(this.nTextBox2_Leave);
            // 
            // nTextBox3
            // 
            this.nTextBox3.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox3.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox3.Location = new System.Drawing.Point(470, 104);
            this.nTextBox3.Mask = "00000000";
            this.nTextBox3.Name = "nTextBox3";
            this.nTextBox3.Size = new System.Drawing.Size(109, 42);
            this.nTextBox3.TabIndex = 61;
            this.nTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox3.TextChanged += new System.EventHandler(this.nTextBox3_TextChanged);
            this.nTextBox3.Enter += new System.EventHandler(this.nTextBox3_Enter);
            this.nTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox3_KeyDown);
            this.nTextBox3.Leave += new System.EventHandler(this.nTextBox3_Leave);
            // 
            // nTextBox4
            // 
            this.nTextBox4.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox4.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox4.Location = new System.Drawing.Point(470, 152);
            this.nTextBox4.Mask = "00000000";
            this.nTextBox4.Name = "nTextBox4";
            this.nTextBox4.Size = new System.Drawing.Size(109, 42);
            this.nTextBox4.TabIndex = 62;
            this.nTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox4.TextChanged += new System.EventHandler(this.nTextBox4_TextChanged);
            this.nTextBox4.Enter += new System.EventHandler(this.nTextBox4_Enter);
            this.nTextBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox4_KeyDown);
            this.nTextBox4.Leave += new System.EventHandler(this.nTextBox4_Leave);
            // 
            // nTextBox6
            // 
            this.nTextBox6.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox6.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox6.Location = new System.Drawing.Point(470, 248);
            this.nTextBox6.Mask = "00000000";
            this.nTextBox6.Name = "nTextBox6";
            this.nTextBox6.Size = new System.Drawing.Size(109, 42);
            this.nTextBox6.TabIndex = 64;
            this.nTextBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox6.TextChanged += new System.EventHandler(this.nTextBox6_TextChanged);
            this.nTextBox6.Enter += new System.EventHandler(this.nTextBox6_Enter);
            this.nTextBox6.Leave += new System.EventHandler(this.nTextBox6_Leave);
            // 
            // nTextBox5
            // 
            this.nTextBox5.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox5.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox5.Location = new System.Drawing.Point(470, 200);
            this.nTextBox5.Mask = "00000000";
            this.nTextBox5.Name = "nTextBox5";
            this.nTextBox5.Size = new System.Drawing.Size(109, 42);
            this.nTextBox5.TabIndex = 63;
            this.nTextBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nTextBox5.TextChanged += new System.EventHandler(this.nTextBox5_TextChanged);
            this.nTextBox5.Enter += new System.EventHandler(this.nTextBox5_Enter);
            this.nTextBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox5_KeyDown);
            this.nTextBox5.Leave += new System.EventHandler(this.nTextBox5_Leave);
            // 
            // LTafsili4
            // 
            this.LTafsili4.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LTafsili4.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili4.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili4.Location = new System.Drawing.Point(8, 248);
            this.LTafsili4.Name = "LTafsili4";
            this.LTafsili4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LTafsili4.Size = new System.Drawing.Size(456, 42);
            this.LTafsili4.TabIndex = 76;
            this.LTafsili4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LTafsili3
            // 
            this.LTafsili3.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LTafsili3.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili3.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili3.Location = new System.Drawing.Point(8, 200);
            this.LTafsili3.Name = "LTafsili3";
            this.LTafsili3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LTafsili3.Size = new System.Drawing.Size(456, 42);
            this.LTafsili3.TabIndex = 75;
            this.LTafsili3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LTafsili2
            // 
            this.LTafsili2.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LTafsili2.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili2.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili2.Location = new System.Drawing.Point(8, 152);
            this.LTafsili2.Name = "LTafsili2";
            this.LTafsili2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LTafsili2.Size = new System.Drawing.Size(456, 42);
            this.LTafsili2.TabIndex = 74;
            this.LTafsili2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LTafsili1
            // 
            this.LTafsili1.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LTafsili1.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili1.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili1.Location = new System.Drawing.Point(8, 104);
            this.LTafsili1.Name = "LTafsili1";
            this.LTafsili1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LTafsili1.Size = new System.Drawing.Size(456, 42);
            this.LTafsili1.TabIndex = 73;
            this.LTafsili1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LMoeen
            // 
            this.LMoeen.BackColor = System.Drawing.Color.Transparent;
            this.LMoeen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LMoeen.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LMoeen.ForeColor = System.Drawing.Color.Navy;
            this.LMoeen.Location = new System.Drawing.Point(8, 56);
            this.LMoeen.Name = "LMoeen";
            this.LMoeen.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LMoeen.Size = new System.Drawing.Size(456, 42);
            this.LMoeen.TabIndex = 72;
            this.LMoeen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LKol
            // 
            this.LKol.BackColor = System.Drawing.Color.Transparent;
            this.LKol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LKol.Font = new System.Drawing.Font("B Mitra", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.LKol.ForeColor = System.Drawing.Color.Navy;
            this.LKol.Location = new System.Drawing.Point(8, 8);
            this.LKol.Name = "LKol";
            this.LKol.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LKol.Size = new System.Drawing.Size(456, 42);
            this.LKol.TabIndex = 71;
            this.LKol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label7.Location = new System.Drawing.Point(586, 254);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 29);
            this.label7.TabIndex = 70;
            this.label7.Text = "تفصیلی 4";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(586, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 29);
            this.label2.TabIndex = 65;
            this.label2.Text = "کل";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(586, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 29);
            this.label6.TabIndex = 69;
            this.label6.Text = "تفصیلی 3";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(586, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 29);
            this.label3.TabIndex = 66;
            this.label3.Text = "معین";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(586, 158);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 29);
            this.label5.TabIndex = 68;
            this.label5.Text = "تفصیلی 2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new System.Drawing.Point(586, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 29);
            this.label4.TabIndex = 67;
            this.label4.Text = "تفصیلی 1";
            // 
            // HesabdariCodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.nTextBox1);
            this.Controls.Add(this.nTextBox2);
            this.Controls.Add(this.nTextBox3);
            this.Controls.Add(this.nTextBox4);
            this.Controls.Add(this.nTextBox6);
            this.Controls.Add(this.nTextBox5);
            this.Controls.Add(this.LTafsili4);
            this.Controls.Add(this.LTafsili3);
            this.Controls.Add(this.LTafsili2);
            this.Controls.Add(this.LTafsili1);
            this.Controls.Add(this.LMoeen);
            this.Controls.Add(this.LKol);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Name = "HesabdariCodes";
            this.Size = new System.Drawing.Size(660, 299);
            this.Load += new System.EventHandler(this.HesabdariCodes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MaskedTextBox nTextBox1;
        private System.Windows.Forms.MaskedTextBox nTextBox2;
        private System.Windows.Forms.MaskedTextBox nTextBox3;
        private System.Windows.Forms.MaskedTextBox nTextBox4;
        private System.Windows.Forms.MaskedTextBox nTextBox6;
        private System.Windows.Forms.MaskedTextBox nTextBox5;
        private System.Windows.Forms.Label LTafsili4;
        private System.Windows.Forms.Label LTafsili3;
        private System.Windows.Forms.Label LTafsili2;
        private System.Windows.Forms.Label LTafsili1;
        private System.Windows.Forms.Label LMoeen;
        private System.Windows.Forms.Label LKol;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
    }
}
