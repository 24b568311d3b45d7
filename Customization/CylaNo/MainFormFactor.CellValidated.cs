/*
 * Finishes the edit of a cell in grid1, the form's line-item grid. It turns what the user typed
 * into looked-up codes, numeric Tags and formatted display Values, then recomputes the row's
 * derived prices and totals. Numeric cells keep the raw number without commas in Tag and a
 * CommonHelpers.money string in Value, and later steps read the Tags written by earlier ones, so
 * the order of the blocks matters. Lookups go through MainAction.PublicSelect filtered by
 * PublicVars.fpCode, settingKharidForoosh flags switch features on, and search or price dialogs
 * open modally. Form fields such as dontDoActions, dontDoActionWhenSaving, focusToGrid, firstTime,
 * status and factorType decide which branches run, and the handler ends with CalculateTotalPrice.
 */
namespace Customization.CylaNo
{
    using global::Kharidforoosh;
    using Public;
    using Public.DBManagement;
    using Reports.Cardex;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Runs after grid1 has committed a cell edit. Most steps address the row through
        /// grid1.CurrentCell.RowIndex, and some use e.RowIndex or e.ColumnIndex; both are taken to
        /// point at the cell being validated. Most column-name checks compare lower-cased names,
        /// but the product and depo checks compare the exact name.
        /// </summary>
        private void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // When dontDoActions is set, the handler does nothing at all. Other code can then
            // change grid cells without starting lookups, dialogs or recalculation.
            if (!dontDoActions)
            {
                // The outer try swallows any exception. A failure in one step silently skips every
                // step after it, including the closing CalculateTotalPrice, and the row keeps the
                // totals it had before.
                try
                {
                    // Any validated cell marks the row by writing the string 1 into the edited
                    // column. This happens before any lookup, so the row is marked even when a
                    // later step fails.
                    grid1["edited", grid1.CurrentCell.RowIndex].Value = "1";
                    if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = null;
                    }
                    // This inner try covers only the product and depo resolution. A failed query
                    // or dialog there does not stop the defaulting, pricing and totals that
                    // follow.
                    try
                    {
                        // Product resolution expects a numeric product code in the product cell. A
                        // null, blank or unknown code leads to the product search dialog. A known
                        // code is replaced by the product's name, with its code and pk stored in
                        // other cells.
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                        {
                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value == null)
                            {
                                wichFocus = "product";
                                // Before the search dialog can open, the first validation on a
                                // document whose status is neither new nor edit only clears
                                // firstTime. The bkhadamatcarfix type opens no dialog here. In
                                // other cases the dialog opens only when the form is not saving
                                // and focusToGrid is set.
                                if (firstTime && ((status != "new") && (status != "edit")))
                                {
                                    firstTime = false;
                                }
                                else if (factorType.ToLower() == "bkhadamatcarfix")
                                {
                                }
                                else if (!dontDoActionWhenSaving && focusToGrid)
                                {
                                    // ProductSearch1 is shown modally with the caller name and a
                                    // list holding 1. GetUnit runs only after the dialog has
                                    // closed, so it sees the row as the dialog left it.
                                    new ProductSearch1("CylaNoMainForm", new List<int>
                            {
                                1
                            }).ShowDialog();
                                    GetUnit();
                                }
                            }
                            else if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value.ToString().Trim() == string.Empty)
                            {
                                // A cell holding only whitespace counts as empty. Unlike the null
                                // case, this branch first requires focusToGrid and ignores
                                // firstTime.
                                if (focusToGrid)
                                {
                                    wichFocus = "product";
                                    if (factorType.ToLower() == "bkhadamatcarfix")
                                    {
                                    }
                                    else if (!dontDoActionWhenSaving)
                                    {
                                        new ProductSearch1("CylaNoMainForm", new List<int> { 1 }).ShowDialog();
                                        GetUnit();
                                    }
                                }
                            }
                            else if (CommonHelpers.IsNumber(grid1["product", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                DataTable table7 = new DataTable();
                                // The code is placed into the SQL text exactly as typed. The query
                                // is limited to the current fpCode, and only the first returned
                                // row is used.
                                table7 = MainAction.PublicSelect("select * from products where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value);
                                if (table7.Rows.Count < 1)
                                {
                                    if (focusToGrid)
                                    {
                                        wichFocus = "product";
                                        if (factorType.ToLower() == "bkhadamatcarfix")
                                        {
                                        }
                                        else if (!dontDoActionWhenSaving)
                                        {
                                            new ProductSearch1("CylaNoMainForm", new List<int> { 1 }).ShowDialog();
                                            GetUnit();
                                        }
                                    }
                                }
                                else
                                {
                                    // On a match, the visible cell switches from the code to the
                                    // product name, and kalaCode and the product cell's Tag keep
                                    // the code. kalaPK keeps the primary key, which most later
                                    // queries here use; the PriceTypes and scale lookups use
                                    // product.Tag instead. Example: typing 105 makes the cell show
                                    // the name, while product.Tag and kalaCode hold 105.
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = table7.Rows[0]["name"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaCode"].Value = table7.Rows[0]["code"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = table7.Rows[0]["code"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = table7.Rows[0]["pk"].ToString();
                                    GetUnit();
                                }
                                table7.Dispose();
                            }
                        }
                        // Depot resolution follows the product pattern. A null, empty or unknown
                        // depo code opens DepoSearch1 for the row's kalaPK. A known code is shown
                        // as the code plus the name, with the code in Tag and the depot pk in
                        // anbarPK.
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                        {
                            // For a new document, validating depo also fills the row's af column
                            // from the afCalc setting. With 2, the product's own af flag picks one
                            // of two labels. With 4, af always gets the label that the af step
                            // near the end checks before it computes afPrice. A missing settings
                            // row or any other value leaves af unchanged.
                            if (status == "new")
                            {
                                DataTable table6 = new DataTable();
                                table6 = MainAction.PublicSelect("select afCalc from settingkharidforoosh where fpCode = " + PublicVars.fpCode);
                                if (table6.Rows.Count < 1)
                                {
                                }
                                else if (table6.Rows[0]["afcalc"].ToString() == "2")
                                {
                                    DataTable table5 = new DataTable();
                                    // This needs kalaPK from the product step. A product af value
                                    // of 1 selects the label that turns on the af computation. Any
                                    // other value selects the second label, which the af step
                                    // handles by clearing afPrice.
                                    table5 = MainAction.PublicSelect("select af from products where pk = " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                    if (table5.Rows.Count < 1)
                                    {
                                    }
                                    else if (table5.Rows[0]["af"].ToString() == "1")
                                    {
                                        grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                    }
                                    else
                                    {
                                        grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                    }
                                }
                                else if (table6.Rows[0]["afcalc"].ToString() == "4")
                                {
                                    grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                }
                                table6.Dispose();
                            }
                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value == null)
                            {
                                // kalaPK falls back to 0 when no product has been chosen yet, so
                                // the depot dialog still opens. A non-numeric kalaPK makes
                                // Convert.ToInt64 throw, and the inner catch absorbs it.
                                long kalaPK = 0L;
                                kalaPK = grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null ? 0L : Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                if (!dontDoActionWhenSaving)
                                {
                                    wichFocus = "depo";
                                    new DepoSearch1("CylaNoMainForm", kalaPK).ShowDialog();
                                }
                            }
                            else if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString() == string.Empty)
                            {
                                // This is the same dialog path as the null case. A depot search is
                                // opened for an empty string, an unknown code or a missing
                                // anbarPK, each guarded by dontDoActionWhenSaving.
                                long kalaPK = 0L;
                                kalaPK = grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null ? 0L : Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                if (!dontDoActionWhenSaving)
                                {
                                    wichFocus = "depo";
                                    new DepoSearch1("CylaNoMainForm", kalaPK).ShowDialog();
                                }
                            }
                            else if (CommonHelpers.IsNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString()))
                            {
                                // The typed code is copied into Tag first, and the query reads it
                                // from there. When nothing matches, Tag still holds the typed code
                                // while the search dialog is open.
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value;
                                DataTable table4 = new DataTable();
                                table4 = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag);
                                if (table4.Rows.Count < 1)
                                {
                                    long kalaPK = 0L;
                                    kalaPK = grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null ? 0L : Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                    if (!dontDoActionWhenSaving)
                                    {
                                        wichFocus = "depo";
                                        new DepoSearch1("CylaNoMainForm", kalaPK).ShowDialog();
                                    }
                                }
                                else
                                {
                                    // Example: depot code 3 with name N becomes the visible text 3
                                    // N, Tag 3, and anbarPK holds the depot's pk. The stock checks
                                    // below pass anbarPK to Cardex.
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = table4.Rows[0]["code"].ToString() + " " + table4.Rows[0]["name"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = table4.Rows[0]["code"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = table4.Rows[0]["pk"].ToString();
                                }
                                table4.Dispose();
                            }
                            else if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["ANBARPK"].Value == null)
                            {
                                long kalaPK = 0L;
                                kalaPK = grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null ? 0L : Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                if (!dontDoActionWhenSaving)
                                {
                                    wichFocus = "depo";
                                    new DepoSearch1("CylaNoMainForm", kalaPK).ShowDialog();
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Empty a and b cells get 0 in both Value and Tag. The int 0 prints as 0,
                    // which the pooshSabet and order blocks test before filling these cells.
                    if (grid1["a", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["a", grid1.CurrentCell.RowIndex].Value = 0;
                        grid1["a", grid1.CurrentCell.RowIndex].Tag = 0;
                    }
                    if (grid1["b", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["b", grid1.CurrentCell.RowIndex].Value = 0;
                        grid1["b", grid1.CurrentCell.RowIndex].Tag = 0;
                    }
                    try
                    {
                        // The a and b Tags are refreshed from the display text with the thousands
                        // separators removed, so a Value of 1,250 gives a Tag of 1250. If this
                        // fails, each Tag keeps what it held before.
                        grid1["a", grid1.CurrentCell.RowIndex].Tag = grid1["a", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        grid1["b", grid1.CurrentCell.RowIndex].Tag = grid1["b", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                    }
                    catch
                    {
                    }
                    // The Tag of comboBoxEx2's selected item chooses the pricing mode for the row:
                    // pooshMot, pooshSabet, order or tab, each in its own block below. With any
                    // other Tag none of these blocks runs.
                    if (comboBoxEx2.SelectedItem.Tag.ToString() == "pooshMot")
                    {
                        // pooshMot hands all the work to FindPrice, but only when uniqPrice has no
                        // Value or its Tag converts to less than 1. A null Tag converts to 0,
                        // which counts as missing.
                        if ((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null) || (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1.0))
                        {
                            this.FindPrice();
                        }
                    }
                    try
                    {
                        if (comboBoxEx2.SelectedItem.Tag.ToString() == "pooshSabet")
                        {
                            // pooshSabet prices only a row whose uniqPrice Tag is null or the
                            // string 0. A price already set, including one the user typed, is
                            // kept.
                            if ((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == null) || ((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString() == "0") || (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == string.Empty)))
                            {
                                DataTable table13 = new DataTable();
                                // Only the first cylanoProducts row for the product is read. An
                                // empty result throws into the surrounding catch, and the row is
                                // not priced.
                                table13 = MainAction.PublicSelect("select * from cylanoProducts where productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                // A dimension is filled only while it is still 0: length goes into
                                // a and width into b, so a value the user already entered stays.
                                if (grid1["a", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                                {
                                    grid1["a", grid1.CurrentCell.RowIndex].Tag = table13.Rows[0]["length"];
                                    grid1["a", grid1.CurrentCell.RowIndex].Value = table13.Rows[0]["length"];
                                }
                                if (grid1["b", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                                {
                                    grid1["b", grid1.CurrentCell.RowIndex].Tag = table13.Rows[0]["width"];
                                    grid1["b", grid1.CurrentCell.RowIndex].Value = table13.Rows[0]["width"];
                                }
                                DataTable table14 = new DataTable();
                                // The product row's fabricPriceEuroPK selects a mehler row. Its
                                // price goes to CostCalculator.Benefit30PercentCalc together with
                                // the product's stored width, length, surfaceFactor,
                                // fabrication_m2, iron1 and priceAccessories, not the a and b
                                // cells. The result is rounded to a whole number. With no mehler
                                // row the price becomes 0.
                                table14 = MainAction.PublicSelect("select * from mehler where pk = " + table13.Rows[0]["fabricPriceEuroPK"] + " and fpCode = " + PublicVars.fpCode);
                                if (table14.Rows.Count > 0)
                                {
                                    double mehler = Convert.ToDouble(table14.Rows[0]["price"]);
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(CostCalculator.Benefit30PercentCalc(Convert.ToDouble(table13.Rows[0]["width"]), Convert.ToDouble(table13.Rows[0]["length"]), Convert.ToDouble(table13.Rows[0]["surfaceFactor"]), mehler, Convert.ToDouble(table13.Rows[0]["fabrication_m2"]), Convert.ToDouble(table13.Rows[0]["iron1"]), Convert.ToDouble(table13.Rows[0]["priceAccessories"])));
                                }
                                else
                                {
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = 0;
                                }
                                // Whichever branch ran, the display Value is rebuilt from the Tag
                                // through CommonHelpers.money.
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                table13.Dispose();
                                table14.Dispose();
                            }
                        }
                    }
                    catch
                    { }
                    try
                    {
                        // order mode reads the latest revision: first the highest revisionCode for
                        // the product, then the cylanoProductsOrders row for that revision. Unlike
                        // pooshSabet, this block queries on every validation while the mode is
                        // selected, not only when the price is missing.
                        if (comboBoxEx2.SelectedItem.Tag.ToString() == "order")
                        {
                            DataTable maxRevTable = new DataTable();
                            maxRevTable = MainAction.PublicSelect("select max(revisionCode) as maxCode from cylanoProductsOrders where productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);

                            DataTable table12 = new DataTable();
                            table12 = MainAction.PublicSelect("select * from cylanoProductsOrders where productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and revisionCode = " + maxRevTable.Rows[0]["maxCode"] + " and fpCode = " + PublicVars.fpCode);
                            // As in pooshSabet, a and b are filled from the revision row only
                            // while their Tags are 0.
                            if (grid1["a", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                            {
                                grid1["a", grid1.CurrentCell.RowIndex].Tag = table12.Rows[0]["length"];
                                grid1["a", grid1.CurrentCell.RowIndex].Value = table12.Rows[0]["length"];
                            }
                            if (grid1["b", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                            {
                                grid1["b", grid1.CurrentCell.RowIndex].Tag = table12.Rows[0]["width"];
                                grid1["b", grid1.CurrentCell.RowIndex].Value = table12.Rows[0]["width"];
                            }
                            try
                            {
                                // The price is recomputed when the Tag converts to less than 1. A
                                // Tag that cannot be converted throws, and the catch recomputes
                                // without a test. Either way the row gets the
                                // OrdersTotalTDiscountCalc result for kalaPK, the revision's
                                // length and width, and the revision code.
                                if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1.0 || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == string.Empty)
                                {
                                    // Math.Round gives a whole-number price under the default
                                    // banker's rounding: 1234.5 becomes 1234 and 1235.5 becomes
                                    // 1236.
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(CostCalculator.OrdersTotalTDiscountCalc(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToDouble(table12.Rows[0]["length"]), Convert.ToDouble(table12.Rows[0]["width"]), Convert.ToInt64(maxRevTable.Rows[0]["maxCode"])));
                                }

                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            catch
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(CostCalculator.OrdersTotalTDiscountCalc(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToDouble(table12.Rows[0]["length"]), Convert.ToDouble(table12.Rows[0]["width"]), Convert.ToInt64(maxRevTable.Rows[0]["maxCode"])));
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            table12.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // tab mode follows the order-mode pattern but never fills a or b. It takes
                        // its cost inputs from the first cylanoProductsTab row for the product and
                        // passes thirteen columns to CostCalculator.TabFinalPrice by position, so
                        // their order must match the method's parameters.
                        if (comboBoxEx2.SelectedItem.Tag.ToString() == "tab")
                        {
                            DataTable table11 = new DataTable();
                            table11 = MainAction.PublicSelect("select * from cylanoProductsTab where productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            try
                            {
                                if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1 || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == string.Empty)
                                {
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(CostCalculator.TabFinalPrice(Convert.ToDouble(table11.Rows[0]["height"]), Convert.ToDouble(table11.Rows[0]["width"]), Convert.ToDouble(table11.Rows[0]["kablQuantity"]), Convert.ToDouble(table11.Rows[0]["separi"]), Convert.ToDouble(table11.Rows[0]["soorakhkari"]), Convert.ToDouble(table11.Rows[0]["jooshkari"]), Convert.ToDouble(table11.Rows[0]["etesalat"]), Convert.ToDouble(table11.Rows[0]["peres"]), Convert.ToDouble(table11.Rows[0]["kabl"]), Convert.ToDouble(table11.Rows[0]["anker"]), Convert.ToDouble(table11.Rows[0]["haml"]), Convert.ToDouble(table11.Rows[0]["engineer"]), Convert.ToDouble(table11.Rows[0]["sood"])));
                                }

                                // Both the test path and the catch path end by reformatting the
                                // Value from the Tag.
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            catch
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(CostCalculator.TabFinalPrice(Convert.ToDouble(table11.Rows[0]["height"]), Convert.ToDouble(table11.Rows[0]["width"]), Convert.ToDouble(table11.Rows[0]["kablQuantity"]), Convert.ToDouble(table11.Rows[0]["separi"]), Convert.ToDouble(table11.Rows[0]["soorakhkari"]), Convert.ToDouble(table11.Rows[0]["jooshkari"]), Convert.ToDouble(table11.Rows[0]["etesalat"]), Convert.ToDouble(table11.Rows[0]["peres"]), Convert.ToDouble(table11.Rows[0]["kabl"]), Convert.ToDouble(table11.Rows[0]["anker"]), Convert.ToDouble(table11.Rows[0]["haml"]), Convert.ToDouble(table11.Rows[0]["engineer"]), Convert.ToDouble(table11.Rows[0]["sood"])));
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            table11.Dispose();
                        }
                    }
                    catch (Exception)
                    { }
                    // After a product is chosen, its canSaveZeroPrice flag is copied into the row
                    // as the raw database value. A null kalaPK skips the query.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                    {
                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            DataTable dataTable = new DataTable();
                            dataTable = MainAction.PublicSelect("select canSaveZeroPrice from products where fpcode = " + PublicVars.fpCode + " and pk = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                            if (dataTable.Rows.Count > 0)
                            {
                                grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value = dataTable.Rows[0]["canSaveZeroPrice"];
                            }
                            dataTable.Dispose();
                        }
                    }
                    // The next five checks share one rule for bigunitquantity, littleunitquantity,
                    // uniqPriceHazineh, arzPrice and hazineh. When the validated cell is one of
                    // them and holds a non-empty entry that CommonHelpers.IsNumber rejects, the
                    // entry is reset to the string 0 in both Value and Tag.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        if ((grid1["bigunitquantity", e.RowIndex].Value != null) && (grid1["bigunitquantity", e.RowIndex].Value.ToString() != string.Empty))
                        {
                            if (!CommonHelpers.IsNumber(grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if ((grid1["littleunitquantity", e.RowIndex].Value != null) && (grid1["littleunitquantity", e.RowIndex].Value.ToString() != string.Empty))
                        {
                            if (!CommonHelpers.IsNumber(grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricehazineh")
                    {
                        if ((grid1["uniqPriceHazineh", e.RowIndex].Value != null) && (grid1["uniqPriceHazineh", e.RowIndex].Value.ToString() != string.Empty))
                        {
                            if (!CommonHelpers.IsNumber(grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arzprice")
                    {
                        if ((grid1["arzPrice", e.RowIndex].Value != null) && (grid1["arzPrice", e.RowIndex].Value.ToString() != string.Empty))
                        {
                            if (!CommonHelpers.IsNumber(grid1["arzPrice", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "hazineh")
                    {
                        if ((grid1["hazineh", e.RowIndex].Value != null) && (grid1["hazineh", e.RowIndex].Value.ToString() != string.Empty))
                        {
                            if (!CommonHelpers.IsNumber(grid1["hazineh", grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                grid1["hazineh", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["hazineh", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }
                    }
                    // When the unit price itself is edited, totalPrice1 is recomputed at once from
                    // the uniqPrice and quan Tags and rounded, for example 1500 × 3 = 4500. The
                    // quantity step further down recomputes totalPrice1 on every validation and
                    // overwrites this value when it succeeds.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        try
                        {
                            grid1["totalPrice1", e.RowIndex].Tag = Math.Round((double)(Convert.ToDouble(grid1["uniqPrice", e.RowIndex].Tag) * Convert.ToDouble(grid1["quan", e.RowIndex].Tag)));
                            grid1["totalPrice1", e.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", e.RowIndex].Tag.ToString());
                        }
                        catch
                        {
                        }
                    }
                    // uniqPriceArzi and arzPrice keep their raw number in Tag. A DBNull Value
                    // becomes 0; otherwise the display text is stored with commas removed.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        if (grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value == DBNull.Value)
                        {
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag = 0;
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        else
                        {
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag = grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "arzprice")
                    {
                        if (grid1["arzPrice", grid1.CurrentCell.RowIndex].Value == DBNull.Value)
                        {
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = 0;
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        else
                        {
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        }
                    }
                    // When either currency field changes and both Tags are positive, the unit
                    // price becomes their product. Example: uniqPriceArzi 12.5 and arzPrice 40000
                    // give a uniqPrice of 500000. If either Tag is 0, the unit price stays as it
                    // was.
                    if ((grid1.Columns[e.ColumnIndex].Name.ToLower() == "arzprice") || (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqpricearzi"))
                    {
                        if ((Convert.ToDouble(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag) > 0.0) && (Convert.ToDouble(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag) > 0.0))
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag);
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                    // A row that gets a uniqPriceArzi while its arzPrice is still null takes
                    // arzPrice from the row above. The first row has no row above and stays empty.
                    // This runs after the multiplication above, so the copied rate affects
                    // uniqPrice only on a later validation.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        if ((grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty) && (grid1["arzPrice", grid1.CurrentCell.RowIndex].Value == null))
                        {
                            if (grid1.CurrentCell.RowIndex > 0)
                            {
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag;
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag;
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag.ToString());
                            }
                        }
                    }

                    // For foroosh and bkharid, editing the unit price on a row with a positive
                    // quan and kalaPK can show a warning. This happens when mojoodiLesThanNS is 1
                    // and the product's ns is positive: the stock left after this row is compared
                    // with ns. The row itself is not changed.
                    if ((factorType == "foroosh") || (factorType == "bkharid"))
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if ((Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) > 0.0) && (Convert.ToDouble(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) > 0.0))
                            {
                                DataTable table29 = new DataTable();
                                table29 = MainAction.PublicSelect("select mojoodiLesThanNS from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (table29.Rows.Count < 1)
                                {
                                }
                                else if (table29.Rows[0]["mojoodiLesThanNS"].ToString() == "1")
                                {
                                    DataTable table30 = new DataTable();
                                    table30 = MainAction.PublicSelect("select ns from products where pk = " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                    if (table30.Rows.Count < 1)
                                    { }
                                    else
                                    {
                                        if (Convert.ToDouble(table30.Rows[0]["ns"]) > 0.0)
                                        {
                                            // CardexQuickNoDepo returns the product's balance
                                            // between the two fixed bounds passed as strings, with
                                            // no depot filter. Example: a balance of 20 minus quan
                                            // 15 leaves 5, which shows the message when ns is 5 or
                                            // more.
                                            double quantity = Cardex.CardexQuickNoDepo(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", PublicVars.fpCode);
                                            quantity -= Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);

                                            if (quantity <= Convert.ToDouble(table30.Rows[0]["ns"]))
                                            {
                                                MessageBox.Show("موجودی این کالا به کمتر یا مساوی نقطه سفارش که " + table30.Rows[0]["ns"].ToString() + " است میرسد ، لطفا به سفارش و تهیه این کالا اقدام نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
                                        }
                                    }
                                    table30.Dispose();
                                }
                                table29.Dispose();
                            }
                        }
                    }
                    // The next blocks normalise the validated column when it is bigunitquantity,
                    // littleunitquantity, uniqprice, totalprice1, totalprice2, hazineh or
                    // totalprice3. The Tag takes the text without commas and the Value is rebuilt
                    // with CommonHelpers.money, so typing 25000 and typing 25,000 both give Tag
                    // 25000.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice2")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "hazineh")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = CommonHelpers.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    // Last-price prefill runs when littleunitquantity is entered and the lastPrice
                    // setting is 1. If the unit price is null, 0, empty or NaN, the price from the
                    // latest document for this product and the customer pk in comboBox1.Tag is
                    // copied in. A null price is first set to 0 in both Tag and Value.
                    try
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                            }
                            if ((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0") || ((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null) || (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)) || (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "NaN"))
                            {
                                DataTable table31 = new DataTable();
                                table31 = MainAction.PublicSelect("select lastPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (table31.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToInt16(table31.Rows[0]["lastPrice"]) == 1)
                                {
                                    DataTable table32 = new DataTable();
                                    if ((factorType == "foroosh") || (factorType == "bkharid") || (factorType == "pamani"))
                                    {
                                        // The search is grouped by factorType. foroosh, bkharid
                                        // and pamani search among those three types. kharid,
                                        // bforoosh and damani search among those three plus
                                        // foroosh.
                                        table32 = MainAction.PublicSelect("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani')");
                                    }
                                    if ((factorType == "kharid") || (factorType == "bforoosh") || (factorType == "damani"))
                                    {
                                        table32 = MainAction.PublicSelect("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani')");
                                    }
                                    // Three queries narrow the search to one line: the latest
                                    // date, then the latest time on that date, then the uniqPrice
                                    // of the lines at that date and time. The first row is used
                                    // when several lines match. A DBNull latest date means no
                                    // earlier document exists, and nothing is filled.
                                    if (table32.Rows.Count < 1)
                                    {
                                    }
                                    else if (table32.Rows[0]["date"] != DBNull.Value)
                                    {
                                        DataTable table33 = new DataTable();
                                        if ((factorType == "foroosh") || (factorType == "pishfactorforoosh") || (factorType == "bkharid") || (factorType == "pamani"))
                                        {
                                            table33 = MainAction.PublicSelect("SELECT MAX(FactorHeader.time) AS time  FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk  WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani') AND (FactorHeader.date = '" + table32.Rows[0]["date"] + "')");
                                        }
                                        if ((factorType == "kharid") || (factorType == "bforoosh") || (factorType == "damani"))
                                        {
                                            table33 = MainAction.PublicSelect("SELECT MAX(FactorHeader.time) AS time  FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk  WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani') AND (FactorHeader.date = '" + table32.Rows[0]["date"] + "')");
                                        }
                                        if (table33.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            DataTable table34 = new DataTable();
                                            if ((factorType == "foroosh") || (factorType == "pishfactorforoosh") || (factorType == "bkharid") || (factorType == "pamani"))
                                            {
                                                table34 = MainAction.PublicSelect("SELECT FactorBody.uniqPrice FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani') AND (FactorHeader.date = '" + table32.Rows[0]["date"] + "') AND  (FactorHeader.time = '" + table33.Rows[0]["time"] + "')");
                                            }
                                            if ((factorType == "kharid") || (factorType == "bforoosh") || (factorType == "damani"))
                                            {
                                                table34 = MainAction.PublicSelect("SELECT FactorBody.uniqPrice FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + ") AND (FactorHeader.customerPK = " + comboBox1.Tag + ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani') AND (FactorHeader.date = '" + table32.Rows[0]["date"] + "') AND  (FactorHeader.time = '" + table33.Rows[0]["time"] + "')");
                                            }
                                            if (table34.Rows.Count < 1)
                                            {
                                            }
                                            else
                                            {
                                                // The earlier price is stored as its database text
                                                // in Tag and shown formatted. The quantity step
                                                // below multiplies it into totalPrice1.
                                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = table34.Rows[0]["uniqPrice"].ToString();
                                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                            }
                                        }
                                        table33.Dispose();
                                    }
                                    table32.Dispose();
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // For foroosh, pishfactorforoosh and bkharid, a unit price below 1 opens the
                    // PriceTypes dialog when insertKharidForooshPrice is 1. The dialog opens only
                    // if productToPriceType has rows for the product code in the product cell's
                    // Tag, and it receives that code and a caller name.
                    if ((factorType == "foroosh") || (factorType == "pishfactorforoosh") || (factorType == "bkharid"))
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1.0)
                            {
                                DataTable table35 = new DataTable();
                                table35 = MainAction.PublicSelect("select insertKharidForooshPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (table35.Rows.Count < 1)
                                { }
                                else
                                {

                                    if (Convert.ToInt16(table35.Rows[0]["insertKharidForooshPrice"]) == 1)
                                    {
                                        DataTable priceTypeTable = new DataTable();
                                        priceTypeTable = MainAction.PublicSelect("select * from productToPriceType where fpCode = " + PublicVars.fpCode + " and productCode = " + grid1["product", grid1.CurrentCell.RowIndex].Tag);
                                        if (priceTypeTable.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            new PriceTypes(Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag), "MainFormFactor", 1).ShowDialog();
                                        }
                                        priceTypeTable.Dispose();
                                    }
                                }
                                table35.Dispose();
                            }
                        }
                    }
                    // For the other types, entering littleunitquantity fills in the product's
                    // buyPrice when insertKharidForooshPrice is 1 and the unit price is null,
                    // empty or NaN. The last-price step above turns a null price into the string
                    // 0, which this test does not match.
                    if ((factorType != "foroosh") && (factorType != "bkharid"))
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            if (((grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null) || (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)) || (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "NaN"))
                            {
                                DataTable table36 = new DataTable();
                                table36 = MainAction.PublicSelect("select insertKharidForooshPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (table36.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToInt16(table36.Rows[0]["insertKharidForooshPrice"]) == 1)
                                {
                                    DataTable table37 = new DataTable();
                                    table37 = MainAction.PublicSelect("SELECT buyPrice,salePrice,fpCode from products WHERE PK = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                    if (table37.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = table37.Rows[0]["buyPrice"].ToString();
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                    table37.Dispose();
                                }
                                table36.Dispose();
                            }
                        }
                    }
                    // Entering littleunitquantity also opens the PriceList1 dialog when the
                    // priceList setting equals 1. It passes kalaPK, the customer pk in
                    // comboBox1.Tag, factorType, a caller name and calendar2's date. A DBNull
                    // setting opens nothing.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        DataTable table38 = new DataTable();
                        table38 = MainAction.PublicSelect("select pricelist from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                        if (table38.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            if (table38.Rows[0]["priceList"] != DBNull.Value)
                            {
                                if (Convert.ToInt64(table38.Rows[0]["priceList"]) == 1)
                                {
                                    new PriceList1(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(comboBox1.Tag), factorType, "MainForm", calendar2.GetDate()).ShowDialog();
                                }
                            }
                        }
                        table38.Dispose();
                    }
                    if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    // In the quantity step, quan is the big-unit Tag times the scale's littleScale
                    // plus the little-unit Tag. totalPrice1 is quan times the uniqPrice Tag and is
                    // not rounded. Example: big 2, littleScale 12 and little 3 give quan 27, and
                    // uniqPrice 1000 gives 27000. The form field quantity keeps the same number.
                    try
                    {
                        // With no big-unit Value, the big-unit cell is set to 0 and quan equals
                        // the little-unit Tag alone, with no scale lookup.
                        if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                            quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                            grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        else if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                                {
                                    DataTable table39 = new DataTable();
                                    table39 = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.pk= " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value);
                                    if (table39.Rows.Count > 0)
                                    {
                                        double val = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(table39.Rows[0]["littleScale"]);
                                        val += Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                        quantity = val;
                                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = val * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                    table39.Dispose();
                                }
                            }
                            else if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable table40 = new DataTable();
                                table40 = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value);
                                if (table40.Rows.Count > 0)
                                {
                                    double val = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(table40.Rows[0]["littleScale"]);
                                    quantity = val;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = val * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                table40.Dispose();
                            }
                        }
                        else if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            DataTable table41 = new DataTable();
                            table41 = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + grid1["product", grid1.CurrentCell.RowIndex].Tag);
                            if (table41.Rows.Count > 0)
                            {
                                double val = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(table41.Rows[0]["littleScale"]);
                                val += Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                quantity = val;
                                grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = val * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            table41.Dispose();
                        }
                        else
                        {
                            quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                            grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                    catch
                    {
                    }
                    // For foroosh and bkharid, entering littleunitquantity shows a warning when
                    // the depot stock from Cardex.CardexQuick minus quan is below zero. Example:
                    // stock 4 and quan 6 give −2. The step only warns, and a conversion failure
                    // skips it without a message.
                    try
                    {
                        if ((factorType == "foroosh") || (factorType == "bkharid"))
                        {
                            if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                            {
                                double stock = Cardex.CardexQuick(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", PublicVars.fpCode);
                                if ((stock - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value)) < 0.0)
                                {
                                    MessageBox.Show("موجودی این کالا منفی می شود ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // A second warning for the same types uses the ns table, filtered by product
                    // and depot. When mojoodiLesThanNS is 1 and a row exists, it shows if
                    // CardexQuickWithFPCode stock minus quan is strictly below that quantity. The
                    // product-level check above also warns on equality.
                    if ((factorType == "foroosh") || (factorType == "bkharid"))
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            if (grid1["quan", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                DataTable tableKSetting = new DataTable();
                                tableKSetting = MainAction.PublicSelect("select mojoodiLesThanNS from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (tableKSetting.Rows.Count < 1)
                                { }
                                else
                                {
                                    if (tableKSetting.Rows[0]["mojoodiLesThanNS"].ToString() == "1")
                                    {
                                        DataTable table50 = new DataTable();
                                        table50 = MainAction.PublicSelect("select quantity from ns where productpk = " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value + " and depopk = " + grid1["anbarpk", grid1.CurrentCell.RowIndex].Value + "  and fpCode = " + PublicVars.fpCode);
                                        if (table50.Rows.Count < 1)
                                        {
                                        }
                                        else if ((Cardex.CardexQuickWithFPCode(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), PublicVars.fpCode, PublicVars.publicConString) - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value)) < Convert.ToDouble(table50.Rows[0]["quantity"]))
                                        {
                                            MessageBox.Show("کاربر گرامی ، موجودی کالا از مقدار نقطه سفارش که تعداد " + table50.Rows[0]["quantity"].ToString() + " می باشد ، کمتر شده است؛ لذا نسبت به سفارش و تهیه این کالا اقدام فرمائید ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }
                                        table50.Dispose();
                                    }
                                }
                                tableKSetting.Dispose();
                            }
                        }
                    }
                    // For foroosh and pishfactorforoosh, when priceLesAvg is 1, an edited unit
                    // price is compared with the average kharid uniqPrice for the product, dated
                    // up to calendar2's date. A lower price only shows a message. Example:
                    // purchases at 900 and 1100 average 1000, so 950 warns and 1000 does not.
                    if ((factorType == "foroosh") || (factorType == "pishfactorforoosh"))
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                DataTable table10 = new DataTable();
                                table10 = MainAction.PublicSelect("select priceLesAvg from SettingKharidForoosh where fpCode = " + PublicVars.fpCode);
                                if (table10.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToInt16(table10.Rows[0]["priceLesAvg"]) == 1)
                                {
                                    DataTable table15 = new DataTable();
                                    table15 = MainAction.PublicSelect("select avg(uniqPrice) as average from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk  where factorHeader.fpCode = " + PublicVars.fpCode + " and (factorHeader.factorType = 'kharid') and factorBody.productPK = " + grid1["kalapk", grid1.CurrentCell.RowIndex].Value + " and factorHeader.date <='" + calendar2.GetDate() + "'");
                                    if (table15.Rows.Count < 1)
                                    {
                                    }
                                    else if (table15.Rows[0]["average"] != DBNull.Value)
                                    {
                                        if (Convert.ToDouble(table15.Rows[0]["average"]) > Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag))
                                        {
                                            MessageBox.Show("مبلغ واحد از فی میانگین خرید کمتر است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                    table15.Dispose();
                                }
                                table10.Dispose();
                            }
                        }
                    }
                    // The discount type is set to -1 when its Tag is null. No discount step below
                    // handles -1, so such a discount is neither reformatted nor applied.
                    if (grid1["takhfiftype", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["takhfiftype", e.RowIndex].Tag = "-1";
                        grid1["takhfiftype", e.RowIndex].Value = "-1";
                    }


                    // takhfiftype decides how the discount cell is read. Type 0 forces it to 0.
                    // Type 1 treats it as an amount and formats it once; text that already
                    // contains a comma is taken as formatted and left alone.
                    if (grid1["takhfifPrice", e.RowIndex].Value != null)
                    {
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "0")
                        {
                            grid1["takhfifprice", e.RowIndex].Value = "0";
                            grid1["takhfifprice", e.RowIndex].Tag = "0";
                        }
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "1")
                        {
                            if (!grid1["takhfifprice", e.RowIndex].Value.ToString().Contains(","))
                            {
                                grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value;
                                grid1["takhfifprice", e.RowIndex].Value = CommonHelpers.money(grid1["takhfifprice", e.RowIndex].Tag.ToString());
                            }
                            else
                            {
                            }
                        }
                        // Type 2 treats the entry as a percentage: the number goes into Tag and
                        // the Value shows it followed by a percent sign. On a later validation
                        // that text fails IsNumber, so the Tag from the first pass is kept.
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                        {
                            if (CommonHelpers.IsNumber(grid1["takhfifprice", e.RowIndex].Value.ToString()))
                            {
                                grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value;
                                grid1["takhfifprice", e.RowIndex].Value = grid1["takhfifprice", e.RowIndex].Value + " % ";
                            }
                            else
                            {
                            }
                        }
                        // A percentage above 100 resets the discount to 0 and replaces the percent
                        // text with plain 0. Example: 120 becomes 0, while 100 is kept.
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                        {
                            if (Convert.ToDouble(grid1["takhfifprice", e.RowIndex].Tag) > 100)
                            {
                                grid1["takhfifPrice", e.RowIndex].Tag = "0";
                                grid1["takhfifPrice", e.RowIndex].Value = "0";
                            }
                        }
                    }
                    // totalPrice2 is the line total after discount, taken from the totalPrice1 and
                    // takhfifPrice Tags. Type 1 subtracts the amount; type 2 subtracts that
                    // percentage of totalPrice1. Example: 27000 with type 2 at 10 loses 2700 and
                    // gives 24300, the same as type 1 with 2700. A discount Tag of 0 copies
                    // totalPrice1 across; a null Tag is first set to 0.
                    try
                    {
                        if (grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        if (grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag != null)
                        {
                            if (grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag.ToString() != "0")
                            {
                                double val = 0;

                                if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                                {
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                                {
                                    val = ((Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag)) / 100);
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - val;
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                            }
                            else
                            {
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value;
                            }
                        }
                        else
                        {
                            grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = "0";

                            grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value;
                        }
                    }
                    catch
                    {
                    }







                    // hazineh defaults to 0 because the af branches below add it into totalPrice3.
                    if (grid1["hazineh", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["hazineh", grid1.CurrentCell.RowIndex].Tag = 0;
                        grid1["hazineh", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    // The af step turns totalPrice2 into totalPrice25 and totalPrice3. With af
                    // null, afpercent becomes 0 and totalPrice25 equals totalPrice2. The label
                    // checked next computes afPrice as a percentage of totalPrice2, and any other
                    // label clears afPrice. totalPrice3 is then totalPrice25 plus hazineh,
                    // rounded.
                    if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        try
                        {
                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round((double)(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag)));
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        catch
                        {
                        }
                    }
                    else if (grid1["af", grid1.CurrentCell.RowIndex].Value.ToString() == "محاسبه شود")
                    {
                        // The percentage is the row's afPercent, unless that is null or the string
                        // 0. In those cases it is part1 plus part2 from the first af row for
                        // fpCode, so parts 6 and 3 give 9. The result is stored back into
                        // afpercent, and later validations reuse it without another query.
                        double val = 0.0;
                        if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                            {
                                DataTable table17 = new DataTable();
                                table17 = MainAction.PublicSelect("select * from af where fpCode = " + PublicVars.fpCode);
                                // An af table with no row for the current fpCode throws here, and
                                // the outer catch ends the handler.
                                val = Convert.ToDouble(table17.Rows[0]["part1"]) + Convert.ToDouble(table17.Rows[0]["part2"]);
                                table17.Dispose();
                            }
                            else
                            {
                                val = Convert.ToDouble(grid1["afpercent", grid1.CurrentCell.RowIndex].Value);
                            }
                        }
                        else
                        {
                            DataTable table18 = new DataTable();
                            table18 = MainAction.PublicSelect("select * from af where fpCode = " + PublicVars.fpCode);
                            val = Convert.ToDouble(table18.Rows[0]["part1"]) + Convert.ToDouble(table18.Rows[0]["part2"]);
                            table18.Dispose();
                        }
                        // Example: totalPrice2 24300 at 9 percent gives afPrice 2187 and
                        // totalPrice25 26487. With hazineh 500, totalPrice3 is 26987. Only
                        // totalPrice3 is rounded.
                        if (val >= 0.0)
                        {
                            double mhr = (Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag) * val) / 100.0;
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = mhr;
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(mhr.ToString());
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag) + mhr;
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = val;
                        }
                    }
                    else
                    {
                        grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["afPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag;
                        grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }
                    // If the steps above left totalPrice3 without a Tag, for example after a
                    // swallowed failure in the null-af branch, it gets 0 in both Tag and Value.
                    if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = 0;
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    // When hazineh, afprice or takhfifprice is edited, btUniqPrice is recomputed
                    // as uniqPrice minus the per-unit discount, plus afPrice and hazineh each
                    // divided by quan, rounded. Example: quan 27, uniqPrice 1000, 10 percent off,
                    // afPrice 2187 and hazineh 500 give 1000 − 100 + 81 + 18.52 = 999.52, which
                    // rounds to 1000.
                    if (((grid1.Columns[e.ColumnIndex].Name.ToLower() == "hazineh") || (grid1.Columns[e.ColumnIndex].Name.ToLower() == "afprice")) || (grid1.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice"))
                    {
                        double num = Convert.ToString(grid1["takhfifType", grid1.CurrentCell.RowIndex].Value) == "2" ? (Convert.ToDouble(grid1["UniqPrice", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag)) / 100 : Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag) / Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                        double num2 = Convert.ToDouble(grid1["afPrice", grid1.CurrentCell.RowIndex].Tag) / Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                        double num3 = Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag) / Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                        grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round((double)(((Convert.ToDouble(grid1["UniqPrice", grid1.CurrentCell.RowIndex].Tag) - num) + num2) + num3));
                        grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["btUniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }

                    // When totalprice3 itself is edited, it is rebuilt from totalPrice25 and
                    // hazineh only if totalPrice25's displayed Value does not convert to a
                    // positive number. Otherwise the typed value stands.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        if (Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value) > 0.0)
                        {
                        }
                        else
                        {
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                    // The minimum sale price applies to foroosh and pishfactorforoosh. A new
                    // document reads minForooshPrice from the product when littleunitquantity or
                    // uniqprice is validated. An edited document uses the row's stored
                    // minForooshPrice column, whichever column was validated.
                    if (factorType == "foroosh" || factorType == "pishfactorforoosh")
                    {


                        if (status == "new")
                        {
                            if ((grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity") || (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice"))
                            {
                                DataTable table25 = new DataTable();
                                table25 = MainAction.PublicSelect("select minForooshPrice from products where pk = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                if (table25.Rows.Count < 1)
                                {
                                }
                                else if (Convert.ToDouble(table25.Rows[0]["minForooshPrice"]) > 0.0)
                                {
                                    // A positive minimum above the uniqPrice Tag shows a message.
                                    // Unless CommonHelpers.UserAuthorizedMinForooshPrice allows
                                    // the current user, the price is raised to the minimum.
                                    if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < Convert.ToDouble(table25.Rows[0]["minforooshPrice"]))
                                    {
                                        MessageBox.Show("حداقل قیمت فروش " + table25.Rows[0]["minForooshPrice"].ToString() + " می باشد ");
                                        // When the price is raised, the minimum is also written
                                        // into the row's minForooshPrice column, which the edit
                                        // branch compares against later. CalcTPrice runs after the
                                        // message whether or not the price changed.
                                        if (!CommonHelpers.UserAuthorizedMinForooshPrice(PublicVars.userPK, PublicVars.fpCode))
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = table25.Rows[0]["minForooshPrice"];
                                            grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = table25.Rows[0]["minForooshPrice"];
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                        }
                                        CalcTPrice();
                                    }
                                }
                                table25.Dispose();
                            }
                        }
                        if (status == "edit")
                        {
                            if (Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value) > 0.0)
                            {
                                if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value))
                                {
                                    MessageBox.Show("حداقل قیمت فروش " + grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value.ToString() + " می باشد ");
                                    if (!CommonHelpers.UserAuthorizedMinForooshPrice(PublicVars.userPK, PublicVars.fpCode))
                                    {
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value;
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                }
                            }
                        }
                    }
                    // CalculateTotalPrice runs last, once the row-level values above are settled.
                    // It does not run when an exception has reached the outer catch.
                    CalculateTotalPrice();
                }
                catch
                {
                }
            }
        }
    }
}
