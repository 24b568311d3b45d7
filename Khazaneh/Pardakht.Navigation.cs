/*
 * Event handlers for the form that edits records of the pardakht table. The buttons for first,
 * previous, next and last record find a code within the current fpCode, put its pk in
 * nTextBox5.Tag and its code in nTextBox5.Text, set status to "edit", and call GetInfo to load it.
 * grid2 holds cheques: a row can be loaded back into the cheque editor, and its rows feed the
 * dialogs that work with the due dates of all cheques. grid3 holds bank rows that are registered
 * with tShenavar1 through SetManual when added and UnSetManual when removed; comboBox4 does the
 * same for "sandoq". Other handlers open accounting documents, the linked factor, column
 * visibility and the HesabList dialog, all of them modal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Public;

namespace Khazaneh
{
    public partial class Pardakht : Form
    {
        /// <summary>
        /// Only users for whom HasAccess("SoorathesabeAshkhas") is true get the history dialog; it
        /// shows the contact whose key is in textBox5.Tag, between the fixed bounds 1300/01/01 and
        /// 1450/01/01. The dialog is disposed once it closes.
        /// </summary>
        private void صورتحسابشخصToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("SoorathesabeAshkhas") == true)
            {
                Reports.ContactActionHistory ca = new Reports.ContactActionHistory(textBox5.Tag.ToString(), "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                ca.ShowDialog();
                ca.Dispose();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Copies the selected grid2 row into the cheque editor fields and sets chequeStatus to
        /// "edit", which marks the next save of the editor as a change to an existing cheque. The
        /// Rows.Count check keeps CurrentCell usable on an empty grid.
        /// </summary>
        private void ویرایشچکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid2.Rows.Count > 0)
            {
                chequeStatus = "edit";
                textBox8.Text = grid2["checkno2", grid2.CurrentCell.RowIndex].Value.ToString();
                textBox7.Text = grid2["hesabno2", grid2.CurrentCell.RowIndex].Value.ToString();
                textBox3.Text = grid2["poshtNo", grid2.CurrentCell.RowIndex].Value.ToString();
                chequeDescriptionTxt.Text = grid2["chequeDescription", grid2.CurrentCell.RowIndex].Value.ToString();
                nTextBox7.Text = grid2["price2", grid2.CurrentCell.RowIndex].Value.ToString();
                calendar3.SetDate(grid2["sarresiddate2", grid2.CurrentCell.RowIndex].Value.ToString());
                comboBox3.Text = grid2["bank2", grid2.CurrentCell.RowIndex].Value.ToString();

                // The edited2 flag decides whether the amount may change: "edited" or "0" locks
                // nTextBox7, and "add" unlocks it. Any other flag leaves ReadOnly as the last row
                // set it.
                if (grid2["edited2", grid2.CurrentCell.RowIndex].Value == "edited" || grid2["edited2", grid2.CurrentCell.RowIndex].Value.ToString() == "0")
                {
                    nTextBox7.ReadOnly = true;
                }
                else if (grid2["edited2", grid2.CurrentCell.RowIndex].Value == "add")
                {
                    nTextBox7.ReadOnly = false;
                }
            }
        }

        private void nTextBox7_TextChanged(object sender, EventArgs e)
        {

        }

        private void grid2_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Keeps label9 equal to the number of cheque rows; grid2_RowsAdded does the same, so
            // the count stays right however rows change.
            label9.Text = grid2.Rows.Count.ToString();
        }

        private void grid2_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            label9.Text = grid2.Rows.Count.ToString();
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = System.Drawing.Color.White;
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            // A focused input turns yellow and goes back to white on Leave; the other text boxes
            // on the form follow the same pattern.
            textBox3.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox3_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Return moves on to the cheque description; chequeDescriptionTxt_KeyDown then moves
            // on to calendar3, so Return walks through the cheque fields in order.
            if (e.KeyCode == Keys.Return)
            {
                chequeDescriptionTxt.Focus();
            }
        }

        private void راسچکهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a table with one row per cheque, holding its due date and amount, and passes
            // it to GetRasCheque with calendar1's date. The result is shown right-aligned. With an
            // empty grid no message appears, and the table is still disposed.
            System.Data.DataTable tbl = new System.Data.DataTable();
            tbl.Columns.Add("date", typeof(string));
            tbl.Columns.Add("price", typeof(double));

            if (grid2.Rows.Count > 0)
            {
                for (int a = 0; a < grid2.Rows.Count; a++)
                {
                    System.Data.DataRow newRow = tbl.NewRow();
                    newRow["date"] = grid2["sarresidDate2", a].Value;
                    // The amount comes from the cell's Tag, not its Value, so the raw number
                    // reaches the double column rather than the displayed text.
                    newRow["price"] = grid2["price2", a].Tag;
                    tbl.Rows.Add(newRow);
                }

                MessageBox.Show("راس چکها عبارت است از " + Environment.NewLine + Public.Class1.GetRasCheque(tbl, calendar1.GetDate()) , "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            tbl.Dispose();
        }

        private void فرمراسگیریچکهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Collects the pk2 key of every cheque row for the RasCheque dialog. Any exception
                // on the way is shown as a message instead of escaping the handler.
                System.Collections.ArrayList cheques = new System.Collections.ArrayList();
                if (grid2.Rows.Count > 0)
                {
                    for (int a = 0; a < grid2.Rows.Count; a++)
                    {
                        cheques.Add(grid2["pk2", a].Value);
                    }

                    RasCheque rc = new RasCheque(calendar1.GetDate());
                    // chequeListPK is a static field, so it must be assigned before ShowDialog for
                    // the dialog to see this form's cheques.
                    RasCheque.chequeListPK = cheques;
                    rc.ShowDialog();
                    rc.Dispose();
                }
            }
            catch (Exception xx)
            {
                MessageBox.Show(xx.Message);
            }
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Both branches do the same thing; a status other than "new" or "edit" opens nothing.
            if (status == "new")
            {
                Public.ImageList imgList = new Public.ImageList("pardakht");
                // The image table is handed over through the static tbl field before RefreshData,
                // so the dialog reads and edits this form's imageTbl.
                Public.ImageList.tbl = imageTbl;
                imgList.RefreshData();
                imgList.ShowDialog();
                imgList.Dispose();
            }

            
            if (status == "edit")
            {
                Public.ImageList imgList = new Public.ImageList("pardakht");
                Public.ImageList.tbl = imageTbl;

                imgList.RefreshData();
                imgList.ShowDialog();
                imgList.Dispose();
            }
        }

        private void buttonX13_Click(object sender, EventArgs e)
        {
            System.Data.DataTable tbl = new System.Data.DataTable();
            // Jumps to the record with the lowest code in the current fpCode. A null minimum,
            // which happens when there are no records, leaves the form as it is.
            tbl = Public.DBManagement.MainAction.PublicSelect("select min(code) as minCode from pardakht where fpCode = " + Public.PublicVars.fpCode);

            if (tbl.Rows.Count > 0)
            {
                if (tbl.Rows[0]["minCode"] != System.DBNull.Value)
                {
                    System.Data.DataTable tbl2 = new System.Data.DataTable();
                    tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from pardakht where code = " + tbl.Rows[0]["minCode"] + " and fpCode = " + Public.PublicVars.fpCode);

                    // The pk goes in Tag while the code goes in Text; GetHesabTbl and the other
                    // handlers read the record's key from Tag.
                    nTextBox5.Tag = tbl2.Rows[0]["pk"].ToString();
                    nTextBox5.Text = tbl.Rows[0]["minCode"].ToString();
                    // Clears the pending cheque deletions of the record being left, so they are
                    // not applied to the record GetInfo loads.
                    deletedCheques1.Clear();
                    deletedCheques2.Clear();
                    status = "edit";
                    GetInfo();
                    tbl2.Dispose();
                }
            }
            tbl.Dispose();
        }

        private void buttonX12_Click(object sender, EventArgs e)
        {
            // Goes to the previous record, the largest code below the current one. For example,
            // with codes 3, 5 and 9 and current code 5, maxCode is 3. A blank or non-numeric code
            // returns at once, and so does nothing when no lower code exists.
            if (nTextBox5.Text != string.Empty)
            {
                long currentCode;
                if (!long.TryParse(nTextBox5.Text.Trim(), out currentCode))
                {
                    return;
                }

                System.Data.DataTable tbl = new System.Data.DataTable();
                tbl = Public.DBManagement.MainAction.PublicSelect("select max(code) as maxCode from pardakht where code < " + currentCode + " and fpCode = " + Public.PublicVars.fpCode);

                if (tbl.Rows.Count > 0)
                {
                    if (tbl.Rows[0]["maxCode"] != System.DBNull.Value)
                    {
                        System.Data.DataTable tbl2 = new System.Data.DataTable();
                        tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from pardakht where code = " + tbl.Rows[0]["maxCode"] + " and fpCode = " + Public.PublicVars.fpCode);

                        nTextBox5.Tag = tbl2.Rows[0]["pk"].ToString();
                        nTextBox5.Text = tbl.Rows[0]["maxCode"].ToString();
                        deletedCheques1.Clear();
                        deletedCheques2.Clear();
                        status = "edit";
                        GetInfo();
                        tbl2.Dispose();
                    }
                }
                tbl.Dispose();
            }
        }

        private void buttonX10_Click(object sender, EventArgs e)
        {
            // Goes to the next record, the smallest code above the current one. With codes 3, 5
            // and 9 and current code 5, minCode is 9; at code 9 the minimum is null and nothing
            // changes.
            if (nTextBox5.Text != string.Empty)
            {
                long currentCode;
                if (!long.TryParse(nTextBox5.Text.Trim(), out currentCode))
                {
                    return;
                }

                System.Data.DataTable tbl = new System.Data.DataTable();
                tbl = Public.DBManagement.MainAction.PublicSelect("select min(code) as minCode from pardakht where code > " + currentCode + " and fpCode = " + Public.PublicVars.fpCode);

                if (tbl.Rows.Count > 0)
                {
                    if (tbl.Rows[0]["minCode"] != System.DBNull.Value)
                    {
                        System.Data.DataTable tbl2 = new System.Data.DataTable();
                        tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from pardakht where code = " + tbl.Rows[0]["minCode"] + " and fpCode = " + Public.PublicVars.fpCode);

                        nTextBox5.Tag = tbl2.Rows[0]["pk"].ToString();
                        nTextBox5.Text = tbl.Rows[0]["minCode"].ToString();
                        deletedCheques1.Clear();
                        deletedCheques2.Clear();
                        status = "edit";
                        GetInfo();
                        tbl2.Dispose();
                    }
                }
                tbl.Dispose();
            }
        }

        private void buttonX11_Click(object sender, EventArgs e)
        {
            // Jumps to the record with the highest code in the current fpCode, using the same load
            // steps as the other navigation buttons.
            System.Data.DataTable tbl = new System.Data.DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select max(code) as maxCode from pardakht where fpCode = " + Public.PublicVars.fpCode);

            if (tbl.Rows.Count > 0)
            {
                if (tbl.Rows[0]["maxCode"] != System.DBNull.Value)
                {
                    System.Data.DataTable tbl2 = new System.Data.DataTable();
                    tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from pardakht where code = " + tbl.Rows[0]["maxCode"] + " and fpCode = " + Public.PublicVars.fpCode);

                    nTextBox5.Tag = tbl2.Rows[0]["pk"].ToString();
                    nTextBox5.Text = tbl.Rows[0]["maxCode"].ToString();
                    deletedCheques1.Clear();
                    deletedCheques2.Clear();
                    status = "edit";
                    GetInfo();
                }
            }
        }

        private void nTextBox9_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves to the add button, so the order nTextBox10, nTextBox9, buttonX14 is
            // kept.
            if (e.KeyCode == Keys.Return)
            {
                buttonX14.Focus();
            }

            // F4 fills the amount with label23.Tag, taken as an absolute value so a negative
            // figure becomes positive. It runs only when that Tag converts to a non-empty string.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label23.Tag) != string.Empty)
            {
                nTextBox9.Tag = Math.Abs(Convert.ToDouble(label23.Tag));
                nTextBox9.Text = nTextBox9.Tag.ToString();
                nTextBox9.Focus();
            }

            if (e.KeyCode == Keys.F3)
            {
                if (label36.Text != string.Empty)
                {
                    // F3 takes the amount from label36, which factorCodeTxt_TextChanged fills as a
                    // formatted price, a space and a currency unit. The first word is kept and its
                    // commas are removed, so "1,250,000 X" gives 1250000.
                    nTextBox9.Tag = Math.Abs(Convert.ToDouble(label36.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox9.Text = nTextBox9.Tag.ToString();
                    nTextBox9.Focus();
                }
            }
        }

        private void nTextBox9_Enter(object sender, EventArgs e)
        {
            nTextBox9.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox9_Leave(object sender, EventArgs e)
        {
            nTextBox9.BackColor = System.Drawing.Color.White;
        }

        private void buttonX14_Click(object sender, EventArgs e)
        {
            // Empty amount boxes become "0" first, so the checks and conversions below never see
            // empty text.
            if (nTextBox9.Text == string.Empty)
            {
                nTextBox9.Text = "0";
            }
            if (nTextBox10.Text == string.Empty)
            {
                nTextBox10.Text = "0";
            }

            // A bank must be chosen and the amount must be non-zero before a row is added; each
            // failed check puts the focus back on the field at fault.
            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show("لطفا بانک را انتخاب کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                comboBox2.Focus();
            }
            else if (Convert.ToDouble(nTextBox9.SimpleText) == 0)
            {
                MessageBox.Show("لطفا مبلغ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                nTextBox9.Focus();
            }
            else
            {
                grid3.Rows.Add();

                // The bank pk is looked up in combo2PK at the same index as the combo item, so the
                // two lists must stay in the same order. Raw amounts go in the cells' Tag and
                // formatted text in their Value.
                grid3["bank3", grid3.Rows.Count - 1].Tag = combo2PK[comboBox2.SelectedIndex];
                grid3["bank3", grid3.Rows.Count - 1].Value = comboBox2.SelectedItem.ToString();
                grid3["price3", grid3.Rows.Count - 1].Tag = nTextBox9.SimpleText;
                grid3["price3", grid3.Rows.Count - 1].Value = Public.Class1.money(nTextBox9.SimpleText);
                grid3["karmozd3", grid3.Rows.Count - 1].Tag = nTextBox10.SimpleText;
                grid3["karmozd3", grid3.Rows.Count - 1].Value = Public.Class1.money(nTextBox10.SimpleText);

                try
                {
                    #region tShenavar1.SetManual([bank])


                    // Registers the bank pk with tShenavar1 under the key "bank". A failure is
                    // ignored, so the grid row stays even if registration throws.
                    string[] setArr1 = new string[2];
                    setArr1[0] = "bank";
                    setArr1[1] = grid3["bank3", grid3.Rows.Count - 1].Tag.ToString();

                    System.Collections.Generic.List<string[]> setList1 = new System.Collections.Generic.List<string[]>();

                    setList1.Add(setArr1);

                    tShenavar1.SetManual(setList1);

                    #endregion
                }
                catch
                {

                }

                CalcGrid3TotalPrice();

                // The amount is reset and the focus returns to the bank list for the next row; the
                // nTextBox10 value is kept for it.
                nTextBox9.Text = "0";
                comboBox2.Focus();
            }
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                if (grid3.Rows.Count > 0)
                {
                    try
                    {
                        // The bank is unregistered from tShenavar1 only when checkBankCount
                        // returns 1 for its pk. Any exception here is ignored, and the row is
                        // removed either way.
                        if (checkBankCount(Convert.ToInt64(grid3["bank3", grid3.CurrentCell.RowIndex].Tag)) == 1)
                        {
                            #region tShenavar1.UnSetManual([bank])

                            string[] unsetArr1 = new string[2];
                            unsetArr1[0] = "bank";
                            unsetArr1[1] = grid3["bank3", grid3.CurrentCell.RowIndex].Tag.ToString();

                            System.Collections.Generic.List<string[]> unsetList1 = new System.Collections.Generic.List<string[]>();

                            unsetList1.Add(unsetArr1);

                            tShenavar1.UnSetManual(unsetList1);

                            #endregion
                        }
                    }
                    catch
                    {

                    }
                    // Removing the row raises grid3_RowsRemoved, which recalculates the total.
                    grid3.Rows.RemoveAt(grid3.CurrentCell.RowIndex);
                }
            }
        }

        private void grid3_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Keeps the grid3 total right after removal; adding a row recalculates it directly in
            // buttonX14_Click.
            CalcGrid3TotalPrice();
        }

        private void buttonX15_Click(object sender, EventArgs e)
        {
            // Each of these buttons opens the accounting document whose key is in the text box
            // Tag, while the Text only shows its code. An empty Text means no document, so nothing
            // opens.
            if (naqdiHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow shs = new Hesabdari.SHShow(Convert.ToInt64(naqdiHesabdariCodeTxt.Tag));
                shs.ShowDialog();
            }
        }

        private void buttonX17_Click(object sender, EventArgs e)
        {
            if (asnadHesabdariCustomerCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow shs = new Hesabdari.SHShow(Convert.ToInt64(asnadHesabdariCustomerCodeTxt.Tag));
                shs.ShowDialog();
            }
        }

        private void buttonX7_Click(object sender, EventArgs e)
        {
            if (asnadHesabdariUSCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow shs = new Hesabdari.SHShow(Convert.ToInt64(asnadHesabdariUSCodeTxt.Tag));
                shs.ShowDialog();
            }
        }

        private void buttonX18_Click(object sender, EventArgs e)
        {
            if (bankHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow shs = new Hesabdari.SHShow(Convert.ToInt64(bankHesabdariCodeTxt.Tag));
                shs.ShowDialog();
            }
        }

        private void buttonX19_Click(object sender, EventArgs e)
        {
            if (takhfifHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow shs = new Hesabdari.SHShow(Convert.ToInt64(takhfifHesabdariCodeTxt.Tag));
                shs.ShowDialog();
            }
        }

        private void Pardakht_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the link to a related factor when the form closes.
            relatedFactorPK = 0;
            relatedFactorSource = "";
        }

        private void calendar1_Leave(object sender, EventArgs e)
        {
            System.Data.DataTable prevRights = new System.Data.DataTable();
            // When PrevDateUsers has no rows for this fpCode, any date is accepted. Otherwise the
            // chosen date goes through ConvertShamsiDateToMiladiDate and is checked against the
            // current user. A refused date is cleared, so the form is left without a date.
            prevRights = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);

            if (prevRights.Rows.Count == 0)
            {
                calendar1.Enabled = true;
            }
            else
            {
                bool rs = Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()), Public.PublicVars.userPK);

                if (rs == false)
                {
                    calendar1.ClearDate();
                }
            }
            prevRights.Dispose();
        }

        private void buttonX20_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex > -1)
            {
                // Index 0 maps to "kharid" and 1 to "bforoosh"; any other index leaves the source
                // empty. The source is stored in relatedFactorSource and also passed to the factor
                // list.
                string sorc = string.Empty;

                if (comboBox1.SelectedIndex == 0)
                {
                    sorc = "kharid";
                }
                if (comboBox1.SelectedIndex == 1)
                {
                    sorc = "bforoosh";
                }

                relatedFactorSource = sorc;

                System.Collections.ArrayList ar = new System.Collections.ArrayList();
                ar.Add(sorc);

                Public.FactorsListDP FLD = new Public.FactorsListDP(ar, "1300/01/01", "1450/01/01" , "pardakht");

                // showPrice is static and is set after the constructor but before ShowDialog, so
                // the list opens with prices hidden.
                Public.FactorsListDP.showPrice = false;
                FLD.ShowDialog();
            }
        }

        private void buttonX16_Click(object sender, EventArgs e)
        {
            if (factorCodeTxt.Text != string.Empty)
            {
                // Opens the linked factor from its pk in factorCodeTxt.Tag and the source that
                // comboBox1_SelectedIndexChanged put in buttonX16.Tag. The same pk is also set in
                // the static dPK1 before the dialog opens.
                Kharidforoosh.MainFormFactor mff = new Kharidforoosh.MainFormFactor(Convert.ToInt64(factorCodeTxt.Tag), buttonX16.Tag.ToString());
                Kharidforoosh.MainFormFactor.dPK1 = Convert.ToInt64(factorCodeTxt.Tag);
                mff.ShowDialog();
            }
        }

        private void calendar3_Leave(object sender, EventArgs e)
        {
            Public.Class1.DateISHoliday(calendar3.GetDate());
        }

        private void chequeDescriptionTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                calendar3.Focus();
            }
        }

        private void chequeDescriptionTxt_Leave(object sender, EventArgs e)
        {
            chequeDescriptionTxt.BackColor = System.Drawing.Color.White;
        }

        private void chequeDescriptionTxt_Enter(object sender, EventArgs e)
        {
            chequeDescriptionTxt.BackColor = System.Drawing.Color.Yellow;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps buttonX16.Tag in step with comboBox1, using the same index mapping as
            // buttonX20_Click; other indices leave the Tag unchanged.
            if (comboBox1.SelectedIndex == 0)
            {
                buttonX16.Tag = "kharid";
            }

            if (comboBox1.SelectedIndex == 1)
            {
                buttonX16.Tag = "bforoosh";
            }
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves the "sandoq" registration in tShenavar1 from the previous selection to the new
            // one. The old key has to be unset before oldSandoqPK is overwritten. If anything
            // throws, the rest is skipped silently; for example, a SelectedIndex of -1 fails the
            // combo4PK lookup after the old key has already been unset.
            try
            {
                #region tShenavar1.UnSetManual([sandoq])

                string[] unsetArr1 = new string[2];
                unsetArr1[0] = "sandoq";
                unsetArr1[1] = oldSandoqPK.ToString();

                System.Collections.Generic.List<string[]> unsetList1 = new System.Collections.Generic.List<string[]>();

                unsetList1.Add(unsetArr1);

                tShenavar1.UnSetManual(unsetList1);

                #endregion

                oldSandoqPK = combo4PK[comboBox4.SelectedIndex];

                #region tShenavar1.SetManual([sandoq])

                string[] setArr1 = new string[2];
                setArr1[0] = "sandoq";
                setArr1[1] = combo4PK[comboBox4.SelectedIndex].ToString();

                System.Collections.Generic.List<string[]> setList1 = new System.Collections.Generic.List<string[]>();

                setList1.Add(setArr1);

                tShenavar1.SetManual(setList1);

                #endregion
            }
            catch
            {

            }
        }

        private void nTextBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return moves to the amount box and selects its text, so a new value replaces the
                // old one.
                nTextBox9.Focus();
                nTextBox9.Select();
            }
        }

        private void nTextBox10_Enter(object sender, EventArgs e)
        {
            nTextBox10.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox10_Leave(object sender, EventArgs e)
        {
            nTextBox10.BackColor = System.Drawing.Color.White;
        }

        private void factorCodeTxt_TextChanged(object sender, EventArgs e)
        {
            // Shows the factor's price with the currency unit in label36; nTextBox9's F3 key reads
            // that text back. The price is looked up from the pk in Tag, not from the displayed
            // code.
            if (factorCodeTxt.Text != string.Empty)
            {
                Public.Class1 pc = new Class1();
                label36.Text = Public.Class1.money(Public.Class1.GetFactorPrice(Convert.ToInt64(factorCodeTxt.Tag)).ToString()) + " " + pc.GetVahedPooli();
            }
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Both the cheque number and the account number are needed before the cheque is shown;
            // otherwise the focus goes to textBox2.
            if (textBox8.Text == string.Empty || textBox7.Text == string.Empty)
            {
                MessageBox.Show("شماره چک یا شماره حساب وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                textBox2.Focus();
            }
            else
            {
                viewCheque();
            }
        }

        private void toolStripMenuItem2_Click_1(object sender, EventArgs e)
        {
            // Does the same as the other due-date menu handler: cheque due dates and raw amounts
            // are passed to GetRasCheque along with calendar1's date.
            System.Data.DataTable tbl = new System.Data.DataTable();
            tbl.Columns.Add("date", typeof(string));
            tbl.Columns.Add("price", typeof(double));

            if (grid2.Rows.Count > 0)
            {
                for (int a = 0; a < grid2.Rows.Count; a++)
                {
                    System.Data.DataRow newRow = tbl.NewRow();
                    newRow["date"] = grid2["sarresidDate2", a].Value;
                    newRow["price"] = grid2["price2", a].Tag;
                    tbl.Rows.Add(newRow);
                }

                MessageBox.Show("راس چکها عبارت است از " + Environment.NewLine + Public.Class1.GetRasCheque(tbl, calendar1.GetDate()), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            tbl.Dispose();
        }

        private void فرمراسچکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does the same as the other RasCheque menu handler, with the static chequeListPK set
            // before ShowDialog.
            try
            {
                System.Collections.ArrayList cheques = new System.Collections.ArrayList();
                if (grid2.Rows.Count > 0)
                {
                    for (int a = 0; a < grid2.Rows.Count; a++)
                    {
                        cheques.Add(grid2["pk2", a].Value);
                    }

                    RasCheque rc = new RasCheque(calendar1.GetDate());
                    RasCheque.chequeListPK = cheques;
                    rc.ShowDialog();
                }
            }
            catch (Exception xx)
            {
                MessageBox.Show(xx.Message);
            }
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            System.Collections.Generic.List<string> colNames = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> colHeaders = new System.Collections.Generic.List<string>();

            // Lists the grid2 columns the user may show or hide. Column names are compared in
            // lower case, and pk2, state2, edited2, checkno2 and lock2 are never offered.
            for (int a = 0; a < grid2.Columns.Count; a++)
            {
                if (grid2.Columns[a].Name.ToLower() != "pk2" && 
                    grid2.Columns[a].Name.ToLower() != "state2" && 
                    grid2.Columns[a].Name.ToLower() != "edited2" && 
                    grid2.Columns[a].Name.ToLower() != "checkno2" && 
                    grid2.Columns[a].Name.ToLower() != "lock2")
                {
                    colNames.Add(grid2.Columns[a].Name);
                    colHeaders.Add(grid2.Columns[a].HeaderText);
                }
            }

            Public.ColsVisible cv = new Public.ColsVisible("pardakhtchequeus", colHeaders, colNames);
            cv.ShowDialog();

            // SetColsVisible runs after the dialog closes, so the choices saved under
            // "pardakhtchequeus" are applied to the grid at once.
            SetColsVisible();
        }

        private void GetHesabTbl()
        {
            // Without a saved record key, that is a null, empty or "0" Tag, the method returns
            // before clearing, so hesabListTbl keeps its current rows.
            if (nTextBox5.Tag == null)
            {
                return;
            }

            if (nTextBox5.Tag.ToString() == string.Empty)
            {
                return;
            }

            if (nTextBox5.Tag.ToString() == "0")
            {
                return;
            }

            hesabListTbl.Rows.Clear();

            System.Data.DataTable tbl = new System.Data.DataTable();
            // Reloads the account lines from shbody that have type 68, bedbes 1, the current
            // fpCode and this record's pk as sourcePK. Each account level and the bedehkar amount
            // is converted to Int64.
            tbl = Public.DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,bedehkar from shbody where type = 68 and sourcePK = " + nTextBox5.Tag + " and bedbes = 1 and fpCode = " + Public.PublicVars.fpCode);
            if (tbl.Rows.Count > 0)
            {
                for (int a = 0; a < tbl.Rows.Count; a++)
                {
                    System.Data.DataRow newRow = hesabListTbl.NewRow();
                    newRow["kolPK"] = Convert.ToInt64(tbl.Rows[a]["kol"]);
                    newRow["moeenPK"] = Convert.ToInt64(tbl.Rows[a]["moeen"]);
                    newRow["tafsili1PK"] = Convert.ToInt64(tbl.Rows[a]["tafsili1"]);
                    newRow["tafsili2PK"] = Convert.ToInt64(tbl.Rows[a]["tafsili2"]);
                    newRow["tafsili3PK"] = Convert.ToInt64(tbl.Rows[a]["tafsili3"]);
                    newRow["tafsili4PK"] = Convert.ToInt64(tbl.Rows[a]["tafsili4"]);
                    newRow["price"] = Convert.ToInt64(tbl.Rows[a]["bedehkar"]);
                    hesabListTbl.Rows.Add(newRow);
                }
            }
            tbl.Dispose();
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            // Opens HesabList only for a positive amount; the account table is refreshed first so
            // the dialog starts from what is saved for this record.
            if (Convert.ToDouble(nTextBox8.SimpleText) > 0)
            {
                GetHesabTbl();
                Public.HesabList hl = new Public.HesabList("pardakht", Convert.ToDouble(nTextBox8.SimpleText), hesabListTbl);
                hl.ShowDialog();
                hl.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components the designer created, then lets the base form release its
            // own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
