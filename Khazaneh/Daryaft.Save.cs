/*
 * Validates and saves one daryaft record from this form, then reports the outcome to the user. In
 * "new" status it inserts the daryaft row first and uses the returned key to link every child row.
 * Those child rows are account lines, bank rows, cheques with their link rows, images and
 * user-history entries. In "edit" status it updates the row in place, then deletes and re-inserts
 * the account lines and bank rows, removes deleted cheques, and inserts or updates the other
 * cheques according to the grid's "edited" mark. Both paths then rebuild accounting entries
 * through SodooreAsnad, one group per amount field, and can print a receipt from the saved row
 * through a Stimulsoft report. Form fields such as status, daryaftPK, hesabListTbl,
 * deletedCheques, source and autoClose carry state between this handler and the rest of the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Khazaneh;
using Public;
using MainDB = Public.DBManagement.MainDB;
using Public.DBManagement;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {
        /// <summary>
        /// Save handler: everything runs inside one try, so any conversion or lookup failure ends
        /// the save with the exception message box. The resets after the catch run only when the
        /// try finishes or throws; the early "return" statements skip them.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                SetShenavarElements();
                var prevDateUserTbl = new DataTable();
                // Per-period date control: when PrevDateUsers has no row for this fpCode the
                // calendar stays usable. Otherwise the chosen Shamsi date is converted to Miladi
                // and checked for the current user. A rejected date is cleared, so the empty-date
                // check further down stops the save.
                prevDateUserTbl = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
                if (prevDateUserTbl.Rows.Count == 0)
                {
                    calendar1.Enabled = true;
                }
                else
                {
                    if (!Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()),
                        PublicVars.userPK))
                    {
                        calendar1.ClearDate();
                    }
                }

                // Without hasLock, the number of daryaft rows in this fpCode is capped. For
                // example, 99 existing rows lets the save go on, while 100 or more opens the
                // ExamVersion dialog and returns before anything is written.
                if (!PublicVars.hasLock)
                {
                    var daryaftTbl = new DataTable();
                    daryaftTbl = MainAction.PublicSelect("select count(pk) as co from daryaft where fpCode = " + PublicVars.fpCode);
                    if (daryaftTbl.Rows.Count >= 1)
                    {
                        if (Convert.ToInt64(daryaftTbl.Rows[0]["co"]) >= 100)
                        {
                            var x = new ExamVersion();
                            x.ShowDialog();
                            return;
                        }
                    }
                    // Disposed only on the path that falls through; the early return above leaves
                    // it to the garbage collector.
                    daryaftTbl.Dispose();

                }

                // Builds the bank summary from the displayed grid2 values, one " | " segment per
                // row, for example two rows give two segments. It is only appended to the history
                // text, while the saved bank rows read the cell Tags instead.
                string bankStr = string.Empty;
                if (grid2.Rows.Count > 0)
                {
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        bankStr += " | بانک: " + grid2["bank2", i].Value.ToString() + " , مبلغ: " + grid2["price2", i].Value.ToString();
                    }
                }
                // When the cash, cheque, bank and discount fields are all zero, no branch runs:
                // nothing is saved, printed or shown. A field that does not parse as a number
                // throws here and lands in the outer catch.
                if (Convert.ToDouble(nTextBox1.SimpleText) == 0 && Convert.ToDouble(nTextBox2.SimpleText) == 0 &&
                    Convert.ToDouble(nTextBox3.SimpleText) == 0 && Convert.ToDouble(nTextBox7.SimpleText) == 0)
                {}
                else if (calendar1.GetDate() == string.Empty)
                {
                    MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else if (Class1.IsDateInFPRange(calendar1.GetDate(), PublicVars.fpCode))
                {
                    // A bank amount needs a bank picked in comboBox2; the user is sent to the
                    // "bank" tab to fix it.
                    if (Convert.ToDouble(nTextBox3.SimpleText) > 0 && comboBox2.SelectedIndex == -1)
                    {
                        MessageBox.Show("لطفا بانک را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        tabControl1.SelectedTab = tabControl1.Tabs["bank"];
                        comboBox2.Focus();
                        return;
                    }
                    // A cheque amount needs at least one cheque row in grid1 before anything is
                    // written.
                    if (Convert.ToDouble(nTextBox2.SimpleText) > 0 && grid1.Rows.Count == 0)
                    {
                        MessageBox.Show("مشخصات هیچ چکی وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        tabControl1.SelectedTab = tabControl1.Tabs["asnad"];
                        textBox2.Focus();
                        return;
                    }
                    // A bank amount also needs at least one row in grid2, because the bank rows
                    // saved later come only from grid2.
                    if (Convert.ToDouble(nTextBox3.SimpleText) > 0 && grid2.Rows.Count == 0)
                    {
                        MessageBox.Show("هیچ دریافت بانکی وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        tabControl1.SelectedTab = tabControl1.Tabs["bank"];
                        nTextBox3.Focus();
                        return;
                    }
                    // The document number is required; both save paths convert it with
                    // Convert.ToInt64.
                    if (nTextBox5.Text == string.Empty)
                    {
                        MessageBox.Show("شماره سند را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        nTextBox5.Focus();
                        return;
                    }
                    if (nTextBox7.Text == string.Empty)
                    {
                        nTextBox7.Text = "0";
                    }
                    if (calendar1.GetDate() == string.Empty)
                    {
                        MessageBox.Show("لطفا تاریخ سند را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        calendar1.Focus();
                        return;
                    }
                    // The customer name must be filled; its key is read from textBox5.Tag for the
                    // record, the cheques and the Daramad hand-off.
                    if (textBox5.Text == string.Empty)
                    {
                        MessageBox.Show("لطفا نام مشتری را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        textBox5.Focus();
                        return;
                    }

                    // With the third entry of comboBox4 chosen, the record is tied to "vam" with
                    // the key typed in factorCodeTxt; non-numeric text throws into the outer
                    // catch. Only the insert path reads these two fields; the edit update takes
                    // buttonX16.Tag and factorCodeTxt.Tag instead.
                    if (comboBox4.SelectedIndex == 2)
                    {
                        relatedFactorSource = "vam";
                        relatedFactorPK = Convert.ToInt64(factorCodeTxt.Text.Trim());
                    }

                    // code receives the saved document number and is used afterwards to reload the
                    // row for printing; if no save path assigns it, the print lookup searches for
                    // code 0.
                    long code = 0;
                    long selectedBankPK = 0;
                    if (status == "new")
                    {
                        // Insert permission is checked by the "daryaftnew" key; without it only a
                        // message is shown, but the print prompt and final message below still
                        // follow.
                        if (Class1.HasAccessIUD("daryaftnew"))
                        {
                            long sanadPK = 0;

                            if (status == "new")
                            {
                                if (nTextBox5.Text != string.Empty)
                                {
                                    var dt = new DataTable();
                                    // Document numbers must be unique within the fpCode: if the
                                    // typed number already exists, it is replaced with the value
                                    // Class1.maxNumber returns for Code in daryaft, and that
                                    // replacement is what gets saved and reported.
                                    dt = MainAction.PublicSelect("select Code from daryaft where code = " + nTextBox5.SimpleText + " and fpcode = " + PublicVars.fpCode);
                                    if (dt.Rows.Count >= 1)
                                    {
                                        nTextBox5.Text =
                                            Class1.maxNumber("Code", "daryaft", PublicVars.fpCode)
                                            .ToString();
                                    }
                                }
                            }
                            // sanadCode keeps the number shown in the final success message.
                            sanadCode = nTextBox5.Text;
                            // MainDB.Daryaft is used through the type rather than an instance, so
                            // Reset runs before its fields are filled; every other MainDB insert
                            // in this method follows the same Reset-then-fill order.
                            MainDB.Daryaft.Reset();
                            MainDB.Daryaft.Daryaft_asnad = Convert.ToDouble(nTextBox2.SimpleText);
                            if (comboBox2.SelectedIndex == -1)
                                selectedBankPK = 0;
                            else
                                selectedBankPK = combo2PK[comboBox2.SelectedIndex];
                            MainDB.Daryaft.Daryaft_customerPK = Convert.ToInt64(textBox5.Tag);
                            MainDB.Daryaft.Daryaft_bankPrice = Convert.ToDouble(nTextBox3.SimpleText);
                            MainDB.Daryaft.Daryaft_code = Convert.ToInt64(nTextBox5.SimpleText);
                            // date stores the calendar day plus the time kept in calendar1.Tag,
                            // and time stores that time again on its own; a null Tag throws here.
                            MainDB.Daryaft.Daryaft_date = calendar1.GetDate() + " " + calendar1.Tag.ToString();
                            MainDB.Daryaft.Daryaft_time = calendar1.Tag.ToString();
                            MainDB.Daryaft.Daryaft_fpCode = PublicVars.fpCode;
                            MainDB.Daryaft.Daryaft_naqd = Convert.ToDouble(nTextBox1.SimpleText);
                            // The cash box key comes from combo3PK at comboBox3's index; this path
                            // does not default the index, so an unselected combo (index -1) throws
                            // into the outer catch.
                            MainDB.Daryaft.Daryaft_sandoqPK = combo3PK[comboBox3.SelectedIndex];
                            MainDB.Daryaft.Daryaft_naqdDescription = textBox1.Text.Trim();
                            MainDB.Daryaft.Daryaft_takhfifPrice = Convert.ToDouble(nTextBox7.SimpleText);
                            MainDB.Daryaft.Daryaft_userPKCreate = PublicVars.userPK;
                            MainDB.Daryaft.Daryaft_shenavar = Class1.MakeShenavarToString(tShenavar1.GetData());
                            MainDB.Daryaft.Daryaft_createDate = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
                            MainDB.Daryaft.Daryaft_relatedFactorPK = relatedFactorPK;
                            MainDB.Daryaft.Daryaft_relatedFactorSource = relatedFactorSource;
                            // Insert returns the new row's key, and every child row below is
                            // linked through sanadPK, so this insert must come before all of them.
                            sanadPK = MainDB.Daryaft.Insert(PublicVars.publicConString);

                            // Each row of hesabListTbl becomes one HesabList row tied to this
                            // document with source "daryaft"; a DBNull in any key or price column
                            // makes Convert throw.
                            if (hesabListTbl.Rows.Count > 0)
                            {
                                for (int i = 0; i < hesabListTbl.Rows.Count; i++)
                                {
                                    var hesab = new MainDB.HesabList();
                                    hesab.Reset();
                                    hesab.fpCode = PublicVars.fpCode;
                                    hesab.kolPK = Convert.ToInt64(hesabListTbl.Rows[i]["kolPK"]);
                                    hesab.moeenPK = Convert.ToInt64(hesabListTbl.Rows[i]["moeenPK"]);
                                    hesab.price = Convert.ToDouble(hesabListTbl.Rows[i]["price"]);
                                    hesab.sanadPK = sanadPK;
                                    hesab.source = "daryaft";
                                    hesab.tafsili1PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili1PK"]);
                                    hesab.tafsili2PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili2PK"]);
                                    hesab.tafsili3PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili3PK"]);
                                    hesab.tafsili4PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili4PK"]);
                                    hesab.Insert(PublicVars.publicConString);
                                }
                            }
                            // Images are saved in "new" mode against the fresh key.
                            Class1.SaveImage(imageTbl, sanadPK,"daryaft" , PublicVars.fpCode, "new");
                            // Bank rows are written only when the bank amount is positive, taking
                            // bank key and price from the grid2 cell Tags rather than the
                            // displayed text.
                            if (Convert.ToDouble(nTextBox3.SimpleText) > 0)
                            {
                                for (int i = 0; i < grid2.Rows.Count; i++)
                                {
                                    MainDB.DaryaftBank.Reset();
                                    MainDB.DaryaftBank.DaryaftBank_bankPK = Convert.ToInt64(grid2["bank2", i].Tag);
                                    MainDB.DaryaftBank.DaryaftBank_daryaftPK = sanadPK;
                                    MainDB.DaryaftBank.DaryaftBank_fpCode = PublicVars.fpCode;
                                    MainDB.DaryaftBank.DaryaftBank_price = Convert.ToDouble(grid2["price2", i].Tag);
                                    MainDB.DaryaftBank.Insert(PublicVars.publicConString);
                                }
                            }

                            // One history entry records the document number, customer, the four
                            // amount fields as typed and the bank summary built above.
                            MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            MainDB.UsersHistory.UsersHistory_description = "ثبت سند دریافت به شماره  " + nTextBox5.SimpleText
                                                                  + " از " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text
                                                                  + " کارتخوان " + nTextBox3.Text
                                                                  + " اسناد " + nTextBox2.Text
                                                                  + " دریافت تخفیف " + nTextBox7.Text
                                                                  + bankStr;
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "daryaft";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);

                            // Only grid1 rows marked "add" are inserted as cheques with state "1".
                            // Each returned cheque key is linked to the document through
                            // DaryaftCheque and logged in its own history entry. The cheque
                            // accounting entry is built once after the loop.
                            if (Convert.ToDouble(nTextBox2.SimpleText) > 0)
                            {
                                long chequePK = 0;
                                for (int i = 0; i < grid1.Rows.Count; i++)
                                {
                                    if (grid1["edited", i].Value.ToString() == "add")
                                    {
                                        MainDB.Cheque.Reset();
                                        MainDB.Cheque.Cheque_bank = Convert.ToInt64(grid1["bank1", i].Tag);
                                        MainDB.Cheque.Cheque_dahandeh = Convert.ToInt64(textBox5.Tag);
                                        MainDB.Cheque.Cheque_fpCode = PublicVars.fpCode;
                                        MainDB.Cheque.Cheque_hesab = grid1["hesabNo", i].Value.ToString();
                                        MainDB.Cheque.Cheque_number = grid1["checkNo", i].Value.ToString();
                                        MainDB.Cheque.Cheque_price = Convert.ToDouble(grid1["price", i].Tag);
                                        MainDB.Cheque.Cheque_sarresidDate = grid1["sarresidDate", i].Value.ToString();
                                        MainDB.Cheque.Cheque_shobe = grid1["shobe", i].Value.ToString();
                                        MainDB.Cheque.Cheque_poshtNo = grid1["poshtNo", i].Value.ToString();
                                        MainDB.Cheque.Cheque_description = grid1["chequeDescription", i].Value.ToString().Trim();
                                        MainDB.Cheque.Cheque_state = "1";
                                        MainDB.Cheque.Cheque_source = "daryaft";
                                        MainDB.Cheque.Cheque_sourcePK = sanadPK;
                                        chequePK = MainDB.Cheque.Insert(PublicVars.publicConString);
                                        MainDB.UsersHistory.Reset();
                                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                        MainDB.UsersHistory.UsersHistory_description = "ثبت سند دریافت به شماره  " + nTextBox5.SimpleText
                                                                              + " از " + textBox5.Text.Trim() + " | دریافت چک به شماره " + grid1["checkNo", i].Value.ToString()
                                                                              + " شماره حساب " + grid1["hesabNo", i].Value.ToString()
                                                                              + " سررسید " + grid1["sarresidDate", i].Value.ToString()
                                                                              + " بانک " + grid1["bank1", i].Value.ToString()
                                                                              + " شعبه " + grid1["shobe", i].Value.ToString()
                                                                              + " مبلغ " + Class1.money(grid1["price", i].Tag.ToString());
                                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                        MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                        MainDB.DaryaftCheque.Reset();
                                        MainDB.DaryaftCheque.DaryaftCheque_chequePK = chequePK;
                                        MainDB.DaryaftCheque.DaryaftCheque_daryaftPK = sanadPK;
                                        MainDB.DaryaftCheque.DaryaftCheque_fpCode = PublicVars.fpCode;
                                        MainDB.DaryaftCheque.Insert(PublicVars.publicConString);
                                    }
                                }

                                SodooreAsnad.DaryaftCheque(sanadPK, tShenavar1.GetData(),PublicVars.fpCode);
                            }
                            // Each positive amount gets its own SodooreAsnad call, in the order
                            // cash, bank, discount. These compare .Text rather than SimpleText,
                            // and nTextBox7 is known not to be empty because of the default set
                            // above.
                            if (Convert.ToDouble(nTextBox1.Text) > 0)
                            {
                                SodooreAsnad.DaryaftNaqd(sanadPK, tShenavar1.GetData(),PublicVars.fpCode);
                            }
                            if (Convert.ToDouble(nTextBox3.Text) > 0)
                            {
                                SodooreAsnad.DaryaftBank(sanadPK, tShenavar1.GetData(),PublicVars.fpCode);
                            }
                            if (Convert.ToDouble(nTextBox7.Text) > 0)
                            {
                                SodooreAsnad.DaryaftTakhfif(sanadPK, tShenavar1.GetData(),PublicVars.fpCode);
                            }
                            // The account-list entry is built only when nTextBox6 is positive and
                            // hesabListTbl has rows; a positive total with an empty list writes
                            // nothing here.
                            if (Convert.ToDouble(nTextBox6.Text) > 0)
                            {
                                if (hesabListTbl.Rows.Count > 0)
                                {
                                    SodooreAsnad.DaryaftHesab(sanadPK, tShenavar1.GetData(),PublicVars.fpCode);
                                }
                            }
                            // When the form was opened with source "daramad", the success message
                            // is skipped. Instead the cheque amount, customer key, new key and
                            // cash description are handed to Daramad's fields, and source is
                            // cleared so the next save behaves normally.
                            if (source != "daramad")
                            {
                                Class1.SuccessMessage();
                            }
                            if (source == "daramad")
                            {
                                Daramad.price = Convert.ToDouble(nTextBox2.SimpleText);
                                Daramad.customerPK = Convert.ToInt64(textBox5.Tag);
                                Daramad.daryaftPK = sanadPK;
                                Daramad.description = textBox1.Text.Trim();
                                source = string.Empty;
                            }
                            // Read after any renumbering above, so the print lookup finds the
                            // number actually saved.
                            code = Convert.ToInt64(nTextBox5.SimpleText);

                            toolStripButton1.PerformClick();

                        }
                        else
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                    }
                    // A separate if rather than else: it checks status again after the new path
                    // has run its toolStripButton1 click.
                    if (status == "edit")
                    {
                        // Edit permission uses the "daryaftEdit" key, separate from insert
                        // permission.
                        if (Class1.HasAccessIUD("daryaftEdit"))
                        {
                            // Unselected combos fall back to index 0 so combo3PK can be indexed in
                            // the update below without throwing.
                            if (comboBox2.SelectedIndex == -1)
                            {
                                comboBox2.SelectedIndex = 0;
                            }

                            if (comboBox3.SelectedIndex == -1)
                            {
                                comboBox3.SelectedIndex = 0;
                            }
                            // For each removed cheque key that is not null, the accounting entries
                            // under 2 and 26 for the whole document are deleted. The same calls
                            // repeat on every iteration. The cheque row is read for the history
                            // text before the cheque and its link row are deleted; a key with no
                            // cheque row makes Rows[0] throw.
                            if (deletedCheques.Count > 0)
                            {
                                for (int i = 0; i < deletedCheques.Count; i++)
                                {
                                    if (deletedCheques[i] != null)
                                    {
                                        //delete shenavar cheque
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 26, PublicVars.fpCode);

                                        SodooreAsnad.Delete(daryaftPK, 2, PublicVars.fpCode);
                                        SodooreAsnad.Delete(daryaftPK, 26, PublicVars.fpCode);

                                        var cheqLogTbl = new DataTable();
                                        cheqLogTbl = MainAction.PublicSelect("select * from cheque where pk = " + deletedCheques[i] + " and fpCode = " + PublicVars.fpCode);
                                        
                                        MainDB.UsersHistory.Reset();
                                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                        MainDB.UsersHistory.UsersHistory_description = "حذف چک به شماره  " + cheqLogTbl.Rows[0]["number"].ToString()
                                                                              + " شماره حساب " + cheqLogTbl.Rows[0]["hesab"].ToString()
                                                                              + " سررسید " + cheqLogTbl.Rows[0]["sarresidDate"].ToString()
                                                                              + " بانک " + Class1.GetBankName(Convert.ToInt64(cheqLogTbl.Rows[0]["bank"]))
                                                                              + " شعبه " + cheqLogTbl.Rows[0]["shobe"].ToString()
                                                                              + " مبلغ " + Class1.money(cheqLogTbl.Rows[0]["price"].ToString());
                                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                        MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                        MainAction.PublicIUD("delete from cheque where pk =  " + deletedCheques[i]);
                                        MainAction.PublicIUD("delete from daryaftcheque where chequepk =  " + deletedCheques[i] + " and fpCode = " + PublicVars.fpCode);
                                    }
                                }
                                // Run once after all removals, not per cheque.
                                TotalPriceCheck();

                            }

                            // HistorySubmit is called with "new" before the update and with "edit"
                            // after it; only the second call's return value ends up in the history
                            // text below.
                            string logStr = string.Empty;
                            logStr = Class1.HistorySubmit("daryaft", daryaftPK, "new");

                            sanadCode = nTextBox5.Text;
                            // The row is updated in place by key. Text values go through SqlText,
                            // which doubles single quotes, while numeric fields and Tags are
                            // placed into the statement as they stand. The code column is not part
                            // of this update.
                            MainAction.PublicIUD("update daryaft set date ='" + calendar1.GetDate() + " " + calendar1.Tag.ToString() + "',"
                                                + "time = '" + calendar1.Tag.ToString() + "' ,"
                                                + "naqd = " + nTextBox1.SimpleText + " , "
                                                + "naqdDescription = '" + SqlText(textBox1.Text.Trim()) + "',"
                                                + "bankPrice = " + nTextBox3.SimpleText + " ,"
                                                + "customerPK = " + textBox5.Tag + ","
                                                + "shenavar = '" + SqlText(Class1.MakeShenavarToString(tShenavar1.GetData())) + "' , "
                                                + "sandoqPK = " + combo3PK[comboBox3.SelectedIndex] + ", "
                                                + "takhfifPrice = " + nTextBox7.SimpleText + ","
                                                + "asnad = " + nTextBox2.SimpleText + ","
                                                + "relatedFactorSource = '" + buttonX16.Tag + "',"
                                                + "relatedFactorPK = " + factorCodeTxt.Tag + " "
                                                + "where pk = " + daryaftPK);
                            // Images are saved in "edit" mode against the existing key.
                            Class1.SaveImage(imageTbl, daryaftPK, "daryaft", PublicVars.fpCode, "edit");
                            // Account lines are replaced rather than merged: every line for this
                            // document is deleted and hesabListTbl is inserted again, so the table
                            // must hold the complete list at this point.
                            MainAction.PublicIUD("delete from hesabList where fpCode = " + PublicVars.fpCode + " and sanadPk = " + daryaftPK + " and source = 'daryaft'");
                            if (hesabListTbl.Rows.Count > 0)
                            {
                                for (int i = 0; i < hesabListTbl.Rows.Count; i++)
                                {
                                    var hesab = new MainDB.HesabList();
                                    hesab.Reset();
                                    hesab.fpCode = PublicVars.fpCode;
                                    hesab.kolPK = Convert.ToInt64(hesabListTbl.Rows[i]["kolPK"]);
                                    hesab.moeenPK = Convert.ToInt64(hesabListTbl.Rows[i]["moeenPK"]);
                                    hesab.price = Convert.ToDouble(hesabListTbl.Rows[i]["price"]);
                                    hesab.sanadPK = daryaftPK;
                                    hesab.source = "daryaft";
                                    hesab.tafsili1PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili1PK"]);
                                    hesab.tafsili2PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili2PK"]);
                                    hesab.tafsili3PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili3PK"]);
                                    hesab.tafsili4PK = Convert.ToInt64(hesabListTbl.Rows[i]["tafsili4PK"]);
                                    hesab.Insert(PublicVars.publicConString);
                                }
                            }
                            logStr = Class1.HistorySubmit("daryaft", daryaftPK, "edit");

                            // Bank rows are replaced the same way; when the bank amount is now
                            // zero the old rows are removed and none are written.
                            MainAction.PublicIUD("delete from daryaftBank where daryaftPK = " + daryaftPK + " and fpCode = " +
                                                 PublicVars.fpCode);
                            if (Convert.ToDouble(nTextBox3.SimpleText) > 0)
                            {
                                for (int i = 0; i < grid2.Rows.Count; i++)
                                {
                                    MainDB.DaryaftBank.Reset();
                                    MainDB.DaryaftBank.DaryaftBank_bankPK = Convert.ToInt64(grid2["bank2", i].Tag);
                                    MainDB.DaryaftBank.DaryaftBank_daryaftPK = daryaftPK;
                                    MainDB.DaryaftBank.DaryaftBank_fpCode = PublicVars.fpCode;
                                    MainDB.DaryaftBank.DaryaftBank_price = Convert.ToDouble(grid2["price2", i].Tag);
                                    MainDB.DaryaftBank.Insert(PublicVars.publicConString);
                                }
                            }
                            MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            MainDB.UsersHistory.UsersHistory_description = "اصلاح سند دریافت به شماره  " + nTextBox5.SimpleText
                                                                  + " از " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text
                                                                  + " کارتخوان " + nTextBox3.Text
                                                                  + " اسناد " + nTextBox2.Text
                                                                  + " دریافت تخفیف " + nTextBox7.Text + " | " + logStr
                                                                  + bankStr;
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "daryaft";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);

                            long chequePK = 0;
                            // Cheque rows are handled by their "edited" mark: "add" inserts a new
                            // cheque, link and accounting entry, "edited" updates the existing row
                            // by the key in the "pk" column, and any other mark leaves the cheque
                            // as it is.
                            for (int i = 0; i < grid1.Rows.Count; i++)
                            {
                                if (grid1["edited", i].Value.ToString() == "add")
                                {
                                    MainDB.Cheque.Reset();
                                    MainDB.Cheque.Cheque_bank = Convert.ToInt64(grid1["bank1", i].Tag);
                                    MainDB.Cheque.Cheque_dahandeh = Convert.ToInt64(textBox5.Tag);
                                    MainDB.Cheque.Cheque_fpCode = PublicVars.fpCode;
                                    MainDB.Cheque.Cheque_hesab = grid1["hesabNo", i].Value.ToString();
                                    MainDB.Cheque.Cheque_number = grid1["checkNo", i].Value.ToString();
                                    MainDB.Cheque.Cheque_price = Convert.ToDouble(grid1["price", i].Tag);
                                    MainDB.Cheque.Cheque_sarresidDate = grid1["sarresidDate", i].Value.ToString();
                                    // A null branch cell is set to an empty string first so the
                                    // ToString calls for the record and the history text do not
                                    // throw; the insert path has no such guard.
                                    if (grid1["shobe", i].Value == null)
                                    {
                                        grid1["shobe", i].Value = "";
                                    }
                                    MainDB.Cheque.Cheque_shobe = grid1["shobe", i].Value.ToString();
                                    MainDB.Cheque.Cheque_description = grid1["chequeDescription", i].Value.ToString().Trim();
                                    MainDB.Cheque.Cheque_poshtNo = grid1["poshtNo", i].Value.ToString();
                                    MainDB.Cheque.Cheque_state = "1";
                                    MainDB.Cheque.Cheque_source = "daryaft";
                                    MainDB.Cheque.Cheque_sourcePK = daryaftPK;
                                    chequePK = MainDB.Cheque.Insert(PublicVars.publicConString);
                                    MainDB.UsersHistory.Reset();
                                    MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                    MainDB.UsersHistory.UsersHistory_description = "اصلاح سند دریافت به شماره  " + nTextBox5.SimpleText + " | دریافت چک به شماره " + grid1["checkNo", i].Value.ToString()
                                                                          + " شماره حساب " + grid1["hesabNo", i].Value.ToString()
                                                                          + " بانک " + grid1["bank1", i].Value
                                                                          + " سررسید " + grid1["sarresidDate", i].Value.ToString()
                                                                          + " شعبه " + grid1["shobe", i].Value.ToString()
                                                                          + " مبلغ " + Class1.money(grid1["price", i].Tag.ToString());
                                    MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                    MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                    MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                    MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                    MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                    MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                    MainDB.DaryaftCheque.Reset();
                                    MainDB.DaryaftCheque.DaryaftCheque_chequePK = chequePK;
                                    MainDB.DaryaftCheque.DaryaftCheque_daryaftPK = daryaftPK;
                                    MainDB.DaryaftCheque.DaryaftCheque_fpCode = PublicVars.fpCode;
                                    MainDB.DaryaftCheque.Insert(PublicVars.publicConString);
                                    SodooreAsnad.DaryaftCheque(daryaftPK, tShenavar1.GetData(),PublicVars.fpCode);
                                }
                                if (grid1["edited", i].Value.ToString() == "edited")
                                {
                                    MainDB.UsersHistory.Reset();
                                    MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                    MainDB.UsersHistory.UsersHistory_description = "اصلاح سند دریافت به شماره  " + nTextBox5.SimpleText + " | اصلاح چک به شماره " + grid1["checkNo", i].Value.ToString()
                                                                          + " شماره حساب " + grid1["hesabNo", i].Value.ToString()
                                                                          + " بانک " + grid1["bank1", i].Value
                                                                          + " سررسید " + grid1["sarresidDate", i].Value.ToString()
                                                                          + " شعبه " + grid1["shobe", i].Value.ToString()
                                                                          + " مبلغ " + Class1.money(grid1["price", i].Tag.ToString());
                                    MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                    MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                    MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                    MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                    MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                    MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                    // The update rewrites every cheque column from the grid,
                                    // including state, sets girandeh to 0 and takes sourcePK from
                                    // nTextBox5.Tag; string cells pass through SqlText, which also
                                    // turns null cells into empty strings.
                                    MainAction.PublicIUD("update cheque set number = '" + SqlText(grid1["checkNo", i].Value) + "', hesab = '" + SqlText(grid1["hesabNo", i].Value) + "',"
                                                         + "sarresidDate = '" + SqlText(grid1["sarresidDate", i].Value) + "', bank = " + grid1["bank1", i].Tag + " ,"
                                                         + "shobe = '" + SqlText(grid1["shobe", i].Value) + "' ,"
                                                         + "poshtNo = '" + SqlText(grid1["poshtNo", i].Value) + "', price = " + grid1["price", i].Tag + " ,"
                                                         + "state = '" + SqlText(grid1["state", i].Value) + "', dahandeh = " + textBox5.Tag + " ,"
                                                         + "description = '" + SqlText(grid1["chequeDescription", i].Value.ToString().Trim()) + "' ,"
                                                         + "girandeh = 0,source = 'daryaft' ,sourcePK = " + nTextBox5.Tag + " where pk = " + grid1["pk", i].Value);

                                    // After an edited cheque, grid state "1" rebuilds the entries
                                    // under 2, and state "2" deletes the entries under 26 without
                                    // rebuilding them.
                                    if (grid1["state", i].Value.ToString() == "1")
                                    {
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);
                                        SodooreAsnad.Delete(daryaftPK, 2,PublicVars.fpCode);
                                        SodooreAsnad.DaryaftCheque(daryaftPK, tShenavar1.GetData(),PublicVars.fpCode);
                                    }
                                    if (grid1["state", i].Value.ToString() == "2")
                                    {
                                        SodooreAsnad.DeleteShenavar(daryaftPK, 26, PublicVars.fpCode);
                                        SodooreAsnad.Delete(daryaftPK, 26,PublicVars.fpCode);
                                    }
                                }
                            }

                            code = Convert.ToInt64(nTextBox5.SimpleText);

                            // Whatever the amounts, the entries under 2 are deleted and rebuilt
                            // here once more after the cheque loop.
                            SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);
                            SodooreAsnad.Delete(daryaftPK, 2,PublicVars.fpCode);
                            SodooreAsnad.DaryaftCheque(daryaftPK, tShenavar1.GetData(),PublicVars.fpCode);

                            // Each amount follows the same rule: delete its group of entries
                            // first, then rebuild only when the amount is positive. This keeps one
                            // set per group. For example, cash changed from 500 to 0 leaves no
                            // entries under 24.
                            if (Convert.ToDouble(nTextBox1.SimpleText) > 0)
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 24, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 24,PublicVars.fpCode);
                                SodooreAsnad.DaryaftNaqd(daryaftPK, tShenavar1.GetData(),PublicVars.fpCode);
                            }
                            else
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 24, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 24,PublicVars.fpCode);
                            }

                            // The cheque group is handled a second time by the cheque amount: a
                            // zero amount deletes the entries just rebuilt above.
                            if (Convert.ToDouble(nTextBox2.SimpleText) > 0)
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 2, PublicVars.fpCode);
                                SodooreAsnad.DaryaftCheque(daryaftPK, tShenavar1.GetData(), PublicVars.fpCode);
                            }
                            else
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 2, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 2, PublicVars.fpCode);
                            }

                            if (Convert.ToDouble(nTextBox3.SimpleText) > 0)
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 25, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 25, PublicVars.fpCode);
                                SodooreAsnad.DaryaftBank(daryaftPK, tShenavar1.GetData(), PublicVars.fpCode);
                            }
                            else
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 25, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 25, PublicVars.fpCode);
                            }
                            // The discount group 43 follows the same delete-then-rebuild rule,
                            // using the discount field.
                            if (Convert.ToDouble(nTextBox7.SimpleText) > 0)
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 43, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 43, PublicVars.fpCode);
                                SodooreAsnad.DaryaftTakhfif(daryaftPK, tShenavar1.GetData(), PublicVars.fpCode);
                            }
                            else
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 43, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 43, PublicVars.fpCode);
                            }
                            // The account-list group 69 has no else branch: with nTextBox6 at zero
                            // its existing entries are left in place. With a positive total and an
                            // empty hesabListTbl they are deleted and not rebuilt.
                            if (Convert.ToDouble(nTextBox6.SimpleText) > 0)
                            {
                                SodooreAsnad.DeleteShenavar(daryaftPK, 69, PublicVars.fpCode);
                                SodooreAsnad.Delete(daryaftPK, 69, PublicVars.fpCode);
                                if (hesabListTbl.Rows.Count > 0)
                                {
                                    SodooreAsnad.DaryaftHesab(daryaftPK, tShenavar1.GetData(), PublicVars.fpCode);
                                }
                            }
                            // Same Daramad hand-off as the insert path, but with the existing key.
                            if (source != "daramad")
                            {
                                Class1.SuccessMessage();
                            }
                            if (source == "daramad")
                            {
                                Daramad.price = Convert.ToDouble(nTextBox2.SimpleText);
                                Daramad.customerPK = Convert.ToInt64(textBox5.Tag);
                                Daramad.daryaftPK = daryaftPK;
                                Daramad.description = textBox1.Text.Trim();
                                source = string.Empty;
                            }
                        }
                        else
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // The print question defaults to No, and it is asked even when a permission
                    // check failed above.
                    if (MessageBox.Show("آیا می خواهید رسید چاپ شود", "توجه", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        long quantity;
                        var printSettingTbl = new DataTable();
                        // The copy count comes from settingkhazaneh for this fpCode. When there is
                        // no row or the value is DBNull, quantity stays 0 and no report is built
                        // at all.
                        printSettingTbl = MainAction.PublicSelect("select * from settingkhazaneh where fpCode = " + PublicVars.fpCode);

                        if (printSettingTbl.Rows.Count < 1)
                        {
                            quantity = 0;
                        }
                        else
                        {
                            if (printSettingTbl.Rows[0]["printDaryaftQuantity"] == DBNull.Value)
                            {
                                quantity = 0;
                            }
                            else
                            {
                                // Convert.ToInt16 throws above 32767 into the outer catch; values
                                // above 255 pass here but fail later in Convert.ToByte inside the
                                // report's own catch.
                                quantity = Convert.ToInt16(printSettingTbl.Rows[0]["printDaryaftQuantity"]);
                                var daryTbl = new DataTable();
                                // The saved row is read back by document number within the fpCode,
                                // so the printout shows stored values rather than the form's text.
                                daryTbl = MainAction.PublicSelect("select * from daryaft where code = " + code + " and fpCode = " + PublicVars.fpCode);
                                if (daryTbl.Rows.Count < 1)
                                {
                                    MessageBox.Show("شماره سند معتبر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    // Table of cheque rows registered as the report's data; its
                                    // column names must match the ones the report file expects.
                                    var mainTable = new DataTable();
                                    mainTable.Columns.Add("serialNo", typeof(string));
                                    mainTable.Columns.Add("hesabNo", typeof(string));
                                    mainTable.Columns.Add("sarresidDate", typeof(string));
                                    mainTable.Columns.Add("bank", typeof(string));
                                    mainTable.Columns.Add("shobe", typeof(string));
                                    mainTable.Columns.Add("price", typeof(double));
                                    int chequeQuantity = 0;
                                    var aseanadTbl = new DataTable();
                                    aseanadTbl = MainAction.PublicSelect("select * from daryaftcheque inner join cheque on daryaftcheque.chequePK = cheque.pk where daryaftcheque.daryaftPK = " + daryTbl.Rows[0]["pk"] + " and daryaftcheque.fpCode = " + PublicVars.fpCode);
                                    // A document with no cheques still gets one blank row with
                                    // price 0, so the report always has at least one data row,
                                    // while chequeQuantity stays 0.
                                    if (aseanadTbl.Rows.Count < 1)
                                    {
                                        DataRow rw = mainTable.NewRow();
                                        rw["serialNo"] = "";
                                        rw["hesabNo"] = "";
                                        rw["sarresidDate"] = "";
                                        rw["bank"] = "";
                                        rw["shobe"] = "";
                                        rw["price"] = 0;
                                        mainTable.Rows.Add(rw);
                                        chequeQuantity = 0;
                                    }
                                    else
                                    {
                                        for (int i = 0; i < aseanadTbl.Rows.Count; i++)
                                        {
                                            DataRow rw = mainTable.NewRow();
                                            rw["serialNo"] = aseanadTbl.Rows[i]["number"].ToString();
                                            rw["hesabNo"] = aseanadTbl.Rows[i]["hesab"].ToString();
                                            rw["sarresidDate"] = aseanadTbl.Rows[i]["sarresidDate"].ToString();
                                            var bankTbl = new DataTable();
                                            // Each cheque's bank name is looked up in bank2; a
                                            // missing bank throws at Rows[0], outside the report's
                                            // try, so the outer catch ends the handler before the
                                            // success message.
                                            bankTbl = MainAction.PublicSelect("select * from bank2 where pk = " + aseanadTbl.Rows[i]["bank"] + " and fpCode = " + PublicVars.fpCode);
                                            rw["bank"] = bankTbl.Rows[0]["name"].ToString();
                                            rw["shobe"] = aseanadTbl.Rows[i]["shobe"].ToString();
                                            rw["price"] = Convert.ToDouble(aseanadTbl.Rows[i]["price"]);
                                            mainTable.Rows.Add(rw);
                                            chequeQuantity++;
                                            bankTbl.Dispose();
                                        }
                                    }
                                    try
                                    {
                                        // Data is registered before Load, and the variable values
                                        // are set after Compile.
                                        Stimulsoft.Report.StiReport stimul = new Stimulsoft.Report.StiReport();
                                        stimul.RegData(mainTable);
                                        Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                                        viewer.Report = stimul;
                                        // The template path is relative to the application's
                                        // startup folder; a missing file throws into the message
                                        // box of this inner catch.
                                        stimul.Load(Application.StartupPath + @"\print\Khazaneh\DaryaftA5Landscape.mrt");
                                        stimul.Compile();
                                        stimul["date"] = daryTbl.Rows[0]["date"];
                                        stimul["createDate"] = daryTbl.Rows[0]["createdate"];
                                        stimul["user"] = Class1.GetUserName(Convert.ToInt64(daryTbl.Rows[0]["userPKCreate"]));
                                        stimul["sanadNo"] = daryTbl.Rows[0]["code"].ToString();
                                        var customerTbl = new DataTable();
                                        customerTbl = MainAction.PublicSelect("select * from contacts where pk = " + daryTbl.Rows[0]["customerPk"] + " and fpCode = " + PublicVars.fpCode);
                                        // The customer's display name joins three contacts
                                        // columns, separated by single spaces.
                                        stimul["customerName"] = customerTbl.Rows[0]["HAFamily"].ToString() + " " + customerTbl.Rows[0]["HAName"].ToString() + " " + customerTbl.Rows[0]["HOName"].ToString();
                                        stimul["naqdPrice"] = Convert.ToDouble(daryTbl.Rows[0]["naqd"]);
                                        stimul["bankPrice"] = Convert.ToDouble(daryTbl.Rows[0]["bankPrice"]);
                                        stimul["takhfifPrice"] = Convert.ToDouble(daryTbl.Rows[0]["takhfifPrice"]);

                                        stimul["description"] = daryTbl.Rows[0]["naqdDescription"].ToString();
                                        var bankTbl1 = new DataTable();
                                        // The bank name comes from bank1 by the row's bankbank
                                        // column; no match prints an empty name.
                                        bankTbl1 = MainAction.PublicSelect("select * from bank1 where pk = " + daryTbl.Rows[0]["bankbank"] + " and fpCode = " + PublicVars.fpCode);
                                        if (bankTbl1.Rows.Count < 1)
                                        {
                                            stimul["bankName"] = "";
                                        }
                                        else
                                        {
                                            stimul["bankName"] = bankTbl1.Rows[0]["name"].ToString();
                                        }
                                        stimul["chequeQuantity"] = chequeQuantity.ToString();
                                        // The total is the form's display text, not a value from
                                        // the saved row.
                                        stimul["totalPrice"] = nTextBox6.Text.Trim();
                                        // Prints without a dialog, using quantity as the copy
                                        // count; Convert.ToByte throws for values outside 0–255,
                                        // which this inner catch reports.
                                        viewer.Report.Print(false, (short)Convert.ToByte(quantity));
                                        customerTbl.Dispose();
                                        bankTbl1.Dispose();
                                    }
                                    catch (Exception exp)
                                    {
                                        MessageBox.Show(exp.Message);
                                    }
                                    aseanadTbl.Dispose();
                                }
                                daryTbl.Dispose();
                            }
                        }
                        printSettingTbl.Dispose();
                    }
                    // After a save in either status the document number is shown; after a new
                    // save, buttonX2 is clicked as well.
                    if (status == "new" || status == "edit")
                    {
                        MessageBox.Show("عملیات با موفقیت انجام شد \n شماره سند عبارت است از \n " + sanadCode, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign);
                        if (status == "new")
                        {
                            buttonX2.PerformClick();
                        }
                    }
                    // autoClose is cleared before Close so a later use of the same flag starts
                    // from false.
                    if (autoClose)
                    {
                        autoClose = false;
                        this.Close();
                    }
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
            // Clears the link to the related record so it does not carry into the next save; the
            // edit path reads Tags instead and is unaffected.
            relatedFactorPK = 0;
            relatedFactorSource = "";

        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: Convert.ToString turns null or DBNull
        /// into an empty string, and each quote is doubled, for example it's becomes it''s.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
