/*
 * Handles the payment voucher form's cheque grids, their totals and the deletion of a saved
 * voucher. grid1 holds customer cheques and grid2 holds company cheques. Each price cell keeps its
 * display text in Value and its number in Tag, and the two total methods sum the Tags into
 * nTextBox2 and nTextBox6. Removing a cheque row queues its pk in deletedCheques1 or
 * deletedCheques2 before the row goes, and a grid2 removal may also unset a bank entry in
 * tShenavar1. toolStripButton3 deletes a voucher in a fixed order: history rows, then postings,
 * then cheques, images and bank rows, and finally the pardakht row, after which the form is
 * blanked.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.SqlClient;
using Public;
using Kharidforoosh;
using System.Data.OleDb;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;


namespace Khazaneh
{
    public partial class Pardakht : Form
    {
        /// <summary>
        /// Loads the current grid2 row into the cheque edit fields. Only a row whose state2 is "6"
        /// is copied across. A row with any other state, or with no state, blanks the fields
        /// instead and shows the amount as "0". comboBox3.Tag receives the current row index
        /// whenever the grid has rows. An empty grid leaves every field as it was.
        /// </summary>
        private void fillData()
        {
            if (grid2.Rows.Count > 0)
            {
                comboBox3.Tag = grid2.CurrentCell.RowIndex;
                if (grid2["state2", grid2.CurrentCell.RowIndex].Value != null)
                {
                    if (grid2["state2", grid2.CurrentCell.RowIndex].Value.ToString() == "6")
                    {
                        textBox8.Text = grid2["checkNo2", grid2.CurrentCell.RowIndex].Value.ToString();
                        textBox7.Text = grid2["hesabNo2", grid2.CurrentCell.RowIndex].Value.ToString();
                        chequeDescriptionTxt.Text = grid2["chequeDescription", grid2.CurrentCell.RowIndex].Value.ToString();
                        calendar3.SetDate(grid2["sarresiddate2", grid2.CurrentCell.RowIndex].Value.ToString());
                        comboBox3.Text = grid2["bank2", grid2.CurrentCell.RowIndex].Value.ToString();
                        // The amount is written twice. Tag gets the price cell's numeric Tag and
                        // Text gets its displayed Value, which mirrors how the grid rows hold
                        // amounts.
                        nTextBox7.Tag = grid2["price2", grid2.CurrentCell.RowIndex].Tag.ToString();
                        nTextBox7.Text = grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString();
                        comboBox3.Tag = grid2.CurrentCell.RowIndex;
                    }
                    else
                    {
                        this.textBox8.Text = string.Empty;
                        this.textBox7.Text = string.Empty;
                        this.calendar3.ClearDate();
                        this.comboBox3.Text = string.Empty;
                        this.chequeDescriptionTxt.Text = string.Empty;
                        this.nTextBox7.Text = "0";
                    }
                }
                else
                {
                    this.textBox8.Text = string.Empty;
                    this.textBox7.Text = string.Empty;
                    this.calendar3.ClearDate();
                    this.comboBox3.Text = string.Empty;
                    this.chequeDescriptionTxt.Text = string.Empty;
                    this.nTextBox7.Text = "0";
                }
            }
        }

        private void TotalPriceGrid1()
        {
            double total = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                total += Convert.ToDouble(grid1["price", i].Tag);
            }
            nTextBox2.Text = total.ToString();
        }

        /// <summary>
        /// Same sum for grid2's price2 column, shown in nTextBox6. It runs after each company
        /// cheque row is removed so the total matches the rows that remain.
        /// </summary>
        private void TotalPriceGrid2()
        {
            double total = 0;
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                total += Convert.ToDouble(grid2["price2", i].Tag);
            }
            nTextBox6.Text = total.ToString();
        }

        /// <summary>
        /// Refills comboBox4 with the sandoq rows whose fpCode matches PublicVars.fpCode, ordered
        /// by priority and then name. combo4PK is built in step with the items, so item i in the
        /// combo has the key combo4PK[i]. When the query returns no rows, the combo is left empty
        /// and combo4PK is not reassigned.
        /// </summary>
        private void combo4_Refresh()
        {
            comboBox4.Items.Clear();
            DataTable tbl = new DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from sandoq where fpCode = " + PublicVars.fpCode + " order by priority,name");
            if (tbl.Rows.Count < 1)
                return;
            combo4PK = new long[tbl.Rows.Count];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                comboBox4.Items.Add(tbl.Rows[i]["name"].ToString());
                combo4PK[i] = Convert.ToInt64(tbl.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Enter in the amount box ends cheque entry by calling submit2. Any other key passes
        /// through unchanged.
        /// </summary>
        private void nTextBox7_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                submit2();
            }
        }

        /// <summary>
        /// This handler and the Leave handlers that follow return their control to a white
        /// background when focus moves on.
        /// </summary>
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }

        private void nTextBox6_Leave(object sender, EventArgs e)
        {
            nTextBox6.BackColor = Color.White;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        /// <summary>
        /// Besides resetting its colour, leaving the customer box looks up the customer's balance
        /// and shows it in label23. This happens only on a new voucher with a chosen customer.
        /// BedBesQuickFromRoot returns a Hashtable keyed by customer pk over a fixed, wide date
        /// range. The entry for customerPK becomes both label23.Tag and bedBesStatus.
        /// </summary>
        private void textBox5_Leave(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.White;
            if (status == "new")
            {
                if (customerPK != 0)
                {
                    Public.Class1 objPublic = new Public.Class1();
                    Hashtable list = new Hashtable();
                    list = objPublic.BedBesQuickFromRoot(customerPK, Public.PublicVars.fpCode, Public.PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                    label23.Tag = list[customerPK];
                    bedBesStatus = Convert.ToDouble(label23.Tag);
                    string bedBesStr = string.Empty;
                    // The sign chooses the word: a positive balance is debtor, zero is settled and
                    // a negative balance is creditor. The amount is then shown without its sign,
                    // so -250000 appears as the creditor word followed by 250000 formatted by
                    // money.
                    if (Convert.ToDouble(label23.Tag) > 0)
                        bedBesStr = "بدهکار";
                    if (Convert.ToDouble(label23.Tag) == 0)
                        bedBesStr = "تسویه";
                    if (Convert.ToDouble(label23.Tag) < 0)
                        bedBesStr = "بستانکار";
                    label23.Text = bedBesStr + "  " + Public.Class1.money(Math.Abs(Convert.ToDouble(label23.Tag)).ToString());
                }
            }
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.White;
        }

        private void nTextBox7_Leave(object sender, EventArgs e)
        {
            nTextBox7.BackColor = Color.White;
        }

        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
        }

        private void textBox7_Leave(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.White;
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.White;
        }

        /// <summary>
        /// Enter or Down in the voucher date moves on to textBox5, the customer box, whose Leave
        /// handler later loads the balance.
        /// </summary>
        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.textBox5.Focus();
            }
        }

        /// <summary>
        /// Enter or Down moves forward to the amount box, and Up moves back to textBox7. Both
        /// checks run, but a given key can match only one of them.
        /// </summary>
        private void calendar3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                nTextBox7.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                this.textBox7.Focus();
            }
        }

        /// <summary>
        /// Enter in the bank combo moves to textBox8, the box that fillData fills with the cheque
        /// number.
        /// </summary>
        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.textBox8.Focus();
            }
        }

        /// <summary>
        /// Empties textBox2 and puts the cursor there so the user can type afresh.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.textBox2.Text = string.Empty;
            textBox2.Focus();
            textBox2.Select();
        }

        /// <summary>
        /// Prepares the cheque fields for a new company cheque. The amount box's Tag becomes "-1",
        /// chequeStatus becomes "new" and the amount is made editable again. textBox7, comboBox3
        /// and the description are not cleared, so their values carry over to the next cheque.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.textBox8.Text = string.Empty;
            this.calendar3.ClearDate();
            this.nTextBox7.Tag = "-1";
            this.nTextBox7.Text = "0";
            this.chequeStatus = "new";
            this.nTextBox7.ReadOnly = false;
            comboBox3.Focus();
        }

        /// <summary>
        /// Removes the current customer cheque from grid1 when its state is empty or "5". Any other
        /// state shows a refusal and keeps the row. The pk is queued in deletedCheques1 before
        /// RemoveAt because it is read from the row being removed, and the total is recomputed
        /// afterwards.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count > 0)
            {
                if (grid1["state", grid1.CurrentCell.RowIndex].Value == null)
                {
                    deletedCheques1.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                    grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                    TotalPriceGrid1();
                }
                else
                {
                    if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "5")
                    {
                        deletedCheques1.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                        TotalPriceGrid1();
                    }
                    else
                    {
                        MessageBox.Show("این چک قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the current company cheque from grid2 when its state2 is empty or "6". Both
        /// paths queue the pk in deletedCheques2 and read the bank Tag before RemoveAt, because
        /// both values live in the row being removed.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid2.Rows.Count > 0)
                {
                    if (grid2["state2", grid2.CurrentCell.RowIndex].Value == null)
                    {
                        deletedCheques2.Add(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                        try
                        {
                            // When checkBankCount returns 1 for this row's bank pk, a single
                            // {"bank", pk} pair is passed to tShenavar1.UnSetManual. Any exception
                            // in this step is swallowed, so a bad or missing bank Tag never stops
                            // the row from being removed.
                            if (checkBankCount(Convert.ToInt64(grid2["bank2", grid2.CurrentCell.RowIndex].Tag)) == 1)
                            {
                                string[] v = new string[2];
                                v[0] = "bank";
                                v[1] = grid2["bank2", grid2.CurrentCell.RowIndex].Tag.ToString();
                                List<string[]> vv = new List<string[]>();
                                vv.Add(v);
                                tShenavar1.UnSetManual(vv);

                            }
                        }
                        catch
                        {
                        }
                        grid2.Rows.RemoveAt(grid2.CurrentCell.RowIndex);
                        // comboBox3.Tag, which fillData sets to a row index, is reset to "-1" once
                        // this row has gone.
                        comboBox3.Tag = "-1";
                        TotalPriceGrid2();
                    }
                    else
                    {
                        if (grid2["state2", grid2.CurrentCell.RowIndex].Value.ToString() == "6")
                        {
                            deletedCheques2.Add(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                            try
                            {
                                // Same bank check and unset as the empty-state path, also with
                                // exceptions swallowed.
                                if (checkBankCount(Convert.ToInt64(grid2["bank2", grid2.CurrentCell.RowIndex].Tag)) == 1)
                                {
                                    string[] v = new string[2];
                                    v[0] = "bank";
                                    v[1] = grid2["bank2", grid2.CurrentCell.RowIndex].Tag.ToString();
                                    List<string[]> vv = new List<string[]>();
                                    vv.Add(v);
                                    tShenavar1.UnSetManual(vv);

                                }
                            }
                            catch
                            {

                            }
                            grid2.Rows.RemoveAt(grid2.CurrentCell.RowIndex);
                            TotalPriceGrid2();
                        }
                        else
                        {
                            // States "8", "9" and "10" each show their own refusal. Any other
                            // state falls through with no message and no change.
                            if (grid2["state2", grid2.CurrentCell.RowIndex].Value.ToString() == "8")
                            {
                                MessageBox.Show("این چک نقد شده و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid2["state2", grid2.CurrentCell.RowIndex].Value.ToString() == "9")
                            {
                                MessageBox.Show("این چک وصول شده است و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (grid2["state2", grid2.CurrentCell.RowIndex].Value.ToString() == "10")
                            {
                                MessageBox.Show("این چک برگشت خورده و قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the outer steps is shown as its message instead of escaping
                // the menu handler.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts a blank voucher. It clears the image table, hesabListTbl and the tShenavar1
        /// selection, re-enables buttonX1 and the delete button, and sets chequeStatus to "new".
        /// buttonX2 is clicked in code so that its handler runs as part of the reset. calendar1
        /// gets today's date, and its Tag gets the current time.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                imageTbl.Rows.Clear();
                this.tShenavar1.UnSelectItems();
                this.buttonX1.Enabled = true;
                this.toolStripButton3.Enabled = true;
                hesabListTbl.Rows.Clear();
                chequeStatus = "new";
                this.buttonX2.PerformClick();
                calendar1.SetDate(Public.Class1.GetCurrentDate());
                calendar1.Tag = Public.Class1.GetCurrentTime();
                this.chequeDescriptionTxt.Text = string.Empty;
                label36.Text = string.Empty;
                this.factorCodeTxt.Text = string.Empty;
                // Each accounting code box has both its Text and its Tag emptied, since both carry
                // data for that field.
                this.factorCodeTxt.Tag = string.Empty;
                this.buttonX16.Tag = string.Empty;
                this.naqdiHesabdariCodeTxt.Text = string.Empty;
                this.naqdiHesabdariCodeTxt.Tag = string.Empty;
                this.bankHesabdariCodeTxt.Text = string.Empty;
                this.bankHesabdariCodeTxt.Tag = string.Empty;
                this.asnadHesabdariCustomerCodeTxt.Tag = string.Empty;
                this.asnadHesabdariCustomerCodeTxt.Text = string.Empty;
                this.asnadHesabdariUSCodeTxt.Tag = string.Empty;
                this.asnadHesabdariUSCodeTxt.Text = string.Empty;
                this.takhfifHesabdariCodeTxt.Tag = string.Empty;
                this.takhfifHesabdariCodeTxt.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Deletes the voucher being edited. Three gates come first: the pardakhtDel access right,
        /// edit mode with a Yes answer, and hasPermitToDeleteFactor read after the GetPassword
        /// dialog closes.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccessIUD("pardakhtDel"))
            {
                if (status == "edit")
                {
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Public.GetPassword GP = new Public.GetPassword("pardakht", 0);
                        GP.ShowDialog();
                        if (hasPermitToDeleteFactor)
                        {
                            // The flag is cleared at once, so each grant covers only one deletion.
                            // The SMS call comes before the cheque question, so it is made even if
                            // the user then answers No.
                            hasPermitToDeleteFactor = false;
                            Public.Class1.SendSMSDeletePardakht(pardakhtPK);
                            // With cheques on either grid, a second confirmation is asked. A No at
                            // this point leaves the database untouched.
                            if (grid1.Rows.Count > 0 || grid2.Rows.Count > 0)
                            {
                                DialogResult res = MessageBox.Show("در این سند چکهای مشتری یا خودمان خرج شده اند ، آیا هنوز مطمئن به حذف هستید ؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (res == DialogResult.Yes)
                                {
                                    MainDB.UsersHistory.Reset();
                                    MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    // The history text is built from the form's current amounts
                                    // and customer name. It must therefore be written before the
                                    // fields are cleared at the end.
                                    MainDB.UsersHistory.UsersHistory_description = "حذف سند پرداخت به شماره  " + nTextBox5.SimpleText + " مربوط به " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد مشتری" + nTextBox2.Text + "  اسناد خودمان " + nTextBox6.Text + " دریافت تخفیف " + nTextBox7.Text + " نام مشتری: " + textBox5.Text.Trim();
                                    MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                    MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                    MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                    MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                    MainDB.UsersHistory.Insert(PublicVars.publicConString);


                                    // Linked shenavar entries for four source types are removed
                                    // first. Then the tShenavar1 selection is dropped, and then
                                    // the postings for each source type are deleted, including
                                    // PardakhtCheque and two types given only as numbers.
                                    Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.Pardakht), PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtBank), PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtChequeOut), PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.ChequeOutReciveCost), PublicVars.fpCode);

                                    this.tShenavar1.UnSelectItems();
                                    Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.Pardakht), PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtBank), PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtChequeOut), PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtCheque), PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.ChequeOutReciveCost), PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, 40, PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(pardakhtPK, 68, PublicVars.fpCode);

                                    // Each customer cheque gets its own history row; its postings
                                    // went with the payment's above. It is then set back to state 1
                                    // rather than deleted, because the cheque came from a customer
                                    // and stays on record.
                                    for (int i = 0; i < grid1.Rows.Count; i++)
                                    {
                                        MainDB.UsersHistory.Reset();
                                        MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                        MainDB.UsersHistory.UsersHistory_description = "حذف سند پرداخت به شماره  " + nTextBox5.SimpleText + " | حذف چک مشتری به شماره " + grid1["checkNo", i].Value + " شماره حساب " + grid1["hesabNo", i].Value + " سررسید " + grid1["sarresidDate", i].Value + " بانک " + grid1["bank1", i].Value.ToString() + " شعبه " + grid1["shobe", i].Value + " مبلغ " + grid1["price", i].Value;
                                        MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                        MainDB.UsersHistory.Insert(PublicVars.publicConString);



                                        // Each customer cheque is set back to state 1 by its pk.
                                        // grid1 is cleared only after the loop, because each pass
                                        // reads its row by index.
                                        MainAction.PublicIUD("update cheque set state = 1 where pk = " + Convert.ToInt64(grid1["pk", i].Value));
                                    }
                                    grid1.Rows.Clear();
                                    this.nTextBox2.Text = "0";
                                    if (grid2.Rows.Count > 0)
                                    {
                                        // Company cheques are logged and then the cheque row is
                                        // deleted outright; their postings went with the payment's
                                        // above. This differs from customer cheques, which are
                                        // only reset.
                                        for (int i = 0; i < grid2.Rows.Count; i++)
                                        {
                                            MainDB.UsersHistory.Reset();
                                            MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                            MainDB.UsersHistory.UsersHistory_description = "حذف سند پرداخت به شماره  " + nTextBox5.SimpleText + " | حذف چک خودمان به شماره " + grid2["checkNo2", i].Value + " شماره حساب " + grid2["hesabNo2", i].Value + " سررسید " + grid2["sarresidDate2", i].Value + " بانک " + grid2["bank2", i].Value.ToString() + " مبلغ " + grid2["price2", i].Value;
                                            MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                            MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                            // DeleteChequeCompletely runs before the cheque row is
                                            // deleted, while the pk still refers to an existing
                                            // row.
                                            Public.Class1.DeleteChequeCompletely(Convert.ToInt64(grid2["pk2", i].Value), PublicVars.fpCode);
                                            MainAction.PublicIUD("delete from cheque where pk = " + Convert.ToInt64(grid2["pk2", i].Value));
                                        }
                                        grid2.Rows.Clear();
                                        this.nTextBox6.Text = "0";
                                    }
                                    // Images, then pardakhtBank rows, then the pardakht row are
                                    // deleted, so the parent row keyed by pardakhtPK is removed
                                    // last.
                                    Public.Class1.DeleteImage(pardakhtPK, "pardakht", PublicVars.fpCode);
                                    MainAction.PublicIUD("delete from pardakhtBank where pardakhtpk = " + pardakhtPK);
                                    MainAction.PublicIUD("delete from pardakht where pk = " + pardakhtPK);
                                    // The form is then blanked so that nothing from the deleted
                                    // voucher stays on screen.
                                    this.textBox2.Text = string.Empty;
                                    this.grid3.Rows.Clear();
                                    this.nTextBox3.Text = "0";
                                    this.nTextBox9.Text = "0";
                                    this.nTextBox10.Text = "0";                                  
                                    this.nTextBox1.Text = "0";
                                    this.textBox5.Text = string.Empty;
                                    this.nTextBox4.Text = "0";
                                    this.textBox1.Text = string.Empty;
                                    this.textBox8.Text = string.Empty;
                                    this.textBox7.Text = string.Empty;
                                    this.calendar1.ClearDate();
                                    this.calendar3.ClearDate();
                                    this.nTextBox7.Text = "0";
                                }
                            }
                            else
                            {
                                // This branch has no cheques, so only the voucher is logged and
                                // removed, with the bank rows.
                                MainDB.UsersHistory.Reset();
                                MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = "حذف سند پرداخت به شماره  " + nTextBox5.SimpleText + " مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد مشتری" + nTextBox2.Text + "  اسناد خودمان " + nTextBox6.Text + " دریافت تخفیف " + nTextBox7.Text + " نام مشتری: " + textBox5.Text.Trim();
                                MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                MainDB.UsersHistory.Insert(PublicVars.publicConString);


                                // The same shenavar and posting cleanup as the cheque path runs
                                // here, in the same order.
                                Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.Pardakht), PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtBank), PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtChequeOut), PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(pardakhtPK, Convert.ToInt32(Public.SourceType.ChequeOutReciveCost), PublicVars.fpCode);
                                this.tShenavar1.UnSelectItems();
                                Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.Pardakht), PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtBank), PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtChequeOut), PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.PardakhtCheque), PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, Convert.ToInt32(Public.SourceType.ChequeOutReciveCost), PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, 40, PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(pardakhtPK, 68, PublicVars.fpCode);

                                // The grids and their totals are reset before the voucher's own
                                // records are removed, matching the cheque path.
                                grid1.Rows.Clear();
                                this.nTextBox2.Text = "0";
                                grid2.Rows.Clear();
                                this.nTextBox6.Text = "0";
                                Public.Class1.DeleteImage(pardakhtPK, "pardakht", PublicVars.fpCode);
                                // Bank rows are removed with pardakhtPK passed as a parameter, and
                                // then the voucher row itself is deleted.
                                MainAction.Execute("delete from pardakhtBank where pardakhtPK = @pk", PublicVars.publicConString, "@pk", pardakhtPK);
                                MainAction.PublicIUD("delete from pardakht where pk = " + pardakhtPK);
                                this.textBox2.Text = string.Empty;
                                this.grid3.Rows.Clear();
                                this.nTextBox3.Text = "0";
                                this.nTextBox9.Text = "0";
                                this.nTextBox10.Text = "0";
                                this.nTextBox1.Text = "0";
                                this.textBox5.Text = string.Empty;
                                this.nTextBox4.Text = "0";
                                this.textBox1.Text = string.Empty;
                                this.textBox8.Text = string.Empty;
                                this.textBox7.Text = string.Empty;
                                this.calendar1.ClearDate();
                                this.calendar3.ClearDate();
                                this.nTextBox7.Text = "0";
                            }
                            // The success message shows whenever the password gate passed,
                            // including when the cheque question was answered No.
                            Public.Class1.SuccessMessage();
                        }

                    }
                }
            }
            else
            {
                // Without the pardakhtDel right, only this notice is shown and nothing changes.
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
