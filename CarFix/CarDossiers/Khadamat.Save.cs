/*
 * Saves the service shown on the form as a products row with type 2, either inserting it or
 * updating it, and keeps its per-model prices in carfixKhadamatPrice in step. The save handler
 * first applies a count limit, fills empty numeric boxes and requires a name. It then looks the
 * code up under the current fpCode: no match takes the insert path and a match takes the update
 * path, each behind its own permission check. Both paths write a UsersHistory row, call
 * submitSHCoding with the service pk and rebuild the price rows from grid3. The second handler
 * sets wichCom and opens a modal code picker over Products.
 */
using Dossiers;
using Public;
using Public.DBManagement;
using DBManagement = Public.DBManagement;
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace CarFix.CarDossiers
{
    public partial class Khadamat : Form
    {
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Only when PublicVars.hasLock is false, type 2 rows for this fpCode are counted
                // and the save stops at 16 or more. For example, with 16 existing services the
                // count is 16, so ExamVersion is shown and nothing is written, which allows at
                // most 16 services.
                if (!PublicVars.hasLock)
                {
                    DataTable nn = new DataTable();
                    nn = DBManagement.MainAction.PublicSelect("select count(pk) as co from products where type = 2 and fpCode = " + PublicVars.fpCode);
                    if (nn.Rows.Count >= 1)
                    {
                        if (Convert.ToInt64(nn.Rows[0]["co"]) >= 16)
                        {
                            ExamVersion inboxC = new ExamVersion();
                            inboxC.ShowDialog();
                            return;
                        }
                    }
                }

                // The maliat code and sale price boxes are set to "0" when empty so they are not
                // left blank when they are read further down; the name gets no default and stops
                // the save instead.
                if (nTextBox14.Text == string.Empty)
                {
                    nTextBox14.Text = "0";
                }
                if (nTextBox5.Text == string.Empty)
                {
                    nTextBox5.Text = "0";
                }
                if (textBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا نام کالا را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox1.Focus();
                    return;
                }
                // This lookup alone decides between insert and update. The code box is parsed as
                // Int64, so an empty or non-numeric code throws here and only the catch message is
                // shown, before anything is written.
                DataTable inbox = new DataTable();
                inbox = DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + PublicVars.fpCode +
                    " and  Code=" + Convert.ToInt64(nTextBox1.Text.Trim()).ToString(CultureInfo.InvariantCulture));
                if (inbox.Rows.Count < 1)
                {
                    // Inserting needs the "productsnew" right, while the update branch checks
                    // "productsEdit".
                    if (Class1.HasAccessIUD("productsnew"))
                    {
                        publicCode1.setNewNumber();

                        // The history row is inserted before the product, so if a later step
                        // throws, that history row remains without the product it describes.
                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت خدمات - " +
                            textBox1.Text.Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "carKhadamat";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                        DBManagement.MainDB.Products.Reset();
                        DBManagement.MainDB.Products.Products_code = Convert.ToInt64(nTextBox1.Text.Trim());
                        DBManagement.MainDB.Products.Products_group = groupCode;
                        // Type 2 is the same value the count limit at the top filters on, so each
                        // inserted service counts toward that limit.
                        DBManagement.MainDB.Products.Products_type = 2;
                        DBManagement.MainDB.Products.Products_name = textBox1.Text.Trim();
                        DBManagement.MainDB.Products.Products_maliatCode = Convert.ToInt64(nTextBox14.SimpleText);
                        DBManagement.MainDB.Products.Products_lastForooshTime = integerInput1.Value;
                        DBManagement.MainDB.Products.Products_FPCode = PublicVars.fpCode;
                        // The public code is built from the trimmed name with "%" appended, under
                        // the "CarfixKhadamat" key; the update path makes the same call.
                        DBManagement.MainDB.Products.Products_publicCode = publicCode1.SavePublicCode(textBox1.Text.Trim() + "%",
                            "CarfixKhadamat");
                        DBManagement.MainDB.Products.Products_sahmSherkat = Convert.ToDouble(nTextBox2.SimpleText);
                        // The first brand row found for this fpCode supplies brandPK. With no
                        // brand rows the field stays as Reset left it.
                        DataTable brandT = new DataTable();
                        brandT = DBManagement.MainAction.PublicSelect("select * from brand where fpCode = " + PublicVars.fpCode);
                        if (brandT.Rows.Count >= 1)
                        {
                            DBManagement.MainDB.Products.Products_brandPK = Convert.ToInt64(brandT.Rows[0]["pk"]);
                        }
                        DBManagement.MainDB.Products.Products_sahmPeymankar = Convert.ToDouble(nTextBox3.SimpleText);
                        // Checked maps to 1 and unchecked to 2, the same mapping the update path
                        // builds in isG.
                        if (checkBox1.Checked)
                        {
                            DBManagement.MainDB.Products.Products_isGuarantee = 1;
                        }
                        else
                        {
                            DBManagement.MainDB.Products.Products_isGuarantee = 2;
                        }
                        DBManagement.MainDB.Products.Products_salePrice = Convert.ToDouble(nTextBox5.SimpleText);
                        // The per-model prices for the new service are linked to the pk its
                        // insert returns.
                        long khedmatPK = DBManagement.MainDB.Products.Insert(PublicVars.publicConString);
                        submitSHCoding(khedmatPK, PublicVars.fpCode);

                        // A grid row is saved only when its price cell has a non-empty Value and
                        // its Tag converts to a number above 0. The stored price is taken from
                        // Tag, not from the shown Value. A null Tag converts to 0 and the row is
                        // skipped; a Tag of 150000 inserts one row with modelPK from the pk3 cell.
                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {
                            if (grid3["price", i].Value != null)
                            {
                                if (grid3["price", i].Value.ToString() != string.Empty)
                                {
                                    if (Convert.ToDouble(grid3["price", i].Tag) > 0)
                                    {
                                        DBManagement.MainDB.CarfixKhadamatPrice.Reset();
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_fpCode = PublicVars.fpCode;
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_khedmatPK = khedmatPK;
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_price = Convert.ToDouble(grid3["price", i].Tag);
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_modelPK = Convert.ToInt64(grid3["pk3", i].Value);
                                        DBManagement.MainDB.CarfixKhadamatPrice.Insert(PublicVars.publicConString);
                                    }
                                }
                            }
                        }
                        // This message is shown only after the product, history and price inserts
                        // have all returned without throwing.
                        Class1.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    if (Class1.HasAccessIUD("productsEdit"))
                    {
                        // g and isG hold the values that are built into the update statement
                        // below.
                        long g = 0;
                        if (afterSelect)
                        {
                            g = groupCode;
                        }
                        else
                        {
                            g = groupCode;
                        }
                        int isG = 0;
                        if (checkBox1.Checked)
                        {
                            isG = 1;
                        }
                        else
                        {
                            isG = 2;
                        }

                        // The edit history row is written before the update, so a failing update
                        // still leaves this row behind.
                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح خدمات - " +
                            textBox1.Text.Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "carKhadamat";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);


                        // Every number goes into the SQL text through InvariantCulture, and
                        // doubles use "R" so they round-trip. For example, 12.5 becomes "12.5"
                        // rather than "12,5" under a culture with a comma separator, which would
                        // break the statement.
                        string maliatCodeValue = Convert.ToInt64(nTextBox14.SimpleText).ToString(CultureInfo.InvariantCulture);
                        string sahmSherkatValue = Convert.ToDouble(nTextBox2.SimpleText).ToString("R", CultureInfo.InvariantCulture);
                        string sahmPeymankarValue = Convert.ToDouble(nTextBox3.SimpleText).ToString("R", CultureInfo.InvariantCulture);
                        string salePriceValue = Convert.ToDouble(nTextBox5.SimpleText).ToString("R", CultureInfo.InvariantCulture);
                        string codeValue = Convert.ToInt64(nTextBox1.Text.Trim()).ToString(CultureInfo.InvariantCulture);

                        // Single quotes in the name are doubled so the name stays one SQL string
                        // literal. The row is matched by fpCode and code, the same key the lookup
                        // used, so the pk read from inbox below belongs to this row.
                        DBManagement.MainAction.PublicIUD("update products set name ='" + textBox1.Text.Trim().Replace("'", "''") + "',maliatCode = " + maliatCodeValue +
                            ",[group] = " + g + ",lastForooshTime = " + integerInput1.Value +
                            ",publicCode = " +
                            publicCode1.SavePublicCode(textBox1.Text.Trim() + "%", "CarfixKhadamat") +
                            " ,sahmSherkat = " + sahmSherkatValue + ",sahmPeymankar = " + sahmPeymankarValue + ",isGuarantee = " + isG +
                            ", salePrice = " +
                            salePriceValue +
                            " where fpCode = " + PublicVars.fpCode + " and code = " + codeValue);
                        // The pk comes from the first row of the earlier lookup, since the update
                        // statement itself returns no pk.
                        submitSHCoding(Convert.ToInt64(inbox.Rows[0]["pk"]), PublicVars.fpCode);

                        // A price history row is added only when the sale price differs from
                        // oldPrice. The product pk is taken from the row found by code above.
                        if (oldPrice != Convert.ToDouble(nTextBox5.SimpleText))
                        {
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.Reset();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_date = Class1.GetCurrentDate();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_fpCode = PublicVars.fpCode;
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_price = Convert.ToDouble(nTextBox5.SimpleText);
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_productPK =
                                Convert.ToInt64(inbox.Rows[0]["pk"]);
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.ProductsMinForooshPriceHistory_time = Class1.GetCurrentTime();
                            DBManagement.MainDB.ProductsMinForooshPriceHistory.Insert(PublicVars.publicConString);
                        }


                        // All price rows for this service are deleted first and then rebuilt from
                        // grid3 with the same filter as the insert path. A model cleared in the
                        // grid therefore loses its price, and a grid with no positive Tag leaves
                        // the service with no price rows at all.
                        DBManagement.MainAction.PublicIUD("delete from carfixKhadamatPrice where khedmatpk = " + Convert.ToInt64(inbox.Rows[0]["pk"]).ToString(CultureInfo.InvariantCulture) +
                            " and fpCode = " + PublicVars.fpCode);
                        for (int i = 0; i < grid3.Rows.Count; i++)
                        {
                            if (grid3["price", i].Value != null)
                            {
                                if (grid3["price", i].Value.ToString() != string.Empty)
                                {

                                    if (Convert.ToDouble(grid3["price", i].Tag) > 0)
                                    {
                                        DBManagement.MainDB.CarfixKhadamatPrice.Reset();
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_fpCode = PublicVars.fpCode;
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_khedmatPK = Convert.ToInt64(inbox.Rows[0]["pk"]);
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_price = Convert.ToDouble(grid3["price", i].Tag);
                                        DBManagement.MainDB.CarfixKhadamatPrice.CarfixKhadamatPrice_modelPK = Convert.ToInt64(grid3["pk3", i].Value);
                                        DBManagement.MainDB.CarfixKhadamatPrice.Insert(PublicVars.publicConString);
                                    }
                                }
                            }
                        }

                        Class1.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                // This runs after either branch, including a denied permission, but not after the
                // early returns for the limit or the missing name. Those returns leave afterSelect
                // and status unchanged.
                grid1_Refresh();
                afterSelect = false;
                status = string.Empty;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// wichCom is set to "foroosh" before the modal CodesSelect dialog over "Products" is
        /// shown. Nothing is read back from the dialog in this method after it closes.
        /// </summary>
        private void buttonX1_Click_1(object sender, EventArgs e)
        {
            wichCom = "foroosh";
            CodesSelect tempBank = new CodesSelect("Products");
            tempBank.ShowDialog();
        }
    }
}
