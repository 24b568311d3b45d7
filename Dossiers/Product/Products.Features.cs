/*
 * Handles the feature, barcode, brand, price-type, similar-product and warehouse parts of the
 * Products form. Ticked rows in grid7 are joined into one feature combination and added to grid8
 * with a price, an optional currency and a currency price. Ticking a grid7 row unticks every other
 * row with the same group7 Tag, so each group holds at most one ticked row. grid2 price-type rows
 * are checked and reformatted after each edit, and grid2_Enter and grid2_Leave set the shared form
 * fields wichGrid, wichCol and focusToGrid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Stimulsoft.Report.Components;
using System.Drawing;
using NumericTextBox;
using DevComponents.DotNetBar.Controls;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        //edite feature products
        private void buttonX7_Click(object sender, EventArgs e)
        {
            // Any exception from the checks or from filling grid8 is caught and its message shown,
            // and the form stays open.
            try
            {
                // The first check needs at least one ticked row in the tik7 column, and it is the
                // only one of the early exits that tells the user why nothing was added.
                if (!Public.Class1.GridHasTik(grid7, "tik7"))
                {
                    MessageBox.Show("ویژگی انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                if (grid7.Rows.Count == 0)
                {
                    return;
                }

                // No row is added when both amount boxes are empty, or when both hold zero, and in
                // both cases nothing is shown to the user.
                if (nTextBox16.Text == string.Empty && nTextBox17.Text == string.Empty)
                {
                    return;
                }

                if (nTextBox16.SimpleText == "0" && nTextBox17.SimpleText == "0")
                {
                    return;
                }

                // Ticked features and their keys are joined in grid order, each with a leading
                // dash, so ticked rows "Red" (pk 5) and "XL" (pk 9) give "-Red-XL" and "-5-9".
                // Trim only strips whitespace and keeps the leading dash.
                string namefeature = string.Empty;
                string pkValue = string.Empty;
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid7["tik7", i].Value))
                    {
                        namefeature = (namefeature + "-" + grid7["feature7", i].Value.ToString()).Trim();
                        pkValue = (pkValue + "-" + grid7["pk7", i].Value.ToString()).Trim();
                    }
                }

                // The new row is always the last one, so every cell below is addressed through
                // Rows.Count - 1.
                grid8.Rows.Add();
                grid8["active8", grid8.Rows.Count - 1].Value = true;
                // The joined keys go in the Tag and the joined names in the Value, so the shown
                // text and the stored keys stay in the same order.
                grid8["name8", grid8.Rows.Count - 1].Tag = pkValue;
                grid8["name8", grid8.Rows.Count - 1].Value = namefeature;
                // The Tag keeps the amount from SimpleText, while the Value keeps the box's
                // display text.
                grid8["price8", grid8.Rows.Count - 1].Tag = nTextBox16.SimpleText;
                grid8["price8", grid8.Rows.Count - 1].Value = nTextBox16.Text.Trim();

                // The currency cells are filled only when a currency is selected, and otherwise
                // keep the defaults of a new row.
                if (radDropDownList3.SelectedIndex != -1)
                {
                    grid8["arz8", grid8.Rows.Count - 1].Tag = radDropDownList3.SelectedItem.Tag;
                    grid8["arz8", grid8.Rows.Count - 1].Value = radDropDownList3.SelectedItem.Text;
                }

                grid8["arzPrice8", grid8.Rows.Count - 1].Tag = nTextBox17.SimpleText;
                grid8["arzPrice8", grid8.Rows.Count - 1].Value = nTextBox17.Text.Trim();

                // The ticks and both amount boxes are reset after each add, so the next
                // combination starts from an empty selection.
                UnTikGrid7();
                nTextBox16.Text = "0";
                nTextBox17.Text = "0";

                Public.Class1.SuccessMessage();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonX8_Click(object sender, EventArgs e)
        {
            Public.Class1.ExportToExcel(grid7);
        }

        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            // Only the grid8 row under the current cell is removed, and nothing is written to the
            // database here.
            if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                if (grid8.CurrentCell != null)
                    grid8.Rows.RemoveAt(grid8.CurrentCell.RowIndex);
            }
        }

        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            // grid7 is reloaded after the modal feature dialog closes, so it shows whatever
            // features the dialog left in place.
            Dossiers.Products.Features frm = new Dossiers.Products.Features();
            frm.ShowDialog();
            Grid7_Refresh();
        }

        private void textBox10_TextChanged(object sender, EventArgs e)
        {
            // An empty search box makes every grid7 row visible again.
            if (textBox10.Text == string.Empty)
            {
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    grid7.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is the Persian yeh, every Persian yeh in the box
                // is changed to the Arabic yeh and the caret goes back to the end. Setting Text
                // fires this handler again, but the last character is then the Arabic form, so the
                // change does not repeat.
                if (textBox10.Text.Substring(textBox10.Text.Length - 1, 1) == "ی")
                {
                    textBox10.Text = textBox10.Text.Replace("ی", "ي");
                    textBox10.Select(textBox10.Text.Length, 1);
                }

                // A row stays visible when its group or feature text contains the trimmed search
                // text, compared in lower case. Every other row is hidden.
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    if (grid7["group7", i].Value.ToString().ToLower().Contains(textBox10.Text.ToLower().Trim()) || grid7["feature7", i].Value.ToString().ToLower().Contains(textBox10.Text.ToLower().Trim()))
                    {
                        grid7.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid7.Rows[i].Visible = false;
                    }
                }
            }
        }

        private void grid7_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the tick on the current grid7 row and moves the current cell forward.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid7.Rows.Count > 0)
                    {
                        // Ticking first clears the rest of the row's group through
                        // ClearUniqFeature, then marks the row yellow. Unticking only clears this
                        // row and turns it white.
                        if (!Convert.ToBoolean(grid7["tik7", grid7.CurrentCell.RowIndex].Value))
                        {
                            ClearUniqFeature();

                            grid7["tik7", grid7.CurrentCell.RowIndex].Value = true;
                            grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid7["tik7", grid7.CurrentCell.RowIndex].Value = false;
                            grid7.Rows[grid7.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }

                        try
                        {
                            // On the last row the current cell moves to column 2 of the same row.
                            // On any other row it moves to column 1 of the next row.
                            if ((grid7.Rows.Count - 1) == grid7.CurrentCell.RowIndex)
                            {
                                grid7.CurrentCell = grid7[2, grid7.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid7.CurrentCell = grid7[1, grid7.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                
            }
        }

        /// <summary>
        /// Unticks and whitens every row whose group7 Tag equals the current row's Tag, then ticks
        /// the current row again. With Tags 3, 3, 7 and row 0 current, row 1 is cleared, row 2 is
        /// left alone and row 0 stays ticked. The caller sets the current row's colour. A null Tag
        /// converts to 0, so all rows without a Tag count as one group.
        /// </summary>
        private void ClearUniqFeature()
        {
            int currentRowIndex = grid7.CurrentCell.RowIndex;
            long uniq = Convert.ToInt64(grid7["group7", grid7.CurrentCell.RowIndex].Tag);
            for (int j = 0; j < grid7.Rows.Count; j++)
            {
                if (uniq == Convert.ToInt64(grid7["group7", j].Tag))
                {
                    grid7.Rows[j].DefaultCellStyle.BackColor = Color.White;
                    grid7["tik7", j].Value = false;
                }
            }
            grid7["tik7", currentRowIndex].Value = true;
        }

        /// <summary>
        /// After any grid7 cell is validated, a ticked row has its group made unique again and is
        /// painted yellow, and an unticked row is painted white.
        /// </summary>
        private void grid7_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToBoolean(grid7["tik7", e.RowIndex].Value))
            {
                ClearUniqFeature();
                grid7.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
            }
            else
            {
                grid7.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// The Enter key moves through the feature entry fields in this order: price box, currency
        /// list, currency price box, then the add button buttonX7.
        /// </summary>
        private void nTextBox16_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList3.Focus();
            }
        }

        private void radDropDownList3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                nTextBox17.Focus();
            }
        }

        private void nTextBox17_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonX7.Focus();
            }
        }

        //edite feature products

        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Saves the automatic-barcode flag for the current fpCode in SettingPublic1: 1 when
        /// checked and 0 when unchecked. The change takes effect as soon as the box changes.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox4.Checked)
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from SettingPublic1 where fpCode = " + Public.PublicVars.fpCode);
                // When no settings row exists yet for this fpCode, a new one is inserted with the
                // flag. Otherwise the existing row is updated.
                if (dt.Rows.Count < 1)
                {
                    // The settings record is reached through a static path and is Reset before
                    // fpCode and the flag are set on it and inserted.
                    Public.DBManagement.MainDB.SettingPublic1.Reset();
                    Public.DBManagement.MainDB.SettingPublic1.SettingPublic1_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingPublic1.SettingPublic1_createBarcodeAutoforProducts = 1;
                    Public.DBManagement.MainDB.SettingPublic1.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update SettingPublic1 set createBarcodeAutoforProducts = 1 where fpCode = " + Public.PublicVars.fpCode);
                }
            }
            else
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from SettingPublic1 where fpCode = " + Public.PublicVars.fpCode);
                // This is the same insert-or-update as the checked branch, writing 0 instead of 1.
                if (dt.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingPublic1.Reset();
                    Public.DBManagement.MainDB.SettingPublic1.SettingPublic1_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingPublic1.SettingPublic1_createBarcodeAutoforProducts = 0;
                    Public.DBManagement.MainDB.SettingPublic1.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update SettingPublic1 set createBarcodeAutoforProducts = 0 where fpCode = " + Public.PublicVars.fpCode);
                }
            }
        }

        //for barcode

        private void buttonX10_Click(object sender, EventArgs e)
        {
            // Adds the trimmed textBox3 text to grid5 as a barcode unless an identical barcode is
            // already listed. The box is cleared whether or not a row was added.
            if (textBox3.Text != string.Empty)
            {
                bool forAdd = true;
                for (int i = 0; i < grid5.Rows.Count; i++)
                {
                    if (grid5["barcode5", i].Value.ToString() == textBox3.Text.Trim())
                    {
                        forAdd = false;
                        break;
                    }
                }

                if (forAdd)
                {
                    if (textBox3.Text != string.Empty)
                    {
                        grid5.Rows.Add();
                        grid5["barcode5", grid5.Rows.Count - 1].Value = textBox3.Text.Trim();
                    }
                }

                textBox3.Text = string.Empty;
            }
        }

        private void buttonX9_Click(object sender, EventArgs e)
        {
            // Only in edit mode, the selected product's pk from grid1 is used as a barcode, so the
            // product has a saved key to copy. Nothing is added when that value is already in
            // grid5.
            if (status == "edit")
            {
                bool forAdd = true;
                for (int i = 0; i < grid5.Rows.Count; i++)
                {
                    if (grid5["barcode5", i].Value.ToString() == grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString().Trim())
                    {
                        forAdd = false;
                        break;
                    }
                }

                if (forAdd)
                {
                    grid5.Rows.Add();
                    grid5["barcode5", grid5.Rows.Count - 1].Value = grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString().Trim();
                }
            }
            else
            {
                // Outside edit mode, a notice is shown instead of adding anything.
                MessageBox.Show("فقط هنگام ویرایش کالاهایی که قبلا ساخته اید، می توانید از این گزینه استفاده کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                         MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            // Deletes the link between the grid1 product and the grid6 similar product, but only
            // after the user confirms.
            if(grid6.Rows.Count > 0)
            {
                if (MessageBox.Show("آیا مطمئن به حذف کالای مشابه هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                       MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    try
                    {
                        Public.DBManagement.MainAction mainAcc = new Public.DBManagement.MainAction();
                        // The similar product's key is read from the name6 cell Tag of grid6's
                        // current row, and the product key from grid1's pk cell.
                        mainAcc.PublicIUDThread("delete from ProductsMoshabeh where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and productMoshabehPK = " + grid6["name6", grid6.CurrentCell.RowIndex].Tag + "", Public.PublicVars.publicConString);
                        // The grid row is removed only after the delete call returns, so if
                        // building or running the command throws, the catch shows the message and
                        // the row stays listed.
                        grid6.Rows.RemoveAt(grid6.CurrentCell.RowIndex);

                        Public.Class1.SuccessMessage();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The Enter key moves focus to the next field.
        /// </summary>
        private void nTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox8.Focus();
            }
        }
        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                checkBox2.Focus();
            }
        }

        private void comboBox3_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboBox6.Focus();
            }
        }

        /// <summary>
        /// Entering the brand box highlights it in yellow and hides radGridView3.
        /// </summary>
        private void comboBox3_Enter(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.Yellow;

            radGridView3.Visible = false;


        }

        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
        }

        /// <summary>
        /// The full brand list for this fpCode is reloaded by name after the modal Brand dialog
        /// closes, so brands added there can be picked.
        /// </summary>
        private void buttonX15_Click(object sender, EventArgs e)
        {
            Brand frm = new Brand();
            frm.ShowDialog();
            combo3Refresh("select * from brand where fpCode = " + Public.PublicVars.fpCode + " " + "order by name");
        }

        private void comboBox3_TextChanged(object sender, EventArgs e)
        {
            // The list is filtered only while no item is selected, so picking a brand does not
            // trigger another query. Single quotes in the typed text are doubled to keep the SQL
            // literal intact.
            if (comboBox3.SelectedIndex == -1)
            {
                combo3Refresh("select pk,code,Name from brand where (Name like '%" + comboBox3.Text.Replace("'", "''") + "%') and fpCode = " + Public.PublicVars.fpCode + " order by  name ");
                // The caret is put back after the typed text once the list is reloaded, so typing
                // continues where it left off.
                comboBox3.Select(comboBox3.Text.Length, 0);
            }
        }

        //grid2
        void Grid2_Refresh()
        {
            // Loads only price types with type = 1 for the current fpCode, ordered by name. Rows
            // are added in one call and then filled by index, and the price and discount cells
            // start empty.
            grid2.Rows.Clear();
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from priceType where type = 1 and fpCode = " + Public.PublicVars.fpCode + " order by name");
            if (dt.Rows.Count < 1)
            {
                return;
            }

            grid2.Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid2["type2", i].Value = dt.Rows[i]["name"].ToString();
                grid2["code2", i].Value = dt.Rows[i]["code"].ToString();
            }
        }

        private void buttonX16_Click(object sender, EventArgs e)
        {

        }

        private void grid2_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Any exception raised while checking the row is caught and its message shown.
            try
            {
                //for not empty cell
                if (grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    //for number
                    if (Public.Class1.IsNumber(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        //for more than 100
                        if (Convert.ToDouble(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value) > 100)
                        {
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "100";
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "100";
                        }
                    }
                    else //for not number
                    {
                        grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "0";
                        grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "0";
                    }
                }

                //for not empty cell
                if (grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    //for number
                    if (Public.Class1.IsNumber(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        //for below zero
                        if (Convert.ToDouble(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value) < 0)
                        {
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                    }
                    else //for not number
                    {
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                    }
                }

                //for not empty cell
                if (grid2["price2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    //for number
                    if (Public.Class1.IsNumber(grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        //for below zero
                        if (Convert.ToDouble(grid2["price2", grid2.CurrentCell.RowIndex].Value) < 0)
                        {
                            grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                    }
                    else //for not number
                    {
                        grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                        grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                    }
                }

                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifpercent2")
                {
                    if (Convert.ToDouble(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value) > 0)
                    {
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = 0;
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = 0;
                    }
                }

                //for centeral allignment while value is number

                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "price2")
                {
                    if (grid2["price2", e.RowIndex].Value != null && grid2["price2", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice2")
                {
                    if (grid2["takhfifPrice2", e.RowIndex].Value != null && grid2["takhfifPrice2", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifpercent2")
                {
                    if (grid2["takhfifPercent2", e.RowIndex].Value != null && grid2["takhfifPercent2", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }



                // A price or discount amount has its commas stripped into the Tag and is shown
                // again through Public.Class1.money. The unformatted Tag is kept as the plain
                // number behind the formatted display.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "price2")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice2")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }



            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // The 1 passed to PriceType matches the type = 1 filter in Grid2_Refresh, and grid2 is
            // reloaded when the dialog closes.
            PriceType frm = new PriceType(1);
            frm.ShowDialog();
            Grid2_Refresh();
        }

        /// <summary>
        /// wichGrid and focusToGrid are shared form fields that record focus in grid2. They are set
        /// here and cleared in grid2_Leave, where wichCol also goes back to "nothing".
        /// </summary>
        private void grid2_Enter(object sender, EventArgs e)
        {
            wichGrid = "grid2";
            focusToGrid = true;
        }

        private void grid2_Leave(object sender, EventArgs e)
        {
            wichGrid = string.Empty;
            wichCol = "nothing";
            focusToGrid = false;
        }

        void Grid3_Refresh()
        {
            // Clears grid3 and lists every depo row for the current fpCode. The key is stored both
            // in a pk column and in the depo cell's Tag.
            grid3.Rows.Clear();
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }

            // Each new row is filled by index i, which lines up with the data because grid3 was
            // just cleared.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid3.Rows.AddNew();
                grid3.Rows[i].Cells["depo"].Value = dt.Rows[i]["name"].ToString();
                grid3.Rows[i].Cells["pk"].Value = dt.Rows[i]["pk"];
                grid3.Rows[i].Cells["depo"].Tag = dt.Rows[i]["pk"];
            }
        }

        void Grid4_Refresh()
        {
            // Loads the same depo query into grid4, with the name as each row's Value and the pk
            // as its Tag.
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }

            grid4.Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid4["depo1", i].Value = dt.Rows[i]["name"].ToString();
                grid4["depo1", i].Tag = dt.Rows[i]["pk"];
            }
        }
    }
}
