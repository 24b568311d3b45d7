/*
 * Searches services (product rows with type 4 under the current fpCode) and loads the chosen one
 * into the form's editing controls. Typing in textBox4 rebuilds the grid1 query according to
 * searchMode. The Down, Up, Return and Space keys move focus between the search box, grid1 and
 * textBox1, or tick grid1 rows. Each key release or click in grid1 runs getInfo, which reads the
 * selected product and its prices, similar items, units and barcodes into the controls. getInfo
 * also keeps firstName, oldCode, oldMinForooshPrice and afterSelect, which the save handler
 * compares against, and sets status to "edit" when loading completes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;

using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

using System.Xml.Serialization;

namespace Dossiers.Product
{
    public partial class Khadamat : Form
    {
        public static long arzPK;

        /// <summary>
        /// Builds one of three filters over name, serialNo, barcode and code. Mode "1" matches
        /// anywhere in the text, "2" matches a prefix and "3" matches the whole value. An empty box
        /// lists every service in all three modes, and a searchMode outside "1" to "3" leaves grid1
        /// as it was.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            if (textBox4.Text == string.Empty)
            {
                if (searchMode == "1")
                {
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " order by name");
                }
                if (searchMode == "2")
                {
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " order by name");
                }
                if (searchMode == "3")
                {
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " order by name");
                }
            }
            else
            {
                // When the last typed character is the Persian yeh, every Persian yeh is replaced
                // with the Arabic yeh. Setting Text puts the caret back at the start, so it is
                // moved to the end again. The assignment raises TextChanged again, and that nested
                // pass does not replace again because no Persian yeh is left.
                if (textBox4.Text.Substring(textBox4.Text.Length - 1, 1) == "ی")
                {
                    textBox4.Text = textBox4.Text.Replace("ی", "ي");
                    textBox4.Select(textBox4.Text.Length, 1);
                }

                // Quotes are doubled so the text can sit inside the SQL string literals below. Any
                // % or _ the user types still acts as a LIKE wildcard.
                string safeText = textBox4.Text.Trim().Replace("'", "''");

                if (searchMode == "1")
                {
                    string finalQuery = string.Empty;

                    // In mode "1", a % splits the name search into terms that must all appear, in
                    // any order. For example, "oil % filter" gives "( name like('%oil%') and name
                    // like('%filter%'))". A trailing % yields an empty term, like('%%'), which
                    // matches any non-null name.
                    if (textBox4.Text.Contains("%"))
                    {
                        char[] data = { '%' };

                        string[] sp = textBox4.Text.Split(data);
                        for (int i = 0; i < sp.Length; i++)
                        {
                            if (i == 0)
                            {
                                finalQuery = "( name like('%" + sp[i].Trim().Replace("'", "''") + "%')";
                            }
                            else
                            {
                                finalQuery += " and name like('%" + sp[i].Trim().Replace("'", "''") + "%')";
                            }
                        }
                        finalQuery += ")";
                    }
                    else
                    {
                        finalQuery = " name like('%" + safeText + "%')";
                    }

                    // Only the name part uses the split terms. serialNo, barcode and code are
                    // matched against the whole safeText, % included.
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " and ( " + finalQuery + " or (serialNo like ('%" + safeText + "%')) or (barcode like ('%" + safeText + "%')) or (code like ('%" + safeText + "%'))) order by name");
                }
                if (searchMode == "2")
                {
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " and ((name like ('" + safeText + "%')) or (serialNo like ('" + safeText + "%'))  or (barcode like ('" + safeText + "%')) or (code like ('" + safeText + "%'))) order by name");
                }
                if (searchMode == "3")
                {
                    grid1_Refresh("select code,pk,name,serialNo as serial,barcode,type from products where (type = 4) and fpCode = " + Public.PublicVars.fpCode + " and ((name like ('" + safeText + "')) or (serialNo like ('" + safeText + "'))  or (barcode like ('" + safeText + "')) or (code like ('" + safeText + "'))) order by name");
                }
            }
        }

        private void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;
            // radGridView3 is hidden whenever the search box gains focus.
            radGridView3.Visible = false;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
        }

        /// <summary>
        /// Down moves from the search box into the results, and Up on row 0 of grid1 (handled
        /// below) moves back.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid1.Focus();
            }
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                // Up only returns to the search box from the first row, so on other rows the
                // grid's own Up navigation still runs.
                if (grid1.CurrentCell != null && grid1.CurrentCell.RowIndex == 0)
                {
                    textBox4.Focus();
                }
            }
            // Space toggles the tik1 check on the current row and then moves down one row, staying
            // put on the last row, so holding Space ticks consecutive rows. A ticked row is
            // painted yellow, and unticking hands the colour back to SetRowColor.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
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

                        // A failure while moving the current cell is ignored, so the toggle
                        // already made stays.
                        try
                        {
                            if ((grid1.Rows.Count - 1) == grid1.CurrentCell.RowIndex)
                            {
                                grid1.CurrentCell = grid1["name", grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1["name", grid1.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch { }
                    }
                }
                catch (Exception v)
                {
                    MessageBox.Show(v.Message);
                }
            }
        }

        /// <summary>
        /// Loads the product whose pk is in grid1's current row. If the select returns no row, or a
        /// value such as a null minForooshPrice fails Convert, the outer empty catch stops loading
        /// silently and status is not set to "edit".
        /// </summary>
        private void getInfo()
        {
            toolStripStatusLabel1.Text = string.Empty;
            afterSelect = false;
            try
            {
                mfGroupCode.Clear();

                DataTable dt = new DataTable();

                dt = Public.DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + Public.PublicVars.fpCode + " and PK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);

                this.textBox1.Text = dt.Rows[0]["name"].ToString();
                textBox5.Text = dt.Rows[0]["description"].ToString();
                // firstName, oldMinForooshPrice and oldCode keep the loaded values. On save they
                // decide the duplicate-name prompt, the price history row and the duplicate-code
                // check.
                firstName = dt.Rows[0]["name"].ToString();
                textBox2.Text = dt.Rows[0]["serialNo"].ToString();
                integerInput1.Value = dt.Rows[0]["lastForooshTime"] == DBNull.Value ? 0 : Convert.ToInt32(dt.Rows[0]["lastForooshTime"]);

                label7.Text = dt.Rows[0]["name"].ToString();

                nTextBox12.Text = dt.Rows[0]["afMaliat"].ToString();
                nTextBox13.Text = dt.Rows[0]["afAvarez"].ToString();
                nTextBox14.Text = dt.Rows[0]["maliatCode"].ToString();

                nTextBox2.Text = dt.Rows[0]["minForooshPrice"].ToString();
                nTextBox10.Text = dt.Rows[0]["minForooshPriceArz"].ToString();

                oldMinForooshPrice = Convert.ToDouble(dt.Rows[0]["minForooshPrice"]);
                publicCode1.SetPublicCode(dt.Rows[0]["publicCode"] == DBNull.Value ? 0 : Convert.ToInt64(dt.Rows[0]["publicCode"]), dt.Rows[0]["name"].ToString());

                oldBarcode = dt.Rows[0]["barcode"].ToString();

                oldCode = Convert.ToInt64(dt.Rows[0]["code"]);
                // nTextBox1 must be filled here before the productToPriceType query further down,
                // which filters on its text.
                nTextBox1.Text = dt.Rows[0]["code"].ToString();

                // The currency list is cleared first, so an arzPK of 0 or one with no matching
                // item Tag shows no currency rather than the previous product's.
                radDropDownList1.SelectedIndex = -1;
                if (dt.Rows[0]["arzPK"].ToString() != "0")
                {
                    for (int i = 0; i < radDropDownList1.Items.Count; i++)
                    {
                        if (radDropDownList1.Items[i].Tag.ToString() == dt.Rows[0]["arzPK"].ToString())
                        {
                            radDropDownList1.SelectedIndex = i;
                            break;
                        }
                    }
                }

                productsVisitorSetting1.SetProductPK(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                productsVisitorSetting1.ShowData();
                // isGuarantee and af use 1 for checked and 2 for unchecked, and canSaveZeroPrice
                // uses 1 and 0, as the save handler writes them. Any other stored value leaves the
                // checkbox as the previous product left it.
                if (dt.Rows[0]["isGuarantee"].ToString() == "1")
                {
                    checkBox1.Checked = true;
                }
                if (dt.Rows[0]["isGuarantee"].ToString() == "2")
                {
                    checkBox1.Checked = false;
                }
                if (dt.Rows[0]["af"].ToString() == "1")
                {
                    checkBox2.Checked = true;
                }
                if (dt.Rows[0]["af"].ToString() == "2")
                {
                    checkBox2.Checked = false;
                }
                if (dt.Rows[0]["canSaveZeroPrice"].ToString() == "1")
                {
                    checkBox3.Checked = true;
                }
                if (dt.Rows[0]["canSaveZeroPrice"].ToString() == "0")
                {
                    checkBox3.Checked = false;
                }

                grid6.Rows.Clear();

                DataTable dtTagKala = new DataTable();
                dtTagKala = Public.DBManagement.MainAction.PublicSelect("select productsMoshabeh.description,products.name as productName,products.pk as productPK,products.serialNo,products.barCode from productsMoshabeh inner join products on products.pk = productsMoshabeh.productmoshabehPK where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and products.fpCode = " + Public.PublicVars.fpCode);

                if (dtTagKala.Rows.Count > 0)
                {
                    // Each similar item keeps its product pk in the name6 cell Tag, which the save
                    // handler reads back to rebuild the links.
                    grid6.Rows.Add(dtTagKala.Rows.Count);
                    for (int i = 0; i < dtTagKala.Rows.Count; i++)
                    {
                        grid6["name6", i].Tag = dtTagKala.Rows[i]["productPK"];
                        grid6["name6", i].Value = dtTagKala.Rows[i]["productName"];
                        grid6["serialNo6", i].Value = dtTagKala.Rows[i]["serialNo"];
                        grid6["barCode6", i].Value = dtTagKala.Rows[i]["barCode"];
                        grid6["description6", i].Value = dtTagKala.Rows[i]["description"];
                    }
                }



                selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                DataTable dt2 = new DataTable();
                // The scale row names three unit pks. Each unit lookup has its own try, so one
                // failure shows a message and the others still run. If dt2 is empty, all three
                // fail.
                dt2 = Public.DBManagement.MainAction.PublicSelect("select * from productsScale where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dt.Rows[0]["scale"].ToString());


                DataTable dtY = new DataTable();
                try
                {
                    dtY = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dt2.Rows[0]["bigunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد خدمت پیش آمده" + Environment.NewLine + ex.Message);
                }
                DataTable dtZ = new DataTable();
                try
                {
                    dtZ = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dt2.Rows[0]["littleunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد خدمت پیش آمده" + Environment.NewLine + ex.Message);
                }
                DataTable dtwY = new DataTable();
                try
                {
                    dtwY = Public.DBManagement.MainAction.PublicSelect("select * from ProductsUnits where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dt2.Rows[0]["thirdunit"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("مشکلی در واحد خدمت پیش آمده" + Environment.NewLine + ex.Message);
                }
                try
                {
                    // The unit text reads "big(bigScale) - little(littleScale) -
                    // third(thirdScale)". For example, units "A", "B", "C" with scales 1, 10 and 0
                    // give "A(1) - B(10) - C(0)". If any lookup came back empty, the text is left
                    // unchanged.
                    comboBox2.Text = dtY.Rows[0]["name"].ToString() + "(" + dt2.Rows[0]["bigScale"].ToString() + ") - " + dtZ.Rows[0]["name"].ToString() + "(" + dt2.Rows[0]["littleScale"].ToString() + ") - " + dtwY.Rows[0]["name"].ToString() + "(" + dt2.Rows[0]["thirdScale"].ToString() + ")";
                }
                catch
                {
                }
                // The product's group is placed in txtFind before CallRecursive is called with
                // treeView1.
                txtFind = dt.Rows[0]["group"].ToString();
                CallRecursive(treeView1);
                ClearGrid2();
                DataTable dt1 = new DataTable();
                dt1 = Public.DBManagement.MainAction.PublicSelect("select * from productToPriceType where fpCode = " + Public.PublicVars.fpCode + " and productCode = " + nTextBox1.SimpleText + "");
                // Each stored price is matched to the grid2 row with the same code2. The Tag keeps
                // the raw number and the Value gets the money-formatted text. The save handler
                // reads prices back from the Tag.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    for (int t = 0; t < grid2.Rows.Count; t++)
                    {
                        if (dt1.Rows[i]["priceTypeCode"].ToString() == grid2["code2", t].Value.ToString())
                        {
                            grid2["price2", t].Tag = dt1.Rows[i]["price"];
                            grid2["price2", t].Value = Public.Class1.money(dt1.Rows[i]["price"].ToString());

                            grid2["takhfifprice2", t].Tag = dt1.Rows[i]["takhfifprice"];
                            grid2["takhfifPrice2", t].Value = Public.Class1.money(dt1.Rows[i]["takhfifPrice"].ToString());

                            grid2["takhfifPercent2", t].Tag = dt1.Rows[i]["takhfifPercent"];
                            grid2["takhfifPercent2", t].Value = Public.Class1.money(dt1.Rows[i]["takhfifPercent"].ToString());

                            break;
                        }
                    }
                }

                grid5.Rows.Clear();
                if (dt.Rows[0]["barcode"].ToString() != string.Empty)
                {
                    // Barcodes are stored joined by '%', the same way the save handler joins them.
                    // For example, "111%222" fills two rows.
                    string[] spBarcodes = dt.Rows[0]["barcode"].ToString().Split('%');
                    grid5.Rows.Add(spBarcodes.Length);
                    for (int i = 0; i < spBarcodes.Length; i++)
                    {
                        grid5["barcode5", i].Value = spBarcodes[i];
                    }
                }

                try
                {
                    ArrayList AL = new ArrayList();
                    AL = Public.Class1.GetGroupPath(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), "product");
                    label36.Text = string.Empty;
                    // The path list is shown from its last element to its first. For example, AL =
                    // ["c","b","a"] gives "a => b => c". Any failure leaves the label empty.
                    for (int i = AL.Count - 1; i >= 0; i--)
                    {
                        if (AL.Count - 1 == i)
                        {
                            label36.Text = AL[i].ToString();
                        }
                        else
                        {
                            label36.Text = label36.Text + " => " + AL[i].ToString();
                        }
                    }
                }
                catch
                {
                    label36.Text = string.Empty;
                }
                // Edit mode starts only once the row is loaded, so a click on an empty list
                // leaves a new entry as it was.
                status = "edit";
            }
            catch
            {

            }

        }

        /// <summary>
        /// Any key release in grid1 reloads the form, including arrow moves, so the panel follows
        /// the current row.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            getInfo();
        }

        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            getInfo();
        }
    }
}
