/*
 * Validates an invoice form before saving and drives the form's customer, invoice-number and
 * grid-row events. CheckDataEdit checks the header fields first, then every edited grid row. It
 * stops at the first problem: it shows a message, focuses or selects the offending control or
 * cell, and leaves the result in the shared checkDataStatus field, which callers read afterwards.
 * Customer entry opens a selection dialog, and leaving the field fills contact details and may
 * warn or block when the customer's debt is above their credit limit. Leaving the invoice number
 * rejects a code already stored for the same fpCode1 and factorType, and row additions and
 * removals renumber the grid through SetRowNo.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// The outcome is reported only through checkDataStatus, not a return value. Every failure
        /// branch sets it false and returns at once, so only the first problem found is reported
        /// and later fields and rows are not examined. The order of the checks below is therefore
        /// the order in which the user is told about missing data.
        /// </summary>
        private void CheckDataEdit()
        {
            // Reset to true on each call so a failure from an earlier call does not block a later
            // save after the user has corrected the data.
            checkDataStatus = true;
            // The selected customer's key is carried in the combo box's Tag rather than its text,
            // so a null or empty Tag means no customer has been chosen yet.
            if (comboBox1.Tag == string.Empty || comboBox1.Tag == null)
            {
                MessageBox.Show("لطفا یک مشتری را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBox1.Focus();
                checkDataStatus = false;
                return;
            }
            if (nTextBox1.Text == string.Empty)
            {
                MessageBox.Show("لطفا شماره فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                nTextBox1.Focus();
                checkDataStatus = false;
                return;
            }
            // GetDate returns the chosen date as a string, and an empty string is treated as no
            // date entered.
            if (calendar2.GetDate() == string.Empty)
            {
                MessageBox.Show("لطفا تاریخ فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                calendar2.Focus();
                checkDataStatus = false;
                return;
            }
            // grid
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                // The loop stops at Rows.Count - 1, so the last grid row is never validated. Only
                // rows whose hidden "edited" cell holds exactly "1" are checked. Rows with any
                // other value, or with a null value, are skipped entirely.
                if (grid1["edited", i].Value != null)
                {
                    #region Check row for specified factor type
                    if (grid1["edited", i].Value.ToString() == "1")
                    {
                        // A 1-based row number for the messages: the first grid row, i = 0, is
                        // reported as row 1.
                        int radif1 = i + 1;

                        #region كالا ربوط نشده
                        // The null test has to come before the empty-string test below, because
                        // calling ToString on a null Value would throw instead of reporting the
                        // missing product.
                        if (grid1["kalaPK", i].Value == null)
                        {
                            MessageBox.Show("کالا در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        if (grid1["kalaPK", i].Value.ToString() == string.Empty)
                        {
                            MessageBox.Show("کالا در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        #endregion

                        #region اگر نوع محصول كالا بود
                        // The comparison ignores case. For "bkhadamatcarfix" invoices the depot
                        // check is skipped, and so is the unit check further down.
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                        }
                        else
                        {
                            // Rows whose productType is "4" need no depot. Every other product
                            // type must have a depot key in the depot cell's Tag.
                            if (grid1["productType", i].Value.ToString() != "4")
                            {
                                #region انبار ربوط نشده
                                // Depot, unit, quantity and price checks read the cell's Tag, not
                                // its displayed Value, because the Tag holds the underlying key or
                                // number behind the text shown.
                                if (grid1["depo", i].Tag == null)
                                {
                                    MessageBox.Show("انبار در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Rows[i].Cells["depo"].Selected = true;
                                    checkDataStatus = false;
                                    return;
                                }

                                if (grid1["depo", i].Tag.ToString() == string.Empty)
                                {
                                    MessageBox.Show("انبار در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Rows[i].Cells["depo"].Selected = true;
                                    checkDataStatus = false;
                                    return;
                                }
                                #endregion
                            }
                        }
                        #endregion

                        #region واحد ربوط نشده
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                        }
                        else
                        {
                            if (grid1["unit", i].Tag == null)
                            {
                                MessageBox.Show("واحد کالا در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["unit"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["unit", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("واحد کالا در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["unit"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        #endregion

                        #region تعداد واحد بزرگتر ربوط نشده
                        // canSaveZeroPrice switches each of the quantity and price checks between
                        // two modes. When it is 0, the field is required. When it is anything
                        // else, a missing Tag is quietly replaced by 0. Convert.ToInt16 turns a
                        // null cell value into 0, so a row with no flag is treated as one where
                        // the fields are required.
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["bigUnitQuantity", i].Tag == null)
                            {
                                MessageBox.Show(" تعداد واحد بزرگتر در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["bigUnitQuantity", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("تعداد واحد بزرگتر در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["bigUnitQuantity", i].Tag == null)
                            {
                                // Both the Tag and the Value are set so the number used later and
                                // the number shown in the grid agree on zero.
                                grid1["bigUnitQuantity", i].Tag = 0;
                                grid1["bigUnitQuantity", i].Value = 0;
                            }
                        }
                        #endregion

                        #region تعداد واحد کوچکتر ربوط نشده
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["littleUnitQuantity", i].Tag == null)
                            {
                                MessageBox.Show(" تعداد واحد کوچکتر در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["littleUnitQuantity", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("تعداد واحد کوچکتر در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["littleUnitQuantity", i].Tag == null)
                            {
                                grid1["littleUnitQuantity", i].Tag = 0;
                                grid1["littleUnitQuantity", i].Value = 0;
                            }
                        }
                        #endregion

                        #region مبلغ فی ربوط نشده
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            // A zero unit price counts as missing when zero prices are not
                            // allowed. The null and empty tests come first, so such a Tag never
                            // reaches the conversion.
                            if (grid1["uniqPrice", i].Tag == null || grid1["uniqPrice", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["uniqPrice", i].Tag) == 0)
                            {
                                MessageBox.Show(" مبلغ واحد در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["uniqPrice", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("مبلغ واحد در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            // When zero prices are allowed, only a null Tag is defaulted. An
                            // empty-string Tag is left as it is.
                            if (grid1["uniqPrice", i].Tag == null)
                            {
                                grid1["uniqPrice", i].Tag = 0;
                                grid1["uniqPrice", i].Value = 0;
                            }
                        }
                        #endregion

                        #region مبلغ فی ارزی
                        // Both foreign-currency price cells are optional in every mode. A null
                        // Value is filled with 0 in the Tag and the string "0" in the Value.
                        if (grid1["uniqPriceArzi", i].Value == null)
                        {
                            grid1["uniqPriceArzi", i].Tag = 0;
                            grid1["uniqPriceArzi", i].Value = "0";
                        }
                        #endregion

                        #region مبلغ فی بر حسب ارز
                        if (grid1["arzPrice", i].Value == null)
                        {
                            grid1["arzPrice", i].Tag = 0;
                            grid1["arzPrice", i].Value = "0";
                        }
                        #endregion

                        #region مبلغ کل ربوط نشده
                        // Like the unit price, the first total must be present and nonzero unless
                        // zero prices are allowed for the row. For example, a Tag of "0" fails the
                        // check and a Tag of "1500" passes.
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["totalPrice1", i].Tag == null || grid1["totalPrice1", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice1", i].Tag) == 0)
                            {
                                MessageBox.Show(" مبلغ کل در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice1"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["totalPrice1", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("مبلغ کل در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice1"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["totalPrice1", i].Tag == null)
                            {
                                grid1["totalPrice1", i].Tag = 0;
                                grid1["totalPrice1", i].Value = 0;
                            }
                        }
                        #endregion

                        #region مبلغ تخفيف ربوط نشده
                        // The discount amount is required whatever canSaveZeroPrice holds. Only
                        // null and empty are rejected, so a discount of 0 passes.
                        if (grid1["takhfifPrice", i].Tag == null)
                        {
                            MessageBox.Show(" مبلغ تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfifPrice"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        if (grid1["takhfifPrice", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("مبلغ تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfifPrice"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        #endregion

                        #region مبلغ پس از كسر تخفيف ربوط نشده
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["totalPrice2", i].Tag == null)
                            {
                                MessageBox.Show(" مبلغ پس از کسر تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice2"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["totalPrice2", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice2", i].Tag) == 0)
                            {
                                MessageBox.Show("مبلغ پس از کسر تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice2"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["totalPrice2", i].Tag == null)
                            {
                                grid1["totalPrice2", i].Tag = 0;
                                grid1["totalPrice2", i].Value = 0;
                            }
                        }
                        #endregion

                        #region مبلغ به علاوه ارزش افزوده ربوط نشده
                        // The total including value-added tax must always be present, but a value
                        // of 0 is accepted because there is no zero test.
                        if (grid1["totalPrice25", i].Tag == null)
                        {
                            MessageBox.Show(" مبلغ بعلاوه ارزش افزوده در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        if (grid1["totalPrice25", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("مبلغ بعلاوه ارزش افزوده در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        #endregion

                        #region هزینه كاركرد و امانت ربوط نشده
                        // The cost cell is optional. Both a null Tag and an empty Tag are
                        // normalised to 0 in the Tag and "0" in the Value, so later reads can
                        // convert it without a null check.
                        if (grid1["hazineh", i].Tag == null)
                        {
                            grid1["hazineh", i].Tag = 0;
                            grid1["hazineh", i].Value = "0";
                        }
                        else
                        {
                            if (grid1["hazineh", i].Tag.ToString() == string.Empty)
                            {
                                grid1["hazineh", i].Tag = 0;
                                grid1["hazineh", i].Value = "0";
                            }
                        }
                        #endregion

                        #region قيمت فروش بالاتر از قيمت تعيين شده
                        // These comparisons are exact and case-sensitive, unlike the ToLower
                        // comparisons above. The minimum-price rule applies only to the two sale
                        // invoice types. It is skipped when the row's minimum price is 0 or less,
                        // null included since it converts to 0, and it is skipped for users whom
                        // UserAuthorizedMinForooshPrice authorises for this fpCode1.
                        if (factorType == "foroosh" || factorType == "pishfactorforoosh")
                        {
                            if (Convert.ToDouble(grid1["minForooshPrice", i].Value) > 0)
                            {
                                if (!Public.Class1.UserAuthorizedMinForooshPrice(Public.PublicVars.userPK, fpCode1))
                                {
                                    // The price may equal the minimum. For example, with a minimum
                                    // of 1000, a unit price of 1000 passes and a unit price of 900
                                    // fails.
                                    if (Convert.ToDouble(grid1["uniqPrice", i].Tag) >= Convert.ToDouble(Convert.ToDouble(grid1["minForooshPrice", i].Value)))
                                    {

                                    }
                                    else
                                    {
                                        // The minimum is formatted through Public.Class1.money for
                                        // display. Unlike the other messages, this one has no
                                        // caption or icon.
                                        MessageBox.Show("حداقل قیمت فروش در خط شماره " + radif1 + " مبلغ " + Public.Class1.money(grid1["minForooshPrice", i].Value.ToString()) + " می باشد");
                                        grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                        checkDataStatus = false;
                                        return;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region مبلغ نهايي ربوط نشده
                        // The final amount follows the same mode switch. It is required and
                        // nonzero when canSaveZeroPrice is 0, and a missing Tag is defaulted to 0
                        // otherwise.
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["totalPrice3", i].Tag == null)
                            {
                                MessageBox.Show(" مبلغ نهایی در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice3"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }

                            if (grid1["totalPrice3", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice3", i].Tag) == 0)
                            {
                                MessageBox.Show("مبلغ نهایی در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice3"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["totalPrice3", i].Tag == null)
                            {
                                grid1["totalPrice3", i].Tag = 0;
                                grid1["totalPrice3", i].Value = 0;
                            }
                        }
                        #endregion

                        #region نوع تخفيف ربوط نشده
                        // The discount type is read from the cell's Value, not its Tag. It must be
                        // neither null nor an empty string.
                        if (grid1["takhfiftype", i].Value == null)
                        {
                            MessageBox.Show(" نوع تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfiftype"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        if (grid1["takhfifType", i].Value.ToString() == string.Empty)
                        {
                            MessageBox.Show("نوع تخفیف در خط شماره  " + radif1 + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfiftype"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        #endregion

                    }
                    #endregion
                }
            }
        }

        private void comboBox2_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears dontDoActions when the invoice number gets focus, and highlights the box yellow.
        /// nTextBox1_Leave restores the white background.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            dontDoActions = false;
            nTextBox1.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Does nothing unless buttonX7 is enabled. When it is, the customer box is highlighted,
        /// the input language is switched to Persian, and the selection dialog opens only if no
        /// customer key is stored in the Tag yet.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            if (buttonX7.Enabled == true)
            {
                comboBox1.BackColor = Color.Yellow;

                Public.Class1.SetLanguageToPersian();

                if (comboBox1.Tag == string.Empty || comboBox1.Tag == null)
                {
                    string[] d22s = null;

                    // Pre-invoice sales pass one extra category to the dialog, so it receives
                    // three categories instead of two.
                    if (factorType.ToLower() == "pishfactorforoosh")
                        d22s = new string[3] { "customer", "hazineh", "shenasaee" };
                    else
                        d22s = new string[2] { "customer", "hazineh" };

                    #region   customerSelect
                    Public.CustomerSelect customerSelect = new Public.CustomerSelect("MainFormFactor", d22s);
                    customerSelect.accessCustomers = "crud";

                    // sourceHidden is static, so it is set on the class rather than on the
                    // instance. It must be assigned before ShowDialog for the dialog to see the
                    // current invoice type.
                    Public.CustomerSelect.sourceHidden = factorType;

                    // ShowDialog blocks until the dialog closes, and the dialog is disposed
                    // straight after, since a form shown modally is not disposed automatically
                    // when closed.
                    customerSelect.ShowDialog();
                    customerSelect.Dispose();
                    #endregion
                }
            }
        }

        /// <summary>
        /// On leaving the customer box, restores its colour, fills the customer detail boxes from
        /// the contacts table, and then runs two credit-limit checks. Each check is governed by its
        /// own setting for the current fpCode1.
        /// </summary>
        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;

            DataTable table = new DataTable();

            if (comboBox1.Tag != string.Empty && comboBox1.Tag != null)
            {
                // Contact details are loaded only for a key that converts to a positive number.
                // Convert.ToInt64 throws if the Tag holds text that is not numeric.
                if (Convert.ToInt64(comboBox1.Tag) > 0)
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select HAMobile,HAHomeAddress,HAhomeTel,HAWorkAddress,HOMainOfficeAddress,HANationalCode,HAWorkTel,HOMainOfficeeTel,HOEqtesadiCode,pk from contacts where pk = " + Convert.ToInt64(comboBox1.Tag) + " and fpCode = " + fpCode1);

                    if (table.Rows.Count > 0)
                    {
                        textBox4.Text = table.Rows[0]["HAnationalCode"].ToString();
                        textBox3.Text = table.Rows[0]["HOeqtesadiCode"].ToString();
                        // The parts are joined with single spaces and then trimmed, so empty parts
                        // at the ends disappear but empty middle parts leave double spaces. For
                        // example, if only the work address "B" is set, the result is "  B  "
                        // before trimming and "B" after it.
                        textBox5.Text = (table.Rows[0]["HAHomeAddress"].ToString() + " " + table.Rows[0]["HAWorkAddress"].ToString() + " " + table.Rows[0]["HOMainOfficeAddress"].ToString()).Trim();
                        textBox2.Text = (table.Rows[0]["HAMobile"].ToString() + " " + table.Rows[0]["HAhomeTel"].ToString() + " " + table.Rows[0]["HAWorkTel"].ToString() + " " + table.Rows[0]["HOMainOfficeeTel"].ToString()).Trim();
                    }
                }

                // The first check only warns, and it runs for "foroosh" and "bkharid" invoices
                // when saqfForooshMSG is "1".
                if (factorType == "foroosh" || factorType == "bkharid")
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select saqfForooshMSG from settingKharidForoosh where fpCode = " + fpCode1);
                    if (table.Rows.Count < 1) { }
                    else
                    {
                        if (table.Rows[0]["saqfForooshMSG"].ToString() == "1")
                        {
                            // A negative balance from BedBesStatus is treated as debt. Its
                            // magnitude is compared with the contact's saqfForoosh, and a limit of
                            // 0 or less disables the comparison. For example, a balance of -5000
                            // against a limit of 3000 triggers the message, because 5000 > 3000.
                            double balance = Public.Class1.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01", fpCode1);

                            if (balance < 0)
                            {

                                table = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + Convert.ToInt64(comboBox1.Tag) + " and fpCode = " + fpCode1);
                                if (table.Rows.Count < 1) { }
                                else
                                {
                                    if (Convert.ToDouble(table.Rows[0]["saqfForoosh"]) > 0)
                                    {
                                        if (Math.Abs(balance) > Convert.ToDouble(table.Rows[0]["saqfForoosh"]))
                                        {
                                            MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // The second check blocks rather than warns, and it is governed by
                // saqfForooshLetFactor. When both settings are "1", the balance is computed twice
                // and both messages can appear, the warning first.
                if (factorType == "foroosh" || factorType == "bkharid")
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select saqfForooshLetFactor from settingKharidForoosh where fpCode = " + fpCode1);
                    if (table.Rows.Count < 1) { }
                    else
                    {
                        if (table.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                        {
                            double balance = Public.Class1.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01", fpCode1);

                            if (balance < 0)
                            {

                                table = Public.DBManagement.MainAction.PublicSelect("select saqfForoosh from contacts where pk = " + Convert.ToInt64(comboBox1.Tag) + " and fpCode = " + fpCode1);
                                if (table.Rows.Count < 1) { }
                                else
                                {
                                    if (Convert.ToDouble(table.Rows[0]["saqfForoosh"]) > 0)
                                    {
                                        if (Math.Abs(balance) > Convert.ToDouble(table.Rows[0]["saqfForoosh"]))
                                        {
                                            MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            // Clicks toolStripButton1 and then returns
                                            // immediately, so nothing after this point in the
                                            // handler runs once the limit is exceeded.
                                            toolStripButton1.PerformClick();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            table.Dispose();
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;

            // The duplicate-code check runs only when the form is not in "edit" status. An empty
            // number sends focus back to the box.
            if (status != "edit")
            {
                if (nTextBox1.Text == string.Empty)
                {
                    nTextBox1.Focus();
                }
                else
                {
                    long code;
                    // The number is parsed from SimpleText rather than Text. If parsing fails,
                    // TryParse leaves code at 0, and the lookup then searches for code 0.
                    long.TryParse(nTextBox1.SimpleText, out code);

                    DataTable codeTable = new DataTable();
                    // A code counts as a duplicate only within the same fpCode1 and the same
                    // factorType. Single quotes in factorType are doubled so it stays a valid SQL
                    // string literal.
                    codeTable = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where code = " + code + " and fpCode = " + fpCode1 + " and factorType ='" + factorType.Replace("'", "''") + "'");

                    if (codeTable.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // On a duplicate, the box is cleared and given focus again, so the user
                        // has to enter a different code before moving on.
                        MessageBox.Show("کاربرگرامی، این کد قبلا استفاده شده، لطفا کد دیگری را استفاده کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        nTextBox1.Text = string.Empty;
                        nTextBox1.Focus();
                    }
                    codeTable.Dispose();
                }
            }
        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Renumbers the rows through SetRowNo after any removal, so the displayed row numbers
        /// close the gap left by removed rows.
        /// </summary>
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            SetRowNo();
        }
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // The last row's radif cell is set to the new row count as text before SetRowNo runs.
            // For example, the row added to make three rows gets "3".
            grid1["radif", grid1.Rows.Count - 1].Value = grid1.Rows.Count.ToString();
            SetRowNo();
        }
    }
}
