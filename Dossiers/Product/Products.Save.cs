/*
 * Saves the product shown on the Products form, either creating a new product or updating the one
 * selected in grid1, depending on the form-level status field ("new" or "edit"). The click handler
 * first checks the product count against a limit, fills blank inputs with zeros and validates the
 * name, unit, brands and default depot. It then writes the products row and the rows tied to it:
 * barcodes, similar products, features, places, opening stock, NS quantities, history and
 * opening-stock factors. After either branch it rewrites the price-type rows keyed by the product
 * code, refreshes the grid and clears status and afterSelect. Two small helpers build SQL text:
 * one quotes strings and one formats numbers in invariant culture.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Data;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Dossiers;
using Public;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using Application = System.Windows.Forms.Application;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        /// <summary>
        /// Runs validation first and returns early on any failed check, so nothing is written until
        /// every check has passed. The writes then run one after another with no surrounding
        /// transaction in this method. If an exception is thrown partway through, the catch at the
        /// end shows its message, and rows already inserted, deleted or updated stay as they are.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                // The count check applies only while PublicVars.hasLock is false. Products are
                // counted per fpCode, so each company value has its own count.
                if (PublicVars.hasLock == false)
                {
                    DataTable dt = new System.Data.DataTable();
                    dt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from products where fpCode = " + PublicVars.fpCode);
                    if (dt.Rows.Count < 1) { }
                    else
                    {
                        // When 16 or more products already exist for this fpCode, the ExamVersion
                        // dialog is shown and the save stops before any field is touched. For
                        // example, a count of 15 lets the save go on and a count of 16 blocks it.
                        // An empty result skips the check.
                        if (Convert.ToInt64(dt.Rows[0]["co"]) >= 16)
                        {
                            ExamVersion ex = new ExamVersion();
                            ex.ShowDialog();
                            return;
                        }
                    }
                }

                // publicClass is only used near the end of the edit branch, to call
                // ChangeArziForooshPrice and RoundArzPriceStatusOnChangePrice.
                var publicClass = new Public.Class1();

                // Moves grid6's current cell to the first row's barcode6 column before its rows
                // are read below. An empty grid6 is left alone.
                if (grid6.Rows.Count > 0)
                {
                    grid6.CurrentCell = grid6["barcode6", 0];
                }

                var action = new Public.DBManagement.MainAction();
                // Blank boxes are set to "0" here so the numeric conversions further down read a
                // zero rather than an empty entry.
                if (nTextBox11.Text == string.Empty)
                    nTextBox11.Text = "0";
                if (nTextBox4.Text == string.Empty)
                    nTextBox4.Text = "0";
                radGridView3.Visible = false;

                // If nothing is chosen in either dropdown, the first item is selected when the
                // list has one. An empty list keeps index -1, so arzPK stays 0, and the later
                // reads of radDropDownList2.SelectedItem.Tag have no item to read.
                if (radDropDownList1.SelectedIndex == -1)
                {
                    if (radDropDownList1.Items.Count > 0)
                    {
                        radDropDownList1.SelectedIndex = 0;
                    }
                }

                if (radDropDownList2.SelectedIndex == -1)
                {
                    if (radDropDownList2.Items.Count > 0)
                    {
                        radDropDownList2.SelectedIndex = 0;
                    }
                }


                // nTextBox14 later feeds maliatCode through Convert.ToInt64, so an empty box is
                // set to "0" first.
                if (nTextBox14.Text == string.Empty)
                {
                    nTextBox14.Text = "0";
                }

                long arzPK = 0;
                double minForooshPriceArz = 0;


                // The currency pk is the Tag of the selected radDropDownList1 item. When nothing
                // is selected it stays 0, and 0 is what both branches save as arzPK.
                if (radDropDownList1.SelectedIndex != -1)
                {
                    arzPK = Convert.ToInt64(radDropDownList1.SelectedItem.Tag);
                }
                // nTextBox10 is parsed with the invariant culture, so "12.5" gives 12.5 whatever
                // the user's locale. Any text that fails to parse gives 0 instead of stopping the
                // save.
                try
                {
                    minForooshPriceArz = Convert.ToDouble(this.nTextBox10.SimpleText, CultureInfo.InvariantCulture);
                }
                catch
                {
                    minForooshPriceArz = 0;
                }


                // Normalizes every opening-stock row in grid3: each null quantity, price,
                // arzprice, uniqprice and uniqpriceArzi cell gets 0 as both Value and Tag. A null
                // arz cell gets only Tag 0. Later code reads price, quantity and arz from Tag and
                // the arz/unique prices from Value, so both sides need a value before the
                // conversions below.
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    if (grid3.Rows[i].Cells["quantity"].Value == null)
                    {
                        grid3.Rows[i].Cells["quantity"].Value = 0;
                        grid3.Rows[i].Cells["quantity"].Tag = 0;
                    }
                    if (grid3.Rows[i].Cells["price"].Value == null)
                    {
                        grid3.Rows[i].Cells["price"].Value = 0;
                        grid3.Rows[i].Cells["price"].Tag = 0;
                    }

                    if (grid3.Rows[i].Cells["arz"].Value == null)
                    {
                        grid3.Rows[i].Cells["arz"].Tag = 0;
                    }

                    if (grid3.Rows[i].Cells["arzprice"].Value == null)
                    {
                        grid3.Rows[i].Cells["arzprice"].Value = 0;
                        grid3.Rows[i].Cells["arzprice"].Tag = 0;
                    }
                    if (grid3.Rows[i].Cells["uniqprice"].Value == null)
                    {
                        grid3.Rows[i].Cells["uniqprice"].Value = 0;
                        grid3.Rows[i].Cells["uniqprice"].Tag = 0;
                    }
                    if (grid3.Rows[i].Cells["uniqpriceArzi"].Value == null)
                    {
                        grid3.Rows[i].Cells["uniqpriceArzi"].Value = 0;
                        grid3.Rows[i].Cells["uniqpriceArzi"].Tag = 0;
                    }

                }

                // Re-sets grid3's current column to depo and its current row to itself before the
                // grid's cells are read for saving.
                grid3.CurrentColumn = grid3.Columns["depo"];
                grid3.CurrentRow = grid3.Rows[grid3.CurrentRow.Index];

                productsVisitorSetting1.SetToNoPoorsantIfNothingChecked();

                // Keeps grid4's current row and moves its current cell to the depo1 column before
                // grid4's quantities are read.
                grid4.CurrentCell = grid4["depo1", grid4.CurrentCell.RowIndex];
                DataTable dt1 = new DataTable();

                // When editing, a code that differs from oldCode must not already belong to
                // another type-1 product of this fpCode. If it does, a message is shown, nTextBox1
                // gets focus and nothing is saved. An unchanged code skips the query.
                if (status == "edit")
                {
                    if (Convert.ToInt64(this.nTextBox1.SimpleText) == oldCode)
                    {

                    }
                    else
                    {
                        dt1 = DBManagement.MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(this.nTextBox1.SimpleText) + " and type = 1 and fpcode = " + PublicVars.fpCode);
                        if (dt1.Rows.Count > 0)
                        {
                            MessageBox.Show("این کد قبلا تعریف شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                            nTextBox1.Focus();
                            return;
                        }
                    }
                }

                // mfGroupCode is emptied before CallRecursive3 walks treeView2. Whatever the list
                // holds afterwards becomes the ProductToPlace rows in both branches.
                mfGroupCode.Clear();
                CallRecursive3(treeView2);



                // The tekrariProduct setting of the company decides whether a duplicate name is
                // checked at all. Only the text "1" turns the check on, and a missing settings row
                // skips it.
                dt1 = DBManagement.MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dt1.Rows.Count < 1) { }
                else
                {
                    if (dt1.Rows[0]["tekrariProduct"].ToString() == "1")
                    {
                        DataTable dt2 = new DataTable();

                        // The name is matched after trimming, with quotes doubled by
                        // EscapeSqlText, against products of the same fpCode.
                        dt2 = DBManagement.MainAction.PublicSelect("select name from products where name  = '" + EscapeSqlText(this.textBox1.Text.Trim()) + "' and fpCode = " + PublicVars.fpCode);
                        if (dt2.Rows.Count < 1) { }
                        else
                        {
                            // In edit mode, a name equal to firstName, ignoring case, is the
                            // product's own name, so no prompt is shown. Any other match asks
                            // Yes/No, and No ends the save. In new mode, every match asks.
                            if (status == "edit")
                            {
                                if (firstName.ToLower() == this.textBox1.Text.Trim().ToLower())
                                {

                                }
                                else
                                {
                                    if (MessageBox.Show("این کالا قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                    {

                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (MessageBox.Show("این کالا قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {

                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                }


                // These required-field checks run after the duplicate-name prompt, so a user can
                // confirm a duplicate and still be stopped here. Each check shows a message,
                // focuses the control and returns.
                if (this.textBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا نام کالا را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    textBox1.Focus();
                    return;
                }

                if (this.comboBox2.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا واحد سنجش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    comboBox2.Focus();
                    return;
                }

                if (this.comboBox3.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا برند1 را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    comboBox3.Focus();
                    return;
                }



                if (this.comboBox6.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا برند2 را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    comboBox6.Focus();
                    return;
                }

                if (this.comboBox4.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا انبار پیش فرض را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    comboBox4.Focus();
                    return;
                }

                if (this.nTextBox3.Text == string.Empty)
                {
                    nTextBox3.Text = "0.0";
                }

                if (this.nTextBox2.Text == string.Empty)
                {
                    nTextBox2.Text = "0";
                }



                // integerInput1 is set through Value rather than Text, and its Value is what
                // becomes lastForooshTime.
                if (integerInput1.Text == string.Empty)
                {
                    integerInput1.Value = 0;
                }

                if (this.nTextBox8.Text == string.Empty)
                {
                    nTextBox8.Text = "0";
                }

                if (this.nTextBox15.Text == string.Empty)
                {
                    nTextBox15.Text = "0";
                }
                // A grid3 row whose price cell reads "0" while its quantity is nonzero stops the
                // save before either branch writes anything, and grid3 gets focus. For example,
                // quantity 5 with price 0 blocks, and quantity 0 with price 0 passes.
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    if ((grid3.Rows[i].Cells["price"].Value.ToString() == "0" && Convert.ToDouble(grid3.Rows[i].Cells["quantity"].Value) != 0) || grid3.Rows[i].Cells["quantity"].Value.ToString() == "0" && Convert.ToDouble(grid3.Rows[i].Cells["quantity"].Value) != 0)
                    {

                        MessageBox.Show("در موجودی اول دوره ، قیمت یا تعداد وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                        grid3.Focus();
                        return;
                    }
                }

                if (status == "new")
                {
                    // The new branch needs the productsnew right. Without it, a message is shown
                    // and no product row is written, but the price-type rewrite after the branches
                    // still runs.
                    if (Public.Class1.HasAccessIUD("productsnew"))
                    {
                        dt1 = new DataTable();

                        // If the typed code already exists for this fpCode, the box is refilled
                        // from Class1.maxNumber. The code that is finally stored is taken from
                        // maxNumber again below.
                        dt1 = DBManagement.MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(this.nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);

                        if (dt1.Rows.Count < 1) { }
                        else
                        {
                            nTextBox1.Text = Public.Class1.maxNumber("Code", "products", PublicVars.fpCode).ToString();
                        }

                        // publicCode1.setNewNumber is called before SavePublicCode is used for
                        // this product further down.
                        publicCode1.setNewNumber();

                        // Each MainDB record reached through the type, such as UsersHistory, is
                        // shared rather than a local instance. Every use follows the same order:
                        // Reset, assign the fields, then Insert with PublicVars.publicConString.
                        // This history row logs the code and trimmed name of the created product.
                        Public.DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد کالا " + this.nTextBox1.SimpleText + "-" + this.textBox1.Text.Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "products";
                        DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);



                        // Joins grid5's barcode5 values with "%". For example, rows "A1" and "B2"
                        // give "A1%B2", and an empty grid5 leaves barcode empty.
                        string barcode = string.Empty;
                        if (grid5.Rows.Count > 0)
                        {
                            for (int i = 0; i < grid5.Rows.Count; i++)
                            {
                                if (i == 0)
                                {
                                    barcode = grid5["barcode5", i].Value.ToString();
                                }
                                else
                                {
                                    barcode = barcode + "%" + grid5["barcode5", i].Value.ToString();
                                }
                            }
                        }



                        // newCode is used for the stored code, the text box, the SubmitSHCoding
                        // call and the final message, so all four agree.
                        var newCode = Public.Class1.maxNumber("code", "products", PublicVars.fpCode);
                        this.nTextBox1.Text = newCode.ToString();
                        Public.DBManagement.MainDB.Products.Reset();
                        DBManagement.MainDB.Products.Products_code = newCode;

                        Public.DBManagement.MainDB.Products.Products_group = groupCode;
                        DBManagement.MainDB.Products.Products_name = textBox1.Text.Trim();
                        DBManagement.MainDB.Products.Products_serialNo = textBox2.Text.Trim();

                        // combo2PK, combo3PK and combo6PK are indexed by the combo box's
                        // SelectedIndex. The earlier -1 checks are what make these lookups
                        // possible.
                        DBManagement.MainDB.Products.Products_scale = Convert.ToInt64(this.combo2PK[this.comboBox2.SelectedIndex]);

                        DBManagement.MainDB.Products.Products_brandPK = this.combo3PK[this.comboBox3.SelectedIndex];

                        DBManagement.MainDB.Products.Products_brand2PK = this.combo6PK[this.comboBox6.SelectedIndex];
                        DBManagement.MainDB.Products.Products_FPCode = PublicVars.fpCode;
                        DBManagement.MainDB.Products.Products_defualtDepo = Convert.ToInt64(this.comboBox4.SelectedItem.Tag);
                        DBManagement.MainDB.Products.Products_buyPrice = Convert.ToDouble(this.nTextBox4.SimpleText);
                        DBManagement.MainDB.Products.Products_ns = Convert.ToDouble(this.nTextBox3.SimpleText);
                        DBManagement.MainDB.Products.Products_description = textBox5.Text.Trim();
                        DBManagement.MainDB.Products.Products_salePrice = Convert.ToDouble(this.nTextBox5.SimpleText);
                        DBManagement.MainDB.Products.Products_barCode = barcode;

                        DBManagement.MainDB.Products.Products_lastForooshTime = (long)integerInput1.Value;
                        // The public code is saved from the trimmed name and serial number joined
                        // with "%". For example, name "Pen" and serial "S1" pass "Pen%S1" with the
                        // source "products".
                        DBManagement.MainDB.Products.Products_publicCode = publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox2.Text.Trim(), "products");
                        DBManagement.MainDB.Products.Products_arzPK = arzPK;
                        DBManagement.MainDB.Products.Products_afMaliat = Convert.ToDouble(this.nTextBox12.SimpleText);
                        DBManagement.MainDB.Products.Products_afAvarez = Convert.ToDouble(this.nTextBox13.SimpleText);

                        DBManagement.MainDB.Products.Products_minForooshPriceArz = minForooshPriceArz;
                        DBManagement.MainDB.Products.Products_lastKharidProductSood = Convert.ToDouble(this.nTextBox11.SimpleText);

                        DBManagement.MainDB.Products.Products_lastKharidProductSoodArzi = Convert.ToDouble(this.nTextBox15.SimpleText);
                        DBManagement.MainDB.Products.Products_mfProductTypeCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                        DBManagement.MainDB.Products.Products_forooshPercentLastKharid = Convert.ToDouble(this.nTextBox8.SimpleText);
                        DBManagement.MainDB.Products.Products_maliatCode = Convert.ToInt64(this.nTextBox14.SimpleText);
                        // The checkboxes map to stored flags: isGuarantee and af are 1 when
                        // checked and 2 when not, and canSaveZeroPrice is 1 when checked and 0
                        // when not. The edit branch uses the same mapping.
                        if (checkBox1.Checked == true)
                        {
                            DBManagement.MainDB.Products.Products_isGuarantee = 1;
                        }
                        else
                        {
                            DBManagement.MainDB.Products.Products_isGuarantee = 2;
                        }

                        if (checkBox2.Checked == true)
                        {
                            DBManagement.MainDB.Products.Products_af = 1;
                        }
                        else
                        {
                            DBManagement.MainDB.Products.Products_af = 2;
                        }

                        if (checkBox3.Checked == true)
                        {
                            DBManagement.MainDB.Products.Products_canSaveZeroPrice = 1;
                        }
                        else
                        {
                            DBManagement.MainDB.Products.Products_canSaveZeroPrice = 0;
                        }
                        // Every product created here has type 1, which is the type the edit-mode
                        // code-uniqueness query filters on.
                        DBManagement.MainDB.Products.Products_type = 1;
                        DBManagement.MainDB.Products.Products_minForooshPrice = Convert.ToDouble(nTextBox2.SimpleText);

                        // The row just inserted is addressed as createdPK, the pk its insert
                        // returns, everywhere below.
                        var createdPK = DBManagement.MainDB.Products.Insert(Public.PublicVars.publicConString);
                        // SubmitSHCoding gets the new row's pk, the code, the trimmed name and the
                        // source "products". It runs right after the insert, so the pk exists.
                        SubmitSHCoding(createdPK, newCode, textBox1.Text.Trim(), "products");

                        // When checkBox4 is ticked, the stored barcode is rewritten with an update
                        // once the insert has produced the pk.
                        if (checkBox4.Checked == true)
                        {
                            if (barcode == string.Empty)
                            {
                                // With the auto-barcode box ticked and no barcodes typed, the
                                // product's own pk becomes its only barcode. For example,
                                // createdPK 119 stores barcode "119".
                                barcode = createdPK.ToString();
                            }
                            else
                            {
                                // With barcodes already typed, the pk is appended as one more
                                // "%"-separated entry. For example, "A1%B2" with createdPK 119
                                // becomes "A1%B2%119".
                                barcode = barcode + "%" + createdPK.ToString();
                            }

                            DBManagement.MainAction.PublicIUD("update products set barcode ='" + EscapeSqlText(barcode) + "' where pk = " + createdPK);
                        }

                        // The pk has to be set on the visitor-setting control before SaveData,
                        // because the product did not exist when the form was filled.
                        productsVisitorSetting1.SetProductPK(createdPK);
                        productsVisitorSetting1.SaveData();




                        // Each grid6 row links the new product to a similar product. The row from
                        // the new product to the other one is always inserted. The reverse row is
                        // inserted only when the query finds none, so with product 42 in grid6 and
                        // createdPK 119, both 119→42 and 42→119 exist afterwards.
                        for (int i = 0; i < grid6.Rows.Count; i++)
                        {
                            Public.DBManagement.MainDB.ProductsMoshabeh.Reset();
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid6["name6", i].Tag);
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = createdPK;
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();

                            DBManagement.MainDB.ProductsMoshabeh.Insert(Public.PublicVars.publicConString);

                            DataTable dt3 = new DataTable();
                            // PublicSelectThread is called on the MainAction instance with the
                            // connection string passed in, unlike the static PublicSelect used
                            // elsewhere.
                            dt3 = action.PublicSelectThread("select * from ProductsMoshabeh where productPK = " + grid6["name6", i].Tag + " and productMoshabehPK = " + createdPK, PublicVars.publicConString);

                            if (dt3.Rows.Count == 0)
                            {
                                Public.DBManagement.MainDB.ProductsMoshabeh.Reset();
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = createdPK;
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid6["name6", i].Tag);
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();

                                DBManagement.MainDB.ProductsMoshabeh.Insert(Public.PublicVars.publicConString);
                            }


                        }


                        // A new ProductFeatures object is built for each grid8 row, not a shared
                        // record. Commas are removed before parsing, so "1,250,000" in price8
                        // gives 1250000.
                        for (int i = 0; i < grid8.Rows.Count; i++)
                        {
                            DBManagement.MainDB.ProductFeatures featureinsert = new DBManagement.MainDB.ProductFeatures();
                            featureinsert.active = 1;
                            featureinsert.arzPK = Convert.ToInt64(grid8["arz8", i].Tag);
                            featureinsert.arzPrice = Convert.ToDouble(grid8["arzPrice8", i].Value.ToString().Replace(",", ""));
                            featureinsert.featurePK = grid8["name8", i].Tag.ToString();
                            featureinsert.fpCode = PublicVars.fpCode;
                            featureinsert.minForooshPrice = Convert.ToDouble(grid8["price8", i].Value.ToString().Replace(",", ""));
                            featureinsert.productPK = createdPK;
                            featureinsert.Insert(Public.PublicVars.publicConString);
                        }

                        this.grid3.CurrentRow = this.grid3.Rows[grid3.CurrentRow.Index];
                        grid3.CurrentColumn = grid3.Columns["depo"];

                        // Copies each row of the in-memory avaleDoreHistory table into
                        // AvaleDoreQuantityHistory, stamping it with createdPK, since the product
                        // had no pk while the table was being filled.
                        for (int i = 0; i < avaleDoreHistory.Rows.Count; i++)
                        {
                            Public.DBManagement.MainDB.AvaleDoreQuantityHistory.Reset();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_depoPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["depoPK"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_description = avaleDoreHistory.Rows[i]["description"].ToString();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_productPK = createdPK;
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_quantity = avaleDoreHistory.Rows[i]["quantity"].ToString();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_date = avaleDoreHistory.Rows[i]["date"].ToString();
                            Public.DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_price = Convert.ToInt64(avaleDoreHistory.Rows[i]["price"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_userPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["userPK"]);

                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_arzPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["arzPK"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_arzPrice = Convert.ToDouble(avaleDoreHistory.Rows[i]["arzPrice"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_uniqPriceArzi = Convert.ToDouble(avaleDoreHistory.Rows[i]["uniqPriceArzi"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.Insert(Public.PublicVars.publicConString);
                        }



                        // Each place pk collected in mfGroupCode is linked to the new product in
                        // the depot selected in comboBox5. An empty list writes no place rows.
                        if (mfGroupCode.Count > 0)
                        {
                            for (int i = 0; i < mfGroupCode.Count; i++)
                            {
                                Public.DBManagement.MainDB.ProductToPlace.Reset();
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_depoPK = combo5PK[comboBox5.SelectedIndex];
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_fpCode = PublicVars.fpCode;
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_placePK = Convert.ToInt64(mfGroupCode[i]);
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_productPK = createdPK;
                                Public.DBManagement.MainDB.ProductToPlace.Insert(Public.PublicVars.publicConString);
                            }
                        }



                        // Writes one opening-stock row per grid3 row. Depot, price, currency and
                        // quantity come from cell Tags, and the currency and unique prices from
                        // cell Values with commas removed. The depot Tag goes through
                        // Convert.ToInt16, so a value above 32767 throws and ends the save in the
                        // catch.
                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {

                            Public.DBManagement.MainDB.ProductsAvvaleDore.Reset();
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_depoPK = Convert.ToInt16(this.grid3.Rows[i].Cells["depo"].Tag);

                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_price = Convert.ToDouble(this.grid3.Rows[i].Cells["price"].Tag);
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPK = Convert.ToInt64(this.grid3.Rows[i].Cells["arz"].Tag);
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_productPK = createdPK;

                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_quantity = Convert.ToDouble(this.grid3.Rows[i].Cells["quantity"].Tag);

                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPrice = Convert.ToDouble(grid3.Rows[i].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPrice = Convert.ToDouble(grid3.Rows[i].Cells["uniqPrice"].Value.ToString().Replace(",", ""));
                            DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPriceArzi = Convert.ToDouble(grid3.Rows[i].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));

                            DBManagement.MainDB.ProductsAvvaleDore.Insert(Public.PublicVars.publicConString);
                        }

                        // An NS row is written only for grid4 rows whose quantity1 Value is above
                        // zero. The stored quantity is read from the cell's Tag, not its Value.
                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(grid4["quantity1", i].Value) > 0)
                            {

                                Public.DBManagement.MainDB.NS.Reset();
                                DBManagement.MainDB.NS.NS_depoPK = Convert.ToInt16(grid4["depo1", i].Tag);
                                DBManagement.MainDB.NS.NS_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.NS.NS_productPK = createdPK;
                                DBManagement.MainDB.NS.NS_quantity = Convert.ToDouble(grid4["quantity1", i].Tag);
                                DBManagement.MainDB.NS.Insert(Public.PublicVars.publicConString);
                            }
                        }

                        DataTable dt4 = new DataTable();
                        // Looks up the pk of the small unit (littleUnit) of the selected scale.
                        // Every CreateFactor call below reads dt4.Rows[0], so the scale needs a
                        // matching unit row in this fpCode.
                        dt4 = DBManagement.MainAction.PublicSelect("select productsUnits.pk as unitPK,* from productsScale inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsScale.pk = " + combo2PK[comboBox2.SelectedIndex] + " and productsUnits.fpCode = " + PublicVars.fpCode);

                        // Creates an opening-stock factor for each grid3 row with the product pk,
                        // depot, quantity, price, small-unit pk, unique currency price, currency
                        // price and currency pk, in that order.
                        for (int i = 0; i < this.grid3.Rows.Count; i++)
                        {
                            CreateAvaleDoreFactor.CreateFactor(createdPK, Convert.ToInt64(this.grid3.Rows[i].Cells["depo"].Tag), Convert.ToDouble(this.grid3.Rows[i].Cells["quantity"].Tag), Convert.ToDouble(this.grid3.Rows[i].Cells["price"].Tag), Convert.ToInt64(dt4.Rows[0]["unitPK"]), Convert.ToDouble(grid3.Rows[i].Cells["uniqPriceArzi"].Value.ToString().Replace(",", "")), Convert.ToDouble(grid3.Rows[i].Cells["arzPrice"].Value.ToString().Replace(",", "")), Convert.ToInt64(grid3.Rows[i].Cells["arz"].Tag));
                        }

                        MessageBox.Show("کالا با شماره " + newCode + " ثبت شد ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // radGridView1 is hidden at the end of the new branch whether or not the user
                    // had the right.
                    radGridView1.Visible = false;
                }
                // The edit branch identifies the product by the pk cell of grid1's current row,
                // read again at each step. That row must stay on the edited product for the whole
                // save.
                if (status == "edit")
                {
                    if (Public.Class1.HasAccessIUD("productsEdit"))
                    {
                        long group = 0;

                        // afterSelect true means groupCode is used as it is. Otherwise
                        // CallRecursive1 walks treeView1 first, and groupCode is read after it
                        // returns.
                        if (afterSelect == true)
                        {
                            group = groupCode;
                        }
                        else
                        {
                            CallRecursive1(treeView1);
                            group = groupCode;
                        }
                        int isGuarantee = 0;
                        if (checkBox1.Checked == true)
                        {
                            isGuarantee = 1;
                        }
                        else
                            isGuarantee = 2;

                        int af = 0;
                        if (checkBox2.Checked == true)
                        {
                            af = 1;
                        }
                        else
                            af = 2;

                        int cantSaveZero = 0;
                        if (checkBox3.Checked == true)
                        {
                            cantSaveZero = 1;
                        }
                        else
                            cantSaveZero = 0;

                        // Only place links of this product in the depot chosen in comboBox5 are
                        // deleted and rebuilt from mfGroupCode. Links in other depots stay
                        // untouched.
                        DBManagement.MainAction.PublicIUD("delete from producttoplace where fpCode =  " + PublicVars.fpCode + " and productpk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and depoPK = " + combo5PK[comboBox5.SelectedIndex]);




                        if (mfGroupCode.Count > 0)
                        {
                            for (int i = 0; i < mfGroupCode.Count; i++)
                            {
                                Public.DBManagement.MainDB.ProductToPlace.Reset();
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_depoPK = combo5PK[comboBox5.SelectedIndex];
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_fpCode = PublicVars.fpCode;
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_placePK = Convert.ToInt64(mfGroupCode[i]);
                                Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                Public.DBManagement.MainDB.ProductToPlace.Insert(Public.PublicVars.publicConString);
                            }
                        }

                        // Opening stock is replaced as a whole: all existing rows for the product
                        // are deleted before grid3 is written again.
                        DBManagement.MainAction.PublicIUD("delete from productsAvvaleDore where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode =  " + PublicVars.fpCode);


                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {
                            // Here a row that fails the price check is only reported and left out.
                            // The loop and the rest of the save go on.
                            if ((grid3.Rows[i].Cells["price"].Value.ToString() == "0" && Convert.ToDouble(grid3.Rows[i].Cells["quantity"].Value) != 0) || grid3.Rows[i].Cells["quantity"].Value.ToString() == "0" && Convert.ToDouble(grid3.Rows[i].Cells["quantity"].Value) != 0)
                            {

                                MessageBox.Show("در موجودی اول دوره قیمت وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                                grid3.Focus();
                            }
                            else
                            {
                                Public.DBManagement.MainDB.ProductsAvvaleDore.Reset();
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_depoPK = Convert.ToInt16(this.grid3.Rows[i].Cells["depo"].Tag);
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_price = Convert.ToDouble(this.grid3.Rows[i].Cells["price"].Tag);
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPK = Convert.ToInt64(this.grid3.Rows[i].Cells["arz"].Tag);
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_quantity = Convert.ToDouble(this.grid3.Rows[i].Cells["quantity"].Tag);

                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPrice = Convert.ToDouble(grid3.Rows[i].Cells["uniqPrice"].Value.ToString().Replace(",", ""));
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_uniqPriceArzi = Convert.ToDouble(grid3.Rows[i].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                                DBManagement.MainDB.ProductsAvvaleDore.ProductsAvvaleDore_arzPrice = Convert.ToDouble(grid3.Rows[i].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                                DBManagement.MainDB.ProductsAvvaleDore.Insert(Public.PublicVars.publicConString);
                            }
                        }

                        // The barcode string is built the same "%"-joined way as in the new branch
                        // and stored by the products update below.
                        string barcode = string.Empty;
                        if (grid5.Rows.Count > 0)
                        {
                            for (int i = 0; i < grid5.Rows.Count; i++)
                            {
                                if (i == 0)
                                {
                                    barcode = grid5["barcode5", i].Value.ToString();
                                }
                                else
                                {
                                    barcode = barcode + "%" + grid5["barcode5", i].Value.ToString();
                                }
                            }
                        }

                        // NS quantities are deleted and rewritten the same way as for a new
                        // product, so removing a depot's quantity in grid4 clears it.
                        DBManagement.MainAction.PublicIUD("delete from NS where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode =  " + PublicVars.fpCode);
                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(grid4["quantity1", i].Value) > 0)
                            {
                                Public.DBManagement.MainDB.NS.Reset();
                                DBManagement.MainDB.NS.NS_depoPK = Convert.ToInt16(grid4["depo1", i].Tag);
                                DBManagement.MainDB.NS.NS_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.NS.NS_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                DBManagement.MainDB.NS.NS_quantity = Convert.ToDouble(grid4["quantity1", i].Tag);
                                DBManagement.MainDB.NS.Insert(Public.PublicVars.publicConString);
                            }
                        }



                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();

                        // The history text names both the old and the new name when they differ.
                        // This comparison is exact, including case, while the duplicate-name check
                        // above ignores case.
                        if (firstName == this.textBox1.Text.Trim())
                        {
                            DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح کالا " + this.nTextBox1.SimpleText + "-" + this.textBox1.Text.Trim();
                        }
                        else
                        {
                            DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح کالا " + this.nTextBox1.SimpleText + "|نام قدیم : " + firstName + " |نام جدید : " + this.textBox1.Text.Trim();

                        }

                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "products";
                        DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);





                        // Updates every editable column of the products row in one statement,
                        // matched by fpCode and the grid1 pk. Text goes through EscapeSqlText,
                        // numeric text through SqlNumber, and minForooshPriceArz is written with
                        // "R" in the invariant culture, so decimals always use a dot in the SQL.
                        DBManagement.MainAction.PublicIUD("update products set code = " + Convert.ToInt64(this.nTextBox1.SimpleText) + ",name ='" + EscapeSqlText(textBox1.Text.Trim()) + "',serialNo = '" + EscapeSqlText(textBox2.Text.Trim()) + "',ns = " + SqlNumber(this.nTextBox3.SimpleText) + " , brand2PK = " + this.combo6PK[this.comboBox6.SelectedIndex] + " ,brandPK = " + this.combo3PK[this.comboBox3.SelectedIndex] + " ,scale = " + Convert.ToInt64(this.combo2PK[this.comboBox2.SelectedIndex]) + ",[group] = " + group + ",publicCode = " + publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox2.Text.Trim(), "products") + ",af =  " + af + " ,defualtdepo = " + this.comboBox4.SelectedItem.Tag + ",buyPrice = " + SqlNumber(this.nTextBox4.SimpleText) + " ,barcode = '" + EscapeSqlText(barcode) + "',maliatCode = " + Convert.ToInt64(nTextBox14.SimpleText) + ",mfProductTypeCode = " + radDropDownList2.SelectedItem.Tag + ",afMaliat = " + SqlNumber(nTextBox12.SimpleText) + ",afAvarez = " + SqlNumber(nTextBox13.SimpleText) + ",lastKharidProductSood = " + SqlNumber(nTextBox11.SimpleText) + ",lastKharidProductSoodArzi = " + SqlNumber(nTextBox15.SimpleText) + ",arzPK = " + arzPK + ",minForooshPriceArz = " + minForooshPriceArz.ToString("R", CultureInfo.InvariantCulture) + ",forooshPercentLastKharid = " + SqlNumber(nTextBox8.SimpleText) + ", salePrice = " + SqlNumber(this.nTextBox5.SimpleText) + ",canSaveZeroPrice = " + cantSaveZero + " , lastForooshTime = " + integerInput1.Value + " ,minforooshPrice = " + SqlNumber(nTextBox2.SimpleText) + ", description = '" + EscapeSqlText(textBox5.Text.Trim()) + "',isGuarantee = " + isGuarantee + " where fpCode = " + PublicVars.fpCode + " and pk = " + this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                        // SubmitSHCoding is called again with the possibly changed code and name,
                        // before the visitor settings are saved under the same pk.
                        SubmitSHCoding(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(this.nTextBox1.SimpleText), textBox1.Text.Trim(), "products");
                        productsVisitorSetting1.SetProductPK(Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                        productsVisitorSetting1.SaveData();

                        // A box showing "0." is reset to "0" before it is compared with
                        // oldMinForooshPrice.
                        if (nTextBox2.SimpleText == "0.")
                        {
                            nTextBox2.Text = "0";
                        }

                        // A price history row is added only when the minimum sale price changed.
                        // For example, old 5000 and new 5500 add a row with price 5500, and an
                        // unchanged 5000 adds nothing.
                        if (oldMinForooshPrice != Convert.ToDouble(nTextBox2.SimpleText))
                        {
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.Reset();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_date = Public.Class1.GetCurrentDate();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_price = Convert.ToDouble(nTextBox2.SimpleText);
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_time = Public.Class1.GetCurrentTime();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.Insert(Public.PublicVars.publicConString);
                        }


                        // Features are deleted by productPk alone and then re-inserted from grid8,
                        // one new ProductFeatures object per row.
                        DBManagement.MainAction.PublicIUD("delete from productFeatures where productPk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                        for (int i = 0; i < grid8.Rows.Count; i++)
                        {
                            DBManagement.MainDB.ProductFeatures featureinsert = new DBManagement.MainDB.ProductFeatures();
                            featureinsert.active = 1;
                            featureinsert.arzPK = Convert.ToInt64(grid8["arz8", i].Tag);
                            featureinsert.arzPrice = Convert.ToDouble(grid8["arzPrice8", i].Value.ToString().Replace(",", ""));
                            featureinsert.featurePK = grid8["name8", i].Tag.ToString();
                            featureinsert.fpCode = PublicVars.fpCode;
                            featureinsert.minForooshPrice = Convert.ToDouble(grid8["price8", i].Value.ToString().Replace(",", ""));
                            featureinsert.productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            featureinsert.Insert(Public.PublicVars.publicConString);

                        }

                        // Deletes the rows where this product is productPK and re-inserts them
                        // from grid6. As in the new branch, a reverse row is added only when the
                        // other product has no row pointing back. A null description6 leaves the
                        // description unset.
                        DBManagement.MainAction.PublicIUD("delete from productsMoshabeh where productPK = " + Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["pk"].Value) + " and fpCode = " + PublicVars.fpCode);
                        for (int i = 0; i < grid6.Rows.Count; i++)
                        {

                            Public.DBManagement.MainDB.ProductsMoshabeh.Reset();
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid6["name6", i].Tag);

                            if (grid6["description6", i].Value != null)
                            {
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();
                            }

                            DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);

                            DBManagement.MainDB.ProductsMoshabeh.Insert(Public.PublicVars.publicConString);

                            DataTable dt2 = new DataTable();
                            dt2 = action.PublicSelectThread("select * from ProductsMoshabeh where productPK = " + grid6["name6", i].Tag + " and productMoshabehPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value, PublicVars.publicConString);

                            if (dt2.Rows.Count == 0)
                            {
                                Public.DBManagement.MainDB.ProductsMoshabeh.Reset();
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                DBManagement.MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid6["name6", i].Tag);

                                DBManagement.MainDB.ProductsMoshabeh.Insert(Public.PublicVars.publicConString);
                            }


                        }

                        this.grid3.CurrentRow = this.grid3.Rows[grid3.CurrentRow.Index];
                        grid3.CurrentColumn = grid3.Columns["depo"];

                        // The history rows are rebuilt from avaleDoreHistory. Here productPK comes
                        // from each table row's own productPK column rather than from the grid1
                        // pk.
                        DBManagement.MainAction.PublicIUD("delete from AvaleDoreQuantityHistory where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        for (int i = 0; i < avaleDoreHistory.Rows.Count; i++)
                        {
                            Public.DBManagement.MainDB.AvaleDoreQuantityHistory.Reset();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_depoPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["depoPK"]);
                            Public.DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_price = Convert.ToInt64(avaleDoreHistory.Rows[i]["price"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_description = avaleDoreHistory.Rows[i]["description"].ToString();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_productPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["productPK"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_quantity = avaleDoreHistory.Rows[i]["quantity"].ToString();
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_userPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["userPK"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_date = avaleDoreHistory.Rows[i]["date"].ToString();

                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_arzPK = Convert.ToInt64(avaleDoreHistory.Rows[i]["arzPK"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_arzPrice = Convert.ToDouble(avaleDoreHistory.Rows[i]["arzPrice"]);
                            DBManagement.MainDB.AvaleDoreQuantityHistory.AvaleDoreQuantityHistory_uniqPriceArzi = Convert.ToDouble(avaleDoreHistory.Rows[i]["uniqPriceArzi"]);


                            DBManagement.MainDB.AvaleDoreQuantityHistory.Insert(Public.PublicVars.publicConString);
                        }

                        DataTable dt3 = new DataTable();
                        // When the product has a shcoding row, every account group listed there is
                        // renamed. Each RenameCodes call gets the group's Kol, moeen and four
                        // tafsili codes plus the current code and trimmed name. With no shcoding
                        // row, this step is skipped.
                        dt3 = DBManagement.MainAction.PublicSelect("select * from shcoding where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        if (dt3.Rows.Count < 1) { }
                        else
                        {
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["forooshKol"]), Convert.ToInt64(dt3.Rows[0]["forooshmoeen"]), Convert.ToInt64(dt3.Rows[0]["forooshtafsili1"]), Convert.ToInt64(dt3.Rows[0]["forooshtafsili2"]), Convert.ToInt64(dt3.Rows[0]["forooshtafsili3"]), Convert.ToInt64(dt3.Rows[0]["forooshtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["kharidKol"]), Convert.ToInt64(dt3.Rows[0]["kharidmoeen"]), Convert.ToInt64(dt3.Rows[0]["kharidtafsili1"]), Convert.ToInt64(dt3.Rows[0]["kharidtafsili2"]), Convert.ToInt64(dt3.Rows[0]["kharidtafsili3"]), Convert.ToInt64(dt3.Rows[0]["kharidtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["bkharidKol"]), Convert.ToInt64(dt3.Rows[0]["bkharidmoeen"]), Convert.ToInt64(dt3.Rows[0]["bkharidtafsili1"]), Convert.ToInt64(dt3.Rows[0]["bkharidtafsili2"]), Convert.ToInt64(dt3.Rows[0]["bkharidtafsili3"]), Convert.ToInt64(dt3.Rows[0]["bkharidtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["bforooshKol"]), Convert.ToInt64(dt3.Rows[0]["bforooshmoeen"]), Convert.ToInt64(dt3.Rows[0]["bforooshtafsili1"]), Convert.ToInt64(dt3.Rows[0]["bforooshtafsili2"]), Convert.ToInt64(dt3.Rows[0]["bforooshtafsili3"]), Convert.ToInt64(dt3.Rows[0]["bforooshtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["tforooshKol"]), Convert.ToInt64(dt3.Rows[0]["tforooshmoeen"]), Convert.ToInt64(dt3.Rows[0]["tforooshtafsili1"]), Convert.ToInt64(dt3.Rows[0]["tforooshtafsili2"]), Convert.ToInt64(dt3.Rows[0]["tforooshtafsili3"]), Convert.ToInt64(dt3.Rows[0]["tforooshtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["tbforooshKol"]), Convert.ToInt64(dt3.Rows[0]["tbforooshmoeen"]), Convert.ToInt64(dt3.Rows[0]["tbforooshtafsili1"]), Convert.ToInt64(dt3.Rows[0]["tbforooshtafsili2"]), Convert.ToInt64(dt3.Rows[0]["tbforooshtafsili3"]), Convert.ToInt64(dt3.Rows[0]["tbforooshtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["tkharidKol"]), Convert.ToInt64(dt3.Rows[0]["tkharidmoeen"]), Convert.ToInt64(dt3.Rows[0]["tkharidtafsili1"]), Convert.ToInt64(dt3.Rows[0]["tkharidtafsili2"]), Convert.ToInt64(dt3.Rows[0]["tkharidtafsili3"]), Convert.ToInt64(dt3.Rows[0]["tkharidtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["tbkharidKol"]), Convert.ToInt64(dt3.Rows[0]["tbkharidmoeen"]), Convert.ToInt64(dt3.Rows[0]["tbkharidtafsili1"]), Convert.ToInt64(dt3.Rows[0]["tbkharidtafsili2"]), Convert.ToInt64(dt3.Rows[0]["tbkharidtafsili3"]), Convert.ToInt64(dt3.Rows[0]["tbkharidtafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["affKol"]), Convert.ToInt64(dt3.Rows[0]["affmoeen"]), Convert.ToInt64(dt3.Rows[0]["afftafsili1"]), Convert.ToInt64(dt3.Rows[0]["afftafsili2"]), Convert.ToInt64(dt3.Rows[0]["afftafsili3"]), Convert.ToInt64(dt3.Rows[0]["afftafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["afbfKol"]), Convert.ToInt64(dt3.Rows[0]["afbfmoeen"]), Convert.ToInt64(dt3.Rows[0]["afbftafsili1"]), Convert.ToInt64(dt3.Rows[0]["afbftafsili2"]), Convert.ToInt64(dt3.Rows[0]["afbftafsili3"]), Convert.ToInt64(dt3.Rows[0]["afbftafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["afkKol"]), Convert.ToInt64(dt3.Rows[0]["afkmoeen"]), Convert.ToInt64(dt3.Rows[0]["afktafsili1"]), Convert.ToInt64(dt3.Rows[0]["afktafsili2"]), Convert.ToInt64(dt3.Rows[0]["afktafsili3"]), Convert.ToInt64(dt3.Rows[0]["afktafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            Public.Class1.RenameCodes(Convert.ToInt64(dt3.Rows[0]["afbkKol"]), Convert.ToInt64(dt3.Rows[0]["afbkmoeen"]), Convert.ToInt64(dt3.Rows[0]["afbktafsili1"]), Convert.ToInt64(dt3.Rows[0]["afbktafsili2"]), Convert.ToInt64(dt3.Rows[0]["afbktafsili3"]), Convert.ToInt64(dt3.Rows[0]["afbktafsili4"]), this.nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                        }


                        // Renames the kol, moeen and tafsili1 to tafsili4 rows whose source is
                        // "products" and whose sourcepk is this product.
                        DBManagement.MainAction.PublicIUD("update kol set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update moeen set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);

                        DBManagement.MainAction.PublicIUD("update tafsili1 set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili2 set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili3 set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili4 set name = '" + EscapeSqlText(textBox1.Text.Trim()) + "' where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);

                        // Each depot's product line is removed from the opening-stock factor
                        // before the factors are created again from grid3, so a saved edit does
                        // not leave the old lines beside the new ones.
                        for (int i = 0; i < this.grid3.Rows.Count; i++)
                        {
                            CreateAvaleDoreFactor.DeleteProductFromFactor(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(this.grid3.Rows[i].Cells["depo"].Tag));
                        }

                        DataTable dt4 = new DataTable();

                        // Same small-unit lookup as in the new branch, except the fpCode filter
                        // here is on productsScale.
                        dt4 = DBManagement.MainAction.PublicSelect("select productsUnits.pk as unitPK,* from productsScale inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsScale.pk = " + combo2PK[comboBox2.SelectedIndex] + " and productsscale.fpCode = " + PublicVars.fpCode);

                        for (int i = 0; i < this.grid3.Rows.Count; i++)
                        {
                            CreateAvaleDoreFactor.CreateFactor(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(this.grid3.Rows[i].Cells["depo"].Tag), Convert.ToDouble(this.grid3.Rows[i].Cells["quantity"].Tag), Convert.ToDouble(this.grid3.Rows[i].Cells["price"].Tag), Convert.ToInt64(dt4.Rows[0]["unitPK"]), Convert.ToDouble(grid3.Rows[i].Cells["uniqpriceArzi"].Value.ToString().Replace(",", "")), Convert.ToDouble(grid3.Rows[i].Cells["arzPrice"].Value.ToString().Replace(",", "")), Convert.ToInt64(grid3.Rows[i].Cells["arz"].Tag));
                        }
                        string[] saveData = new string[3];

                        // GetPriceLastKharidArzi returns a string array. ChangeArziForooshPrice
                        // runs only when element 1 is non-empty and element 0 is non-empty and not
                        // zero. Element 1 is passed as a long and element 0 as a double, with
                        // rounding taken from RoundArzPriceStatusOnChangePrice for this fpCode.
                        saveData = Public.Class1.GetPriceLastKharidArzi(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), "1450/01/01", 0);

                        if (saveData[1] != "")
                        {
                            if (saveData[0] != "")
                            {
                                if (Convert.ToDouble(saveData[0]) != 0)
                                {
                                    publicClass.ChangeArziForooshPrice(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(saveData[1]), Convert.ToDouble(saveData[0]), true, publicClass.RoundArzPriceStatusOnChangePrice(PublicVars.fpCode));
                                }
                            }
                        }

                        Public.Class1.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Runs after both branches, whatever status held. Every price-type row for the
                // code now in nTextBox1 is deleted, and grid2 is written back.
                DBManagement.MainAction.PublicIUD("delete from ProductToPriceType where productCode = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);

                if (grid2.Rows.Count > 0)
                {
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        if (grid2["price2", i].Value != null)
                        {
                            // A price-type row is written only when price2 has a Value and its Tag
                            // is above zero. Each row gets its own code from Class1.maxNumber,
                            // called right before the insert.
                            if (Convert.ToDouble(grid2["price2", i].Tag) > 0)
                            {
                                Public.DBManagement.MainDB.ProductToPriceType.Reset();
                                DBManagement.MainDB.ProductToPriceType.ProductToPriceType_code = Public.Class1.maxNumber("code", "ProductToPriceType", PublicVars.fpCode);
                                DBManagement.MainDB.ProductToPriceType.ProductToPriceType_fpCode = PublicVars.fpCode;

                                if (grid2["price2", i].Value == null)
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_price = 0;
                                }
                                else
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_price = Convert.ToDouble(grid2["price2", i].Tag);
                                }

                                DBManagement.MainDB.ProductToPriceType.ProductToPriceType_priceTypeCode = Convert.ToInt64(grid2["code2", i].Value);
                                DBManagement.MainDB.ProductToPriceType.ProductToPriceType_productCode = Convert.ToInt64(this.nTextBox1.SimpleText);

                                // takhfifPercent comes from the cell Value and takhfifPrice from
                                // the takhfifPrice2 Tag. A null takhfifPercent2 Value sets both to
                                // 0.
                                if (grid2["takhfifPercent2", i].Value == null)
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_takhfifPercent = 0;
                                }
                                else
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_takhfifPercent = Convert.ToDouble(grid2["takhfifPercent2", i].Value);
                                }

                                if (grid2["takhfifPercent2", i].Value == null)
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_takhfifPrice = 0;
                                }
                                else
                                {
                                    DBManagement.MainDB.ProductToPriceType.ProductToPriceType_takhfifPrice = Convert.ToDouble(grid2["takhfifPrice2", i].Tag);
                                }





                                DBManagement.MainDB.ProductToPriceType.Insert(Public.PublicVars.publicConString);


                            }
                        }
                    }
                }



                // After saving, grid1 is reloaded and the label shows the saved name. Clearing
                // afterSelect and status means a second click, with neither "new" nor "edit"
                // chosen again, skips both branches.
                grid1_Refresh("");

                label7.Text = this.textBox1.Text.Trim();

                toolStripButton1.PerformClick();

                afterSelect = false;
                status = string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends the save with only its message shown.
                // Writes already done stay in the database.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// O'Neil becomes O''Neil. null is returned unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the text with the current culture, then writes it back with "R" in the invariant
        /// culture. For example, "12.5" under a culture that uses a dot becomes "12.5". Text that
        /// is not numeric throws a FormatException, which the handler's catch shows.
        /// </summary>
        private static string SqlNumber(string text)
        {
            return Convert.ToDouble(text).ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
