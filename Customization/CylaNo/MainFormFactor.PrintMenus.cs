/*
 * These are event handlers for an invoice-entry form. Keystrokes in the grid's price and cost
 * columns build up raw text in each cell's Tag and show it formatted, and a key typed in the
 * product column opens a modal product search. Each print menu item first writes its layout key
 * into the settingkharidForoosh row for the current fpCode, inserting the row if none exists, then
 * calls DefineDefaultPrint and, for most items, previews the selected invoice. Other handlers open
 * settings, report and lookup dialogs, fill the grid with stocked products, confirm closing, and
 * move focus between the cost controls.
 */
using System;
using Kharidforoosh;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Resources;
using Public;
using System.Data.SqlClient;
using System.Net.NetworkInformation;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : System.Windows.Forms.Form
    {
         /// <summary>
         /// Key handler for the grid's editing control. For the price and cost columns, a typed
         /// digit or point is appended to the cell's Tag as raw text and backspace takes the last
         /// one off (ApplyTypedKey); the Value shows that text
         /// formatted by CommonHelpers.money. The formatted Value is never parsed back; Tag alone
         /// holds what was typed. Any exception, such as having no current cell, is swallowed, so a
         /// keystroke never raises an error.
         /// </summary>
         void txt_KeyPress(object sender, KeyPressEventArgs e)
         {

             try
             {
                 //uniqPrice
                 if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                 {
                     // A fresh cell has a null Tag, so the first key gives just the typed
                     // character. Typing 1 and then 2 leaves Tag as "1" and then "12".
                     grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = ApplyTypedKey(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag, e.KeyChar);
                     // Value is rebuilt from the whole Tag text on every key, so the display
                     // always matches what has been typed so far. It is never derived from the
                     // previous Value.
                     grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                     grid1.EndEdit();
                 }

                 // Same Tag-then-Value pattern as the price column. Each column keeps its own Tag
                 // per row, so typing in one cell never changes another cell's text.
                 if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "hazineh")
                 {
                     grid1["hazineh", grid1.CurrentCell.RowIndex].Tag = ApplyTypedKey(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag, e.KeyChar);
                     grid1["hazineh", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag.ToString());
                     grid1.EndEdit();
                 }

                 if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                 {
                     grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag = ApplyTypedKey(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag, e.KeyChar);
                     grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag.ToString());
                     grid1.EndEdit();
                 }

                 if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arzprice")
                 {
                     grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = ApplyTypedKey(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag, e.KeyChar);
                     grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                     grid1.EndEdit();
                 }

                     // In the product column, any key except backspace starts a search for a
                     // product rather than being typed into the cell.
                     if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                     {

                         // KeyChar 8 is backspace, and it leaves the product cell as it is.
                         if (e.KeyChar != 8)
                         {

                             // The earlier product is cleared before the search opens, so whatever
                             // the dialog writes back is all that remains in the cell afterwards.
                             grid1["product", grid1.CurrentCell.RowIndex].Tag = null;
                             grid1["product", grid1.CurrentCell.RowIndex].Value = null;


                             // wichFocus is set before the modal search opens, so it already holds
                             // "product" while the dialog runs.
                             wichFocus = "product";
                             // factorType is compared in lower case. The match chooses the first
                             // argument and the single list value passed to ProductSearch1. The
                             // typed character is also passed, to seed the search.
                             if (factorType.ToLower() == "bkhadamatcarfix")
                             {
                                 List<Int32> il = new List<Int32>();
                                 il.Add(2);
                                 ProductSearch1 p = new ProductSearch1("bkhadamatcarfix", il, e.KeyChar.ToString());
                                 // ShowDialog is modal, so GetUnit and the lines after it run only
                                 // once the search window has closed.
                                 p.ShowDialog();
                             }
                             else
                             {
                                 List<Int32> il = new List<Int32>();
                                 il.Add(1);
                                 ProductSearch1 p = new ProductSearch1("CylaNoMainForm", il, e.KeyChar.ToString());
                                 p.ShowDialog();
                             }

                             // GetUnit runs after the search has returned. Setting Handled stops
                             // the typed character from reaching the cell editor. The queued Enter
                             // then goes to whichever control has focus.
                             GetUnit();
                             e.Handled = true;
                             SendKeys.Send("{ENTER}");
                         }
                     }
             }
             catch
             {
             }
         }

        /// <summary>
        /// Returns the cell's raw text after applying one key. Backspace drops the last character,
        /// a digit or '.' is appended, and any other key leaves the text unchanged. Examples: "12"
        /// with '5' gives "125", "12" with backspace gives "1", and "12" with 'a' stays "12".
        /// char.IsDigit accepts any Unicode decimal digit, not only ASCII.
        /// </summary>
        private static string ApplyTypedKey(object tag, char key)
        {
            // A null Tag, as on a cell nobody has typed in, counts as empty text.
            string text = tag == null ? string.Empty : tag.ToString();
            if (key == (char)8)
            {
                // Backspace on empty text returns the empty text rather than calling Substring
                // with a negative length.
                return text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            }
            return char.IsDigit(key) || key == '.' ? text + key : text;
        }

        private void چاپToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            simplea4Landscape2();
        }

        private void تنظیمپسزمینهToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // The watermark settings are keyed on the form's Name plus the same layout key that
            // the A4 landscape print uses.
            Public.SettingPrintWatermark settingPrintWatermark = new Public.SettingPrintWatermark(this.Name, "simplea4landscape2");
            settingPrintWatermark.ShowDialog();
        }

        private void تنظیمقلمToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The font settings here are keyed on the literal "MainFormFactor" rather than
            // this.Name.
            SettingPrintFonts settingPrintFonts = new SettingPrintFonts("MainFormFactor", "simplea4landscape2");
            settingPrintFonts.ShowDialog();
        }

        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            // Adds a single empty row at the end of the grid.
            grid1.Rows.Add();
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            // The yellow background marks the focused box and is reset to white on Leave.
            nTextBox3.BackColor = Color.Yellow;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            // TekrariBase runs on every Leave, whether or not the text changed.
            nTextBox3.BackColor = Color.White;
            TekrariBase();
        }

        private void label20_Click(object sender, EventArgs e)
        {
            try
            {
                // If comboBox1.Tag is null, ToString throws. The catch below then shows a warning
                // instead of opening the report. The two fixed date strings bound the report
                // period.
                global::Reports.ContactActionHistory contactActionHistory = new global::Reports.ContactActionHistory(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01");
                contactActionHistory.ShowDialog();
            }
            catch
            {
                MessageBox.Show("مشکلی پیش آمده . ممکن است فاکتور را هنوز انتخاب نکرده باشید ", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        private void label23_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A single saved printType is kept per fpCode, and choosing this item makes it the default
        /// before previewing. The save and the preview sit in separate try blocks, so a failed save
        /// is ignored silently and the preview still runs.
        /// </summary>
        private void چاپToolStripMenuItem_Click_3(object sender, EventArgs e)
        {
            try
            {
                DataTable dtcc = new DataTable();
                dtcc = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                // No row means this fpCode has no print settings yet, so one is inserted.
                // Otherwise the existing row is updated.
                if (dtcc.Rows.Count < 1)
                {
                    // The shared SettingKharidForoosh object is reset, filled and then inserted,
                    // in that order, using the public connection string.
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portratewithserial";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {

                    // Only printType and printCustomizePK change. The row's other columns keep
                    // their values.
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea5portratewithserial',printCustomizePK = 0 where fpCode = " + PublicVars.fpCode);

                }
                dtcc.Dispose();
                // DefineDefaultPrint runs after the row has been written or inserted.
                DefineDefaultPrint();
            }
            catch { }

            try
            {
                // SelectedIndex -1 means no invoice is selected. combo2PK is indexed in step with
                // comboBox2's items to get the invoice key.
                if (comboBox2.SelectedIndex != -1)
                {
                    // Opens the invoice in "preview" mode for this form.
                    CommonHelpers.PrintFactorSimpleA5PortrateWithSerial(combo2PK[comboBox2.SelectedIndex], "preview", PublicVars.fpCode, "mainformfactor", 1);
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Unlike the save step above, a failure here is shown to the user with its
                // message.
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // The watermark key here includes the "simple" prefix, while the font key below does
            // not.
            Public.SettingPrintWatermark settingPrintWatermark = new Public.SettingPrintWatermark(this.Name, "simplea5portratewithserial");
            settingPrintWatermark.ShowDialog();
        }

        private void تنظیمقلمToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            SettingPrintFonts settingPrintFonts = new SettingPrintFonts("MainFormFactor", "a5portratewithserial");
            settingPrintFonts.ShowDialog();
        }
        
        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void toolStripButton23_Click(object sender, EventArgs e)
        {
        }

        private void simpleA5PortrateBtn_Click(object sender, EventArgs e)
        {
        }
        
        private void toolStripButton26_Click(object sender, EventArgs e)
        {
            try
            {
                // Both keys come from the current row. Convert.ToInt64 turns a null cell into 0.
                // Any exception, such as having no current cell, is swallowed, so the dialog
                // simply does not open.
                Dossiers.Products.ProductsPlace1 productsPlace1 = new Customization.Dossiers.Products.ProductsPlace1(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value));
                productsPlace1.ShowDialog();
            }
            catch { }
        }
        
        /// <summary>
        /// Closing is asked about only when userCanSubmitFactor is true and close is false. In
        /// every other case the form closes without a prompt. Answering No to the first question
        /// cancels the close.
        /// </summary>
        private void MainFormFactor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!userCanSubmitFactor)
            {
                return;
            }
            if (!close)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    // A second confirmation is needed only for a new invoice whose first grid row
                    // already has a product.
                    if (status == "new")
                    {
                        // Only row 0 is checked, so a new invoice with products only in later rows
                        // closes after the first question.
                        if (grid1["kalaPK", 0].Value != null)
                        {
                            // Yes falls through and lets the close go ahead, and No cancels it.
                            if (MessageBox.Show("این فاکتور هنوز ثبت نشده است ، آیا می خواهید خارج شوید؟", "توحه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                            {
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }

        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
            // An empty box is set back to "0.0" on Leave, which also raises TextChanged and
            // recalculates the total.
            if (nTextBox4.Text == string.Empty)
            {
                nTextBox4.Text = "0.0";
            }
        }

        private void comboBox5_Enter(object sender, EventArgs e)
        {
            comboBox5.BackColor = Color.Yellow;
        }

        private void comboBox5_Leave(object sender, EventArgs e)
        {
            comboBox5.BackColor = Color.White;
        }

        private void comboBox5_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus from comboBox5 to nTextBox4, and from there to buttonX2.
            if (e.KeyCode == Keys.Return)
            {
                nTextBox4.Focus();
            }
        }

        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonX2.Focus();
            }
        }

        private void nTextBox4_TextChanged(object sender, EventArgs e)
        {
            // The total is recalculated on every text change, including the "0.0" set in code by
            // comboBox5 and by Leave.
            CalculateTotalPrice();
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 disables the amount box and zeroes both the box and label25's Tag and Text.
            // Setting the box to "0.0" raises TextChanged when the text was different, which
            // recalculates the total. Any other index enables the box, recalculates and moves
            // focus to it.
            if (comboBox5.SelectedIndex == 0)
            {
                nTextBox4.Enabled = false;
                nTextBox4.Text = "0.0";
                label25.Tag = 0;
                label25.Text = "0";
            }
            else
            {
                nTextBox4.Enabled = true;
                CalculateTotalPrice();
                nTextBox4.Focus();
            }
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The current hazinehDescription is passed to the dialog. The same field is shown as
            // buttonX2's tooltip on mouse enter.
            global::Kharidforoosh.HazinehDescription hazinehDescription1 = new global::Kharidforoosh.HazinehDescription("MainFormFactor", hazinehDescription);
            hazinehDescription1.ShowDialog();
        }

        private void buttonX2_MouseEnter(object sender, EventArgs e)
        {
            buttonX2.Tooltip = hazinehDescription;
        }

        private void وضعیتبدهکارییابستانکاریشخصToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CommonHelpers cls = new CommonHelpers();
                Hashtable hs = cls.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), PublicVars.fpCode, PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                if (Convert.ToDouble(hs[Convert.ToInt64(comboBox1.Tag)]) < 0)
                {
                    MessageBox.Show(CommonHelpers.money(hs[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بستانکار", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }

                if (Convert.ToDouble(hs[Convert.ToInt64(comboBox1.Tag)]) == 0)
                {
                    MessageBox.Show("تسویه", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                if (Convert.ToDouble(hs[Convert.ToInt64(comboBox1.Tag)]) > 0)
                {
                    MessageBox.Show(CommonHelpers.money(hs[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بدهکار", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
            catch
            {
            }

        }

        private void depoOutBtn_Click(object sender, EventArgs e)
        {
        }

        private void a4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The saved choice and the two check marks change before the dialog is built. They
                // stay changed even if building it fails and the empty catch ends the handler.
                // Only one of the two items is left checked.
                Public.DBManagement.MainAction.PublicIUD("update settingKharidForoosh set depoOutPrintSelect ='depoOuta4ToolStripMenuItem' where fpCode = " + PublicVars.fpCode);
                depoOuta5ToolStripMenuItem.Checked = false;
                depoOuta4ToolStripMenuItem.Checked = true;
                Customization.Kharidforoosh.DepoOut depoOut = new Customization.Kharidforoosh.DepoOut(combo2PK[comboBox2.SelectedIndex]);
                depoOut.ShowDialog();
            }
            catch { }
            
        }

        private void a5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // This mirrors the A4 handler, but saves the A5 item's name and checks it instead.
                Public.DBManagement.MainAction.PublicIUD("update settingKharidForoosh set depoOutPrintSelect ='depoOuta5ToolStripMenuItem' where fpCode = " + PublicVars.fpCode);
                depoOuta5ToolStripMenuItem.Checked = true;
                depoOuta4ToolStripMenuItem.Checked = false;
                Customization.Kharidforoosh.DepoOut depoOut = new Customization.Kharidforoosh.DepoOut(combo2PK[comboBox2.SelectedIndex]);
                depoOut.ShowDialog();
            }
            catch { }
        }

        private void مشخصاتکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // There is no try here. A null product cell converts to 0, and a missing current cell
            // would throw.
            global::Kharidforoosh.ProductInformation productInformation = new global::Kharidforoosh.ProductInformation(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value));
            productInformation.ShowDialog();
        }
        
        /// <summary>
        /// Fills the grid with every product of this fpCode whose stock quantity is above zero.
        /// Each such product goes into the next row j, with a fixed depot, its average purchase
        /// price and its quantity. Products with zero or negative stock are skipped without using a
        /// row.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {

            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                double qtyKol = 0;
                // Adds 201 rows up front, so most fills need no row to be added inside the loop.
                grid1.Rows.Add(201);
                DataTable dt4 = new DataTable();

                int j = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // The stock quantity comes from CardexQuickNoDepo over the fixed wide date
                    // strings.
                    qtyKol = global::Reports.Cardex.Cardex.CardexQuickNoDepo(Convert.ToInt64(dt.Rows[i]["pk"]), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode);
                    if(qtyKol>0)
                    {
                            // Keeps at least one row after row j. For example, if the grid has 202
                            // rows, rows 0 to 200 fill without adding any, and at j = 201 a row is
                            // added first.
                            if (j >= grid1.Rows.Count - 1)
                            {
                                grid1.Rows.Add();
                            }
                            // The cell shows "code name" while its Tag holds only the code.
                            grid1["product", j].Value = dt.Rows[i]["code"] + " " + dt.Rows[i]["name"];
                            grid1["product", j].Tag = dt.Rows[i]["code"];
                            grid1["kalapk", j].Value = dt.Rows[i]["pk"];
                            // Every filled row gets the same fixed depot text, depot Tag and
                            // anbarPK, whatever the product.
                            grid1["depo", j].Value = "1 انبار فروشگاه";
                            grid1["depo", j].Tag = 1;
                            grid1["anbarPK", j].Value = 60;

                            // Averages uniqPrice over the 'kharid' invoices for this product
                            // within this fpCode.
                            dt4 = Public.DBManagement.MainAction.PublicSelect("select avg(factorBody.uniqPrice) as avg from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.factorType = 'kharid' and factorbody.productPK = " + dt.Rows[i]["pk"] + " and factorHeader.fpCode = " + PublicVars.fpCode);
                            if (dt4.Rows.Count > 0)
                            {
                                // An aggregate without GROUP BY always returns one row, so the row
                                // check passes. AVG over no matching rows gives NULL, and the
                                // price then falls back to 1.
                                if (dt4.Rows[0]["avg"] != DBNull.Value)
                                {
                                    // The average is rounded, so 1234.6 becomes 1235. Tag holds
                                    // that number, and ApplyTypedKey reads it through ToString, so
                                    // typing '0' in the cell afterwards gives "12350".
                                    grid1["uniqPrice", j].Tag = Math.Round(Convert.ToDouble(dt4.Rows[0]["avg"]));
                                    grid1["uniqPrice", j].Value = CommonHelpers.money(Math.Round(Convert.ToDouble(dt4.Rows[0]["avg"])).ToString());
                                }
                                else
                                {
                                    grid1["uniqPrice", j].Tag = 1;
                                    grid1["uniqPrice", j].Value = 1;
                                }
                            }

                            // The whole quantity goes into the small-unit column and into quan,
                            // and the big-unit quantity is set to 0.
                            grid1["littleunitquantity", j].Tag = qtyKol;
                            grid1["littleunitquantity", j].Value = qtyKol;
                            grid1["quan", j].Value = qtyKol;
                            grid1["bigunitquantity", j].Tag = 0;
                            grid1["bigunitquantity", j].Value = 0;
                            // Row j is made current before GetUnit runs, and j advances only for
                            // filled rows.
                            grid1.CurrentCell = grid1[1, j];
                            GetUnit();
                            j++;
                    }

                    
                   
                   
                }
                
                
            }
            dt.Dispose();

        }

        private void toolStripButton28_Click(object sender, EventArgs e)
        {
            // motoriName, motoriTel and motoriPardakht are static fields on FactorMotori. They are
            // set from this form's values after construction but before ShowDialog.
            Customization.Kharidforoosh.FactorMotori factorMotori = new Customization.Kharidforoosh.FactorMotori("MainFormFactor");
            Customization.Kharidforoosh.FactorMotori.motoriName = motoriName;
            Customization.Kharidforoosh.FactorMotori.motoriTel = motoriTel;
            Customization.Kharidforoosh.FactorMotori.motoriPardakht = motoriPardakht;
            factorMotori.ShowDialog();
        }

        private void صورتحسابشخصToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The statement opens only with the "SoorathesabeAshkhas" access right. Unlike
            // label20_Click, a failure here is swallowed without any message.
            if (CommonHelpers.HasAccess("SoorathesabeAshkhas"))
            {
                try
                {
                    global::Reports.ContactActionHistory contactActionHistory = new global::Reports.ContactActionHistory(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01");
                    contactActionHistory.ShowDialog();
                }
                catch { }
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
           
        }

        private void دریکنگاهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report opens only when the current row has a product key. With no current cell,
            // the lookup throws and nothing catches it.
            if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
            {
                global::Reports.OneView oneView = new global::Reports.OneView(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value));
                oneView.ShowDialog();
            }
        }

        /// <summary>
        /// Uses the same save-then-preview sequence as the A5 serial item, with the landscape
        /// layout key.
        /// </summary>
        private void چاپToolStripMenuItem_Click_4(object sender, EventArgs e)
        {

            try
            {
                DataTable dtcc = new DataTable();
                dtcc = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dtcc.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portratewithseriallandscape";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea5portratewithseriallandscape',printCustomizePK = 0 where fpCode = " + PublicVars.fpCode);
                }

                DefineDefaultPrint();
            }
            catch { }

            try
            {
                if (comboBox2.SelectedIndex != -1)
                {
                    // The preview uses the landscape variant of the serial print with the same
                    // "preview" mode and form name.
                    CommonHelpers.PrintFactorSimpleA5PortrateWithSerialLandscape(combo2PK[comboBox2.SelectedIndex], "preview", PublicVars.fpCode,"mainformfactor",1);
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark settingPrintWatermark = new Public.SettingPrintWatermark(this.Name, "simplea5portratewithseriallandscape");
            settingPrintWatermark.ShowDialog();
        }

        private void تنظیمقلمToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            SettingPrintFonts settingPrintFonts = new SettingPrintFonts("MainFormFactor", "a5portratewithseriallandscape");
            settingPrintFonts.ShowDialog();
        }

        private void buttonX4_Click(object sender, EventArgs e)
        {
            if(nTextBox3.Text != string.Empty)
            {
                // The Text check guards the call, but the value passed is the box's SimpleText
                // with surrounding spaces trimmed.
                Customization.Kharidforoosh.MabdaList mabdaList1 = new Customization.Kharidforoosh.MabdaList(nTextBox3.SimpleText.Trim());
                mabdaList1.ShowDialog();
            }
        }

        private void toolStripMenuItem3_Click_1(object sender, EventArgs e)
        {
            // Opens the header settings for one layout key. The sibling items below differ only in
            // the key they pass.
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("simplea5portrate");
            settingPrintHeader.ShowDialog();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("a5portratewithserial");
            settingPrintHeader.ShowDialog();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("a5portratewithseriallandscape");
            settingPrintHeader.ShowDialog();
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // The key "daraeea4landscape" is passed exactly as written.
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("daraeea4landscape");
            settingPrintHeader.ShowDialog();
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("simplea4portrate");
            settingPrintHeader.ShowDialog();

        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            Public.SettingPrintHeader settingPrintHeader = new SettingPrintHeader("simplea4landscape2");
            settingPrintHeader.ShowDialog();

        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            // The watermark key for this layout has the "simple" prefix, while the fonts and the
            // saved printType use "a5portrateatlaspart".
            Public.SettingPrintWatermark settingPrintWatermark = new Public.SettingPrintWatermark(this.Name, "simplea5portrateatlaspart");
            settingPrintWatermark.ShowDialog();
        }

        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            SettingPrintFonts settingPrintFonts = new SettingPrintFonts("MainFormFactor", "a5portrateatlaspart");
            settingPrintFonts.ShowDialog();
        }

        /// <summary>
        /// Only stores "a5portrateatlaspart" as the default and calls DefineDefaultPrint. No
        /// preview follows.
        /// </summary>
        private void چاپToolStripMenuItem_Click_5(object sender, EventArgs e)
        {
            try
            {
                DataTable dtcc = new DataTable();
                dtcc = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dtcc.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "a5portrateatlaspart";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'a5portrateatlaspart',printCustomizePK = 0 where fpCode = " + PublicVars.fpCode);
                }

                DefineDefaultPrint();
            }
            catch { }

        }

        private void سابقهفاکتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            // Without a selected invoice, combo2PK cannot be indexed, so the handler warns and
            // returns.
            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The header's Code is looked up from its pk within this fpCode. FactorHistory
            // receives that Code and factorType, not the pk. If no row matches, nothing opens.
            dt = Public.DBManagement.MainAction.PublicSelect("select Code from factorHeader where pk = " + combo2PK[comboBox2.SelectedIndex] + " and fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                Public.FactorHistory.FactorHistory factorHistory1 = new Public.FactorHistory.FactorHistory(Convert.ToInt64(dt.Rows[0]["code"]), factorType);
                factorHistory1.ShowDialog();
            }
            dt.Dispose();
        }

        private void toolStripButton32_Click(object sender, EventArgs e)
        {
            ProductsSelect productsSelect = new Public.ProductsSelect("MainFormFactor");
            productsSelect.ShowDialog();
        }

        private void toolStripButton30_Click(object sender, EventArgs e)
        {
            // The form's shenavarTbl is handed to the dialog together with this form's name.
            Public.Shenavar shenavar1 = new Shenavar(shenavarTbl, "MainFormFactor");
            shenavar1.ShowDialog();
        }

        private void havalehBtn_Click(object sender, EventArgs e)
        {
            // Opens the list in "havaleh" mode over the fixed wide date strings, with the form
            // name and a true flag.
            FactorsListResidHavaleh factorsListResidHavaleh = new FactorsListResidHavaleh("havaleh", "1300/01/01", "1450/01/01", "MainFormFactor",true);
            factorsListResidHavaleh.ShowDialog();
        }
    }
}
