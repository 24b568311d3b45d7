/*
 * Builds the line items of a sale on this form: a product chosen from grid1 is added to grid2, or
 * its quantity there is raised by one, with its price and discount fields filled in. Every query
 * is limited to Public.PublicVars.fpCode. The price comes from ProductToPriceType, using the price
 * type set in settingSandoqMale. grid3 picks a product group, and GetInfoButtons loads that
 * group's product names and keys onto the buttonX controls. Typing in textBox2 rewrites the shared
 * productQuery string and refreshes grid1. grid2 cells keep numbers in Tag and shown text in
 * Value, and the totals read both.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sandoq
{
    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public partial class SandoqMain : Form
    {
        //-------------------------------------------------------------
        private void PutProduct(long productPK)
        {
            // PutProduct either bumps an existing grid2 row for productPK or appends a new one. It
            // appends only when the product exists, is not yet listed, a price type is configured
            // and a positive price is found. Every path that does not throw then clears and
            // refocuses textBox1.
            try
            {
                // Starts true and is set false when the product is not found or is already in
                // grid2. The new-row block below runs only while it is still true.
                Boolean dastoriNemidarim = true;
                DataTable dt = new DataTable();
                // The product's code and name are fetched here; the code is used later to look up
                // its price and the name fills the new row.
                dt = Public.DBManagement.MainAction.PublicSelect("select code,name from products where pk = " + productPK + " and fpCode = " + Public.PublicVars.fpCode);
                // An unknown product adds nothing, but the input box is still cleared below.
                if (dt.Rows.Count < 1)
                {
                    dastoriNemidarim = false;
                }
                else
                {
                    //Check it's in list
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        // Rows are matched on the pk2 cell, so scanning or double-clicking the
                        // same product again raises its quantity instead of adding a duplicate
                        // row.
                        if (Convert.ToInt64(grid2["pk2", i].Value) == productPK)
                        {
                            // The quantity Value is converted, incremented and stored in Tag, then
                            // copied back to Value so both hold the same number: a shown "1"
                            // becomes 2.0.
                            grid2["quantity2", i].Tag = Convert.ToDouble(grid2.Rows[i].Cells["quantity2"].Value) + 1;
                            grid2["quantity2", i].Value = grid2["quantity2", i].Tag;
                            dastoriNemidarim = false;

                            // totalPrice1_2 is the total before discount; its Tag multiplies by
                            // the uniqPrice2 Tag, while its Value multiplies by the uniqPrice2
                            // Value.
                            grid2["totalPrice1_2", i].Tag = Convert.ToDouble(grid2["quantity2", i].Value) * Convert.ToDouble(grid2["uniqPrice2", i].Tag);
                            grid2["totalPrice1_2", i].Value = Convert.ToDouble(grid2["quantity2", i].Value) * Convert.ToDouble(grid2["uniqPrice2", i].Value);
                            double kasretakhfif = 0;
                            if (Convert.ToDouble(grid2["takhfifPercent2", i].Tag) > 0)
                            {
                                kasretakhfif = Convert.ToDouble(grid2["uniqprice2", i].Tag) * Convert.ToDouble(grid2["takhfifPercent2", i].Tag) / 100;
                            }
                            else if (Convert.ToDouble(grid2["takhfifPrice2", i].Tag) > 0)
                            {
                                kasretakhfif = Convert.ToDouble(grid2["takhfifPrice2", i].Tag);
                            }

                            // The discounted total is quantity × unit price − per-unit discount ×
                            // quantity. For example, with quantity 3, unit price 1000 and a
                            // takhfifPercent2 Tag of 10, the discount is 100 and the total Tag is
                            // 3000 − 300 = 2700. A flat takhfifPrice2 of 50 would instead give
                            // 2850.
                            grid2["totalPrice2", i].Tag = Convert.ToDouble(grid2["quantity2", i].Value) * Convert.ToDouble(grid2["uniqPrice2", i].Value) - kasretakhfif * Convert.ToDouble(grid2["quantity2", i].Value);
                            grid2["totalPrice2", i].Value = Public.Class1.money(grid2["totalPrice2", i].Tag.ToString());
                            // Only the first row matching productPK is updated.
                            break;
                        }
                    }
                    //End Check it's in list
                }

                //Put in grid2
                if (dastoriNemidarim == true)
                {
                    //Get PriceType
                    DataTable pricetype = new DataTable();
                    // The price type for this fpCode is read from the first row of
                    // settingSandoqMale; with no row, the user is told and no line is added.
                    pricetype = Public.DBManagement.MainAction.PublicSelect("select priceTypePK from settingSandoqMale where fpCode = " + Public.PublicVars.fpCode);
                    if (pricetype.Rows.Count < 1)
                    {
                        MessageBox.Show("نوع قیمت مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        DataTable pricetype1 = new DataTable();
                        // The setting's key is turned into the price type's code, which
                        // ProductToPriceType is keyed by; if no such price type exists, nothing is
                        // added and no message is shown.
                        pricetype1 = Public.DBManagement.MainAction.PublicSelect("select code from pricetype where pk = " + pricetype.Rows[0]["priceTypePK"] + " and fpCode = " + Public.PublicVars.fpCode);
                        if (pricetype1.Rows.Count > 0)
                        {
                            //End Get PriceType

                            grid2.Rows.Add();

                            // Rows.Add appends at the end, so every write for the new line targets
                            // index Rows.Count - 1.
                            grid2["pk2", grid2.Rows.Count - 1].Value = productPK;
                            grid2["name2", grid2.Rows.Count - 1].Value = dt.Rows[0]["name"].ToString();
                            // The starting quantity is the string "1" in both Value and Tag; the
                            // total formulas below convert it to 1.
                            grid2["quantity2", grid2.Rows.Count - 1].Value = "1";
                            grid2["quantity2", grid2.Rows.Count - 1].Tag = "1";

                            //Get uniqprice & takhfifs
                            DataTable dt1 = new DataTable();
                            // The product's price row is looked up by price type code, product
                            // code and fpCode; only its first row is read.
                            dt1 = Public.DBManagement.MainAction.PublicSelect("select * from ProductToPriceType where pricetypecode = " + pricetype1.Rows[0]["code"] + " and productCode = " + dt.Rows[0]["code"] + " and fpCode = " + Public.PublicVars.fpCode);
                            // When there is no price row or Number gives zero or less for the
                            // price, the user is told and the row just appended is removed again,
                            // leaving grid2 as it was.
                            if (dt1.Rows.Count < 1 || Number(dt1.Rows[0]["price"]) <= 0)
                            {
                                MessageBox.Show("قیمت این کالا مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                grid2.Rows.RemoveAt(grid2.Rows.Count - 1);
                            }
                            else
                            {
                                if (Convert.ToDouble(dt1.Rows[0]["price"]) > 0)
                                {
                                    // uniqpriceWOutTakhfif keeps the raw database price.
                                    // uniqprice2 keeps it as a double in Tag and as the text
                                    // returned by Public.Class1.money in Value.
                                    grid2["uniqpriceWOutTakhfif", grid2.Rows.Count - 1].Value = dt1.Rows[0]["price"];
                                    grid2["uniqprice2", grid2.Rows.Count - 1].Tag = Convert.ToDouble(dt1.Rows[0]["price"]);
                                    grid2["uniqprice2", grid2.Rows.Count - 1].Value = Public.Class1.money(grid2["uniqprice2", grid2.Rows.Count - 1].Tag.ToString());
                                    grid2["totalPrice1_2", grid2.Rows.Count - 1].Tag = Convert.ToDouble(dt1.Rows[0]["price"]) * Convert.ToDouble(grid2["quantity2", grid2.Rows.Count - 1].Value);
                                    grid2["totalPrice1_2", grid2.Rows.Count - 1].Value = Public.Class1.money(grid2["totalPrice1_2", grid2.Rows.Count - 1].Tag.ToString());

                                    // At most one discount column is filled: the percentage when
                                    // it is positive, otherwise the flat amount when that is
                                    // positive. This is the same preference the totals use.
                                    if (Convert.ToDouble(dt1.Rows[0]["takhfifPercent"]) > 0)
                                    {
                                        grid2["takhfifPercent2", grid2.Rows.Count - 1].Tag = dt1.Rows[0]["takhfifPercent"];
                                        grid2["takhfifPercent2", grid2.Rows.Count - 1].Value = dt1.Rows[0]["takhfifPercent"];
                                    }
                                    else if (Convert.ToDouble(dt1.Rows[0]["takhfifPrice"]) > 0)
                                    {
                                        grid2["takhfifPrice2", grid2.Rows.Count - 1].Tag = dt1.Rows[0]["takhfifprice"];
                                        grid2["takhfifPrice2", grid2.Rows.Count - 1].Value = dt1.Rows[0]["takhfifprice"];
                                    }

                                    double kasretakhfif = 0;
                                    if (Convert.ToDouble(grid2["takhfifPercent2", grid2.Rows.Count - 1].Tag) > 0)
                                    {
                                        kasretakhfif = Convert.ToDouble(grid2["uniqprice2", grid2.Rows.Count - 1].Tag) * Convert.ToDouble(grid2["takhfifPercent2", grid2.Rows.Count - 1].Tag) / 100;
                                    }
                                    else
                                    {
                                        // Without a percentage, the flat amount is read straight
                                        // from the price row, which is 0 when no discount is
                                        // stored there.
                                        kasretakhfif = Convert.ToDouble(dt1.Rows[0]["takhfifprice"]);
                                    }

                                    // Uses the same formula as the existing-row branch, with
                                    // quantity 1: for example, 1 × 1000 − 50 × 1 = 950.
                                    grid2["totalPrice2", grid2.Rows.Count - 1].Tag = Convert.ToDouble(grid2["quantity2", grid2.Rows.Count - 1].Value) * Convert.ToDouble(grid2["uniqPrice2", grid2.Rows.Count - 1].Value) - kasretakhfif * Convert.ToDouble(grid2["quantity2", grid2.Rows.Count - 1].Value);
                                    grid2["totalPrice2", grid2.Rows.Count - 1].Value = Public.Class1.money(grid2["totalPrice2", grid2.Rows.Count - 1].Tag.ToString());
                                }
                            }
                            //End Get uniqprice & takhfifs
                        }
                    }
                }
                //End Put in grid2

                textBox1.Text = string.Empty;
                // Clearing and refocusing textBox1 readies it for the next entry, whether or not a
                // row was added.
                textBox1.Focus();

            }
            catch (Exception ers)
            {
                // Any exception from the queries, conversions or grid access ends the method and
                // is shown as a plain message box, so partial edits to grid2 made before the
                // exception stay in place.
                MessageBox.Show(ers.Message);
            }
        }
        //-------------------------------------------------------------
        private void Grid1_Select()
        {
            // Reads the pk cell of the grid1 row holding the current cell and passes it to
            // PutProduct; the double-click and Return key handlers both call this.
            PutProduct(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
        }
        //-------------------------------------------------------------
        private void GetInfoButtons()
        {
            // clearBtns runs before the loop, which writes only the buttons named in the query
            // result, so any other button keeps whatever state clearBtns leaves.
            clearBtns();

            // If grid3 has rows but no current cell, the first row's name cell is selected, so the
            // RowIndex read below always has a cell to use.
            if (grid3.Rows.Count > 0)
            {
                if (grid3.CurrentCell == null)
                {
                    grid3.CurrentCell = grid3["name", 0];
                }
            }
            if (grid3.Rows.Count > 0)
            {
                // A row whose pk cell is null loads no buttons.
                if (grid3["pk", grid3.CurrentCell.RowIndex].Value != null)
                {
                    DataTable dt = new DataTable();
                    // Fetches the button assignments stored for the selected product group under
                    // this fpCode.
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from sandoqButtons where fpCode = " + Public.PublicVars.fpCode + " and productGroup = " + grid3["pk", grid3.CurrentCell.RowIndex].Value);
                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Each result row's buttonname is lowercased and compared with each
                        // button's name. A name with no matching branch sets nothing, and a later
                        // row naming the same button overwrites an earlier one.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx1")
                            {
                                // Tag holds the product key and Text holds the product name shown
                                // on the button.
                                this.buttonX1.Tag = dt.Rows[i]["productPK"];
                                this.buttonX1.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx2")
                            {
                                this.buttonX2.Tag = dt.Rows[i]["productPK"];
                                this.buttonX2.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx3")
                            {
                                this.buttonX3.Tag = dt.Rows[i]["productPK"];
                                this.buttonX3.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx4")
                            {
                                this.buttonX4.Tag = dt.Rows[i]["productPK"];
                                this.buttonX4.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx5")
                            {
                                this.buttonX5.Tag = dt.Rows[i]["productPK"];
                                this.buttonX5.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx6")
                            {
                                this.buttonX6.Tag = dt.Rows[i]["productPK"];
                                this.buttonX6.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx7")
                            {
                                this.buttonX7.Tag = dt.Rows[i]["productPK"];
                                this.buttonX7.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx8")
                            {
                                this.buttonX8.Tag = dt.Rows[i]["productPK"];
                                this.buttonX8.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx9")
                            {
                                this.buttonX9.Tag = dt.Rows[i]["productPK"];
                                this.buttonX9.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx10")
                            {
                                this.buttonX10.Tag = dt.Rows[i]["productPK"];
                                this.buttonX10.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx11")
                            {
                                this.buttonX11.Tag = dt.Rows[i]["productPK"];
                                this.buttonX11.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx12")
                            {
                                this.buttonX12.Tag = dt.Rows[i]["productPK"];
                                this.buttonX12.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx13")
                            {
                                this.buttonX13.Tag = dt.Rows[i]["productPK"];
                                this.buttonX13.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx14")
                            {
                                this.buttonX14.Tag = dt.Rows[i]["productPK"];
                                this.buttonX14.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx15")
                            {
                                this.buttonX15.Tag = dt.Rows[i]["productPK"];
                                this.buttonX15.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx16")
                            {
                                this.buttonX16.Tag = dt.Rows[i]["productPK"];
                                this.buttonX16.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx17")
                            {
                                this.buttonX17.Tag = dt.Rows[i]["productPK"];
                                this.buttonX17.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx18")
                            {
                                this.buttonX18.Tag = dt.Rows[i]["productPK"];
                                this.buttonX18.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx19")
                            {
                                this.buttonX19.Tag = dt.Rows[i]["productPK"];
                                this.buttonX19.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx20")
                            {
                                this.buttonX20.Tag = dt.Rows[i]["productPK"];
                                this.buttonX20.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx21")
                            {
                                this.buttonX21.Tag = dt.Rows[i]["productPK"];
                                this.buttonX21.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx22")
                            {
                                this.buttonX22.Tag = dt.Rows[i]["productPK"];
                                this.buttonX22.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx23")
                            {
                                this.buttonX23.Tag = dt.Rows[i]["productPK"];
                                this.buttonX23.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx24")
                            {
                                this.buttonX24.Tag = dt.Rows[i]["productPK"];
                                this.buttonX24.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx25")
                            {
                                this.buttonX25.Tag = dt.Rows[i]["productPK"];
                                this.buttonX25.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx26")
                            {
                                this.buttonX26.Tag = dt.Rows[i]["productPK"];
                                this.buttonX26.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx27")
                            {
                                this.buttonX27.Tag = dt.Rows[i]["productPK"];
                                this.buttonX27.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx28")
                            {
                                this.buttonX28.Tag = dt.Rows[i]["productPK"];
                                this.buttonX28.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx29")
                            {
                                this.buttonX29.Tag = dt.Rows[i]["productPK"];
                                this.buttonX29.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx30")
                            {
                                this.buttonX30.Tag = dt.Rows[i]["productPK"];
                                this.buttonX30.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx31")
                            {
                                this.buttonX31.Tag = dt.Rows[i]["productPK"];
                                this.buttonX31.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx32")
                            {
                                this.buttonX32.Tag = dt.Rows[i]["productPK"];
                                this.buttonX32.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx33")
                            {
                                this.buttonX33.Tag = dt.Rows[i]["productPK"];
                                this.buttonX33.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx34")
                            {
                                this.buttonX34.Tag = dt.Rows[i]["productPK"];
                                this.buttonX34.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx35")
                            {
                                this.buttonX35.Tag = dt.Rows[i]["productPK"];
                                this.buttonX35.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx36")
                            {
                                this.buttonX36.Tag = dt.Rows[i]["productPK"];
                                this.buttonX36.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx37")
                            {
                                this.buttonX37.Tag = dt.Rows[i]["productPK"];
                                this.buttonX37.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx38")
                            {
                                this.buttonX38.Tag = dt.Rows[i]["productPK"];
                                this.buttonX38.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx39")
                            {
                                this.buttonX39.Tag = dt.Rows[i]["productPK"];
                                this.buttonX39.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx40")
                            {
                                this.buttonX40.Tag = dt.Rows[i]["productPK"];
                                this.buttonX40.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx41")
                            {
                                this.buttonX41.Tag = dt.Rows[i]["productPK"];
                                this.buttonX41.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx42")
                            {
                                this.buttonX42.Tag = dt.Rows[i]["productPK"];
                                this.buttonX42.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx43")
                            {
                                this.buttonX43.Tag = dt.Rows[i]["productPK"];
                                this.buttonX43.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx44")
                            {
                                this.buttonX44.Tag = dt.Rows[i]["productPK"];
                                this.buttonX44.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx45")
                            {
                                this.buttonX45.Tag = dt.Rows[i]["productPK"];
                                this.buttonX45.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx47")
                            {
                                this.buttonX47.Tag = dt.Rows[i]["productPK"];
                                this.buttonX47.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx48")
                            {
                                this.buttonX48.Tag = dt.Rows[i]["productPK"];
                                this.buttonX48.Text = dt.Rows[i]["productName"].ToString();
                            }
                            if (dt.Rows[i]["buttonname"].ToString().ToLower() == "buttonx49")
                            {
                                this.buttonX49.Tag = dt.Rows[i]["productPK"];
                                this.buttonX49.Text = dt.Rows[i]["productName"].ToString();
                            }


                        }
                    }
                }
            }
        }
        //-------------------------------------------------------------
        private void SandoqMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // Order matters here: grid3 is filled first, so GetInfoButtons can select its
                // first group and load that group's buttons.
                Grid3_Refresh();

                GetInfoButtons();
                //**********************************************
                productQuery = "select pk,name,serialNo from products where fpCode = " + Public.PublicVars.fpCode + " and type = 1 order by name";
                // productQuery is assigned just above, before grid1 is refreshed, so the first
                // list holds every type 1 product for this fpCode, sorted by name.
                Grid1_Refresh();
                // Each dropdown selects its first item only when it has items, since setting
                // SelectedIndex to 0 on an empty list would fail.
                if (this.radDropDownList1.Items.Count > 0)
                {
                    this.radDropDownList1.SelectedIndex = 0;
                }
                if (this.radDropDownList5.Items.Count > 0)
                {
                    this.radDropDownList5.SelectedIndex = 0;
                }
                //**********************************************
            }
            catch (Exception ers)
            {
                MessageBox.Show(ers.Message);
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // An empty box restores the full, unfiltered product query.
            if (textBox2.Text == string.Empty)
            {
                productQuery = "select pk,name,serialNo from products where fpCode = " + Public.PublicVars.fpCode + " and type = 1 order by name";
            }
            else
            {
                // The text is trimmed and each single quote is doubled, so a search for ab'c
                // becomes ab''c inside the SQL string literal. Text made only of spaces trims to
                // nothing and becomes '%%'.
                string searchText = textBox2.Text.Trim().Replace("'", "''");
                // A product matches when the search text appears anywhere in its name or in its
                // serialNo, still limited to type 1 and this fpCode.
                productQuery = "select pk,name,serialNo from products where (name like ('%" + searchText + "%') or serialNo like ('%" + searchText + "%')) and fpCode = " + Public.PublicVars.fpCode + " and type = 1 order by name";
            }
            // grid1 is re-queried on every text change.
            Grid1_Refresh();
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            // Yellow marks the search box while it has focus.
            textBox2.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            // White restores the normal color once focus leaves.
            textBox2.BackColor = System.Drawing.Color.White;

        }

        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a product adds it to grid2.
            Grid1_Select();
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in grid1 adds the current product, just as a double-click does.
            if (e.KeyCode == Keys.Return)
            {
                Grid1_Select();
            }
        }

        private void toolStripSplitButton1_Click(object sender, EventArgs e)
        {
            // Removes the grid2 row holding the current cell, then calls CalcTotalPrice so the
            // totals reflect the shorter list; with no rows, nothing happens.
            if (grid2.Rows.Count > 0)
            {
                grid2.Rows.RemoveAt(this.grid2.CurrentCell.RowIndex);
                CalcTotalPrice();
            }
        }

        private void grid2_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The column name is compared in lower case, and only the quantity and unit price
            // columns change the focus field; entering any other column leaves it as it was.
            if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "quantity2")
                focus = "grid2quantity";

            if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice2")
                focus = "grid2uniqprice";
        }
    }
}
