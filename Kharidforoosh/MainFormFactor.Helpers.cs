/*
 * Handles keyboard navigation and in-cell price shortcuts on the invoice grid grid1, and
 * recomputes every total and footer label from the grid's rows. Prices are kept as raw numbers in
 * each cell's Tag and shown through Class1.money in Value or Text, so the totals read the Tag
 * values. The factor-level discount (comboBox3) is applied first, then the addition (comboBox5) on
 * the discounted total, and the results pass between steps through the Tag values of label6,
 * label7, label8 and label25. The other helpers run parameterised-by-concatenation queries through
 * MainAction.PublicSelect against the current fpCode1 to fill the invoice combo, check for a
 * repeated base code, sum open cheques, print a warehouse exit sheet and queue a deletion SMS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using NumericTextBox;
using System.Data;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Intercepts keys before the focused control sees them, but only while focusToGrid is set.
        /// Handled keys return true so the grid does not also act on them; every other key falls
        /// through to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (focusToGrid)
            {
                // Only Win32 key-down messages are handled here: 256 is WM_KEYDOWN and 260 is
                // WM_SYSKEYDOWN. Key-up and character messages pass through unchanged.
                if (msg.Msg == 256 || msg.Msg == 260)
                {
                    // Before any key is handled in the uniqprice column, a null or "0" cell is
                    // emptied in both Tag and Value, so typing starts on a blank cell instead of
                    // appending to a zero. The null case is cleared first so the "0" check below
                    // never calls ToString on null.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Tag = string.Empty;
                            grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value = string.Empty;
                        }
                        if (grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Tag = string.Empty;
                            grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value = string.Empty;
                        }
                    }
                    // Each navigation case wraps its move in an empty catch, so a move past the
                    // first or last row or column leaves the current cell where it is and still
                    // consumes the key.
                    switch (keyData)
                    {
                        case Keys.Return:
                            try
                            {
                                int visibleCount = 0;
                                for (int i = 0; i < grid1.Columns.Count; i++)
                                    if (grid1.Columns[i].Visible)
                                        visibleCount++;

                                // Enter acts like Tab across visible columns: from the last
                                // visible column it jumps to the first visible column of the next
                                // row, using firstVisibleColIndex after GetFirstVisibleColIndex
                                // has been called.
                                if (grid1.CurrentCell.ColumnIndex == getLastVisibleColIndex())
                                {
                                    GetFirstVisibleColIndex();
                                    grid1.CurrentCell = grid1[firstVisibleColIndex, grid1.CurrentCell.RowIndex + 1];//col,row
                                }
                                else
                                {
                                    int nextColIndex = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                    // A next index of 0 is treated as having wrapped past the last
                                    // column, so the cursor drops to the next row instead of going
                                    // back to column 0 of the same row.
                                    if (nextColIndex == 0)
                                        grid1.CurrentCell = grid1[nextColIndex, grid1.CurrentCell.RowIndex + 1];//col,row
                                    else
                                        grid1.CurrentCell = grid1[nextColIndex, grid1.CurrentCell.RowIndex];//col,row
                                }
                            }
                            catch { }
                            return true;
                        // Right moves to the previous visible column and Left to the next, so the
                        // arrow keys follow the column order from the opposite side.
                        case Keys.Right:
                            try
                            {
                                int prevColIndex = getPrevVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                grid1.CurrentCell = grid1[prevColIndex, grid1.CurrentCell.RowIndex];
                            }
                            catch { }
                            return true;
                        case Keys.Left:
                            try
                            {
                                int nextColIndex = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                grid1.CurrentCell = grid1[nextColIndex, grid1.CurrentCell.RowIndex];
                            }
                            catch { }
                            return true;
                        case Keys.Up:
                            try
                            {
                                // Up and Down keep the column and change the row by one. On the
                                // first or last row the indexer throws, the catch swallows it and
                                // the cell stays put.
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex - 1];
                            }
                            catch { }
                            return true;
                        case Keys.Down:
                            try
                            {
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex + 1];
                            }
                            catch { }
                            return true;
                        // The numeric-pad plus key multiplies the current cell's raw amount by
                        // 1000 by appending "000" to its Tag digits, then reformats Value, for
                        // example Tag "25" becomes "25000". It works on any column, skips cells
                        // showing "0", and a null Value or Tag just throws into the empty catch.
                        case Keys.Add:
                            try
                            {
                                if (grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                {
                                    grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Tag.ToString() + "000";
                                    grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                            }
                            catch { }

                            return true;
                    }

                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Rebuilds comboBox2 from the given query. combo2PK and combo2Code are cleared and filled
        /// in step with the items, so an item's index in the combo is also its index in both lists.
        /// The query must return customerpk, code, date and PK, and the name columns when they are
        /// shown.
        /// </summary>
        private void combo2_Refresh(string query)
        {
            comboBox2.Items.Clear();
            combo2PK.Clear();
            combo2Code.Clear();
            DataTable table = new DataTable();
            bool locShowCustomerName;
            locShowCustomerName = GetShowCustomerNameInFactorsList();
            table = MainAction.PublicSelect(query);
            Class1 classUser = new Class1();
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Rows whose customer the current user is not allowed "crud" access to are
                    // skipped entirely, so they get neither an item nor an entry in the two lists.
                    if (classUser.DetermineAccessCustomers(Convert.ToInt64(table.Rows[i]["customerpk"]), "crud") == "allow")
                    {
                        // When the per-user setting read by GetShowCustomerNameInFactorsList is
                        // true, the item text is only code and date. Otherwise it also carries the
                        // hafamily, haname and honame columns.
                        if (locShowCustomerName)
                        {
                            comboBox2.Items.Add(table.Rows[i]["code"].ToString() + " - " + table.Rows[i]["date"].ToString());
                        }
                        else
                        {
                            comboBox2.Items.Add(table.Rows[i]["code"].ToString() + " - " + table.Rows[i]["date"].ToString() + " - " + table.Rows[i]["hafamily"].ToString() + " " + table.Rows[i]["haname"].ToString() + " " + table.Rows[i]["honame"].ToString());
                        }
                        combo2PK.Add(Convert.ToInt64(table.Rows[i]["PK"]));
                        // code is converted with Convert.ToInt64, so a non-numeric code throws out
                        // of this method after the list entries for earlier rows have been added.
                        combo2Code.Add(Convert.ToInt64(table.Rows[i]["code"]));
                    }
                }
            }
            table.Dispose();
        }

        /// <summary>
        /// Moves the selected row up one place by taking the row above it out and putting it back
        /// just below. For example, with row 3 selected, row 2 is removed, which shifts the
        /// selected row to index 2, and is reinserted at index 3.
        /// </summary>
        private void moveUp()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int selrow;
                    int totalrows = grid1.Rows.Count;
                    selrow = grid1.SelectedCells[0].OwningRow.Index;

                    // The top row cannot move up, and an empty selection throws into the catch, so
                    // in both cases nothing changes.
                    if (selrow == 0)
                        return;

                    DataGridViewRowCollection rows = grid1.Rows;
                    DataGridViewRow rowToMove = rows[selrow - 1];
                    rows.Remove(rowToMove);
                    // Frozen is cleared before the row is reinserted, so it does not go back in as
                    // a frozen row.
                    rowToMove.Frozen = false;
                    rows.Insert(selrow, rowToMove);
                    grid1.ClearSelection();
                    // Only the row that was moved down, now at selrow, gets its edited flag set to
                    // "1", and the selection then follows the selected row to selrow - 1.
                    grid1["edited", selrow].Value = "1";
                    grid1.Rows[selrow - 1].Selected = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of moveUp: the row below the selection is removed and reinserted at selrow, which
        /// pushes the selected row down one. For example, with row 2 selected, row 3 goes to index
        /// 2 and the selected row ends at index 3.
        /// </summary>
        private void moveDown()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int selrow;
                    int totalrows = grid1.Rows.Count;
                    selrow = grid1.SelectedCells[0].OwningRow.Index;
                    // The row before the last is the lowest one that may move down, so the grid's
                    // final row is never swapped with.
                    if (selrow == totalrows - 2)
                        return;
                    DataGridViewRowCollection rows = grid1.Rows;
                    DataGridViewRow rowToMove = rows[selrow + 1];
                    rows.Remove(rowToMove);
                    rowToMove.Frozen = false;
                    rows.Insert(selrow, rowToMove);
                    // As in moveUp, the edited flag is set on the row that was moved up, now at
                    // selrow, and the selection moves to selrow + 1.
                    grid1["edited", selrow].Value = "1";

                    grid1.ClearSelection();
                    grid1.Rows[selrow + 1].Selected = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sums every grid row into the footer labels, then applies the invoice discount and
        /// addition to get the payable total in label9. Each stage keeps its raw number in the
        /// label's Tag and its formatted form in Text, and later stages read the Tags.
        /// </summary>
        private void CalculateTotalPrice()
        {
            double quantityTotal = 0;
            double totalPrice1Total = 0;
            double totalPrice2Total = 0;
            double takhfifTotal = 0;
            double afTotal = 0;
            double totalPrice3Total = 0;
            double totalPrice3Total2 = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                quantityTotal += Convert.ToDouble(grid1["quan", i].Value);
                totalPrice1Total += Convert.ToDouble(grid1["totalPrice1", i].Tag);
                totalPrice2Total += Convert.ToDouble(grid1["totalPrice2", i].Tag);
                try
                {
                    // takhfifType 1 adds the row's takhfifPrice as an amount, and type 2 treats it
                    // as a percentage of totalPrice1, for example 10 on 50000 adds 5000. A null
                    // type throws into the empty catch, so that row adds no takhfif.
                    if (grid1["takhfifType", i].Value.ToString() == "1")
                        takhfifTotal += Convert.ToDouble(grid1["takhfifPrice", i].Tag);
                    else if (grid1["takhfifType", i].Value.ToString() == "2")
                        takhfifTotal += Convert.ToDouble(grid1["takhfifPrice", i].Tag) * Convert.ToDouble(grid1["totalPrice1", i].Tag) / 100;
                }
                catch
                {
                }
                afTotal += Convert.ToDouble(grid1["afPrice", i].Tag);
                totalPrice3Total += Convert.ToDouble(grid1["totalPrice3", i].Tag);
            }

            quantityTotalPriceLbl.Text = Class1.money(quantityTotal.ToString());
            totalPrice1TotalPriceLbl.Text = Class1.money(totalPrice1Total.ToString());
            totalPrice2TotalPriceLbl.Text = Class1.money(totalPrice2Total.ToString());
            takhfifTotalPriceLbl.Text = Class1.money(takhfifTotal.ToString());
            afTotalPriceLbl.Text = Class1.money(afTotal.ToString());
            // label6.Tag keeps the unformatted sum of totalPrice3 and is the base for every later
            // step, because its Text carries the money formatting.
            label6.Tag = totalPrice3Total.ToString();
            label6.Text = Class1.money(totalPrice3Total.ToString());

            totalPrice3Total2 = totalPrice3Total;
            // comboBox3 chooses the invoice discount from nTextBox2: index 0 means none, 1 a fixed
            // amount and 2 a percentage of label6. label8 receives the total after discount and
            // label7.Tag the discount amount.
            if (comboBox3.SelectedIndex == 0)
            {
                label8.Tag = "0";
                label8.Text = "0";
                label7.Tag = "0";
            }
            else if (comboBox3.SelectedIndex == 1)
            {
                try
                {
                    // Fixed discount, for example 200000 minus 15000 gives label8 185000 with
                    // label7.Tag "15000". If the box does not parse, the catch keeps the
                    // undiscounted total and a zero discount.
                    label8.Tag = Convert.ToDouble(label6.Tag) - Convert.ToDouble(nTextBox2.SimpleText);
                    label8.Text = Class1.money(label8.Tag.ToString());
                    label7.Tag = nTextBox2.SimpleText;
                }
                catch
                {
                    label8.Tag = label6.Tag;
                    label8.Text = label6.Text;
                    label7.Tag = "0";
                }
            }
            else if (comboBox3.SelectedIndex == 2)
            {
                if (nTextBox2.SimpleText != string.Empty)
                {
                    try
                    {
                        // Percentage discount, rounded to whole units, for example 5% of 200000
                        // gives label7.Tag 10000 and label8 190000. Math.Round uses
                        // round-half-to-even by default.
                        label8.Tag = Math.Round(Convert.ToDouble(label6.Tag) - Convert.ToDouble(nTextBox2.SimpleText) * Convert.ToDouble(label6.Tag) / 100);
                        label8.Text = Class1.money(label8.Tag.ToString());
                        label7.Tag = Math.Round(Convert.ToDouble(nTextBox2.SimpleText) * Convert.ToDouble(label6.Tag) / 100);
                    }
                    catch
                    {
                        label8.Tag = label6.Tag;
                        label8.Text = label6.Text;
                    }
                }
                else
                {
                    label8.Tag = label6.Tag;
                    label8.Text = label6.Text;
                    label7.Tag = "0";
                }
            }
            // The discount is taken off the running total here, so a percentage addition below is
            // based on the discounted amount and not on label6.
            totalPrice3Total2 -= (Convert.ToDouble(label7.Tag));
            // label25 holds the added amount: index 1 is a fixed amount and index 2 a percentage
            // of the total after discount. For example, 9% of 190000 gives 17100. For any other
            // index, label25.Tag is reset to 0.
            if (comboBox5.SelectedIndex == 1)
            {
                try
                {
                    if (nTextBox4.Text == string.Empty)
                        label25.Tag = "0";
                    else
                        label25.Tag = Convert.ToDouble(nTextBox4.SimpleText);
                    label25.Text = Class1.money(label25.Tag.ToString());
                    label9.Tag = totalPrice3Total2 + Convert.ToDouble(label25.Tag);
                    label9.Text = label9.Tag.ToString();
                    label24.Tag = nTextBox4.SimpleText;
                }
                catch
                {
                    label25.Tag = 0;
                    label25.Text = "0";
                }
            }
            else if (comboBox5.SelectedIndex == 2)
            {
                if (nTextBox4.SimpleText != string.Empty)
                {
                    try
                    {
                        label25.Tag = Convert.ToDouble(nTextBox4.SimpleText) * totalPrice3Total2 / 100;
                        label25.Text = Class1.money(label25.Tag.ToString());
                        label9.Tag = totalPrice3Total2 + Convert.ToDouble(label25.Tag);
                        label9.Text = label9.Tag.ToString();
                    }
                    catch
                    {
                        label25.Tag = "0";
                        label25.Text = "0";
                    }
                }
                else
                {
                    label25.Tag = "0";
                    label25.Text = "0";
                }
            }
            else
            {
                label25.Tag = "0";
                label25.Text = "0";
            }
            totalPrice3Total2 += Convert.ToDouble(label25.Tag);

            // The payable total is rebuilt from the stored Tags as total minus discount plus
            // addition, which replaces any label9 value set in the branches above. For example,
            // 200000 - 10000 + 17100 gives 207100.
            label9.Tag = Convert.ToDouble(label6.Tag) - Convert.ToDouble(label7.Tag) + Convert.ToDouble(label25.Tag);
            label9.Text = Class1.money(label9.Tag.ToString());
        }

        /// <summary>
        /// Returns the margin of one line against the average unit price of the same product on
        /// 'kharid' and 'bforoosh' invoices of this fpCode1. The formula is (uniqPrice - average) ×
        /// quantity, minus takhfifPrice_1 and af_1.
        /// </summary>
        private double SZCalc(long productPK_1, double quantity_1, double takhfifPrice_1, double af_1, double uniqPrice_1)
        {
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select avg(uniqPrice) as avgPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where (factorHeader.factortype ='kharid' or factorHeader.factortype ='bforoosh') and factorBody.productPK = " + productPK_1 + " and factorBody.fpCode = " + fpCode1);
            double avgPrice = 0;
            // An AVG query always returns one row, so Rows[0] exists. With no matching lines its
            // value is DBNull and the average counts as 0.
            if (table.Rows[0]["avgPrice"] == DBNull.Value)
                avgPrice = 0;
            else
                avgPrice = Convert.ToDouble(table.Rows[0]["avgPrice"]);
            table.Dispose();
            // For example, uniqPrice 1200 against an average of 1000, quantity 5, takhfif 300 and
            // af 100 gives 200 × 5 - 300 - 100 = 600.
            return (uniqPrice_1 - avgPrice) * quantity_1 - takhfifPrice_1 - af_1;
        }

        /// <summary>
        /// Writes 1-based row numbers into the radif column for every row, including the last one.
        /// A row that fails is skipped by the inner catch, and numbering continues.
        /// </summary>
        private void SetRowNo()
        {
            try
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    try
                    {
                        grid1["radif", i].Value = (i + 1).ToString();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        #region|Tekrari With Base
        /// <summary>
        /// Warns when the base code typed in nTextBox3 is already stored on an invoice header for
        /// the same customer (comboBox1.Tag) and fpCode1. It only shows a message and does not stop
        /// the caller.
        /// </summary>
        private void TekrariBase()
        {
            try
            {
                if (nTextBox3.Text != string.Empty)
                {
                    DataTable t = new DataTable();
                    t = MainAction.PublicSelect("select * from factorHeader where baseCode = " + Convert.ToInt64(nTextBox3.SimpleText) + " and customerPK = " + Convert.ToInt64(comboBox1.Tag) + " and fpCode = " + fpCode1);
                    // An empty result is the expected case and does nothing. Any match, including
                    // one on the invoice being edited, triggers the message, and a base code that
                    // does not convert to a number ends in the empty catch without a message.
                    if (t.Rows.Count < 1)
                        ;
                    else
                        MessageBox.Show("شماره مبدا قبلا ثبت شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    t.Dispose();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region|Pass No. Cheque
        /// <summary>
        /// Resets label23 to 0, then sets it to the sum of price over this customer's cheques
        /// (matched on the dahandeh column) in fpCode1 whose state is not 3, 4 or 5. label23.Tag
        /// holds the double and Text the formatted amount.
        /// </summary>
        private void PassNoCheque(long customerPK)
        {
            label23.Tag = 0;
            label23.Text = "0";
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select price, number from cheque where (state <> 3 and state <> 4 and state <> 5) and dahandeh = " + customerPK + " and fpCode = " + fpCode1);
            if (table.Rows.Count < 1)
            {
            }
            else
            {
                double chequePrice = 0;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    chequePrice += Convert.ToDouble(table.Rows[i]["price"]);
                }
                label23.Tag = chequePrice;
                label23.Text = Class1.money(chequePrice.ToString());
            }
            table.Dispose();
        }
        #endregion

        #region|Print DepoOut
        /// <summary>
        /// Builds a warehouse exit sheet from the grid rows and prints it with the DepoOutA5.mrt
        /// template. Lines whose anbarPK is one of the depots flagged store = 1 are left off, and
        /// each remaining line gets its product name and serial, quantity, description with storage
        /// places, and depot name.
        /// </summary>
        private void PrintDepoOut()
        {
            // storeDepos holds the pk values of the depots with store = 1, compared as strings
            // against each row's anbarPK below.
            ArrayList storeDepos = new ArrayList();
            string adr = string.Empty;
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select pk,store from depo where fpCode = " + fpCode1 + " and store = 1");
            if (table.Rows.Count < 1)
            {
            }
            else
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    storeDepos.Add(table.Rows[i]["pk"]);
                }
            }
            try
            {
                DataTable table3 = new DataTable();

                //Add Columns
                table3.Columns.Add("name", typeof(string));
                table3.Columns.Add("quantity", typeof(double));
                table3.Columns.Add("description", typeof(string));
                table3.Columns.Add("depo", typeof(string));
                table3.Columns.Add("depoPK", typeof(double));


                // boolean marks the current row as belonging to a store depot, and it is reset
                // after every row. The loop stops at Count - 1, so the grid's final row is never
                // printed.
                bool boolean = false;
                //We get the data
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    for (int j = 0; j < storeDepos.Count; j++)
                    {
                        if (storeDepos[j].ToString() == grid1["anbarPK", i].Value.ToString())
                            boolean = true;
                    }
                    if (!boolean)
                    {
                        DataRow row = table3.NewRow();


                        //row 1
                        DataTable table2 = new DataTable();
                        table2 = MainAction.PublicSelect("select name from products where pk = " + Convert.ToInt64(grid1["kalapk", i].Value) + " and fpCode = " + fpCode1);
                        if (table2.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            // The name cell is the product name and the serial on a second line,
                            // trimmed. If no product matches, name stays DBNull for that line.
                            row["name"] = (table2.Rows[0]["name"] + "\n" + grid1["serial", i].Value.ToString()).Trim();
                        }

                        //row 2
                        row["quantity"] = Convert.ToDouble(grid1["quan", i].Value);

                        //row 3

                        ArrayList placeInDepo = new ArrayList();
                        // Each storage place returned for this depot and product is added as its
                        // own line under the row's own description.
                        placeInDepo = Class1.GetProductPlaceInDepo(Convert.ToInt64(grid1["anbarpk", i].Value), Convert.ToInt64(grid1["kalapk", i].Value), fpCode1);
                        string description = string.Empty;
                        for (int k = 0; k < placeInDepo.Count; k++)
                        {
                            description += "\n" + placeInDepo[k];
                        }
                        row["description"] = grid1["description", i].Value.ToString() + description;


                        //row 4
                        table2 = MainAction.PublicSelect("select name from depo where pk = " + Convert.ToInt64(grid1["anbarPK", i].Value) + " and fpCode = " + fpCode1);
                        // The depot lookup assumes the depot exists: with no row, Rows[0] throws
                        // and the catch below shows the error instead of printing.
                        row["depo"] = table2.Rows[0]["name"].ToString();

                        //row 5
                        row["depoPK"] = grid1["anbarPK", i].Value;
                        table3.Rows.Add(row);
                        table2.Dispose();
                    }
                    boolean = false;
                }

                //We get the depo address
                ArrayList arrDate = new ArrayList();
                // Collects one "depot: address" line for each distinct depot name, in the order
                // depots first appear. farabos marks a name already seen and is reset on each row.
                bool farabos = false;
                for (int i = 0; i < table3.Rows.Count; i++)
                {
                    for (int j = 0; j < arrDate.Count; j++)
                    {
                        if (table3.Rows[i]["depo"].ToString() == arrDate[j].ToString())
                            farabos = true;
                    }
                    if (!farabos)
                    {
                        arrDate.Add(table3.Rows[i]["depo"]);
                        DataTable table4 = new DataTable();
                        // The address is fetched by the depoPK of the first row carrying that
                        // depot name, and all later rows with the same name reuse that line.
                        table4 = MainAction.PublicSelect("select address from depo where pk = " + table3.Rows[i]["depoPK"] + " and fpCode = " + fpCode1);
                        if (adr == string.Empty)
                            adr = (table3.Rows[i]["depo"].ToString() + ": " + table4.Rows[0]["address"].ToString()).Trim();
                        else
                            adr = (adr + "\n" + table3.Rows[i]["depo"].ToString() + ": " + table4.Rows[0]["address"].ToString()).Trim();
                        table4.Dispose();
                    }
                    farabos = false;
                }




                // The report is registered with the line table, loaded from the print folder under
                // the application's startup path, compiled, and then given its variables before
                // printing.
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.RegData(table3);
                Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                viewer.Report = report;
                report.Load(Application.StartupPath + @"\print\kharidforoosh\DepoOutA5.mrt");
                report.Compile();
                // The variables are set after Compile because the report indexer writes them on
                // the compiled report.
                report["date"] = Class1.GetCurrentDate();
                report["depoAddress"] = adr.Trim();
                report["factorCode"] = nTextBox1.SimpleText;
                report["userName"] = PublicVars.userName;
                viewer.Report.Print(false);


            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // The depot table is disposed even when printing fails, because the catch above
            // handles every exception.
            table.Dispose();
        }
        #endregion
        #region|Check ShowCustomerNameInFactorsList
        /// <summary>
        /// Returns the per-user, per-fpCode1 setting showCustomerNameInFactorsList. As a static
        /// method it can only reach fpCode1 if that is a static field or constant.
        /// </summary>
        public static Boolean GetShowCustomerNameInFactorsList()
        {
            DataTable tableSM = new DataTable();
            tableSM = MainAction.PublicSelect("select val from CustomVariables where fpCode = " + fpCode1 + " and userPK = " + Public.PublicVars.userPK + " and variable = 'showCustomerNameInFactorsList'");
            if (tableSM.Rows.Count < 1)
            {
                return false;
            }
            else
            {
                // Only the exact value "1" counts as true; a missing row or any other value gives
                // false.
                if (tableSM.Rows[0]["val"].ToString() == "1")
                    return true;
                else
                    return false;
            }
        }
        #endregion

        #region|SendSMSDelete
        /// <summary>
        /// Queues a deletion SMS for the invoice sanadPK when the first SettingSMS row for fpCode1
        /// has ForooshFactorDel set to "1". Otherwise it does nothing.
        /// </summary>
        private void SendSMSDelete(long sanadPK)
        {
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select * from SettingSMS where fpCode= " + fpCode1);
            if (table.Rows.Count < 1)
            {
            }
            else if (table.Rows[0]["ForooshFactorDel"].ToString() == "1")
            {
                DataTable tableSMSPattern = new DataTable();
                tableSMSPattern = MainAction.PublicSelect("select * from smsPattern where part = 'forooshFactorDelete' and fpCode = " + fpCode1);
                // When the option is on but no forooshFactorDelete pattern exists, the user is
                // told with a message and nothing is queued.
                if (tableSMSPattern.Rows.Count < 1)
                {
                    MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                else
                {
                    DataTable tableFactor = new DataTable();
                    // The customer is read from the invoice header, so this must run before the
                    // header row is deleted. If the row is missing, Rows[0] throws to the caller.
                    tableFactor = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + fpCode1);
                    Class1 class1 = new Public.Class1();
                    // The queued message carries the customer, the invoice pk, the stored pattern
                    // text and the number returned by Class1.GetModirMobile for the same part
                    // name.
                    class1.SendSMSToBuffer("forooshFactorDelSM", "forooshFactorDelete", Convert.ToInt64(tableFactor.Rows[0]["customerPK"]), sanadPK, tableSMSPattern.Rows[0]["pattern"].ToString(), Class1.GetModirMobile("forooshFactorDelete"), 0, fpCode1);
                }
                tableSMSPattern.Dispose();
            }
            table.Dispose();
        }
        #endregion

    }
}
