/*
 * Handles a WinForms form's cheque lookups, keyboard flow, running totals, a customer's bedBes
 * display in label23, and printing of a stored pardakht voucher. Cheques are found by number or by
 * key, and each new one is appended to grid1 only when its number is not already there; after each
 * append, TotalPriceGrid1 runs. Text changes in the amount boxes call CalcTotalPrice, and textBox5
 * sets bedBesStatus, which nTextBox8_TextChanged then uses as its base. Printing reads the voucher
 * by the code in nTextBox5, merges its two cheque lists into one in-memory table, and feeds that
 * table and the voucher's fields to a Stimulsoft report. Every query is filtered by
 * Public.PublicVars.fpCode.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;


namespace Khazaneh
{
    public partial class Pardakht : Form
    {


        /// <summary>
        /// Returns the name column of the first bank2 row whose pk matches and whose fpCode is the
        /// current one, or an empty string when none matches. Both GetCheque overloads use it to
        /// fill the visible text of the bank1 cell, while the cell's Tag keeps the raw bank key.
        /// </summary>
        public static string GetBankName(long bankPK)
        {

            DataTable dt = new DataTable();
            // Because of the fpCode filter, a bank key that exists only under another fpCode gives
            // the empty string, not a name.
            dt = Public.DBManagement.MainAction.PublicSelect("select * from bank2 where pk = " + bankPK + " and fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {

                return "";
            }
            else
            {
                return dt.Rows[0]["name"].ToString();
            }
        }

        /// <summary>
        /// Loads one cheque by its primary key, with no filter on state, and appends it to grid1
        /// when no row there has the same number. The chequeNumber parameter takes no part in the
        /// lookup; only chequePK selects the row.
        /// </summary>
        private void GetCheque(string ChequeNumber, long chequePK)
        {

            DataTable dtCheque = new DataTable();
            dtCheque = Public.DBManagement.MainAction.PublicSelect("select * from cheque where pk = '" + chequePK + "' and fpcode = " + Public.PublicVars.fpCode);
            //dtcheque is selected

            if (dtCheque.Rows.Count < 1)
            {
                if (dtCheque.Rows.Count < 1)
                {
                    // Shown when no cheque row has this key under the current fpCode; grid1 and
                    // textBox2 stay as they were.
                    MessageBox.Show("چک یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {

                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 2)
                    {
                        MessageBox.Show("این چک را به حساب گذاشته ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 3)
                    {
                        MessageBox.Show("این چک را وصول کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 4)
                    {
                        MessageBox.Show("این چک را نقد کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }
            else
            {
                // Scans every grid1 row and compares the checkNo cell text with the cheque's
                // number text. One match anywhere is enough to skip the add, so the same cheque
                // number never shows up twice.
                bool has = false;
                for (int k = 0; k < grid1.Rows.Count; k++)
                {

                    if (grid1["checkNo", k].Value.ToString() == dtCheque.Rows[0]["number"].ToString())
                    {
                        has = true;
                    }
                }
                if (has == false)
                {

                    // The new row is always the last one, so each cell is addressed through
                    // Rows.Count - 1. If grid1_RowsAdded is attached to the grid, it has already
                    // run at this point with the cells still empty.
                    grid1.Rows.Add();
                    grid1["checkNo", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["number"];
                    grid1["hesabNo", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["hesab"];
                    grid1["poshtNo1", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["poshtNo"];
                    grid1["sarresidDate", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["sarresidDate"];
                    // The bank1 and price cells each hold two values: the raw database value in
                    // Tag and the display text in Value (the bank name, or the money-formatted
                    // price). Code that needs the bank key or the numeric price must read the Tag.
                    grid1["bank1", grid1.Rows.Count - 1].Tag = dtCheque.Rows[0]["bank"];
                    grid1["bank1", grid1.Rows.Count - 1].Value = GetBankName(Convert.ToInt64(dtCheque.Rows[0]["bank"]));
                    grid1["shobe", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["shobe"];
                    grid1["price", grid1.Rows.Count - 1].Tag = dtCheque.Rows[0]["price"];
                    grid1["price", grid1.Rows.Count - 1].Value = Public.Class1.money
                        (dtCheque.Rows[0]["price"].ToString());
                    grid1["pk", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["pk"].ToString();
                    // Marks the row with the text "add" in its edited column, which sets rows
                    // filled by this method apart from rows filled any other way.
                    grid1["edited", grid1.Rows.Count - 1].Value = "add";
                    // Recomputes the grid total now that the price cells hold this cheque's
                    // values, rather than the empty ones present when the row was added.
                    TotalPriceGrid1();
                }
                // The input is cleared and refocused whether the cheque was appended or skipped as
                // a duplicate, so the next number can be typed straight away.
                textBox2.Text = string.Empty;
                textBox2.Focus();
            }
        }

        /// <summary>
        /// Looks up a cheque by its number, restricted to state 1 and the current fpCode. When
        /// several rows match, only the first is used.
        /// </summary>
        private void GetCheque(string chequeNumber)
        {

            DataTable dtCheque = new DataTable();
            // Doubling every single quote keeps the number inside the SQL string literal; for
            // example, 12'3 is sent as '12''3'.
            dtCheque = Public.DBManagement.MainAction.PublicSelect("select * from cheque where number = '" + chequeNumber.Replace("'", "''") + "' and state = 1 and fpcode = " + Public.PublicVars.fpCode);
            //dtcheque is selected

            if (dtCheque.Rows.Count < 1)
            {
                if (dtCheque.Rows.Count < 1)
                {
                    // Shown when no state-1 cheque with this number exists under the current
                    // fpCode.
                    MessageBox.Show("چک یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {

                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 2)
                    {
                        MessageBox.Show("این چک را به حساب گذاشته ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 3)
                    {
                        MessageBox.Show("این چک را وصول کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 4)
                    {
                        MessageBox.Show("این چک را نقد کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }
            else
            {
                // This else-if chain shows exactly one message for state 2, 3, 4 or 6 and then
                // adds nothing. Any other state value falls through to the append path below.
                if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 2)
                {
                    MessageBox.Show("این چک را به حساب گذاشته ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 3)
                {
                    MessageBox.Show("این چک را وصول کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 4)
                {
                    MessageBox.Show("این چک را نقد کرده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (Convert.ToInt16(dtCheque.Rows[0]["state"]) == 6)
                {
                    MessageBox.Show("این چک ، چک خودمان است که به مشتری داده ایم", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {



                    // Same duplicate check and append sequence as the key-based overload: match on
                    // the number text, fill the cells with raw values in Tag, mark the row "add",
                    // then total.
                    bool has = false;
                    for (int k = 0; k < grid1.Rows.Count; k++)
                    {

                        if (grid1["checkNo", k].Value.ToString() == dtCheque.Rows[0]["number"].ToString())
                        {
                            has = true;
                        }
                    }
                    if (has == false)
                    {

                        grid1.Rows.Add();
                        grid1["checkNo", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["number"];
                        grid1["hesabNo", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["hesab"];
                        grid1["poshtNo1", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["poshtNo"];
                        grid1["sarresidDate", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["sarresidDate"];
                        grid1["bank1", grid1.Rows.Count - 1].Tag = dtCheque.Rows[0]["bank"];
                        grid1["bank1", grid1.Rows.Count - 1].Value = GetBankName(Convert.ToInt64(dtCheque.Rows[0]["bank"]));
                        grid1["shobe", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["shobe"];
                        grid1["price", grid1.Rows.Count - 1].Tag = dtCheque.Rows[0]["price"];
                        grid1["price", grid1.Rows.Count - 1].Value = Public.Class1.money
                            (dtCheque.Rows[0]["price"].ToString());
                        grid1["pk", grid1.Rows.Count - 1].Value = dtCheque.Rows[0]["pk"].ToString();
                        grid1["edited", grid1.Rows.Count - 1].Value = "add";
                        TotalPriceGrid1();
                    }
                    // Unlike the key-based overload, the box is cleared only on this path; when a
                    // state message appears, the typed number stays in place so it can be
                    // corrected.
                    textBox2.Text = string.Empty;
                    textBox2.Focus();
                }
            }
        }

        /// <summary>
        /// Pressing Enter in textBox2 runs the number lookup with the trimmed text. The emptiness
        /// test uses the untrimmed text, so text made only of spaces passes it and an empty number
        /// is searched.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                if (textBox2.Text != string.Empty)
                {
                    GetCheque(textBox2.Text.Trim());
                }
            }
        }

        /// <summary>
        /// Enter moves focus from nTextBox1 to comboBox4, and comboBox4_KeyPress moves it on to
        /// nTextBox2, giving a keyboard-only path through these inputs.
        /// </summary>
        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                comboBox4.Focus();
            }
        }

        private void comboBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                nTextBox2.Focus();
            }
        }

        /// <summary>
        /// Each key is first passed as an int key code to MainForm.MainForm.CallHotWideKey, and
        /// only then checked against this form's own shortcuts. The checks are separate ifs, so one
        /// key can trigger both the global handler and a local action.
        /// </summary>
        private void Pardakht_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.Escape)
            {
                // Button2 (No) is the default, so pressing Enter on this prompt does not close the
                // form; only an explicit Yes calls Close.
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    Close();
                }
            }

            if (e.KeyCode == Keys.D && e.Control)
            {
                // Ctrl+D, F2, F5 and Insert map to clicks on toolStripButton3, buttonX1, buttonX4
                // and toolStripButton1, so each shortcut runs exactly the code its button runs.
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.F2)
            {
                buttonX1.PerformClick();
            }
            if (e.KeyCode == Keys.F5)
            {
                buttonX4.PerformClick();
            }
            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }

            if (e.KeyCode == Keys.P && e.Control)
            {
                // PerformButtonClick raises the ButtonClick event, which
                // toolStripButton5_ButtonClick is named for and which builds the print, rather
                // than Click.
                toolStripButton5.PerformButtonClick();
            }
        }

        /// <summary>
        /// Adding or removing rows both refresh the total and set label7 to grid1.Rows.Count,
        /// keeping the count and the total in step with the grid.
        /// </summary>
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            TotalPriceGrid1();
            label7.Text = grid1.Rows.Count.ToString();
        }

        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            TotalPriceGrid1();
            label7.Text = grid1.Rows.Count.ToString();
        }

        /// <summary>
        /// Reads lock2 from the row of the current cell, not from the point that was clicked. A
        /// value of 0 calls UnLockItems; any other value calls LockItems. Nothing happens when
        /// grid2 has no rows.
        /// </summary>
        private void grid2_MouseClick(object sender, MouseEventArgs e)
        {
            if (grid2.Rows.Count > 0)
            {
                if (Convert.ToInt16(grid2["lock2", grid2.CurrentCell.RowIndex].Value) == 0)
                {
                    UnLockItems();
                }
                else
                {
                    LockItems();
                }
            }
        }

        /// <summary>
        /// comboBox4 turns yellow while it has focus and goes back to white in comboBox4_Leave.
        /// </summary>
        private void comboBox4_Enter(object sender, EventArgs e)
        {
            comboBox4.BackColor = Color.Yellow;
        }

        private void comboBox4_Leave(object sender, EventArgs e)
        {
            comboBox4.BackColor = Color.White;
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog under the key "khazaneh" as a modal window; the form waits
            // until it is closed.
            Public.Setting setting = new Public.Setting("khazaneh");
            setting.ShowDialog();
        }




        /// <summary>
        /// Recalculates the totals, and the first time an amount is typed it also selects
        /// comboBox2's first item if nothing is selected yet and the list has items.
        /// </summary>
        private void nTextBox3_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
            if (comboBox2.SelectedIndex == -1)
            {
                if (comboBox2.Items.Count > 0)
                {
                    comboBox2.SelectedIndex = 0;
                }
            }
        }

        private void nTextBox6_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }



        private void nTextBox2_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }



        /// <summary>
        /// Same as nTextBox3: recalculate, then select comboBox4's first item when no index is
        /// selected and items exist.
        /// </summary>
        private void nTextBox1_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
            if (comboBox4.SelectedIndex == -1)
            {
                if (comboBox4.Items.Count > 0)
                {
                    comboBox4.SelectedIndex = 0;
                }
            }
        }

        private void label8_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Entering nTextBox4 switches tabControl1 to the tab keyed "takhfif", highlights the box,
        /// and selects all its text so typing replaces the current value.
        /// </summary>
        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = tabControl1.Tabs["takhfif"];
            nTextBox4.BackColor = Color.Yellow;
            nTextBox4.Focus();
            nTextBox4.SelectAll();
        }

        /// <summary>
        /// Enter in comboBox2 moves focus to nTextBox10.
        /// </summary>
        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                nTextBox10.Focus();
                nTextBox10.Select();
            }
        }

        /// <summary>
        /// Key handling for nTextBox4. Enter and Down move to textBox1, and Up moves to nTextBox3.
        /// F4 and F3 fill the box with the absolute value of an amount shown elsewhere, storing the
        /// number in Tag and its text in Text.
        /// </summary>
        private void nTextBox4_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                nTextBox3.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                textBox1.Focus();
            }
            // Convert.ToString of a null Tag returns an empty string, so F4 does nothing until
            // textBox5_TextChanged or nTextBox8_TextChanged has set label23.Tag.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label23.Tag) != string.Empty)
            {
                nTextBox4.Tag = Math.Abs(Convert.ToDouble(label23.Tag));
                nTextBox4.Text = nTextBox4.Tag.ToString();
                nTextBox4.Focus();
            }
            if (e.KeyCode == Keys.F3)
            {
                if (label36.Text != string.Empty)
                {
                    // Takes the first space-separated token of label36, removes the commas, parses
                    // it and drops the sign. For example, "-1,250,000 x" gives 1250000. A token
                    // that is not a number throws here, and nothing in this method catches it.
                    nTextBox4.Tag = Math.Abs(Convert.ToDouble(label36.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox4.Text = nTextBox4.Tag.ToString();
                    nTextBox4.Focus();
                }
            }
        }

        /// <summary>
        /// Leaving the box empty writes "0", so later parsing of nTextBox4.Text always finds a
        /// number.
        /// </summary>
        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
            if (nTextBox4.Text == string.Empty)
            {
                nTextBox4.Text = "0";
            }
        }

        private void nTextBox4_TextChanged(object sender, EventArgs e)
        {
            // Replacing empty text with "0" changes Text again. If the control raises TextChanged
            // on that change, a nested call runs with "0" and CalcTotalPrice runs in both calls.
            if (nTextBox4.Text == string.Empty)
            {
                nTextBox4.Text = "0";
            }
            CalcTotalPrice();
        }

        /// <summary>
        /// Runs only when status is "new" and customerPK is not 0. It rebuilds label23.Tag from
        /// bedBesStatus, nTextBox8.Tag and nTextBox4, then rewrites label23's text from the result.
        /// </summary>
        private void nTextBox8_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (status == "new")
                {
                    if (customerPK != 0)
                    {
                        if (bedBesStatus < 0)
                        {
                            // The three branches on the sign of bedBesStatus all evaluate the same
                            // expression, so the sign of bedBesStatus does not change the result.
                            label23.Tag = bedBesStatus + (Convert.ToDouble(nTextBox8.Tag) - (Convert.ToDouble(nTextBox4.Text.Replace(",", "")) - Convert.ToDouble(nTextBox4.Text.Replace(",", ""))));
                        }
                        if (bedBesStatus > 0)
                        {
                            label23.Tag = bedBesStatus + Convert.ToDouble(nTextBox8.Tag) - (Convert.ToDouble(nTextBox4.Text.Replace(",", "")) - Convert.ToDouble(nTextBox4.Text.Replace(",", "")));
                        }
                        if (bedBesStatus == 0)
                        {
                            label23.Tag = bedBesStatus + Convert.ToDouble(nTextBox8.Tag) - (Convert.ToDouble(nTextBox4.Text.Replace(",", "")) - Convert.ToDouble(nTextBox4.Text.Replace(",", "")));
                        }


                        // The sign of label23.Tag picks one of three captions: one for above zero,
                        // one for zero, one for below zero. The text is that caption, two spaces,
                        // then the money-formatted absolute value; for example, a Tag of -5000
                        // shows the below-zero caption followed by money("5000").
                        string bedBesS = string.Empty;
                        if (Convert.ToDouble(label23.Tag) > 0)
                        {
                            bedBesS = "بدهکار";
                        }
                        if (Convert.ToDouble(label23.Tag) == 0)
                        {
                            bedBesS = "تسویه";
                        }
                        if (Convert.ToDouble(label23.Tag) < 0)
                        {
                            bedBesS = "بستانکار";
                        }
                        label23.Text = bedBesS + "  " + Public.Class1.money(Math.Abs(Convert.ToDouble(label23.Tag)).ToString());


                    }
                }
            }
            catch
            {

            }
        }





        /// <summary>
        /// For a new document with a customer selected, asks BedBesQuickFromRoot for the customer's
        /// value between the two fixed date strings and reads it from the returned hashtable under
        /// customerPK.
        /// </summary>
        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            if (status == "new")
            {
                if (customerPK != 0)
                {
                    Public.Class1 public1 = new Public.Class1();
                    Hashtable hash = new Hashtable();
                    hash = public1.BedBesQuickFromRoot(customerPK, Public.PublicVars.fpCode,
                        Public.PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");

                    label23.Tag = hash[customerPK];
                    bedBesStatus = Convert.ToDouble(label23.Tag);

                    string bedBesS = string.Empty;
                    if (Convert.ToDouble(label23.Tag) > 0)
                    {
                        bedBesS = "بدهکار";
                    }
                    if (Convert.ToDouble(label23.Tag) == 0)
                    {
                        bedBesS = "تسویه";
                    }
                    if (Convert.ToDouble(label23.Tag) < 0)
                    {
                        bedBesS = "بستانکار";
                    }
                    label23.Text = bedBesS + "  " + Public.Class1.money(Math.Abs(Convert.ToDouble(label23.Tag)).ToString());

                }
            }
        }

        /// <summary>
        /// Collects the checkNo value of every grid1 row into the list named banks and passes it,
        /// with a state list holding only "1", to the modal ChequeSelect dialog opened for
        /// "Pardakht". The dialog is disposed once it closes.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            ArrayList banks = new ArrayList();

            for (int k = 0; k < grid1.Rows.Count; k++)
            {
                banks.Add(grid1["checkNo", k].Value);
            }

            ArrayList states = new ArrayList();
            states.Add("1");

            Public.ChequeSelect chq = new Public.ChequeSelect(banks, states, "Pardakht", "1300/01/01", "1450/01/01", 1);
            chq.ShowDialog();
            chq.Dispose();
        }

        /// <summary>
        /// Prints the stored voucher whose code is in nTextBox5. If the text does not parse as a
        /// long, dt_pardakht stays empty and the same invalid-code message is shown as for a code
        /// with no matching voucher.
        /// </summary>
        private void toolStripButton5_ButtonClick(object sender, EventArgs e)
        {
            DataTable dt_pardakht = new DataTable();
            long sanadCode;
            if (long.TryParse(nTextBox5.SimpleText, out sanadCode))
            {
                dt_pardakht = Public.DBManagement.MainAction.PublicSelect("select * from pardakht where code = " + sanadCode + " and fpCode = " + Public.PublicVars.fpCode);
            }
            if (dt_pardakht.Rows.Count < 1)
            {
                MessageBox.Show("شماره سند معتبر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {

                // dtPrint is the report's data source: one row per cheque, with seven columns;
                // price is kept as a double so it can be summed.
                DataTable dtPrint = new DataTable();
                dtPrint.Columns.Add("type", typeof(string));
                dtPrint.Columns.Add("serialNo", typeof(string));
                dtPrint.Columns.Add("hesabNo", typeof(string));
                dtPrint.Columns.Add("sarresidDate", typeof(string));
                dtPrint.Columns.Add("bank", typeof(string));
                dtPrint.Columns.Add("shobe", typeof(string));
                dtPrint.Columns.Add("price", typeof(double));


                int chequeQuantity = 0;
                //my chequeses

                DataTable dtPishdaryItem1 = new DataTable();
                // Our own cheques come from the pardakhtchequeUS link table joined to cheque for
                // this voucher's pk, so each row carries the cheque's number, hesab, date, bank,
                // shobe and price.
                dtPishdaryItem1 = Public.DBManagement.MainAction.PublicSelect("select * from pardakhtchequeUS inner join cheque on pardakhtchequeUS.chequePK = cheque.pk where pardakhtchequeUS.pardakhtPK = " + dt_pardakht.Rows[0]["pk"] + " and pardakhtchequeUS.fpCode = " + Public.PublicVars.fpCode);
                if (dtPishdaryItem1.Rows.Count < 1)
                {
                    // With no own cheques, one blank row with price 0 is added instead. It leaves
                    // the later price sum unchanged and is not counted in chequeQuantity.
                    DataRow dr2 = dtPrint.NewRow();

                    dr2["type"] = "";
                    dr2["serialNo"] = "";
                    dr2["hesabNo"] = "";
                    dr2["sarresidDate"] = "";
                    dr2["bank"] = "";
                    dr2["shobe"] = "";
                    dr2["price"] = 0;

                    dtPrint.Rows.Add(dr2);
                    chequeQuantity = 0;
                }
                else
                {
                    for (int k = 0; k < dtPishdaryItem1.Rows.Count; k++)
                    {
                        DataRow dr2 = dtPrint.NewRow();

                        dr2["type"] = "چک خودمان";
                        dr2["serialNo"] = dtPishdaryItem1.Rows[k]["number"].ToString();
                        dr2["hesabNo"] = dtPishdaryItem1.Rows[k]["hesab"].ToString();
                        dr2["sarresidDate"] = dtPishdaryItem1.Rows[k]["sarresidDate"].ToString();
                        DataTable dtBank = new DataTable();

                        // Names for our own cheques' banks come from bank1, while customer cheques
                        // below use bank2, as GetBankName does.
                        dtBank = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where pk = " + dtPishdaryItem1.Rows[k]["bank"] + " and fpCode = " + Public.PublicVars.fpCode);
                        dr2["bank"] = dtBank.Rows[0]["name"].ToString();
                        dr2["shobe"] = dtPishdaryItem1.Rows[k]["shobe"].ToString();
                        dr2["price"] = Convert.ToDouble(dtPishdaryItem1.Rows[k]["price"]);

                        dtPrint.Rows.Add(dr2);
                        chequeQuantity += 1;
                        dtBank.Dispose();
                    }
                }
                //my chequeses



                //customer chequeses
                DataTable dtPishdaryItem = new DataTable();

                // Customer cheques come from the pardakhtchequeCustomer link table in the same
                // way. chequeQuantity ends as the number of real cheque rows: for example, 2 own
                // and 0 customer gives 2, 0 and 3 gives 3, and 2 and 3 gives 5.
                dtPishdaryItem = Public.DBManagement.MainAction.PublicSelect("select * from pardakhtchequeCustomer inner join cheque on pardakhtchequeCustomer.chequePK = cheque.pk where pardakhtchequeCustomer.pardakhtPK = " + dt_pardakht.Rows[0]["pk"] + " and pardakhtchequeCustomer.fpCode = " + Public.PublicVars.fpCode);
                if (dtPishdaryItem.Rows.Count < 1)
                {
                    DataRow dr2 = dtPrint.NewRow();

                    dr2["type"] = "";
                    dr2["serialNo"] = "";
                    dr2["hesabNo"] = "";
                    dr2["sarresidDate"] = "";
                    dr2["bank"] = "";
                    dr2["shobe"] = "";
                    dr2["price"] = 0;

                    dtPrint.Rows.Add(dr2);
                    // Reaching this branch keeps the count of our own cheques counted above.
                    chequeQuantity = dtPishdaryItem1.Rows.Count;
                }
                else
                {
                    for (int k = 0; k < dtPishdaryItem.Rows.Count; k++)
                    {
                        DataRow dr2 = dtPrint.NewRow();

                        dr2["type"] = "چک مشتری";
                        dr2["serialNo"] = dtPishdaryItem.Rows[k]["number"].ToString();
                        dr2["hesabNo"] = dtPishdaryItem.Rows[k]["hesab"].ToString();
                        dr2["sarresidDate"] = dtPishdaryItem.Rows[k]["sarresidDate"].ToString();
                        DataTable dtBank = new DataTable();
                        dtBank = Public.DBManagement.MainAction.PublicSelect("select * from bank2 where pk = " + dtPishdaryItem.Rows[k]["bank"] + " and fpCode = " + Public.PublicVars.fpCode);
                        dr2["bank"] = dtBank.Rows[0]["name"].ToString();
                        dr2["shobe"] = dtPishdaryItem.Rows[k]["shobe"].ToString();
                        dr2["price"] = Convert.ToDouble(dtPishdaryItem.Rows[k]["price"]);

                        dtPrint.Rows.Add(dr2);
                        chequeQuantity += 1;
                        dtBank.Dispose();
                    }
                }
                //customer chequeses


                try
                {
                    // Report build order: register dtPrint, load the A5 landscape template from
                    // the print\Khazaneh folder under the startup path, apply the watermark
                    // picture and text saved for "Pardakht" and "a5landscape", compile, and only
                    // then assign the variables through the report indexer.
                    Stimulsoft.Report.StiReport report1 = new Stimulsoft.Report.StiReport();
                    report1.RegData(dtPrint);
                    Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                    viewer.Report = report1;
                    report1.Load(Application.StartupPath + @"\print\Khazaneh\PardakhtA5Landscape.mrt");
                    Public.Class1.SetWMPic("Pardakht", "a5landscape", report1);
                    Public.Class1.SetWMText("Pardakht", "a5landscape", report1);
                    report1.Compile();

                    report1["date"] = dt_pardakht.Rows[0]["date"];
                    report1["createDate"] = dt_pardakht.Rows[0]["createdate"];
                    // The user shown is looked up from the voucher's userPKCreate, and sanadNo is
                    // the voucher's stored code, not the text typed in nTextBox5.
                    report1["user"] = Public.Class1.GetUserName(Convert.ToInt64(dt_pardakht.Rows[0]["userPKCreate"]));
                    report1["sanadNo"] = dt_pardakht.Rows[0]["code"].ToString();

                    DataTable dtCustomer = new DataTable();
                    dtCustomer = Public.DBManagement.MainAction.PublicSelect("select * from contacts where pk = " + dt_pardakht.Rows[0]["customerPk"] + " and fpCode = " + Public.PublicVars.fpCode);
                    // The customer name joins HAFamily, HAName and HOName with single spaces, in
                    // that order.
                    report1["customerName"] = dtCustomer.Rows[0]["HAFamily"].ToString() + " " + dtCustomer.Rows[0]["HAName"].ToString() + " " + dtCustomer.Rows[0]["HOName"].ToString();
                    report1["naqdPrice"] = Convert.ToDouble(dt_pardakht.Rows[0]["naqd"]);
                    report1["bankPrice"] = Convert.ToDouble(dt_pardakht.Rows[0]["bankPrice"]);
                    report1["description"] = dt_pardakht.Rows[0]["naqdDescription"].ToString();
                    DataTable dtBank = new DataTable();

                    // bankName is set only when bankPrice is above zero; otherwise the template's
                    // own value for it stays, and dtBank remains an empty new table.
                    if (Convert.ToDouble(dt_pardakht.Rows[0]["bankPrice"]) > 0)
                    {
                        dtBank = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where pk = " + dt_pardakht.Rows[0]["bankbank"] + " and fpCode = " + Public.PublicVars.fpCode);

                        if (dtBank.Rows.Count < 1)
                        {
                            report1["bankName"] = "";
                        }
                        else
                        {
                            report1["bankName"] = dtBank.Rows[0]["name"].ToString();
                        }
                    }
                    report1["chequeQuantity"] = chequeQuantity.ToString();
                    report1["takhfifPrice"] = Convert.ToDouble(dt_pardakht.Rows[0]["takhfifPrice"]);
                    // The total is the stored voucher's cash, bank and discount plus its printed
                    // cheques.
                    report1["totalPrice"] = Public.Class1.money(Convert.ToDouble(dt_pardakht.Rows[0]["naqd"]) + Convert.ToDouble(dt_pardakht.Rows[0]["bankPrice"]) + Convert.ToDouble(dt_pardakht.Rows[0]["takhfifPrice"]) + Convert.ToDouble(dtPrint.Compute("sum(price)", "")));
                    viewer.Report.Show(this);
                    dtBank.Dispose();
                    dtCustomer.Dispose();


                }
                catch (Exception ex)
                {
                    // Any failure while building or showing the report, such as a missing template
                    // or customer row, ends up in this message box. In that case the disposals
                    // inside the try are skipped.
                    MessageBox.Show(ex.Message);
                }

                dtPishdaryItem.Dispose();
                dtPrint.Dispose();
            }
            dt_pardakht.Dispose();
        }

        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the watermark settings for the same "Pardakht" and "a5landscape" pair that the
            // print handler reads through SetWMPic and SetWMText, so changes here affect later
            // prints.
            Public.SettingPrintWatermark setting = new Public.SettingPrintWatermark("Pardakht", "a5landscape");
            setting.ShowDialog();
            setting.Dispose();
        }

        private void buttonX6_Click(object sender, EventArgs e)
        {


            string[] sources;
            // When the form's source field is "hazineh", the picker offers only that source;
            // otherwise it offers customer, shoraka and hazineh.
            if (source == "hazineh")
            {
                sources = new string[1];

                sources[0] = "hazineh";
            }
            else
            {
                sources = new string[3];

                sources[0] = "customer";
                sources[1] = "shoraka";
                sources[2] = "hazineh";
            }
            Public.CustomerSelect customerSelect = new Public.CustomerSelect("Pardakht", sources);
            // accessCustomers is set to "crud" before the modal picker opens, since ShowDialog
            // blocks until it is closed.
            customerSelect.accessCustomers = "crud";
            customerSelect.ShowDialog();
            customerSelect.Dispose();

        }

        private void buttonX5_Click(object sender, EventArgs e)
        {
            // The contacts form opens only when Public.Class1.HasAccess approves the key
            // "ContactsSimple1". It opens non-modally with "customer"; otherwise a denial message
            // is shown.
            if (Public.Class1.HasAccess("ContactsSimple1"))
            {
                Dossiers.Contacts.ContactsSimple1 contacts = new Dossiers.Contacts.ContactsSimple1("customer");
                contacts.Show();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonX4_Click(object sender, EventArgs e)
        {
            // Opens the pardakht list for "Pardakht" as a modal dialog and disposes it on close;
            // F5 reaches this through buttonX4.
            Public.PardakhtList pList = new Public.PardakhtList("Pardakht");
            pList.ShowDialog();
            pList.Dispose();

        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dtnobat = new DataTable();
            // combo3PK is indexed by comboBox3's selected position, so it must hold bank1 keys in
            // the same order as the combo's items.
            dtnobat = Public.DBManagement.MainAction.PublicSelect("select hesabNo from bank1 where fpCode = " + Public.PublicVars.fpCode + " and pk = " + combo3PK[comboBox3.SelectedIndex]);
            if (dtnobat.Rows.Count < 1)
            {

            }
            else
            {
                // A bank1 row with an empty hesabNo clears textBox7, while no matching row at all
                // leaves textBox7 untouched.
                if (dtnobat.Rows[0]["hesabNo"].ToString() != string.Empty)
                {
                    textBox7.Text = dtnobat.Rows[0]["hesabNo"].ToString();
                }
                else
                {
                    textBox7.Text = string.Empty;
                }
            }

            dtnobat.Dispose();
        }
    }
}
