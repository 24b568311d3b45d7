/*
 * Saves one products row of type 4 for the current fpCode from this form, inserting it when status
 * is "new" and updating it when status is "edit". The checks run first: the row limit when there
 * is no lock, the duplicate code, the optional duplicate name, and the required name and scale.
 * Any check that fails returns before the database is touched. The two branches share the form
 * fields status, oldCode, firstName, groupCode, afterSelect, oldMinForooshPrice and combo2PK, and
 * each MainDB table object is used as Reset, then its fields are set, then Insert. The price-type
 * rows for the code in nTextBox1 are rebuilt between the two branches, and the end of the handler
 * clears status and afterSelect.
 */
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Telerik.WinControls.UI;
using Public;
using Public.DBManagement;
using Sandoq;
using MainForm;
using Dossiers.Contacts;
using Dossiers;
using NumericTextBox;
using WindowsFormsControlLibrary1;
namespace Dossiers.Product
{
    public partial class Khadamat : Form
    {
        /// <summary>
        /// Click handler for the save button; all its work sits inside one try block, so an
        /// exception at any step ends the handler and shows the exception message.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                // When PublicVars.hasLock is false, type 4 rows for this fpCode are capped. The
                // query counts them, and at 16 or more the ExamVersion dialog opens and the
                // handler returns before any write. For example, 16 existing rows stop the save,
                // while 15 let it continue.
                if (PublicVars.hasLock == false)
                {
                    DataTable dtCount = new DataTable();
                    dtCount = MainAction.PublicSelect("select count(pk) as co from products where type = 4 and fpCode = "+PublicVars.fpCode);
                    // With no result row the cap is treated as passed; only the first row's "co"
                    // column is read.
                    if (dtCount.Rows.Count < 1) { }
                    else
                    {
                        if (Convert.ToInt64(dtCount.Rows[0]["co"]) >= 16)
                        {
                            ExamVersion ex = new ExamVersion();
                            ex.ShowDialog();
                            return;
                        }
                    }
                }
                // The guard is needed because indexing row 0 of an empty grid6 would throw.
                if(grid6.Rows.Count > 0)
                {
                    grid6.CurrentCell = grid6["barcode6", 0];
                }
                // This instance exists only for the PublicSelectThread calls that check reverse
                // links in both branches.
                MainAction action = new MainAction();
                radGridView3.Visible = false;
                // If no currency is selected but the list has items, the first item becomes the
                // selection, so currencyPK is read from its Tag. With an empty list currencyPK
                // stays 0.
                if (radDropDownList1.SelectedIndex == -1)
                {
                    if (radDropDownList1.Items.Count > 0)
                        radDropDownList1.SelectedIndex = 0;
                }
                // An empty nTextBox14 is set to "0" before its value is converted to a long for
                // maliatCode in both branches.
                if(nTextBox14.Text == String.Empty){
                    nTextBox14.Text = "0";
                }
                long currencyPK = 0;
                double minPriceArz = 0;
                if (radDropDownList1.SelectedIndex != -1)
                    currencyPK = Convert.ToInt64(radDropDownList1.SelectedItem.Tag);
                // The minimum foreign-currency price is parsed with the invariant culture. Any
                // parse failure, such as empty or non-numeric text, gives 0 instead of aborting
                // the save.
                try
                {
                    minPriceArz = Convert.ToDouble(nTextBox10.SimpleText, CultureInfo.InvariantCulture);
                }
                catch
                {
                    minPriceArz = 0;
                }

                // This runs before the visitor-setting control's SaveData call in either branch.
                productsVisitorSetting1.SetToNoPoorsantIfNothingChecked();

                DataTable dt = new DataTable();
                // In edit mode the code is checked only when it differs from oldCode, so the
                // record's own row is not counted as a duplicate. For example, with oldCode 12 and
                // 15 typed while 15 already exists, a message is shown, focus returns to the code
                // box and nothing is written.
                if (status.Equals("edit"))
                {
                    if (Convert.ToInt64(nTextBox1.SimpleText) != oldCode)
                    {
                        dt = MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and type = 4 and fpcode = " + PublicVars.fpCode);
                        if (dt.Rows.Count > 0)
                        {
                            MessageBox.Show("این کد قبلا تعریف شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            nTextBox1.Focus();
                            return;
                        }
                    }
                }
                mfGroupCode.Clear();

                // The duplicate-name check runs only when tekrariProduct in settingkharidForoosh
                // is "1"; a missing settings row or any other value skips it. The trimmed name is
                // matched with single quotes doubled for the SQL literal.
                dt = MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1) { }
                else
                {
                    if (dt.Rows[0]["tekrariProduct"].ToString() == "1")
                    {
                        DataTable dt1 = new DataTable();
                        dt1 = MainAction.PublicSelect("select name from products where name  = '" + textBox1.Text.Trim().Replace("'", "''") + "' and type = 4 and fpCode = " + PublicVars.fpCode);
                        if (dt1.Rows.Count < 1) { }
                        else
                        {
                            // In edit mode the prompt appears only if the name changed from
                            // firstName, compared case-insensitively. A firstName of "Repair" and
                            // a typed "repair" give no prompt. Answering No to the prompt returns
                            // without writing.
                            if (status.Equals("edit"))
                            {
                                if (firstName.ToLower() != textBox1.Text.Trim().ToLower())
                                {
                                    if (MessageBox.Show("این خدمت قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes) { }
                                    else return;
                                }
                            }
                            else
                            {
                                // In new mode any existing row with the same name triggers the
                                // prompt, and answering No returns.
                                if (MessageBox.Show("این خدمت قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes) { }
                                else return;
                            }
                        }
                    }
                }

                // An empty name stops the save. Because this check runs after the name query
                // above, an empty name is still looked up first.
                if (textBox1.Text == String.Empty)
                {
                    MessageBox.Show("لطفا نام خدمت را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox1.Focus();
                    return;
                }
                // A scale must be chosen, because the selected index is used below to read
                // combo2PK. An index of -1 would fail there.
                if (comboBox2.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا واحد سنجش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    comboBox2.Focus();
                    return;
                }
                // An empty minimum price and an empty last-sale-time input are both defaulted to 0
                // before they are stored.
                if (nTextBox2.Text == String.Empty)
                {
                    nTextBox2.Text = "0";
                }
                if (integerInput1.Text == String.Empty)
                {
                    integerInput1.Value = 0;
                }
                if (status.Equals("new"))
                {
                    // A user without the "khadamatNew" permission gets a message and nothing from
                    // this branch is written. The price-type step after this branch still
                    // runs.
                    if (Class1.HasAccessIUD("khadamatNew"))
                    {
                        // If the typed code already exists, the box is replaced with the value of
                        // Class1.maxNumber. Either way, the code actually inserted is the
                        // maxNumber value read at newCode below.
                        DataTable dtControlCode = new DataTable();
                        dtControlCode = MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and type = 4 and fpCode = " + PublicVars.fpCode);
                        if (dtControlCode.Rows.Count < 1) { }
                        else
                            nTextBox1.Text = (Class1.maxNumber("Code", "products", PublicVars.fpCode)).ToString();
                        // setNewNumber is called before SavePublicCode is used to fill publicCode
                        // on the new row.
                        publicCode1.setNewNumber();
                        // The history description is built from the box before newCode is written
                        // into it. The logged code is therefore the typed or replaced value, which
                        // can differ from the inserted code.
                        MainDB.UsersHistory.Reset();
                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        MainDB.UsersHistory.UsersHistory_description = "ایجاد خدمت " + nTextBox1.SimpleText + "-" + textBox1.Text.Trim() ;
                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "khadamat";
                        MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        string barcode = string.Empty;

                        // Barcodes from grid5 are joined with "%" in row order. Rows "111", "222"
                        // and "333" give "111%222%333", and an empty grid5 gives an empty string.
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

                        // The inserted row's code, and what the box shows afterwards, is this
                        // maxNumber value.
                        long newCode = Class1.maxNumber("code", "products", PublicVars.fpCode);
                        nTextBox1.Text = newCode.ToString();

                        MainDB.Products.Reset();
                        MainDB.Products.Products_code = newCode;
                        MainDB.Products.Products_group = groupCode;
                        MainDB.Products.Products_name = textBox1.Text.Trim();
                        MainDB.Products.Products_serialNo = textBox2.Text.Trim();
                        // combo2PK must line up with comboBox2's items, since the scale key is
                        // read at the same index.
                        MainDB.Products.Products_scale = Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]);
                        MainDB.Products.Products_FPCode = PublicVars.fpCode;
                        MainDB.Products.Products_description = textBox5.Text.Trim();
                        MainDB.Products.Products_barCode = barcode;
                        MainDB.Products.Products_lastForooshTime = (long)integerInput1.Value;
                        // The public code is derived from the trimmed name and serial number
                        // joined by "%".
                        MainDB.Products.Products_publicCode = publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox2.Text.Trim(), "products");
                        MainDB.Products.Products_arzPK = currencyPK;
                        MainDB.Products.Products_afMaliat = Convert.ToDouble(nTextBox12.SimpleText);
                        MainDB.Products.Products_afAvarez = Convert.ToDouble(nTextBox13.SimpleText);
                        MainDB.Products.Products_minForooshPriceArz = minPriceArz;
                        MainDB.Products.Products_maliatCode = Convert.ToInt64(nTextBox14.SimpleText);

                        // isGuarantee and af store 1 for checked and 2 for unchecked, while
                        // canSaveZeroPrice stores 1 or 0. A checked checkBox1 with an unchecked
                        // checkBox3 gives isGuarantee 1 and canSaveZeroPrice 0.
                        if (checkBox1.Checked)
                            MainDB.Products.Products_isGuarantee = 1;
                        else
                            MainDB.Products.Products_isGuarantee = 2;
                        if (checkBox2.Checked)
                            MainDB.Products.Products_af = 1;
                        else
                            MainDB.Products.Products_af = 2;
                        if (checkBox3.Checked)
                            MainDB.Products.Products_canSaveZeroPrice = 1;
                        else
                            MainDB.Products.Products_canSaveZeroPrice = 0;
                        // Type 4 is the value that every query in this handler filters products
                        // on.
                        MainDB.Products.Products_type = 4;
                        MainDB.Products.Products_minForooshPrice = Convert.ToDouble(nTextBox2.SimpleText);
                        // xPK is the pk the insert returns. Visitor settings and similar-item
                        // links both use it.
                        long xPK = MainDB.Products.Insert(PublicVars.publicConString);
                        // SubmitSHCoding receives the new row's pk and code together with the
                        // trimmed name and the source "khadamat".
                        Products.SubmitSHCoding(xPK, newCode, textBox1.Text.Trim(), "khadamat");

                        // SetProductPK must come before SaveData so that the saved settings are
                        // tied to the new row's pk.
                        productsVisitorSetting1.SetProductPK(xPK);
                        productsVisitorSetting1.SaveData();


                        // Each grid6 row adds a link from the new product to that row's product,
                        // whose pk is kept in the name6 cell's Tag. If no reverse link exists, one
                        // is added with the same description. For a new pk 50 and Tag 7, the row
                        // (50,7) is inserted, and (7,50) is inserted too when absent.
                        for (int i = 0; i < grid6.Rows.Count; i++)
                        {
                            MainDB.ProductsMoshabeh.Reset();
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid6["name6", i].Tag);
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = xPK;
                            // A null description cell leaves the description as it is after Reset.
                            if (grid6["description6", i].Value != null)
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();
                            MainDB.ProductsMoshabeh.Insert(PublicVars.publicConString);

                            DataTable dt6 = new DataTable();

                            // The reverse-link lookup goes through the action instance and
                            // PublicSelectThread with the shared connection string.
                            dt6 = action.PublicSelectThread("select * from ProductsMoshabeh where productPK = " + grid6["name6", i].Tag + " and productMoshabehPK = " + xPK, PublicVars.publicConString);

                            if (dt6.Rows.Count == 0)
                            {
                                MainDB.ProductsMoshabeh.Reset();
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = xPK;
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid6["name6", i].Tag);
                                if (grid6["description6", i].Value != null)
                                    MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();
                                MainDB.ProductsMoshabeh.Insert(PublicVars.publicConString);
                            }
                        }

                        // The confirmation shows newCode, which is the code that was inserted.
                        MessageBox.Show("خدمت با شماره " + newCode + " ثبت شد ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // radGridView1 is hidden after the new branch whether or not the permission
                    // check passed.
                    radGridView1.Visible = false;
                }
                // Price-type rows are keyed by the product code in nTextBox1, not by pk. Every row
                // for this code and fpCode is deleted, then one row is inserted for each grid2
                // line whose price2 Value is not null and whose Tag is above 0. In new mode the
                // box already holds newCode; with an empty status this step still runs.
                MainAction.PublicIUD("delete from ProductToPriceType where productCode = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                if (grid2.Rows.Count > 0)
                {
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        if (grid2["price2", i].Value != null)
                        {
                            // A price Tag of "0" skips the line, while "1500" inserts a row with
                            // price 1500.
                            if (Convert.ToDouble(grid2["price2", i].Tag) > 0)
                            {
                                MainDB.ProductToPriceType.Reset();
                                // Each inserted row gets its own code from maxNumber over
                                // ProductToPriceType, with one call per inserted row.
                                MainDB.ProductToPriceType.ProductToPriceType_code = Class1.maxNumber("code", "ProductToPriceType", PublicVars.fpCode);
                                MainDB.ProductToPriceType.ProductToPriceType_fpCode = PublicVars.fpCode;
                                if (grid2["price2", i].Value == null)
                                    MainDB.ProductToPriceType.ProductToPriceType_price = 0;
                                else
                                    MainDB.ProductToPriceType.ProductToPriceType_price = Convert.ToDouble(grid2["price2", i].Tag);
                                // The price type comes from the code2 cell's Value, and the
                                // product code from nTextBox1, which in edit mode may be a newly
                                // typed code.
                                MainDB.ProductToPriceType.ProductToPriceType_priceTypeCode = Convert.ToInt64(grid2["code2", i].Value);
                                MainDB.ProductToPriceType.ProductToPriceType_productCode = Convert.ToInt64(nTextBox1.SimpleText);


                                // The discount percent comes from the takhfifPercent2 Value and
                                // the discount amount from the takhfifPrice2 Tag. Both are stored
                                // as 0 when the takhfifPercent2 cell is null.
                                if (grid2["takhfifPercent2", i].Value == null)
                                    MainDB.ProductToPriceType.ProductToPriceType_takhfifPercent = 0;
                                else
                                    MainDB.ProductToPriceType.ProductToPriceType_takhfifPercent = Convert.ToDouble(grid2["takhfifPercent2", i].Value);


                                if (grid2["takhfifPercent2", i].Value == null)
                                    MainDB.ProductToPriceType.ProductToPriceType_takhfifPrice = 0;
                                else
                                    MainDB.ProductToPriceType.ProductToPriceType_takhfifPrice = Convert.ToDouble(grid2["takhfifPrice2", i].Tag);

                                MainDB.ProductToPriceType.Insert(PublicVars.publicConString);
                            }
                        }
                    }
                }
                //Update START
                if (status.Equals("edit"))
                {
                    // Without the khadamatEdit permission only a message is shown, yet the
                    // price-type rows above have already been rewritten.
                    if (Class1.HasAccessIUD("khadamatEdit"))
                    {
                        long newGroupCode = 0;
                        // If afterSelect is true, groupCode is used as it stands; otherwise
                        // CallRecursive1 runs over treeView1 before groupCode is read.
                        if (afterSelect == true)
                        {
                            newGroupCode = groupCode;
                        }
                        else
                        {
                            CallRecursive1(treeView1);
                            newGroupCode = groupCode;
                        }
                        // af follows checkBox1 and is written to isGuarantee, while af1 follows
                        // checkBox2 and is written to the af column, both using 1 for checked and
                        // 2 for unchecked.
                        int af = 0;
                        if (checkBox1.Checked)
                            af = 1;
                        else
                            af = 2;
                        int af1 = 0;
                        if (checkBox2.Checked)
                            af1 = 1;
                        else
                            af1 = 2;
                        int canSaveZeroPrice = 0;
                        if (checkBox3.Checked)
                            canSaveZeroPrice = 1;
                        else
                            canSaveZeroPrice = 0;
                        // The barcodes are joined with "%" the same way as in the new branch, so
                        // the stored format stays the same for both paths.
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

                        MainDB.UsersHistory.Reset();
                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        // When the trimmed name equals firstName exactly, including case, the
                        // history row logs the code and name. Otherwise it records both the old
                        // and the new name.
                        if (firstName == textBox1.Text.Trim())
                            MainDB.UsersHistory.UsersHistory_description = "اصلاح خدمت " + nTextBox1.SimpleText + "-" + textBox1.Text.Trim();
                        else
                            MainDB.UsersHistory.UsersHistory_description = "اصلاح خدمت " + nTextBox1.SimpleText + "|نام قدیم : " + firstName + " |نام جدید : " + textBox1.Text.Trim();
                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "khadamat";
                        MainDB.UsersHistory.Insert(PublicVars.publicConString);

                        // The row is updated by fpCode and by the pk in grid1's current row. That
                        // row is also used for every later step of this branch, so grid1's current
                        // cell must stay on the edited record. Text values have quotes doubled,
                        // and doubles are formatted with the invariant culture, so 12.5 appears as
                        // "12.5" and never "12,5" in the SQL.
                        MainAction.PublicIUD("update products set code = " + Convert.ToInt64(nTextBox1.SimpleText) + ",name ='" + textBox1.Text.Trim().Replace("'", "''") + "',serialNo = '" + textBox2.Text.Trim().Replace("'", "''") + "',scale = " + Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]) + ",[group] = " + newGroupCode + ",publicCode = " + publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox2.Text.Trim(), "products") + ",af =  " + af1 + " ,barcode = '" + barcode.Replace("'", "''") + "',maliatCode = " + Convert.ToInt64(nTextBox14.SimpleText) + ",afMaliat = " + Convert.ToDouble(nTextBox12.SimpleText).ToString(CultureInfo.InvariantCulture) + ",afAvarez = " + Convert.ToDouble(nTextBox13.SimpleText).ToString(CultureInfo.InvariantCulture) + ",arzPK = " + currencyPK + ",minForooshPriceArz = " + minPriceArz.ToString(CultureInfo.InvariantCulture) + ",canSaveZeroPrice = " + canSaveZeroPrice + " , lastForooshTime = " + integerInput1.Value + " ,minforooshPrice = " + Convert.ToDouble(nTextBox2.SimpleText).ToString(CultureInfo.InvariantCulture) + ", description = '" + textBox5.Text.Trim().Replace("'", "''") + "',isGuarantee = " + af + " where fpCode = " + PublicVars.fpCode + " and pk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + "");
                        // SubmitSHCoding receives the existing pk with the possibly changed code
                        // and name.
                        Products.SubmitSHCoding(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "khadamat");

                        // SetProductPK is again called before SaveData so that the settings go to
                        // the edited row.
                        productsVisitorSetting1.SetProductPK(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value));
                        productsVisitorSetting1.SaveData();

                        // A box whose SimpleText is "0." has its Text set to "0" before the price
                        // is compared and stored.
                        if (nTextBox2.SimpleText == "0.")
                        {
                            nTextBox2.Text = "0";
                        }
                        // A price-history row is added only when the minimum price differs from
                        // oldMinForooshPrice. With an old value of 1000 and a new one of 1200, a
                        // row with 1200 is inserted, while equal values add nothing.
                        if (oldMinForooshPrice != Convert.ToDouble(nTextBox2.SimpleText))
                        {
                            MainDB.ProductsMinForooshPriceHistory.Reset();
                            MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_date = Class1.GetCurrentDate();
                            MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_fpCode = PublicVars.fpCode;
                            MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_price = Convert.ToDouble(nTextBox2.SimpleText);
                            MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_time = Class1.GetCurrentTime();
                            MainDB.ProductsMinForooshPriceHistory.Insert(PublicVars.publicConString);
                        }
                       


                       

                        // Only the links whose productPK is this row are deleted and rebuilt from
                        // grid6. Links from other products to this one are not deleted; they are
                        // added only when missing.
                        MainAction.PublicIUD("delete from productsMoshabeh where productPK = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value) + " and fpCode = " + PublicVars.fpCode);

                        for (int i = 0; i < grid6.Rows.Count; i++)
                        {
                            MainDB.ProductsMoshabeh.Reset();
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid6["name6", i].Tag);
                            if (grid6["description6", i].Value != null)
                            {
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_description = grid6["description6", i].Value.ToString();
                            }
                            MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            MainDB.ProductsMoshabeh.Insert(PublicVars.publicConString);

                            DataTable dt6 = new DataTable();

                            // Unlike the new branch, a missing reverse link is inserted here
                            // without a description.
                            dt6 = action.PublicSelectThread("select * from ProductsMoshabeh where productPK = " + grid6["name6", i].Tag + " and productMoshabehPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value, PublicVars.publicConString);

                            if (dt6.Rows.Count == 0)
                            {
                                MainDB.ProductsMoshabeh.Reset();
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_fpCode = PublicVars.fpCode;
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_productMoshabehPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                MainDB.ProductsMoshabeh.ProductsMoshabeh_productPK = Convert.ToInt64(grid6["name6", i].Tag);
                                MainDB.ProductsMoshabeh.Insert(PublicVars.publicConString);
                            }
                        }



                        // When a shcoding row exists for this pk, only its first row is used.
                        // RenameCodes is called for each of its twelve column groups, each with
                        // its Kol, Moeen and Tafsili1 to Tafsili4 values plus the trimmed code and
                        // name. With no shcoding row, this step is skipped.
                        DataTable dtCoding = new DataTable();
                        dtCoding = MainAction.PublicSelect("select * from shcoding where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        if (dtCoding.Rows.Count < 1) { }
                        else
                        {
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["forooshKol"]), Convert.ToInt64(dtCoding.Rows[0]["forooshMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["forooshTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["forooshTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["forooshTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["forooshTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["kharidKol"]), Convert.ToInt64(dtCoding.Rows[0]["kharidMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["kharidTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["kharidTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["kharidTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["kharidTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["bKharidKol"]), Convert.ToInt64(dtCoding.Rows[0]["bKharidMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["bKharidTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["bKharidTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["bKharidTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["bKharidTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["bForooshKol"]), Convert.ToInt64(dtCoding.Rows[0]["bForooshMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["bForooshTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["bForooshTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["bForooshTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["bForooshTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["tForooshKol"]), Convert.ToInt64(dtCoding.Rows[0]["tForooshMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["tForooshTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["tForooshTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["tForooshTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["tForooshTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["tbForooshKol"]), Convert.ToInt64(dtCoding.Rows[0]["tbForooshMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["tbForooshTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["tbForooshTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["tbForooshTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["tbForooshTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["tKharidKol"]), Convert.ToInt64(dtCoding.Rows[0]["tKharidMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["tKharidTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["tKharidTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["tKharidTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["tKharidTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["tbKharidKol"]), Convert.ToInt64(dtCoding.Rows[0]["tbKharidMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["tbKharidTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["tbKharidTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["tbKharidTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["tbKharidTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["affKol"]), Convert.ToInt64(dtCoding.Rows[0]["affMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["affTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["affTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["affTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["affTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["afbfKol"]), Convert.ToInt64(dtCoding.Rows[0]["afbfMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["afbfTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["afbfTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["afbfTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["afbfTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["afkKol"]), Convert.ToInt64(dtCoding.Rows[0]["afkMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["afkTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["afkTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["afkTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["afkTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                            Class1.RenameCodes(Convert.ToInt64(dtCoding.Rows[0]["afbkKol"]), Convert.ToInt64(dtCoding.Rows[0]["afbkMoeen"]), Convert.ToInt64(dtCoding.Rows[0]["afbkTafsili1"]), Convert.ToInt64(dtCoding.Rows[0]["afbkTafsili2"]), Convert.ToInt64(dtCoding.Rows[0]["afbkTafsili3"]), Convert.ToInt64(dtCoding.Rows[0]["afbkTafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                        }

                        // The kol, moeen and tafsili1 to tafsili4 rows with source 'khadamat' and
                        // sourcePK equal to this pk take the new name.
                        MainAction.PublicIUD("update kol set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        MainAction.PublicIUD("update moeen set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        MainAction.PublicIUD("update tafsili1 set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        MainAction.PublicIUD("update tafsili2 set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        MainAction.PublicIUD("update tafsili3 set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                        MainAction.PublicIUD("update tafsili4 set name = '" + textBox1.Text.Trim().Replace("'", "''") + "' where source = 'khadamat' and sourcePK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);

                        Class1.SuccessMessage();
                        // PerformClick raises toolStripButton1's Click event once the edit has
                        // been saved.
                        toolStripButton1.PerformClick();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                //Update END

                grid1_Refresh("");
                // This runs after either branch, and also after a denied permission. Clearing
                // status means that a later click without setting it again runs neither branch but
                // still rebuilds the price-type rows.
                label7.Text = textBox1.Text.Trim();
                afterSelect = false;
                status = String.Empty;
            }
            catch (Exception err)
            {
                // Only the exception message is shown; rows written before the failure are not
                // undone by this handler.
                MessageBox.Show(err.Message);
            }

        }

    }
}
