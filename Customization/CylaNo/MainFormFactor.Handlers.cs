/*
 * Event handlers and helpers for an invoice form that share the grid `grid1`, the `factorType` and
 * `status` strings and the totals labels. For sales invoices, `calcTotalSZ` sums a per-row profit
 * or loss from `Public.CommonHelpers.SZCalc`, takes off the invoice discount and shows the result;
 * row deletion and discount edits trigger recalculation. Two buttons turn the selected document
 * into a sales or purchase invoice: they drop its old accounting documents, rewrite the header and
 * issue new ones. Print settings are read from `settingKharidForoosh` at two points:
 * `DefineDefaultPrint` ticks the matching print menu items when the form is shown, and
 * `printOnTime` later picks the layout and copy count for a direct print. The remaining handlers
 * move focus between fields, highlight the focused field, map shortcut keys to toolbar buttons,
 * save column widths per user, and open related forms behind access checks.
 */
using System;
using Public;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient ;
using System.Data.OleDb;
using Dossiers.Contacts;
using DevComponents.DotNetBar;
using Dossiers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components ;
using Stimulsoft.Report.Preview  ;



namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {


        /// <summary>
        /// Computes the invoice's profit or loss into label21, keeping the running number in
        /// `label21.Tag` and the formatted text in `label21.Text`. Only sales invoices ("foroosh")
        /// are computed; for any other `factorType` the label is left as it was.
        /// </summary>
        void calcTotalSZ()
        {


            // A hidden label19 turns the whole calculation off, so label21 keeps whatever it
            // showed before.
            if (label19.Visible == false)
            {
                return;
            }

            if (factorType == "foroosh")
            {
                label21.Tag = 0;
                label21.Text = "0";



                // The loop stops one short of `Rows.Count`, so the last grid row is left out of
                // the sum.
                for (int i = 0; i < grid1.Rows.Count - 1  ; i++)
                {
                    // For each row, `SZCalc` receives the warehouse key, product key, quantity,
                    // the `totalPrice2` amount and the invoice date plus the time in
                    // `calendar2.Tag`. Its result is added to the total. Example: rows returning
                    // 500 and -200 give 300.
                    label21.Tag = Convert.ToDouble(label21.Tag) + Public.CommonHelpers.SZCalc(false, Convert.ToInt64(grid1["anbarPK", i].Value), Convert.ToInt64(grid1["kalaPK", i].Value), Convert.ToDouble(grid1["quan", i].Value), Convert.ToDouble(grid1["totalPrice2", i].Value), calendar2.GetDate() + " " + calendar2.Tag, "foroosh");

                }

                


                ////محاسبه تخفیفات

                if (comboBox3.SelectedIndex == 1)
                {
                    // Discount mode 1 takes off `nTextBox2` as a fixed amount. Continuing the
                    // example, 300 minus 50 leaves 250.
                    label21.Tag = Convert.ToDouble(label21.Tag) - Convert.ToDouble(nTextBox2.SimpleText);

                }

                if (comboBox3.SelectedIndex == 2)
                {
                    // Discount mode 2 treats `nTextBox2` as a percentage of `label6.Tag`. With
                    // `label6.Tag` at 1000 and 10 entered, 100 is taken off.
                    label21.Tag = Convert.ToDouble(label21.Tag) - (Convert.ToDouble(label6.Tag) * Convert.ToDouble(nTextBox2.SimpleText) / 100);

                }

                // The three checks that follow cover all outcomes. A positive total is shown as
                // money with the word for profit in green, a negative one with the word for loss
                // in red, and exactly zero as a "no profit or loss" text in black.
                if (Convert.ToDouble(label21.Tag)> 0)
                {
                    label21.Text = Public.CommonHelpers.money(label21.Tag.ToString()) + "   سود";
                    label21.ForeColor = Color.Green;
                }

                if (Convert.ToDouble(label21.Tag) < 0)
                {
                    label21.Text = Public.CommonHelpers.money(label21.Tag.ToString()) + "   زیان";
                    label21.ForeColor = Color.Red;
                }

                if (Convert.ToDouble(label21.Tag) == 0)
                {
                    label21.Text = "فاقد سود و زیان";
                    label21.ForeColor = Color.Black;
                }
            }
        }


        /// <summary>
        /// Deletes the current grid line after a Yes/No confirmation, then refreshes the price
        /// total and the profit/loss label.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خط را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // A row whose `pk` cell has a value has its key kept in `deletedRowsPK`; a row
                    // with no key is only removed from the grid.
                    if (grid1.Rows.Count > 0 )
                    {
                        if (grid1["pk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            deletedRowsPK.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        }
                    }
                    {
                        // This block is not governed by the row-count check above; it runs
                        // whenever the user answers Yes. If there is no current cell, the
                        // exception from `RemoveAt` ends in the empty catch and the totals are not
                        // recalculated.
                        grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);

                        // The price total is recalculated before the profit/loss label because
                        // `calcTotalSZ` reads `label6.Tag` for percentage discounts.
                        CalculateTotalPrice();
                        calcTotalSZ();
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Down arrow in `textBox1` moves input to the grid. `Focus` and `Select` are
            // both called to put the grid in control.
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Down))
            {
                grid1.Focus();
                 grid1.Select();
            }
        }


        private void textBox1_Enter(object sender, EventArgs e)
        {
            // The field turns yellow while focused and goes back to white in `textBox1_Leave`.
            // `comboBox3` and `nTextBox2` follow the same pattern with their own Enter and Leave
            // handlers.
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the discount-mode combo moves on to the discount value box.
            if ((e.KeyCode == Keys.Return )  )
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

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
            if (nTextBox2.Text == string.Empty)
            {
                nTextBox2.Text = "0.0";
            }
        }

        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
        }

        private void nTextBox2_TextChanged(object sender, EventArgs e)
        {
            // Any change to the discount value recalculates the invoice total. The profit/loss
            // label is not refreshed here.
            CalculateTotalPrice();

            
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mode 0 means no discount. The value box is disabled and zeroed in both Tag and Text,
            // and label8 is zeroed the same way. Any other mode only re-enables the box, keeping
            // whatever value it held.
            if (comboBox3.SelectedIndex == 0)
            {
                nTextBox2.Enabled = false;
                nTextBox2.Tag = "0";
                nTextBox2.Text = "0";

                label8.Tag = "0";
                label8.Text = "0";
                
            }
            else
            {
                nTextBox2.Enabled = true;

            }

            // Focus goes to the value box in every mode, including mode 0, where the box has just
            // been disabled.
            nTextBox2.Focus();
            nTextBox2.Select();


        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key pressed on the form is first passed, as its integer key code, to
            // `MainForm.MainForm.CallHotWideKey`. The form's own shortcuts below run after that
            // call.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if ((e.KeyCode == Keys.R) && (e.Control == true))
            {
                // Ctrl+R shows the Tag values of the three picture boxes joined by dashes. Each
                // `Tag` must be non-null, or `ToString` throws.
                MessageBox.Show(pictureBox1.Tag.ToString() + "-" + pictureBox2.Tag.ToString() + "-" + pictureBox3.Tag.ToString());
            }


            // Insert, F2, Ctrl+P, Ctrl+E and Ctrl+D each trigger a toolbar button through
            // `PerformClick`, so the same handlers run as for a mouse click. Several of these
            // checks can match on one key press, since they are separate `if` statements.
            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }

            if (e.KeyCode == Keys.F2)
            {
                toolStripButton2.PerformClick();
            }

            if ((e.KeyCode == Keys.P) && (e.Control == true))
            {
                toolStripButton14.PerformClick();
            }

            if ((e.KeyCode == Keys.E) && (e.Control == true))
            {
                toolStripButton19.PerformClick();
            }

            if ((e.KeyCode == Keys.D) && (e.Control == true))
            {
                toolStripButton3.PerformClick();
            }


            // Escape asks about leaving, with No as the default button. The `close` flag is set
            // before any `Close` call.
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question ,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    
                    close = true;
                    // Only an unsaved ("new") invoice whose first row has a product key gets a
                    // second warning. An empty new invoice, or any saved one, closes straight
                    // away.
                    if (status == "new")
                    {
                        if (grid1["kalapk", 0].Value != null)
                        {

                            if (MessageBox.Show("این فاکتور هنوز ثبت نشده است ، آیا می خواهید خارج شوید؟", "توحه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                            {
                                Close();
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            Close();
                        }

                    }
                    else
                    {
                        Close();
                    }
                }

            }

        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Opens the column-visibility dialog for the current invoice type and waits for it to
            // close.
            ColsVisible f = new ColsVisible (factorType);
            f.ShowDialog();
        }


        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow in `nTextBox1` moves to `comboBoxEx2`.
            if (e.KeyCode == Keys.Down)
            {
                comboBoxEx2.Focus();
            }

        }

        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+D inside `comboBox2` clicks the same button as the form-level Ctrl+D shortcut.
            if ((e.KeyCode == Keys.D) && (e.Control == true))
            {
                toolStripButton3.PerformClick();
            }
        }



        private void nTextBox2_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip shows the discount amount held in `label7.Tag`, formatted as money. If
            // that Tag is null, no tooltip is set on this pass.
            if (label7.Tag != null)
            {

                superTooltip1.SetSuperTooltip(nTextBox2, new SuperTooltipInfo("مبلغ تخفیف :", "", Public.CommonHelpers.money(label7.Tag.ToString()), null, null, eTooltipColor.Office2007));
                
            }
        }

        /// <summary>
        /// Saves the grid's column widths for the current user and `fpCode` each time any column
        /// width changes. Every resize replaces the whole saved record.
        /// </summary>
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // The old row for this user and `fpCode` is deleted before the insert below, so at
            // most one width record per pair is written by this handler.
            Public.DBManagement.MainAction.PublicIUD("delete from kfcolswidth where userPK = " + Public.PublicVars.userPK + " and fpcode = " + Public.PublicVars.fpCode);
            // `KFColsWidth` is a shared record object. `Reset` clears values left over from
            // earlier use before the fields are filled.
            Public.DBManagement.MainDB.KFColsWidth.Reset();
            // Each column is looked up by name. A name missing from the grid gives a null column,
            // and reading `.Width` then throws.
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_af = grid1.Columns["af"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_bigUnitQuantity  = grid1.Columns["bigunitQuantity"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_depo = grid1.Columns["depo"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_description  = grid1.Columns["description"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_fpCode  = Public.PublicVars.fpCode ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_littleUnitQuantity = grid1.Columns["littleUnitQuantity"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_product = grid1.Columns["product"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_takhfifPrice  = grid1.Columns["takhfifPrice"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice1 = grid1.Columns["totalPrice1"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice2 = grid1.Columns["totalPrice2"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice3 = grid1.Columns["totalPrice3"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_uniqPrice = grid1.Columns["uniqPrice"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_unit = grid1.Columns["unit"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_afPrice  = grid1.Columns["afPrice"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_serial = grid1.Columns["serial"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_hazineh = grid1.Columns["hazineh"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalPrice25 = grid1.Columns["totalPrice25"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_uniqPriceArzi = grid1.Columns["uniqPriceArzi"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_arzPrice = grid1.Columns["arzPrice"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_btUniqPrice  = grid1.Columns["btUniqPrice"].Width ;
            // Two fields take their width from columns with different names: `totalQuantity` comes
            // from "quan" and `productCode` from "kalaCode".
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_totalQuantity = grid1.Columns["quan"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_productCode = grid1.Columns["kalaCode"].Width ;
            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_userPK = Convert.ToInt64(Public.PublicVars.userPK );

            Public.DBManagement.MainDB.KFColsWidth.KFColsWidth_mostarName = grid1.Columns["mostarName"].Width;


            // The record is written through `publicConString` after every field, including the
            // user and `fpCode` keys, has been set.
            Public.DBManagement.MainDB.KFColsWidth.Insert(Public.PublicVars.publicConString );
        }

        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            // Up arrow in `textBox4` moves back to `comboBox1`.
            if (e.KeyCode == Keys.Up)
            {
                comboBox1.Focus();
            }
        }

        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // `textBox3` sends Enter or Down to the grid the same way `textBox1_KeyDown` does.
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Down))
            {
                grid1.Focus();
                 grid1.Select();
            }
        }

        /// <summary>
        /// Converts the document selected in `comboBox2` into a sales invoice and reissues its
        /// accounting entries, after a confirmation.
        /// </summary>
        private void ConvertToForooshBtn_Click(object sender, EventArgs e)
        {
            long pk = 0;

            // With nothing selected (index -1) there is no key to convert, so nothing happens.
            if (comboBox2.SelectedIndex == -1)
            {
                return;
            }

            // `combo2PK` runs parallel to `comboBox2`'s items. The selected index picks the header
            // key of the chosen document.
            pk = combo2PK[comboBox2.SelectedIndex];

            if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را به فاکتور فروش تبدیل کنید؟" , "توجه" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Existing documents and their related entries for this key are removed first,
                // using the code 38, so that the ones issued below do not sit beside them.
                Public.SodooreAsnad.Delete(pk, 38, Public.PublicVars.fpCode);

                Public.SodooreAsnad.DeleteShenavar(pk, 38, Public.PublicVars.fpCode);

                // The header's type becomes "foroosh" and its code becomes whatever
                // `maxNumberFactor` returns for sales in this `fpCode`. The header must carry its
                // new type before the `SodooreAsnad` calls below generate entries for it.
                Public.DBManagement.MainAction.PublicIUD("update factorHeader set factorType = 'foroosh' , code = " + Public.CommonHelpers.maxNumberFactor("foroosh", Public.PublicVars.fpCode) + " where pk = " + pk );
                // Five issuing calls follow in a fixed sequence: the sale itself, per-line
                // discounts, total discount, per-line additions and total additions. Each gets the
                // key as a string, `shenavarTbl` and the current `fpCode`.
                Public.SodooreAsnad.Foroosh(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.TakhfifatForoosh(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.TakhfifatForooshTotal(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.AFForoosh(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.AFForooshTotal(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);

                // The form's load handler is run again so the controls show the converted
                // document.
                MainForm_Load(null, null);

            }



        }

        /// <summary>
        /// Mirrors `ConvertToForooshBtn_Click` for purchase invoices. It passes 39 to the delete
        /// calls, sets the type to "kharid" with a purchase number from `maxNumberFactor`, and uses
        /// the purchase variants of the issuing calls.
        /// </summary>
        private void ConvertToKharidBtn_Click(object sender, EventArgs e)
        {
            long pk = 0;

            if (comboBox2.SelectedIndex == -1)
            {
                return;
            }

            pk = combo2PK[comboBox2.SelectedIndex];

            if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را به فاکتور خرید تبدیل کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Public.SodooreAsnad.Delete(pk, 39, Public.PublicVars.fpCode);

                Public.SodooreAsnad.DeleteShenavar(pk, 39, Public.PublicVars.fpCode);

                Public.DBManagement.MainAction.PublicIUD("update factorHeader set factorType = 'kharid' , code = " + Public.CommonHelpers.maxNumberFactor("kharid", Public.PublicVars.fpCode) + " where pk = " + pk );
                Public.SodooreAsnad.Kharid(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.TakhfifatKharid(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.TakhfifatKharidTotal(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.AFKharid(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);
                Public.SodooreAsnad.AFKharidTotal(pk.ToString(), shenavarTbl, Public.PublicVars.fpCode);

                MainForm_Load(null, null);

            }
        }

        /// <summary>
        /// Ticks the print-layout and warehouse-exit print menu items to match the saved settings
        /// for the current `fpCode`.
        /// </summary>
        private void DefineDefaultPrint()
        {

            DataTable dt = new DataTable();

            dt = Public.DBManagement.MainAction.PublicSelect("select depoOutPrintSelect,printType from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);

            // With no settings row, every menu item keeps its current state. With a row, every
            // layout item is cleared first, so at most the one matching item ends up checked.
            if (dt.Rows.Count > 0)
            {
                a5PortrateAtlasPartBtn.Checked = false;
                simpleA5PortrateBtn.Checked = false;
                simpleA5PortrateWithSerialBtn.Checked = false;
                simpleA5PortrateWithSerialBtnLandScape.Checked = false;
                daraeeA4LandscapeBtn.Checked = false;
                simpleA4PortrateBtn.Checked = false;
                Simplea4Landscape2.Checked = false;

                PrintCustomizeBtn.Checked = false;

                // The stored `printType` is lowercased before each comparison, so any
                // capitalisation in the database matches. A value that matches none of the names
                // leaves every layout item unchecked.
                if (dt.Rows[0]["printType"].ToString().ToLower() == "a5portrateatlaspart")
                {
                    a5PortrateAtlasPartBtn.Checked = true;
                }

                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portrate")
                {
                    simpleA5PortrateBtn.Checked = true;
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

                // The warehouse-exit print choice is handled the same way: both items are cleared,
                // then the one named in `depoOutPrintSelect` is checked.
                depoOuta4ToolStripMenuItem.Checked = false;
                depoOuta5ToolStripMenuItem.Checked = false;

                if (dt.Rows[0]["depoOutPrintSelect"].ToString().ToLower() == "depoouta4toolstripmenuitem")
                {
                    depoOuta4ToolStripMenuItem.Checked = true;
                }

                if (dt.Rows[0]["depoOutPrintSelect"].ToString().ToLower() == "depoouta5toolstripmenuitem")
                {
                    depoOuta5ToolStripMenuItem.Checked = true;
                }

            }

            dt.Dispose();

        }

        private void MainForm_Shown(object sender, EventArgs e)
        {

            // Print defaults are applied once the form is first shown.
            DefineDefaultPrint();

        }

        /// <summary>
        /// Applies watermark text and then a watermark picture to `sti`, using the currently
        /// checked layout name as the key. The result of the picture call is what is left in
        /// `report`.
        /// </summary>
        void SetWM(Stimulsoft.Report.StiReport sti)
        {
            DataTable dt = new DataTable();

            // Five layouts have branches here. With A5 atlas-part, A5 serial landscape or custom
            // print checked, no watermark call is made.
            if (simpleA5PortrateBtn.Checked)
            {
                report = Public.CommonHelpers.SetWMText(Name, "simplea5portrate", sti);
                report = Public.CommonHelpers.SetWMPic(Name, "simplea5portrate", sti);
            }


            if (simpleA5PortrateWithSerialBtn.Checked)
            {
                report = Public.CommonHelpers.SetWMText(Name, "simplea5portratewithserial", sti);
                report = Public.CommonHelpers.SetWMPic(Name, "simplea5portratewithserial", sti);
            }

            if (daraeeA4LandscapeBtn.Checked)
            {
                report = Public.CommonHelpers.SetWMText(Name, "daraeea4landscape", sti);
                report = Public.CommonHelpers.SetWMPic(Name, "daraeea4landscape", sti);
            }

            if (simpleA4PortrateBtn.Checked)
            {
                report = Public.CommonHelpers.SetWMText(Name, "simplea4portrate", sti);
                report = Public.CommonHelpers.SetWMPic(Name, "simplea4portrate", sti);
            }

            if (Simplea4Landscape2.Checked)
            {
                report = Public.CommonHelpers.SetWMText(Name, "simplea4landscape2", sti);
                report = Public.CommonHelpers.SetWMPic(Name, "simplea4landscape2", sti);
            }

            dt.Dispose();
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prints invoice `factorHeaderPK` directly to `printerName`, using the layout and copy
        /// count stored in the settings for the current `fpCode`.
        /// </summary>
        private void printOnTime(long factorHeaderPK, string printerName)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                // Without a settings row nothing is printed.
                if (dt.Rows.Count < 1)
                {
                    dt.Dispose();
                    return;
                }

                // The copy count column depends on `factorType`, and "bkhadamatcarfix" shares the
                // "bforoosh" count. For any type not listed, `quan` stays 0.
                int quan = 0;

                if (factorType == "foroosh")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printForooshQuantity"]);
                }

                if (factorType == "kharid")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printKharidQuantity"]);
                }

                if (factorType == "bkharid")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printbkharidQuantity"]);
                }

                if (factorType == "bforoosh" || factorType == "bkhadamatcarfix")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printbForooshQuantity"]);
                }

                if (factorType == "pamani")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printpamaniQuantity"]);
                }

                if (factorType == "damani")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printdamaniQuantity"]);
                }

                if (factorType == "pishfactorforoosh")
                {
                    quan = Convert.ToInt32(dt.Rows[0]["printpishfactorForooshQuantity"]);
                }




                // Unlike `DefineDefaultPrint`, these comparisons use `printType` exactly as
                // stored, with no lowercasing.
                if (dt.Rows[0]["printType"].ToString() == "simplea5portrate")
                {
                    // A `printCustomizePK` of "0" selects the built-in layout. Any other value is
                    // passed with the flag true as a custom layout key. Example: a purchase
                    // invoice, A4 portrait, custom key 12 and `printKharidQuantity` 2 call
                    // `PrintFactorSimpleA4Portrate` with 2 copies, true and 12.
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5Portrate(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5Portrate(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }

                if (dt.Rows[0]["printType"].ToString() == "simplea5portratewithserial")
                {
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerial(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerial(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }

                if (dt.Rows[0]["printType"].ToString() == "simplea5portratewithseriallandscape")
                {
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerialLandscape(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerialLandscape(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }

                if (dt.Rows[0]["printType"].ToString() == "daraeea4landscape")
                {
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorDaraeeA4Landscape(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorDaraeeA4Landscape(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }

                if (dt.Rows[0]["printType"].ToString() == "simplea4portrate")
                {
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Portrate(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Portrate(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }

                if (dt.Rows[0]["printType"].ToString() == "simplea4Landscape2")
                {
                    if (dt.Rows[0]["printCustomizePK"].ToString() == "0")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Landscape2(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), false, 0, "", false, printerName);
                    }
                    else
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Landscape2(factorHeaderPK, "directprint", Public.PublicVars.fpCode, "mainformfactor", Convert.ToInt16(quan), true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                }




                // The custom-print type goes through the form's own `PrintCustomize` method
                // instead of a `CommonHelpers` layout method, and it takes no copy count.
                if (dt.Rows[0]["printType"].ToString() == "printcustomize")
                {
                    PrintCustomize(factorHeaderPK, "directprint", "", printerName);
                }


                dt.Dispose();

            }
            catch
            {

            }

        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton13_Click_1(object sender, EventArgs e)
        {
            // Opens the settings dialog in "kharidforoosh" mode and waits for it to close.
            Public.Setting f = new Public.Setting("kharidforoosh");
            f.ShowDialog();
        }

        private void معرفیکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each of these menu handlers opens its form modally only when `HasAccess` allows the
            // named page. Otherwise it shows a permission-denied message.
            if (Public.CommonHelpers.HasAccess("Products"))
            {
                Products f = new Products();
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void معرفیانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Public.CommonHelpers.HasAccess("Depo"))
            {
                global::Dossiers.Depo.Depo f = new global::Dossiers.Depo.Depo();
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // `comboBox1.Tag` holds the selected contact's key. A null Tag converts to 0, so
            // `PassNoCheque` runs only for a positive key.
            if (Convert.ToInt64(comboBox1.Tag) > 0)
            {
                PassNoCheque(Convert.ToInt64(comboBox1.Tag));
            }

            try
            {
                if (factorType == "foroosh")
                {
                    DataTable dt1 = new DataTable();

                    // On sales invoices, this query counts the bounced cheques in the current
                    // `fpCode` whose `dahandeh` is the selected contact.
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select cheque.pk from bargashtChequeCustomer inner join cheque on bargashtChequeCustomer.chequePK = cheque.pk where cheque.fpCode = " + Public.PublicVars.fpCode + " and dahandeh = " + comboBox1.Tag);

                    // With no such cheques the status bar is cleared; otherwise it shows how many
                    // the customer has had. Any failure, such as an empty Tag making the SQL
                    // invalid, leaves the status bar as it was.
                    if (dt1.Rows.Count < 1)
                    {
                        toolStripStatusLabel1.Text = string.Empty;
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = "این مشتری تعداد " + dt1.Rows.Count.ToString() + "  فقره چک برگشتی داشته است";
                    }

                    dt1.Dispose();
                }
            }
            catch
            {
                ;
            }


        }

        private void خریدوفروشآخرToolStripMenuItem_Click(object sender, EventArgs e)
        {

            

        }



        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // Simulates an F5 key press in the active window, so whichever F5 handler is listening
            // runs.
            SendKeys.Send("{F5}");
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

            // The access check comes first. Which contacts form opens depends on `customizeName`,
            // as noted below.
            if (Public.CommonHelpers.HasAccess("ContactsSimple1"))
            {
                // With customizeName "CylaNo", the unqualified ContactsSimple1 resolves to this
                // namespace's class before the one from the using directive. Other customizations
                // open the Dossiers.Contacts form in "customer" mode. Both are shown modeless.
                if (Public.PublicVars.customizeName == "CylaNo")
                {
                    ContactsSimple1 f = new ContactsSimple1();
                    f.Show();
                }
                else
                {
                    global::Dossiers.Contacts.ContactsSimple1 f = new global::Dossiers.Contacts.ContactsSimple1("customer");
                    f.Show();

                }
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }




    }




}
