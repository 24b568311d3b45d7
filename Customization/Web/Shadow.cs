/*
 * Shows a small dialog for editing a shadow's right offset, down offset, blur and color, and
 * writes the result into static fields of the editor that opened it. The constructor stores the
 * starting values, and Load copies them into the boxes. The user can type, press Return to move
 * between boxes, or pick a color from a color dialog that fills the box with a hex string. The
 * save button parses the boxes and assigns the values to the static fields of the class named by
 * source, then closes. The dialog returns no value, so the opener reads those statics after it
 * closes.
 */
using DevComponents.DotNetBar;
using NumericTextBox;
using System;
using System.Windows.Forms;

namespace Customization.Web
{
    public class Shadow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fixed once in the constructor. It is only compared against two class names when saving.
        /// </summary>
        string source = string.Empty;
        /// <summary>
        /// These four hold only the starting values for Load. Saving never updates them, so they do
        /// not reflect the user's edits.
        /// </summary>
        long shadowRight = 0;
        long shadowDown = 0;
        long shadowBlur = 0;
        string shadowColor = "";

        /// <summary>
        /// The values are stored before InitializeComponent, and Shadow_Load later copies them into
        /// the boxes. source decides which editor's static fields receive the result.
        /// </summary>
        public Shadow(string source, long shadowRight, long shadowDown, long shadowBlur, string shadowColor)
        {
            this.shadowBlur = shadowBlur;
            this.shadowColor = shadowColor;
            this.shadowDown = shadowDown;
            this.shadowRight = shadowRight;
            this.source = source;
            InitializeComponent();

        }
        #region Form

        /// <summary>
        /// Load runs after InitializeComponent, so these values replace the designer's default
        /// texts of 5, 5 and 10.
        /// </summary>
        private void Shadow_Load(object sender, EventArgs e)
        {

            rightTxt.Text = shadowRight.ToString();
            downTxt.Text = shadowDown.ToString();
            blurTxt.Text = shadowBlur.ToString();
            // shadowColor must not be null, because ToString is called on it here.
            colorTxt.Text = shadowColor.ToString();
        }


        #endregion Form

        #region Buttons

        /// <summary>
        /// Saves the values into the opener's static fields and closes the dialog.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Empty boxes are set to "0" first, because Convert.ToInt64 throws on an empty string.
            // The color box also gets "0" when it is empty.
            if (rightTxt.Text == string.Empty)
            {
                rightTxt.Text = "0";
            }
            if (downTxt.Text == string.Empty)
            {
                downTxt.Text = "0";
            }
            if (blurTxt.Text == string.Empty)
            {
                blurTxt.Text = "0";
            }
            if (colorTxt.Text == string.Empty)
            {
                colorTxt.Text = "0";
            }

            // source must match one of these names exactly. Any other value closes the dialog
            // without writing anything back.
            if (source == "ToolsImageLine")
            {
                // The assignments run in order, so if a later box fails to parse, for example
                // because it holds letters, Convert.ToInt64 throws and the earlier fields have
                // already been written. Trim lets " 12 " parse as 12.
                ToolsImageLine.shadowRight = Convert.ToInt64(rightTxt.Text.Trim());
                ToolsImageLine.shadowDown = Convert.ToInt64(downTxt.Text.Trim());
                ToolsImageLine.shadowBlur = Convert.ToInt64(blurTxt.Text.Trim());
                // The string is stored exactly as trimmed, for example "FF0000". The "#" in
                // label27 is never part of it.
                ToolsImageLine.shadowColor = Convert.ToString(colorTxt.Text.Trim());
            }
            // This is a separate if, not an else-if. Only one branch can match, because the two
            // names differ.
            if (source == "ToolsSliderProductsNewEdit")
            {
                ToolsSliderProductsNewEdit.shadowRight = Convert.ToInt64(rightTxt.Text.Trim());
                ToolsSliderProductsNewEdit.shadowDown = Convert.ToInt64(downTxt.Text.Trim());
                ToolsSliderProductsNewEdit.shadowBlur = Convert.ToInt64(blurTxt.Text.Trim());
                ToolsSliderProductsNewEdit.shadowColor = Convert.ToString(colorTxt.Text.Trim());
            }
            // Runs for every source value, matched or not, so the dialog closes even when nothing
            // was written.
            this.Close();



        }

        #endregion Buttons

        #region Events

        /// <summary>
        /// The focused box is highlighted yellow, and the matching Leave handler sets it back to
        /// white.
        /// </summary>
        private void rightTxt_Enter(object sender, EventArgs e)
        {
            rightTxt.BackColor = System.Drawing.Color.Yellow;
        }

        private void downTxt_Enter(object sender, EventArgs e)
        {
            downTxt.BackColor = System.Drawing.Color.Yellow;
        }

        private void blurTxt_Enter(object sender, EventArgs e)
        {
            blurTxt.BackColor = System.Drawing.Color.Yellow;
        }

        private void colorTxt_Enter(object sender, EventArgs e)
        {
            colorTxt.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// The Leave handlers set every box back to white, which also replaces a color preview set
        /// by the picker.
        /// </summary>
        private void colorTxt_Leave(object sender, EventArgs e)
        {
            colorTxt.BackColor = System.Drawing.Color.White;
        }
        private void blurTxt_Leave(object sender, EventArgs e)
        {
            blurTxt.BackColor = System.Drawing.Color.White;
        }

        private void downTxt_Leave(object sender, EventArgs e)
        {
            downTxt.BackColor = System.Drawing.Color.White;
        }

        private void rightTxt_Leave(object sender, EventArgs e)
        {
            rightTxt.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Return moves focus through right, down, blur and color, then to the save button.
        /// </summary>
        private void rightTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                downTxt.Focus();
            }
        }

        private void downTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                blurTxt.Focus();
            }
        }

        private void blurTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                colorTxt.Focus();
            }
        }

        /// <summary>
        /// Cancelling the color dialog leaves the text and back color unchanged.
        /// </summary>
        private void buttonX13_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The chosen color stays as a preview until colorTxt is next entered. Then Enter turns
            // it yellow and Leave turns it white.
            colorTxt.BackColor = colorDialog1.Color;
            // The mask removes the alpha byte and "X6" pads the result to six hex digits. For
            // example, 0xFFFF0000 becomes "FF0000" and 0xFF000080 becomes "000080".
            colorTxt.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        /// <summary>
        /// This is the end of the Return chain. It only focuses the save button, and the user must
        /// still press it.
        /// </summary>
        private void colorTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonX1.Focus();
            }
        }

        #endregion Events

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this file, so this branch is skipped and
            // base.Dispose does the cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Return chain in the KeyDown handlers sets the input order, not TabIndex. TabIndex
        /// places the save button (19) before rightTxt (20) and the picker button (117) before
        /// colorTxt (118). The designer texts 5, 5 and 10 are replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Shadow));
            this.buttonX1 = new ButtonX();
            this.line3 = new DevComponents.DotNetBar.Controls.Line();
            this.label1 = new System.Windows.Forms.Label();
            this.rightTxt = new NTextBox();
            this.line2 = new DevComponents.DotNetBar.Controls.Line();
            this.label2 = new System.Windows.Forms.Label();
            this.downTxt = new NTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.blurTxt = new NTextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.colorTxt = new System.Windows.Forms.TextBox();
            this.buttonX13 = new DevComponents.DotNetBar.ButtonX();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = eButtonColor.BlueWithBackground;
            this.buttonX1.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.buttonX1.ImageFixedSize = new System.Drawing.Size(30, 30);
            this.buttonX1.ImagePosition = eImagePosition.Right;
            this.buttonX1.ImageTextSpacing = 10;
            this.buttonX1.Location = new System.Drawing.Point(118, 423);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(148, 48);
            this.buttonX1.Style = eDotNetBarStyle.StyleManagerControlled;
            this.buttonX1.TabIndex = 19;
            this.buttonX1.Text = "(F2) ثبت";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // line3
            // 
            this.line3.Location = new System.Drawing.Point(209, 46);
            this.line3.Name = "line3";
            this.line3.Size = new System.Drawing.Size(25, 101);
            this.line3.TabIndex = 22;
            this.line3.Text = "line3";
            this.line3.VerticalLine = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label1.Location = new System.Drawing.Point(235, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 29);
            this.label1.TabIndex = 21;
            this.label1.Text = "عرض سایه راست";
            // 
            // rightTxt
            // 
            this.rightTxt.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.rightTxt.ForeColor = System.Drawing.Color.Navy;
            this.rightTxt.Location = new System.Drawing.Point(240, 87);
            this.rightTxt.Mode = NTextBox.TextBoxMode.Integer;
            this.rightTxt.Name = "rightTxt";
            this.rightTxt.Size = new System.Drawing.Size(41, 42);
            this.rightTxt.TabIndex = 20;
            this.rightTxt.Text = "5";
            this.rightTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rightTxt.Enter += new System.EventHandler(this.rightTxt_Enter);
            this.rightTxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rightTxt_KeyDown);
            this.rightTxt.Leave += new System.EventHandler(this.rightTxt_Leave);
            // 
            // line2
            // 
            this.line2.Location = new System.Drawing.Point(100, 144);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(103, 39);
            this.line2.TabIndex = 23;
            this.line2.Text = "line2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label2.Location = new System.Drawing.Point(95, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 29);
            this.label2.TabIndex = 25;
            this.label2.Text = "عرض سایه پائین";
            // 
            // downTxt
            // 
            this.downTxt.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.downTxt.ForeColor = System.Drawing.Color.Navy;
            this.downTxt.Location = new System.Drawing.Point(100, 203);
            this.downTxt.Mode = NTextBox.TextBoxMode.Integer;
            this.downTxt.Name = "downTxt";
            this.downTxt.Size = new System.Drawing.Size(41, 42);
            this.downTxt.TabIndex = 24;
            this.downTxt.Text = "5";
            this.downTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.downTxt.Enter += new System.EventHandler(this.downTxt_Enter);
            this.downTxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.downTxt_KeyDown);
            this.downTxt.Leave += new System.EventHandler(this.downTxt_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label3.Location = new System.Drawing.Point(204, 288);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 29);
            this.label3.TabIndex = 27;
            this.label3.Text = "میزان محو شدگی";
            // 
            // blurTxt
            // 
            this.blurTxt.Font = new System.Drawing.Font("B Traffic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.blurTxt.ForeColor = System.Drawing.Color.Navy;
            this.blurTxt.Location = new System.Drawing.Point(157, 282);
            this.blurTxt.Mode = NTextBox.TextBoxMode.Integer;
            this.blurTxt.Name = "blurTxt";
            this.blurTxt.Size = new System.Drawing.Size(41, 42);
            this.blurTxt.TabIndex = 26;
            this.blurTxt.Text = "10";
            this.blurTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.blurTxt.Enter += new System.EventHandler(this.blurTxt_Enter);
            this.blurTxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.blurTxt_KeyDown);
            this.blurTxt.Leave += new System.EventHandler(this.blurTxt_Leave);
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label25.Location = new System.Drawing.Point(240, 354);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(81, 29);
            this.label25.TabIndex = 120;
            this.label25.Text = "رنگ سایه";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.Transparent;
            this.label27.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label27.Location = new System.Drawing.Point(122, 351);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(26, 29);
            this.label27.TabIndex = 119;
            this.label27.Text = "#";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorTxt
            // 
            this.colorTxt.Font = new System.Drawing.Font("B Mitra", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.colorTxt.ForeColor = System.Drawing.Color.Navy;
            this.colorTxt.Location = new System.Drawing.Point(154, 347);
            this.colorTxt.Name = "colorTxt";
            this.colorTxt.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.colorTxt.Size = new System.Drawing.Size(80, 36);
            this.colorTxt.TabIndex = 118;
            this.colorTxt.Enter += new System.EventHandler(this.colorTxt_Enter);
            this.colorTxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.colorTxt_KeyDown);
            this.colorTxt.Leave += new System.EventHandler(this.colorTxt_Leave);
            // 
            // buttonX13
            // 
            this.buttonX13.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX13.ColorTable = eButtonColor.BlueWithBackground;
            this.buttonX13.Font = new System.Drawing.Font("B Traffic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            this.buttonX13.Image = (System.Drawing.Image)resources.GetObject("buttonX13.Image");
            this.buttonX13.ImageFixedSize = new System.Drawing.Size(20, 20);
            this.buttonX13.ImagePosition = eImagePosition.Right;
            this.buttonX13.ImageTextSpacing = 10;
            this.buttonX13.Location = new System.Drawing.Point(80, 347);
            this.buttonX13.Name = "buttonX13";
            this.buttonX13.Size = new System.Drawing.Size(36, 36);
            this.buttonX13.Style = eDotNetBarStyle.StyleManagerControlled;
            this.buttonX13.TabIndex = 117;
            this.buttonX13.Tooltip = "اضافه کردن عکس";
            this.buttonX13.Click += new System.EventHandler(this.buttonX13_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("B Traffic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label4.Location = new System.Drawing.Point(96, 289);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 29);
            this.label4.TabIndex = 121;
            this.label4.Text = "پیکسل";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("B Traffic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label5.Location = new System.Drawing.Point(43, 210);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 29);
            this.label5.TabIndex = 122;
            this.label5.Text = "پیکسل";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("B Traffic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label6.Location = new System.Drawing.Point(230, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 29);
            this.label6.TabIndex = 123;
            this.label6.Text = "پیکسل";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // Shadow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(378, 484);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.colorTxt);
            this.Controls.Add(this.buttonX13);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.blurTxt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.downTxt);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rightTxt);
            this.Controls.Add(this.buttonX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shadow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "سایه";
            this.Load += new System.EventHandler(this.Shadow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer

        private ButtonX buttonX1;
        private DevComponents.DotNetBar.Controls.Line line3;
        private System.Windows.Forms.Label label1;
        private NTextBox rightTxt;
        private DevComponents.DotNetBar.Controls.Line line2;
        private System.Windows.Forms.Label label2;
        private NTextBox downTxt;
        private System.Windows.Forms.Label label3;
        private NTextBox blurTxt;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// rightTxt, downTxt and blurTxt are NTextBox controls in Integer mode, while colorTxt is a
        /// plain TextBox. Any text typed into colorTxt, not only hex, reaches the opener's
        /// shadowColor.
        /// </summary>
        private System.Windows.Forms.TextBox colorTxt;
        private DevComponents.DotNetBar.ButtonX buttonX13;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.ComponentModel.IContainer components = null;
    }
}
