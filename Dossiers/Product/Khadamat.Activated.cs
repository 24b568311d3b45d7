/*
 * Handles activation, toolbar, menu, grid and input events for the Khadamat form, which works on
 * rows of the products table with type 4 and the current PublicVars.fpCode. Other code can set the
 * static fields doSave and productMoshabehPK and the field dPK. Products_Activated acts on each
 * one, then resets it. grid1 lists items, grid2 holds price types with editable prices and
 * discounts, grid5 collects barcodes, and grid6 lists productMoshabehPK rows linked to the current
 * item. Many handlers open another dialog modally and then reload the tree or a grid after it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using DevComponents.DotNetBar.Controls;
using Telerik.WinControls.UI;
using NumericTextBox;
using WindowsFormsControlLibrary1;
using Exception = System.Exception;
namespace Dossiers.Product
{
    public partial class Khadamat : Form
    {
        /// <summary>
        /// Static, so every Khadamat instance shares it and it can be set without a reference to
        /// the form. When it is true at activation, Products_Activated clears it and then clicks
        /// toolStripButton2 once.
        /// </summary>
        public static bool doSave;
        /// <summary>
        /// Static pk that Products_Activated reads. Any value above zero adds that row to grid6 on
        /// the next activation, and the field is then reset to 0 whether or not a row was found.
        /// </summary>
        public static long productMoshabehPK;

        /// <summary>
        /// Sets the products type of the row under grid1's current cell to 1, then removes that row
        /// from grid1 without reloading the list. The tik1 ticks are ignored.
        /// </summary>
        void تبدیلکالاهایمتفرقهانتخابشدهبهکالاهایاصلیToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            if (grid1.Rows.Count > 0)
            {
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                       MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    Public.DBManagement.MainAction mmm = new Public.DBManagement.MainAction();
                    // The update is sent through PublicIUDThread before the row is removed from
                    // grid1. RemoveAt then uses the same CurrentCell.RowIndex.
                    mmm.PublicIUDThread("update products set type = 1 where pk = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), PublicVars.publicConString);
                    grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                    Public.Class1.SuccessMessage();


                }
            }
        }

        /// <summary>
        /// Runs on every activation and handles three pending requests in this order: a save
        /// (doSave), a row to add to grid6 (productMoshabehPK), and a grid1 row to select (dPK).
        /// </summary>
        void Products_Activated(object sender, EventArgs e)
        {
            if (doSave)
            {
                // Cleared before the click runs, so one request gives one save even if the click
                // causes another activation.
                doSave = false;
                toolStripButton2.PerformClick();
            }

            Public.DBManagement.MainAction mm = new Public.DBManagement.MainAction();



            if (productMoshabehPK > 0)
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                // The query also requires type = 4 and the current fpCode. A pk that fails either
                // filter adds nothing and shows no message, but productMoshabehPK is still reset
                // below.
                dt = Public.DBManagement.MainAction.PublicSelect("select name,pk,serialNo,barCode from products where pk = " + productMoshabehPK + " and type = 4 and fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    bool ba = true;
                    // The duplicate check compares against the pk stored in each grid6 row's name6
                    // Tag, not the displayed name. The loop has no break, so it scans every row.
                    for (int i = 0; i < grid6.Rows.Count; i++)
                    {
                        if (productMoshabehPK == Convert.ToInt64(grid6["name6", i].Tag))
                        {
                            ba = false;
                        }
                    }
                    if (ba)
                    {
                        // The new row is the last one, so Rows.Count - 1 addresses it. The pk goes
                        // into the Tag, where the duplicate check above and the delete in
                        // buttonX3_Click read it.
                        grid6.Rows.Add();

                        grid6["name6", (grid6.Rows.Count - 1)].Tag = productMoshabehPK;
                        grid6["name6", (grid6.Rows.Count - 1)].Value = dt.Rows[0]["name"];
                        grid6["serialNo6", (grid6.Rows.Count - 1)].Value = dt.Rows[0]["serialNo"];
                        grid6["barCode6", (grid6.Rows.Count - 1)].Value = dt.Rows[0]["barcode"];
                    }
                    else
                    {
                        MessageBox.Show("این خدمت قبلا اضافه شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information,
                     MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }


                }
                productMoshabehPK = 0;

            }

            // Selects the grid1 row whose pk equals dPK by setting CurrentCell. Activated fires
            // before Shown on first display, so beNew = false here makes Products_Shown skip
            // toolStripButton1.
            if (dPK > 0)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToInt64(grid1.Rows[i].Cells["pk"].Value) == dPK)
                    {
                        beNew = false;
                        grid1.CurrentCell = grid1["name", i];
                        break;

                    }
                }
                // Reset even when no row matched, so the same pk is not searched for on later
                // activations.
                dPK = 0;
            }
        }
        void toolStripButton6_Click(object sender, EventArgs e)
        {
            // ProductsGroup is shown modally, so the tree is rebuilt and expanded only after it
            // closes, picking up any group changes.
            ProductsGroup groupForm = new ProductsGroup(4);
            groupForm.ShowDialog();

            tv_Refresh();
            treeView1.ExpandAll();
        }

        void ToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            tv_Refresh();
            treeView1.ExpandAll();
        }

        void buttonItem1_Click(object sender, EventArgs e)
        {
            // searchMode is a string code. buttonItem1, buttonItem2 and buttonItem3 set it to "1",
            // "2" and "3" and move focus to textBox4 for the next entry.
            searchMode = "1";
            textBox4.Focus();
        }

        void buttonItem2_Click(object sender, EventArgs e)
        {
            searchMode = "2";
            textBox4.Focus();
        }

        void textBox2_Enter(object sender, EventArgs e)
        {
            // Focused inputs are painted yellow and reset to white on Leave. This one also hides
            // radGridView3, which stays hidden until something sets Visible again.
            textBox2.BackColor = Color.Yellow;
            radGridView3.Visible = false;
        }

        void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        void textBox2_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
            }
        }

        void integerInput1_Enter(object sender, EventArgs e)
        {
            integerInput1.BackColor = Color.Yellow;
        }

        void integerInput1_Leave(object sender, EventArgs e)
        {
            integerInput1.BackColor = Color.White;
        }

        /// <summary>
        /// On Return, adds the trimmed text to grid5 as a new barcode5 row unless a row already
        /// holds exactly that text, then empties the box either way. Example: typing " 123 " while
        /// grid5 has "123" adds nothing, and the box is still cleared.
        /// </summary>
        void textBox3_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (textBox3.Text != string.Empty)
                {
                    bool ba = true;
                    for (int i = 0; i < grid5.Rows.Count; i++)
                    {
                        if (grid5["barcode5", i].Value.ToString() == textBox3.Text.Trim())
                        {
                            ba = false;
                            break;
                        }
                    }
                    if (ba)
                    {
                        if (textBox3.Text != string.Empty)
                        {
                            grid5.Rows.Add();
                            grid5["barcode5", (grid5.Rows.Count - 1)].Value = textBox3.Text.Trim();
                        }
                    }

                    textBox3.Text = string.Empty;
                }
            }

        }

        void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;
            // Besides the highlight, switches the input language through
            // Class1.SetLanguageToEnglish before barcode entry.
            Class1.SetLanguageToEnglish();
        }

        void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;
        }

        void grid5_KeyDown(object sender, KeyEventArgs e)
        {
            // The IsNewRow test keeps the uncommitted placeholder row, because DataGridView throws
            // if that row is removed.
            if (e.KeyCode == Keys.Delete && grid5.CurrentCell != null && !grid5.Rows[grid5.CurrentCell.RowIndex].IsNewRow)
            {
                grid5.Rows.RemoveAt(grid5.CurrentCell.RowIndex);
            }
        }

        void radGridView3_VisibleChanged(object sender, EventArgs e)
        {
            if (radGridView3.Visible == true)
            {
                // Order matters: panelEx7 comes forward first and radGridView3 second, so the grid
                // ends up above the panel and both sit above other controls.
                panelEx7.BringToFront();
                radGridView3.BringToFront();
            }
        }




        void buttonX18_Click(object sender, EventArgs e)
        {
            List<int> list = new List<int>();
            list.Add(4);
            // Opens ProductSearch1 modally with "khadamat" and a type list holding only 4. Nothing
            // is read back from it here.
            Public.ProductSearch1 productSearch1 = new Public.ProductSearch1("khadamat", list);
            productSearch1.ShowDialog();
        }








        void toolStripButton17_Click(object sender, EventArgs e)
        {

            // If CurrentCell is null, reading RowIndex throws and the empty catch ends the click
            // silently. A null pk cell opens no report.
            try
            {
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value != null)
                {
                    Reports.OneView one = new Reports.OneView(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                    one.ShowDialog();
                }
            }
            catch
            {

            }
        }


        void textBox4_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            textBox4.SelectAll();
        }

        void treeView1_Leave(object sender, EventArgs e)
        {

        }

        void grid3_Enter_1(object sender, EventArgs e)
        {
            // Entering grid3 hides radGridView3, as entering textBox2 does.
            radGridView3.Visible = false;

        }

        void buttonX19_Click(object sender, EventArgs e)
        {
            Public.ProductsSelect productsSelect = new Public.ProductsSelect("barcodeprint");
            productsSelect.ShowDialog();
        }

        void buttonX20_Click(object sender, EventArgs e)
        {
            // Applies productsVisitorSetting1 to every grid1 row ticked in tik1. Class1.GridHasTik
            // decides whether the loop runs at all; otherwise a message is shown.
            if (MessageBox.Show("آیا مطمئن به تغییر گروهی هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                 MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                if (Class1.GridHasTik(grid1, "tik1"))
                {


                    // Maximum is the row count while Value runs from 0 to Count - 1. With 5 rows
                    // the bar stops at 4 before it is hidden.
                    progressBar1.Maximum = grid1.Rows.Count;
                    progressBar1.Visible = true;
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        // Convert.ToBoolean turns a null tik1 value into false, so rows never
                        // ticked are skipped.
                        if (Convert.ToBoolean(grid1.Rows[i].Cells["tik1"].Value) == true)
                        {
                            // SetProductPK is called before each SaveData, so each save targets
                            // that row's pk.
                            productsVisitorSetting1.SetProductPK(Convert.ToInt64(grid1.Rows[i].Cells["pk"].Value));
                            productsVisitorSetting1.SaveData();
                        }

                    }
                    progressBar1.Visible = false;
                    Class1.SuccessMessage();
                }
                else
                {
                    MessageBox.Show("هیچ کالایی تیک نخورده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information,
                         MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        void buttonX21_Click(object sender, EventArgs e)
        {
            Public.ProductsPlaces productsPlaces = new Public.ProductsPlaces();
            productsPlaces.ShowDialog();
        }

        void buttonX22_Click(object sender, EventArgs e)
        {
            Public.ProductsSelect productsSelect = new Public.ProductsSelect("lastForooshTime");
            productsSelect.ShowDialog();
        }

        void buttonItem3_Click(object sender, EventArgs e)
        {
            searchMode = "3";
            textBox4.Focus();
        }

        void خروجیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.KhadamatSelect1 productsSelect = new Public.KhadamatSelect1("export");
            // Uses Show rather than ShowDialog, so the export window is modeless and this form is
            // not refreshed when it closes.
            productsSelect.Show();
        }

        void ورودیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.DataImport frm = new Public.DataImport("khadamat");
            // DataImport is modal, so grid1_Refresh("") runs only after the import window closes
            // and reloads the list.
            frm.ShowDialog();
            grid1_Refresh("");
        }

        void nTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
            }
        }

        void buttonX23_Click(object sender, EventArgs e)
        {
            Public.ProductsSelect productsSelect = new Public.ProductsSelect("KharidSoodChange");
            productsSelect.ShowDialog();
        }

        void تغییرگروهیToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        void اختصاصگروهیکالاهابهدستههاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dossiers.Products.ProductsToGroup p = new Dossiers.Products.ProductsToGroup();
            p.ShowDialog();
        }



        void nTextBox12_Enter(object sender, EventArgs e)
        {
            nTextBox12.BackColor = Color.Yellow;
        }

        void nTextBox13_Enter(object sender, EventArgs e)
        {
            nTextBox13.BackColor = Color.Yellow;
        }

        void nTextBox13_Leave(object sender, EventArgs e)
        {
            nTextBox13.BackColor = Color.White;
        }

        void nTextBox12_Leave(object sender, EventArgs e)
        {
            nTextBox12.BackColor = Color.White;
        }

        void nTextBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return moves focus between fields in a fixed chain: nTextBox12 to nTextBox13,
                // nTextBox14 to textBox1, and checkBox1 to checkBox2.
                nTextBox13.Focus();
            }
        }

        void قیمتگذاریثابتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.ForooshPricing forooshPricing = new Public.ForooshPricing();
            forooshPricing.ShowDialog();
        }

        void قیمتگذاریپویاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.PooyaPricing pricing = new Public.PooyaPricing();

            pricing.ShowDialog();
        }

        void nTextBox14_Enter(object sender, EventArgs e)
        {
            nTextBox14.BackColor = Color.Yellow;
        }

        void nTextBox14_Leave(object sender, EventArgs e)
        {
            nTextBox14.BackColor = Color.White;
        }

        void nTextBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox1.Focus();
            }
        }

        void نمایشبافونتانگلیسیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stores the font name through PublicVars.setProductsListFont and applies 10 pt
            // regular tahoma to grid1 at once. The next handler does the same with "b traffic" in
            // bold.
            Public.PublicVars.setProductsListFont("tahoma");

            Font font1 = new Font("tahoma", 10
              , System.Drawing.FontStyle.Regular);
            grid1.Font = font1;
        }

        void نمایشبافونتفارسیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.PublicVars.setProductsListFont("b traffic");
            Font font1 = new Font("b traffic", 10
              , System.Drawing.FontStyle.Bold);
            grid1.Font = font1;
        }



        void buttonX1_Click(object sender, EventArgs e)
        {
            Public.ProductsSelect productsSelect = new Public.ProductsSelect("changepricecparzi");
            productsSelect.ShowDialog();
        }

        /// <summary>
        /// After a grid1 cell validates, a ticked tik1 paints the whole row yellow. Otherwise tik1
        /// is written back as an explicit false, replacing null, and SetRowColor sets the row
        /// colour.
        /// </summary>
        void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToBoolean(grid1.Rows[e.RowIndex].Cells["tik1"].Value) == true)
            {

                grid1.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;


            }
            else
            {
                grid1.Rows[e.RowIndex].Cells["tik1"].Value = false;

                SetRowColor(e.RowIndex);

            }




        }

        /// <summary>
        /// Deletes the ProductsMoshabeh link between the current grid1 item's pk and the pk in the
        /// current grid6 row's name6 Tag, then removes that grid6 row.
        /// </summary>
        void buttonX3_Click(object sender, EventArgs e)
        {
            if (grid6.Rows.Count > 0)
            {
                if (MessageBox.Show("آیا مطمئن به حذف خدمت مشابه هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                  MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    try
                    {

                        Public.DBManagement.MainAction kk = new Public.DBManagement.MainAction();
                        // Both pks come from the current cells of their grids. If either lookup
                        // throws, the catch reports it before RemoveAt runs, so grid6 is left
                        // unchanged.
                        kk.PublicIUDThread("delete from ProductsMoshabeh where productPK = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value) + " and productMoshabehPK = " + Convert.ToInt64(grid6["name6", grid6.CurrentCell.RowIndex].Tag), PublicVars.publicConString);
                        grid6.Rows.RemoveAt(grid6.CurrentCell.RowIndex);
                        Class1.SuccessMessage();
                    }
                    catch (Exception ez)
                    {
                        MessageBox.Show(ez.Message);
                    }
                }
            }

        }

        void nTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {


            }
        }



        void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                checkBox2.Focus();
            }
        }

        void comboBox3_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {

            }
        }

        /// <summary>
        /// Rebuilds grid2 from priceType rows with type 4 for the current fpCode, ordered by name:
        /// name goes in type2 and code in code2. With no rows the grid is left empty after the
        /// Clear.
        /// </summary>
        private void Grid2_Refresh()
        {
            grid2.Rows.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(
               "select * from priceType where type = 4 and fpCode = " + PublicVars.fpCode + " order by name");

            if (dt.Rows.Count < 1)
                return;
            // Rows.Add(count) creates every row at once, so grid row i matches data row i. The
            // price and discount columns get only their defaults.
            grid2.Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid2["type2", i].Value = dt.Rows[i]["name"].ToString();
                grid2["code2", i].Value = dt.Rows[i]["code"].ToString();
            }
        }
        /// <summary>
        /// Normalises the current grid2 row after an edit. Value holds the shown text and Tag a
        /// plain number string. Non-numeric text becomes "0", takhfifPercent2 is capped at 100, and
        /// negative prices become 0. Example: typing 150 in takhfifPercent2 stores 100, and because
        /// that is above 0 takhfifPrice2 is set to 0.
        /// </summary>
        private void grid2_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // These checks cover all three numeric cells of the row, not just the edited one.
                // A null cell is left as it is.
                if (grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    if (Class1.IsNumber(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        if (Convert.ToDouble(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value) > 100)
                        {
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "100";
                            grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "100";
                        }
                    }
                    else
                    {
                        grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "0";
                        grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "0";
                    }
                }
                if (grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    if (Class1.IsNumber(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        if (Convert.ToDouble(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value) < 0)
                        {
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                    }
                    else
                    {
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                    }
                }
                if (grid2["price2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    if (Class1.IsNumber(grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString()))
                    {
                        if (Convert.ToDouble(grid2["price2", grid2.CurrentCell.RowIndex].Value) < 0)
                        {
                            grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                    }
                    else
                    {
                        grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                        grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                    }
                }

                // A positive percent discount clears the fixed discount. Entering takhfifPrice2
                // does not clear the percent in turn.
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifpercent2")
                {
                    if (Convert.ToDouble(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value) > 0)
                    {
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = 0;
                        grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = 0;
                    }
                }

                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "price2")
                {
                    if (grid2["price2", e.RowIndex].Value != null)
                        if (grid2["price2", e.RowIndex].Value.ToString() != string.Empty)
                        {
                            if (!Public.Class1.IsNumber(grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid2["price2", grid2.CurrentCell.RowIndex].Value = "0";
                                grid2["price2", grid2.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice2")
                {
                    if (grid2["takhfifPrice2", e.RowIndex].Value != null)
                        if (grid2["takhfifPrice2", e.RowIndex].Value.ToString() != string.Empty)
                        {
                            if (!Public.Class1.IsNumber(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Value = "0";
                                grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifpercent2")
                {
                    if (grid2["takhfifPercent2", e.RowIndex].Value != null)
                        if (grid2["takhfifPercent2", e.RowIndex].Value.ToString() != string.Empty)
                        {
                            if (!Public.Class1.IsNumber(grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = "0";
                                grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                }



                // For the two money columns, Tag gets the text with commas removed and Value is
                // rebuilt from that Tag by Class1.money. Example: a Value of "1,500" gives Tag
                // "1500".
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
                // Any error in the checks above is shown in a message box instead of leaving the
                // validation event.
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // PriceType opens modally with 4. The grid2 reload afterwards clears the rows, so any
            // prices typed into grid2 are lost.
            PriceType priceType = new PriceType(4);
            priceType.ShowDialog();
            Grid2_Refresh();
        }

        private void grid2_Enter(object sender, EventArgs e)
        {
            // wichGrid and focusToGrid mark grid2 as the focused grid. Leave clears both and sets
            // wichCol to "nothing".
            wichGrid = "grid2";
            focusToGrid = true;
        }

        private void grid2_Leave(object sender, EventArgs e)
        {
            wichGrid = "";
            wichCol = "nothing";
            focusToGrid = false;
        }

        /// <summary>
        /// Loads grid2, then clicks toolStripButton1 only while beNew is true. When
        /// Products_Activated has selected an existing row, the click is skipped and beNew is set
        /// back to true for the next show.
        /// </summary>
        private void Products_Shown(object sender, EventArgs e)
        {
            try
            {
                Grid2_Refresh();
                if (beNew)
                {
                    toolStripButton1.PerformClick();
                }
                else
                {
                    beNew = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
