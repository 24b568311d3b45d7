/*
 * Handles editing of the part rows in the service invoice form's grids. Cell enter and begin-edit
 * handlers record which grid and column are active in wichGridFocus, wichCol and d, and
 * MainForm_KeyPress reads those fields to decide which keystrokes to reject. Entering certain
 * grid1 cells runs further logic: it opens the discount-type combo, copies a default total, warns
 * about duplicate products, and warns when stock would go negative. GetInfoResidHavaleh loads the
 * body lines of one receipt or delivery document into grid1. comboBox1 and combo1PK are filled
 * together by combo1_Refresh and must stay index-aligned for that lookup to pick the right
 * customer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// Filters keystrokes using the grid name in wichGridFocus and the column name in wichCol,
        /// which the grid handlers keep current. Input is filtered only while d is true. A rejected
        /// key gets e.Handled = true. Digits and backspace ((char)8) always pass. The decimal point
        /// passes only in quantity and percent columns. Any exception, such as a null takhfiftype
        /// cell value, is swallowed by the empty catch, and the key is then left unfiltered.
        /// </summary>
        private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (wichGridFocus == "grid1")
                {
                    // grid1_Leave sets wichCol to "nothing", so after the grid loses focus no key
                    // is blocked here.
                    if (wichCol == "nothing")
                    {
                        if (d)
                        {
                            e.Handled = false;
                        }
                    }
                    // Quantity columns accept fractional values, so '.' is allowed: typing "2.5"
                    // passes every key.
                    if (wichCol == "bigunitquantity")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "littleunitquantity")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    // Price columns accept whole numbers only; typing "12.5" has its '.' rejected
                    // and becomes "125".
                    if (wichCol == "uniqprice")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice1")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice2")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice3")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    // A discount type of "1" is treated like a price (digits only), while type "2"
                    // below also allows '.', as for a percentage. The types come from comboBoxEx1
                    // index 1 and 2. The && short-circuit keeps the cell lookup from running for
                    // other columns.
                    if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
                // grid2 uses the same rules plus two percent columns that accept '.'. Its
                // takhfifprice checks look up takhfiftype in grid1 at grid1's current row.
                if (wichGridFocus == "grid2")
                {
                    if (wichCol == "nothing")
                    {
                        if (d)
                        {
                            e.Handled = false;
                        }
                    }
                    if (wichCol == "littleunitquantity")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "uniqprice")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice1")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice2")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "totalprice3")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "sherkatpercent")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "tamirkarpercent")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                    {
                        if (d)
                        {
                            if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8 && e.KeyChar != '.')
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs before a grid1 cell goes into edit mode and sets the two fields that
        /// MainForm_KeyPress reads. d says whether the column needs numeric filtering; wichCol
        /// holds the lowercased column name.
        /// </summary>
        private void grid1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Only these seven numeric columns turn filtering on. Editing any other column,
                // such as "description" or "af", sets d to false, so KeyPress lets every key
                // through.
                if (grid1.Columns["littleunitquantity"].Index == e.ColumnIndex || grid1.Columns["bigunitquantity"].Index == e.ColumnIndex || grid1.Columns["uniqPrice"].Index == e.ColumnIndex || grid1.Columns["totalPrice1"].Index == e.ColumnIndex || grid1.Columns["takhfifPrice"].Index == e.ColumnIndex || grid1.Columns["totalPrice2"].Index == e.ColumnIndex || grid1.Columns["totalPrice3"].Index == e.ColumnIndex)
                {
                    d = true;
                }
                else
                {
                    d = false;
                }


                // Each column in this list overwrites wichCol with its lowercased name. A column
                // not in the list leaves wichCol holding the previous value, but d is false for
                // it, so no filtering follows.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                {
                    wichCol = "product";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "serial")
                {
                    wichCol = "serial";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depo")
                {
                    wichCol = "depo";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "unit")
                {
                    wichCol = "unit";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity")
                {
                    wichCol = "bigunitquantity";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "littleunitquantity")
                {
                    wichCol = "littleunitquantity";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                {
                    wichCol = "uniqprice";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "totalprice1")
                {
                    wichCol = "totalprice1";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice")
                {
                    wichCol = "takhfifprice";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "totalprice2")
                {
                    wichCol = "totalprice2";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "af")
                {
                    wichCol = "af";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "afprice")
                {
                    wichCol = "afprice";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "totalprice3")
                {
                    wichCol = "totalprice3";
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "description")
                {
                    wichCol = "description";
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// When the user leaves an empty quantity cell, it is filled with zero so later code that
        /// reads the cell or its Tag finds a number instead of null.
        /// </summary>
        private void grid1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bigunitquantity")
                {
                    // Both Tag and Value are set. The code keeps the raw number in Tag and the
                    // display text in Value, as GetInfoResidHavaleh does with Class1.money.
                    if (grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                {
                    if (grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Receiving focus marks grid1 as the target for MainForm_KeyPress. grid1_Leave clears
        /// wichCol but not wichGridFocus.
        /// </summary>
        private void grid1_Enter(object sender, EventArgs e)
        {
            focusToGrid = true;
            wichGridFocus = "grid1";
        }


        /// <summary>
        /// Shows comboBoxEx2 with its first item selected and moves focus to it. focusToGrid is
        /// cleared first because focus is leaving the grid.
        /// </summary>
        private void combo2ExShow()
        {
            focusToGrid = false;
            comboBoxEx2.Visible = true;
            comboBoxEx2.SelectedIndex = 0;
            comboBoxEx2.Focus();
            comboBoxEx2.Select();
        }
        /// <summary>
        /// Shows the discount-type combo with index 0 preselected. comboBoxEx1_KeyDown later writes
        /// the chosen index into the row's takhfifType.
        /// </summary>
        private void combo1ExShow()
        {
            focusToGrid = false;
            comboBoxEx1.Visible = true;
            comboBoxEx1.SelectedIndex = 0;
            comboBoxEx1.Focus();
            comboBoxEx1.Select();
        }

        /// <summary>
        /// Runs when a grid1 cell is entered and reacts according to the column. Each branch reads
        /// the current row through grid1.CurrentCell. Any failure, such as a missing setting row
        /// from the database, is swallowed by the empty catch.
        /// </summary>
        private void grid1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice")
                {
                    // A negative takhfiftype opens the discount-type combo, but only when
                    // Public.Class1.SetTakhfifAccess returns true for the current user. Zero or a
                    // positive type does nothing here.
                    if (Convert.ToInt16(grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value) < 0)
                    {
                        if (Public.Class1.SetTakhfifAccess(PublicVars.userPK))
                        {
                            combo1ExShow();
                        }
                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                {
                    // A totalPrice3 still at "0" takes its value from totalPrice1. For example, a
                    // totalPrice1 Tag of "150000" becomes totalPrice3's Tag, and Class1.money of
                    // that text becomes its displayed Value.
                    if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                    {
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }
                }
                // On entering the depot cell of a row that has a product, the code reads the
                // kalaTekrari setting for the current fpCode. When it is "1", it shows a message
                // for every other row holding the same kalapk.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "depo")
                {
                    if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                    {
                        if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            DataTable dt2 = new DataTable();
                            dt2 = Public.DBManagement.MainAction.PublicSelect("select kalatekrari from SettingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                            if (dt2.Rows[0]["kalaTekrari"].ToString() == "1")
                            {
                                for (int d = 0; d < grid1.Rows.Count - 1; d++)
                                {
                                    if (grid1["kalapk", d].Value.ToString() == grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString())
                                    {
                                        if (d != grid1.CurrentCell.RowIndex)
                                        {
                                            MessageBox.Show("این کالا در خط " + (d + 1) + " تکرار شده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // On entering the unit price of a row that has a product and a nonzero quan, the
                // code checks the alarmMojoodiManfi setting. When it is "1", it warns if the
                // entered quantity exceeds the available stock.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                {
                    if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                    {
                        if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            if (grid1["quan", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                DataTable dt2 = new DataTable();
                                dt2 = Public.DBManagement.MainAction.PublicSelect("select alarmMojoodiManfi from SettingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                                if (dt2.Rows[0]["alarmMojoodiManfi"].ToString() == "1")
                                {
                                    double CardexCount = 0;
                                    // Available stock is the Cardex balance of this product in
                                    // this depot between the two fixed date bounds, plus
                                    // GetRHProductCount's sum over the linked documents. For
                                    // example, a balance of 10 plus 2 from linked documents, minus
                                    // a row quan of 15, gives -3 and triggers the warning.
                                    CardexCount = Reports.Cardex.Cardex.CardexQuick(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value)
                                        , Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value)
                                        , "1300/01/01"
                                        , "1450/01/01", Public.PublicVars.fpCode) + GetRHProductCount(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value));
                                    CardexCount -= Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                                    if (CardexCount < 0)
                                    {
                                        MessageBox.Show("موجودی کالا منفی می شود", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Sums factorbody quantities for one product and depot, limited to the headers listed in
        /// residHavalehPK1. The result is 0 when the list is empty, no row comes back, or SUM
        /// yields NULL.
        /// </summary>
        private double GetRHProductCount(long productPK, long depoPK)
        {
            if (residHavalehPK1.Count > 0)
            {
                string tempQuery = string.Empty;
                // Builds an OR filter over the header keys. For example, a list of [5, 9] gives "
                // and (headerPK = 5 or headerPK = 9)". The closing parenthesis is added after the
                // loop, which is safe because the Count > 0 check guarantees the opening part
                // exists.
                for (int r = 0; r < residHavalehPK1.Count; r++)
                {
                    if (r == 0)
                    {
                        tempQuery = " and (headerPK = " + residHavalehPK1[r];
                    }
                    else
                    {
                        tempQuery = tempQuery + " or headerPK = " + residHavalehPK1[r];
                    }
                }
                tempQuery += ")";
                DataTable dataTable1 = new DataTable();
                dataTable1 = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity from factorbody where depoPK = " + depoPK + " and productPK = " + productPK + " and fpCode = " + Public.PublicVars.fpCode + " " + tempQuery);
                if (dataTable1.Rows.Count > 0)
                {
                    // SUM over no matching rows returns a single row whose value is DBNull, so
                    // this check, not the row count, is what yields 0 in that case.
                    if (dataTable1.Rows[0]["quantity"] != DBNull.Value)
                    {
                        return Convert.ToDouble(dataTable1.Rows[0]["quantity"]);
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Loads one receipt/delivery document (types resid, havaleh or havalehcarfix) with its
        /// body lines. It selects the document's customer in comboBox1, stores its date, and
        /// inserts one grid1 row per body line. Nothing changes when the key matches no document,
        /// and any exception is swallowed.
        /// </summary>
        private void GetInfoResidHavaleh(long rhPK)
        {
            try
            {
                DataTable dataTableResidHS = new DataTable();
                // factorBody.pk is aliased bodyPK. Lines come newest first, which the
                // insert-at-top loop below relies on.
                dataTableResidHS = Public.DBManagement.MainAction.PublicSelect("select factorBody.pk as bodyPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where (factorType = 'resid' or factorType = 'havaleh' or factorType = 'havalehcarfix') and factorHeader.fpCode =  " + Public.PublicVars.fpCode + " and factorHeader.pk = " + rhPK + " order by factorBody.pk desc");
                if (dataTableResidHS.Rows.Count < 1)
                {
                }
                else
                {
                    // Relies on combo1PK[h] belonging to comboBox1 item h, as combo1_Refresh
                    // builds them. If several entries match, the last one stays selected.
                    for (int h = 0; h < comboBox1.Items.Count; h++)
                    {
                        if (combo1PK[h].ToString() == dataTableResidHS.Rows[0]["customerPK"].ToString())
                        {
                            comboBox1.SelectedIndex = h;
                        }
                    }
                    residHavalehDate = dataTableResidHS.Rows[0]["date"].ToString();
                    // A status already set by the caller is kept; only an empty status becomes
                    // "new".
                    if (status == string.Empty)
                    {
                        status = "new";
                    }

                    DataTable dataTableKala = new DataTable();
                    DataTable dataTableDepo = new DataTable();
                    for (int i = 0; i < dataTableResidHS.Rows.Count; i++)
                    {
                        // Each line is inserted at index 0, so the descending query order ends up
                        // ascending on screen. Bodies 7, 5, 3 are inserted in that order and
                        // appear as 3, 5, 7.
                        grid1.Rows.Insert(0, 1); //سطر

                        dataTableKala = Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + dataTableResidHS.Rows[i]["productPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                        // When the product is not found, kalaPK stays null, and the cleanup loop
                        // below removes the row.
                        if (dataTableKala.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            grid1["kalaPK", 0].Value = dataTableResidHS.Rows[i]["productPK"].ToString();
                            grid1["serial", 0].Value = dataTableKala.Rows[0]["serialNo"].ToString();

                            DataTable dataTable3 = new DataTable();
                            dataTable3 = Public.DBManagement.MainAction.PublicSelect("select name from brand where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dataTableKala.Rows[0]["brandpk"]);
                            if (dataTable3.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                grid1["brand1", 0].Value = dataTable3.Rows[0]["name"].ToString();
                            }
                            grid1["product", 0].Value = dataTableKala.Rows[0]["name"].ToString();
                            grid1["product", 0].Tag = dataTableKala.Rows[0]["code"].ToString();
                        }


                        // The depot row is read without a count check. If the depot is missing,
                        // Rows[0] throws and the catch ends the whole load, leaving the rows
                        // inserted so far in place.
                        dataTableDepo = Public.DBManagement.MainAction.PublicSelect("select * from depo where pk = " + dataTableResidHS.Rows[i]["depopk"] + " and fpCode = " + Public.PublicVars.fpCode);
                        grid1["anbarpk", 0].Value = dataTableResidHS.Rows[i]["depoPK"].ToString();
                        grid1["depo", 0].Value = dataTableDepo.Rows[0]["name"].ToString();
                        grid1["depo", 0].Tag = dataTableDepo.Rows[0]["code"].ToString();
                        // GetUnitWithRow needs the product Tag (the product code) set above, so
                        // this call must come after it.
                        GetUnitWithRow(0);
                        // Quantities follow the grid convention: Tag holds the raw database text
                        // and Value holds the money-formatted display.
                        grid1["bigUnitQuantity", 0].Tag = dataTableResidHS.Rows[i]["bigUnitQuantity"].ToString();
                        grid1["bigUnitQuantity", 0].Value = Public.Class1.money(dataTableResidHS.Rows[i]["bigUnitQuantity"].ToString());
                        grid1["littleUnitQuantity", 0].Tag = dataTableResidHS.Rows[i]["littleUnitQuantity"].ToString();
                        grid1["littleUnitQuantity", 0].Value = Public.Class1.money(dataTableResidHS.Rows[i]["littleUnitQuantity"].ToString());

                      }


                    // Iterates backwards so RemoveAt does not shift rows that have not been
                    // checked yet. Starting at Count - 2 leaves out the last row.
                    for (int i = grid1.Rows.Count - 2; i >= 0; i--)
                    {
                        if (grid1["kalaPK", i].Value == null)
                        {
                            grid1.Rows.RemoveAt(i);
                        }
                    }
                    // Row 0 is checked once more after the loop, so a leading row without a
                    // product is removed here as well.
                    if (grid1["kalaPK", 0].Value == null)
                    {
                        grid1.Rows.RemoveAt(0);
                    }
                    comboBox1.Focus();
                                     
                    grid1.Focus();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the unit name, unit code and vahedPK of one grid1 row from the product's scale. It
        /// looks up products by the code stored in the product cell's Tag and does nothing when
        /// that Tag is null or empty. Errors, including no matching scale row, are swallowed.
        /// </summary>
        private void GetUnitWithRow(int row)
        {
            try
            {
                DataTable dt = new DataTable();
                if (grid1.Rows[row].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[row].Cells["product"].Tag.ToString() != string.Empty)
                    {
                        // products.scale links to productsScale, and its littleUnit links to
                        // productsUnits. The row therefore gets the little unit's name and key,
                        // while vahedPK receives the productsScale key.
                        dt = Public.DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + grid1.Rows[row].Cells["product"].Tag + " and products.fpCode = " + Public.PublicVars.fpCode);
                        grid1.Rows[row].Cells["unit"].Value = dt.Rows[0]["unitName"].ToString();
                        grid1.Rows[row].Cells["unit"].Tag = dt.Rows[0]["unitCode"].ToString();
                        grid1.Rows[row].Cells["vahedPK"].Value = dt.Rows[0]["PK"].ToString();
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Closes the discount-type combo and writes the result into the current grid1 row. Escape
        /// maps the combo selection to a takhfifType string. Return stores the index itself and may
        /// also ask for the amount.
        /// </summary>
        private void comboBoxEx1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // With Escape, no selection (-1) and index 0 both give type "0", index 1 gives "1"
                // and index 2 gives "2". The discount price and its Tag are reset to "0" in every
                // case.
                if (e.KeyCode == Keys.Escape)
                {
                    if (comboBoxEx1.SelectedIndex == -1)
                    {
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (comboBoxEx1.SelectedIndex == 0)
                    {
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (comboBoxEx1.SelectedIndex == 1)
                    {
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = "1";
                    }
                    if (comboBoxEx1.SelectedIndex == 2)
                    {
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = "2";
                    }
                    comboBoxEx1.Visible = false;
                    grid1.Select();
                }
                // Return stores SelectedIndex directly (an int, not a string) and zeroes the
                // discount price. MainForm_KeyPress compares its ToString(), so 1 and 2 still
                // match "1" and "2".
                if (e.KeyCode == Keys.Return)
                {
                    grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = comboBoxEx1.SelectedIndex;
                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                    // Within this handler goAgain1 flips on each Return. When it is true, a
                    // GetDoubleValue dialog asks for an amount (index 1) or a percentage (index 2)
                    // and the flag becomes false; otherwise the flag only returns to true.
                    if (goAgain1)
                    {
                        if (comboBoxEx1.SelectedIndex == 1)
                        {
                            GetDoubleValue gdv = new GetDoubleValue("لطفا مبلغ تخفیف را وارد نمائید", "KhadamatFactor");
                            gdv.ShowDialog();
                        }
                        if (comboBoxEx1.SelectedIndex == 2)
                        {
                            GetDoubleValue gdv = new GetDoubleValue("لطفا درصد تخفیف را وارد نمائید", "KhadamatFactor");
                            gdv.ShowDialog();
                        }
                        goAgain1 = false;
                    }
                    else
                    {
                        goAgain1 = true;
                    }
                    comboBoxEx1.Visible = false;
                    focusToGrid = true;
                    grid1.Focus();



                }
            }
            catch
            {

            }
        }



        /// <summary>
        /// Setting wichCol to "nothing" stops MainForm_KeyPress from filtering while the grid is
        /// not focused.
        /// </summary>
        private void grid1_Leave(object sender, EventArgs e)
        {
            wichCol = "nothing";
            focusToGrid = false;
        }

        /// <summary>
        /// Double-clicking stores the selected index as the type and returns to the grid. Unlike
        /// Return, it leaves takhfifPrice unchanged and shows no dialog.
        /// </summary>
        private void comboBoxEx1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = comboBoxEx1.SelectedIndex;
            comboBoxEx1.Visible = false;
            grid1.Select();
        }
        /// <summary>
        /// Reloads comboBox1 and combo1PK from the given query, adding only customers for which
        /// DetermineAccessCustomers returns "allow" for "crud". Both lists are cleared and filled
        /// together, so each item's index matches its key. GetInfoResidHavaleh depends on that
        /// match. If the select throws, the lists are left as they were.
        /// </summary>
        private void combo1_Refresh(string query)
        {
            try
            {
                Public.Class1 cls = new Public.Class1();
                DataTable dtCustomer = new DataTable();
                dtCustomer = Public.DBManagement.MainAction.PublicSelect(query);
                comboBox1.Items.Clear();
                combo1PK.Clear();
                if (dtCustomer.Rows.Count > 0)
                {
                    for (int i = 0; i < dtCustomer.Rows.Count; i++)
                    {
                        // The display text is code, HAFamily, HAName and HoName, each trimmed. The
                        // matching key is added to combo1PK only when the item itself is added.
                        if (cls.DetermineAccessCustomers(Convert.ToInt64(dtCustomer.Rows[i]["pk"]), "crud") == "allow")
                        {
                            comboBox1.Items.Add(dtCustomer.Rows[i]["code"].ToString().Trim() + " - " + dtCustomer.Rows[i]["HAFamily"].ToString().Trim() + " " + dtCustomer.Rows[i]["HAName"].ToString().Trim() + " " + dtCustomer.Rows[i]["HoName"].ToString().Trim() + "");
                            combo1PK.Add(Convert.ToInt64(dtCustomer.Rows[i]["PK"]));
                        }
                    }
                }
            }
            catch
            {

            }
        }


    }


}
