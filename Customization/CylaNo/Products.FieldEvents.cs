/*
 * Keyboard and focus handlers for the Products form's data-entry boxes. Pressing Return moves
 * focus along a fixed chain: comboBox1 goes to textBox2, and nTextBox148 through nTextBox159 go on
 * to nTextBox161, so fields can be filled without the mouse or the Tab order. The thirteen boxes
 * nTextBox148–nTextBox159 and nTextBox161 turn yellow on Enter and back to white on Leave, so the
 * box being typed in stands out. Editing nTextBox25 or nTextBox26 recomputes the area through
 * CalcWithLenghtWidth. toolStripButton17 flips the form right to left and then hands it to
 * CommonHelpers.GetControlImageJPEG.
 */
using Public;
using MainForm; using Newtonsoft.Json; using Stimulsoft.Report; using System; using System.Collections.Generic; using System.Data; using System.IO; using System.Windows.Forms; using System.Linq;

namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        /// <summary>
        /// Return moves focus from comboBox1 to textBox2. The key is not marked as handled, so the
        /// combo still receives Return as well.
        /// </summary>
        private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox2.Focus();
            }
        }

        private void label137_Click(object sender, EventArgs e)
        {

        }

        private void label159_Click(object sender, EventArgs e)
        {

        }

        private void label164_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Yellow marks the focused box. The matching Leave handler further down restores white, so
        /// each Enter handler needs its Leave partner, or a box keeps its highlight after focus
        /// moves on.
        /// </summary>
        private void nTextBox148_Enter(object sender, EventArgs e)
        {
            this.nTextBox148.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox149_Enter(object sender, EventArgs e)
        {
            this.nTextBox149.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox150_Enter(object sender, EventArgs e)
        {
            this.nTextBox150.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox151_Enter(object sender, EventArgs e)
        {
            this.nTextBox151.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox152_Enter(object sender, EventArgs e)
        {
            this.nTextBox152.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox153_Enter(object sender, EventArgs e)
        {
            this.nTextBox153.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox154_Enter(object sender, EventArgs e)
        {
            this.nTextBox154.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox155_Enter(object sender, EventArgs e)
        {
            this.nTextBox155.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox156_Enter(object sender, EventArgs e)
        {
            this.nTextBox156.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox157_Enter(object sender, EventArgs e)
        {
            this.nTextBox157.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox158_Enter(object sender, EventArgs e)
        {
            this.nTextBox158.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox159_Enter(object sender, EventArgs e)
        {
            this.nTextBox159.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox161_Enter(object sender, EventArgs e)
        {
            this.nTextBox161.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Leave always resets the box to White rather than to a colour saved on Enter. A box given
        /// another BackColor in the designer therefore comes back white after its first visit.
        /// </summary>
        private void nTextBox161_Leave(object sender, EventArgs e)
        {
            this.nTextBox161.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox159_Leave(object sender, EventArgs e)
        {
            this.nTextBox159.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox158_Leave(object sender, EventArgs e)
        {
            this.nTextBox158.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox157_Leave(object sender, EventArgs e)
        {
            this.nTextBox157.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox156_Leave(object sender, EventArgs e)
        {
            this.nTextBox156.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox155_Leave(object sender, EventArgs e)
        {
            this.nTextBox155.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox154_Leave(object sender, EventArgs e)
        {
            this.nTextBox154.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox153_Leave(object sender, EventArgs e)
        {
            this.nTextBox153.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox152_Leave(object sender, EventArgs e)
        {
            this.nTextBox152.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox151_Leave(object sender, EventArgs e)
        {
            this.nTextBox151.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox150_Leave(object sender, EventArgs e)
        {
            this.nTextBox150.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox149_Leave(object sender, EventArgs e)
        {
            this.nTextBox149.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox148_Leave(object sender, EventArgs e)
        {
            this.nTextBox148.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// In this Return chain each box passes focus to the next box by name, so the designer's
        /// tab order does not decide where Return goes.
        /// </summary>
        private void nTextBox148_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox149.Focus();
            }
        }

        private void nTextBox149_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox150.Focus();
            }
        }

        private void nTextBox150_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox151.Focus();
            }
        }

        private void nTextBox151_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox152.Focus();
            }
        }

        private void nTextBox152_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox153.Focus();
            }
        }

        private void nTextBox153_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox154.Focus();
            }
        }

        private void nTextBox154_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox155.Focus();
            }
        }

        private void nTextBox155_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox156.Focus();
            }
        }

        private void nTextBox156_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox157.Focus();
            }
        }

        private void nTextBox157_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox158.Focus();
            }
        }

        private void nTextBox158_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox159.Focus();
            }
        }

        /// <summary>
        /// Return in nTextBox159 jumps to nTextBox161, the last box of the highlighted group.
        /// </summary>
        private void nTextBox159_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox161.Focus();
            }
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // The layout must flip before the capture call so that the capture sees the
            // right-to-left form. This handler does not switch the layout back, so the form stays
            // right to left afterwards.
            rtlOrder();
            // The form itself is the control handed over, so the helper receives everything on it,
            // not only one tab.
            CommonHelpers.GetControlImageJPEG(this, "", "");
        }

        /// <summary>
        /// A change to the width box recomputes nTextBox27 from both boxes, so editing either box
        /// keeps the area current. TextChanged fires on every keystroke, so typing 12 shows the
        /// area for 1 and then for 12. For example, length 2.5 and width 4 give 10.
        /// </summary>
        private void nTextBox26_TextChanged(object sender, EventArgs e)
        {
            CalcWithLenghtWidth();
        }

        /// <summary>
        /// A change to the length box triggers the same recomputation. A box that does not parse
        /// counts as 0, so clearing either box sets the area to 0.
        /// </summary>
        private void nTextBox25_TextChanged(object sender, EventArgs e)
        {
            CalcWithLenghtWidth();
        }

        /// <summary>
        /// The designer's container of non-visual components is released only on an explicit
        /// Dispose. Form then disposes its own controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when the call comes from the finalizer. Other managed objects may
            // already be collected at that point, so they are not touched.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs last and on both paths, so Form can always free its window handle
            // and child controls.
            base.Dispose(disposing);
        }
    }
}
