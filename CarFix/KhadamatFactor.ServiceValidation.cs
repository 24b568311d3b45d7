/*
 * Recomputes one row of grid2 whenever one of its cells has been validated, first filling in data
 * from the database and then recalculating the row's money columns in a fixed chain. The product
 * code is resolved to a product row, and the repairer from its Tag; af1 gets its default from
 * settingkharidforoosh, percentages and numeric entries are normalised, and an empty unit price is
 * filled from several price sources. The chain then runs: totalPrice1_1 is quantity times unit
 * price, totalPrice2_1 applies the row's takhfif, totalPrice23_1 subtracts takhfifat1, and
 * totalPrice3_1 adds AF. Each cell keeps its raw number in Tag and its formatted text in Value,
 * and every calculation reads the Tags. Later steps read Tags that earlier steps wrote, so
 * reordering the steps changes results. The handler also reads and writes form fields such as
 * status, firstTime, focusToGrid, wichFocus, brandPK, modelPK, factorType and quantity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Public;
using Public.DBManagement;
using Newtonsoft.Json;
using Telerik.WinControls.Data;
using WindowsFormsControlLibrary1;

namespace CarFix
{
    public partial class KhadamatFactor
    {
        /// <summary>
        /// Almost every step reads the row from grid2.CurrentCell rather than from e, so the
        /// handler assumes the current cell is the one just validated. Most steps sit in their own
        /// empty catch, so a failed lookup or conversion ends only that step. Statements outside
        /// those inner blocks fall to the outer catch, which silently skips everything after them
        /// and leaves the row partly recomputed.
        /// </summary>
        private void grid2_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // tblCheck is reused by several settingKharidForoosh reads below; each read replaces
            // the table from the previous one.
            DataTable tblCheck = new DataTable();
            // tblNew later holds the product row that the AF step reads afMaliat and afAvarez
            // from.
            DataTable tblNew = new DataTable();
            try
            {
                // edited1 is set to "1" on every validation, whichever column was validated and
                // whether or not any value changed.
                grid2["edited1", grid2.CurrentCell.RowIndex].Value = "1";
                // A cleared unit price also drops its Tag. The total calculation multiplies Tags,
                // and a null Tag converts to 0, so the row total falls to 0 rather than keeping a
                // stale price.
                if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value == null)
                {
                    grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = null;
                }
                try
                {
                    // In the product column the user types a product code. A known code is
                    // replaced by "code name" text, with the bare code in Tag and the product's
                    // pk, sahmSherkat and sahmPeymankar copied into their own cells.
                    if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name == "product1")
                    {
                        if (grid2.Rows[grid2.CurrentCell.RowIndex].Cells["product1"].Value == null)
                        {
                            // wichFocus is set to "product" before any search dialog opens,
                            // marking the product cell as the one awaiting input.
                            this.wichFocus = "product";
                            // The first empty product cell seen while status is neither "new" nor
                            // "edit" only clears firstTime and opens nothing. After that, an empty
                            // cell opens the search dialog when focusToGrid is set.
                            if (firstTime && (this.status != "new" && this.status != "edit"))
                            {
                                firstTime = false;
                            }
                            else
                            {
                                if (focusToGrid)
                                {
                                    // Each place that opens ProductSearch1 builds the same
                                    // one-item list holding 2. ShowDialog blocks, so the rest of
                                    // this handler runs only after the dialog is closed.
                                    List<int> variableFormats = new List<int>();
                                    variableFormats.Add(2);
                                    Public.ProductSearch1 search = new Public.ProductSearch1("KhadamatFactor", variableFormats);
                                    search.ShowDialog();
                                }
                            }
                        }
                        else
                        {
                            // A code of only spaces trims to empty and is handled like an empty
                            // cell: it opens the search dialog when focusToGrid allows.
                            if (grid2.Rows[grid2.CurrentCell.RowIndex].Cells["product1"].Value.ToString().Trim() == string.Empty)
                            {
                                if (focusToGrid)
                                {
                                    this.wichFocus = "product";
                                    List<int> variableFormats = new List<int>();
                                    variableFormats.Add(2);
                                    Public.ProductSearch1 search = new Public.ProductSearch1("KhadamatFactor", variableFormats);
                                    search.ShowDialog();
                                }
                            }
                            else if (Public.Class1.IsNumber(grid2["product1", grid2.CurrentCell.RowIndex].Value.ToString()))
                            {
                                // A numeric code is looked up in products for the current fpCode.
                                // Text that is neither empty nor numeric matches none of these
                                // branches and stays as typed.
                                DataTable tblKala = new DataTable();
                                tblKala = Public.DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + Public.PublicVars.fpCode + " and code = " + grid2.Rows[grid2.CurrentCell.RowIndex].Cells["product1"].Value);
                                // When no product has that code, the search dialog is offered
                                // instead of accepting the code.
                                if (tblKala.Rows.Count < 1)
                                {
                                    if (focusToGrid)
                                    {
                                        this.wichFocus = "product";
                                        List<int> variableFormats = new List<int>();
                                        variableFormats.Add(2);
                                        Public.ProductSearch1 search = new Public.ProductSearch1("KhadamatFactor", variableFormats);
                                        search.ShowDialog();
                                    }
                                }
                                else
                                {
                                    // Only the first matching row is used. For example, code 105
                                    // with name N becomes "105 N" in Value and "105" in Tag.
                                    grid2.Rows[grid2.CurrentCell.RowIndex].Cells["product1"].Value = tblKala.Rows[0]["code"].ToString() + " " + tblKala.Rows[0]["name"].ToString();
                                    grid2.Rows[grid2.CurrentCell.RowIndex].Cells["product1"].Tag = tblKala.Rows[0]["code"].ToString();
                                    // kalaPK1 is the key for every later lookup in this handler:
                                    // the af flag, the karshenas price, last prices,
                                    // carfixKhadamatPrice, the average buy price and the AF
                                    // product row.
                                    grid2.Rows[grid2.CurrentCell.RowIndex].Cells["kalaPK1"].Value = tblKala.Rows[0]["pk"].ToString();
                                    grid2.Rows[grid2.CurrentCell.RowIndex].Cells["sahmSherkat"].Value = tblKala.Rows[0]["sahmSherkat"].ToString();
                                    grid2.Rows[grid2.CurrentCell.RowIndex].Cells["sahmPeymankar"].Value = tblKala.Rows[0]["sahmPeymankar"].ToString();
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // In the tamirkar column, a Tag set beforehand holds a users pk, which is
                    // turned into display text here.
                    if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "tamirkar")
                    {
                        if (grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag != null)
                        {
                            DataTable tblTamirkar = new DataTable();
                            // The name and family for that pk are read for the current fpCode. The
                            // first row is indexed without checking the count, so an unknown pk
                            // throws and the step's catch leaves the cell unchanged.
                            tblTamirkar = Public.DBManagement.MainAction.PublicSelect("select name,family from users where pk = " + grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag + " and fpCode = " + PublicVars.fpCode);
                            // Family comes first, then name, and the result is trimmed so a
                            // missing part leaves no outer space.
                            grid2["tamirkar", grid2.CurrentCell.RowIndex].Value = (tblTamirkar.Rows[0]["family"] + " " + tblTamirkar.Rows[0]["name"]).ToString().Trim();
                        }
                        else
                        {
                            // Without a Tag, TamirkarList opens so a repairer can be picked.
                            // Exceptions here are shown in a message box, while every other step
                            // discards them silently.
                            try
                            {
                                if (Convert.ToInt64(grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag) > 0)
                                {
                                    TamirkarList tl = new TamirkarList("KhadamatFactor", false, Convert.ToInt64(grid1["tamirkar", grid1.CurrentCell.RowIndex].Tag));
                                    tl.ShowDialog();
                                }
                                else
                                {
                                    // 0 is passed as the third argument when the Tag does not
                                    // convert to a positive number.
                                    TamirkarList tl = new TamirkarList("KhadamatFactor", false, 0);
                                    tl.ShowDialog();
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // For a new invoice, af1 is set from the afCalc setting on every validation,
                    // overwriting whatever the row held before.
                    if (status == "new")
                    {
                        DataTable dtReadKharidForooshSetting = new DataTable();
                        // afCalc is read from the first settingkharidforoosh row for this fpCode.
                        // With no row, af1 is left untouched.
                        dtReadKharidForooshSetting = Public.DBManagement.MainAction.PublicSelect("select afCalc from settingkharidforoosh where fpCode = " + Public.PublicVars.fpCode);
                        if (dtReadKharidForooshSetting.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            // When afCalc is "2", the choice follows the product's own af flag,
                            // looked up through kalaPK1. A flag of "1" selects the text the AF
                            // step later compares against to add AF; any other flag selects the
                            // other text.
                            if (dtReadKharidForooshSetting.Rows[0]["afcalc"].ToString() == "2")
                            {
                                DataTable dtProduct = new DataTable();
                                dtProduct = Public.DBManagement.MainAction.PublicSelect("select af from products where pk = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);
                                // If the product row is missing, for example because kalaPK1 is
                                // still empty, af1 keeps its current value.
                                if (dtProduct.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (dtProduct.Rows[0]["af"].ToString() == "1")
                                    {
                                        grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه شود";
                                    }
                                    else
                                    {
                                        grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                    }
                                }
                            }
                            else if (dtReadKharidForooshSetting.Rows[0]["afcalc"].ToString() == "4")
                            {
                                // When afCalc is "4", every product gets the AF text. Any other
                                // afCalc value leaves af1 alone.
                                grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه شود";
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Edit mode applies the same afCalc rules, but only fills af1 while it is
                    // still null, so a choice already stored in the row is not overwritten.
                    if (status == "edit")
                    {
                        DataTable dtReadKharidForooshSetting = new DataTable();
                        dtReadKharidForooshSetting = Public.DBManagement.MainAction.PublicSelect("select afCalc from settingkharidforoosh where fpCode = " + Public.PublicVars.fpCode);
                        if (dtReadKharidForooshSetting.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            if (dtReadKharidForooshSetting.Rows[0]["afcalc"].ToString() == "2")
                            {
                                DataTable dtProduct = new DataTable();
                                dtProduct = Public.DBManagement.MainAction.PublicSelect("select af from products where pk = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);
                                if (dtProduct.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    // This null check makes the default a one-time fill per row;
                                    // later validations in edit mode keep what is there.
                                    if (grid2["af1", grid2.CurrentCell.RowIndex].Value == null)
                                    {
                                        if (dtProduct.Rows[0]["af"].ToString() == "1")
                                        {
                                            grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه شود";
                                        }
                                        else
                                        {
                                            grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                        }
                                    }
                                }
                            }
                            else if (dtReadKharidForooshSetting.Rows[0]["afcalc"].ToString() == "4")
                            {
                                if (grid2["af1", grid2.CurrentCell.RowIndex].Value == null)
                                {
                                    grid2["af1", grid2.CurrentCell.RowIndex].Value = "محاسبه شود";
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // Once a repairer is chosen, the split between tamirkarPercent and sherkatPercent
                // is recomputed. This check uses e.ColumnIndex, while the checks around it use the
                // current cell.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "tamirkar")
                {
                    // The split is skipped when no service is on the row, that is when kalaPK1 is
                    // null or "0".
                    if (grid2["kalapk1", grid2.CurrentCell.RowIndex].Value != null)
                    {
                        if (grid2["kalapk1", grid2.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            Public.Class1 cl = new Public.Class1();
                            // The percentage depends on the repairer pk in the tamirkar Tag, the
                            // service pk, brandPK and modelPK. A tamirkar Tag that cannot be
                            // converted throws, which ends the handler through the outer catch.
                            Double percentOver = cl.GetCarfixPriceCalcPercent(Convert.ToInt64(grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag), Convert.ToInt64(grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value), brandPK, modelPK);
                            grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Tag = percentOver;
                            grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Value = grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Tag.ToString();
                            // sherkatPercent is the absolute difference between tamirkarPercent
                            // and 100. For example, 30 gives 70; 120 would give 20 rather than a
                            // negative share.
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Tag = Math.Abs(Convert.ToDouble(grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Tag) - (Double)100);
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value = grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Tag.ToString();
                        }
                    }
                }
                // A sherkatPercent or tamirkarPercent above 100 is reset to "0". These checks
                // convert Value directly outside any inner try, so text that is not a number
                // throws here, and the outer catch skips every later step.
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "sherkatpercent")
                {
                    if (grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value != null)
                    {
                        if (Convert.ToDouble(grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value) > 100)
                        {
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "tamirkarpercent")
                {
                    if (grid2["tamirkarpercent", grid2.CurrentCell.RowIndex].Value != null)
                    {
                        if (Convert.ToDouble(grid2["tamirkarpercent", grid2.CurrentCell.RowIndex].Value) > 100)
                        {
                            grid2["tamirkarpercent", grid2.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                }
                // Editing one percentage sets the other to its complement; for example,
                // sherkatPercent 25 gives tamirkarPercent 75. A value of 0, including one just
                // reset above, leaves the other side unchanged.
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "sherkatpercent")
                {
                    if (grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value != null)
                    {
                        if (Convert.ToDouble(grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value) != (Double)0)
                        {
                            grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Value = (Double)100 - Convert.ToDouble(grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value);
                        }
                    }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "tamirkarpercent")
                {
                    if (grid2["tamirkarpercent", grid2.CurrentCell.RowIndex].Value != null)
                    {
                        if (Convert.ToDouble(grid2["tamirkarpercent", grid2.CurrentCell.RowIndex].Value) != (Double)0)
                        {
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value = (Double)100 - Convert.ToDouble(grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Value);
                        }
                        else
                        {
                        }
                    }
                }
                // Quantity and percentage cells whose text is not numeric are reset to "0" in both
                // Value and Tag. Null or empty cells are left as they are.
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity1")
                {
                    if (grid2["bigunitquantity1", e.RowIndex].Value != null && grid2["bigunitquantity1", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["bigunitquantity1", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["bigunitquantity1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["bigunitquantity1", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                {
                    if (grid2["littleunitquantity1", e.RowIndex].Value != null && grid2["littleunitquantity1", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["littleunitquantity1", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["littleunitquantity1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["littleunitquantity1", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "sherkatpercent")
                {
                    if (grid2["sherkatPercent", e.RowIndex].Value != null && grid2["sherkatPercent", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["sherkatPercent", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid2.Columns[grid2.CurrentCell.ColumnIndex].Name.ToLower() == "tamirkarpercent")
                {
                    if (grid2["tamirkarPercent", e.RowIndex].Value != null && grid2["tamirkarPercent", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["tamirkarPercent", grid2.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                // A quantity or price cell keeps comma-free text in Tag and shows that text
                // formatted through Class1.money. Commas are stripped first, so an already
                // formatted "1,500" stores Tag "1500" before it is formatted again.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                // The unit price gets the same Tag and Value split; this Tag is the price the
                // total multiplication reads further down.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice1")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                // Directly edited total columns are formatted the same way, but the calculation
                // steps below write new values into these totals whenever they run to completion.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1_1")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice2_1")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3_1")
                {
                    if (grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid2[grid2.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                // A karshenas price recorded for this reception (nTextBox4.Tag) and this service
                // outranks every other price source. The query runs on every validation, and only
                // a positive price counts.
                Double karshenasPrice = 0;
                DataTable tblKarshenasPrice = new DataTable();
                tblKarshenasPrice = MainAction.PublicSelect("select * from CarFixReceptionKarshenasKhadamat where receptionPK = " + nTextBox4.Tag + " and khedmatPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value 
                    + " and fpCode = " + PublicVars.fpCode);
                if(tblKarshenasPrice.Rows.Count > 0)
                {
                    if(Convert.ToDouble(tblKarshenasPrice.Rows[0]["price"]) > 0)
                    {
                        karshenasPrice = Convert.ToDouble(tblKarshenasPrice.Rows[0]["price"]);
                    }
                }
                // When a karshenas price exists, an empty, blank or "NaN" unit price is filled
                // from it while the quantity is being validated; a price the user already entered
                // is kept.
                if(karshenasPrice > 0)
                {
                    if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                    {
                        if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value == null || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == "NaN")
                        {
                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = karshenasPrice;
                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                }
                else
                {
                    // Without a karshenas price, an empty unit price is filled by a fallback
                    // chain. Each stage runs only if the earlier stages left the price empty: the
                    // last price for the car model, then the last price for the customer, then
                    // carfixKhadamatPrice or the product's salePrice.
                    try
                    {
                        if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                        {
                            if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value == null || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == "NaN")
                            {
                                // The model and customer stages both require the lastPrice setting
                                // to equal 1; a missing settings row skips them.
                                tblCheck = MainAction.PublicSelect("select lastPrice from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                                if (tblCheck.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToInt16(tblCheck.Rows[0]["lastPrice"]) == 1)
                                {
                                    //last price for peymankar
                                    DataTable tblPriceRead = new DataTable();
                                    // This query collects every invoice line for this service from
                                    // receptions whose car has this modelPK, ordered by
                                    // factorHeader.date. It has no fpCode or factorType filter.
                                    tblPriceRead = MainAction.PublicSelect("SELECT factorBody.uniqPrice FROM factorHeader INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk inner join carreception on carreception.pk = factorHeader.carreceptionPK " +
                                        "WHERE (FactorBody.productPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + ") AND (carreception.modelPK = " + modelPK + ") order by factorHeader.date");
                                    if (tblPriceRead.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (tblPriceRead.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            // The last row, the one with the latest date, supplies
                                            // the price. Rows that share a date have no further
                                            // order.
                                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = tblPriceRead.Rows[tblPriceRead.Rows.Count -1]["uniqPrice"].ToString();
                                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag.ToString());
                                        }
                                    }
                                }
                            }
                            // The customer stage repeats the emptiness test, so it only runs when
                            // the model stage found nothing.
                            if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                            {
                                if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value == null || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == "NaN")
                                {
                                    tblCheck = MainAction.PublicSelect("select lastPrice from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                                    if (tblCheck.Rows.Count < 1)
                                    {
                                    }
                                    else if (Convert.ToInt16(tblCheck.Rows[0]["lastPrice"]) == 1)
                                    {
                                        //last price for customer
                                        DataTable tblLastDate = new DataTable();
                                        // This finds the latest date on which the customer
                                        // selected in comboBox1 (through combo1PK) had this
                                        // service, across all factor types. MAX always returns one
                                        // row, even when nothing matches.
                                        tblLastDate = MainAction.PublicSelect("SELECT MAX(FactorHeader.date) AS date FROM factorHeader " +
                                            "INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk " +
                                            "WHERE (FactorBody.productPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + combo1PK[comboBox1.SelectedIndex] + ")");

                                        if (tblLastDate.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            DataTable tblLastTime = new DataTable();
                                            // This finds the latest time on that date, now limited
                                            // to the current factorType. An empty date from the
                                            // previous query matches nothing here, and the price
                                            // query then returns no rows.
                                            tblLastTime = MainAction.PublicSelect("SELECT MAX(FactorHeader.time) AS time  FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk  " +
                                                "WHERE (FactorBody.productPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + combo1PK[comboBox1.SelectedIndex] + ") AND (FactorHeader.factorType = '" + factorType + "') AND (FactorHeader.date = '" + tblLastDate.Rows[0]["date"] + "')");

                                            if (tblLastTime.Rows.Count < 1)
                                            {
                                            }
                                            else
                                            {
                                                DataTable tblPrice = new DataTable();
                                                // The price comes from the line whose header matches
                                                // the date and time just found; when several lines
                                                // match, the first one returned is used.
                                                tblPrice = MainAction.PublicSelect("SELECT FactorBody.uniqPrice FROM FactorBody " +
                                                    "INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + 
                                                    ") AND (FactorHeader.customerPK = " + combo1PK[comboBox1.SelectedIndex] + ") AND (FactorHeader.factorType = '" + factorType + "') AND (FactorHeader.date = '" + tblLastDate.Rows[0]["date"]
                                                    + "') AND  (FactorHeader.time = '" + tblLastTime.Rows[0]["time"] + "')");
                                                if (tblPrice.Rows.Count < 1)
                                                {
                                                }
                                                else
                                                {
                                                    grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = tblPrice.Rows[0]["uniqPrice"].ToString();
                                                    grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag.ToString());
                                                }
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
                    // This final fallback needs insertKharidForooshPrice equal to 1 and again only
                    // fills an empty unit price.
                    try
                    {
                        if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                        {
                            if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value == null || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value.ToString() == "NaN")
                            {
                                tblCheck = MainAction.PublicSelect("select insertKharidForooshPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (tblCheck.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToInt16(tblCheck.Rows[0]["insertKharidForooshPrice"]) == 1)
                                {
                                    //1.Select from carfixKhadamatPrice
                                    DataTable tblCarFixKhadamatPrice = new DataTable();
                                    // The first carfixKhadamatPrice row for this service and
                                    // modelPK wins.
                                    tblCarFixKhadamatPrice = MainAction.PublicSelect("select * from carfixKhadamatPrice where khedmatPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and modelPK = " + modelPK + " and fpCode = " + PublicVars.fpCode);
                                    if (tblCarFixKhadamatPrice.Rows.Count > 0)
                                    {
                                        grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = tblCarFixKhadamatPrice.Rows[0]["Price"].ToString();
                                        grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                    else
                                    {
                                        DataTable tblPriceRead = new DataTable();
                                        // Otherwise the product's salePrice is used; buyPrice is
                                        // read but not used.
                                        tblPriceRead = MainAction.PublicSelect("SELECT buyPrice,salePrice,fpCode from products WHERE PK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                        if (tblPriceRead.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag = tblPriceRead.Rows[0]["salePrice"].ToString();
                                            grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag.ToString());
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
                try
                {
                    if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1")
                    {
                        tblCheck = MainAction.PublicSelect("select pricelist from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                        if (tblCheck.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            if (tblCheck.Rows[0]["priceList"] != DBNull.Value)
                            {
                                if (Convert.ToInt64(tblCheck.Rows[0]["priceList"]) == 1)
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // The form field quantity and the quan1 cell take the raw quantity Tag before
                    // the multiplication, so they keep it even if the multiplication fails.
                    quantity = Convert.ToDouble(grid2["littleUnitQuantity1", grid2.CurrentCell.RowIndex].Tag);
                    grid2["quan1", grid2.CurrentCell.RowIndex].Value = quantity;
                    // totalPrice1_1 is the quantity Tag times the unit price Tag; for example, 3 ×
                    // 1500 = 4500. A null Tag converts to 0, which makes the total 0. A Tag that
                    // is not numeric throws, and the previous total is left in place.
                    grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag = 
                        Convert.ToDouble(grid2["littleUnitQuantity1", grid2.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag);
                    grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                }
                catch
                {
                }
                try
                {
                    // When the unit price is edited and priceLesAvg is 1, the new price is
                    // compared with an average buy price.
                    if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice1")
                    {
                        if (grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Value != null)
                        {
                            DataTable tblReadKharidForooshSetting = new DataTable();
                            tblReadKharidForooshSetting = Public.DBManagement.MainAction.PublicSelect("select priceLesAvg from SettingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                            if (tblReadKharidForooshSetting.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                if (Convert.ToInt16(tblReadKharidForooshSetting.Rows[0]["priceLesAvg"]) == 1)
                                {
                                    DataTable tblReadAvgBuyPrice = new DataTable();
                                    // The average is taken over uniqPrice on 'kharid' and
                                    // 'bforoosh' lines for this product dated on or before
                                    // calendar2's date. It is compared with the unit price Tag,
                                    // not with the formatted text.
                                    tblReadAvgBuyPrice = Public.DBManagement.MainAction.PublicSelect("select avg(uniqPrice) as average from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk  where factorHeader.fpCode = " + PublicVars.fpCode + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh') and factorBody.productPK = " + grid2["kalapk1", grid2.CurrentCell.RowIndex].Value + " and factorHeader.date <='" + calendar2.GetDate() + "'");
                                    if (tblReadAvgBuyPrice.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (tblReadAvgBuyPrice.Rows[0]["average"] != DBNull.Value)
                                        {
                                            // A price below the average only raises a warning; the
                                            // price is kept. A null average, meaning no earlier
                                            // lines, skips the check.
                                            if (Convert.ToDouble(tblReadAvgBuyPrice.Rows[0]["average"]) > Convert.ToDouble(grid2["uniqPrice1", grid2.CurrentCell.RowIndex].Tag))
                                            {
                                                System.Windows.Forms.MessageBox.Show("مبلغ واحد از فی میانگین خرید کمتر است", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                            }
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

                //------------------ Calc Take Totals --------------------------//
                try
                {
                    // totalPrice2_1 is the line total after the row's own takhfif. A null cell
                    // starts as "0", so later steps always find a value.
                    if (grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value == null)
                    {
                        grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag = "0";
                        grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value = "0";
                    }

                    // This reads the takhfifPrice1 Tag as it stands. The Tag is only re-derived
                    // from the typed text further down, so a newly typed takhfif amount is applied
                    // by a later pass through this handler. A null Tag is normalised to "0" and
                    // lets the total pass through unchanged.
                    if (grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Tag != null)
                    {
                        if (grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Tag.ToString() != "0")
                        {
                            // A takhfifType1 of "1" subtracts a fixed amount; for example, 4500
                            // minus 300 gives 4200. If takhfifType1 has no Value, ToString throws
                            // and this step stops.
                            if (grid2["takhfifType1", grid2.CurrentCell.RowIndex].Value.ToString() == "1")
                            {
                                grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag =
                                    Convert.ToDouble(grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Tag);
                                grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                            }
                            if (grid2["takhfifType1", grid2.CurrentCell.RowIndex].Value.ToString() == "2")
                            {
                                // A takhfifType1 of "2" subtracts a percentage and rounds the
                                // result to whole units; for example, 10 on 4500 removes 450 and
                                // leaves 4050.
                                double dVal = Convert.ToDouble(grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Tag) / 100;
                                grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag) - dVal);
                                grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                            }
                        }
                        else
                        {
                            // A takhfif of "0" copies totalPrice1_1, both Tag and Value,
                            // unchanged.
                            grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag = grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag;
                            grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value = grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Value;
                        }
                    }
                    else
                    {
                        grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Tag = "0";
                        grid2["takhfifPrice1", grid2.CurrentCell.RowIndex].Value = "0";
                        grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag = grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag;
                        grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Value = grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Value;
                    }
                }
                catch
                {
                }

                // A row with no takhfifType1 Tag gets "-1" in both Tag and Value. "-1" matches
                // none of the type checks below, so no takhfif is normalised.
                if (grid2["takhfiftype1", grid2.CurrentCell.RowIndex].Tag == null)
                {
                    grid2["takhfiftype1", e.RowIndex].Tag = "-1";
                    grid2["takhfiftype1", e.RowIndex].Value = "-1";
                }
                if (grid2["takhfifPrice1", e.RowIndex].Value != null)
                {
                    // For a percentage takhfif, a Tag above 100 is reset to "0". The comparison
                    // reads the Tag left by the previous pass.
                    if (grid2["takhfiftype1", e.RowIndex].Value.ToString() == "2")
                    {
                        if (Convert.ToDouble(grid2["takhfifprice1", e.RowIndex].Tag) > 100)
                        {
                            grid2["takhfifPrice1", e.RowIndex].Tag = "0";
                            grid2["takhfifPrice1", e.RowIndex].Value = "0";
                        }
                    }
                    // A takhfifType1 of "0" forces the amount to "0".
                    if (grid2["takhfiftype1", e.RowIndex].Value.ToString() == "0")
                    {
                        grid2["takhfifprice1", e.RowIndex].Value = "0";
                        grid2["takhfifprice1", e.RowIndex].Tag = "0";
                    }
                    // For a fixed-amount takhfif, the Tag takes comma-free text. Text typed
                    // without commas, such as "2000", is then formatted through money; text that
                    // already has commas is left as shown.
                    if (grid2["takhfiftype1", e.RowIndex].Value.ToString() == "1")
                    {
                        grid2["takhfifprice1", e.RowIndex].Tag = grid2["takhfifprice1", e.RowIndex].Value.ToString().Replace(",", "");
                        if (!grid2["takhfifprice1", e.RowIndex].Value.ToString().Contains(","))
                        {
                            grid2["takhfifprice1", e.RowIndex].Tag = grid2["takhfifprice1", e.RowIndex].Value;
                            grid2["takhfifprice1", e.RowIndex].Value = Public.Class1.money(grid2["takhfifprice1", e.RowIndex].Tag.ToString());
                        }
                        else
                        {
                        }
                    }
                    // For a percentage takhfif, a numeric entry is stored as a double in Tag and
                    // shown with " % " appended; for example, "10" becomes Tag 10 and Value "10 %
                    // ".
                    if (grid2["takhfiftype1", e.RowIndex].Value.ToString() == "2")
                    {
                        if (Public.Class1.IsNumber(grid2["takhfifprice1", e.RowIndex].Value.ToString()))
                        {
                            grid2["takhfifprice1", e.RowIndex].Tag = Convert.ToDouble(grid2["takhfifprice1", e.RowIndex].Value);
                            grid2["takhfifprice1", e.RowIndex].Value = grid2["takhfifprice1", e.RowIndex].Value + " % ";
                        }
                        else
                        {
                        }
                    }
                }
                try
                {
                    // On 'foroosh' invoices, selecting a product can warn that it has not been
                    // sold or repriced for too long. The warning needs the lastForooshTime setting
                    // to be 1 and the product's own lastForooshTime limit to be positive.
                    if (factorType == "foroosh")
                    {
                        if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "product1")
                        {
                            tblCheck = Public.DBManagement.MainAction.PublicSelect("select lastForooshTime,lastPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                            if (tblCheck.Rows.Count > 0)
                            {
                                if (Convert.ToInt16(tblCheck.Rows[0]["lastForooshTime"]) == 1)
                                {
                                    DataTable tblReadLastForooshTime = new DataTable();
                                    tblReadLastForooshTime = Public.DBManagement.MainAction.PublicSelect("select lastForooshTime from products where pk = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                    if (tblReadLastForooshTime.Rows.Count > 0)
                                    {
                                        if (Convert.ToInt64(tblReadLastForooshTime.Rows[0]["lastForooshTime"]) > 0)
                                        {
                                            //محاسبه آخرین فروش کالا از تیبل فاکتورهای فروش
                                            long countLastForooshTimeFromFactors = Public.Class1.GetLastForooshTime(Convert.ToInt64(grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value), Public.Class1.GetCurrentDate(), PublicVars.fpCode);
                                            //محاسبه آخرین تغییر نرخ فروش کالا از تیبل لیست تغییرات نرخ فروش کالاها
                                            DataTable tblCheckTableProductsSalePriceHistory = new DataTable();
                                            // This day count stays 0 when the product has no
                                            // ProductsSalePriceHistory row.
                                            long countLastForooshTimeFromTableProductsSalePriceHistory = 0;
                                            tblCheckTableProductsSalePriceHistory = Public.DBManagement.MainAction.PublicSelect("select * from ProductsSalePriceHistory where productPK = " + grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);
                                            if (tblCheckTableProductsSalePriceHistory.Rows.Count > 0)
                                            {
                                                // The day count runs from the date in the first
                                                // history row returned to today, after both dates
                                                // are converted with ConvertShamsiDateToMiladiDate.
                                                countLastForooshTimeFromTableProductsSalePriceHistory = (Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDate(Public.Class1.GetCurrentDate())) - Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDate(tblCheckTableProductsSalePriceHistory.Rows[0]["date"].ToString()))).Days;
                                            }
                                            //اگر این دو مقدار با هم برابر نباشند کمترین آنها را انتخاب نموده
                                            if (countLastForooshTimeFromTableProductsSalePriceHistory != 0)
                                            {
                                                // The smaller of the two day counts is used, so a
                                                // recent price change counts like a recent sale; for
                                                // example, 40 days since the last sale and 12 since
                                                // the last price change give 12. A history count of
                                                // 0 is treated as no history.
                                                if (countLastForooshTimeFromTableProductsSalePriceHistory < countLastForooshTimeFromFactors)
                                                {
                                                    countLastForooshTimeFromFactors = countLastForooshTimeFromTableProductsSalePriceHistory;
                                                }
                                            }
                                            //اگر مقدار محاسبه شده بیشتر از مهلت کمتر از آخرین فروش کالا باشد به کاربر هشدار داده شود
                                            if (countLastForooshTimeFromFactors > Convert.ToInt32(tblReadLastForooshTime.Rows[0]["lastForooshTime"]))
                                            {
                                                // When the day count exceeds the product's limit,
                                                // the user is told the count in a right-aligned
                                                // message. For example, a limit of 30 and a count of
                                                // 40 shows 40. Nothing on the row changes.
                                                System.Windows.Forms.MessageBox.Show("از آخرین فروش یا تغییر نرخ این خدمت " + countLastForooshTimeFromFactors + " روز گذشته است ", "توجه",
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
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

                // Changes to totalPrice1_1, uniqPrice1 or takhfifPrice1 re-run CalcTakhfifat.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1_1" || grid2.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice1" || grid2.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice1")
                {
                    // Null takhfifat1 and takhfifatPercent1 cells are set to "" before that call.
                    if (grid2["takhfifat1", grid2.CurrentCell.RowIndex].Value == null)
                    {
                        grid2["takhfifat1", grid2.CurrentCell.RowIndex].Value = "";
                    }
                    if (grid2["takhfifatPercent1", grid2.CurrentCell.RowIndex].Value == null)
                    {
                        grid2["takhfifatPercent1", grid2.CurrentCell.RowIndex].Value = "";
                    }
                    CalcTakhfifat();
                }

                //------------ Calc totalprice 3 -------------------------------//
                grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag =
                    Convert.ToDouble(grid2["totalPrice2_1", grid2.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid2["takhfifat1", grid2.CurrentCell.RowIndex].Tag);
                // The totalPrice23_1 Tag just set is totalPrice2_1 minus the takhfifat1 Tag, and a
                // null takhfifat1 Tag counts as 0; for example, 4050 − 50 = 4000. That subtraction
                // is outside any inner try, so a Tag that is not numeric ends the handler there.
                grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag.ToString());

                //---------------- Calc AF ---------------------------------------//
                try
                {
                    // The product row is read through SqlNumber on kalaPK1. Its afMaliat and
                    // afAvarez are indexed without checking the row count, so a missing product
                    // ends the AF step.
                    tblNew = MainAction.PublicSelect("select * from products where pk = " + SqlNumber(grid2["kalaPK1", grid2.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode);
                    // A null af1 zeroes the AF percent cells and copies totalPrice23_1 into
                    // totalPrice3_1 unchanged.
                    if (grid2["af1", grid2.CurrentCell.RowIndex].Value == null)
                    {
                        try
                        {
                            grid2["afpercent1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Tag = "0";
                            grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Tag = "0";
                            grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag = grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag;
                            grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Only the text that afCalc sets as its AF choice adds AF. Any other af1
                        // text zeroes afpercent1 and afPrice1 and passes totalPrice23_1 through.
                        if (grid2["af1", grid2.CurrentCell.RowIndex].Value.ToString() == "محاسبه شود")
                        {
                            Double percentAf;
                            if (grid2["afPercent1", grid2.CurrentCell.RowIndex].Value != null)
                            {
                                // When afPercent1 is "0" the percentage is looked up. It is the
                                // product's afMaliat plus afAvarez, or, when both are "0", part1
                                // plus part2 from the first af row for this fpCode. The two parts
                                // are also shown in afPart1Percent1 and afPart2Percent1.
                                if (grid2["afPercent1", grid2.CurrentCell.RowIndex].Value.ToString() == "0")
                                {
                                    if (tblNew.Rows[0]["afavarez"].ToString() == "0" && tblNew.Rows[0]["afMaliat"].ToString() == "0")
                                    {
                                        DataTable tblAf = new DataTable();
                                        // The first af row is indexed without checking the count,
                                        // so a missing row ends this step before any AF is
                                        // written.
                                        tblAf = Public.DBManagement.MainAction.PublicSelect("select * from af where fpCode = " + PublicVars.fpCode);
                                        grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAf.Rows[0]["part1"]);
                                        grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAf.Rows[0]["part2"]);
                                        percentAf = Convert.ToDouble(tblAf.Rows[0]["part1"]) + Convert.ToDouble(tblAf.Rows[0]["part2"]);
                                    }
                                    else
                                    {
                                        grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblNew.Rows[0]["afMaliat"]);
                                        grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblNew.Rows[0]["afAvarez"]);
                                        percentAf = Convert.ToDouble(tblNew.Rows[0]["afMaliat"]) + Convert.ToDouble(tblNew.Rows[0]["afAvarez"]);
                                    }
                                }
                                else
                                {
                                    // Any other non-null afPercent1, whether typed or written by
                                    // an earlier pass, is used as the percentage directly.
                                    percentAf = Convert.ToDouble(grid2["afpercent1", grid2.CurrentCell.RowIndex].Value);
                                }
                            }
                            else
                            {
                                if (tblNew.Rows[0]["afavarez"].ToString() == "0" && tblNew.Rows[0]["afMaliat"].ToString() == "0")
                                {
                                    DataTable tblAf = new DataTable();
                                    tblAf = Public.DBManagement.MainAction.PublicSelect("select * from af where fpCode = " + PublicVars.fpCode);
                                    grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAf.Rows[0]["part1"]);
                                    grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAf.Rows[0]["part2"]);
                                    percentAf = Convert.ToDouble(tblAf.Rows[0]["part1"]) + Convert.ToDouble(tblAf.Rows[0]["part2"]);
                                }
                                else
                                {
                                    grid2["afPart1Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblNew.Rows[0]["afMaliat"]);
                                    grid2["afPart2Percent1", grid2.CurrentCell.RowIndex].Value = Convert.ToDouble(tblNew.Rows[0]["afAvarez"]);
                                    percentAf = Convert.ToDouble(tblNew.Rows[0]["afMaliat"]) + Convert.ToDouble(tblNew.Rows[0]["afAvarez"]);
                                }
                            }
                            // afPrice1 is totalPrice23_1 × percentage / 100, rounded, and
                            // totalPrice3_1 is totalPrice23_1 plus afPrice1; for example, 4000 at
                            // 9 gives 360 and 4360. A negative percentage leaves both cells
                            // untouched.
                            if (percentAf >= 0)
                            {
                                double af = Convert.ToDouble(grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag) * (percentAf) / 100;
                                grid2["afPrice1", grid2.CurrentCell.RowIndex].Tag = Math.Round(af);
                                grid2["afPrice1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(Math.Round(af).ToString());
                                grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag) + Math.Round(af);
                                grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                                // Writing the percentage back makes later passes on this row take
                                // the direct path, so they reuse this percentage without looking
                                // it up again.
                                grid2["afpercent1", grid2.CurrentCell.RowIndex].Value = percentAf;
                            }
                        }
                        else
                        {
                            // When af1 holds the other text, afpercent1 and afPrice1 are zeroed
                            // and totalPrice3_1 equals totalPrice23_1.
                            grid2["afpercent1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["afPrice1", grid2.CurrentCell.RowIndex].Tag = "0";
                            grid2["afPrice1", grid2.CurrentCell.RowIndex].Value = "0";
                            grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag = grid2["totalPrice23_1", grid2.CurrentCell.RowIndex].Tag;
                            grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                }
                catch
                {
                }

                // When totalPrice3_1 is edited on any row but the first, a missing repairer is
                // copied from the row above, both Tag and text.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3_1")
                {

                    if (grid2.CurrentCell.RowIndex == 0)
                    {

                    }
                    else
                    {
                        if (grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag == null)
                        {
                            grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag = grid2["tamirkar", grid2.CurrentCell.RowIndex - 1].Tag;
                            grid2["tamirkar", grid2.CurrentCell.RowIndex].Value = grid2["tamirkar", grid2.CurrentCell.RowIndex - 1].Value;
                        }
                    }
                }

                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3_1")
                {
                    // A totalPrice3_1 of "0" is replaced by totalPrice1_1, the amount before
                    // takhfif and AF.
                    if (grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Value.ToString() == "0")
                    {
                        grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Tag = grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag;
                        grid2["totalPrice3_1", grid2.CurrentCell.RowIndex].Value = Public.Class1.money(grid2["totalPrice1_1", grid2.CurrentCell.RowIndex].Tag.ToString());
                    }
                }
                // Edits to quantity or unit price also refresh totals through
                // totalPriceGrid1TotalPrice3_1. CalculateTotalPrice then runs on every pass that
                // gets this far without an exception.
                if (grid2.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity1" || grid2.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice1")
                {
                    totalPriceGrid1TotalPrice3_1();
                }
                CalculateTotalPrice();
            }
            catch
            {

            }
        }
    }
}
