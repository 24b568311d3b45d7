/*
 * Manages one receipt document on this form. It starts a blank document, loads one passed in by
 * other code, deletes it together with its cheques, postings, images and rows, and edits its
 * cheque list. buttonX2_Click takes the code value that Class1.maxNumber returns and resets the
 * fields, and toolStripButton1_Click does that plus a fuller reset of the date, the tables and the
 * accounting-code boxes. Daryaft_Activated reads request fields (relatedFactorPK, ctdt, dPK,
 * daryaftListPK, date, customerName) on each activation and empties most of them after use, so
 * they act as one-shot requests. The status field ("new" or "edit") decides whether the customer
 * may be filled from a related record and whether deletion runs at all.
 */
using Hesabdari;
using Public;
using Public.DBManagement;
using DBManagement = Public.DBManagement;
using Public.DBManagement.MainDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using static Public.Class1;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {
        /// <summary>
        /// Empties the cheque-entry fields, both grids, the cash, card and cheque amount boxes, the
        /// customer box (text and Tag), textBox1, calendar1 and label18. The discount box nTextBox7
        /// and the code box nTextBox5 are left alone; buttonX2_Click resets nTextBox7 itself after
        /// calling this.
        /// </summary>
        private void Form_Clear()
        {
            textBox2.Text = String.Empty;
            textBox3.Text = String.Empty;
            textBox6.Text = String.Empty;
            calendar2.ClearDate();
            textBox4.Text = String.Empty;
            nTextBox4.Text = "0";
            // grid1 holds the cheques; clearing it here only empties the screen, and no database
            // row is touched by this method.
            grid1.Rows.Clear();
            nTextBox3.Text = "0";
            grid2.Rows.Clear();
            nTextBox2.Text = "0";
            nTextBox8.Text = "0";
            nTextBox1.Text = "0";
            textBox5.Tag = String.Empty;
            textBox5.Text = String.Empty;
            textBox1.Text = String.Empty;
            calendar1.ClearDate();
            label18.Text = String.Empty;
            label18.Tag = String.Empty;
        }
        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The code comes from Class1.maxNumber over the Code column of daryaft, scoped by the
            // current PublicVars.fpCode.
            nTextBox5.Text = Class1.maxNumber("Code", "daryaft", PublicVars.fpCode).ToString();
            textBox5.Tag = String.Empty;
            textBox5.Text = String.Empty;
            label18.Tag = String.Empty;
            label18.Text = String.Empty;
            factorCodeTxt.Tag = "";
            factorCodeTxt.Text = String.Empty;
            // buttonX3 is clicked before Form_Clear, so anything its handler puts in the fields
            // Form_Clear covers is cleared again.
            buttonX3.PerformClick();
            Form_Clear();
            nTextBox7.Text = "0";
            // The discount box becomes editable again for the new document.
            nTextBox7.ReadOnly = false;
            // status "new" lets Daryaft_Activated fill the customer from a related record, and
            // toolStripButton3_Click does nothing in this status.
            status = "new";
            nTextBox5.Focus();
            nTextBox5.Select();
        }


        private void Daryaft_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key goes to the main window's global hotkey handler first, then the form
            // shortcuts below are checked; the keys tested are all different, so one press matches
            // at most one of them.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                // Button2 (No) is the default, so pressing Enter at this prompt keeps the form
                // open.
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.P && e.Control == true)
            {
                toolStripButton5.PerformButtonClick();
            }
            if (e.KeyCode == Keys.Insert)
            {
                // Insert starts a new document through the same handler as buttonX2.
                buttonX2.PerformClick();
            }
            if (e.KeyCode == Keys.F2)
            {
                buttonX1.PerformClick();
            }
            if (e.KeyCode == Keys.F5)
            {
                buttonX4.PerformClick();
            }
            if (e.KeyCode == Keys.D && e.Control == true)
            {
                // Ctrl+D runs the delete handler toolStripButton3_Click with all of its
                // confirmations.
                toolStripButton3.PerformClick();
            }
        }

        private void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // An empty box opens CustomerSelect limited to "customer" with its control box
                // hidden; the dialog is modal, and Daryaft_Activated runs again when this form is
                // reactivated after it closes.
                if (textBox5.Text == string.Empty)
                {
                    CustomerSelect cs = new CustomerSelect("Daryaft", new string[] { "customer" });
                    CustomerSelect.showControlBox = false;
                    cs.ShowDialog();
                }
                else
                {

                    // For numeric text the lookup key is the pk parsed from textBox5.Tag, not the
                    // typed number; if the Tag does not parse, contactPK stays 0 and the query
                    // asks for pk 0.
                    if (IsNumber(textBox5.Text.Trim()))
                    {
                        DataTable dt = new DataTable();
                        long contactPK;
                        long.TryParse(Convert.ToString(this.textBox5.Tag), out contactPK);
                        // The contact must also belong to the current fpCode; when no row matches,
                        // the box keeps its text and focus stays where it is.
                        dt = DBManagement.MainAction.PublicSelect("select HAName,HAFamily,HOName,PK,code from contacts where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count > 0)
                        {
                            textBox5.Tag = dt.Rows[0]["pk"].ToString();
                            // The shown name is HAFamily, HAName and HOName joined by single
                            // spaces, e.g. "A", "B" and an empty HOName give "A B " with a
                            // trailing space.
                            textBox5.Text = dt.Rows[0]["HAFamily"].ToString() + " " + dt.Rows[0]["HAName"].ToString() + " " + dt.Rows[0]["HOName"].ToString();
                            nTextBox1.Focus();
                        }
                    }
                    else
                    {
                        // Text without a chosen contact (empty Tag) opens the selector; once a Tag
                        // is set, Enter just moves on to the amounts.
                        if (textBox5.Tag.ToString() == string.Empty)
                        {
                            CustomerSelect cs = new CustomerSelect("Daryaft", new string[] { "customer" });
                            CustomerSelect.showControlBox = false;
                            cs.ShowDialog();
                        }
                        else
                        {
                            // Focus skips to nTextBox2 when the cash box nTextBox1 is disabled.
                            if (nTextBox1.Enabled == false)
                            {
                                nTextBox2.Focus();
                            }
                            else
                            {
                                nTextBox1.Focus();
                            }
                        }
                    }
                }
            }
            // Inside the customer box F5 clicks buttonX6 and F7 clicks buttonX5, while
            // Daryaft_KeyDown maps F5 to buttonX4 for the form.
            if (e.KeyCode == Keys.F5)
            {
                buttonX6.PerformClick();
            }
            if (e.KeyCode == Keys.F7)
            {
                buttonX5.PerformClick();
            }
        }

        /// <summary>
        /// Runs on every activation, including after modal dialogs opened from this form close. It
        /// handles, in this order, a related invoice or loan, the total from ctdt, a document to
        /// open by dPK or daryaftListPK, a date and a chosen customer, and it ends by focusing
        /// calendar1.
        /// </summary>
        private void Daryaft_Activated(object sender, EventArgs e)
        {
            // relatedFactorPK is not reset here, so this lookup repeats on every activation while
            // it stays positive.
            if (relatedFactorPK > 0)
            {
                DataTable dt = new DataTable();
                // Index 2 or no selection (-1) reads vam, any other index reads factorHeader; both
                // queries alias their columns to customerPK and code so the lines below can read
                // either.
                if (comboBox4.SelectedIndex == 2 || comboBox4.SelectedIndex == -1)
                {
                    dt = DBManagement.MainAction.PublicSelect("select contactPK as customerPK,pk as code from vam where pk = " + relatedFactorPK + " and fpCode = " + PublicVars.fpCode);
                }
                else
                {
                    dt = DBManagement.MainAction.PublicSelect("select customerPK,code from factorHeader where pk = " + relatedFactorPK + " and fpCode = " + PublicVars.fpCode);
                }
                try
                {
                    // The Tag is set before the row is read, so when no row matches it still holds
                    // relatedFactorPK while the text keeps its old value; the empty catch swallows
                    // the missing-row error.
                    factorCodeTxt.Tag = relatedFactorPK;
                    factorCodeTxt.Text = dt.Rows[0]["code"].ToString();
                }
                catch { }
                // comboBox4 moves to index 2 only after the query, so the table read above follows
                // the combo's earlier selection.
                if (relatedFactorSource == "vam")
                {
                    comboBox4.SelectedIndex = 2;
                }
                // The customer is taken from the related record only for a new document, so an
                // opened document keeps its own customer.
                if (status == "new")
                {

                    try
                    {
                        textBox5.Tag = dt.Rows[0]["customerPK"];
                        textBox5.Text = GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
                    }
                    catch { }
                }
                dt.Dispose();
            }

            // The receivable text is written only while textBox1 is empty, so typed text is kept.
            // Example: ctdt rows with totalPrice3 1200000 and 300000 give 1500000, formatted by
            // Class1.money and followed by " | " and description; if any value fails to convert,
            // only description is shown.
            if (ctdt.Rows.Count > 0)
            {
                if (textBox1.Text == string.Empty)
                {
                    try
                    {
                        double factorTotalPrice = 0;

                        for (int i = 0; i < ctdt.Rows.Count; i++)
                        {
                            factorTotalPrice += Convert.ToDouble(ctdt.Rows[i]["totalPrice3"]);
                        }
                        textBox1.Text = "مبلغ قابل دریافت : " + Class1.money(factorTotalPrice.ToString()) + " | " + description;
                    }
                    catch
                    {
                        textBox1.Text = description;
                    }
                }
            }

            // dPK opens an existing document in edit mode: its code is read, GetInfo is called,
            // and an Enter key is queued to the focused code box. dPK is reset to 0 so the next
            // activation does not load it again.
            if (dPK > 0)
            {
                status = "edit";
                nTextBox5.Tag = dPK;
                DataTable dt = new DataTable();
                dt = DBManagement.MainAction.PublicSelect("select code from daryaft where fpCode = " + PublicVars.fpCode + " and pk = " + dPK);
                nTextBox5.Text = dt.Rows[0]["code"].ToString();
                nTextBox5.Focus();
                GetInfo();
                SendKeys.Send("{ENTER}");
                dPK = 0;
                // Only this path sets the refresh flags of Daftar, ContactActionHistory,
                // BedehkararanGrid and BestankararanGrid.
                Hesabdari.TarazSys.Daftar.refresh = true;
                Reports.ContactActionHistory.refresh = true;
                Reports.BedehkararanGrid.refresh = true;
                Reports.BestankararanGrid.refresh = true;
                calendar1.SetFocusToDayBox();
            }

            // Same loading path for daryaftListPK, but a Tab is queued instead of Enter, buttonX6
            // is disabled and no refresh flags are set.
            if (daryaftListPK > 0)
            {
                status = "edit";
                nTextBox5.Tag = daryaftListPK;
                DataTable dt = new DataTable();
                dt = DBManagement.MainAction.PublicSelect("select code from daryaft where fpCode = " + PublicVars.fpCode + " and pk = " + daryaftListPK);
                nTextBox5.Text = dt.Rows[0]["code"].ToString();
                nTextBox5.Focus();
                GetInfo();
                SendKeys.Send("{TAB}");
                buttonX6.Enabled = false;
                daryaftListPK = 0;
                calendar1.SetFocusToDayBox();
            }


            // date is a one-shot value: it is applied to calendar1 and then emptied.
            if (date != string.Empty)
            {
                calendar1.SetDate(date);
                date = string.Empty;
            }

            if (customerName != string.Empty)
            {
                // A null customerName is skipped and left as it is; only a non-empty name is
                // applied and cleared.
                if (customerName != null)
                {
                    // The tShenavar1 manual selection under "ashkhas" moves from the previous
                    // customer (oldCustomerPK) to the new one, and oldCustomerPK then holds the
                    // new pk for the next switch.
                    List<string[]> myList1 = new List<string[]>();
                    myList1.Add(new string[] { "ashkhas", oldCustomerPK.ToString() });
                    tShenavar1.UnSetManual(myList1);

                    oldCustomerPK = customerPK;
                    List<string[]> myList2 = new List<string[]>();
                    myList2.Add(new string[] { "ashkhas", oldCustomerPK.ToString() });
                    tShenavar1.SetManual(myList2);
                    textBox5.Tag = customerPK;
                    textBox5.Text = customerName;
                    // Emptying customerName and zeroing customerPK keeps a later activation from
                    // applying the same customer again.
                    customerName = string.Empty;
                    customerPK = 0;
                }
            }
            // calendar1 gets focus last, after any SetFocusToDayBox call above.
            calendar1.Focus();
        }

        /// <summary>
        /// Full reset for a new document: on top of buttonX2's reset it re-enables
        /// toolStripButton3, buttonX1 and buttonX6, sets calendar1 to the current date with the
        /// current time in its Tag, and clears images, the account-list table, vamPK, the related
        /// invoice and the accounting-code boxes.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            imageTbl.Rows.Clear();
            tShenavar1.UnSelectItems();
            toolStripButton3.Enabled = true;
            buttonX1.Enabled = true;
            // buttonX2 runs before the date is set because its Form_Clear call clears calendar1;
            // reversing the order would leave the date empty.
            buttonX2.PerformClick();
            buttonX6.Enabled = true;
            calendar1.SetDate(Public.Class1.GetCurrentDate());
            calendar1.Tag = Public.Class1.GetCurrentTime();
            hesabListTbl.Rows.Clear();
            vamPK = 0;
            factorCodeTxt.Text = string.Empty;
            factorCodeTxt.Tag = String.Empty;
            buttonX16.Tag = String.Empty;
            chequeDescriptionTxt.Text = string.Empty;
            naqdiHesabdariCodeTxt.Text = string.Empty;
            naqdiHesabdariCodeTxt.Tag = String.Empty;
            bankHesabdariCodeTxt.Text = string.Empty;
            bankHesabdariCodeTxt.Tag = String.Empty;
            asnadHesabdariCodeTxt.Tag = String.Empty;
            asnadHesabdariCodeTxt.Text = string.Empty;
            takhfifHesabdariCodeTxt.Tag = string.Empty;
            takhfifHesabdariCodeTxt.Text = string.Empty;

        }

        /// <summary>
        /// Right arrow or Enter moves to nTextBox2; Enter is also handled in comboBox3_KeyPress,
        /// which sends focus to textBox1.
        /// </summary>
        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                nTextBox2.Focus();
            }
            if (e.KeyCode == Keys.Return)
            {
                nTextBox2.Focus();
            }
        }

        private void comboBox3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                textBox1.Focus();
            }
        }

        private void nTextBox5_TextChanged(object sender, EventArgs e)
        {

        }

        private void calendar2_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Entering an empty customer box highlights it yellow and opens CustomerSelect at once
        /// with "crud" access. The list is "daramad" alone when source is "daramad", otherwise
        /// customer, shoraka and hazineh; the Enter-key path in textBox5_KeyDown passes "customer"
        /// only.
        /// </summary>
        private void textBox5_Enter(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.Yellow;
            if (textBox5.Text == string.Empty)
            {
                string[] a;
                if (source == "daramad")
                    a = new string[] { "daramad" };
                else
                    a = new string[] { "customer", "shoraka", "hazineh" };
                CustomerSelect cs = new CustomerSelect("Daryaft", a);
                cs.accessCustomers = "crud";
                CustomerSelect.showControlBox = false;
                cs.ShowDialog();
            }
        }

        /// <summary>
        /// بررسی این که آیا چکهایی که در گرید وجود دارند همگی اعتبار دارند یا نه
        /// </summary>
        /// <returns>اگر همه چکها اعتبار داشته باشند مقدار بازگشتی صحیح خواهد بود</returns>
        private bool DoChequesHasRole()
        {
            // Starts true, so an empty grid, or one holding only new (null-state) cheques, passes.
            // The loop stops at the first saved cheque whose state is not 1; e.g. states null, 1,
            // 3 return false at the third row.
            bool returnValue = true;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (grid1["state", i].Value == null)//چک جدید
                {
                    continue;
                }
                if (Convert.ToInt16(grid1["state", i].Value) != 1)
                {
                    returnValue = false;
                    break;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Deletes the open document only in "edit" status and with "daryaftdel" access. After
        /// confirmation the GetPassword dialog must set hasPermitToDeleteFactor, and the flag is
        /// reset at once so every delete asks again. With cheques present, a second confirmation
        /// and DoChequesHasRole must both pass, otherwise the handler returns before anything is
        /// removed.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (status == "edit")
            {
                if (HasAccessIUD("daryaftdel") == true)
                {
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        GetPassword gp = new GetPassword("daryaft", 0);
                        gp.ShowDialog();
                        if (hasPermitToDeleteFactor)
                        {

                            hasPermitToDeleteFactor = false;
                            if (grid1.Rows.Count > 0)
                            {

                                if (MessageBox.Show("در این سند چکهایی ثبت شده اند ، آیا هنوز مایل به حذف هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    if (DoChequesHasRole())
                                    {
                                        // The SMS and audit entry come before any deletion because
                                        // the description is built from form fields that are
                                        // cleared at the end.
                                        SendSMSDeleteDaryaft(daryaftPK);
                                        UsersHistory.Reset();
                                        UsersHistory.UsersHistory_date = GetCurrentDate();
                                        UsersHistory.UsersHistory_description = "حذف سند دریافت به شماره " + " " + nTextBox5.SimpleText + " مربوط به " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد " + nTextBox2.Text + " دریافت تخفیف " + nTextBox7.Text + " نام مشتری: " + textBox5.Text.Trim();
                                        UsersHistory.UsersHistory_time = GetCurrentTime();
                                        UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        UsersHistory.UsersHistory_source = "daryaft";
                                        UsersHistory.Insert(PublicVars.publicConString);

                                        // DeleteShenavar runs for each code number before Delete,
                                        // with tShenavar1 unselected in between; this branch also
                                        // passes 2, which the no-cheque branch does not.
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 24, PublicVars.fpCode);//حذف چک
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 25, PublicVars.fpCode);//حذف چکهای دریافتی
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);//حذف فاکتور مربوطه
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 43, PublicVars.fpCode);//حذف نقدی حساب
                                        tShenavar1.UnSelectItems();
                                        SodooreAsnad.Delete(daryaftPK, 24, PublicVars.fpCode);
                                        SodooreAsnad.Delete(daryaftPK, 25, PublicVars.fpCode);
                                        SodooreAsnad.Delete(daryaftPK, 2, PublicVars.fpCode);//حذف فاکتور مربوطه
                                        SodooreAsnad.Delete(daryaftPK, 43, PublicVars.fpCode);//حذف نقدی حساب
                                        SodooreAsnad.Delete(daryaftPK, 69, PublicVars.fpCode);//حذف اسناد حسابداری
                                        // Each cheque gets its own audit line, then its links
                                        // and its row; its postings went with the receipt's above.
                                        for (int i = 0; i < grid1.Rows.Count; i++)
                                        {
                                            //حذف چکهای محزر کننده به صورت تکی

                                            UsersHistory.Reset();
                                            UsersHistory.UsersHistory_date = GetCurrentDate();
                                            UsersHistory.UsersHistory_description = "حذف سند دریافت به شماره " + " " + nTextBox5.SimpleText + " | حذف چک مشتری به شماره " + grid1["checkNo", i].Value + " شماره حساب " + grid1["hesabNo", i].Value + " سررسید " + grid1["sarresidDate", i].Value + " بانک " + grid1["bank1", i].Value.ToString() + " شعبه " + grid1["shobe", i].Value + " مبلغ " + grid1["price", i].Value;
                                            UsersHistory.UsersHistory_time = GetCurrentTime();
                                            UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            UsersHistory.UsersHistory_source = "daryaft";
                                            UsersHistory.Insert(PublicVars.publicConString);
                                            // The cheque's pk and fields are read from grid1, so
                                            // this loop must run before grid1.Rows.Clear below;
                                            // Class1.DeleteChequeCompletely is called first, then
                                            // the cheque row is deleted by pk.
                                            Class1.DeleteChequeCompletely(Convert.ToInt64(grid1["pk", i].Value), PublicVars.fpCode);
                                            DBManagement.MainAction.PublicIUD("delete from cheque where pk = " + Convert.ToInt64(grid1["pk", i].Value));
                                        }
                                        grid1.Rows.Clear();
                                        nTextBox2.Text = "0";
                                        DeleteImage(daryaftPK, "daryaft", PublicVars.fpCode);
                                        // Rows in daryaftBank, daryaft and daryaftCheque are
                                        // removed by daryaftPK after the document's images.
                                        DBManagement.MainAction.PublicIUD("delete from daryaftBank where daryaftpk = " + daryaftPK);
                                        DBManagement.MainAction.PublicIUD("delete from daryaft where pk = " + daryaftPK);
                                        DBManagement.MainAction.PublicIUD("delete from daryaftCheque where daryaftpk = " + daryaftPK);
                                        // Only the form is cleared after deletion; status and
                                        // nTextBox5 keep their values.
                                        textBox2.Text = String.Empty;
                                        textBox3.Text = String.Empty;
                                        calendar2.ClearDate();
                                        textBox4.Text = String.Empty;
                                        nTextBox4.Text = "0";
                                        nTextBox3.Text = "0";
                                        grid2.Rows.Clear();
                                        nTextBox1.Text = "0";
                                        nTextBox7.Text = "0";
                                        textBox5.Text = String.Empty;
                                        textBox1.Text = String.Empty;
                                        calendar1.ClearDate();
                                    }
                                    else
                                    {
                                        MessageBox.Show("کاربر گرامی ، بعضی از چکهای دریافتی دارای گردش هستند مثلا وصول شده اند ، خرج شده اند ، برگشت خورده اند و یا حالتهای دیگر ، بنابراین این سند قابل حذف نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // Without cheques no second confirmation is asked; the same SMS,
                                // audit, posting and table deletions run except the calls with
                                // code 2, and nTextBox7 is not reset in this branch.
                                SendSMSDeleteDaryaft(daryaftPK);
                                UsersHistory.Reset();
                                UsersHistory.UsersHistory_date = GetCurrentDate();
                                UsersHistory.UsersHistory_description = "حذف سند دریافت به شماره " + " " + nTextBox5.SimpleText + "مربوط به " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد " + nTextBox2.Text + " دریافت تخفیف " + nTextBox7.Text + " نام مشتری: " + textBox5.Text.Trim();
                                UsersHistory.UsersHistory_time = GetCurrentTime();
                                UsersHistory.UsersHistory_userName = PublicVars.userName;
                                UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                UsersHistory.UsersHistory_source = "daryaft";
                                UsersHistory.Insert(PublicVars.publicConString);

                                SodooreAsnad.DeleteShenavar(daryaftPK, 24, PublicVars.fpCode);//حذف چک
                                SodooreAsnad.DeleteShenavar(daryaftPK, 25, PublicVars.fpCode);//حذف چکهای دریافتی
                                SodooreAsnad.DeleteShenavar(daryaftPK, 43, PublicVars.fpCode);//حذف نقدی حساب
                                tShenavar1.UnSelectItems();
                                SodooreAsnad.Delete(daryaftPK, 24, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 25, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 43, PublicVars.fpCode);//حذف نقدی حساب
                                SodooreAsnad.Delete(daryaftPK, 69, PublicVars.fpCode);//حذف اسناد حسابداری
                                grid1.Rows.Clear();
                                nTextBox2.Text = "0";
                                DeleteImage(daryaftPK, "daryaft", PublicVars.fpCode);
                                DBManagement.MainAction.PublicIUD("delete from daryaftBank where daryaftpk = " + daryaftPK);
                                DBManagement.MainAction.PublicIUD("delete from daryaft where pk = " + daryaftPK);
                                DBManagement.MainAction.PublicIUD("delete from daryaftCheque where daryaftpk = " + daryaftPK);
                                textBox2.Text = String.Empty;
                                textBox3.Text = String.Empty;
                                calendar2.ClearDate();
                                textBox4.Text = String.Empty;
                                nTextBox4.Text = "0";
                                nTextBox3.Text = "0";
                                grid2.Rows.Clear();
                                nTextBox1.Text = "0";
                                textBox5.Text = String.Empty;
                                textBox1.Text = String.Empty;
                                calendar1.ClearDate();
                            }
                            // Reached only after one of the two branches has deleted the document;
                            // the refusal paths return before this line.
                            SuccessMessage();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Every mouse click on the cheque grid calls fillData, whatever cell or empty area is
        /// clicked.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            fillData();
        }

        /// <summary>
        /// Prepares the cheque fields for a new cheque: chequeStatus "new", textBox4.Tag "-1",
        /// amount editable and focus on textBox2. Any exception, such as comboBox1 having no items
        /// for SelectedIndex 0, is shown in a message box.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                chequeStatus = "new";
                textBox2.Text = String.Empty;
                textBox3.Text = String.Empty;
                textBox6.Text = String.Empty;
                calendar2.ClearDate();
                comboBox1.SelectedIndex = 0;
                textBox4.Text = String.Empty;
                textBox4.Tag = "-1";
                nTextBox4.Text = "0";
                nTextBox4.ReadOnly = false;
                textBox2.Focus();
                textBox2.Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// nTextBox6 gets cash (nTextBox1) + cheques (nTextBox2) + card (nTextBox3) + discount
        /// (nTextBox7), read through SimpleText and stored in both Tag and Text; e.g. 500000 +
        /// 200000 + 100000 + 0 gives 800000.
        /// </summary>
        private void CalcTotalPrice()
        {
            try
            {
                // Empty Text becomes "0" only for nTextBox3, nTextBox1 and nTextBox7; nTextBox2 is
                // not checked here.
                if (nTextBox3.Text == string.Empty)
                {
                    nTextBox3.Text = "0";
                }
                if (nTextBox1.Text == string.Empty)
                {
                    nTextBox1.Text = "0";
                }
                if (nTextBox7.Text == string.Empty)
                {
                    nTextBox7.Text = "0";
                }
                // If any conversion fails, the swallowed exception leaves nTextBox6's Tag and Text
                // at their previous values.
                nTextBox6.Tag = Convert.ToString(Convert.ToDouble(nTextBox1.SimpleText) + Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(nTextBox3.SimpleText) + Convert.ToDouble(nTextBox7.SimpleText));
                nTextBox6.Text = Convert.ToString(Convert.ToDouble(nTextBox1.SimpleText) + Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(nTextBox3.SimpleText) + Convert.ToDouble(nTextBox7.SimpleText));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Works on the row of grid1.CurrentCell; if CurrentCell is null the exception is shown by
        /// the catch. A saved cheque in state 1 is removed and its pk added to deletedCheques;
        /// states 2, 3, 4, 5 and 7 each give a refusal message, and any other state does nothing.
        /// TotalPriceCheck runs only after a removal.
        /// </summary>
        private void toolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count > 0)
                {
                    // An unsaved cheque is removed and the totals are recalculated. Its pk still
                    // goes into deletedCheques.
                    if (grid1["state", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        deletedCheques.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        this.grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                        textBox4.Tag = "-1";
                        TotalPriceCheck();
                    }
                    else
                    {
                        if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                        {
                            // Unlike the null-state case above, textBox4.Tag is not reset here.
                            deletedCheques.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                            this.grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                            TotalPriceCheck();
                        }
                        else
                        {
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                            {
                                MessageBox.Show("این چک به حساب گذاشته شده و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "3")
                            {
                                MessageBox.Show("این چک وصول شده است و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "4")
                            {
                                MessageBox.Show("این چک را نقد کرده ایم و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "5")
                            {
                                MessageBox.Show("این چک را خرج کرده ایم درنتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "7")
                            {
                                MessageBox.Show("این چک برگشت خورده است و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
