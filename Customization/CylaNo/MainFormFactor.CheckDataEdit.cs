/*
 * Checks an invoice form before it is saved and handles the focus events of its header fields and
 * grid. CheckDataEdit reports its result only through the checkDataStatus field, so a caller must
 * call it and then read that field. It checks the customer, the invoice number and the date first,
 * then the grid rows from top to bottom, and stops at the first problem. At that point it shows a
 * message, moves focus or selection to the bad field and sets the flag to false. The Enter and
 * Leave handlers open a customer picker, check the customer's debt against a sales ceiling, reject
 * an invoice number already used, and renumber the grid rows after rows are added or removed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Runs the checks in a fixed order: header fields, then each edited row field by field.
        /// Each failure path shows one message, selects the field, sets checkDataStatus to false
        /// and returns at once, so only the first problem is ever reported. In a row whose
        /// canSaveZeroPrice is nonzero, some missing amounts are filled with 0 instead of being
        /// rejected. A row can therefore be changed even when a later check fails.
        /// </summary>
        void CheckDataEdit()
        {
            // Every failure path below only ever sets the flag to false. If it were not reset to
            // true here, a false left over from an earlier failed run would stay false even after
            // the user corrects the data.
            checkDataStatus = true; //برای شروع بررسی چک شود این خط حتمی باشد

            // The chosen customer is held in comboBox1.Tag, not in its text. A null or empty Tag
            // means no customer has been picked. comboBox1_Enter uses the same test to decide
            // whether to open the customer picker.
            if (comboBox1.Tag == string.Empty || comboBox1.Tag == null)//بررسی انتخاب مشتری
            {
                MessageBox.Show("لطفا یک مشتری را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBox1.Focus();
                checkDataStatus = false;//این مقدار حتمی باشد به صورت مستقیم
                return;
            }

            if (nTextBox1.Text == string.Empty)//بررسی شماره فاکتور
            {
                MessageBox.Show("لطفا شماره فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                nTextBox1.Focus();
                checkDataStatus = false;//این مقدار حتمی باشد به صورت مستقیم
                return;
            }


            // calendar2 returns its date as a string, and an empty string means no date has been
            // entered.
            if (calendar2.GetDate() == string.Empty)//بررسی تاریخ فاکتور
            {
                MessageBox.Show("لطفا تاریخ فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                calendar2.Focus();
                checkDataStatus = false;//این مقدار حتمی باشد به صورت مستقیم
                return;
            }

            // The loop stops one row short of the end, so the last grid row is never checked. For
            // example, with 4 rows, i runs 0, 1 and 2.
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                // Only rows whose edited cell holds "1" are checked. Any other row, including one
                // with a null edited cell, is skipped entirely and gets none of the zero defaults
                // filled in below.
                if (grid1["edited", i].Value != null)
                {
                    if (grid1["edited", i].Value.ToString() == "1")
                    {
                        int rCount = i + 1;
                        // For most columns the cell's Tag is checked, not its displayed Value. A
                        // null Tag and a Tag whose text is empty are tested separately, but both
                        // give the same message.
                        if (grid1["product", i].Tag == null) //بررسی انتخاب کالا
                        {
                           MessageBox.Show("کالا در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Selecting the cell highlights the field the message refers to, so
                            // the user can find it in the grid.
                            grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["product", i].Tag.ToString() == string.Empty)
                        {
                           MessageBox.Show("کالا در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        // When factorType is "bkhadamatcarfix" in any letter case (ToLower is
                        // applied first), the depo check is skipped. The unit check further down
                        // is skipped the same way. Every other type must have both set.
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {

                        }
                        else
                        {
                            if (grid1["depo", i].Tag == null) //بررسی انبار فاکتور
                            {
                                MessageBox.Show("انبار در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["depo"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["depo", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("انبار در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["depo"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }


                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {

                        }
                        else
                        {
                            if (grid1["unit", i].Tag == null) //بررسی واحد فاکتور
                            {
                                MessageBox.Show("واحد کالا در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["unit"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["unit", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("واحد کالا در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["unit"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }


                        // canSaveZeroPrice decides each row's mode. A value of 0 makes the row
                        // strict, and missing amounts are rejected. A nonzero value makes it
                        // lenient, and missing amounts become 0. Convert.ToInt16 turns a null cell
                        // into 0, so a row without this value is strict.
                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["bigUnitQuantity", i].Tag == null)//بررسی تعداد واحد فاکتور
                            {
                                MessageBox.Show(" تعداد واحد بزرگتر در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["bigUnitQuantity", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("تعداد واحد بزرگتر در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["bigUnitQuantity", i].Tag == null)//بررسی تعداد واحد فاکتور
                            {
                                // In a lenient row, both Tag and Value are set to 0. Later code
                                // that reads either one then finds a number instead of null. Only
                                // a null Tag is filled; an empty Tag is left as it is.
                                grid1["bigUnitQuantity", i].Tag = 0;
                                grid1["bigUnitQuantity", i].Value = 0;
                            }
                        }

                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            if (grid1["littleUnitQuantity", i].Tag == null)//بررسی تعداد واحد فاکتور
                            {
                                MessageBox.Show(" تعداد واحد کوچکتر در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["littleUnitQuantity", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("تعداد واحد کوچکتر در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["littleUnitQuantity", i].Tag == null)//بررسی تعداد واحد فاکتور
                            {
                                grid1["littleUnitQuantity", i].Tag = 0;
                                grid1["littleUnitQuantity", i].Value = 0;
                            }
                        }

                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            // In strict rows the unit price must be present, non-empty and
                            // numerically nonzero. For example, a Tag of "0" or "0.0" fails here.
                            if (grid1["uniqPrice", i].Tag == null || grid1["uniqPrice", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["uniqPrice", i].Tag) == 0)//بررسی مبلغ واحد فاکتور
                            {
                                MessageBox.Show(" مبلغ واحد در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["uniqPrice", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("مبلغ واحد در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                        }
                        else
                        {
                            if (grid1["uniqPrice", i].Tag == null)
                            {
                                grid1["uniqPrice", i].Tag = 0;
                                grid1["uniqPrice", i].Value = 0;
                            }
                        }

                        // These two currency cells are tested on Value, not Tag, and are filled
                        // whatever the row's mode. Tag is set to the number 0 and Value to the
                        // string "0".
                        if (grid1["uniqPriceArzi", i].Value == null)//بررسی وارد شدن قیمت واحد به ارز دوم احتمالی
                        {
                            grid1["uniqPriceArzi", i].Tag = 0;
                            grid1["uniqPriceArzi", i].Value = "0";
                        }
                        if (grid1["arzPrice", i].Value == null)//بررسی وارد شدن قیمت واحد به ارز دوم احتمالی
                        {
                            grid1["arzPrice", i].Tag = 0;
                            grid1["arzPrice", i].Value = "0";
                        }

                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            // Like the unit price, the total in a strict row must be nonzero. For
                            // example, a Tag of 0 fails with the "total amount" message.
                            if (grid1["totalPrice1", i].Tag == null || grid1["totalPrice1", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice1", i].Tag) == 0)//بررسی وارد شدن جمع ریالی
                            {
                                MessageBox.Show(" مبلغ کل در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice1"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["totalPrice1", i].Tag.ToString() == string.Empty)
                            {
                                MessageBox.Show("مبلغ کل در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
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



                        // The cells a and b are filled with 0 in both Tag and Value whenever their
                        // Tag is null, in strict and lenient rows alike. They never block saving.
                        if (grid1["a", i].Tag == null)//بررسی وارد شدن مبلغ کل به ارز دوم احتمالی
                        {
                            grid1["a", i].Tag = 0;
                            grid1["a", i].Value = 0;
                        }

                        if (grid1["b", i].Tag == null)//بررسی وارد شدن مبلغ کل به ارز دوم احتمالی
                        {
                            grid1["b", i].Tag = 0;
                            grid1["b", i].Value = 0;
                        }

                        // The discount is required in every checked row, whatever canSaveZeroPrice
                        // says. Only null or empty is rejected, so a discount of 0 passes.
                        if (grid1["takhfifPrice", i].Tag == null)//بررسی وارد شدن مبلغ تخفیف
                        {
                            MessageBox.Show(" مبلغ تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfifPrice"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["takhfifPrice", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("مبلغ تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfifPrice"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
                        {
                            // In a strict row, the amount after discount must be set and nonzero.
                            // A lenient row only has a null Tag replaced by 0.
                            if (grid1["totalPrice2", i].Tag == null)//بررسی وارد شدن مبلغ بعد از تخفیف
                            {
                                MessageBox.Show(" مبلغ پس از کسر تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice2"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                            if (grid1["totalPrice2", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice2", i].Tag) == 0)
                            {
                                MessageBox.Show("مبلغ پس از کسر تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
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

                        // The amount with value added is required in every checked row, but zero
                        // is allowed, because it is never compared with 0.
                        if (grid1["totalPrice25", i].Tag == null)//بررسی وارد شدن مبلغ بعلاوه ارزش افزوده
                        {
                            MessageBox.Show(" مبلغ بعلاوه ارزش افزوده در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["totalPrice25", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("مبلغ بعلاوه ارزش افزوده در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["totalPrice25"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }

                        // The hazineh cell never blocks saving. A null or empty Tag is replaced by
                        // the number 0, and its Value by "0".
                        if (grid1["hazineh", i].Tag == null)//بررسی وارد شدن مبلغ هزینه ای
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

                        // This comparison is case-sensitive, unlike the "bkhadamatcarfix" test
                        // above. For these two types, a user without the minimum-price permission
                        // for the current fpCode cannot save a unit price below minForooshPrice.
                        // For example, with a minimum of 1000, a price of 950 is rejected and 1000
                        // passes. A lenient row whose unit price was just filled with 0 is also
                        // rejected whenever the minimum is above 0.
                        if (factorType == "foroosh" || factorType == "bkharid")
                        {
                            if (Public.CommonHelpers.UserAuthorizedMinForooshPrice(Public.PublicVars.userPK,Public.PublicVars.fpCode)==false)
                            {
                                if (Convert.ToDouble(grid1["uniqPrice", i].Tag) >= Convert.ToDouble(Convert.ToDouble(grid1["minForooshPrice", i].Value)))
                                {
                                    
                                }
                                else
                                {
                                    MessageBox.Show("حداقل قیمت فروش در خط شماره " + rCount + " مبلغ " + Public.CommonHelpers.money(grid1["minForooshPrice", i].Value.ToString()) + " می باشد");
                                    grid1.Rows[i].Cells["uniqPrice"].Selected = true;
                                    checkDataStatus = false;
                                    return;
                                }
                            }
                            
                        }

                       

            // This block is still inside the row loop and the edited check, despite its
            // indentation. The final amount follows the same strict and lenient rule as the other
            // totals.
            if (Convert.ToInt16(grid1["canSaveZeroPrice", i].Value) == 0)
            {
                if (grid1["totalPrice3", i].Tag == null)//بررسی وارد شدن مبلغ نهایی
                            {
                                MessageBox.Show(" مبلغ نهایی در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grid1.Rows[i].Cells["totalPrice3"].Selected = true;
                                checkDataStatus = false;
                                return;
                            }
                if (grid1["totalPrice3", i].Tag.ToString() == string.Empty || Convert.ToDouble(grid1["totalPrice3", i].Tag) == 0)
                            {
                                MessageBox.Show("مبلغ نهایی در خط شماره  " + rCount + " وارد نشده است ", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            

                        // The discount type is checked on Value and is required in every checked
                        // row. It is the last check, so a row that reaches the end passes.
                        if (grid1["takhfiftype", i].Value == null)//بررسی وارد شدن نوع تخفیف
                        {
                            MessageBox.Show(" نوع تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfiftype"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["takhfifType", i].Value.ToString() == string.Empty)
                        {
                            MessageBox.Show("نوع تخفیف در خط شماره  " + rCount + " وارد نشده است ", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            grid1.Rows[i].Cells["takhfiftype"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }
                }


            }
        }

        private void comboBox2_Enter(object sender, EventArgs e)
        {
            

        }

        

        /// <summary>
        /// Clears dontDoActions when the invoice number box gets focus and highlights the box in
        /// yellow. nTextBox1_Leave sets the color back to white.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            dontDoActions = false;
            nTextBox1.BackColor = Color.Yellow;
        }


        /// <summary>
        /// Switches the input language to Persian and highlights the box. While no customer is
        /// chosen, it opens the modal CustomerSelect dialog with the caller name
        /// "CylaNoMainFormFactor" and a one-item array holding "customer". ShowDialog blocks until
        /// that dialog closes.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.Yellow;
            Public.CommonHelpers.SetLanguageToPersian();
            if (comboBox1.Tag == string.Empty || comboBox1.Tag == null)
            {
                string[] z = new[] {
                    "customer"
                };
                Public.CustomerSelect mainFormForooshTazminiWithBarcodeSelectSpecialKala =
                    new Public.CustomerSelect("CylaNoMainFormFactor", z);
                mainFormForooshTazminiWithBarcodeSelectSpecialKala.ShowDialog();

                

            }
        }

        /// <summary>
        /// Restores the color and calls TekrariBase on every exit from the box. When a customer is
        /// chosen and factorType is "foroosh" or "bkharid", it runs two independent debt checks,
        /// each controlled by its own flag in settingKharidForoosh for the current fpCode. The
        /// first only warns. The second warns and then blocks the invoice, so both messages can
        /// appear one after the other.
        /// </summary>
        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;
            TekrariBase();
            DataTable dt = new DataTable();

            if (comboBox1.Tag != string.Empty && comboBox1.Tag != null)
            {
                
            if (factorType == "foroosh" || factorType == "bkharid")
            {
                dt =
                    Public.DBManagement.MainAction.PublicSelect(
                        "select saqfForooshMSG from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                // With no settings row for this fpCode, nothing is checked and no message is
                // shown.
                if (dt.Rows.Count < 1)
                {

                }
                else
                {
                    if (dt.Rows[0]["saqfForooshMSG"].ToString() == "1")
                    {
                        // The balance is taken over the very wide date range "1300/01/01" to
                        // "1450/01/01". Only a negative balance goes on to the ceiling test.
                        double mande = Public.CommonHelpers.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode);
                        if (mande < 0)
                        {
                            dt =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                // A ceiling of 0 or less switches the test off for this customer.
                                // Otherwise the size of the negative balance is compared with it.
                                // For example, a balance of -5,000,000 against a ceiling of
                                // 3,000,000 gives 5,000,000 > 3,000,000, and the warning is shown.
                                if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                {

                                    if (Math.Abs(mande) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                    {
                                        MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده", "توجه", MessageBoxButtons.OK,
                                            MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);


                                    }
                                }
                            }
                        }
                    }
                }


            }



            // This is the same balance and ceiling test as above, controlled by
            // saqfForooshLetFactor instead of saqfForooshMSG. Here a customer over the ceiling is
            // not only warned but also stopped.
            if (factorType == "foroosh" || factorType == "bkharid")
            {
                dt =
                    Public.DBManagement.MainAction.PublicSelect(
                        "select saqfForooshLetFactor from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {

                }
                else
                {
                    if (dt.Rows[0]["saqfForooshLetFactor"].ToString() == "1")
                    {
                        double mande = Public.CommonHelpers.BedBesStatus(comboBox1.Tag.ToString(), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode);
                        if (mande < 0)
                        {
                            dt =
                                Public.DBManagement.MainAction.PublicSelect(
                                    "select saqfForoosh from contacts where pk = " + comboBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                if (Convert.ToDouble(dt.Rows[0]["saqfForoosh"]) > 0)
                                {

                                    if (Math.Abs(mande) > Convert.ToDouble(dt.Rows[0]["saqfForoosh"]))
                                    {
                                        MessageBox.Show("بدهکاری این مشتری از سقف فروش بیشتر شده ، در نتیجه اجازه ثبت فاکتور جدید ندارید", "توجه", MessageBoxButtons.OK,
                                            MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        // Runs the click action of toolStripButton1 through
                                        // PerformClick, then leaves the handler at once, so the
                                        // statements after this block do not run.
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
            // Releases the table. When no customer was chosen, this is the empty table created at
            // the start.
            dt.Dispose();
        }
        /// <summary>
        /// Clears the highlight. In any status other than "edit", an empty invoice number pulls
        /// focus back to the box. Otherwise the number is looked up in factorHeader for the same
        /// fpCode and factorType. A match shows a message, clears the box and refocuses it, so the
        /// same number cannot be entered twice for one type.
        /// </summary>
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;

            if (status != "edit")
            {
                if ((nTextBox1.Text == string.Empty))
                {
                    nTextBox1.Focus();
                }
                else
                {
                    DataTable dt = new DataTable();
                    // SimpleText is used for the lookup, while the empty test above reads Text.
                    // Single quotes are doubled so a quote inside a code stays within the SQL
                    // string literal. For example, the input AB'1 becomes 'AB''1'.
                    dt =
                        Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where code = '" +
                                                                    Convert.ToString(nTextBox1.SimpleText).Replace("'", "''") + "' and fpCode = " +
                                                                    Public.PublicVars.fpCode +
                                                                    " and factorType ='" + factorType.Replace("'", "''") + "'");
                    if (dt.Rows.Count < 1)
                    {

                    }
                    else
                    {
                        MessageBox.Show("کاربرگرامی، این کد قبلا استفاده شده، لطفا کد دیگری را استفاده کنید", "توجه", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        nTextBox1.Text = string.Empty;
                        nTextBox1.Focus();
                    }
                    dt.Dispose();
                }

            }

        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Any removal of rows renumbers the remaining rows through SetRowNo, so the shown numbers
        /// stay continuous.
        /// </summary>
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {

            SetRowNo();

        }

        /// <summary>
        /// Rows added by the user or by code are renumbered the same way as after a removal.
        /// </summary>
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            
            SetRowNo();
            
            try
            {
               
            }
            catch (Exception)
            {
            }
        }
    }

}
