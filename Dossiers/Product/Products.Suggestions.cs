/*
 * Code-behind for the Products form, covering startup loading, keystroke filtering for grid cells,
 * and tracking of checked group nodes. It also drives live name and serial suggestions, an Excel
 * import of opening stock, and Enter-key focus moves between fields. Shared form fields tie the
 * handlers together: grid Enter and Leave handlers and grid2_CellBeginEdit set wichGrid, wichCol
 * and d, which Products_KeyPress then reads to decide which keys to block. status is set to "edit"
 * by grid1_Enter and gates both the name suggestions and the save prompt on closing. treeView2's
 * check marks are collected into mfGroupCode by a full tree walk after each check change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Telerik.WinControls.UI;
using DevComponents.DotNetBar.Controls;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        private void Products_Shown(object sender, EventArgs e)
        {
            try
            {
                // The grids and comboBox5 are filled first, so comboBox5 has items by the time its
                // index is set further down.
                Grid3_Refresh();
                Grid4_Refresh();
                Grid2_Refresh();
                Combo5_Refresh();

                DataTable dt = new DataTable();
                Public.DBManagement.MainAction mainAction = new Public.DBManagement.MainAction();
                // Only the first returned row is read. A value of exactly "1" checks checkBox4 and
                // any other value unchecks it; if no row comes back, checkBox4 keeps its designer
                // state.
                dt = mainAction.PublicSelectThread("select createBarcodeAutoforProducts from SettingPublic1 where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["createBarcodeAutoforProducts"].ToString() == "1")
                    {
                        checkBox4.Checked = true;
                    }
                    else
                    {
                        checkBox4.Checked = false;
                    }
                }
                dt.Dispose();
                if (comboBox5.Items.Count > 0)
                {
                    try
                    {
                        // When this changes the index, comboBox5_SelectedIndexChanged runs, which
                        // rebuilds treeView2 and calls SetMF.
                        comboBox5.SelectedIndex = 0;
                    }
                    catch
                    {
                        comboBox5.SelectedIndex = 0;
                    }
                }
                // If beNew is true, toolStripButton1 is clicked to start a new entry. If it is
                // false, it is switched to true, so the flag is true after either branch.
                if (beNew)
                {
                    this.toolStripButton1.PerformClick();
                }
                else
                {
                    beNew = true;
                }



            }
            catch (Exception exc)
            {
                // Any exception from a refresh or the settings query skips the remaining steps,
                // including the toolStripButton1 click.
                MessageBox.Show(exc.Message);
            }
        }

        private void Products_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Outside grid2, grid3 and grid4 the key is passed through unchanged.
                if (wichGrid != "grid4" && wichGrid != "grid3" && wichGrid != "grid2")
                {
                    e.Handled = false;
                }
                if (wichGrid == "grid4")
                {
                    if (d == true)
                    {
                        // The characters allowed are those Char.IsNumber accepts, backspace (8)
                        // and the period (46); any other character is blocked by setting Handled.
                        // For example, "12.5" gets through, while "-" and "a" are blocked.
                        if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (Char)8 && e.KeyChar != ((Char)46))
                        {
                            e.Handled = true;
                        }
                    }
                }
                if (wichGrid == "grid3")
                {
                    if (d == true)
                    {
                        if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (Char)8 && e.KeyChar != ((Char)46))
                        {
                            e.Handled = true;
                        }
                    }
                }
                if (wichGrid == "grid2")
                {
                    // When wichCol is "nothing", the key is left unblocked even while d is true.
                    if (wichCol == "nothing")
                    {
                        if (d == true)
                        {
                            e.Handled = false;
                        }
                    }
                    // The wichCol values compared here are the lower-case strings assigned in
                    // grid2_CellBeginEdit; the cases differ from the grid2 column names.
                    if (wichCol == "price2")
                    {
                        if (d == true)
                        {
                            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (Char)8 && e.KeyChar != ((Char)46))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "takhfifprice2")
                    {
                        if (d == true)
                        {
                            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (Char)8 && e.KeyChar != ((Char)46))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "takhfifpercent2")
                    {
                        if (d == true)
                        {
                            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (Char)8 && e.KeyChar != ((Char)46))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        
        private void grid2_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // d is matched against the real index of each named column, so it stays correct if
                // the columns are reordered.
                if (grid2.Columns["price2"].Index == e.ColumnIndex || grid2.Columns["takhfifPrice2"].Index == e.ColumnIndex || grid2.Columns["takhfifPercent2"].Index == e.ColumnIndex)
                {
                    d = true;
                }
                else
                {
                    d = false;
                }
                // wichCol is chosen by the current cell's column position rather than by name. For
                // a column at any other position, wichCol keeps its previous value.
                if (grid2.CurrentCell.ColumnIndex == 1)
                {
                    wichCol = "price2";
                }
                if (grid2.CurrentCell.ColumnIndex == 2)
                {
                    wichCol = "takhfifprice2";
                }
                if (grid2.CurrentCell.ColumnIndex == 2)
                {
                    wichCol = "takhfifpercent2";
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        
        private void grid2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The column is looked up from the current cell, not from e.ColumnIndex.
            if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice2")
            {
                if (Convert.ToDouble(grid2["takhfifPrice2", grid2.CurrentCell.RowIndex].Tag) > 0)
                {
                    grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Value = 0;
                    grid2["takhfifPercent2", grid2.CurrentCell.RowIndex].Tag = 0;
                }
            }
        }

        private void grid2_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void grid2_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The tree is rebuilt before SetMF runs, so SetMF sees the tree for the newly
                // selected comboBox5 item.
                tv2_Refresh();
                SetMF();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        
        private void بروزرسانیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tree is rebuilt and then fully expanded, so every node, including checked ones,
            // is visible after a manual refresh.
            tv2_Refresh();
            treeView2.ExpandAll();
        }

        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Walks a node and its subtree depth-first. A checked node's Tag string is appended to
        /// mfGroupCode; for an unchecked node, every entry equal to its Tag is removed.
        /// </summary>
        private void PrintRecursive4(TreeNode treeNode)
        {
            if (treeNode.Checked == true)
            {
                mfGroupCode.Add(treeNode.Tag.ToString());
            }
            else
            {
                // The loop runs backwards so that RemoveAt does not shift entries that have not
                // been checked yet.
                for (int i = mfGroupCode.Count - 1; i >= 0; --i)
                {
                    if (mfGroupCode[i].ToString() == treeNode.Tag.ToString())
                    {
                        mfGroupCode.RemoveAt(i);
                    }
                }
            }
            // Children are visited whether or not the parent is checked, because each node keeps
            // its own check state.
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive4(tn);
            }
        }

        private void CallRecursive4(TreeView treeView)
        {
            // Each root node starts its own recursive walk, so the whole tree is covered.
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive4(n);
            }
        }

        private void treeView2_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The whole tree is rescanned on every check change. A node whose Tag is null
                // throws inside PrintRecursive4, and the empty catch ends the walk at that point.
                CallRecursive4(treeView2);
            }
            catch
            {
            }
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            // ProductsPlace opens non-modally only when HasAccess grants "ProductsPlaceGroup";
            // otherwise a fixed message box is shown.
            if (Public.Class1.HasAccess("ProductsPlaceGroup") == true)
            {
                Dossiers.Products.ProductsPlace filter = new Dossiers.Products.ProductsPlace();
                filter.Show();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void comboBox5_Enter(object sender, EventArgs e)
        {
            // The focused field is highlighted in yellow and turned back to white on Leave; the
            // other Enter and Leave colour handlers below follow the same pattern.
            comboBox5.BackColor = Color.Yellow;
        }

        private void comboBox5_Leave(object sender, EventArgs e)
        {
            comboBox5.BackColor = Color.White;
        }
        
        private void grid1_Enter(object sender, EventArgs e)
        {
            // Setting status to "edit" stops textBox1_TextChanged from showing suggestions and
            // stops Products_FormClosing from prompting to save.
            status = "edit";
            radGridView3.Visible = false;
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            DataTable dtX = new DataTable();
            // The settings row is queried again on every text change. If there is no row, or
            // showTekrariList is not 1, no suggestions are shown.
            dtX = Public.DBManagement.MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);
            if (dtX.Rows.Count < 1)
            {
                return;
            }
            if (Convert.ToInt16(dtX.Rows[0]["showTekrariList"]) != 1)
            {
                return;
            }
            if (status != "new")
            {
                return;
            }
            // radGridView1 is placed directly under textBox1 so the suggestion list opens below
            // the name field.
            radGridView1.Top = textBox1.Top + textBox1.Height;
            if (textBox1.Text.Trim() != string.Empty)
            {
                wordsInSentence.Clear();
                wordsInSentence = Public.Class1.GetWordsInSentence(textBox1.Text.Trim());
                string sq = string.Empty;
                for (int iword = 0; iword < wordsInSentence.Count; ++iword)
                {
                    // Each word adds its own LIKE clause, so a name matches only if it contains
                    // every word, in any order. For example, "red pen" gives "and name
                    // like('%red%') and name like('%pen%')". Single quotes are doubled so a word
                    // stays inside the SQL literal.
                    sq = sq + " and name like('%" + wordsInSentence[iword].ToString().Replace("'", "''") + "%')";
                }
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select name from products where type = 1 and fpCode=  " + Public.PublicVars.fpCode + " " + sq + " order by name");
                // Even an empty result is bound, so stale rows from an earlier keystroke are
                // cleared while the grid is hidden.
                if (dt.Rows.Count < 1)
                {
                    radGridView1.Visible = false;
                    radGridView1.DataSource = dt;
                }
                else
                {
                    radGridView1.Visible = true;
                    radGridView1.DataSource = dt;
                }
                // radGridView2 runs a second, prefix-only match on the whole trimmed text. For
                // example, "red pen" matches names beginning with "red pen".
                dt = Public.DBManagement.MainAction.PublicSelect("select name from products where type = 1 and fpCode = " + Public.PublicVars.fpCode + " and name like ('" + textBox1.Text.Trim().Replace("'", "''") + "%') order by name");
                if (dt.Rows.Count < 1)
                {
                    radGridView2.Visible = false;
                    radGridView2.DataSource = dt;
                }
                else
                {
                    radGridView2.Visible = true;
                    radGridView2.DataSource = dt;
                }
            }
            else
            {
                // Clearing the text unbinds and hides both suggestion grids.
                radGridView1.DataSource = null;
                radGridView2.DataSource = null;
                radGridView2.Visible = false;
                radGridView1.Visible = false;
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

            DataTable dtX = new DataTable();
            // The same showTekrariList setting gates this lookup, but unlike textBox1 it does not
            // check status.
            dtX = Public.DBManagement.MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);
            if (dtX.Rows.Count < 1)
            {
                return;
            }
            if (Convert.ToInt16(dtX.Rows[0]["showTekrariList"]) != 1)
            {
                return;
            }
            if (textBox2.Text.Trim() != string.Empty)
            {
                wordsInSentence.Clear();
                wordsInSentence = Public.Class1.GetWordsInSentence(textBox2.Text.Trim());
                string sq = string.Empty;
                for (int iword = 0; iword < wordsInSentence.Count; ++iword)
                {
                    sq = sq + " and serialNo like('%" + wordsInSentence[iword].ToString().Replace("'", "''") + "%')";
                }
                DataTable dt = new DataTable();
                // serialNo is aliased as name so the result fills the same column that
                // radGridView1 shows for name suggestions. Only the data source is replaced; the
                // grid's visibility is left as it is.
                dt = Public.DBManagement.MainAction.PublicSelect("select serialNo as name from products where type = 1 and fpCode=  " + Public.PublicVars.fpCode + " " + sq + " order by name");
                if (dt.Rows.Count < 1)
                {
                    radGridView1.DataSource = dt;
                }
                else
                {
                    radGridView1.DataSource = dt;
                }
            }
            else
            {
                radGridView1.DataSource = null;
            }
        }

        private void radGridView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter picks the current suggestion through RadGrid2_Select, which is the same
                // action as a double-click.
                RadGrid2_Select();
            }
            if (e.KeyCode == Keys.Up)
            {
                // The Up key on the first row, or on an empty grid, sends focus back to textBox1
                // so the user can keep typing.
                if (radGridView2.Rows.Count > 0)
                {
                    if (radGridView2.CurrentCell.RowIndex == 0)
                    {
                        textBox1.Focus();
                    }
                }
                else
                {
                    textBox1.Focus();
                }
            }
        }

        private void radGridView2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RadGrid2_Select();
        }

        private void radGridView1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void radGridView3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                MessageBox.Show("ss");
            }
        }
        
        private void radGridView1_VisibleChanged(object sender, EventArgs e)
        {
            if (radGridView1.Visible == true)
            {
                // When it becomes visible, the grid is brought to the front so it covers the
                // controls under textBox1.
                radGridView1.BringToFront();
            }
        }

        /// <summary>
        /// Imports opening stock from the first worksheet of the workbook picked in a file dialog,
        /// which is opened read-only. Each row is
        /// matched to a product by the exact name in column 2. Column 7 is the price, and columns 5
        /// and 4 are quantities for two fixed depots.
        /// </summary>
        private void toolStripButton11_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Cancelling the dialog returns before Excel is started.
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            Microsoft.Office.Interop.Excel.Application excel = null;
            Microsoft.Office.Interop.Excel.Workbook wb = null;
            // The Excel instance is created before the try block, and the finally block quits it
            // on every path after this point.
            excel = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Worksheet Xsheet;
            Microsoft.Office.Interop.Excel.Range rng;
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Switches the thread culture to en-US before any workbook call. The caller's culture
            // is saved in culture and restored at the end.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
            // The third argument opens the workbook read-only, and the finally block closes it
            // without saving.
            wb = excel.Workbooks.Open(ofd.FileName, 0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
            Xsheet = (Microsoft.Office.Interop.Excel.Worksheet)(wb.Worksheets[1]);
            rng = Xsheet.UsedRange;
            string strResult = string.Empty;
            ArrayList notSave = new ArrayList();
            List<string> unmatchedNames = new List<string>();
            // Row 1 is skipped as a header. Cells indexes are relative to the top-left of
            // UsedRange, so they match sheet rows and columns only when the used range starts at
            // A1.
            for (int i = 2; i <= rng.Rows.Count; i++)
            {
                // A row with an empty price cell (column 7) is skipped completely, and that
                // product's existing rows are kept.
                if ((rng.Cells[i, 7] as Microsoft.Office.Interop.Excel.Range).Value2 != null)
                {
                    DataTable dt = new DataTable();
                    // The lookup needs an exact name match within the current fpCode. If several
                    // products share the name, the first row's pk is used.
                    dt = Public.DBManagement.MainAction.PublicSelect("select pk from products where name ='" + Convert.ToString((object)(rng.Cells[i, 2] as Microsoft.Office.Interop.Excel.Range).Value2).Replace("'", "''") + "' and fpCode = " + Public.PublicVars.fpCode);
                    if (dt.Rows.Count < 1)
                    {
                        // A name that matches no product is saved for the report at the end, and
                        // its row is skipped.
                        unmatchedNames.Add((rng.Cells[i, 2] as Microsoft.Office.Interop.Excel.Range).Value2.ToString());
                        continue;
                    }
                    // All existing rows for this product are deleted before inserting, so
                    // importing again replaces the data rather than adding to it. If both quantity
                    // cells are empty, the product is left with no rows.
                    Public.DBManagement.MainAction.PublicIUD("delete from ProductsAvvaleDore where productPK = " + dt.Rows[0]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                    if ((rng.Cells[i, 5] as Microsoft.Office.Interop.Excel.Range).Value2 != null)
                    {
                        // A price of 0 is stored as 1. For example, price 0 with quantity 10
                        // becomes price 1 and quantity 10. The same value goes into both price and
                        // uniqPrice.
                        double pricet = Convert.ToDouble((rng.Cells[i, 7] as Microsoft.Office.Interop.Excel.Range).Value2);
                        if(pricet == 0)
                        {
                            pricet = 1;
                        }
                        // The same MainDB.ProductsAvvaleDore object is filled and inserted for
                        // each depot row, so Reset runs before its fields are set each time.
                        Public.DBManagement.MainDB.ProductsAvvaleDore.Reset();
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPrice = 0;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_depoPK = 83;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_price = pricet;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_productPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_quantity = Convert.ToDouble((rng.Cells[i, 5] as Microsoft.Office.Interop.Excel.Range).Value2);
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPrice = pricet;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPriceArzi = 0;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.Insert(Public.PublicVars.publicConString);
                    }
                    // The column 4 quantity is handled independently of column 5, so a single
                    // sheet row can produce zero, one or two inserts.
                    if ((rng.Cells[i, 4] as Microsoft.Office.Interop.Excel.Range).Value2 != null)
                    {
                        double pricet = Convert.ToDouble((rng.Cells[i, 7] as Microsoft.Office.Interop.Excel.Range).Value2);
                        if (pricet == 0)
                        {
                            pricet = 1;
                        }
                        Public.DBManagement.MainDB.ProductsAvvaleDore.Reset();
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPrice = 0;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_depoPK = 84;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_price = pricet;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_productPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_quantity = Convert.ToDouble((rng.Cells[i, 4] as Microsoft.Office.Interop.Excel.Range).Value2);
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPrice = pricet;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPriceArzi = 0;
                        Public.DBManagement.MainDB.ProductsAvvaleDore.Insert(Public.PublicVars.publicConString);
                    }

                }
            }
            // Only the first two unmatched names are shown, each in its own message box; any
            // further ones are not reported.
            if (unmatchedNames.Count > 0)
            {
                MessageBox.Show(unmatchedNames[0]);
            }
            if (unmatchedNames.Count > 1)
            {
                MessageBox.Show(unmatchedNames[1]);
            }
            }
            finally
            {
                if (wb != null)
                    wb.Close(false, Type.Missing, Type.Missing);
                excel.Quit();
                // The caller's culture is restored even if the import throws.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private void Products_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The save prompt appears only while a new record is being entered and textBox1 holds
            // a name. DoSave is shown modally before the form finishes closing.
            if (status == "new")
            {
                if (textBox1.Text != string.Empty)
                {
                    Public.DoSave dosave = new Public.DoSave("Products");
                    dosave.ShowDialog();
                }
            }
        }

        private void comboBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus from comboBox4 to integerInput1.
                integerInput1.Focus();
            }
        }

        private void grid1_Click(object sender, EventArgs e)
        {
        }

        private void grid3_Enter(object sender, EventArgs e)
        {
            // From here until grid3 loses focus, Products_KeyPress restricts keys to digits,
            // backspace and the period whenever d is true.
            wichGrid = "grid3";
            radGridView3.Visible = false;
        }

        private void grid3_Leave(object sender, EventArgs e)
        {
            // Clearing wichGrid on Leave turns off the grid3 key filter for other controls.
            wichGrid = String.Empty;
        }

        private void grid3_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void textBox5_Enter(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.Yellow;
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.White;
        }

        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves to checkBox1 if it is checked, and to checkBox2 otherwise.
                if (checkBox1.Checked)
                {
                    checkBox1.Focus();
                }
                else
                {
                    checkBox2.Focus();
                }
            }
        }

        private void checkBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox5.Focus();
            }
        }

        private void treeView1_Enter(object sender, EventArgs e)
        {
            // radGridView3 is shown only while treeView1 has focus; the grid, comboBox5 and
            // comboBox6 Enter handlers hide it again.
            radGridView3.Visible = true;
        }
        
        private void گذاشتنگروهدرنامکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a name prefix from the tree path. The selected node's text goes first, then the
        /// text of each ancestor is put in front, up to twelve levels up.
        /// </summary>
        private void گذاشتنگروهدرنامکالاToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Only this first step trims the result; the ancestor steps below add a space
                    // without trimming.
                    if (treeView1.SelectedNode != null)
                    {
                        textBox1.Text = (treeView1.SelectedNode.Text + " " + textBox1.Text).Trim();
                    }
                }
                catch
                {
                }
                try
                {
                    // Each deeper level has its own try block. Once an ancestor is null, reading
                    // its Parent throws, the empty catch swallows it, and every later level fails
                    // the same way and does nothing. For example, with Root > Sub > Leaf selected
                    // and textBox1 holding "Pen", the result is "Root Sub Leaf Pen".
                    if (treeView1.SelectedNode.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
                try
                {
                    if (treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    {
                        textBox1.Text = treeView1.SelectedNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Text + " " + textBox1.Text;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

        }

        private void grid4_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // The first check uses the current cell's column, and the formatting step below uses
            // e.ColumnIndex.
            if (grid4.Columns[grid4.CurrentCell.ColumnIndex].Name.ToLower() == "quantity1")
            {
                // A non-empty value that Public.Class1.IsNumber rejects is replaced by "0" in both
                // Value and Tag. For example, "abc" becomes "0".
                if (grid4["quantity1", e.RowIndex].Value != null && grid4["quantity1", e.RowIndex].Value.ToString() != string.Empty)
                    if (!Public.Class1.IsNumber(grid4["quantity1", grid4.CurrentCell.RowIndex].Value.ToString()))
                    {
                        grid4["quantity1", grid4.CurrentCell.RowIndex].Value = "0";
                        grid4["quantity1", grid4.CurrentCell.RowIndex].Tag = "0";
                    }
            }
            if (grid4.Columns[e.ColumnIndex].Name.ToLower() == "quantity1")
            {
                if (grid4[grid4.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                {
                    // Commas are removed and the raw number is kept in Tag, and Value is then
                    // shown through Public.Class1.money. For example, "1,250" gives a Tag of
                    // "1250".
                    grid4[grid4.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid4[grid4.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                    grid4[grid4.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid4[grid4.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                }
            }
        }

        private void grid4_Enter(object sender, EventArgs e)
        {
            wichGrid = "grid4";
            // From here until grid4 loses focus, Products_KeyPress restricts keys to digits,
            // backspace and the period whenever d is true.
            radGridView3.Visible = false;
        }

        private void grid4_Leave(object sender, EventArgs e)
        {
            wichGrid = String.Empty;
        }

        private void گردشیککالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing happens when grid1 has no rows, because the current row's pk is needed
            // below.
            if (grid1.Rows.Count < 1)
            {
                return;
            }
            DataTable dt = new DataTable();
            // Every contact pk in the current fpCode is collected, so the report covers all
            // contacts.
            dt = Public.DBManagement.MainAction.PublicSelect("select pk from contacts where fpCode = " + Public.PublicVars.fpCode);
            ArrayList items = new ArrayList();
            for (int i = 0;i < dt.Rows.Count;++i)
            {
                items.Add(dt.Rows[i]["pk"].ToString());
            }
            DataTable dtG = new DataTable();
            // The report opens modally for the pk of grid1's current row, using fixed date-range
            // strings and an empty DataTable.
            Reports.KharidForoosh.CardexOneProductGrid f = new Reports.KharidForoosh.CardexOneProductGrid(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value),"1300/01/01","1450/01/01",items,true,dtG,true);
            f.ShowDialog();
        }

        private void دریکنگاهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // OneView opens non-modally for the pk of grid1's current row, and only when HasAccess
            // grants "oneview".
            if (Public.Class1.HasAccess("oneview") == true)
            {
                Reports.OneView x = new Reports.OneView(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                x.Show();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;
         }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;

        }

        private void buttonX16_Click_1(object sender, EventArgs e)
        {


            // Brand2 is shown modally, so comboBox6 is reloaded with every brand only after that
            // window closes, which picks up any changes made there.
            Brand2 filter = new Brand2();
            filter.ShowDialog();
            combo6Refresh("select * from brand2 where fpCode = " + Public.PublicVars.fpCode + " order by name");
        }

        private void comboBox6_Enter(object sender, EventArgs e)
        {
            comboBox6.BackColor = Color.Yellow;
            radGridView3.Visible = false;

        }

        private void comboBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus from comboBox6 to treeView1.
                treeView1.Focus();
            }
        }

        private void comboBox6_Leave(object sender, EventArgs e)
        {
            comboBox6.BackColor = Color.White;
        }

        private void comboBox6_TextChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means the text is free typing rather than a chosen item. The
            // list is then reloaded with brands whose Name contains the text, with quotes doubled
            // for the SQL literal.
            if (comboBox6.SelectedIndex == -1)
            {
                combo6Refresh("select pk,code,Name from brand2 where (Name like '%" + comboBox6.Text.Replace("'", "''") + "%') and fpCode = " + Public.PublicVars.fpCode + " order by  name ");
                // The caret is placed at the end of the text with nothing selected, so typing
                // continues after the list is refilled.
                comboBox6.Select(comboBox6.Text.Length, 0);
            }
        }
    }
}
