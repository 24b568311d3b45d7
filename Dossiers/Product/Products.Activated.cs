/*
 * Handles the Products form's activation and many of its toolbar, menu, button, grid and text-box
 * events. Each time the form is activated, Products_Activated checks three pending requests held
 * in fields (doSave, productMoshabehPK and dPK), acts on each one, and clears it afterwards. The
 * other handlers open dialogs and refresh the tree, grids or combo boxes once those dialogs close.
 * They also set searchMode, highlight inputs while they have focus, copy the values of grid3's
 * current row into the last* fields, and save visitor settings for every ticked product in grid1.
 */
using CRM;
using Newtonsoft.Json;
using Public;
using Public.DBManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Dossiers.Product;
using DevComponents.DotNetBar;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        /// <summary>
        /// Runs on every activation and handles pending requests in a fixed order: a deferred save,
        /// then a product waiting to be added to grid6, then a grid1 row to select. Each flag is
        /// reset once handled, so the next activation does not repeat the work.
        /// </summary>
        private void Products_Activated(object sender, EventArgs e)
        {
            if (doSave)
            {
                // The flag is cleared before the click, so if the click causes another activation,
                // the save does not run a second time.
                doSave = false;
                toolStripButton2.PerformClick();
            }

            MainAction md = new MainAction();

            // A positive productMoshabehPK means a product pk is waiting; that product is loaded
            // by pk within the current fpCode.
            if (productMoshabehPK > 0)
            {
                DataTable dt1 = new DataTable();
                dt1 = MainAction.PublicSelect("select name,pk,serialNo,barCode from products where pk = " + productMoshabehPK + " and fpCode = " + PublicVars.fpCode);
                if (dt1.Rows.Count > 0)
                {
                    bool select = true;
                    // The pk of each product already listed is stored in the Tag of its name6
                    // cell. If it matches, a notice is shown and no row is added. A null Tag
                    // converts to 0 and so never matches a positive pk.
                    for (int r = 0; r < grid6.Rows.Count; r++)
                    {
                        if (productMoshabehPK == Convert.ToInt64(grid6["name6", r].Tag))
                        {
                            select = false;
                        }
                    }
                    if (select)
                    {
                        // The new row is the last one (index Count - 1). The pk goes into the Tag,
                        // and name, serial number and barcode go into the displayed values.
                        grid6.Rows.Add();
                        grid6["name6", grid6.Rows.Count - 1].Tag = productMoshabehPK;
                        grid6["name6", grid6.Rows.Count - 1].Value = dt1.Rows[0]["name"];
                        grid6["serialNo6", grid6.Rows.Count - 1].Value = dt1.Rows[0]["serialNo"];
                        grid6["barCode6", grid6.Rows.Count - 1].Value = dt1.Rows[0]["barcode"];
                    }
                    else
                    {
                        MessageBox.Show("این کالا قبلا اضافه شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                }
                // This is reset even if the query found no row, so an unknown pk is dropped rather
                // than retried on the next activation.
                productMoshabehPK = 0;
            }

            // Finds the grid1 row whose pk cell equals dPK and makes it current. beNew is set
            // before the current cell moves, so any code reacting to that move already sees it as
            // false.
            if(dPK > 0)
            {
                for(int i = 0; i < grid1.Rows.Count; i++)
                {
                    if(Convert.ToInt64(grid1.Rows[i].Cells["pk"].Value) == dPK)
                    {
                        beNew = false;
                        grid1.CurrentCell = grid1["name", i];
                        break;
                    }
                }
                // This is reset whether or not a row matched.
                dPK = 0;
            }
        }

        /// <summary>
        /// ShowDialog blocks until the group dialog closes, so the tree is rebuilt and expanded
        /// only after groups may have changed.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            ProductsGroup frm = new ProductsGroup(1);
            frm.ShowDialog();
            tv_Refresh();
            treeView1.ExpandAll();
        }

        private void ToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            tv_Refresh();
            treeView1.ExpandAll();
        }

        /// <summary>
        /// searchMode is stored as a string ("1", "2" or "3" across these menu items), and focus
        /// moves to textBox4 so the user can type the search at once.
        /// </summary>
        private void buttonItem1_Click(object sender, EventArgs e)
        {
            searchMode = "1";
            textBox4.Focus();
        }

        private void buttonItem2_Click(object sender, EventArgs e)
        {
            searchMode = "2";
            textBox4.Focus();
        }

        /// <summary>
        /// Entering textBox2 also hides radGridView3 so it does not cover the input. Focused inputs
        /// in this form turn yellow and go back to white when focus leaves.
        /// </summary>
        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
            radGridView3.Visible = false;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Return or Down moves focus on to comboBox3, as in a data-entry sequence.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                comboBox3.Focus();
            }
        }

        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        private void integerInput1_Enter(object sender, EventArgs e)
        {
            integerInput1.BackColor = Color.Yellow;
        }

        private void integerInput1_Leave(object sender, EventArgs e)
        {
            integerInput1.BackColor = Color.White;
        }

        private void textBox3_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Return in textBox3 acts as a click on buttonX10.
            if (e.KeyCode == Keys.Return)
            {
                buttonX10.PerformClick();
            }
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;
            Class1.SetLanguageToEnglish();
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;
        }

        private void grid5_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the current grid5 row. This is skipped when there is no current cell
            // or when the current row is the uncommitted new row, which cannot be removed.
            if (e.KeyCode == Keys.Delete && grid5.CurrentCell != null && !grid5.Rows[grid5.CurrentCell.RowIndex].IsNewRow)
            {
                grid5.Rows.RemoveAt(grid5.CurrentCell.RowIndex);
            }
        }

        private void radGridView3_VisibleChanged(object sender, EventArgs e)
        {
            // The panel is brought forward first and the grid second, so radGridView3 ends up on
            // top of panelEx7.
            if (radGridView3.Visible)
            {
                panelEx7.BringToFront();
                radGridView3.BringToFront();
            }
        }

        private void buttonX18_Click(object sender, EventArgs e)
        {
            List<int> query = new List<int>();
            query.Add(1);
            ProductSearch1 frm = new ProductSearch1("products", query);
            frm.ShowDialog();
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the report for the product in grid1's current row when its pk is set. If
                // there is no current cell, the exception is caught and the handler does nothing.
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value != null)
                {
                    Reports.OneView frm = new Reports.OneView(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                    frm.ShowDialog();
                }
            }
            catch
            { }
        }

        private void textBox4_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            textBox4.SelectAll();
        }

        private void treeView1_Leave(object sender, EventArgs e)
        {
        }
        private void grid3_Enter_1(object sender, EventArgs e)
        {
            radGridView3.Visible = false;
        }

        /// <summary>
        /// In "edit" status, the current grid1 product's pk is passed in beforehand through
        /// defProductsPK; otherwise the dialog opens with no product preset.
        /// </summary>
        private void buttonX19_Click(object sender, EventArgs e)
        {
            ProductsSelect frm = new ProductsSelect("barcodeprint");
            if (status == "edit")
            {
                frm.defProductsPK = new List<long> { Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value) };
            }
            frm.ShowDialog();
        }

        private void buttonX20_Click(object sender, EventArgs e)
        {
            // After the user confirms, the settings currently held in productsVisitorSetting1 are
            // written to each ticked grid1 row by pointing the control at that row's pk and
            // saving. For example, with 5 rows and ticks on rows 1 and 3, SetProductPK and
            // SaveData run twice. The progress bar's Maximum is the row count, while its Value
            // only reaches Count - 1.
            if (MessageBox.Show("آیا مطمئن به تغییر گروهی هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                if (Class1.GridHasTik(grid1, "tik1"))
                {
                    progressBar1.Maximum = grid1.Rows.Count;
                    progressBar1.Visible = true;
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        if (Convert.ToBoolean(grid1.Rows[i].Cells["tik1"].Value))
                        {
                            productsVisitorSetting1.SetProductPK(Convert.ToInt64(grid1.Rows[i].Cells["pk"].Value));
                            productsVisitorSetting1.SaveData();
                        }
                    }
                    progressBar1.Visible = false;
                    Class1.SuccessMessage();
                }
                else
                {
                    // This is reached when Class1.GridHasTik returns false; nothing is saved.
                    MessageBox.Show("هیچ کالایی تیک نخورده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        private void buttonX21_Click(object sender, EventArgs e)
        {
            ProductsPlaces frm = new ProductsPlaces();
            frm.ShowDialog();
        }

        /// <summary>
        /// Copies the current row's values into the last* fields as they are before the edit.
        /// quantity and price come from cell Tags rather than displayed values, and the pk cell
        /// goes into lastDepo. arzPrice and uniqPriceArzi are parsed from their displayed text with
        /// commas removed, so "1,250,000" becomes 1250000. When either of those is null, the field
        /// keeps its previous value.
        /// </summary>
        private void grid3_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            lastQuantity = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag);
            lastPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
            lastDepo = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
            lastArzPK = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
            if (grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value != null)
            {
                lastArzPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
            }
            if (grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value != null)
            {
                lastUniqPriceArzi = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
            }
        }

        /// <summary>
        /// Takes the same copy whenever the current row changes, but returns early when there is no
        /// current row, such as after the grid is cleared.
        /// </summary>
        private void grid3_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            if (grid3.CurrentRow == null || grid3.CurrentRow.Index < 0)
            {
                return;
            }
            lastQuantity = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag);
            lastPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
            lastDepo = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
            lastArzPK = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
            if (grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value != null)
            {
                lastArzPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
            }
            if (grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value != null)
            {
                lastUniqPriceArzi = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
            }
        }

        private void toolStrip3_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void buttonX22_Click(object sender, EventArgs e)
        {
            // ProductsSelect changes its behaviour according to the mode string it receives; here
            // the mode is "lastForooshTime".
            ProductsSelect frm = new ProductsSelect("lastForooshTime");
            frm.ShowDialog();
        }



        private void MasterTemplate_CellValueChanged(object sender, GridViewCellEventArgs e)
        {


        }

        private void buttonItem3_Click(object sender, EventArgs e)
        {
            searchMode = "3";
            textBox4.Focus();
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton13_Click_1(object sender, EventArgs e)
        {

        }

        private void خروجیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other dialogs, this one is opened modeless with Show, so this form stays
            // usable while it is open.
            ProductsSelect frm = new ProductsSelect("export");
            frm.Show();
        }

        #region fields
        /// <summary>
        /// This field is public and static, so other code can request a save. Products_Activated
        /// carries it out on the next activation by clicking toolStripButton2.
        /// </summary>
        static public bool doSave = false;
        #endregion

        private void ورودیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.DataImport frm = new Public.DataImport("products");
            frm.ShowDialog();
            // After the import, grid1 is reloaded and both brand combos are queried again for the
            // current fpCode. The first entry of each combo is selected when it has any, so
            // imported records appear straight away.
            grid1_Refresh("");
            combo3Refresh("select * from brand where fpCode = " + Public.PublicVars.fpCode + " order by name");
            if (comboBox3.Items.Count > 0)
            {
                comboBox3.SelectedIndex = 0;
            }
            combo6Refresh("select * from brand2 where fpCode = " + Public.PublicVars.fpCode + " order by name");
            if (comboBox6.Items.Count > 0)
            {
                comboBox6.SelectedIndex = 0;
            }
        }

        private void ورودیاولدورهکالاهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing on this form is refreshed after this import.
            Public.DataImport frm = new Public.DataImport("avaleDoreProducts");
            frm.ShowDialog();
        }

        private void nTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                nTextBox11.Focus();
            }
        }
        /// <summary>
        /// Holds a product pk for Products_Activated to add to grid6; 0 means nothing is pending.
        /// It is public and static, so it can be set from outside this form.
        /// </summary>
        public static long productMoshabehPK = 0;
        private void buttonX23_Click(object sender, EventArgs e)
        {
            ProductsSelect frm = new ProductsSelect("KharidSoodChange");
            frm.ShowDialog();
        }

        private void تغییرگروهیToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void اختصاصگروهیکالاهابهدستههاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dossiers.Products.ProductsToGroup frm = new Dossiers.Products.ProductsToGroup();
            frm.ShowDialog();
        }

        /// <summary>
        /// On Return, non-empty text that contains '%' is trimmed and passed to
        /// CalcDepoPlaceString; any other text is ignored. Enumerable.Contains treats the string as
        /// a sequence of chars.
        /// </summary>
        private void textBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (textBox9.Text != string.Empty)
                {
                    if (Enumerable.Contains(textBox9.Text, '%'))
                    {
                        CalcDepoPlaceString(textBox9.Text.Trim());
                    }
                }
            }
        }
    }
}
