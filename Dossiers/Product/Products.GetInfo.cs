/*
 * Handles the product search box, keyboard and mouse movement in the product list grid1, tick
 * marking of its rows, and loading the selected product into the edit controls. Each change to
 * textBox4 builds an SQL query over products of type 1 or 3 for the current fpCode and passes it
 * to grid1_Refresh, with searchMode choosing how the text is matched. A key release or mouse click
 * in grid1 calls getInfo. getInfo reads the product row and its related tables (brands, similar
 * products, features, opening stock, stock per depot, scale units, price types, barcodes) and
 * fills the controls and form fields such as oldCode, selectedPK and the last* values. getInfo
 * relies on the rows of grid2, grid3 and grid4 already existing, because it only fills rows whose
 * key cells match the loaded records.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Linq;
using Telerik.WinControls.UI;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        /// <summary>
        /// Runs a new search on every text change, so each typed character queries the database
        /// again. A searchMode other than "1", "2" or "3" leaves grid1 unchanged.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            // Empty text reloads every product of type 1 or 3 in the current fpCode; all three
            // modes use the same query here.
            if (textBox4.Text == string.Empty)
            {
                if (searchMode == "1")
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " order by name");
                if (searchMode == "2")
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " order by name");
                if (searchMode == "3")
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " order by name");
            }
            else
            {
                // When the last character is the first quoted character, every occurrence is
                // swapped for the second one and the caret moves to the end. Assigning Text raises
                // TextChanged again, so the handler re-enters with the new text before this call
                // continues. The second pass finds no trailing match and does not recurse further.
                if (textBox4.Text.Substring(textBox4.Text.Length - 1, 1) == "ی")
                {
                    textBox4.Text = textBox4.Text.Replace("ی", "ي");
                    textBox4.Select(textBox4.Text.Length, 1);
                }
                // Mode 1 is a contains search. A "%" in the text splits the name test into parts
                // that must all match. For example, "ab%cd" gives "( name like('%ab%') and name
                // like('%cd%'))". A trailing "%" adds an empty part, like('%%'), which any
                // non-null name passes.
                if (searchMode == "1")
                {
                    string s = string.Empty;
                    if (textBox4.Text.Contains("%"))
                    {
                        char[] ch = { '%' };
                        string[] ss = textBox4.Text.Split(ch);
                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (i == 0)
                                s = "( name like('%" + ss[i].Trim().Replace("'", "''") + "%')";
                            else
                                s += " and name like('%" + ss[i].Trim().Replace("'", "''") + "%')";
                        }
                        // Closes the parenthesis opened by the first part, so the AND group stays
                        // separate from the OR terms added below.
                        s += ")";
                    }
                    else
                        s = " name like('%" + textBox4.Text.Trim().Replace("'", "''") + "%')";
                    // Serial, barcode and code are tested against the whole trimmed text,
                    // including any "%" typed, and are joined to the name test with OR. Single
                    // quotes are doubled so the text stays inside its SQL literal.
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " and " +
                                  " ( " + s + " or (serialNo like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (barcode like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (code like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%'))) order by name");
                }
                // Mode 2 is a prefix search: for "ab", each column is tested with like('ab%').
                if (searchMode == "2")
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " and " +
                                 " ((name like ('" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (serialNo like ('" + textBox4.Text.Trim().Replace("'", "''") + "%'))  or (barcode like ('" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (code like ('" + textBox4.Text.Trim().Replace("'", "''") + "%'))) order by name");
                // Mode 3 adds no wildcards, so a column matches only its whole value. A "%" or "_"
                // typed by the user still acts as a LIKE wildcard.
                if (searchMode == "3")
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 1 or type = 3) and fpCode = " + Public.PublicVars.fpCode + " and " +
                                 " ((name like ('" + textBox4.Text.Trim().Replace("'", "''") + "')) or (serialNo like ('" + textBox4.Text.Trim().Replace("'", "''") + "'))  or (barcode like ('" + textBox4.Text.Trim().Replace("'", "''") + "')) or (code like ('" + textBox4.Text.Trim().Replace("'", "''") + "'))) order by name");
            }
        }

        /// <summary>
        /// Highlights the search box while it has focus and hides radGridView3.
        /// </summary>
        private void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;
            radGridView3.Visible = false;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
        }

        /// <summary>
        /// Down arrow moves focus from the search box into the result grid. grid1_KeyDown sends Up
        /// on the first row back here.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
                grid1.Focus();
        }

        /// <summary>
        /// Return moves focus to textBox1. Up on row 0 returns to the search box. Space toggles the
        /// tik1 mark on the current row.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {          

            if (e.KeyCode == Keys.Return)
            {
                textBox1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                if (grid1.CurrentCell != null && grid1.CurrentCell.RowIndex == 0)
                {
                    textBox4.Focus();
                }
            }
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
                        // Convert.ToBoolean treats a null cell value as false, so a row that was
                        // never marked counts as unticked. Unticking restores the row color
                        // through SetRowColor. Ticking paints the row yellow.
                        if (Convert.ToBoolean(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tik1"].Value))
                        {
                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tik1"].Value = false;
                            SetRowColor(grid1.CurrentCell.RowIndex);
                        }
                        else
                        {
                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tik1"].Value = true;
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        try
                        {
                            // After a toggle the current cell moves to the name cell of the next
                            // row, so holding Space marks rows in sequence; on the last row it
                            // stays. A failure while moving the cell is ignored and the toggle
                            // stays. Any other failure, such as a null CurrentCell, is shown in a
                            // message box.
                            if ((grid1.Rows.Count - 1) == grid1.CurrentCell.RowIndex)
                                grid1.CurrentCell = grid1["name", grid1.CurrentCell.RowIndex];
                            else
                                grid1.CurrentCell = grid1["name", grid1.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }


        /// <summary>
        /// Fills the form from the product selected in grid1 and puts the form into "edit" status.
        /// All steps run inside one try with an empty catch. An exception at any step ends loading
        /// there with no message, and the controls after that step keep their previous values.
        /// </summary>
        private void getInfo()
        {
            toolStripStatusLabel1.Text = string.Empty;
            afterSelect = false;
            status = "edit";
            try
            {
                // Zeroes the grid3 depot cells, so depots with no opening-stock record show 0
                // rather than the previous product's figures.
                for (int s = 0; s < grid3.Rows.Count; s++)
                {
                    grid3.Rows[s].Cells["quantity"].Value = "0";
                    grid3.Rows[s].Cells["quantity"].Tag = 0;
                    grid3.Rows[s].Cells["price"].Value = "0";
                    grid3.Rows[s].Cells["price"].Tag = 0;
                    grid3.Rows[s].Cells["uniqpricearzi"].Value = "0";
                    grid3.Rows[s].Cells["uniqpricearzi"].Tag = 0;
                    grid3.Rows[s].Cells["uniqprice"].Value = "0";
                    grid3.Rows[s].Cells["uniqprice"].Tag = 0;
                    grid3.Rows[s].Cells["arzprice"].Value = "0";
                    grid3.Rows[s].Cells["arzprice"].Tag = 0;
                    grid3.Rows[s].Cells["arz"].Tag = 0;
                    grid3.Rows[s].Cells["arz"].Value = string.Empty;
                }
                firstEnterforAvaleDoreHistory = true;
                tvCheckBoxesClear(treeView2);
                mfGroupCode.Clear();
                DataTable tc = new DataTable();
                // Reads the product by the pk of grid1's current row. If no row comes back,
                // tc.Rows[0] throws and the outer catch ends loading.
                tc = Public.DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + Public.PublicVars.fpCode + " and PK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                // Builds "code-name serial" and trims it. For example, code 12, name "Pen" and an
                // empty serial give "12-Pen".
                label11.Text = (grid1["code", grid1.CurrentCell.RowIndex].Value.ToString().Trim() + "-" + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString().Trim() + " " + grid1["serial", grid1.CurrentCell.RowIndex].Value.ToString().Trim()).Trim();
                textBox1.Text = tc.Rows[0]["name"].ToString();
                textBox5.Text = tc.Rows[0]["description"].ToString();
                firstName = tc.Rows[0]["name"].ToString();
                textBox2.Text = tc.Rows[0]["serialNo"].ToString();
                // A null lastForooshTime is shown as 0, not as an error.
                integerInput1.Value = tc.Rows[0]["lastForooshTime"] == DBNull.Value ? 0 : Convert.ToInt32(tc.Rows[0]["lastForooshTime"]);
                nTextBox8.Text = tc.Rows[0]["forooshPercentLastKharid"].ToString();
                label7.Text = tc.Rows[0]["name"].ToString();
                nTextBox4.Text = tc.Rows[0]["buyPrice"].ToString();
                nTextBox5.Text = tc.Rows[0]["salePrice"].ToString();
                nTextBox3.Text = tc.Rows[0]["ns"].ToString();
                nTextBox12.Text = tc.Rows[0]["afMaliat"].ToString();
                nTextBox13.Text = tc.Rows[0]["afAvarez"].ToString();
                nTextBox14.Text = tc.Rows[0]["maliatCode"].ToString();
                nTextBox2.Text = tc.Rows[0]["minForooshPrice"].ToString();
                nTextBox10.Text = tc.Rows[0]["minForooshPriceArz"].ToString();
                nTextBox11.Text = tc.Rows[0]["lastKharidProductSood"].ToString();
                nTextBox15.Text = tc.Rows[0]["lastKharidProductSoodArzi"].ToString();
                brand31.ClearItems();
                // brand31 is cleared before it loads this product's pk, name, serial and code.
                brand31.GetInfo(Convert.ToInt64(tc.Rows[0]["pk"]), tc.Rows[0]["name"].ToString(), tc.Rows[0]["serialNo"].ToString(), Convert.ToInt64(tc.Rows[0]["code"]));
                // The loaded minimum price, barcode and code are kept in fields, so they survive
                // later edits to the text boxes.
                oldMinForooshPrice = Convert.ToDouble(tc.Rows[0]["minForooshPrice"]);
                publicCode1.SetPublicCode(tc.Rows[0]["publicCode"] == DBNull.Value ? 0 : Convert.ToInt64(tc.Rows[0]["publicCode"]), tc.Rows[0]["name"].ToString());
                oldBarcode = tc.Rows[0]["barcode"].ToString();
                oldCode = Convert.ToInt64(tc.Rows[0]["code"]);
                nTextBox1.Text = tc.Rows[0]["code"].ToString();
                // The currency list starts with nothing selected. It is searched by item Tag only
                // when arzPK is not "0", and the first match wins because of the break.
                radDropDownList1.SelectedIndex = -1;
                if (tc.Rows[0]["arzPK"].ToString() != "0")
                    for (int a = 0; a < radDropDownList1.Items.Count; a++)
                    {
                        if ((radDropDownList1.Items[a].Tag).ToString() == tc.Rows[0]["arzPK"].ToString())
                        {
                            radDropDownList1.SelectedIndex = a;
                            break;
                        }
                    }
                // The product type list is matched by Tag against mfProductTypeCode in the same
                // way, without the "0" guard.
                radDropDownList2.SelectedIndex = -1;
                for (int a = 0; a < radDropDownList2.Items.Count; a++)
                {
                    if ((radDropDownList2.Items[a].Tag).ToString() == tc.Rows[0]["mfProductTypeCode"].ToString())
                    {
                        radDropDownList2.SelectedIndex = a;
                        break;
                    }
                }
                // The pk must be set before ShowData, which displays the visitor settings for that
                // product.
                productsVisitorSetting1.SetProductPK(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                productsVisitorSetting1.ShowData();
                DataTable t = new DataTable();
                t = Public.DBManagement.MainAction.PublicSelect("select * from brand where fpCode = " + Public.PublicVars.fpCode + " and pk = " + tc.Rows[0]["brandPK"]);
                DataTable brand2 = new DataTable();
                // Looks up the secondary brand. When no row is found, comboBox6 is emptied and
                // deselected; otherwise it shows the brand name.
                brand2 = Public.DBManagement.MainAction.PublicSelectParams("select * from brand2 where fpCode = @fp and pk = @pk", "@fp", Public.PublicVars.fpCode, "@pk", tc.Rows[0]["brand2PK"]);
                if (brand2.Rows.Count == 0)
                {
                    comboBox6.Text = string.Empty;
                    comboBox6.SelectedIndex = -1;
                }
                if (brand2.Rows.Count > 0)
                {
                    comboBox6.Text = brand2.Rows[0]["name"].ToString();
                }
                comboBox3.Text = string.Empty;
                // combo3PK is indexed in step with comboBox3's items. There is no break, so the
                // last matching index is selected.
                for (int a = 0; a < comboBox3.Items.Count; a++)
                {
                    if (combo3PK[a].ToString() == tc.Rows[0]["brandPK"].ToString())
                    {
                        comboBox3.SelectedIndex = a;
                    }
                }
                // Selects the default depot by item Tag. If no item matches, the previous
                // selection stays.
                for (int a = 0; a < comboBox4.Items.Count; a++)
                {
                    if (comboBox4.Items[a].Tag.ToString() == tc.Rows[0]["defualtDepo"].ToString())
                    {
                        comboBox4.SelectedIndex = a;
                    }
                }
                // The brand table's name overrides the combo text. A missing brand row leaves
                // comboBox3 with no selection.
                if (t.Rows.Count > 0)
                {
                    comboBox3.Text = t.Rows[0]["name"].ToString();
                }
                else
                {
                    comboBox3.SelectedIndex = -1;
                }
                // Only "1" and "2" change checkBox1. Any other stored value leaves the box as the
                // previous product left it.
                if (tc.Rows[0]["isGuarantee"].ToString() == "1")
                    checkBox1.Checked = true;
                if (tc.Rows[0]["isGuarantee"].ToString() == "2")
                    checkBox1.Checked = false;
                if (tc.Rows[0]["af"].ToString() == "1")
                    checkBox2.Checked = true;
                if (tc.Rows[0]["af"].ToString() == "2")
                    checkBox2.Checked = false;
                // For canSaveZeroPrice the unchecked value is "0", not "2" as in the two flags
                // above.
                if (tc.Rows[0]["canSaveZeroPrice"].ToString() == "1")
                    checkBox3.Checked = true;
                if (tc.Rows[0]["canSaveZeroPrice"].ToString() == "0")
                    checkBox3.Checked = false;
                // Similar products: all rows are added in one call and then filled by index. The
                // name cell's Tag keeps the related product's pk.
                grid6.Rows.Clear();
                DataTable t1 = new DataTable();
                t1 = Public.DBManagement.MainAction.PublicSelect("select productsMoshabeh.description,products.name as productName,products.pk as productPK,products.serialNo,products.barCode from productsMoshabeh " +
                                                                  " inner join products on products.pk = productsMoshabeh.productmoshabehPK where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value +
                                                                  " and products.fpCode = " + Public.PublicVars.fpCode);
                if (t1.Rows.Count > 0)
                {
                    grid6.Rows.Add(t1.Rows.Count);
                    for (int a = 0; a < t1.Rows.Count; a++)
                    {
                        grid6["name6", a].Tag = t1.Rows[a]["productPK"];
                        grid6["name6", a].Value = t1.Rows[a]["productName"];
                        grid6["serialNo6", a].Value = t1.Rows[a]["serialNo"];
                        grid6["barCode6", a].Value = t1.Rows[a]["barCode"];
                        grid6["description6", a].Value = t1.Rows[a]["description"];
                    }
                }
                grid8.Rows.Clear();
                // Loads the product's feature rows. The features and arz tables are read once and
                // searched in memory for each row.
                t1 = Public.DBManagement.MainAction.PublicSelect("select * from productFeatures where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value +
                                                                " and productFeatures.fpCode = " + Public.PublicVars.fpCode);
                if (t1.Rows.Count > 0)
                {
                    DataTable t2 = new DataTable();
                    t2 = Public.DBManagement.MainAction.PublicSelect("select * from features where fpCode = " + Public.PublicVars.fpCode);
                    DataTable t3 = new DataTable();
                    t3 = Public.DBManagement.MainAction.PublicSelect("select * from arz where fpCode = " + Public.PublicVars.fpCode);
                    grid8.Rows.Add(t1.Rows.Count);
                    for (int a = 0; a < t1.Rows.Count; a++)
                    {
                        string tempStr = string.Empty;
                        // featurePK is a "-" separated list of feature pks. Each pk found in
                        // features adds "-name". For example, "3-7" with names A and B shows
                        // "-A-B". Unknown pks are skipped.
                        string[] st = t1.Rows[a]["featurePK"].ToString().Split('-');
                        if (st.Length > 0)
                        {
                            for (int b = 0; b < st.Length; b++)
                            {
                                for (int c = 0; c < t2.Rows.Count; c++)
                                {
                                    if (st[b] == t2.Rows[c]["pk"].ToString())
                                        tempStr += "-" + t2.Rows[c]["name"].ToString();
                                }
                            }
                        }
                        grid8["name8", a].Value = tempStr;
                        // The raw featurePK is kept in the name8 Tag. GetFeatures reads it back,
                        // and skips any row whose Tag is null or empty.
                        grid8["name8", a].Tag = t1.Rows[a]["featurePK"];
                        for (int b = 0; b < t3.Rows.Count; b++)
                        {
                            // The currency name is taken from the arz row whose pk equals arzPK.
                            // With no match, the cell value is not set.
                            if (t3.Rows[b]["pk"].ToString() == t1.Rows[a]["arzPK"].ToString())
                                grid8["arz8", a].Value = t3.Rows[b]["name"];
                        }
                        // Tags hold the raw numbers and Values hold the text formatted by
                        // Class1.money, so later code can read the Tag without parsing formatting.
                        grid8["price8", a].Tag = t1.Rows[a]["minForooshPrice"];
                        grid8["price8", a].Value = Public.Class1.money(t1.Rows[a]["minForooshPrice"].ToString());

                        grid8["arzPrice8", a].Tag = t1.Rows[a]["arzPrice"];
                        grid8["arzPrice8", a].Value = Public.Class1.money(t1.Rows[a]["arzPrice"].ToString());

                        grid8["arz8", a].Tag = t1.Rows[a]["arzPK"];
                    }
                }
                for (int s = 0; s < grid3.Rows.Count; s++)
                {
                    grid3.Rows[s].Cells["quantity"].Value = "0";
                    grid3.Rows[s].Cells["price"].Value = "0";
                    grid3.Rows[s].Cells["quantity"].Tag = "0";
                    grid3.Rows[s].Cells["price"].Tag = "0";
                    grid3.Rows[s].Cells["uniqpricearzi"].Value = "0";
                    grid3.Rows[s].Cells["uniqpricearzi"].Tag = 0;
                    grid3.Rows[s].Cells["uniqprice"].Value = "0";
                    grid3.Rows[s].Cells["uniqprice"].Tag = 0;
                    grid3.Rows[s].Cells["arzprice"].Value = "0";
                    grid3.Rows[s].Cells["arzprice"].Tag = 0;
                    grid3.Rows[s].Cells["arz"].Tag = 0;
                    grid3.Rows[s].Cells["arz"].Value = string.Empty;
                }
                DataTable t4 = new DataTable();
                // The left join with arz brings the currency name into the same row. Products
                // without a currency still return their opening stock.
                t4 = Public.DBManagement.MainAction.PublicSelect("select * from productsAvvaleDore left join arz on productsAvvaleDore.arzPK = arz.pk where productsAvvaleDore.fpCode = " + Public.PublicVars.fpCode + " and productsAvvaleDore.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                if (t4.Rows.Count < 1)
                    ;
                else
                    for (int a = 0; a < t4.Rows.Count; a++)
                        for (int b = 0; b < grid3.Rows.Count; b++)
                        {
                            // Each opening-stock record fills the first grid3 row whose depo Tag
                            // equals its depoPK. Records for depots missing from grid3 are
                            // ignored.
                            if (t4.Rows[a]["depoPK"].ToString() == grid3.Rows[b].Cells["depo"].Tag.ToString())
                            {
                                grid3.Rows[b].Cells["quantity"].Tag = t4.Rows[a]["quantity"];
                                grid3.Rows[b].Cells["quantity"].Value = t4.Rows[a]["quantity"];

                                grid3.Rows[b].Cells["price"].Tag = t4.Rows[a]["price"];
                                grid3.Rows[b].Cells["price"].Value = Public.Class1.money(t4.Rows[a]["price"].ToString());

                                grid3.Rows[b].Cells["uniqpriceArzi"].Tag = t4.Rows[a]["uniqpriceArzi"];
                                grid3.Rows[b].Cells["uniqpriceArzi"].Value = Public.Class1.money(t4.Rows[a]["uniqpriceArzi"].ToString());

                                grid3.Rows[b].Cells["arzPrice"].Tag = t4.Rows[a]["arzPrice"];
                                grid3.Rows[b].Cells["arzPrice"].Value = Public.Class1.money(t4.Rows[a]["arzPrice"].ToString());

                                grid3.Rows[b].Cells["uniqPrice"].Tag = t4.Rows[a]["uniqPrice"];
                                grid3.Rows[b].Cells["arz"].Tag = t4.Rows[a]["arzPK"];
                                grid3.Rows[b].Cells["arz"].Value = t4.Rows[a]["name"];
                                grid3.Rows[b].Cells["uniqPrice"].Value = Public.Class1.money(t4.Rows[a]["uniqPrice"].ToString());
                                break;
                            }
                        }
                // avaleDoreHistory is rebuilt from the stored history. A null in userPK, depoPK,
                // productPK, arzPK or the two prices makes the Convert call throw, which ends
                // loading.
                avaleDoreHistory.Rows.Clear();

                DataTable pAvd = Public.DBManagement.MainAction.PublicSelect("select * from AvaleDoreQuantityHistory where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + Public.PublicVars.fpCode);
                if (pAvd.Rows.Count > 0)
                {
                    for (int i = 0; i < pAvd.Rows.Count; i++)
                    {
                        DataRow dr = avaleDoreHistory.NewRow();
                        dr["quantity"] = pAvd.Rows[i]["quantity"].ToString();
                        dr["price"] = pAvd.Rows[i]["price"].ToString();
                        dr["date"] = pAvd.Rows[i]["date"].ToString();
                        dr["userPK"] = Convert.ToInt64(pAvd.Rows[i]["userPK"]);
                        dr["depoPK"] = Convert.ToInt64(pAvd.Rows[i]["depoPK"]);
                        dr["description"] = pAvd.Rows[i]["description"].ToString();
                        dr["productPK"] = Convert.ToInt64(pAvd.Rows[i]["productPK"]);
                        dr["arzPK"] = Convert.ToInt64(pAvd.Rows[i]["arzPK"]);
                        dr["arzPrice"] = Convert.ToDouble(pAvd.Rows[i]["arzPrice"]);
                        dr["uniqPriceArzi"] = Convert.ToDouble(pAvd.Rows[i]["uniqPriceArzi"]);
                        avaleDoreHistory.Rows.Add(dr);
                    }
                }


                // Only the Value of quantity1 is reset. A Tag stays from the previous product
                // unless a stock row for that depot overwrites it below.
                for (int s = 0; s < grid4.Rows.Count; s++)
                    grid4["quantity1", s].Value = "0";
                t4 = Public.DBManagement.MainAction.PublicSelect("select * from ns where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                if (t4.Rows.Count < 1)
                    ;
                else
                    for (int a = 0; a < t4.Rows.Count; a++)
                        for (int b = 0; b < grid4.Rows.Count; b++)
                        {
                            if (t4.Rows[a]["depoPK"].ToString() == grid4["depo1", b].Tag.ToString())
                            {
                                grid4["quantity1", b].Tag = t4.Rows[a]["quantity"];
                                grid4["quantity1", b].Value = t4.Rows[a]["quantity"];
                                break;
                            }
                        }
                // A null opening quantity is read as 0. selectedPK records which product the form
                // now holds.
                firstAvaleDoreQuantity = tc.Rows[0]["avaleDoreQuantity"] == DBNull.Value ? 0 : Convert.ToDouble(tc.Rows[0]["avaleDoreQuantity"]);
                selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                #region scale
                DataTable t5 = new DataTable();
                // The scale row gives three unit pks. Each unit lookup has its own try, so a
                // missing scale or unit shows a message and leaves that table empty.
                t5 = Public.DBManagement.MainAction.PublicSelect("select * from productsScale where fpCode = " + Public.PublicVars.fpCode + " and pk = " + tc.Rows[0]["scale"].ToString());
                DataTable t6 = new DataTable();
                try
                {
                    t6 = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + t5.Rows[0]["bigunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد کالا پیش آمده" + Environment.NewLine + ex.Message);
                }
                DataTable t7 = new DataTable();
                try
                {
                    t7 = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + t5.Rows[0]["littleunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد کالا پیش آمده" + Environment.NewLine + ex.Message);
                }
                DataTable t8 = new DataTable();
                try
                {
                    t8 = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + t5.Rows[0]["thirdunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد کالا پیش آمده" + Environment.NewLine + ex.Message);
                }
                try
                {
                    // Shows "big(bigScale) - little(littleScale) - third(thirdScale)", for example
                    // "Box(12) - Pack(6) - Piece(1)". If any of the three lookups found nothing,
                    // the catch leaves comboBox2's text unchanged.
                    comboBox2.Text = t6.Rows[0]["name"].ToString() + "(" + t5.Rows[0]["bigScale"].ToString() + ") - " + t7.Rows[0]["name"].ToString() + "(" + t5.Rows[0]["littleScale"].ToString()
                                        + ") - " + t8.Rows[0]["name"].ToString() + "(" + t5.Rows[0]["thirdScale"].ToString() + ")";

                }
                catch { }
                #endregion
                // txtFind must be set before CallRecursive searches treeView1 for this product's
                // group. SetMF runs after that search.
                txtFind = tc.Rows[0]["group"].ToString();
                CallRecursive(treeView1);
                SetMF();

                #region priceType

                ClearGrid2();

                DataTable tPT = new DataTable();
                // Uses nTextBox1.SimpleText, which was set from the product code above, so this
                // block must stay after that assignment.
                tPT = Public.DBManagement.MainAction.PublicSelect("select * from productToPriceType where fpCode = " + Public.PublicVars.fpCode + " and productCode = " + nTextBox1.SimpleText);
                if (tPT.Rows.Count < 1)
                    ;
                else
                    for (int i = 0; i < tPT.Rows.Count; i++)
                    {
                        for (int j = 0; j < grid2.Rows.Count; j++)
                        {
                            // Each price-type record fills the first grid2 row whose code2 value
                            // matches. Grid2 rows with no record keep what ClearGrid2 left.
                            if (tPT.Rows[i]["priceTypeCode"].ToString() == grid2["code2", j].Value.ToString())
                            {
                                grid2["price2", j].Tag = tPT.Rows[i]["price"];
                                grid2["price2", j].Value = Public.Class1.money(tPT.Rows[i]["price"].ToString());
                                grid2["takhfifprice2", j].Tag = tPT.Rows[i]["takhfifprice"];
                                grid2["takhfifPrice2", j].Value = Public.Class1.money(tPT.Rows[i]["takhfifPrice"].ToString());
                                grid2["takhfifPercent2", j].Tag = tPT.Rows[i]["takhfifPercent"];
                                grid2["takhfifPercent2", j].Value = Public.Class1.money(tPT.Rows[i]["takhfifPercent"].ToString());
                                break;
                            }
                        }
                    }
                #endregion

                grid5.Rows.Clear();
                if (tc.Rows[0]["barcode"].ToString() != string.Empty)
                {
                    // Several barcodes are stored in one field separated by "%". For example,
                    // "111%222" gives two grid5 rows. An empty field adds no rows.
                    string[] stbarcode = tc.Rows[0]["barcode"].ToString().Split('%');
                    grid5.Rows.Add(stbarcode.Length);
                    for (int a = 0; a < stbarcode.Length; a++)
                        grid5["barcode5", a].Value = stbarcode[a];
                }

                // Captures the values of grid3's current row. A null CurrentRow throws here and
                // the outer catch ends loading.
                lastQuantity = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag);
                lastPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
                lastDepo = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
                lastArzPK = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
                // The commas added by Class1.money are removed before parsing, so "1,250" becomes
                // 1250.
                lastArzPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                lastUniqPriceArzi = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                try
                {
                    ArrayList str = new ArrayList();
                    str = Public.Class1.GetGroupPath(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), "product");
                    label36.Text = string.Empty;
                    // GetGroupPath's list is printed from its last item to its first. For example,
                    // [C, B, A] gives "A => B => C". Any failure clears the label.
                    for (int i = str.Count - 1; i >= 0; i--)
                    {
                        if ((str.Count - 1) == i)
                            label36.Text = str[i].ToString();
                        else
                            label36.Text = label36.Text + " => " + str[i];
                    }
                }
                catch
                {
                    label36.Text = string.Empty;
                }
            }
            catch { }
        }
        /// <summary>
        /// Clears every tik7 mark in grid7 and resets each row to white.
        /// </summary>
        private void UnTikGrid7()
        {
            for (int i = 0; i < grid7.Rows.Count; i++)
            {
                grid7.Rows[i].DefaultCellStyle.BackColor = Color.White;
                grid7["tik7", i].Value = false;
            }
        }
        /// <summary>
        /// Every key release in grid1 reloads the form, including after arrow moves, Return and
        /// Space.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            getInfo();
        }

        /// <summary>
        /// A mouse click in grid1 reloads the form for whichever cell is current after the click.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            getInfo();
        }

    }
}
