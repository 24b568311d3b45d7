/*
 * Event handlers for a product form. Most fields turn yellow on focus and white on leave, and the
 * Return key moves focus along a fixed chain of controls. grid4 checks and formats its quantity1
 * column. Menu items open dialogs for the product in grid1's current row, found by its pk cell.
 * Three bulk routines move data directly: alvatia copies productToPlace rows between two fpCode
 * values by matching names, one toolbar button writes top-level group names to a new Excel file,
 * and another inserts product rows read from an Excel sheet. The fields wichGrid, status and
 * radGridView3's visibility are shared with the rest of the form.
 */
using MainDB = Public.DBManagement.MainDB;
namespace Customization.CylaNo
{
    using global::Dossiers.Product;
    using Public;
    using Public.DBManagement;
    using Reports;
    using Reports.KharidForoosh;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Products : Form
    {
        /// <summary>
        /// Paired with textBox5_Leave, which sets the colour back to white. The same Enter/Leave
        /// pairing repeats for the other boxes in this file.
        /// </summary>
        private void textBox5_Enter(object sender, EventArgs e)
        {
            this.textBox5.BackColor = Color.Yellow;
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            this.textBox3.BackColor = Color.Yellow;
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            this.textBox3.BackColor = Color.White;
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            this.textBox5.BackColor = Color.White;
        }

        /// <summary>
        /// Only Return moves focus; any other key returns at once and is handled normally.
        /// </summary>
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            // The next stop depends on checkBox1's state at the moment Return is pressed: checked
            // moves to checkBox1, unchecked moves to checkBox2.
            if (this.checkBox1.Checked)
            {
                this.checkBox1.Focus();
            }
            else
            {
                this.checkBox2.Focus();
            }
        }

        /// <summary>
        /// Continues the Return chain from checkBox2 to textBox5.
        /// </summary>
        private void checkBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.textBox5.Focus();
            }
        }

        /// <summary>
        /// Shows radGridView3 at a fixed position and size, 350 by 200 with its top-left at
        /// 420,200. grid4_Enter and comboBox6_Enter hide it again, so it stays visible only from
        /// the moment the tree takes focus until one of those controls does.
        /// </summary>
        private void treeView1_Enter(object sender, EventArgs e)
        {
            this.radGridView3.Visible = true;
            this.radGridView3.Top = 200;
            this.radGridView3.Left = 420;
            this.radGridView3.Width = 350;
            this.radGridView3.Height = 200;
        }

        private void گذاشتنگروهدرنامکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prefixes textBox1 with the selected node's text and then with each ancestor's text, so
        /// the full tree path ends up in front of what was already typed.
        /// </summary>
        private void گذاشتنگروهدرنامکالاToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeView1.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            // Trim only matters when textBox1 is empty: "Bolt " becomes "Bolt". With "M8" already
            // typed, the result is "Bolt M8".
            this.textBox1.Text = (selectedNode.Text + " " + this.textBox1.Text).Trim();
            TreeNode parentNode = selectedNode.Parent;
            // Walks up at most 12 ancestors, each prepended with a space. Example: Bolt under
            // Steel under Hardware gives "Steel Bolt M8" and then "Hardware Steel Bolt M8". Any
            // ancestors above the twelfth are left out. Existing text is kept, so clicking twice
            // adds the path twice.
            for (int level = 0; level < 12 && parentNode != null; level++)
            {
                this.textBox1.Text = parentNode.Text + " " + this.textBox1.Text;
                parentNode = parentNode.Parent;
            }
        }

        /// <summary>
        /// Runs two steps in order. First, a non-empty, non-numeric quantity1 entry is forced to
        /// "0". Then the value is split into a plain number kept in Tag and a display form kept in
        /// Value.
        /// </summary>
        private void grid4_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // This first check uses the current cell's column rather than e.ColumnIndex. The value
            // itself is read from e.RowIndex, while the rewrite goes to the current cell's row.
            if (this.grid4.Columns[this.grid4.CurrentCell.ColumnIndex].Name.ToLower() == "quantity1")
            {
                if ((this.grid4["quantity1", e.RowIndex].Value != null) && (this.grid4["quantity1", e.RowIndex].Value.ToString() != string.Empty))
                {
                    if (!CommonHelpers.IsNumber(this.grid4["quantity1", this.grid4.CurrentCell.RowIndex].Value.ToString()))
                    {
                        // Value and Tag are both set to "0" so that the display and the stored
                        // number agree.
                        this.grid4["quantity1", this.grid4.CurrentCell.RowIndex].Value = "0";
                        this.grid4["quantity1", this.grid4.CurrentCell.RowIndex].Tag = "0";
                    }
                }
            }
            // Here the column comes from e.ColumnIndex. The cell is still addressed through
            // CurrentCell.ColumnIndex.
            if ((this.grid4.Columns[e.ColumnIndex].Name.ToLower() == "quantity1") && (this.grid4[this.grid4.CurrentCell.ColumnIndex, e.RowIndex].Value != null))
            {
                // Tag receives the text with commas removed, for example "1,500" becomes "1500".
                // Value then shows whatever CommonHelpers.money makes of that plain text.
                this.grid4[this.grid4.CurrentCell.ColumnIndex, e.RowIndex].Tag = this.grid4[this.grid4.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                this.grid4[this.grid4.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(this.grid4[this.grid4.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
            }
        }

        private void grid4_Enter(object sender, EventArgs e)
        {
            // wichGrid holds "grid4" only while grid4 has focus; grid4_Leave clears it to an empty
            // string. radGridView3 is hidden on entry.
            this.wichGrid = "grid4";
            this.radGridView3.Visible = false;
        }

        private void grid4_Leave(object sender, EventArgs e)
        {
            this.wichGrid = "";
        }

        private void گردشیککالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no rows in grid1, nothing happens.
            if (this.grid1.Rows.Count >= 1)
            {
                DataTable myTable = new DataTable();
                // Collects the pk of every contact under the current fpCode as a string. The list
                // is passed to the dialog together with grid1's current product pk.
                myTable = MainAction.PublicSelect("select pk from contacts where fpCode = " + PublicVars.fpCode);
                ArrayList peopleThatHasAccess = new ArrayList();
                for (int i = 0; i < myTable.Rows.Count; i++)
                {
                    peopleThatHasAccess.Add(myTable.Rows[i]["pk"].ToString());
                }
                DataTable extraTable = new DataTable();
                // Opens modally with the current row's pk, two fixed date strings, an empty extra
                // table and two true flags.
                new CardexOneProductGrid(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value), "1300/01/01", "1450/01/01", peopleThatHasAccess, true, extraTable, true).ShowDialog();
            }
        }

        private void دریکنگاهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The "oneview" access key gates the window; without it the user only sees a message
            // box.
            if (CommonHelpers.HasAccess("oneview"))
            {
                // With an empty grid1, CurrentRow is null and nothing is opened.
                if (this.grid1.CurrentRow != null)
                {
                    // Show is used here, not ShowDialog, so OneView opens modelessly and the form
                    // stays usable behind it.
                    new OneView(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value)).Show();
                }
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = Color.Yellow;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = Color.White;
        }

        private void buttonX16_Click_1(object sender, EventArgs e)
        {
            // The brand list is reloaded only after the Brand2 dialog closes, from every brand2
            // row under the current fpCode ordered by name. Any changes made in the dialog
            // therefore appear in comboBox6.
            new Brand2().ShowDialog();
            this.combo6Refresh("select * from brand2 where fpCode = " + PublicVars.fpCode + " order by name");
        }

        private void comboBox6_Enter(object sender, EventArgs e)
        {
            this.comboBox6.BackColor = Color.Yellow;
            this.radGridView3.Visible = false;
        }

        private void comboBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.treeView1.Focus();
            }
        }

        private void comboBox6_Leave(object sender, EventArgs e)
        {
            this.comboBox6.BackColor = Color.White;
        }

        private void comboBox6_TextChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means the text matches no picked item, as while typing. Each
            // such change re-queries brand2 by substring.
            if (this.comboBox6.SelectedIndex == -1)
            {
                // Single quotes are doubled inside the literal. Typing "Sam" matches Name like
                // '%Sam%', and "O'Neil" is sent as 'O''Neil'.
                this.combo6Refresh("select pk,code,Name from brand2 where (Name like '%" + this.comboBox6.Text.Replace("'", "''") + "%') and fpCode = " + PublicVars.fpCode + " order by  name ");
                // Puts the caret at the end with nothing selected, so the next keystroke adds to
                // the text instead of replacing it after the list is reloaded.
                this.comboBox6.Select(this.comboBox6.Text.Length, 0);
            }
        }

        /// <summary>
        /// For each productToPlace row under sourceFpCode, this finds the same depot, product and
        /// place under targetFpCode by name and inserts a matching row there. Places are matched by
        /// walking their parent chain, with parent 0 marking a root, and then finding the same
        /// chain of names in the target depot.
        /// </summary>
        private void alvatia()
        {
            // The source and target fpCode values are fixed in code.
            long sourceFpCode = 4L;
            long targetFpCode = 5L;
            DataTable productPlaces = new DataTable();
            productPlaces = MainAction.PublicSelect("select * from productToPlace where fpCode = " + sourceFpCode);
            if (productPlaces.Rows.Count >= 1)
            {
                DataTable sourceDepo = new DataTable();
                DataTable targetDepo = new DataTable();
                DataTable sourceProduct = new DataTable();
                DataTable targetProduct = new DataTable();
                DataTable sourcePlace = new DataTable();
                DataTable sourcePlaceDepo = new DataTable();
                DataTable targetPlaceDepo = new DataTable();
                DataTable sourceParentPlace = new DataTable();
                DataTable targetRootPlace = new DataTable();
                DataTable targetParentPlace = new DataTable();
                DataTable targetChildPlace = new DataTable();
                DataTable targetLevel1 = new DataTable();
                DataTable targetLevel2 = new DataTable();
                DataTable targetLevel3 = new DataTable();
                DataTable sourceLevel1 = new DataTable();
                DataTable sourceLevel3 = new DataTable();
                DataTable sourceLevel2 = new DataTable();
                long targetPlacePk = 0L;
                int index = 0;
                // Each row is handled inside its own try. A lookup that returns no rows throws on
                // Rows[0], is reported, and the loop moves on to the next row.
                while (index < productPlaces.Rows.Count)
                {
                    try
                    {
                        // Zero means "no target place found"; in that case no insert happens for
                        // the row.
                        targetPlacePk = 0L;
                        sourceDepo = MainAction.PublicSelect("select name from depo where pk = " + productPlaces.Rows[index]["depoPK"] + " and fpCode = " + sourceFpCode);
                        // Depots are matched across the two fpCode values by exact name.
                        targetDepo = MainAction.PublicSelect("select pk from depo where name = '" + sourceDepo.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + targetFpCode);
                        sourceProduct = MainAction.PublicSelect("select name,serialNo from products where pk = " + productPlaces.Rows[index]["productPK"] + " and fpCode = " + sourceFpCode);
                        // A product without a serialNo is matched by name only. Otherwise both
                        // name and serialNo must match in the target.
                        if (sourceProduct.Rows[0]["serialNo"] == DBNull.Value)
                        {
                            targetProduct = MainAction.PublicSelect("select pk from products where name = '" + sourceProduct.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + targetFpCode);
                        }
                        else
                        {
                            targetProduct = MainAction.PublicSelect("select pk from products where name = '" + sourceProduct.Rows[0]["name"].ToString().Replace("'", "''") + "' and serialNo = '" + sourceProduct.Rows[0]["serialNo"].ToString().Replace("'", "''") + "' and fpCode= " + targetFpCode);
                        }
                        sourcePlace = MainAction.PublicSelect("select * from productPlaceGroupLevel where pk = " + productPlaces.Rows[index]["placePK"] + " and fpCode = " + sourceFpCode);
                        // The place's own depot is resolved separately from the productToPlace
                        // row's depoPK. Place lookups use targetPlaceDepo, while the insert uses
                        // targetDepo.
                        sourcePlaceDepo = MainAction.PublicSelect("select * from depo where pk = " + sourcePlace.Rows[0]["depoPK"] + " and fpCode = " + sourceFpCode);
                        targetPlaceDepo = MainAction.PublicSelect("select pk from depo where name = '" + sourcePlaceDepo.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + targetFpCode);
                        sourceLevel1 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", sourceFpCode, " and name = '", sourcePlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", sourcePlaceDepo.Rows[0]["pk"], " and parent = 0" }));
                        // Parent "0" means the place is a root. The target must then have a root
                        // with the same name in the matching depot; if it has none, the row is
                        // skipped without a message.
                        if (sourcePlace.Rows[0]["parent"].ToString() == "0")
                        {
                            targetRootPlace = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name = '", sourcePlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = 0" }));
                            if (targetRootPlace.Rows.Count > 0)
                            {
                                targetPlacePk = Convert.ToInt64(targetRootPlace.Rows[0]["pk"]);
                            }
                        }
                        else
                        {
                            sourceParentPlace = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", sourceFpCode, " and depoPK = ", sourcePlaceDepo.Rows[0]["pk"], " and pk = ", sourcePlace.Rows[0]["parent"] }));
                            targetRootPlace = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name = '", sourcePlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = 0" }));
                            // Second level case: the parent is a root. The target root is found by
                            // the parent's name, then the child under it by the place's name.
                            if (sourceParentPlace.Rows[0]["parent"].ToString() == "0")
                            {
                                targetParentPlace = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name = '", sourceParentPlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = 0" }));
                                targetChildPlace = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name = '", sourcePlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = ", targetParentPlace.Rows[0]["pk"] }));
                                if (targetChildPlace.Rows.Count > 0)
                                {
                                    targetPlacePk = Convert.ToInt64(targetChildPlace.Rows[0]["pk"]);
                                }
                            }
                            else
                            {
                                // Third level case: the place is re-read as level 3, then its
                                // parent as level 2 and its grandparent as level 1. The target is
                                // searched downward by those names, from root to child to
                                // grandchild.
                                sourceLevel3 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", sourceFpCode, " and name = '", sourcePlace.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", sourcePlaceDepo.Rows[0]["pk"], " and parent = '", sourcePlace.Rows[0]["parent"], "'" }));
                                sourceLevel2 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", sourceFpCode, " and depoPK = ", sourcePlaceDepo.Rows[0]["pk"], " and pk = '", sourceLevel3.Rows[0]["parent"], "'" }));
                                sourceLevel1 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", sourceFpCode, " and depoPK = ", sourcePlaceDepo.Rows[0]["pk"], " and pk = ", sourceLevel2.Rows[0]["parent"] }));
                                targetLevel1 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name ='", sourceLevel1.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = 0" }));
                                targetLevel2 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name ='", sourceLevel2.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = '", targetLevel1.Rows[0]["pk"], "'" }));
                                targetLevel3 = MainAction.PublicSelect(string.Concat(new object[] { "select * from productPlaceGroupLevel where fpCode = ", targetFpCode, " and name ='", sourceLevel3.Rows[0]["name"].ToString().Replace("'", "''"), "' and depoPK = ", targetPlaceDepo.Rows[0]["pk"], " and parent = '", targetLevel2.Rows[0]["pk"], "'" }));
                                // Unlike the other branches, there is no Rows.Count check here. A
                                // missing match throws and is reported by the catch instead of
                                // being skipped quietly.
                                targetPlacePk = Convert.ToInt64(targetLevel3.Rows[0]["pk"]);
                            }
                        }
                        if (targetPlacePk > 0L)
                        {
                            // The shared MainDB.ProductToPlace object is reset, filled with the
                            // target pks and inserted for each match. targetPlacePk is then
                            // cleared before the next row.
                            MainDB.ProductToPlace.Reset();
                            MainDB.ProductToPlace.ProductToPlace_depoPK = Convert.ToInt64(targetDepo.Rows[0]["pk"]);
                            MainDB.ProductToPlace.ProductToPlace_fpCode = targetFpCode;
                            MainDB.ProductToPlace.ProductToPlace_productPK = Convert.ToInt64(targetProduct.Rows[0]["pk"]);
                            MainDB.ProductToPlace.ProductToPlace_placePK = targetPlacePk;
                            MainDB.ProductToPlace.Insert(PublicVars.publicConString);
                            targetPlacePk = 0L;
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                    }
                    // The increment sits outside the try, so a failing row never stops the loop.
                    index++;
                }
            }
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            System.Globalization.CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.ApplicationClass();
                object missing = Type.Missing;
                // Switches to en-US before calling Excel. The earlier culture is stored in
                // currentCulture and restored at the end.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                application = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbook workbook = application.Workbooks.Add(missing);
                Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                DataTable table = new DataTable();
                // Only root groups (parent = 0) of the current fpCode are exported.
                table = MainAction.PublicSelect("select * from productGroupLevel where parent = 0 and fpCode = " + PublicVars.fpCode);
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Excel cells are 1-based, so row i goes to Excel row i+1 in column 1. Three
                    // groups fill A1 to A3.
                    worksheet.Cells[i + 1, 1] = table.Rows[i]["name"].ToString();
                }
                // Saves to a fixed path in xlWorkbookNormal format with exclusive access. The
                // workbook is then closed and Excel quit before the success message is shown.
                workbook.SaveAs("c:\\productsLevelName", Microsoft.Office.Interop.Excel.XlFileFormat.xlWorkbookNormal, missing, missing, missing, missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);
                workbook.Close(true, missing, missing);
                application.Quit();
                MessageBox.Show("عملیات با موفقیت به پایان رسید و فایل اکسل ساخته شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception)
            {
                // Any Excel or database failure is shown as its message; the finally block still
                // restores the culture.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }

        private void buttonX17_Click(object sender, EventArgs e)
        {
            // Opens ProductsSelect modally with the mode string "minpricecp".
            new ProductsSelect("minpricecp").ShowDialog();
        }

        private void buttonX14_Click(object sender, EventArgs e)
        {
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            this.nTextBox3.BackColor = Color.Yellow;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            this.nTextBox3.BackColor = Color.White;
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Application application = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            System.Globalization.CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // The culture is switched before the try, and Excel is started before it as well. If
            // the Excel constructor throws, the finally block does not run and the culture is not
            // restored.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            application = new Microsoft.Office.Interop.Excel.ApplicationClass();
            try
            {
                // Opens a workbook at a fixed path read-only, with the third argument true, and
                // reads only its first sheet.
                workbook = application.Workbooks.Open("e:\\dd2.xls", 0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
                // Cells on UsedRange are relative to the used range's top-left corner. Column 3
                // here is the used range's third column, which is column C only when the range
                // starts in column A. Row 1 is treated like any other row.
                for (int i = 1; i <= usedRange.Rows.Count; i++)
                {
                    try
                    {
                        // Rows whose third cell is empty are skipped. A non-text value makes the
                        // string cast throw, and the catch reports it with the row number.
                        if ((string)(usedRange.Cells[i, 3] as Microsoft.Office.Interop.Excel.Range).Value2 != null)
                        {
                            // Every imported product gets the same fixed defaults. Only its name,
                            // from column 3, and its serialNo, from column 2, come from the sheet.
                            MainDB.Products.Reset();
                            MainDB.Products.Products_af = (short)1;
                            MainDB.Products.Products_avaleDoreQuantity = 0.0;
                            MainDB.Products.Products_avaleDoreUniqPrice = 0.0;
                            MainDB.Products.Products_barCode = "";
                            MainDB.Products.Products_brand2PK = 3L;
                            MainDB.Products.Products_brandPK = 5L;
                            MainDB.Products.Products_buyPrice = 0.0;
                            // The code is fetched again for each row, just before that row's
                            // insert.
                            MainDB.Products.Products_code = CommonHelpers.maxNumber("code", "products", PublicVars.fpCode);
                            MainDB.Products.Products_defualtDepo = 0x40L;
                            MainDB.Products.Products_depo = 0x40L;
                            MainDB.Products.Products_description = "";
                            MainDB.Products.Products_FPCode = PublicVars.fpCode;
                            MainDB.Products.Products_group = 0L;
                            MainDB.Products.Products_isGuarantee = (short)2;
                            MainDB.Products.Products_minForooshPrice = 0.0;
                            MainDB.Products.Products_name = (usedRange.Cells[i, 3] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                            MainDB.Products.Products_ns = 0.0;
                            MainDB.Products.Products_sahmPeymankar = 0.0;
                            MainDB.Products.Products_sahmSherkat = 100.0;
                            MainDB.Products.Products_salePrice = 0.0;
                            MainDB.Products.Products_scale = 0x33L;
                            if ((usedRange.Cells[i, 2] as Microsoft.Office.Interop.Excel.Range).Value2 != null)
                            {
                                MainDB.Products.Products_serialNo = (usedRange.Cells[i, 2] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                            }
                            else
                            {
                                // An empty column 2 stores an empty serialNo rather than leaving
                                // the field unset.
                                MainDB.Products.Products_serialNo = "";
                            }
                            MainDB.Products.Products_type = 1L;
                            MainDB.Products.Products_vahedPK = 0L;
                            // Each row is inserted on its own, so a failure affects only that row.
                            MainDB.Products.Insert(PublicVars.publicConString);
                        }
                    }
                    catch (Exception exception)
                    {
                        // The message ends with the sheet row index i, which shows which line
                        // failed.
                        MessageBox.Show(exception.Message + " - " + i);
                    }
                }
            }
            finally
            {
                // The workbook is closed, Excel quit and the caller's culture put back, whether
                // the import ran or failed.
                if (workbook != null)
                    workbook.Close(false, Type.Missing, Type.Missing);
                // Quit runs even when opening the workbook failed, because the application was
                // created before the try.
                application.Quit();
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }

        private void عرضToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only acts while the form's status is "edit", using the pk of grid1's current row.
            if (this.status == "edit")
            {
                new Width(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value)).ShowDialog();
            }
        }

        private void طولToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same "edit" guard and pk source as the Width item above.
            if (this.status == "edit")
            {
                new Length(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value)).ShowDialog();
            }
        }

        private void الگوازیککالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.status == "edit")
            {
                // Opens ProductSearch1 modally with the mode string "cylaNoProducts" and a list
                // holding 1, again only in "edit" status.
                new ProductSearch1("cylaNoProducts", new List<int> { 1 }).ShowDialog();
            }
        }

        /// <summary>
        /// The numbered boxes follow the same highlight pattern. nTextBox18's handler leaves its
        /// colour unchanged.
        /// </summary>
        private void nTextBox6_Enter(object sender, EventArgs e)
        {
            this.nTextBox6.BackColor = Color.Yellow;
        }

        private void nTextBox7_Enter(object sender, EventArgs e)
        {
            this.nTextBox7.BackColor = Color.Yellow;
        }

        private void nTextBox10_Enter(object sender, EventArgs e)
        {
            this.nTextBox10.BackColor = Color.Yellow;
        }

        private void nTextBox13_Enter(object sender, EventArgs e)
        {
            this.nTextBox13.BackColor = Color.Yellow;
        }

        private void nTextBox17_Enter(object sender, EventArgs e)
        {
            this.nTextBox17.BackColor = Color.Yellow;
        }

        private void nTextBox18_Enter(object sender, EventArgs e)
        {
        }

        private void nTextBox19_Enter(object sender, EventArgs e)
        {
            this.nTextBox19.BackColor = Color.Yellow;
        }

        private void nTextBox23_Enter(object sender, EventArgs e)
        {
            this.nTextBox23.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Leave handlers restore white for the boxes highlighted above.
        /// </summary>
        private void nTextBox6_Leave(object sender, EventArgs e)
        {
            this.nTextBox6.BackColor = Color.White;
        }

        private void nTextBox7_Leave(object sender, EventArgs e)
        {
            this.nTextBox7.BackColor = Color.White;
        }

        private void nTextBox10_Leave(object sender, EventArgs e)
        {
            this.nTextBox10.BackColor = Color.White;
        }

        private void nTextBox13_Leave(object sender, EventArgs e)
        {
            this.nTextBox13.BackColor = Color.White;
        }

        private void nTextBox17_Leave(object sender, EventArgs e)
        {
            this.nTextBox17.BackColor = Color.White;
        }

        private void nTextBox19_Leave(object sender, EventArgs e)
        {
            this.nTextBox19.BackColor = Color.White;
        }

        private void nTextBox23_Leave(object sender, EventArgs e)
        {
            this.nTextBox23.BackColor = Color.White;
        }

        /// <summary>
        /// Return moves through nTextBox6, 7, 8, 9, 10 and 11 in that order. Each handler moves
        /// only one step.
        /// </summary>
        private void nTextBox6_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox7.Focus();
            }
        }

        private void nTextBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox8.Focus();
            }
        }

        private void nTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox9.Focus();
            }
        }

        private void nTextBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox10.Focus();
            }
        }

        private void nTextBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox11.Focus();
            }
        }

        /// <summary>
        /// A separate Return chain from nTextBox13 to nTextBox14.
        /// </summary>
        private void nTextBox13_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox14.Focus();
            }
        }
    }
}
