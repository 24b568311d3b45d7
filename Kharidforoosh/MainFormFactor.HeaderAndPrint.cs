/*
 * Handles the invoice form's discount fields, row deletion, keyboard navigation, saved column
 * widths and printing. calcTotalSZ adds up a per-row profit or loss for sales invoices, takes off
 * the header discount, and shows the sign in color. Deleting a row and editing the discount both
 * end in CalculateTotalPrice, and row deletion also reruns calcTotalSZ so the profit label matches
 * the grid. Print settings come from the settingKharidForoosh row for fpCode1: DefineDefaultPrint
 * checks the matching layout button when the form is shown, SetWM applies watermarks for the
 * checked layout, GotoPrintDialog opens the print dialog with the configured copy count, and the
 * static printOnTime prints directly with no dialog.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Public;


namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        #region للفاکتورهای فروش
        /// <summary>
        /// Computes the profit/loss figure only when label19 is visible and the invoice type is
        /// "foroosh". label21.Tag holds the running number and label21.Text shows the formatted
        /// result, so both are reset to zero before summing.
        /// </summary>
        private void calcTotalSZ()
        {
            if (label19.Visible)
            {
                if (factorType == "foroosh")
                {
                    label21.Tag = 0;
                    label21.Text = "0";
                    // Loops over every grid row except the last and adds the SZCalc result for
                    // each row's store, item, quantity and line total (commas stripped). The date
                    // argument is calendar2's date plus calendar2.Tag, joined by a space.
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        label21.Tag = Convert.ToDouble(label21.Tag) + Public.Class1.SZCalc(false, Convert.ToInt64(grid1["anbarPK", i].Value), Convert.ToInt64(grid1["kalaPK", i].Value), Convert.ToDouble(grid1["quan", i].Value), Convert.ToDouble(grid1["totalPrice2", i].Value.ToString().Replace(",", "")), calendar2.GetDate() + " " + calendar2.Tag, factorType);
                    }

                    // Discount mode 1 takes the nTextBox2 amount off the total as a fixed value.
                    if (comboBox3.SelectedIndex == 1)
                    {
                        label21.Tag = Convert.ToDouble(label21.Tag) - Convert.ToDouble(nTextBox2.SimpleText);
                    }
                    // Discount mode 2 treats nTextBox2 as a percentage of label6.Tag. For example,
                    // label6.Tag = 2,000,000 and nTextBox2 = 5 subtracts 2,000,000 × 5 / 100 =
                    // 100,000.
                    if (comboBox3.SelectedIndex == 2)
                    {
                        label21.Tag = Convert.ToDouble(label21.Tag) - Convert.ToDouble(label6.Tag) * Convert.ToDouble(nTextBox2.SimpleText) / 100;
                    }
                    // The sign of the final figure picks the display. Positive shows the
                    // money-formatted amount with the profit word in green, negative shows the
                    // loss word in red, and exactly zero shows the no-profit-no-loss text in
                    // black.
                    if (Convert.ToDouble(label21.Tag) > 0)
                    {
                        label21.Text = Public.Class1.money(label21.Tag.ToString()) + "   سود";
                        label21.ForeColor = System.Drawing.Color.Green;
                    }
                    if (Convert.ToDouble(label21.Tag) < 0)
                    {
                        label21.Text = Public.Class1.money(label21.Tag.ToString()) + "   زیان";
                        label21.ForeColor = System.Drawing.Color.Red;
                    }
                    if (Convert.ToDouble(label21.Tag) == 0)
                    {
                        label21.Text = "فاقد سود و زیان";
                        label21.ForeColor = System.Drawing.Color.Black;
                    }
                }
            }
        }         
        #endregion

        #region للکل فاکتورهای فروش وخرید
        #region نوار ابزار
        /// <summary>
        /// Deletes the current grid row after a Yes/No confirmation, then recomputes the invoice
        /// total and the profit figure.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خط را حذف کنید?", "توجه",
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.
                        DialogResult.Yes)
                {
                    // The row's "pk" value is recorded in deletedRowsPK before RemoveAt, because
                    // after removal that value can no longer be read from the grid. Rows with a
                    // null pk are removed without being recorded.
                    if (grid1.Rows.Count > 0)
                    {
                        if (grid1["pk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            deletedRowsPK.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        }
                    }
                    // If this throws, for example because there is no current cell, the empty
                    // catch ends the handler silently and the totals are not recalculated.
                    grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                    CalculateTotalPrice();
                    calcTotalSZ();
                }
            }
            catch (Exception)
            { }
        }
        #endregion
        #region تخفیف
        /// <summary>
        /// Up moves focus back to textBox3. Enter or Down moves focus into the grid.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                textBox3.Focus();
            }
            // Uses the non-short-circuit "|". Both comparisons are plain bools, so the result is
            // the same as "||".
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Down)
            {
                grid1.Focus();
                grid1.Select();
            }

        }
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }
        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                nTextBox2.Focus();
            }
        }
        private void comboBox3_Enter(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.Yellow;
        }
        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;

        }
        /// <summary>
        /// Restores the white background and substitutes "0.0" for an empty field so the numeric
        /// conversion below has text to parse.
        /// </summary>
        private void nTextBox2_Leave(object sender, EventArgs e)
        {

            nTextBox2.BackColor = Color.White;
            if (nTextBox2.Text == string.Empty)
            {
                nTextBox2.Text = "0.0";
            }
            try
            {
                // A zero discount switches the mode combo back to index 0. That mode's
                // SelectedIndexChanged handler then disables this box and zeroes the related
                // fields. If the text cannot be converted, the decimal-symbol message is shown
                // instead.
                if (Convert.ToDouble(nTextBox2.SimpleText) == 0)
                {
                    comboBox3.SelectedIndex = 0;
                }
            }
            catch
            {
                Public.Class1.DecimalSymbolMessage();
            }
        }
        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
        }
        /// <summary>
        /// Recomputes the invoice total on every text change, including changes made in code by
        /// comboBox3_SelectedIndexChanged.
        /// </summary>
        private void nTextBox2_TextChanged(object sender, EventArgs e)
        {
            CalculateTotalPrice();
        }
        /// <summary>
        /// Index 0 is the no-discount mode. It disables the amount box, zeroes the Tag and Text of
        /// both nTextBox2 and label8, and recalculates the total. Setting nTextBox2.Text to "0" can
        /// also trigger one more recalculation through TextChanged. Any other index only enables
        /// the box. Focus then moves to the amount box in every case.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox3.SelectedIndex == 0)
            {
                nTextBox2.Enabled = false;
                nTextBox2.Tag = "0";
                nTextBox2.Text = "0";
                label8.Tag = "0";
                label8.Text = "0";
                CalculateTotalPrice();
            }
            else
            {
                nTextBox2.Enabled = true;
            }
            nTextBox2.Focus();
            nTextBox2.Select();
        }
        #endregion
        /// <summary>
        /// Form-wide shortcuts. The key code is first passed to MainForm.MainForm.CallHotWideKey,
        /// then Insert, F2, Ctrl+P, Ctrl+E and Ctrl+D each click their toolbar button, and Ctrl+Q
        /// shows fpCode1 in a message box.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }
            if (e.KeyCode == Keys.F2)
            {
                toolStripButton2.PerformClick();
            }
            if (e.KeyCode == Keys.P & e.Control)//CKey
            {
                toolStripButton14.PerformClick();
            }
            if (e.KeyCode == Keys.E & e.Control)//CKey
            {
                toolStripButton19.PerformClick();
            }
            if (e.KeyCode == Keys.D & e.Control)//CKey
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.Q & e.Control)//CKey
            {
                MessageBox.Show("fpCode : " + fpCode1);
            }
            // Escape asks for exit confirmation with No as the default button. Answering Yes sets
            // close to true before any further check, so it stays true even if the second prompt
            // is then declined.
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    close = true;
                    // For a new invoice whose first grid row has an item key, a second prompt
                    // warns that the invoice is unsaved, and the form closes only on Yes. A new
                    // invoice with an empty first row, or any invoice not in "new" status, closes
                    // at once.
                    if (status == "new")
                    {
                        if (grid1["kalapk", 0].Value != null)
                        {
                            if (MessageBox.Show("این فاکتور هنوز ثبت نشده است ، آیا می خواهید خارج شوید؟", "توحه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                            {
                                this.Close();
                            }
                        }
                        else
                        {
                            this.Close();
                        }
                    }
                    else
                    {
                        this.Close();
                    }

                }
            }
        }
        #region انتخاب ستون های قابل دیدن
        /// <summary>
        /// Opens the column-visibility dialog for the current invoice type modally and disposes it
        /// once the dialog returns.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            ColsVisible t = new ColsVisible(factorType);
            t.ShowDialog();
            t.Dispose();
        }
        #endregion
        /// <summary>
        /// Only Down is handled. The if/else below is the unbraced body of that key test. Purchase
        /// and "bforoosh" invoices go straight to calendar2. Other types go to comboBox1 if it is
        /// enabled, otherwise to calendar2.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
                if (factorType == "kharid" || factorType == "bforoosh")
                {
                    calendar2.Focus();
                }
                else
                {
                    if (comboBox1.Enabled)
                    {
                        comboBox1.Focus();
                    }
                    else
                    {
                        calendar2.Focus();
                    }
                }
        }
        /// <summary>
        /// Gives the combo the same Ctrl+D shortcut as the form-level handler, so toolStripButton3
        /// fires even while the combo has focus.
        /// </summary>
        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D & e.Control)//CKey
            {
                toolStripButton3.PerformClick();
            }
        }
        /// <summary>
        /// On each hover, sets a tooltip on the discount box that shows label7.Tag money-formatted,
        /// so it reflects the value current at that moment. Nothing is set while label7.Tag is
        /// null.
        /// </summary>
        private void nTextBox2_MouseEnter(object sender, EventArgs e)
        {
            if (label7.Tag != null)
            {
                superTooltip1.SetSuperTooltip(nTextBox2, new DevComponents.DotNetBar.SuperTooltipInfo("مبلغ تخفیف :"
                                    , ""
                                    , Public.Class1.money(label7.Tag.ToString())
                                    , null, null, DevComponents.DotNetBar.eTooltipColor.Fuchsia));
            }
        }
        /// <summary>
        /// Saves the width of every tracked column for the current user and fpCode1 whenever any
        /// column is resized. The save is skipped until formLoadedCompletely is true, so widths
        /// applied while the form loads are not written back.
        /// </summary>
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (formLoadedCompletely)
                {
                    // The existing width row for this user and fpCode1 is deleted before the new
                    // one is inserted, so only the latest set of widths is stored. If any column
                    // lookup below throws, the catch ends the handler after the delete and nothing
                    // is reinserted.
                    Public.DBManagement.MainAction.PublicIUD("delete from kfcolswidth where userPK = " + Public.PublicVars.userPK + " and fpcode = " + fpCode1);
                    // KFColsWidth is a shared holder object. Reset clears values left from earlier
                    // use before each width is copied into it.
                    Public.DBManagement.MainDB.KFColsWidth.Reset();
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_af = grid1.Columns["af"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_bigUnitQuantity = grid1.Columns["bigUnitQuantity"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_depo = grid1.Columns["depo"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_description = grid1.Columns["description"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_fpCode = fpCode1;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_littleUnitQuantity = grid1.Columns["littleUnitQuantity"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_product = grid1.Columns["product"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_takhfifPrice = grid1.Columns["takhfifPrice"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice1 = grid1.Columns["totalPrice1"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice2 = grid1.Columns["totalPrice2"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice3 = grid1.Columns["totalPrice3"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_uniqPrice = grid1.Columns["uniqPrice"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_unit = grid1.Columns["unit"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_afPrice = grid1.Columns["afPrice"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_serial = grid1.Columns["serial"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_hazineh = grid1.Columns["hazineh"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice25 = grid1.Columns["totalPrice25"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_uniqPriceArzi = grid1.Columns["uniqPriceArzi"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_arzPrice = grid1.Columns["arzPrice"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_btUniqPrice = grid1.Columns["btUniqPrice"].Width;
                    // Two properties read from columns with different names:
                    // KFColsWidth_totalQuantity takes "quan" and KFColsWidth_productCode takes
                    // "kalaCode".
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalQuantity = grid1.Columns["quan"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_productCode = grid1.Columns["kalaCode"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_userPK = Public.PublicVars.userPK;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_mostarName = grid1.Columns["mostarName"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_visitor = grid1.Columns["visitor"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_tahvil = grid1.Columns["tahvil"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_arz = grid1.Columns["arz"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_bForooshM = grid1.Columns["bforooshM"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_bForooshMQuantity = grid1.Columns["bforooshMQuantity"].Width;
                    Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_feature = grid1.Columns["feature"].Width;
                    // Writes the filled holder as one row through the public connection string.
                    Public.DBManagement.MainDB.KFColsWidth.Insert(Public.PublicVars.publicConString);
                }
            }
            catch
            { }
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;

        }

        private void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;

        }

        private void textBox5_Enter(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.Yellow;
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.White;

        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;

        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;

        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;

        }
        #region تمام متغیر متن ها وقتی روی آنهاست بک گراند زرد می شود
        /// <summary>
        /// textBox2 through textBox5 form a keyboard chain: comboBox1 to textBox4, textBox5,
        /// textBox2, textBox3, then the grid. Down and Enter move forward along the chain, and Up
        /// moves back. For textBox2, Up goes to textBox5, and Down or Enter goes to textBox3.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                textBox5.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                textBox3.Focus();
            }
            if (e.KeyCode == Keys.Return)
            {
                textBox3.Focus();
            }
        }
        /// <summary>
        /// For textBox4, Up returns to comboBox1, and Down or Enter goes to textBox5.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                comboBox1.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                textBox5.Focus();
            }
            if (e.KeyCode == Keys.Return)
            {
                textBox5.Focus();
            }
        }
        /// <summary>
        /// For textBox3, the last box in the chain, Enter or Down hands focus to the grid.
        /// </summary>
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                textBox2.Focus();
            }
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Down)
            {
                grid1.Focus();
                grid1.Select();
            }
        }
        /// <summary>
        /// For textBox5, Up goes to textBox4, and Down or Enter goes to textBox2.
        /// </summary>
        private void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                textBox4.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                textBox2.Focus();
            }
            if (e.KeyCode == Keys.Return)
            {
                textBox2.Focus();
            }
        }
        #endregion
        
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
        }
        #region کپی فاکتور
        private void comboBoxEx1_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Copies the invoice chosen in comboBox2 into a sales invoice. combo2PK is indexed in step
        /// with comboBox2's items, so the selected index gives the source invoice key.
        /// </summary>
        private void ConvertToForooshBtn_Click(object sender, EventArgs e)
        {
            Public.Class1.CopyFactor(combo2PK[comboBox2.SelectedIndex], fpCode1, "foroosh");
        }
        /// <summary>
        /// Same copy as the sales version, with "kharid" as the target type.
        /// </summary>
        private void ConvertToKharidBtn_Click(object sender, EventArgs e)
        {
            Public.Class1.CopyFactor(combo2PK[comboBox2.SelectedIndex], fpCode1, "kharid");
        }
        
        #endregion
        
        /// <summary>
        /// این تابع با توجه به روزات ذخیره شده در ای دی های ذیر چاپگر را انتخاب می کند
        /// </summary>
        private void DefineDefaultPrint()
        {
            // Reads printType for fpCode1. With no settings row, the buttons keep their current
            // check state.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select depoOutPrintSelect,printType from settingKharidForoosh where fpCode = " + fpCode1);
            if (dt.Rows.Count > 0)
            {
                // All nine layout buttons are unchecked first, so at most one is left checked. A
                // printType that matches none of the names below leaves every button unchecked.
                simpleA5PortrateBtn.Checked = false;
                simpleA5Portrate2Btn.Checked = false;
                simpleA5PortrateWithSerialBtn.Checked = false;
                simpleA5PortrateWithSerialBtnLandScape.Checked = false;
                daraeeA4LandscapeBtn.Checked = false;
                simpleA4PortrateBtn.Checked = false;
                Simplea4Landscape2.Checked = false;
                PrintCustomizeBtn.Checked = false;
                fishPrintBtn1.Checked = false;
                // Each comparison lowercases the stored value, so a stored "SimpleA4Landscape2"
                // still checks Simplea4Landscape2.
                if (dt.Rows[0]["printType"].ToString().ToLower() == "fishprint")
                {
                    fishPrintBtn1.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portrate")
                {
                    simpleA5PortrateBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portrate2")
                {
                    simpleA5Portrate2Btn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portratewithserial")
                {
                    simpleA5PortrateWithSerialBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portratewithseriallandscape")
                {
                    simpleA5PortrateWithSerialBtnLandScape.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "daraeea4landscape")
                {
                    daraeeA4LandscapeBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea4portrate")
                {
                    simpleA4PortrateBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea4landscape2")
                {
                    Simplea4Landscape2.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "printcustomize")
                {
                    PrintCustomizeBtn.Checked = true;
                }
            }
        }
        /// <summary>
        /// Runs once the form is first displayed. It restores the saved default layout, then, for
        /// sales invoices only, disables the discount combo, the amount box and label7 when
        /// SetTakhfifAccess returns false for the current user. Finally it selects the first tab.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            DefineDefaultPrint();
            if (factorType == "foroosh")
            {
                if (!Public.Class1.SetTakhfifAccess(Public.PublicVars.userPK))
                {
                    comboBox3.Enabled = false;
                    nTextBox2.Enabled = false;
                    label7.Enabled = false;
                }
            }
            tabControl1.SelectedTab = tabControl1.Tabs["tabItem1"];
        }
        /// <summary>
        /// Applies the watermark text and then the watermark picture to the report for whichever
        /// layout button is checked. Only these five layouts are handled, and the other layouts get
        /// no watermark calls. st keeps the return value of the last call made.
        /// </summary>
        private void SetWM(Stimulsoft.Report.StiReport sti)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            if (simpleA5PortrateBtn.Checked)
            {
                st = Public.Class1.SetWMText(this.Name, "simplea5portrate", sti);
                st = Public.Class1.SetWMPic(this.Name, "simplea5portrate", sti);
            }
            if (simpleA5PortrateWithSerialBtn.Checked)
            {
                st = Public.Class1.SetWMText(this.Name, "simplea5portratewithserial", sti);
                st = Public.Class1.SetWMPic(this.Name, "simplea5portratewithserial", sti);
            }
            if (daraeeA4LandscapeBtn.Checked)
            {
                st = Public.Class1.SetWMText(this.Name, "daraeea4landscape", sti);
                st = Public.Class1.SetWMPic(this.Name, "daraeea4landscape", sti);
            }
            if (simpleA4PortrateBtn.Checked)
            {
                st = Public.Class1.SetWMText(this.Name, "simplea4portrate", sti);
                st = Public.Class1.SetWMPic(this.Name, "simplea4portrate", sti);
            }
            if (Simplea4Landscape2.Checked)
            {
                st = Public.Class1.SetWMText(this.Name, "simplea4landscape2", sti);
                st = Public.Class1.SetWMPic(this.Name, "simplea4landscape2", sti);
            }
        }
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// این تابع به قصد چاپ مستقیم فاکتور بعد از ذخیره زدن صدا زده می شود
        /// </summary>
        /// <param name="factorPK"></param>
        private void GotoPrintDialog(long factorPK, string defBtn)
        {
            try
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                // Reads the settings row for fpCode1 to get the number of copies. With no row,
                // printQuantity stays at its default of 1.
                dt = Public.DBManagement.MainAction.PublicSelect(@"select * from settingKharidForoosh where fpCode = " + fpCode1);
                int printQuantity = 1;

                if (dt.Rows.Count < 1)
                {
                }
                else
                {
                    //برای تعداد نسخه قابل چاپ
                    if (factorType == "foroosh")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printForooshQuantity"]);
                    }
                    if (factorType == "kharid")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printKharidQuantity"]);
                    }
                    if (factorType == "bkharid")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printbkharidQuantity"]);
                    }
                    if (factorType == "bforoosh" || factorType == "bkhadamatcarfix")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printbForooshQuantity"]);
                    }
                    if (factorType == "pamani")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printpamaniQuantity"]);
                    }
                    if (factorType == "damani")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printdamaniQuantity"]);
                    } if (factorType == "pishfactorforoosh")
                    {
                        printQuantity = Convert.ToInt32(dt.Rows[0]["printpishfactorForooshQuantity"]);
                    }
                }
               // Public.Print takes a list of invoice keys, so the single key is wrapped in a
               // one-element list.
               List<long> factorHeaderPK = new List<long>();
                factorHeaderPK.Add(factorPK);
                Public.Print frmPrintDialog = new Public.Print("MainFormFactor",defBtn, printQuantity, factorHeaderPK);
                frmPrintDialog.ShowDialog();
                dt.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// برای پرینت خودکار فاکتور بعد از سواپ
        /// </summary>
        /// <param name="factorHeaderPK"></param>
        /// <param name="printerName"></param>
        /// <param name="printQuantity"></param>
        public static void printOnTime(long factorHeaderPK, string printerName, int printQuantity)
        {
            try
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect(@"select * from settingKharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                }
                else
                {
                    // Only this comparison lowercases printType. Every branch after it matches the
                    // stored text exactly, including the capital L in "simplea4Landscape2".
                    if ((dt.Rows[0]["printType"].ToString().ToLower() == "fishprint"))
                    {
                        // A printCustomizePK of "0" calls the routine with the customize flag
                        // false and key 0. Any other value passes true and that key converted to
                        // Int64. This same pattern repeats in every branch.
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorFishPrint(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", true, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorFishPrint(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", true, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea5portrate"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA5Portrate(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", true, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA5Portrate(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", true, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea5portrate2"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA5Portrate2(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", true, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA5Portrate2(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", true, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea5portratewithserial"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA5PortrateWithSerial(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", false, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA5PortrateWithSerial(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea5portratewithseriallandscape"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", false, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "daraeea4landscape"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorDaraeeA4Landscape(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", false, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorDaraeeA4Landscape(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea4portrate"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA4Portrate(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", false, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA4Portrate(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                        }
                    }
                    if ((dt.Rows[0]["printType"].ToString() == "simplea4Landscape2"))
                    {
                        if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                        {
                            //دستوری برای چاپ فاکتور بر اساس دیتاهای موجود در جداول است
                            Public.Class1.PrintFactorSimpleA4Landscape2(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), false, 0, "", false, printerName);
                        }
                        else
                        {
                            Public.Class1.PrintFactorSimpleA4Landscape2(factorHeaderPK, "directprint", fpCode1, "mainformfactor", Convert.ToInt16(printQuantity), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                        }
                    }
                    // A "printcustomize" type matches but prints nothing here.
                    if ((dt.Rows[0]["printType"].ToString() == "printcustomize"))
                    {
                    }
                }     
                dt.Dispose();
            }
            catch
            { }
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the shared settings dialog for the "kharidforoosh" section modally and disposes it
        /// when the dialog closes.
        /// </summary>
        private void toolStripButton13_Click_1(object sender, EventArgs e)
        {
            Public.Setting sett = new Public.Setting("kharidforoosh");
            sett.ShowDialog();
            sett.Dispose();
        }

        private void معرفیکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        #endregion

    }

}
