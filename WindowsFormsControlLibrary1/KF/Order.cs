/*
 * Builds a sales order in the grid grid1 and stores it as one factorHeader row of type "order"
 * plus one factorBody row per line, and also lets the user reorder, search, delete and send the
 * order for approval. Fields shared across the handlers decide what a save does. status picks the
 * insert path ("new") or the update path ("edit"), orderPK names the saved header, and
 * deletedRowsPK collects pks of saved lines the user removed so the next save deletes them. Most
 * amounts and unit quantities are read from cell Tag, while ids, quantity and a few other fields
 * come from cell Value, so whatever fills the grid must set both before a save.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Public;
using Public.DBManagement;
using UserManagement;
using Customization;
using DBManagement = Public.DBManagement;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class Order : UserControl
    {
        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each single quote, so
        /// it's becomes it''s; a null value becomes an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Writes a value as a decimal in the invariant culture, so the text always uses '.' as
        /// separator: 1234.5 gives "1234.5" whatever the machine culture is. Convert.ToDecimal
        /// returns 0 for null and throws FormatException for non-numeric text, which the catch in
        /// buttonX1_Click shows in a message box.
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Puts the form back to an empty new order: status "new", no lines, no description and an
        /// empty total. orderPK and deletedRowsPK are not touched here, so approval and the
        /// StartGetInfo call after a save still get the order just saved.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            grid1.Rows.Clear();
            textBox1.Text = string.Empty;
            orderCode = 0;
            totalPriceLbl.Tag = string.Empty;
            totalPriceLbl.Text = string.Empty;
            grid1.Focus();
        }

        /// <summary>
        /// Saves the grid as an order. It reads two percent values for fpCode1 from table af and
        /// stops with a message if there is no customer or no row. It then takes the "new" or
        /// "edit" path according to status. Any exception from a conversion or database call ends
        /// the save at that point and its message is shown.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {

                double part1 = 0;
                double part2 = 0;

                DataTable dt = new DataTable();
                // part1 and part2 come from the first matching af row and are copied onto every
                // inserted line; when no row matches fpCode1, both stay 0.
                dt = MainAction.PublicSelect("select * from af where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    part1 = 0;
                    part2 = 0;
                }
                else
                {
                    part1 = Convert.ToDouble(dt.Rows[0]["part1"]);
                    part2 = Convert.ToDouble(dt.Rows[0]["part2"]);
                }

                // customerPK1 of 0 means no customer has been chosen, so nothing is written.
                if (customerPK1 == 0)
                {
                    MessageBox.Show("مشتری مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                if (grid1.Rows.Count < 1)
                {
                    MessageBox.Show("هیچ خطی برای ثبت وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // for new
                if (status == "new")
                {
                    // The loop below leaves out the last grid row, so lines are written only when
                    // there are at least two rows. With a single row, no history, header or line
                    // is written and the flow goes straight to the success message.
                    if (grid1.Rows.Count > 1)
                    {
                        // The number from Class1.maxNumberFactor for "order" and fpCode1 goes into
                        // the history text and into FACTORHEADER_code; the header's pk is the
                        // separate value that Insert returns.
                        long factorCode = Class1.maxNumberFactor("order", fpCode1);
                        // The history entry is written before the header, so it stays even if the
                        // header insert or a line insert throws afterwards.
                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد سفارش فروش جدید به شماره " + factorCode + " | مشتری : " + Class1.GetCustomerName(customerPK1) + " | تاریخ : " + Class1.GetCurrentDate() + " " + Class1.GetCurrentTime() + " | " + textBox1.Text.Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = fpCode1;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "ordernew";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);


                        DBManagement.MainDB.FactorHeader.Reset();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_code = factorCode;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_createdDate = Class1.GetCurrentDate();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = customerPK1;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_date = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_description = textBox1.Text.Trim();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "order";
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = fpCode1;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_time = Class1.GetCurrentTime();
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = PublicVars.userPK;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_exPK = exPK;
                        DBManagement.MainDB.FactorHeader.FACTORHEADER_exType = exType;
                        // The new header's pk is the one its own insert returns, so the lines hang
                        // off this header even when another user saves one at the same time.
                        long factorHeaderCode = DBManagement.MainDB.FactorHeader.Insert(PublicVars.publicConString);


                        // Each row except the last becomes one FactorBody row. FactorBody is reset
                        // for every row so that no field carries over from the previous line.
                        for (int i = 0; i < grid1.Rows.Count - 1; i++)
                        {

                            // An empty uniqPrice2 is set to "0" in both Tag and Value, because the
                            // save reads Tag and the ToString check on the next step would throw
                            // on a null Value.
                            if (grid1["uniqPrice2", i].Value == null)
                            {
                                grid1["uniqPrice2", i].Tag = "0";
                                grid1["uniqPrice2", i].Value = "0";
                            }

                            if (grid1["uniqPrice2", i].Value.ToString() == string.Empty)
                            {
                                grid1["uniqPrice2", i].Tag = "0";
                                grid1["uniqPrice2", i].Value = "0";
                            }

                            // mostarName and description get empty strings so that their ToString
                            // calls further down do not throw.
                            if (grid1["mostarName", i].Value == null)
                            {
                                grid1["mostarName", i].Value = string.Empty;
                            }

                            DBManagement.MainDB.FactorBody.Reset();
                            // The af cell text maps to 0 or 1: null or the first text gives 0, the
                            // second text gives 1, and any other text leaves 0.
                            int af = 0;
                            if (grid1["af", i].Value == null)
                            {
                                af = 0;
                            }
                            else if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                            {
                                af = 0;
                            }
                            else if (grid1["af", i].Value.ToString() == "محاسبه شود")
                            {
                                af = 1;
                            }
                            DBManagement.MainDB.FactorBody.FactorBody_af = af;
                            DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);
                            if (grid1["description", i].Value == null)
                            {
                                grid1["description", i].Value = "";
                            }
                            DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                            DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = part1;
                            DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = part2;
                            DBManagement.MainDB.FactorBody.FactorBody_headerCode = factorHeaderCode;
                            DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(grid1["afpercent", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", i].Tag);
                            // uniqPrice is rounded to a whole number with Math.Round's default
                            // to-even rule before it becomes a long: 12.5 gives 12 and 13.5 gives
                            // 14.
                            DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", i].Tag)));
                            DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", i].Value.ToString();
                            DBManagement.MainDB.FactorBody.FactorBody_fpCode = fpCode1;
                            DBManagement.MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(grid1["radif", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_recordType = "order";
                            DBManagement.MainDB.FactorBody.FactorBody_uniqPrice2 = Convert.ToDouble(grid1["uniqPrice2", i].Tag);
                            DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_mojoodi = Convert.ToDouble(grid1["mojoodi", i].Value);
                            DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", i].Value);
                            DBManagement.MainDB.FactorBody.Insert(PublicVars.publicConString);
                        }
                        // From here orderPK names the new header, which approval and the
                        // StartGetInfo call use.
                        orderPK = factorHeaderCode;
                    }

                    Class1.SuccessMessage();
                    // The reset click clears the grid and sets status back to "new" before
                    // StartGetInfo is called at the end.
                    toolStripButton1.PerformClick();

                }

                // start edit
                if (status == "edit")
                {
                    // Lines the user removed from a saved order are deleted first, one statement
                    // per pk. The list is then cleared so that a later save does not repeat the
                    // deletes.
                    if (deletedRowsPK.Count > 0)
                    {
                        for (int i = 0; i < deletedRowsPK.Count; i++)
                        {
                            MainAction.PublicIUD("delete from factorBody where pk = " + SqlNumber(deletedRowsPK[i]));
                        }

                        deletedRowsPK.Clear();
                    }

                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    // The history text here uses orderCode and the stored orderDate instead of a
                    // new number and the current date.
                    DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سفارش فروش به شماره " + orderCode + " | مشتری : " + Class1.GetCustomerName(customerPK1) + " | تاریخ : " + orderDate + " | " + textBox1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = fpCode1;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "orderEdit";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                    // Only the header's description is updated; the saved header's customer, code
                    // and dates stay as they are.
                    MainAction.PublicIUD("update factorHeader set description = '" + SqlText(textBox1.Text.Trim()) + "' where pk =" + orderPK);

                    // af holds the mapped af cell value of an edited row, and the update statement
                    // below writes it.
                    int af = 0;
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        if (grid1["uniqPrice2", i].Value == null)
                        {
                            grid1["uniqPrice2", i].Tag = "0";
                            grid1["uniqPrice2", i].Value = "0";
                        }

                        if (grid1["uniqPrice2", i].Value.ToString() == string.Empty)
                        {
                            grid1["uniqPrice2", i].Tag = "0";
                            grid1["uniqPrice2", i].Value = "0";
                        }
                        // Only rows whose edited cell is "1" are written; the other rows are left
                        // as they are in the database. ToString on a null edited cell throws, so
                        // every row scanned needs that cell set.
                        if (grid1["edited", i].Value.ToString() == "1")
                        {

                            if (grid1["af", i].Value == null)
                            {
                                af = 0;
                            }
                            else
                            {
                                if (grid1["af", i].Value.ToString() == string.Empty)
                                {
                                    af = 0;
                                }
                                else
                                {
                                    if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                                    {
                                        af = 0;
                                    }
                                    else
                                    {
                                        if (grid1["af", i].Value.ToString() == "محاسبه شود")
                                        {
                                            af = 1;
                                        }
                                    }
                                }
                            }

                            // A row with no pk was added during this edit and is inserted under
                            // orderPK. A row with a pk is updated in place by that pk.
                            if (grid1["pk", i].Value == null)
                            {
                                if (grid1["mostarName", i].Value == null)
                                {
                                    grid1["mostarName", i].Value = string.Empty;
                                }

                                DBManagement.MainDB.FactorBody.Reset();
                                int af1 = 0;
                                if (grid1["af", i].Value == null)
                                {
                                    af1 = 0;
                                }
                                else if (grid1["af", i].Value.ToString() == "محاسبه نشود")
                                {
                                    af1 = 0;
                                }
                                else if (grid1["af", i].Value.ToString() == "محاسبه شود")
                                {
                                    af1 = 1;
                                }
                                DBManagement.MainDB.FactorBody.FactorBody_af = af1;
                                DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);
                                if (grid1["description", i].Value == null)
                                {
                                    grid1["description", i].Value = "";
                                }
                                DBManagement.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                                DBManagement.MainDB.FactorBody.FactorBody_headerCode = orderPK;
                                DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = part1;
                                DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = part2;
                                DBManagement.MainDB.FactorBody.FactorBody_mostarName = grid1["mostarName", i].Value.ToString().Trim();
                                DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid1["takhfifPrice", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(grid1["takhfiftype", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid1["totalPrice1", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(grid1["totalPrice2", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid1["totalPrice3", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_afPercent = Convert.ToInt64(grid1["afpercent", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(grid1["afPrice", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(grid1["uniqPrice", i].Tag)));
                                DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(grid1["minForooshPrice", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_fpCode = fpCode1;
                                DBManagement.MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(grid1["radif", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_recordType = "order";
                                DBManagement.MainDB.FactorBody.FactorBody_uniqPrice2 = Convert.ToDouble(grid1["uniqPrice2", i].Tag);
                                DBManagement.MainDB.FactorBody.FactorBody_mojoodi = Convert.ToDouble(grid1["mojoodi", i].Value);
                                DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(grid1["canSaveZeroPrice", i].Value);
                                DBManagement.MainDB.FactorBody.Insert(PublicVars.publicConString);

                            }

                            else
                            {
                                if (grid1["mostarName", i].Value == null)
                                {
                                    grid1["mostarName", i].Value = string.Empty;
                                }

                                // Builds one UPDATE for the line, passing text through SqlText and
                                // numbers through SqlNumber. This path also writes depoPK from
                                // anbarPK, visitors from the visitor Tag and several price columns
                                // that the insert path does not set. Those cells must hold numbers
                                // or nulls, and nulls become 0.
                                MainAction.PublicIUD("update factorBody set " +
                                                "productPK = " + SqlNumber(grid1["kalaPK", i].Value) + " , " +
                                                "depoPK = " + SqlNumber(grid1["anbarPK", i].Value) + ", " +
                                                "unitPK = " + SqlNumber(grid1["vahedPK", i].Value) + ", " +
                                                "bigUnitQuantity = " + SqlNumber(grid1["bigUnitQuantity", i].Tag) + " , " +
                                                "littleUnitQuantity = " + SqlNumber(grid1["littleUnitQuantity", i].Tag) + " , " +
                                                "uniqPrice = " + SqlNumber(grid1["uniqPrice", i].Tag) + " , " +
                                                "totalPrice1 =  " + SqlNumber(grid1["totalPrice1", i].Tag) + " ," +
                                                "radif = " + Convert.ToInt64(grid1["radif", i].Value) + ", " +
                                                "takhfifType = " + SqlNumber(grid1["takhfifType", i].Value) + " , " +
                                                "mostarName = '" + SqlText(grid1["mostarName", i].Value) +

                                    "' ," + "visitors = '" + SqlText(grid1["visitor", i].Tag) +

                                    "' , " + "takhfifPrice = " + SqlNumber(grid1["takhfifPrice", i].Tag) + " , " +
                                                "totalPrice2 = " + SqlNumber(grid1["totalPrice2", i].Tag) + ", " +
                                                "btUniqPrice = " + SqlNumber(grid1["btUniqPrice", i].Tag) + ", " +
                                                "arzPrice = " + SqlNumber(grid1["arzPrice", i].Tag) + ", " +
                                                "uniqPriceArzi = " + SqlNumber(grid1["uniqPriceArzi", i].Tag) + ", " +
                                                "totalPrice3 = " + SqlNumber(grid1["totalPrice3", i].Tag) + ", " +
                                                "description = '" + SqlText(grid1["description", i].Value) + "', " +
                                                "totalPrice25 = " + SqlNumber(grid1["totalPrice25", i].Tag) + ", " +
                                                "afPrice = " + SqlNumber(grid1["afPrice", i].Tag) + ", " +
                                                "hazineh = " + SqlNumber(grid1["hazineh", i].Tag) + ", " +
                                                "canSaveZeroPrice = " + SqlNumber(grid1["canSaveZeroPrice", i].Value) + ", " +
                                                "quantity = " + SqlNumber(grid1["quan", i].Value) + " ," +
                                                "afpercent = " + SqlNumber(grid1["afpercent", i].Value) + ", " +
                                                "af = " + af + ",uniqPrice2 = " + SqlNumber(grid1["uniqPrice2", i].Tag) + "  where pk = " + SqlNumber(grid1["pk", i].Value));

                            }
                        }
                    }
                    // The success message and reset run even when no row was marked edited.
                    Class1.SuccessMessage();

                    toolStripButton1.PerformClick();
                }
                // The saved order stays the current one, open for editing and for approval.
                StartGetInfo(customerPK1, exPK, exType, orderPK);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }


        private void textBox1_Enter(object sender, EventArgs e)
        {
            // The description box turns yellow while it has focus and back to white when it loses
            // focus.
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // OrdersList gets the current customer as its only filter when sourceForm is "order"
            // and an empty list otherwise, together with a fixed range and the exType and exPK
            // pair.
            List<long> customerPKs = new List<long>();
            if (sourceForm == "order")
            {
                customerPKs.Add(customerPK1);
            }
            Kharidforoosh.OrdersList frm = new Kharidforoosh.OrdersList(customerPKs, "1300/01/01", "1450/01/01", sourceForm, exType, exPK);
            frm.ShowDialog();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid1);
        }

        /// <summary>
        /// Shows only rows whose kalaCode, serial or product contains the trimmed search text;
        /// clearing the box makes every row visible again.
        /// </summary>
        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            if (searchBox.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is this form of the letter, every occurrence in
                // the box is swapped for the other form. Setting Text raises TextChanged again,
                // but in that call the last character no longer matches, so there is no further
                // recursion. Assigning Text moves the caret, so Select puts it back at the end.
                if (searchBox.Text.Substring(searchBox.Text.Length - 1, 1) == "ی")
                {
                    searchBox.Text = searchBox.Text.Replace('ی', 'ي');
                    searchBox.Select(searchBox.Text.Length, 1);
                }

                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    // ToString on a null cell throws here, so kalaCode, serial and product must be
                    // set on every row scanned; the new-entry row is skipped.
                    if (grid1.Rows[i].IsNewRow)
                    {
                        continue;
                    }
                    if (grid1["kalaCode", i].Value.ToString().Contains(searchBox.Text.Trim()) ||
                            grid1["serial", i].Value.ToString().Contains(searchBox.Text.Trim()) ||

                            grid1["product", i].Value.ToString().Contains(searchBox.Text.Trim())
                            )
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }


            }
        }

        private void toolStripButton34_Click(object sender, EventArgs e)
        {
            try
            {
                // Inserts one blank row at the current row's index, which pushes the current row
                // down. If there is no current cell, the exception is swallowed and nothing
                // happens.
                grid1.Rows.Insert(grid1.CurrentCell.RowIndex, 1);


            }
            catch 
            { 
            }
        }

        /// <summary>
        /// After the user answers Yes, a row with a pk is queued in deletedRowsPK for the next
        /// save, then the row is removed from the grid and SetRowNo runs. A row without a pk was
        /// never saved and is simply dropped. Exceptions, such as one from removing the grid's
        /// uncommitted new row, are swallowed.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خط را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (grid1["pk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            deletedRowsPK.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        }
                    }
                    grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                    SetRowNo();
                }
            }
            catch
            { 
            }
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // Sends an F5 keystroke to whichever control has focus, so the action comes from
            // whatever handles F5 there.
            SendKeys.Send("{F5}");
        }

        private void toolStripButton44_Click(object sender, EventArgs e)
        {
            // SetRowNo runs after every move and delete, once the row order has changed.
            moveUp();
            SetRowNo();
        }
        /// <summary>
        /// Moves the selected row down by one: it takes out the row below and reinserts that row at
        /// the selected index. With 5 rows and index 2 selected, row 3 is removed and put back at
        /// 2, so the selected row ends up at 3, which is then selected. At index len - 2 it
        /// returns, so the last row always stays last; selecting the last row itself makes
        /// rws[index + 1] throw, and that exception is swallowed.
        /// </summary>
        private void moveDown()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int len = grid1.Rows.Count;
                    int index = grid1.SelectedCells[0].OwningRow.Index;
                    if (index == len - 2)
                        return;

                    DataGridViewRowCollection rws = grid1.Rows;
                    DataGridViewRow selectedRow = rws[index + 1];

                    rws.Remove(selectedRow);


                    selectedRow.Frozen = false;
                    rws.Insert(index, selectedRow);

                    grid1.ClearSelection();

                    grid1.Rows[index + 1].Selected = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the selected row up by one: it takes out the row above and reinserts that row at
        /// the selected index. With index 3 selected, row 2 is removed, the selected row shifts to
        /// 2, the removed row goes back in at 3, and index 2 is selected. Index 0 returns at once,
        /// and having no selected cell makes SelectedCells[0] throw, which is swallowed.
        /// </summary>
        private void moveUp()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int len = grid1.Rows.Count;
                    int index = grid1.SelectedCells[0].OwningRow.Index;
                    if (index == 0)
                        return;

                    DataGridViewRowCollection rws = grid1.Rows;
                    DataGridViewRow selectedRow = rws[index - 1];

                    rws.Remove(selectedRow);


                    selectedRow.Frozen = false;
                    rws.Insert(index, selectedRow);

                    grid1.ClearSelection();

                    grid1.Rows[index - 1].Selected = true;
                }
            }
            catch
            {
            }
        }
        private void toolStripButton45_Click(object sender, EventArgs e)
        {
            moveDown();
            SetRowNo();
        }     

        /// <summary>
        /// Opens UsersList1 for approval of the saved order, passing "order", orderPK, the total
        /// held in totalPriceLbl.Tag, the customer and the description.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            try
            {
                // Approval needs a saved order; orderPK of 0 means no order has been saved or opened.
                if (orderPK == 0)
                {
                    System.Windows.Forms.MessageBox.Show("سفارشی انتخاب نشده است", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                    return;
                }
                UsersList1 chart = new UsersList1("order", orderPK, Convert.ToDouble(totalPriceLbl.Tag),customerPK1,textBox1.Text.Trim());
                chart.ShowDialog();
                chart.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
