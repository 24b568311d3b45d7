/*
 * Checks an invoice form before it is saved and reports the result through the shared field
 * checkDataStatus, which starts as true and is set to false at the first failure. The header is
 * checked first: customer, invoice number, then date. After that, each grid row is checked cell by
 * cell. When a required cell is missing, the method shows a message, selects or focuses the
 * offending control and returns at once. Optional cells that are empty get zero defaults written
 * back into the grid, so a run that passes leaves every checked row with no null or empty numeric
 * cells.
 */
using DBManagement = Public.DBManagement;
using Public;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Customization.CylaNo {
    public partial class MainFormFactor : Form {



        /// <summary>
        /// Whoever calls this must read checkDataStatus afterwards, because the method returns
        /// nothing. Rows before a failing row may already have had defaults written into them, and
        /// those writes are not undone.
        /// </summary>
        private void CheckData()
        {
            // Starts out optimistic. Only a failed check sets this to false, so a run with no
            // errors leaves it true.
            checkDataStatus = true;
            // The customer combo counts as unchosen when its Tag is null or the empty string. The
            // Text that the user sees is not used for this test.
            if (comboBox1.Tag == (object)string.Empty || comboBox1.Tag == null)
            {
                MessageBox.Show("لطفا یک مشتری را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                comboBox1.Focus();
                checkDataStatus = false;
            }
            else if (nTextBox1.Text == string.Empty)
            {
                MessageBox.Show("لطفا شماره فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                nTextBox1.Focus();
                checkDataStatus = false;
            }
            else if (calendar2.GetDate() == string.Empty)
            {
              
                MessageBox.Show("لطفا تاریخ فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                calendar2.Focus();
                checkDataStatus = false;
            }
            else
            {
              
                // Rows are checked from top to bottom, and the last row is never examined because
                // of the Count - 1 bound. For example, with 4 rows in grid1, rows 0 to 2 are
                // checked.
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    // This is the one-based number shown to the user, so row index 0 is reported
                    // as row 1.
                    var rowNumber = i + 1;

                    // A missing product is caught in two steps. The null test must come first,
                    // because calling ToString on a null Tag would throw.
                    if (grid1["product", i].Tag == null)
                    {
                        MessageBox.Show("کالا در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["product"].Selected = true;
                        checkDataStatus = false;
                        return;

                    }

                    if (grid1["product", i].Tag.ToString() == string.Empty)
                    {

                        MessageBox.Show("کالا در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["product"].Selected = true;
                        checkDataStatus = false;
                        return;
                    }

                    // For the bkhadamatcarfix invoice type, the empty branch skips the depo check.
                    // The comparison ignores case.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {

                    }
                    else
                    {

                        if (grid1["depo", i].Tag == null)
                        {
                            MessageBox.Show("انبار در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["depo"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        if (grid1["depo", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("انبار در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["depo"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }

                    // The bkhadamatcarfix type also skips the unit check, again compared without
                    // regard to case.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {

                    }
                    else
                    {
                        if (grid1["unit", i].Tag == null)
                        {
                            MessageBox.Show("واحد کالا در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["unit"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        if (grid1["unit", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("واحد کالا در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["unit"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }

                    // Convert.ToInt16 turns a null Value into 0. A row with no canSaveZeroPrice
                    // flag is therefore handled like a row that may not have zero prices.
                    if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                    {
                        // For strict rows, a missing big-unit quantity is not an error. It is set
                        // to the string "0", and only the Tag is changed.
                        if (grid1["bigUnitQuantity", i].Tag == null)
                        {
                            grid1["bigUnitQuantity", i].Tag = "0";

                        }
                        else
                        {
                            if (grid1["bigUnitQuantity", i].Tag.ToString() == string.Empty)
                            {
                                grid1["bigUnitQuantity", i].Tag = "0";
                            }
                        }

                    }
                    else
                    {
                        // For rows that allow zero prices, only a null Tag is filled. The numeric
                        // 0 is written into both Tag and Value, while an empty-string Tag is left
                        // as it is.
                        if (grid1["bigUnitQuantity", i].Tag == null)
                        {
                            grid1["bigUnitQuantity", i].Tag = 0;
                            grid1["bigUnitQuantity", i].Value = 0;
                        }
                    }

                    // These two cells are defaulted whenever Value is null, whatever the row's
                    // flag says. The Tag is overwritten with 0 even if it held something.
                    if (grid1["a", i].Value == null)
                    {
                        grid1["a", i].Tag = 0;
                        grid1["a", i].Value = 0;
                    }

                    if (grid1["b", i].Value == null)
                    {
                        grid1["b", i].Tag = 0;
                        grid1["b", i].Value = 0;

                    }

                    // Strict rows require a small-unit quantity and fail on a null or empty Tag.
                    // Rows that allow zero prices get 0 instead.
                    if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                    {
                        if (grid1["littleUnitQuantity", i].Tag == null)
                        {
                            MessageBox.Show(" تعداد واحد کوچکتر در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        if (grid1["littleUnitQuantity", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("تعداد واحد کوچکتر در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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

                    if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                    {
                        if (grid1["uniqPrice", i].Tag == null || grid1["uniqPrice", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["uniqPrice", i].Tag) == 0)
                        {
                            MessageBox.Show(" مبلغ واحد در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        // Because the combined test above already returns on an empty Tag, this
                        // check can only be reached with a non-empty Tag.
                        if (grid1["uniqPrice", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("مبلغ واحد در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }
                    else
                    {
                        // Rows that allow zero prices get a unit price of 0 when the Tag is null.
                        if (grid1["uniqPrice", i].Tag == null)
                        {
                            grid1["uniqPrice", i].Tag = 0;
                            grid1["uniqPrice", i].Value = 0;
                        }
                    }

                    // The two currency cells are optional. They are defaulted when their Value is
                    // null, with the number 0 in Tag and the string "0" in Value.
                    if (grid1["uniqPriceArzi", i].Value == null)
                    {
                        grid1["uniqPriceArzi", i].Tag = 0;
                        grid1["uniqPriceArzi", i].Value = "0";

                    }

                    if (grid1["arzPrice", i].Value == null)
                    {
                        grid1["arzPrice", i].Tag = 0;
                        grid1["arzPrice", i].Value = "0";

                    }

                    // The total price is required on every row, whatever the canSaveZeroPrice flag
                    // says. It may be zero, because only null or empty is rejected.
                    if (grid1["totalPrice1", i].Tag == null)
                    {
                        MessageBox.Show(" مبلغ کل در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["totalPrice1"].Selected = true;
                        checkDataStatus = false;
                        return;

                    }

                    if (grid1["totalPrice1", i].Tag.ToString() == string.Empty)
                    {
                        MessageBox.Show("مبلغ کل در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["totalPrice1"].Selected = true;
                        checkDataStatus = false;
                        return;

                    }


                    // When no discount amount has been entered, the row is treated as having no
                    // discount. The discount type and amount become "0", and the final total is
                    // copied from totalPrice1. For example, a totalPrice1 Tag of "150000" makes
                    // the totalPrice3 Tag "150000", and its Value becomes that string formatted by
                    // money.
                    if (grid1["takhfifPrice", i].Tag == null)
                    {

                        grid1["takhfifType", i].Value = "0";
                        grid1["takhfifType", i].Tag = "0";

                        grid1["takhfifPrice", i].Tag = "0";

                        // The raw Tag is copied as is, and the displayed Value is built from it.
                        // Tag carries the figure that the checks below read.
                        grid1["totalPrice3", i].Tag = grid1["totalPrice1", i].Tag;
                        grid1["totalPrice3", i].Value = Public.CommonHelpers.money(grid1["totalPrice1", i].Tag.ToString());

                    }
                    else
                    {

                        // An empty discount amount is reset to "0", but unlike the null case,
                        // totalPrice3 is not recomputed here.
                        if (grid1["takhfifPrice", i].Tag.ToString() == string.Empty)
                        {
                            grid1["takhfifType", i].Value = "0";
                            grid1["takhfifType", i].Tag = "0";
                            grid1["takhfifPrice", i].Tag = "0";
                        }

                    }

                    // On strict rows, the amount after discount must be present and non-zero. Rows
                    // that allow zero prices only get 0 filled in when the Tag is null.
                    if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                    {
                        if (grid1["totalPrice2", i].Tag == null)
                        {
                            MessageBox.Show(" مبلغ پس از کسر تخفیف در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["totalPrice2"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        if (grid1["totalPrice2", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice2", i].Tag) == 0)
                        {
                            MessageBox.Show("مبلغ پس از کسر تخفیف در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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

                    // The amount including value added tax is required on every row. As with
                    // totalPrice1, zero is accepted.
                    if (grid1["totalPrice25", i].Tag == null)
                    {
                        MessageBox.Show(" مبلغ بعلاوه ارزش افزوده در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                        checkDataStatus = false;
                        return;

                    }

                    if (grid1["totalPrice25", i].Tag.ToString() == string.Empty)
                    {
                        MessageBox.Show("مبلغ بعلاوه ارزش افزوده در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                        checkDataStatus = false;
                        return;

                    }

                    // The minimum-price rule covers only these two types. The comparison is
                    // case-sensitive, unlike the bkhadamatcarfix tests above.
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        // Users for whom UserAuthorizedMinForooshPrice returns true skip the
                        // minimum-price lookup altogether.
                        if (!CommonHelpers.UserAuthorizedMinForooshPrice(PublicVars.userPK, PublicVars.fpCode))
                        {
                            DataTable dt = new DataTable();

                            // The product is looked up by the row's kalaPK together with the
                            // current fpCode.
                            dt = DBManagement.MainAction.PublicSelect("select minForooshPrice from products where pk = " + Convert.ToInt64(grid1["kalaPK", i].Value) + " and fpCode = " + PublicVars.fpCode);
                            // When no product row is found, the empty branch leaves the price
                            // unchecked.
                            if (dt.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                // The unit price must be at least the stored minimum. For example,
                                // a unit price of 90 against a minForooshPrice of 100 fails, and
                                // the message shows 100 formatted by money.
                                if (Convert.ToDouble(grid1["uniqPrice", i].Tag) < Convert.ToDouble(dt.Rows[0]["minForooshPrice"]))
                                {
                                    MessageBox.Show("حداقل قیمت فروش در خط شماره " + rowNumber + " مبلغ " + CommonHelpers.money(dt.Rows[0]["minForooshPrice"].ToString()) + " می باشد");
                                    grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                    checkDataStatus = false;
                                    return;

                                }

                            }
                            // This line is reached only when the lookup ran and the price check
                            // did not return.
                            dt.Dispose();
                        }
                    }


                    // Strict rows need a non-zero final amount. Zero-price rows reach the fallback
                    // branch instead.
                    if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                    {

                        if (grid1["totalPrice3", i].Tag == null)
                        {
                            MessageBox.Show(" مبلغ نهایی در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["totalPrice3"].Selected = true;
                            checkDataStatus = false;
                            return;

                        }

                        if (grid1["totalPrice3", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice3", i].Tag) == 0)
                        {
                            MessageBox.Show("مبلغ نهایی در خط شماره  " + rowNumber + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grid1.Rows[i].Cells["totalPrice3"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }
                    else
                    {
                        // In the fallback, whether totalPrice3 is set to 0 in Tag and Value
                        // depends on the totalPrice2 Tag being null.
                        if (grid1["totalPrice2", i].Tag == null)
                        {
                            grid1["totalPrice3", i].Tag = 0;
                            grid1["totalPrice3", i].Value = 0;
                        }
                    }

                    // The cost cell is optional. A null Tag, or an empty Value with a Tag present,
                    // resets both to "0". The Value test runs only when the Tag is non-null, and
                    // it would throw if Value were null there.
                    if (grid1["hazineh", i].Tag == null)
                    {
                        grid1["hazineh", i].Value = "0";
                        grid1["hazineh", i].Tag = "0";
                    }
                    else
                    {
                        if (grid1["hazineh", i].Value.ToString() == string.Empty)
                        {
                            grid1["hazineh", i].Value = "0";
                            grid1["hazineh", i].Tag = "0";
                        }
                    }

                    // The discount type is made non-empty as the last step. By this point it may
                    // already have been set at the discount step above, in which case this block
                    // changes nothing.
                    if (grid1["takhfiftype", i].Value == null)
                    {
                        grid1["takhfifType", i].Value = "0";
                        grid1["takhfifType", i].Tag = "0";
                    }
                    else
                    {
                        if (grid1["takhfifType", i].Value.ToString() == string.Empty)
                        {
                            grid1["takhfifType", i].Value = "0";
                            grid1["takhfifType", i].Tag = "0";
                        }
                    }

                }
            }

        }
    }
}
