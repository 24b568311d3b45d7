/*
 * Handles per-cell behaviour of the invoice grid grid1. grid1_CellBeginEdit records the edited
 * column in wichCol and sets the flag d. MainForm_KeyPress then uses both to limit which keys each
 * numeric column accepts. grid1_CellEnter and grid1_CellLeave fill in default values, warn about
 * repeated or short stock, and open the floating comboBoxEx1 that picks a row's takhfifType, which
 * the comboBoxEx1 handlers then write back into the row. Cells keep the raw number in Tag and the
 * text from Public.Class1.money in Value, so code that writes a price sets both. Most handlers do
 * nothing while dontDoActions is set.
 */
#region

using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Public;
using Public.DBManagement;

#endregion

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Returns the summed factorBody quantity of productPK in depoPK for fpCode1 under header
        /// residHavalehPK1, or 0 when there is no such header. grid1_CellEnter adds this to the
        /// Cardex figure before it checks stock.
        /// </summary>
        private double GetRHProductCount(long productPK, long depoPK)
        {
            // A residHavalehPK1 of zero or less means there is no header to sum, so the query is
            // skipped.
            if (residHavalehPK1 > 0)
            {
                DataTable dtResid = new DataTable();
                // A SUM without GROUP BY yields one row even when nothing matches, so the next
                // checks mainly guard the NULL that case produces.
                dtResid =
                    MainAction.PublicSelect("select sum(quantity) as quantity from factorBody where depoPK = " + depoPK +
                                            " and productPK = " + productPK + " and fpCode = " + fpCode1 +  " and headerCode = " + residHavalehPK1);
                if (dtResid.Rows.Count > 0)
                {
                    // No matching factorBody rows gives DBNull here, which is read as a quantity
                    // of 0.
                    if (dtResid.Rows[0]["quantity"] != DBNull.Value)
                    {
                        return Convert.ToDouble(dtResid.Rows[0]["quantity"]);
                    }
                    return 0;
                }
                else
                {
                    dtResid.Dispose();
                    return 0.0;
                }
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Recomputes btUniqPrice for the current row as UniqPrice minus the per-unit share of
        /// takhfifPrice, plus the per-unit shares of afPrice and hazineh. Each share is that
        /// column's Tag total divided by quan. Example: UniqPrice 1000, takhfifPrice 200, afPrice
        /// 40, hazineh 80 and quan 4 give 1000 - 50 + 10 + 20 = 980.
        /// </summary>
        private void CalCBTUniqPrice()
        {
            //btunitkharrid = unitkharid - takhfif + af + hazineh / quan
            double takhfifPrice =
                Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag)/
                Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
            // The afPrice total is spread over quan in the same way as takhfifPrice.
            double afPriceP =
                Convert.ToDouble(grid1["afPrice", grid1.CurrentCell.RowIndex].Tag)/
                Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
            // The hazineh total is also divided by quan before it is added.
            double hazinehPriceP =
                Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag)/
                Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
            // With quan 0 and a zero total, 0/0 gives NaN, and these checks turn each such share
            // into 0 so btUniqPrice still comes out as a number.
            if (takhfifPrice.ToString() == "NaN")
            {
                takhfifPrice = 0;
            }
            if (afPriceP.ToString() == "NaN")
            {
                afPriceP = 0;
            }
            if (hazinehPriceP.ToString() == "NaN")
            {
                hazinehPriceP = 0;
            }
            //تخفیف وارد داخل محاسبه قیمت بعد از تخفیف و پیش از اضافه کردن هزینه ها می شود
            grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Tag =
                Math.Round(Convert.ToDouble(grid1["UniqPrice", grid1.CurrentCell.RowIndex].Tag) - takhfifPrice + afPriceP +
                           hazinehPriceP);
            // Math.Round with no digits rounds to a whole number (ties go to even), and the
            // display Value is built from that rounded Tag.
            grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Value =
                Public.Class1.money(grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
        }

        /// <summary>
        /// Filters keystrokes by the column recorded in wichCol. Only while d is true does it
        /// reject keys other than digits and backspace (code 8). The columns bigunitquantity,
        /// littleunitquantity, uniqpricearzi, arzprice and takhfifprice with takhfiftype 2 also
        /// allow '.'. The uniqprice, totalprice1-3 and hazineh columns, and takhfifprice with
        /// takhfiftype 1, accept whole numbers only.
        /// </summary>
        private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // wichCol is "nothing" after grid1_Leave, and here the key is passed through rather
            // than filtered.
            if (wichCol == "nothing")
            {
                if (d)
                {
                    e.Handled = false;
                }
            }
            if (wichCol == "bigunitquantity")
            {
                if (d)
                {
                    // char.IsNumber accepts any Unicode numeric character, not only ASCII 0-9;
                    // code 8 is backspace.
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "littleunitquantity")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "uniqprice")
            {
                if (d)
                {
                    // No '.' is allowed here, so uniqprice can only be typed as a whole number.
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "totalprice1")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "totalprice2")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "totalprice3")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            // takhfifprice is filtered by the row's takhfiftype: type 1 takes whole numbers only,
            // while type 2 below also takes '.'. Comparing through ToString matches whether the
            // cell holds the int written by comboBoxEx1_KeyDown or a string.
            if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "takhfifprice" && grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                }
            }
            // Other values of wichCol, such as kalacode, product, quan or description, match no
            // branch and leave keys unfiltered.
            if (wichCol == "hazineh")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "uniqpricearzi")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "arzprice")
            {
                if (d)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '.')
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs before a cell edit to set the state MainForm_KeyPress reads. d becomes true only
        /// for the ten numeric columns listed.
        /// </summary>
        private void grid1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!dontDoActions)
            {
                try
                {
                    // A column name missing from grid1 makes its lookup null and throws here, so
                    // the catch below would leave both d and wichCol unchanged.
                    if (grid1.Columns["littleUnitQuantity"].Index == e.ColumnIndex || grid1.Columns["bigUnitQuantity"].Index == e.ColumnIndex ||
                        grid1.Columns["uniqPrice"].Index == e.ColumnIndex || grid1.Columns["totalPrice1"].Index == e.ColumnIndex ||
                        grid1.Columns["takhfifPrice"].Index == e.ColumnIndex || grid1.Columns["totalPrice2"].Index == e.ColumnIndex ||
                        grid1.Columns["totalPrice3"].Index == e.ColumnIndex || grid1.Columns["hazineh"].Index == e.ColumnIndex ||
                        grid1.Columns["uniqPriceArzi"].Index == e.ColumnIndex || grid1.Columns["arzPrice"].Index == e.ColumnIndex)
                    {
                        d = true;
                    }
                    else
                    {
                        d = false;
                    }

                    // wichCol is taken from CurrentCell, not e.ColumnIndex, and holds the
                    // lower-cased column name. A column not in this list keeps whatever wichCol
                    // held before.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "kalacode")
                    {
                        wichCol = "kalacode";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                    {
                        wichCol = "product";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "serial")
                    {
                        wichCol = "serial";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "mostarname")
                    {
                        wichCol = "mostarname";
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
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "quan")
                    {
                        wichCol = "quan";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        wichCol = "uniqpricearzi";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arzprice")
                    {
                        wichCol = "arzprice";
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
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "totalprice25")
                    {
                        wichCol = "totalprice25";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "hazineh")
                    {
                        wichCol = "hazineh";
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "btuniqprice")
                    {
                        wichCol = "btuniqprice";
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
        }

        /// <summary>
        /// When the user leaves bigunitquantity or littleunitquantity empty, both Tag and Value are
        /// set to "0", so later conversions of these cells read a number instead of null.
        /// </summary>
        private void grid1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (!dontDoActions)
            {
                try
                {
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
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
        }

        /// <summary>
        /// Pairs with grid1_Leave and combo1ExShow, which set focusToGrid back to false.
        /// </summary>
        private void grid1_Enter(object sender, EventArgs e)
        {
            focusToGrid = true;
        }

        /// <summary>
        /// Centers comboBoxEx1 over grid1. Example: grid Left 10, Width 600 and combo Width 200
        /// give Left 10 + 300 - 100 = 210. It then preselects the first item and gives the combo
        /// focus so the arrow keys and Enter reach comboBoxEx1_KeyDown.
        /// </summary>
        private void combo1ExShow()
        {
            comboBoxEx1.Left = grid1.Left + (grid1.Width/2) - (comboBoxEx1.Width/2);
            comboBoxEx1.Top = grid1.Top + (grid1.Height/2) - (comboBoxEx1.Height/2);
            // focusToGrid is cleared before the combo takes focus, and comboBoxEx1_KeyDown sets it
            // back after the combo closes.
            focusToGrid = false;
            comboBoxEx1.Visible = true;
            comboBoxEx1.BringToFront();
            comboBoxEx1.SelectedIndex = 0;
            comboBoxEx1.Focus();
            comboBoxEx1.Select();
        }

        /// <summary>
        /// Mirrors the entered cell in bigText, then, unless dontDoActions is set, runs checks
        /// keyed by the entered column. Any exception in those checks, including a missing settings
        /// row, is swallowed.
        /// </summary>
        private void grid1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // bigText is refreshed even while dontDoActions is set, because this happens before
            // that check.
            if (grid1[e.ColumnIndex, e.RowIndex].Value != null)
            {
                bigText.Text = grid1[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
            else
            {
                bigText.Text = "";
            }
            var mainAction = new MainAction();
            if (!dontDoActions)
            {
                try
                {
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        // The picker opens only while the row's takhfiftype is negative. A null
                        // converts to 0 and does not open it. For "foroosh" invoices it also needs
                        // Public.Class1.SetTakhfifAccess to return true for the current user;
                        // every other factorType opens it directly.
                        if (Convert.ToInt16(grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value) < 0)
                        {
                            if (factorType == "foroosh")
                            {
                                if (Public.Class1.SetTakhfifAccess(PublicVars.userPK))
                                {
                                    combo1ExShow();
                                }
                            }
                            else
                            {
                                //خرید
                                combo1ExShow();
                            }
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        // A totalPrice3 of "0" is replaced by the row's totalPrice1 unless
                        // canSaveZeroPrice for that row is "1" or any value other than "0".
                        if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                        {
                            if (grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                            {
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                        }
                    }
                    //===============================
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "depo")
                    {
                        // Entering the depo cell of a row that already has a kalapk runs the
                        // repeat check when the kalatekrari setting for fpCode1 is "1".
                        if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                DataTable dtKalaTekrari = new DataTable();
                                dtKalaTekrari =
                                    MainAction.PublicSelect("select kalatekrari from SettingKharidForoosh where fpCode = " + fpCode1);
                                if (dtKalaTekrari.Rows[0]["kalaTekrari"].ToString() == "1")
                                {
                                    // The last grid row is skipped. One message is shown for each
                                    // other row with the same kalapk, giving that row's number
                                    // counted from 1.
                                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                    {
                                        if (grid1["kalapk", i].Value.ToString() ==
                                            grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString())
                                        {
                                            if (i != grid1.CurrentCell.RowIndex)
                                            {
                                                MessageBox.Show("این کالا در خط " + (i + 1) + " تکرار شده است ", "توجه",
                                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                                                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
                                        }
                                    }
                                }
                                dtKalaTekrari.Dispose();
                            }
                        }
                    }
                    // For "foroosh" and "bkharid" invoices, entering uniqprice can warn that stock
                    // would go negative. This happens only when the row has a nonzero kalapk and
                    // quan, and alarmMojoodiManfi is "1".
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                {
                                    if (grid1["quan", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                    {
                                        DataTable dtKalaTekrari = new DataTable();
                                        dtKalaTekrari =
                                            MainAction.PublicSelect(
                                                "select alarmMojoodiManfi from SettingKharidForoosh where fpCode = " + fpCode1);
                                        if (dtKalaTekrari.Rows[0]["alarmMojoodiManfi"].ToString() == "1")
                                        {
                                            var startBREDate = "1300/01/01";
                                            var endBREDate = "1450/01/01";
                                            double mojodiKala = 0.0;
                                            // Stock is the Cardex figure for the row's anbarpk and
                                            // kalapk over a fixed wide date range plus
                                            // GetRHProductCount, and then quan is subtracted.
                                            // Example: Cardex 10 plus 3 minus quan 15 gives -2,
                                            // which shows the warning.
                                            mojodiKala =
                                                Reports.Cardex.Cardex.CardexQuick(
                                                    Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value),
                                                    Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), startBREDate, endBREDate, fpCode1) + GetRHProductCount(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value),
                                                        Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value));
                                            mojodiKala = mojodiKala -
                                                         Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                                            if (mojodiKala < 0.0)
                                            {
                                                MessageBox.Show("موجودی کالا منفی می شود", "توجه", MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                                                MessageBoxOptions.RightAlign);
                                            }
                                        }
                                        dtKalaTekrari.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    //===============================
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles keys in the takhfifType picker that combo1ExShow opens. Escape and Enter both
        /// reset the row's takhfifPrice to "0", hide the combo and return focus to grid1.
        /// </summary>
        private void comboBoxEx1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // On Escape the stored takhfifType is "0", "1" or "2" for selection 0, 1 or 2; no
                // selection (-1) is also stored as "0".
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
            // Enter stores SelectedIndex itself, so an empty selection writes -1, which
            // grid1_CellEnter treats as negative and reopens the picker on the next entry.
            if (e.KeyCode == Keys.Return)
            {
                grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = comboBoxEx1.SelectedIndex;
                grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";
                grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                // goAgain1 flips on every Enter. The GetDoubleValue prompt for selection 1 or 2
                // opens only when it was true, so prompts appear on every other Enter.
                if (goAgain1)
                {
                    if (comboBoxEx1.SelectedIndex == 1)
                    {
                        Public.GetDoubleValue frmTakhfifForoosh =
                            new GetDoubleValue("لطفا مبلغ تخفیف را وارد نمائید", "MainForm");
                        frmTakhfifForoosh.ShowDialog();
                    }
                    if (comboBoxEx1.SelectedIndex == 2)
                    {
                        Public.GetDoubleValue frmTakhfifForoosh =
                            new GetDoubleValue("لطفا درصد تخفیف را وارد نمائید", "MainForm");
                        frmTakhfifForoosh.ShowDialog();
                    }
                    goAgain1 = false;
                }
                else
                {
                    goAgain1 = true;
                }
                // focusToGrid is set to true only after the combo is hidden, and grid1 is focused
                // and selected on both sides of that change.
                grid1.Focus();
                grid1.Select();
                comboBoxEx1.Visible = false;
                focusToGrid = true;
                grid1.Focus();
                grid1.Select();
            }
        }

        /// <summary>
        /// A double-click stores the selected index as takhfifType and hides the combo, but unlike
        /// Enter it neither resets takhfifPrice nor opens a prompt.
        /// </summary>
        private void comboBoxEx1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = comboBoxEx1.SelectedIndex;
            comboBoxEx1.Visible = false;
            grid1.Select();
        }

        /// <summary>
        /// Resetting wichCol to "nothing" makes MainForm_KeyPress stop filtering by column once
        /// focus leaves the grid.
        /// </summary>
        private void grid1_Leave(object sender, EventArgs e)
        {
            wichCol = "nothing";
            focusToGrid = false;
        }
    }
}
