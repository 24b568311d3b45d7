/*
 * Quality-control screen logic: picking a reception row in grid2 loads its details and any
 * existing QC record, and grid2 can be filtered, printed from, deleted from or handed to related
 * dialogs. Grid2_Select is the central step. It sets nTextBox1.Tag to the reception key, switches
 * between "new" and "edit" through the shared status field, and records the loaded QC key in
 * qcPK1, which the delete and print buttons then use. The masked text boxes hold hour and minute
 * parts, and each one is normalised to two digits when focus leaves it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public.DBManagement;
using Public;
using Stimulsoft.Report;
using Telerik.WinControls.UI;
using System.Data.OleDb;
using Reports;
using MainForm;

namespace CarFix
{
    public partial class QC : Form
    {
        //====================================================================================
        private void buttonX5_Click(object sender, EventArgs e)
        {
            // Opens the users list modally, passing "QC" as its only argument, and returns once it
            // is closed.
            UserManagement.UsersList uc = new UserManagement.UsersList("QC");
            uc.ShowDialog();
        }

        //====================================================================================
        private void maskedTextBox9_TextChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Hour field handler: blank becomes "00", values above 23 are clamped to "23", and a
        /// single digit is zero-padded, so "7" becomes "07" and "45" becomes "23". The blank check
        /// comes first so Convert.ToInt16 never gets an empty string.
        /// </summary>
        private void maskedTextBox9_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox9.Text.Trim() == string.Empty)
                maskedTextBox9.Text = "00";
            if (Convert.ToInt16(maskedTextBox9.Text.Trim()) > 23)
                maskedTextBox9.Text = "23";
            if (maskedTextBox9.Text.Trim().Length == 1)
                maskedTextBox9.Text = "0" + maskedTextBox9.Text.Trim();
        }

        /// <summary>
        /// Same hour normalisation (range 00–23) as maskedTextBox9_Leave.
        /// </summary>
        private void maskedTextBox2_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox2.Text.Trim() == string.Empty)
                maskedTextBox2.Text = "00";
            if (Convert.ToInt16(maskedTextBox2.Text.Trim()) > 23)
                maskedTextBox2.Text = "23";
            if (maskedTextBox2.Text.Trim().Length == 1)
                maskedTextBox2.Text = "0" + maskedTextBox2.Text.Trim();
        }

        /// <summary>
        /// Same hour normalisation (range 00–23) as maskedTextBox9_Leave.
        /// </summary>
        private void maskedTextBox4_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox4.Text.Trim() == string.Empty)
                maskedTextBox4.Text = "00";
            if (Convert.ToInt16(maskedTextBox4.Text.Trim()) > 23)
                maskedTextBox4.Text = "23";
            if (maskedTextBox4.Text.Trim().Length == 1)
                maskedTextBox4.Text = "0" + maskedTextBox4.Text.Trim();
        }

        /// <summary>
        /// Same hour normalisation (range 00–23) as maskedTextBox9_Leave.
        /// </summary>
        private void maskedTextBox6_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox6.Text.Trim() == string.Empty)
                maskedTextBox6.Text = "00";
            if (Convert.ToInt16(maskedTextBox6.Text.Trim()) > 23)
                maskedTextBox6.Text = "23";
            if (maskedTextBox6.Text.Trim().Length == 1)
                maskedTextBox6.Text = "0" + maskedTextBox6.Text.Trim();
        }

        /// <summary>
        /// Minute field handler: blank becomes "00", values above 59 are clamped to "59", and a
        /// single digit is zero-padded, so "5" becomes "05" and "75" becomes "59".
        /// </summary>
        private void maskedTextBox8_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox8.Text.Trim() == string.Empty)
                maskedTextBox8.Text = "00";
            if (Convert.ToInt16(maskedTextBox8.Text.Trim()) > 59)
                maskedTextBox8.Text = "59";
            if (maskedTextBox8.Text.Trim().Length == 1)
                maskedTextBox8.Text = "0" + maskedTextBox8.Text.Trim();
        }

        /// <summary>
        /// Same minute normalisation (range 00–59) as maskedTextBox8_Leave.
        /// </summary>
        private void maskedTextBox1_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox1.Text.Trim() == string.Empty)
                maskedTextBox1.Text = "00";
            if (Convert.ToInt16(maskedTextBox1.Text.Trim()) > 59)
                maskedTextBox1.Text = "59";
            if (maskedTextBox1.Text.Trim().Length == 1)
                maskedTextBox1.Text = "0" + maskedTextBox1.Text.Trim();
        }

        /// <summary>
        /// Same minute normalisation (range 00–59) as maskedTextBox8_Leave.
        /// </summary>
        private void maskedTextBox3_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox3.Text.Trim() == string.Empty)
                maskedTextBox3.Text = "00";
            if (Convert.ToInt16(maskedTextBox3.Text.Trim()) > 59)
                maskedTextBox3.Text = "59";
            if (maskedTextBox3.Text.Trim().Length == 1)
                maskedTextBox3.Text = "0" + maskedTextBox3.Text.Trim();
        }

        /// <summary>
        /// Same minute normalisation (range 00–59) as maskedTextBox8_Leave.
        /// </summary>
        private void maskedTextBox5_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox5.Text.Trim() == string.Empty)
                maskedTextBox5.Text = "00";
            if (Convert.ToInt16(maskedTextBox5.Text.Trim()) > 59)
                maskedTextBox5.Text = "59";
            if (maskedTextBox5.Text.Trim().Length == 1)
                maskedTextBox5.Text = "0" + maskedTextBox5.Text.Trim();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // The delete needs the "carfixqcdel" access right; otherwise only a not-permitted
            // message is shown.
            if (Public.Class1.HasAccessIUD("carfixqcdel"))
            {
                // A reception must have been selected through Grid2_Select, which fills nTextBox1.
                if (nTextBox1.Text != String.Empty)
                {
                    // Asks for Yes/No confirmation with No as the default button, so pressing
                    // Enter by accident deletes nothing.
                    if (MessageBox.Show("آیا مطمئن به حذف هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Deletes the QC row whose key is qcPK1 (set by Grid2_Select in edit
                        // mode), limited to the current fpCode.
                        Public.DBManagement.MainAction.PublicIUD(("delete from carQC where pk = " + qcPK1 + " and fpCode = " + Public.PublicVars.fpCode));
                        // Clears the form after the delete so the removed record no longer appears
                        // as loaded.
                        FormClearAll();
                        Public.Class1.SuccessMessage();

                    }
                }
            }
            else
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        private void QCPrint1Btn_Click(object sender, EventArgs e)
        {
            // Prints the QC record last loaded by Grid2_Select through qcPK1.
            PrintQC1(qcPK1);
        }


        private void maskedTextBox10_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the hour box moves focus to the paired minute box, which also fires this
            // box's Leave normalisation.
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox7.Focus();
            }
        }

        /// <summary>
        /// Same hour normalisation (range 00–23) as maskedTextBox9_Leave.
        /// </summary>
        private void maskedTextBox10_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox10.Text.Trim() == string.Empty)
                maskedTextBox10.Text = "00";
            if (Convert.ToInt16(maskedTextBox10.Text.Trim()) > 23)
                maskedTextBox10.Text = "23";
            if (maskedTextBox10.Text.Trim().Length == 1)
                maskedTextBox10.Text = "0" + maskedTextBox10.Text.Trim();
        }

        /// <summary>
        /// Same minute normalisation (range 00–59) as maskedTextBox8_Leave.
        /// </summary>
        private void maskedTextBox7_Leave(object sender, EventArgs e)
        {
            if (maskedTextBox7.Text.Trim() == string.Empty)
                maskedTextBox7.Text = "00";
            if (Convert.ToInt16(maskedTextBox7.Text.Trim()) > 59)
                maskedTextBox7.Text = "59";
            if (maskedTextBox7.Text.Trim().Length == 1)
                maskedTextBox7.Text = "0" + maskedTextBox7.Text.Trim();
        }


        //====================================================================================
        private void QC_Shown(object sender, EventArgs e)
        {
            // Fills grid2 once the form is on screen.
            Grid2_Refresh();
        }
        private void Grid2_Select()
        {
            // Does nothing when grid2 has no current cell, for example when it is empty.
            if (grid2.CurrentCell == null)
                return;
            // The reception key kept in Tag is used by the QC lookup below and by
            // toolStripButton5.
            nTextBox1.Tag = grid2["pk2", grid2.CurrentCell.RowIndex].Value;
            nTextBox1.Text = grid2["code2", grid2.CurrentCell.RowIndex].Value.ToString();
            GetReceptionInfo();
            DataTable dt = new DataTable();
            // Looks for an existing QC record for this reception within the current fpCode. Only
            // the first matching row is used.
            dt = Public.DBManagement.MainAction.PublicSelect("select pk from carqc where receptionPK = " + nTextBox1.Tag + " and fpCode =" + Public.PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                // Edit mode: label31 (blinked by timer1) shows that a QC record exists. qcPK is
                // set only while GetInfo runs and is then reset to 0, while qcPK1 keeps the key
                // for delete and print.
                this.label31.Visible = true;
                qcPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                status = "edit";
                buttonX7.Enabled = false;
                qcPK1 = qcPK;
                GetInfo();
                qcPK = 0;
            }
            else
            {
                // New mode: hides the indicator, enables buttonX7 and clears only the body fields,
                // so the selected reception stays in place.
                label31.Visible = false;
                status = "new";
                buttonX7.Enabled = true;
                FormClearBody();
            }

            // buttonX9 is enabled only when every grid1 row's "finished" cell is Maroon. One other
            // colour disables it. If grid1 has no rows, buttonX9 keeps its previous state.
            if (grid1.Rows.Count > 0)
            {
                bool type1 = true;
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1["finished", i].Style.BackColor != Color.Maroon)
                    {
                        type1 = false;
                        break;
                    }
                }
                if (type1 == false)
                {
                    buttonX9.Enabled = false;
                }
                else
                {
                    buttonX9.Enabled = true;
                }
            }
        }
        private void grid2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Grid2_Select();
        }
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Grid2_Select();
            }
        }
        //====================================================================================

        private void toolStripButton2_Enter(object sender, EventArgs e)
        {
            toolStripButton2.BackColor = Color.Yellow;
        }

        private void toolStripButton2_Leave(object sender, EventArgs e)
        {
            toolStripButton2.BackColor = System.Drawing.Color.White;
        }

        private void toolStripButton2_TextChanged(object sender, EventArgs e)
        {
            #region SearchGrid2
            // Empty search text makes every grid2 row visible again.
            if (toolStripButton2.Text == string.Empty)
            {
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    grid2.Rows[i].Visible = true;
                }
            }
            else
            {
                try
                {
                    // If the last character typed is the first form of yeh, every occurrence in
                    // the text is replaced by the second form, and the caret is moved to the end.
                    // Any exception here is ignored and filtering continues.
                    if (toolStripButton2.Text.Substring(toolStripButton2.Text.Length - 1, 1) == "ی")
                    {
                        toolStripButton2.Text = toolStripButton2.Text.Replace("ی", "ي");
                        toolStripButton2.Select(toolStripButton2.Text.Length, 1);
                    }
                }
                catch { }
                // A row stays visible when any of seven columns (date, code, model, chassis, name,
                // national code, economic code) contains the trimmed text. For example, typing
                // "123" keeps rows whose code or national code includes 123.
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    if (grid2["date2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["code2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["model2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["shasi2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["name2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["nationalCode2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()) || grid2["eqtesadiCode2", i].Value.ToString().Contains(toolStripButton2.Text.Trim()))

                        grid2.Rows[i].Visible = true;
                    else
                        grid2.Rows[i].Visible = false;

                }
            }
            #endregion
        }

        private void toolStripButton3_ButtonClick(object sender, EventArgs e)
        {

        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Opens the FreeUpCarTable dialog for the reception key held in nTextBox1.Tag.
            if (nTextBox1.Tag != string.Empty)
            {
                FreeUpCarTable fu = new FreeUpCarTable(Convert.ToInt64(nTextBox1.Tag));
                fu.ShowDialog();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick swaps label31's back and fore colours between Maroon and White, which
            // makes the QC-exists indicator blink.
            if (label31.BackColor == Color.Maroon)
            {
                label31.BackColor = Color.White;
                label31.ForeColor = Color.Maroon;
            }
            else
            {
                label31.BackColor = Color.Maroon;
                label31.ForeColor = Color.White;
            }
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Requires at least one row. The selected row's key and its reception code are stored
            // in Reception's static fields before the dialog is shown.
            if (grid2.Rows.Count > 0)
            {
                Reception r = new Reception();
                Reception.receptionPK = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                Reception.receptionCode = Public.Class1.GetReceptionCode(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), Public.PublicVars.fpCode);
                r.ShowDialog();
            }
        }


        //===============================================================================================
        private void QC_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwards every key pressed on this form to the main form's global hotkey handler as
            // an integer key code.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
        }

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the components container is disposed only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
