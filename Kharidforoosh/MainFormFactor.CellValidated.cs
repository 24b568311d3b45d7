/*
 * Completes and checks one invoice line in grid1 whenever one of its cells is validated. It loads
 * the settings row for fpCode1 and the line's product and feature rows. It then runs a fixed chain
 * of steps: resolve a typed product or depot code or open a search dialog, normalise typed
 * numbers, fetch or clamp the unit price, derive quan and the totalPrice columns, warn about stock
 * and prices, and call CalculateTotalPrice. Most numeric cells keep a bare number in Tag and a
 * Class1.money display form in Value, and the arithmetic reads the Tags. Which steps run depends
 * on factorType, status and the column left, and later steps read what earlier ones wrote.
 */
using Public;
using Public.DBManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WindowsFormsControlLibrary1;
using Stimulsoft.Report;
namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        #region Events
        /// <summary>
        /// The row is addressed both through e.RowIndex and through grid1.CurrentCell.RowIndex, and
        /// cells are written through grid1.CurrentCell.ColumnIndex while columns are tested through
        /// e.ColumnIndex, so every step assumes the validated cell is also the current cell. Each
        /// dialog opened here with ShowDialog halts the handler until it closes; the steps after it
        /// read the row cells as they are once it has closed.
        /// </summary>
        private void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // The loop normally makes one pass, because the break at its end is reached after both
            // the try and its catch. The only way round again is the continue in the edit-time
            // minimum sale price check, which reruns every step from the top with the raised price
            // so that quan, discount, af and totals are derived from it.
            while (true)
            {
            // Failures in the opening queries and the default fills below land in the catch at the
            // end, which shows the exception message; failures after the dontDoActions test are
            // swallowed by the inner catches instead.
            try
            {
                // GetDepoCount is the one call here made on an instance of Class1; every other
                // Class1 call in this handler goes through the type name.
                Class1 tClass1 = new Class1();

                DataTable tblSetting = new DataTable();
                // Some later reads, such as showDepo, zeroPrice and noPermitMojoodiManfi, index
                // Rows[0] without checking the count. With no settings row for fpCode1 they throw,
                // and the catch around them silently ends that part of the handler. Other steps
                // test Rows.Count first and simply skip their work when the row is missing.
                tblSetting = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + fpCode1);
                // tblProduct and tblFeature start as empty tables so the Rows.Count tests further
                // down hold when the line has no product or no feature yet.
                DataTable tblProduct = new DataTable();
                DataTable tblFeature = new DataTable();
                // The product row is read once, from kalaPK as it stands when the handler starts.
                // A product resolved later in this same pass, by a typed code or a search dialog,
                // is not reloaded, so steps that read tblProduct see the earlier row, or none,
                // until the next validation of the row. kalaPK is taken as the products pk, and
                // like every query in this handler the match is limited to fpCode1.
                if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
                {
                    tblProduct = MainAction.PublicSelect("select * from products where pk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);
                }
                if (grid1["feature", grid1.CurrentCell.RowIndex].Value != null)
                {
                    // The feature is looked up only when the feature cell shows text, and its pk
                    // comes from the cell's Tag, not its Value. A feature row, when found,
                    // supplies the minimum sale price used instead of the product's in both the
                    // price lookup and the new-invoice minimum price check.
                    if (grid1["feature", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty)
                    {
                        tblFeature = MainAction.PublicSelect("select * from ProductFeatures where pk = " + Convert.ToInt64(grid1["feature", grid1.CurrentCell.RowIndex].Tag) + " and fpCode = " + fpCode1);
                    }
                }
                // A row seen for the first time gets edited "0" in Value and Tag. The status step
                // below sets only the Value to "1", so the Tag keeps "0" within this handler, and
                // with dontDoActions set the Value stays "0" too.
                if (grid1["edited", e.RowIndex].Value == null)
                {
                    grid1["edited", e.RowIndex].Value = "0";
                    grid1["edited", e.RowIndex].Tag = "0";
                }
                // productType is defaulted to 0 for both null and empty text; the price type step
                // converts it with Convert.ToInt16, which throws on empty text.
                if (grid1["productType", e.RowIndex].Value == null)
                {
                    grid1["productType", e.RowIndex].Value = 0;
                }
                if (grid1["productType", e.RowIndex].Value.ToString() == string.Empty)
                {
                    grid1["productType", e.RowIndex].Value = 0;
                }
                // With dontDoActions set, only the defaults above run and the three tables are
                // disposed; no lookup, dialog, normalisation, warning or total is touched.
                if (dontDoActions == false)
                {
                    #region set row status

                    // This try runs to just before the disposal lines and has an empty catch: any
                    // exception from here to CalculateTotalPrice stops the remaining steps of the
                    // pass without a message. Several steps carry their own inner try so that a
                    // failure there lets the later steps continue.
                    try
                    {
                        // Any validation of any cell on the row marks it edited, whether or not
                        // the value changed.
                        grid1["edited", grid1.CurrentCell.RowIndex].Value = "1";
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = null;
                        }
                    #endregion
                    #region find product
                    // Product and depot resolution share this try; its empty catch skips on to the
                    // unit step when, for example, a needed table row is missing or a conversion
                    // of a cell fails.
                    try
                    {
                        // The product cell is resolved only when the product column is editable
                        // and is the column just left. Three cases follow: a null cell, a cell of
                        // blanks, and all-numeric text taken as a product code; any other text is
                        // left as typed.
                        if (grid1.Columns["product"].ReadOnly == false)
                        {
                            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                            {

                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value == null)
                                {
                                    // wichFocus is set to "product" before a product search opens;
                                    // the depot branches set it to "depo" in the same way before a
                                    // depot search.
                                    wichFocus = "product";
                                    #region first time
                                    // On the first null validation while status is neither new nor
                                    // edit, the flag is cleared and no search opens; later null
                                    // validations fall through to the search. The blank and
                                    // unknown-code cases below never consult firstTime.
                                    if (firstTime == true && (status != "new" && status != "edit"))
                                    {
                                        firstTime = false;
                                    }
                                    #endregion
                                    else
                                    {
                                        #region focus to grid
                                        // Searches open only while focusToGrid is set, and every
                                        // branch also skips the dialog while
                                        // dontDoActionWhenSaving is set.
                                        if (focusToGrid)
                                        {
                                            // Lines of type bkhadamatcarfix search product type 2
                                            // only; every other factor type searches types 1 and
                                            // 4. This test lowers factorType first, while most
                                            // factorType tests further down compare the text
                                            // exactly, case included.
                                            if (factorType.ToLower() == "bkhadamatcarfix")
                                            {
                                                if (dontDoActionWhenSaving == false)
                                                {
                                                    List<int> productType = new List<int>();
                                                    productType.Add(2);
                                                    ProductSearch1 productSearch1 = new ProductSearch1("bKhadamatCarfix", productType);
                                                    // In this branch customerPK is assigned only when
                                                    // the customer combo has a non-empty Tag; otherwise
                                                    // it is not assigned here at all.
                                                    if (comboBox1.Tag != null)
                                                    {
                                                        if (comboBox1.Tag.ToString() != string.Empty)
                                                        {
                                                            // customerPK and factorDate are set through the type
                                                            // name, so they are static members of ProductSearch1
                                                            // and are assigned on the class before ShowDialog is
                                                            // called.
                                                            ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                        }
                                                    }
                                                    productSearch1.ShowDialog();
                                                }
                                            }
                                            else
                                            {
                                                if (dontDoActionWhenSaving == false)
                                                {
                                                    // Lines whose residHavalehPK1 is 1 or more get no
                                                    // product search here and, further down, no fill
                                                    // from a typed code, so their product cells stay as
                                                    // they are.
                                                    if (residHavalehPK1 < 1)
                                                    {
                                                        List<int> productType = new List<int>();
                                                        productType.Add(1);
                                                        productType.Add(4);
                                                        ProductSearch1 productSearch1 = new ProductSearch1("MainForm", productType);
                                                        // Unlike the service branch, the customer Tag is
                                                        // converted here without checks; Convert.ToInt64
                                                        // returns 0 for a null Tag.
                                                        ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                        // The factor date comes from calendar2.GetDate();
                                                        // useFeatures is set on this instance, not on the
                                                        // class.
                                                        ProductSearch1.factorDate = calendar2.GetDate();
                                                        productSearch1.useFeatures = true;
                                                        productSearch1.ShowDialog();
                                                        // GetUnit is called only in this non-service branch,
                                                        // once the dialog has closed; the service branch
                                                        // opens its search without it.
                                                        GetUnit();
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                                else
                                {
                                    // A cell holding only spaces is handled like a null one,
                                    // except that firstTime is not consulted and wichFocus is set
                                    // only inside the focusToGrid test.
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value.ToString().Trim() == string.Empty)
                                    {
                                        if (focusToGrid)
                                        {
                                            wichFocus = "product";
                                            if (factorType.ToLower() == "bkhadamatcarfix")
                                            {
                                                if (dontDoActionWhenSaving == false)
                                                {
                                                    List<int> productType = new List<int>();
                                                    productType.Add(2);
                                                    ProductSearch1 productSearch1 = new ProductSearch1("bKhadamatCarfix", productType);
                                                    if (comboBox1.Tag != null)
                                                    {
                                                        if (comboBox1.Tag.ToString() != string.Empty)
                                                        {
                                                            ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                        }
                                                    }
                                                    productSearch1.ShowDialog();
                                                }
                                            }
                                            else
                                            {
                                                if (dontDoActionWhenSaving == false)
                                                {
                                                    if (residHavalehPK1 < 1)
                                                    {
                                                        List<int> productType = new List<int>();
                                                        productType.Add(1);
                                                        productType.Add(4);
                                                        ProductSearch1 productSearch1 = new ProductSearch1("MainForm", productType);
                                                        ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                        ProductSearch1.factorDate = calendar2.GetDate();
                                                        productSearch1.useFeatures = true;
                                                        productSearch1.ShowDialog();
                                                        GetUnit();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Only text that passes Class1.IsNumber is taken as a
                                        // product code. Once a code has been resolved the cell
                                        // shows the product name, which normally fails this test,
                                        // so the lookup is not repeated on later validations of
                                        // the row.
                                        if (Class1.IsNumber(grid1["product", grid1.CurrentCell.RowIndex].Value.ToString()) == true)
                                        {
                                            #region chck exist product with 
                                            DataTable tbl = new DataTable();
                                            // The typed code is matched against products.code, not
                                            // pk; the cell Value is converted with Convert.ToInt64
                                            // before it is placed in the query.
                                            tbl = MainAction.PublicSelect("select * from products where fpCode = " + fpCode1 + " and code = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value));
                                            // A code with no product in fpCode1 opens the same
                                            // search as a blank cell, so an unknown code leads
                                            // straight to the lookup dialog.
                                            if (tbl.Rows.Count < 1)
                                            {
                                                #region activate search form
                                                if (focusToGrid)
                                                {
                                                    wichFocus = "product";
                                                    if (factorType.ToLower() == "bkhadamatcarfix")
                                                    {
                                                        if (dontDoActionWhenSaving == false)
                                                        {
                                                            List<int> productType = new List<int>();
                                                            productType.Add(2);
                                                            ProductSearch1 productSearch1 = new ProductSearch1("bKhadamatCarfix", productType);
                                                            if (comboBox1.Tag != null)
                                                            {
                                                                if (comboBox1.Tag.ToString() != string.Empty)
                                                                {
                                                                    ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                                }
                                                            }
                                                            productSearch1.ShowDialog();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (dontDoActionWhenSaving == false)
                                                        {
                                                            if (residHavalehPK1 < 1)
                                                            {
                                                                List<int> productType = new List<int>();
                                                                productType.Add(1);
                                                                productType.Add(4);
                                                                ProductSearch1 productSearch1 = new ProductSearch1("MainForm", productType);
                                                                ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                                                ProductSearch1.factorDate = calendar2.GetDate();
                                                                productSearch1.useFeatures = true;
                                                                productSearch1.ShowDialog();
                                                                GetUnit();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                            else
                                            {
                                                #region fill product info
                                                // A match rewrites the row: product Value becomes
                                                // the name, kalaCode Value and product Tag the code,
                                                // and kalaPK the pk. The product Tag is what the
                                                // scale and price type queries later use as the
                                                // code, and kalaPK is what the stock, visitor and
                                                // share queries use. Example: typing 1024 for a
                                                // product named Bolt shows Bolt, with Tag "1024" and
                                                // kalaPK set to that row's pk.
                                                if (residHavalehPK1 < 1)
                                                {
                                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = tbl.Rows[0]["name"].ToString();
                                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaCode"].Value = tbl.Rows[0]["code"].ToString();
                                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = tbl.Rows[0]["code"].ToString();
                                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = tbl.Rows[0]["pk"].ToString();
                                                    GetUnit();
                                                }
                                                #endregion
                                            }
                                            // tbl is disposed on both the found and the not found
                                            // paths.
                                            tbl.Dispose();
                                            #endregion
                                        }
                                    }
                                }
                            }
                        }

                        #region set depo
                        // Depot handling depends only on the column just left being depo; it runs
                        // after the product step whatever that step did.
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                        {
                            #region show seprate depo
                            // With showDepo "1", a depot search opens only when the line has a
                            // non-empty kalaPK and no anbarPK yet; a line that already has anbarPK
                            // is left alone, whatever the depo cell shows.
                            if (tblSetting.Rows[0]["showDepo"].ToString() == "1")
                            {
                                if (dontDoActionWhenSaving == false)
                                {
                                    if (grid1["anbarPK", grid1.CurrentCell.RowIndex].Value == null)
                                    {
                                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
                                        {
                                            if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty)
                                            {
                                                wichFocus = "depo";
                                                // DepoSearch1 receives the caller name "MainForm"
                                                // and the product pk converted from kalaPK.
                                                DepoSearch1 depoSearch1 = new DepoSearch1("MainForm", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value));
                                                depoSearch1.ShowDialog();
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            else
                            {
                                // The edit-time path runs when the line already has a positive
                                // anbarPK or the product's defualtDepo is "-1"; anything else
                                // takes the new-time path, which assigns a default depot. A null
                                // anbarPK converts to 0, and then tblProduct must hold a row, or
                                // the read throws and the surrounding catch ends the depot step.
                                if (Convert.ToInt64(grid1["anbarPK", grid1.CurrentCell.RowIndex].Value) > 0 || tblProduct.Rows[0]["defualtDepo"].ToString() == "-1")
                                {
                                    #region edit time
                                    #region set depo first
                                    if (grid1.Columns["depo"].ReadOnly == false)
                                    {
                                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                                        {
                                            // With exactly one depot for fpCode1, that depot is
                                            // written whatever was typed: Value becomes the code
                                            // and name joined by a space, Tag the code, and
                                            // anbarPK the pk.
                                            if (tClass1.GetDepoCount(fpCode1) == 1)
                                            {
                                                Int64 firstDepoPK = Class1.GetFirstDepoPK();
                                                string firstDepoCode = Class1.GetDepoCode(firstDepoPK).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = firstDepoCode + " " + Class1.GetDepoName(firstDepoPK).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = firstDepoCode.ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = firstDepoPK.ToString();
                                            }
                                            else
                                            {
                                                // With several depots the typed depo cell decides:
                                                // null or empty opens the search, a numeric code is
                                                // looked up, and other text opens the search only
                                                // while ANBARPK is null.
                                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value == null)
                                                {
                                                    #region null depo
                                                    // productPK1 falls back to 0 when kalaPK is null, so
                                                    // the depot search is still constructed for a line
                                                    // without a product.
                                                    Int64 productPK1 = 0;
                                                    if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                    {
                                                        productPK1 = 0;
                                                    }
                                                    else
                                                    {
                                                        productPK1 = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                    }
                                                    if (dontDoActionWhenSaving == false)
                                                    {
                                                        wichFocus = "depo";
                                                        DepoSearch1 depoSearch1 = new DepoSearch1("MainForm", productPK1);
                                                        depoSearch1.ShowDialog();
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString() == string.Empty)
                                                    {
                                                        #region empty depo
                                                        Int64 productPK2 = 0;
                                                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                        {
                                                            productPK2 = 0;
                                                        }
                                                        else
                                                        {
                                                            productPK2 = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                        }
                                                        if (dontDoActionWhenSaving == false)
                                                        {
                                                            wichFocus = "depo";
                                                            DepoSearch1 depoSearch1 = new DepoSearch1("MainForm", productPK2);
                                                            depoSearch1.ShowDialog();
                                                        }
                                                        #endregion
                                                    }
                                                    else
                                                    {
                                                        // A depo Value already shown as code and name is not
                                                        // numeric, so a resolved depot is not looked up
                                                        // again on later passes; only a bare typed code
                                                        // reaches the query.
                                                        if (Class1.IsNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString()))
                                                        {
                                                            #region chck depo exists
                                                            // The Tag takes the typed code before the query
                                                            // because the query reads the code from the Tag; on
                                                            // a miss the Tag keeps that code while the search
                                                            // opens.
                                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value;
                                                            DataTable tbl2 = new DataTable();
                                                            tbl2 = MainAction.PublicSelect("select * from depo where fpCode = " + fpCode1 + " and code = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag));
                                                            if (tbl2.Rows.Count < 1)
                                                            {
                                                                Int64 productPK3 = 0;
                                                                if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                                {
                                                                    productPK3 = 0;
                                                                }
                                                                else
                                                                {
                                                                    productPK3 = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                                }

                                                                if (dontDoActionWhenSaving == false)
                                                                {
                                                                    wichFocus = "depo";
                                                                    DepoSearch1 depoSearch1 = new DepoSearch1("MainForm", productPK3);
                                                                    depoSearch1.ShowDialog();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // A match rewrites the depo cell to code and name,
                                                                // keeps the code in the Tag and writes the depot pk
                                                                // to anbarPK. Example: typing 3 for a depot named
                                                                // Main gives Value "3 Main" and Tag "3".
                                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = tbl2.Rows[0]["code"].ToString() + " " + tbl2.Rows[0]["name"].ToString();
                                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = tbl2.Rows[0]["code"].ToString();
                                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = tbl2.Rows[0]["pk"].ToString();
                                                            }
                                                            tbl2.Dispose();
                                                            #endregion
                                                        }
                                                        else
                                                        {
                                                            // Non-numeric text with anbarPK already set is kept
                                                            // as it is; with anbarPK null the depot search
                                                            // opens.
                                                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["ANBARPK"].Value == null)
                                                            {
                                                                Int64 productPK3 = 0;
                                                                if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                                {
                                                                    productPK3 = 0;
                                                                }
                                                                else
                                                                {
                                                                    productPK3 = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                                }

                                                                if (dontDoActionWhenSaving == false)
                                                                {
                                                                    wichFocus = "depo";
                                                                    DepoSearch1 depoSearch1 = new DepoSearch1("MainForm", productPK3);
                                                                    depoSearch1.ShowDialog();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    #endregion
                                    #endregion
                                    #endregion
                                }

                                else
                                {
                                    #region new time
                                    #region set depo
                                    // On the new-time path defualtDepo cannot be "-1". With one
                                    // depot, "0" selects the first depot and any other value is
                                    // taken as the pk of the product's own depot. With several
                                    // depots the product's defualtDepo is used as the pk directly,
                                    // with no special case for "0".
                                    if (tClass1.GetDepoCount(fpCode1) == 1)
                                    {
                                        if (tblProduct.Rows[0]["defualtDepo"].ToString() != "-1")
                                        {
                                            if (tblProduct.Rows[0]["defualtDepo"].ToString() == "0")
                                            {
                                                Int64 firstDepoPK = Class1.GetFirstDepoPK();
                                                string firstDepoCode = Class1.GetDepoCode(firstDepoPK).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = firstDepoCode + " " + Class1.GetDepoName(firstDepoPK).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = firstDepoCode.ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = firstDepoPK.ToString();
                                            }
                                            else
                                            {
                                                // Value and Tag are built from Class1.GetDepoCode
                                                // and Class1.GetDepoName for the default depot pk,
                                                // and anbarPK stores that pk as text.
                                                string depoCode = Class1.GetDepoCode(Convert.ToInt64(tblProduct.Rows[0]["defualtDepo"])).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = depoCode + " " + Class1.GetDepoName(Convert.ToInt64(tblProduct.Rows[0]["defualtDepo"])).ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = depoCode.ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = tblProduct.Rows[0]["defualtDepo"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string depoCode = Class1.GetDepoCode(Convert.ToInt64(tblProduct.Rows[0]["defualtDepo"])).ToString();
                                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = depoCode + " " + Class1.GetDepoName(Convert.ToInt64(tblProduct.Rows[0]["defualtDepo"])).ToString();
                                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = depoCode.ToString();
                                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = tblProduct.Rows[0]["defualtDepo"].ToString();
                                    }
                                    #endregion
                                    #endregion
                                }
                            }
                        }


                        #endregion
                    }
                    catch
                    {
                    }
                    #endregion
                    #region fill depo,unit and price
                    #region try find unit and depo
                    // GetUnit is called when the unit cell is null or empty. The empty test has
                    // its own try because the Value can still be null after GetUnit, and ToString
                    // on null throws.
                    if (grid1["unit", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        GetUnit();
                    }
                    try
                    {
                        if (grid1["unit", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                        {
                            GetUnit();
                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    #region set discount
                    // A fixed-amount discount, type "1", larger than the line's totalPrice1 is
                    // reset to 0; for example 1200 on a total of 1000 becomes 0. Percent discounts
                    // are capped at 100 separately further down.
                    if (grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value != null)
                    {
                        if (grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty)
                        {
                            if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                            {
                                if (Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value) > Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value))
                                {
                                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = 0;
                                }
                            }
                        }
                    }
                    #endregion
                    
                    #region set uniqPrice to max price
                    // Without the forooshmaxprice right, the price may not exceed mabnaUniqPrice,
                    // the base that the price lookups store. Without both rights, the two clamps
                    // pin the price to that base. A base that is null, empty or "0" disables both.
                    // Example: a base of 5000 turns a Tag of 5400 into 5000. When the price column
                    // itself is validated, the Tag is first taken from the typed Value; otherwise
                    // both clamps read the Tag as it stands, before the price lookup further down.
                    if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pishfactorforoosh")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice" && grid1["UniqPrice", e.RowIndex].Value != null && Class1.IsNumber(grid1["UniqPrice", e.RowIndex].Value.ToString().Replace(",", "")))
                        {
                            grid1["UniqPrice", e.RowIndex].Tag = grid1["UniqPrice", e.RowIndex].Value.ToString().Replace(",", "");
                        }
                        if (Class1.HasAccessIUD("forooshmaxprice") == false)
                        {
                            if (grid1["mabnaUniqPrice", e.RowIndex].Value != null)
                            {
                                if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != string.Empty)
                                {
                                    if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != "0")
                                    {
                                        // A null Tag reads as 0 here, so it never exceeds the
                                        // base; the minimum clamp below then lifts such a price to
                                        // the base when the user lacks that right.
                                        if (Convert.ToDouble(grid1["UniqPrice", e.RowIndex].Tag) > Convert.ToDouble(grid1["mabnaUniqPrice", e.RowIndex].Value))
                                        {
                                            grid1["UniqPrice", e.RowIndex].Tag = grid1["mabnaUniqPrice", e.RowIndex].Value;
                                            // The Value is rebuilt from the clamped Tag so the
                                            // shown price matches the one the totals are derived
                                            // from.
                                            grid1["UniqPrice", e.RowIndex].Value = Class1.money(grid1["UniqPrice", e.RowIndex].Tag.ToString());
                                        }
                                    }
                                }

                            }

                        }
                    }

                    #endregion
                    #region set uniqPrice to min price
                    // Example: with a base of 5000, a Tag of 4500 becomes 5000 here when the user
                    // lacks the forooshminprice right; a Tag of 5200 is left for the maximum clamp
                    // above.
                    if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pishfactorforoosh")
                    {
                        if (Class1.HasAccessIUD("forooshminprice") == false)
                        {
                            if (grid1["mabnaUniqPrice", e.RowIndex].Value != null)
                            {
                                if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != string.Empty)
                                {
                                    if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != "0")
                                    {
                                        if (Convert.ToDouble(grid1["UniqPrice", e.RowIndex].Tag) < Convert.ToDouble(grid1["mabnaUniqPrice", e.RowIndex].Value))
                                        {
                                            grid1["UniqPrice", e.RowIndex].Tag = grid1["mabnaUniqPrice", e.RowIndex].Value;
                                            grid1["UniqPrice", e.RowIndex].Value = Class1.money(grid1["UniqPrice", e.RowIndex].Tag.ToString());
                                        }
                                    }

                                }

                            }
                        }
                    }

                    #endregion
                    #region set price
                    // For every type except kharid, and only on new invoices, the af cell is set
                    // from settings: afcalc "2" follows the product's af flag, "4" picks the first
                    // of the two labels whatever the product says, and other values leave af as it
                    // is. The af step further down computes a percent only for the first label;
                    // any other non-null text zeroes the af amount.
                    if (factorType != "kharid")
                    {
                        if (status == "new")
                        {
                            if (tblSetting.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                if (tblSetting.Rows[0]["afcalc"].ToString() == "2")
                                {
                                    #region resid havaleh
                                    // With no product row the af cell is not written here, so a
                                    // still-null af later takes the branch that zeroes the af
                                    // percents.
                                    if (tblProduct.Rows.Count < 1)
                                    {

                                    }
                                    else
                                    {
                                        if (tblProduct.Rows[0]["af"].ToString() == "1")
                                        {
                                            grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                        }
                                        else
                                        {
                                            grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                        }
                                    }
                                    #endregion

                                }
                                else if (tblSetting.Rows[0]["afcalc"].ToString() == "4")
                                {
                                    grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                }
                            }

                        }
                    }

                    #endregion
                    #region bkharidforoosh
                    // For bkharid and bforoosh, leaving the depot cell while the price Tag is
                    // below 1 opens BKharidForoosh with the factor type, customer pk, product pk
                    // and invoice date. A null price Tag reads as 0 and so also opens it.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                    {
                        if (factorType == "bkharid" || factorType == "bforoosh")
                        {
                            if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1)
                            {
                                BKharidForoosh b = new BKharidForoosh("MainFormFactor", factorType, Convert.ToInt64(comboBox1.Tag),
                                    Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), calendar2.GetDate());
                                b.ShowDialog();
                                // The dialog is disposed as soon as ShowDialog returns.
                                b.Dispose();
                            }
                        }
                    }
                    #endregion
                    #region disable zero price
                    // canSaveZeroPrice is set when the product cell is left and kalaPK is filled:
                    // the zeroPrice setting "1" allows it for every product, otherwise the
                    // product's own flag is copied as stored. The totalPrice3 step and the
                    // canzerocost step further down read this cell.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                    {
                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            if (tblSetting.Rows[0]["zeroPrice"].ToString() == "1")
                            {
                                grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value = "1";
                            }
                            else
                            {
                                if (tblProduct.Rows.Count > 0)
                                {
                                    grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value = tblProduct.Rows[0]["canSaveZeroPrice"];
                                }
                            }
                        }
                    }
                    #endregion
                    #region unit quantity
                    // Non-numeric text in this quantity cell, and in the cost and rate cells
                    // below, is replaced by "0" in both Value and Tag. IsNumber gets the Value as
                    // it stands, commas included, because this runs before the comma-stripping
                    // step further down.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        if (grid1["bigunitquantity", e.RowIndex].Value != null)
                            if (grid1["bigunitquantity", e.RowIndex].Value.ToString() != string.Empty)
                                if (Class1.IsNumber(grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()) == false)
                                {
                                    grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (grid1["littleunitquantity", e.RowIndex].Value != null)
                            if (grid1["littleunitquantity", e.RowIndex].Value.ToString() != string.Empty)
                                if (Class1.IsNumber(grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()) == false)
                                {
                                    grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                    }
                    #endregion
                    #region control before send to server
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricehazineh")
                    {
                        if (grid1["uniqPriceHazineh", e.RowIndex].Value != null)
                            if (grid1["uniqPriceHazineh", e.RowIndex].Value.ToString() != string.Empty)
                                if (Class1.IsNumber(grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Value.ToString()) == false)
                                {
                                    grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["uniqPriceHazineh", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arzprice")
                    {
                        if (grid1["arzPrice", e.RowIndex].Value != null)
                            if (grid1["arzPrice", e.RowIndex].Value.ToString() != string.Empty)
                                if (Class1.IsNumber(grid1["arzPrice", grid1.CurrentCell.RowIndex].Value.ToString()) == false)
                                {
                                    grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "hazineh")
                    {
                        if (grid1["hazineh", e.RowIndex].Value != null)
                            if (grid1["hazineh", e.RowIndex].Value.ToString() != string.Empty)
                                if (Class1.IsNumber(grid1["hazineh", grid1.CurrentCell.RowIndex].Value.ToString()) == false)
                                {
                                    grid1["hazineh", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["hazineh", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                    }
                    #endregion
                    #region fill quantity for carfix
                    // On service lines, leaving the unit price sets totalPrice1 to the rounded
                    // product of the price and little unit quantity Tags: 2500 and 3 give 7500.
                    // The price Tag is read before the comma-stripping step below copies the typed
                    // Value into it, and the quantity step further down derives totalPrice1 again.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            try
                            {
                                grid1["totalPrice1", e.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["uniqPrice", e.RowIndex].Tag) * Convert.ToDouble(grid1["littleUnitQuantity", e.RowIndex].Tag));
                                grid1["totalPrice1", e.RowIndex].Value = Class1.money(grid1["totalPrice1", e.RowIndex].Tag.ToString());
                            }
                            catch
                            {
                            }
                        }

                    }
                    #endregion
                    #region chk bforoosh
                    // The bforooshmQuantity Tag holds amounts joined by '%', and only parts
                    // passing IsNumber count. Their sum plus the typed Value may not exceed quan.
                    // Example: Tag "2%3", quan 10 and a typed 6 give 11, so the message shows 5,
                    // which is quan minus the Tag sum, and the Value is reset to "0". A null Value
                    // makes ToString throw and ends the pass.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bforooshmquantity")
                        if (grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty)
                        {
                            // Both sums start at 0, so a null or empty Tag counts as nothing and
                            // only the typed Value is tested against quan.
                            double quan = 0;
                            double quanReal = 0;
                            if (grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Tag != null)
                            {
                                if (grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Tag.ToString() != string.Empty)
                                {
                                    string[] b = grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Tag.ToString().Split('%');
                                    for (int t = 0; t < b.Length; t++)
                                    {

                                        if (Class1.IsNumber(b[t]))
                                        {
                                            quan += Convert.ToDouble(b[t]);
                                            quanReal += Convert.ToDouble(b[t]);
                                        }
                                    }
                                }
                            }
                            quan += Convert.ToDouble(grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Value);
                            if (quan > Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value))
                            {
                                System.Windows.Forms.MessageBox.Show("تعداد کل برگشتی بزرگتر از تعداد ثبت شده کالا در این خط شده" + Environment.NewLine
                                    + "تعداد قابل قبول : " + (Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) - quanReal),
                                "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                // Only the Value is reset; the Tag with the earlier amounts is not
                                // changed in this handler.
                                grid1["bforooshmQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                            }
                        }
                    #endregion
                    #region chk 2 column arz
                    // A DBNull foreign unit price becomes 0 in the Tag and "0" in the Value; any
                    // other Value is stored in the Tag without commas.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        if (grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value == System.DBNull.Value)
                        {
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag = 0;
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        else
                        {
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag = grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        }
                    }
                    // The exchange rate cell follows the same rule: DBNull becomes 0, anything
                    // else is stored in the Tag without commas.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "arzprice")
                    {
                        if (grid1["arzPrice", grid1.CurrentCell.RowIndex].Value == System.DBNull.Value)
                        {
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = 0;
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        else
                        {
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        }
                    }
                    // When both the foreign unit price and the rate are positive, the uniqPrice
                    // Tag becomes their rounded product and its Value is rebuilt: 12.5 at a rate
                    // of 42000 gives 525000. Math.Round with no mode rounds halves to the even
                    // neighbour, so 10.5 gives 10.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "arzprice" ||
                        grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        if (Convert.ToDouble(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag) > 0 && Convert.ToDouble(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag));
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }


                    //از سطر بالایی که نرخ ارز دارد کپی می شود
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                    {
                        // With a foreign price typed and a null rate on this row, the rate Tag of
                        // the row above is copied and the Value is rebuilt from it with
                        // Class1.money. The first row has no row above and is left as it is.
                        if (grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty && grid1["arzPrice", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            if (grid1.CurrentCell.RowIndex > 0)
                            {
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag;
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag = grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag;
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["arzPrice", grid1.CurrentCell.RowIndex - 1].Tag.ToString());
                            }
                        }
                    }
                    // On foroosh and bkharid lines, leaving the unit price with positive quan and
                    // kalapk can warn about the order point. With mojoodiLesThanNS "1" and a
                    // product ns above 0, stock from CardexQuickNoDepo, which takes no depot
                    // argument, between the fixed bounds 1300/01/01 and 1450/01/01, minus quan, is
                    // compared with ns. Example: stock 12, quan 5 and ns 7 give 7, which is not
                    // above 7, so the message shows. Nothing is changed.
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) > 0 &&
                                Convert.ToDouble(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) > 0)
                            {
                                #region mojoodiLesThanNS

                                if (tblSetting.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    if (tblSetting.Rows[0]["mojoodiLesThanNS"].ToString() == "1")
                                    {
                                        if (tblProduct.Rows.Count < 1)
                                        {

                                        }
                                        else
                                        {
                                            if (Convert.ToDouble(tblProduct.Rows[0]["ns"]) > 0)
                                            {
                                                double mojoodi1 = Reports.Cardex.Cardex.CardexQuickNoDepo(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", fpCode1);
                                                mojoodi1 = mojoodi1 - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                                                if (mojoodi1 <= Convert.ToDouble(tblProduct.Rows[0]["ns"]))
                                                {
                                                    System.Windows.Forms.MessageBox.Show("موجودی این کالا به کمتر یا مساوی نقطه سفارش که " + tblProduct.Rows[0]["ns"].ToString() + " است میرسد ، لطفا به سفارش و تهیه این کالا اقدام نمائید",
                                                                             "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                             System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    // These blocks copy the Value of the column just left into its Tag without
                    // commas and rebuild the Value with Class1.money. Stripping commas first lets
                    // a Value that already has group commas be read again: "1,250,000" gives the
                    // Tag "1250000".
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    // For factor types other than foroosh, bkharid and pishfactorforoosh this is
                    // where a typed unit price first reaches the Tag in this handler; the steps
                    // above that read the uniqPrice Tag see its earlier content.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice2")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }

                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "hazineh")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                        {
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                            grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                        }
                    }

                    // On foroosh lines, leaving the product cell can warn about a stale price when
                    // lastForooshTime is 1 in both the settings and the product row. d starts as
                    // the days from Class1.GetLastForooshTime. If ProductsMinForooshPriceHistory
                    // has rows for the product, the days since the date in the first row returned
                    // replace d when smaller and not 0. Example: d 40 and history 25 make d 25;
                    // with a threshold of 30 no warning shows.
                    try
                    {
                        if (factorType == "foroosh")
                        {
                            if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "product")
                            {
                                if (tblSetting.Rows.Count > 0)
                                {
                                    if (Convert.ToInt16(tblSetting.Rows[0]["lastForooshTime"]) == 1)
                                    {
                                        if (tblProduct.Rows.Count > 0)
                                        {
                                            if (Convert.ToInt64(tblProduct.Rows[0]["lastForooshTime"]) > 0)
                                            {
                                                //گرفتن آخرین فروش یا ثبت فیمت کالا در روزهای گذشته
                                                Int64 d = Class1.GetLastForooshTime(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Class1.GetCurrentDate(), fpCode1);
                                                //گرفتن آخرین فروش های صفر شده کالا
                                                DataTable tblProductsMinForooshPriceHistory = new DataTable();
                                                Int64 daysFromFirstForoosh = 0;
                                                tblProductsMinForooshPriceHistory = MainAction.PublicSelect("select * from ProductsMinForooshPriceHistory where productPK = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);
                                                if (tblProductsMinForooshPriceHistory.Rows.Count > 0)
                                                {
                                                    // Both Shamsi dates go through
                                                    // Class1.ConvertShamsiDateToMiladiDate before they
                                                    // are subtracted, and Days keeps whole days only.
                                                    // The query has no ordering, so Rows[0] is whichever
                                                    // row it returns first.
                                                    daysFromFirstForoosh = (Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(Class1.GetCurrentDate())) - Convert.ToDateTime(Class1.ConvertShamsiDateToMiladiDate(tblProductsMinForooshPriceHistory.Rows[0]["date"].ToString()))).Days;
                                                }
                                                if (daysFromFirstForoosh != 0)
                                                {
                                                    if (daysFromFirstForoosh < d)
                                                    {
                                                        d = daysFromFirstForoosh;
                                                    }
                                                }
                                                // The warning shows when d exceeds the product's
                                                // lastForooshTime; nothing in the row is changed,
                                                // and any failure in this block is swallowed by its
                                                // own try.
                                                if (d > Convert.ToInt32(tblProduct.Rows[0]["lastForooshTime"]))
                                                {
                                                    System.Windows.Forms.MessageBox.Show("از آخرین فروش یا تغییر قیمت این کالا " + d + " روز گذشته است ", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                             System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                                }
                                                tblProductsMinForooshPriceHistory.Dispose();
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
                    #endregion

                    #region chk price
                    // On foroosh, pishfactorforoosh and bkharid lines, leaving the little unit
                    // quantity fills a price that shows "0", empty or "NaN".
                    // Class1.GetProductForooshPrice gets the product, customer, calendar2 date
                    // joined with its Tag, the factor type, and the feature's minimum price, or 0
                    // without a feature. A non-zero typed price is kept.
                    if (factorType == "foroosh" || factorType == "pishfactorforoosh" || factorType == "bkharid")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            // A null Value is turned into an empty one first so the ToString tests
                            // below are safe, and the empty Value then satisfies them.
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = string.Empty;
                            }
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0" || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "NaN")
                                if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                                {
                                    if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                    {
                                        if (tblFeature.Rows.Count > 0)
                                        {
                                            // minForooshPriceState is a form field passed by ref,
                                            // so it keeps what the last lookup left in it, also
                                            // for later validations of other rows, until another
                                            // lookup runs.
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Class1.GetProductForooshPrice(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(comboBox1.Tag), ref minForooshPriceState, calendar2.GetDate() + " " + calendar2.Tag, factorType, Convert.ToDouble(tblFeature.Rows[0]["minforooshPrice"]));
                                        }
                                        else
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Class1.GetProductForooshPrice(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(comboBox1.Tag), ref minForooshPriceState, calendar2.GetDate() + " " + calendar2.Tag, factorType, 0);
                                        }
                                        // A lookup result of "0" leaves the price cell empty
                                        // rather than showing 0, while the Tag keeps "0".
                                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = string.Empty;
                                        }
                                        else
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                        }
                                        // The fetched price becomes mabnaUniqPrice, the base that
                                        // the maximum and minimum clamps compare against on later
                                        // validations of this row.
                                        grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag;

                                        #region minForooshPriceState
                                        // When the lookup state is set, minForooshPrice takes the
                                        // fetched price in Tag and Value; the edit-time minimum
                                        // check further down compares against this cell's Value.
                                        if (minForooshPriceState == true)
                                        {
                                            grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Tag = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString();
                                            grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString();
                                        }
                                        #endregion
                                    }
                                }
                        }
                    }
                    #endregion

                    // A row without a currency copies currency and rate, Tag and Value, from the
                    // row above when that row has one. On the first row e.RowIndex minus 1 is -1,
                    // the indexer throws, and the empty catch leaves the row unchanged.
                    try
                    {
                        if (grid1["arz",e.RowIndex].Tag == null || grid1["arz", e.RowIndex].Tag.ToString() == string.Empty)
                        {
                            if (grid1["arz", e.RowIndex - 1].Tag != null)
                            {
                                if (grid1["arz", e.RowIndex - 1].Tag.ToString() != string.Empty)
                                {
                                    grid1["arz", e.RowIndex].Tag = grid1["arz", e.RowIndex - 1].Tag;
                                    grid1["arz", e.RowIndex].Value = grid1["arz", e.RowIndex - 1].Value;

                                    grid1["arzPrice", e.RowIndex].Tag = grid1["arzPrice", e.RowIndex - 1].Tag;
                                    grid1["arzPrice", e.RowIndex].Value = grid1["arzPrice", e.RowIndex - 1].Value;
                                }

                            }
                        }
                    }
                    catch
                    {
                    }

                    #region check price
                    // Leaving the unit price on foroosh, pishfactorforoosh or bkharid lines
                    // normalises an unset price: null becomes "0" in both, empty keeps an empty
                    // Value with Tag "0". A Tag below 1 then opens PriceTypes, but only when
                    // insertKharidForooshPrice is 1 and productToPriceType has rows for the code
                    // in the product Tag.
                    if (factorType == "foroosh" || factorType == "pishfactorforoosh" || factorType == "bkharid")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {

                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                            }
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = string.Empty;
                            }
                            if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1)
                            {
                                if (tblSetting.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (Convert.ToInt16(tblSetting.Rows[0]["insertKharidForooshPrice"]) == 1)
                                    {
                                        DataTable tblProductToPriceType = new DataTable();
                                        tblProductToPriceType = MainAction.PublicSelect("select * from productToPriceType where fpCode = " + fpCode1 + " and productCode = " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                        if (tblProductToPriceType.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            // PriceTypes gets the product code, the caller name
                                            // and productType as a 16-bit number, which is why
                                            // productType is defaulted near the top.
                                            PriceTypes k = new PriceTypes(Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag), "MainFormFactor", Convert.ToInt16(grid1["productType", grid1.CurrentCell.RowIndex].Value));
                                            k.ShowDialog();
                                        }
                                        tblProductToPriceType.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // The currency is normalised after the price steps: a null or empty Tag
                    // becomes 0 with an empty Value, and a Tag of 0 then puts the fixed label in
                    // the Value. For example a null Tag ends as Tag 0 with the label shown.
                    if (grid1["arz", e.RowIndex].Tag == null)
                    {
                        grid1["arz", e.RowIndex].Tag = 0;
                        grid1["arz", e.RowIndex].Value = string.Empty;
                    }
                    if (grid1["arz", e.RowIndex].Tag.ToString() == string.Empty)
                    {
                        grid1["arz", e.RowIndex].Tag = 0;
                        grid1["arz", e.RowIndex].Value = string.Empty;
                    }
                    if (grid1["arz", e.RowIndex].Tag.ToString() == "0")
                    {
                        grid1["arz", e.RowIndex].Value = "بدون ارز";
                    }

                    // For types other than foroosh and bkharid, leaving the little unit quantity
                    // with an empty or "NaN" price fills it from the product's buyPrice when
                    // insertKharidForooshPrice is 1 and records it as mabnauniqPrice. A price of
                    // "0" is not replaced here. On pishfactorforoosh lines both this and the sales
                    // branch run, so a lookup above that left the price empty is filled here.
                    if (factorType != "foroosh" && factorType != "bkharid")
                    {
                        #region fill uniqprice with last kharid
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "NaN")
                            {
                                if (tblSetting.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (Convert.ToInt16(tblSetting.Rows[0]["insertKharidForooshPrice"]) == 1)
                                    {
                                        #region
                                        if (tblProduct.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = tblProduct.Rows[0]["buyPrice"].ToString();
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                            grid1["mabnauniqPrice", grid1.CurrentCell.RowIndex].Value = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag;
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    #region price list
                    // With the priceList setting 1, every time the little unit quantity is left
                    // PriceList1 opens for the product, customer, factor type and date; a DBNull
                    // setting skips it. Null kalaPK and customer Tag convert to 0.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (tblSetting.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            if (tblSetting.Rows[0]["priceList"] != System.DBNull.Value)
                            {
                                if (Convert.ToInt64(tblSetting.Rows[0]["priceList"]) == 1)
                                {
                                    PriceList1 p = new PriceList1(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(comboBox1.Tag), factorType,
                                        "MainForm", calendar2.GetDate());
                                    p.ShowDialog();
                                    p.Dispose();
                                }
                            }
                        }
                    }
                    #endregion

                    // A null little unit quantity shows "0"; its Tag is not set here, and a null
                    // Tag reads as 0 in the quantity step below.
                    if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    #region calculate quan

                    try
                    {
                        // Three cases follow: no big unit quantity at all; a little unit Value
                        // other than "0" (compared as text); or little units of "0" or empty,
                        // with or without big units.
                        if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                            // Example: a little unit Tag of 4 and a price Tag of 2500 give quan 4
                            // and totalPrice1 10000. totalPrice1 is not rounded in this step;
                            // totalPrice3 is rounded further down.
                            quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                            grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        else if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value != null && grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            // Only a product Value of exactly one space skips the scale lookup;
                            // any other text, an empty string included, goes on to the query.
                            if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable tblScale = new DataTable();
                                // The scale row joins the product, found by the code in the
                                // product Tag, to productsScale, and only littleScale is used, as
                                // the multiplier for big units.
                                tblScale = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + fpCode1 + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                if (tblScale.Rows.Count > 0)
                                {
                                    // quan is big units times littleScale plus little units.
                                    // Example: 2 big units, a littleScale of 12 and 5 little units
                                    // give 29, and a price Tag of 1000 gives totalPrice1 29000.
                                    // Without a scale row quan and totalPrice1 keep their old
                                    // values. quantity is a form field, so it keeps the last line
                                    // quantity derived here.
                                    double quantity1 = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tblScale.Rows[0]["littleScale"]);
                                    quantity1 = quantity1 + Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                    quantity = quantity1;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = quantity1 * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }

                                tblScale.Dispose();
                            }
                        }
                        else
                        {
                            // The little unit Value is "0" or empty. The scale is used only if big
                            // units were entered; otherwise quan falls back to the little unit Tag.
                            if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                DataTable tblScale = new DataTable();
                                tblScale = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + fpCode1 + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                if (tblScale.Rows.Count > 0)
                                {
                                    double quantity1 = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tblScale.Rows[0]["littleScale"]);
                                    quantity1 = quantity1 + Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                    quantity = quantity1;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = quantity1 * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                tblScale.Dispose();
                            }
                            else
                            {
                                // With no big units the quantity is the little unit Tag alone, and
                                // totalPrice1 is that Tag times the price Tag.
                                quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;

                                grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                    #region carfix comments
                    // On service lines a positive little unit Tag is copied to quan, Value and
                    // Tag, over the quan derived above. The Tag goes through Convert.ToInt64, so
                    // fractional text such as "2.5" throws and ends this pass through the catch
                    // that wraps these steps.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {
                        if (Convert.ToInt64(grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            grid1["quan", grid1.CurrentCell.RowIndex].Tag = grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag;
                            grid1["quan", grid1.CurrentCell.RowIndex].Value = grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag;
                        }
                    }
                    #endregion
                    #region control mojoodi
                    // Negative stock guard on foroosh and bkharid lines when quantity or price is
                    // left and noPermitMojoodiManfi is "1". Stock is CardexQuick for the line's
                    // depot and product plus GetRHProductCount for the same pair. New invoices
                    // count within the fixed bounds; edited ones count up to the invoice date and
                    // add back oldQuantity. A negative result shows a message and zeroes both unit
                    // quantities, Value and Tag.
                    try
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (factorType == "foroosh" || factorType == "bkharid")
                            {
                                if (status == "new")
                                {
                                    if (tblSetting.Rows[0]["noPermitMojoodiManfi"].ToString() == "1")
                                    {
                                        bool message1 = false;
                                        double mojoodi = Reports.Cardex.Cardex.CardexQuick(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", fpCode1)
                                            + GetRHProductCount(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value));
                                        // Example for a new line: stock 3 and quan 5 give -2, so
                                        // the message shows and the unit quantities are zeroed.
                                        // quan and the totals derived above are not recomputed in
                                        // this pass.
                                        mojoodi = mojoodi - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                                        if (mojoodi < 0)
                                        {
                                            message1 = true;
                                            System.Windows.Forms.MessageBox.Show("موجودی این کالا منفی می شود ", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                        }
                                        if (tblSetting.Rows.Count < 1)
                                        {

                                        }
                                        else
                                        {
                                            if (message1 == true)
                                            {
                                                grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                                grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                                                grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                                grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                                            }
                                        }
                                    }
                                }
                                if (status == "edit")
                                {
                                    if (tblSetting.Rows[0]["noPermitMojoodiManfi"].ToString() == "1")
                                    {

                                        bool message1 = false;
                                        double mojoodi = Reports.Cardex.Cardex.CardexQuick(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01", calendar2.GetDate(), fpCode1)
                                            + GetRHProductCount(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value));
                                        // Example for an edited line: stock 3, oldQuantity 5 and
                                        // quan 9 give -1, so the message shows and the quantities
                                        // are zeroed; with quan 8 the result is 0 and the line
                                        // passes.
                                        if (mojoodi + Convert.ToDouble(grid1["oldQuantity", grid1.CurrentCell.RowIndex].Value) - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) < 0)
                                        {
                                            message1 = true;
                                            System.Windows.Forms.MessageBox.Show("موجودی این کالا منفی می شود ", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                        }
                                        if (tblSetting.Rows.Count < 1)
                                        {

                                        }
                                        else
                                        {
                                            if (message1 == true)
                                            {
                                                    grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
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
                    #endregion
                    #region chk almost less product in store
                    // A second order point check, per depot: when the little unit quantity is
                    // left, the ns table's quantity for this product and depot is compared with
                    // CardexQuickWithFPCode stock minus quan. The test is strict: stock 10, quan 4
                    // and ns 7 give 6, below 7, so the message shows; stock 11 gives 7 and passes.
                    // A missing ns row skips the check.
                    if (factorType == "foroosh" || factorType == "bkharid")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                        {
                            if (grid1["quan", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                #region mojoodiLesThanNS

                                if (tblSetting.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    if (tblSetting.Rows[0]["mojoodiLesThanNS"].ToString() == "1")
                                    {

                                        DataTable tblns = new DataTable();
                                        tblns = MainAction.PublicSelect("select quantity from ns where productpk = " + Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value)
                                                                                      + " and depopk = " + Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value)
                                                                                      + "  and fpCode = " + fpCode1);
                                        if (tblns.Rows.Count < 1)
                                        {

                                        }
                                        else
                                        {
                                            // CardexQuickWithFPCode takes the depot, the product,
                                            // fpCode1 and the connection string from PublicVars,
                                            // with no date bounds, unlike the other stock calls
                                            // here.
                                            if ((Reports.Cardex.Cardex.CardexQuickWithFPCode(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), fpCode1, PublicVars.publicConString) - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value)) <
                                                Convert.ToDouble(tblns.Rows[0]["quantity"]))
                                            {
                                                System.Windows.Forms.MessageBox.Show("کاربر گرامی ، موجودی کالا از مقدار نقطه سفارش که تعداد " + tblns.Rows[0]["quantity"].ToString() + " می باشد ، کمتر شده است؛ لذا نسبت به سفارش و تهیه این کالا اقدام فرمائید ", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign);
                                            }
                                        }
                                        tblns.Dispose();
                                    }
                                }
                                #endregion
                            }
                        }

                    }
                    #endregion

                    // On foroosh and pishfactorforoosh lines, leaving the unit price with
                    // priceLesAvg 1 compares the price Tag with the average uniqPrice of kharid
                    // lines for this product dated up to the invoice date. Example: purchases at
                    // 800 and 1000 average 900, so a price of 850 shows a warning; the price
                    // itself is kept.
                    if (factorType == "foroosh" || factorType == "pishfactorforoosh")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                #region قیمت واحد فروش از قیمت میانگین خرید
                                if (tblSetting.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (Convert.ToInt16(tblSetting.Rows[0]["priceLesAvg"]) == 1)
                                    {
                                        DataTable tblAvg = new DataTable();
                                        // factorHeader.date is compared as quoted text with the
                                        // calendar2 date, with single quotes doubled; a null
                                        // average, as when there are no purchase lines, skips the
                                        // check.
                                        tblAvg = MainAction.PublicSelect("select avg(uniqPrice) as average from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk "
                                            + " where factorHeader.fpCode = " + fpCode1 + " and (factorHeader.factorType = 'kharid') and factorBody.productPK = " + Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value)
                                            + " and factorHeader.date <='" + calendar2.GetDate().Replace("'", "''") + "'");
                                        if (tblAvg.Rows.Count < 1)
                                        {
                                        }
                                        else
                                        {
                                            if (tblAvg.Rows[0]["average"] != System.DBNull.Value)
                                            {
                                                if (Convert.ToDouble(tblAvg.Rows[0]["average"]) > Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag))
                                                {
                                                    System.Windows.Forms.MessageBox.Show("مبلغ واحد از فی میانگین خرید کمتر است", "توجه",
                                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                }
                                            }

                                        }
                                        tblAvg.Dispose();
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    // A missing discount type becomes "-1" in Tag and Value; the test reads the
                    // current cell's row while the writes use e.RowIndex.
                    if (grid1["takhfiftype", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["takhfiftype", e.RowIndex].Tag = "-1";
                        grid1["takhfiftype", e.RowIndex].Value = "-1";
                    }

                    // Discount normalisation by type: "0" clears the amount. "1" moves a Value
                    // without commas into the Tag and formats it, while a Value that already has
                    // commas is taken as formatted and left. "2" moves a numeric Value into the
                    // Tag; the " % " then added to the Value makes later passes skip it, so the
                    // suffix is not doubled.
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
                                grid1["takhfifprice", e.RowIndex].Value = Class1.money(grid1["takhfifprice", e.RowIndex].Tag.ToString());
                            }
                            else
                            {
                            }
                        }
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                        {
                            if (Class1.IsNumber(grid1["takhfifprice", e.RowIndex].Value.ToString()) == true)
                            {
                                grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value;
                                // Percent discounts keep the bare number in Tag and show it with a
                                // trailing " % " in Value. The arithmetic below reads only Tag.
                                grid1["takhfifprice", e.RowIndex].Value = grid1["takhfifprice", e.RowIndex].Value + " % ";
                            }
                            else
                            {
                            }
                        }
                        if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                        {
                            // A percent discount above 100 is cleared. This runs after the typed
                            // value reached the Tag and before totalPrice2 is computed below, so
                            // the cleared value counts at once.
                            if (Convert.ToDouble(grid1["takhfifprice", e.RowIndex].Tag) > 100)
                            {
                                grid1["takhfifPrice", e.RowIndex].Tag = "0";
                                grid1["takhfifPrice", e.RowIndex].Value = "0";
                            }
                        }

                    }

                    #region calculate total price
                    // totalPrice2 follows from totalPrice1 and the discount Tag: type "1"
                    // subtracts the amount, type "2" subtracts that percent. Example: totalPrice1
                    // 25000 with 10 percent gives 22500, and with a fixed 3000 it gives 22000. A
                    // discount Tag of "0" copies totalPrice1 Tag and Value, and a null one is
                    // first set to "0".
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
                                // Any other takhfifType, including the "-1" default written
                                // above, leaves totalPrice2 as it was.
                                if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                                {
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                                {
                                    // shekl is the percent discount amount, totalPrice1 times the
                                    // Tag over 100; a Tag of 12.5 on 8000 gives 1000 and a
                                    // totalPrice2 of 7000.
                                    double shekl = (Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag)) / 100;
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - shekl;
                                    grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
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
                    // A null cost Tag becomes 0 so the totalPrice3 sums below can convert it.
                    if (grid1["hazineh", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["hazineh", grid1.CurrentCell.RowIndex].Tag = 0;
                        grid1["hazineh", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    // With no af label, both af part percents and afpercent are zeroed,
                    // totalPrice25 equals totalPrice2, and totalPrice3 is the rounded sum of
                    // totalPrice25 and the cost. Example: 22500 and a cost of 500 give 23000.
                    // afPrice is left as it was in this branch.
                    if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        try
                        {
                            grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = "0";

                            grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Tag = "0";


                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Under the first label the percent comes from the afPercent cell when it
                        // holds something other than "0"; otherwise from the product's afMaliat
                        // plus afAvarez; and when both of those are "0", from part1 plus part2 of
                        // the af row for fpCode1. tblProduct and the af table must each have a
                        // row, or the read throws and ends this pass.
                        if (grid1["af", grid1.CurrentCell.RowIndex].Value.ToString() == "محاسبه شود")
                        {
                            #region get percent
                            double percent;

                            if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                                {
                                    if (tblProduct.Rows[0]["afavarez"].ToString() == "0" && tblProduct.Rows[0]["afMaliat"].ToString() == "0")
                                    {
                                        DataTable tblAfDefualt = new DataTable();
                                        tblAfDefualt = MainAction.PublicSelect("select * from af where fpCode = " + fpCode1);
                                        grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAfDefualt.Rows[0]["part1"]);
                                        grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAfDefualt.Rows[0]["part2"]);
                                        percent = Convert.ToDouble(tblAfDefualt.Rows[0]["part1"]) + Convert.ToDouble(tblAfDefualt.Rows[0]["part2"]);
                                        tblAfDefualt.Dispose();
                                    }
                                    else
                                    {
                                        // Product rates go afMaliat to part 1 and afAvarez to part
                                        // 2, the same slots that part1 and part2 of the default
                                        // row fill.
                                        grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblProduct.Rows[0]["afMaliat"]);
                                        grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblProduct.Rows[0]["afAvarez"]);
                                        percent = Convert.ToDouble(tblProduct.Rows[0]["afMaliat"]) + Convert.ToDouble(tblProduct.Rows[0]["afAvarez"]);
                                    }

                                }
                                else
                                {
                                    // A percent already on the row is reused as is; because the
                                    // calculation below writes the percent back to afpercent,
                                    // later passes reuse it unless it is "0".
                                    percent = Convert.ToDouble(grid1["afpercent", grid1.CurrentCell.RowIndex].Value);
                                }
                            }
                            else
                            {
                                if (tblProduct.Rows[0]["afavarez"].ToString() == "0" && tblProduct.Rows[0]["afMaliat"].ToString() == "0")
                                {
                                    DataTable tblAfDefualt = new DataTable();
                                    tblAfDefualt = MainAction.PublicSelect("select * from af where fpCode = " + fpCode1);
                                    grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAfDefualt.Rows[0]["part1"]);
                                    grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblAfDefualt.Rows[0]["part2"]);
                                    percent = Convert.ToDouble(tblAfDefualt.Rows[0]["part1"]) + Convert.ToDouble(tblAfDefualt.Rows[0]["part2"]);
                                    tblAfDefualt.Dispose();
                                }
                                else
                                {
                                    grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblProduct.Rows[0]["afMaliat"]);
                                    grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(tblProduct.Rows[0]["afAvarez"]);
                                    percent = Convert.ToDouble(tblProduct.Rows[0]["afMaliat"]) + Convert.ToDouble(tblProduct.Rows[0]["afAvarez"]);
                                }
                            }
                            #endregion
                            #region calcute
                            // A zero rate writes a zero afPrice and carries totalPrice2 through
                            // to totalPrice25 and totalPrice3.
                            if (percent >= 0)
                            {
                                // Example: totalPrice2 100000 at 9 percent gives afPrice 9000 and
                                // totalPrice25 109000, and with a cost of 500 totalPrice3 is
                                // 109500. A negative percent skips all of this and leaves the af
                                // cells and totals as they were.
                                double shekl = Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag) * percent / 100;
                                grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = shekl;
                                grid1["afPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(shekl.ToString());
                                grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag) + shekl;
                                grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                                grid1["afpercent", grid1.CurrentCell.RowIndex].Value = percent;
                            }
                            #endregion
                        }
                        else
                        {
                            // Any other af text zeroes afpercent and afPrice and carries
                            // totalPrice2 into totalPrice25 and, with the cost added and the sum
                            // rounded, into totalPrice3.
                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag.ToString());
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }

                    // A totalPrice3 Tag still null after the af step, for example when the null-af
                    // branch threw inside its try, becomes 0.
                    if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = 0;
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    #endregion

                    #region chk last sale with reports
                    // On foroosh lines, leaving a unit price other than "0" with
                    // forooshPercentLastKharid 1 checks the margin. The last purchase price,
                    // element 0 of Class1.GetPriceLastKharid, plus the product's percent of it,
                    // must not exceed the price Tag. Example: 1000 at 20 percent gives 1200, so a
                    // price of 1150 shows the message and 1200 does not. Only a message is shown.
                    if (factorType == "foroosh")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (tblSetting.Rows.Count > 0)
                            {
                                if (Convert.ToInt64(tblSetting.Rows[0]["forooshPercentLastKharid"]) == 1)
                                {
                                    if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag != string.Empty)
                                    {
                                        if (calendar2.GetDate() != string.Empty)
                                        {
                                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                            {
                                                double uniqPriceLastKharid = Convert.ToDouble(Class1.GetPriceLastKharid(
                                                   Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), calendar2.GetDate())[0]);

                                                double akharinKharidPlusPercent = Convert.ToDouble(tblProduct.Rows[0]["forooshPercentLastKharid"]) *
                                                    uniqPriceLastKharid / 100;
                                                if (akharinKharidPlusPercent + uniqPriceLastKharid > Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag))
                                                {
                                                    System.Windows.Forms.MessageBox.Show("سود مبلغ فروشی که وارد کرده اید نسبت به آخرین خرید کمتر از " + tblProduct.Rows[0]["forooshPercentLastKharid"].ToString() + " درصد است");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region recalc Profit
                    // Changes to the cost, af amount or discount call CalCBTUniqPrice; the
                    // edit-time minimum price check below calls it too.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "hazineh" ||
                        grid1.Columns[e.ColumnIndex].Name.ToLower() == "afprice" ||
                        grid1.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        CalCBTUniqPrice();
                    }
                    #endregion

                    // A totalPrice3 typed by hand stands when totalPrice25's Value is above 0.
                    // Otherwise, when canSaveZeroPrice is "0", totalPrice3 is derived again from
                    // totalPrice25 plus the cost; when it is not, only a null or empty Tag is
                    // replaced by "0".
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        if (Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Value) > 0)
                        {
                            #region do nothing
                            #endregion
                        }
                        else
                        {
                            if (grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                            {
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice25", grid1.CurrentCell.RowIndex].Tag) + Convert.ToDouble(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag));
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            else
                            {
                                if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag == null || grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag == string.Empty)
                                {
                                    grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = "0";
                                    grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = "0";
                                }
                            }

                        }

                    }
                    #region chk most bigger price with max price
                    // Minimum sale price enforcement for foroosh and pishfactorforoosh, gated by
                    // minForooshPriceState as the last price lookup left it. New invoices check on
                    // quantity or price changes when the product's minimum is above 0, against the
                    // feature's minimum or the product's. Edited invoices check on every
                    // validation against the row's minForooshPrice cell.
                    if (minForooshPriceState == true)
                    {
                        if (factorType == "foroosh" || factorType == "pishfactorforoosh")
                        {
                            if (status == "new")
                            {
                                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                                {
                                    if (tblProduct.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        if (Convert.ToDouble(tblProduct.Rows[0]["minForooshPrice"]) > 0)
                                        {
                                            try
                                            {
                                                // A null or empty Tag becomes "0" so the comparison
                                                // can convert it; a price of 0 is then below any
                                                // positive minimum.
                                                if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == null)
                                                {
                                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                                }
                                                if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString() == "")
                                                {
                                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                                }
                                                double min1 = 0;
                                                if (tblFeature.Rows.Count > 0)
                                                {
                                                    min1 = Convert.ToDouble(tblFeature.Rows[0]["minForooshPrice"]);
                                                }
                                                else
                                                {
                                                    min1 = Convert.ToDouble(tblProduct.Rows[0]["minForooshPrice"]);
                                                }
                                                // Example: a minimum of 5000 and a typed 4500 show
                                                // the message. A user without the right from
                                                // Class1.UserAuthorizedMinForooshPrice gets 5000
                                                // written to the price, minForooshPrice and
                                                // mabnaUniqPrice; an authorized user keeps 4500, but
                                                // a price of 0 is still raised to 5000.
                                                if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < min1)
                                                {
                                                    System.Windows.Forms.MessageBox.Show("حداقل قیمت فروش " + min1.ToString() + " می باشد ");
                                                    if (Class1.UserAuthorizedMinForooshPrice(PublicVars.userPK, fpCode1) == false)
                                                    {
                                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = min1;
                                                        grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = min1;
                                                        grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = min1;
                                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                                    }
                                                    else
                                                    {
                                                        if (Convert.ToInt64(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) == 0)
                                                        {
                                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = min1;
                                                            grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = min1;
                                                            grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = min1;
                                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                                        }
                                                    }
                                                    // CalcTPrice runs after any price found below the
                                                    // minimum, whether it was raised or not.
                                                    CalcTPrice();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }

                                }
                            }
                            if (status == "edit")
                            {
                                // CalCBTUniqPrice runs first on every edit-time pass, before the
                                // comparison, whatever column was left.
                                CalCBTUniqPrice();
                                if (Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value) > 0)
                                {
                                    if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                                    {
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                                    }
                                    if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString() == "")
                                    {
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                    }
                                    // Example: a minForooshPrice of 5000 and a price Tag of 4500
                                    // show the message; an unauthorized user gets 5000 in the
                                    // price Tag, mabnauniqPrice and the price Value, and an
                                    // authorized user keeps 4500.
                                    if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value))
                                    {
                                        System.Windows.Forms.MessageBox.Show("حداقل قیمت فروش " + grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value.ToString() + " می باشد ");
                                        if (Class1.UserAuthorizedMinForooshPrice(PublicVars.userPK, fpCode1) == false)
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value;
                                            grid1["mabnauniqPrice", grid1.CurrentCell.RowIndex].Value = grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value;
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                            // continue restarts the handler from the top with the
                                            // raised price, so every step, including quan,
                                            // discount, af and totals, runs again on it. On that
                                            // pass the price equals minForooshPrice and this
                                            // branch is not taken again unless an earlier step
                                            // changes the price.
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // After quantity or price changes, a null price Value that still has a Tag is
                    // shown again from the Tag through Class1.money.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag != null)
                            {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }

                        }
                    }
                    #region chk user formanande or karshenase
                    // user, sherkatPercent and tamirkarPercent get "0" in Tag and Value when their
                    // Value is null or empty; the service step below tests these Tags for "0".
                    if (grid1["user", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["user", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["user", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["user", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                    {
                        grid1["user", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["user", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                    {
                        grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                    {
                        grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    #endregion
                    #region carfix
                    // On service lines, leaving the user or product cell loads the shares from the
                    // product row, sahmSherkat into SherkatPercent and sahmPeymankar into
                    // tamirkarPercent, but only while both share Tags are still "0", so shares
                    // typed by hand are kept.
                    if (factorType.ToLower() == "bkhadamatcarfix")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "user" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "product")
                        {
                            if (grid1["sherkatPercent", grid1.CurrentCell.RowIndex].Tag.ToString() == "0" && grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                            {
                                DataTable tblCarfixPercentHaqlaLaborat = new DataTable();
                                tblCarfixPercentHaqlaLaborat = MainAction.PublicSelect("select sahmPeymankar,sahmSherkat from products where pk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);
                                if (tblCarfixPercentHaqlaLaborat.Rows.Count > 0)
                                {
                                    grid1["SherkatPercent", grid1.CurrentCell.RowIndex].Tag = tblCarfixPercentHaqlaLaborat.Rows[0]["sahmSherkat"];
                                    grid1["SherkatPercent", grid1.CurrentCell.RowIndex].Value = tblCarfixPercentHaqlaLaborat.Rows[0]["sahmSherkat"];
                                    grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Tag = tblCarfixPercentHaqlaLaborat.Rows[0]["sahmPeymankar"];
                                    grid1["tamirkarPercent", grid1.CurrentCell.RowIndex].Value = tblCarfixPercentHaqlaLaborat.Rows[0]["sahmPeymankar"];
                                }
                                tblCarfixPercentHaqlaLaborat.Dispose();
                            }
                        }


                        // Leaving the user cell with a user Tag of "0" opens TamirkarList in
                        // bkhadamatcarfixuser mode and disposes it when it closes; a user already
                        // chosen is not asked for again.
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "user")
                        {
                            if (grid1["user", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                            {
                                if (Convert.ToInt64(grid1["user", grid1.CurrentCell.RowIndex].Tag) > 0)
                                {
                                    CarFix.TamirkarList j = new CarFix.TamirkarList("bkhadamatcarfixuser", false, Convert.ToInt64(grid1["user", grid1.CurrentCell.RowIndex].Tag));
                                    j.ShowDialog();
                                    j.Dispose();
                                }
                                else
                                {
                                    CarFix.TamirkarList j = new CarFix.TamirkarList("bkhadamatcarfixuser", false, 0);
                                    j.ShowDialog();
                                    j.Dispose();
                                }
                            }
                        }
                    }
                    #endregion
                    #region canzerocost
                    // canSaveZeroPrice defaults to "0". With "1", a null or empty price becomes
                    // "0" in Value and Tag, so such lines carry an explicit zero price.
                    if (grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value = "0";
                    }
                    if (grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                    {
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                    #endregion
                    #region visitor
                    // Visitor assignment on new foroosh invoices when the unit price is left, the
                    // visitor cell is empty and the line has a product. With visitorType "one",
                    // several visitors rows for the product open VisitorsList, exactly one fills
                    // the cell, and none leaves it empty. With "many", the cell is filled from the
                    // first row.
                    if (grid1["visitor", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["visitor", grid1.CurrentCell.RowIndex].Value = string.Empty;
                    }
                    try
                    {
                        if (status == "new")
                        {
                            if (factorType == "foroosh")
                            {
                                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                                {
                                    if (grid1["visitor", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                                    {
                                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value.ToString() != string.Empty)
                                        {
                                            if (tblProduct.Rows[0]["visitorType"].ToString() != string.Empty)
                                            {
                                                if (tblProduct.Rows[0]["visitorType"].ToString() == "one")
                                                {

                                                    DataTable tblVisitor = new DataTable();
                                                    tblVisitor = MainAction.PublicSelect("select * from visitors where productPk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);
                                                    if (tblVisitor.Rows.Count > 1)
                                                    {
                                                        DataTable tblUserCode = new DataTable();
                                                        tblUserCode.Columns.Add("visitorPK", typeof(Int64));
                                                        for (int t = 0; t < tblVisitor.Rows.Count; t++)
                                                        {
                                                            DataRow r = tblUserCode.NewRow();
                                                            r["visitorPK"] = Convert.ToInt64(tblVisitor.Rows[t]["userPK"]);
                                                            tblUserCode.Rows.Add(r);
                                                        }
                                                        // VisitorsList gets a one-column table of visitorPK
                                                        // values built from userPK of each visitors row,
                                                        // plus the caller name.
                                                        VisitorsList visitorList = new VisitorsList(tblUserCode, "MainFormFactor");
                                                        visitorList.ShowDialog();
                                                        visitorList.Dispose();
                                                        tblUserCode.Dispose();
                                                    }
                                                    else if (tblVisitor.Rows.Count == 1)
                                                    {
                                                        // The visitor Tag packs userPK, visitorCalcType,
                                                        // visitorPriceType and visitorPrice joined by '-',
                                                        // for example "12-1-2-500", and the Value shows the
                                                        // name from Class1.GetUserName.
                                                        grid1["visitor", grid1.CurrentCell.RowIndex].Tag = tblVisitor.Rows[0]["userPK"].ToString()
                                                        + "-" + tblVisitor.Rows[0]["visitorCalcType"].ToString() + "-" + tblVisitor.Rows[0]["visitorPriceType"].ToString() +
                                                           "-" + tblVisitor.Rows[0]["visitorPrice"].ToString();
                                                        grid1["visitor", grid1.CurrentCell.RowIndex].Value = Class1.GetUserName(Convert.ToInt64(tblVisitor.Rows[0]["userPK"]));
                                                    }
                                                    tblVisitor.Dispose();
                                                }
                                                if (tblProduct.Rows[0]["visitorType"].ToString() == "many")
                                                {
                                                    string tag1 = string.Empty;
                                                    string value1 = string.Empty;
                                                    string useControl1 = string.Empty;
                                                    DataTable tblvisitor = new DataTable();
                                                    tblvisitor = MainAction.PublicSelect("select * from visitors where productPk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);


                                                    if (tblvisitor.Rows.Count > 1)
                                                    {
                                                        tag1 = "%";
                                                        useControl1 = "%";
                                                        for (int t = 0; t < tblvisitor.Rows.Count; t++)
                                                        {
                                                            tag1 = tag1 + tblvisitor.Rows[t]["userPK"].ToString() + "-" + tblvisitor.Rows[t]["visitorCalcType"].ToString() + "-" + tblvisitor.Rows[t]["visitorPriceType"].ToString() +
                                                           "-" + tblvisitor.Rows[t]["visitorPrice"].ToString() + "%";
                                                            value1 = value1 + Class1.GetUserName(Convert.ToInt64(tblvisitor.Rows[t]["userPK"])) + "-";
                                                        }
                                                    }

                                                    // With no visitors row for the product, Rows[0]
                                                    // throws and the catch below leaves the visitor
                                                    // empty.
                                                    grid1["visitor", grid1.CurrentCell.RowIndex].Tag = tblvisitor.Rows[0]["userPK"].ToString() + "-" +
                                                        tblvisitor.Rows[0]["visitorCalcType"].ToString() + "-" + tblvisitor.Rows[0]["visitorPriceType"].ToString() +
                                                           "-" + tblvisitor.Rows[0]["visitorPrice"].ToString();
                                                    grid1["visitor", grid1.CurrentCell.RowIndex].Value = Class1.GetUserName(Convert.ToInt64(tblvisitor.Rows[0]["userPK"]));

                                                    tblvisitor.Dispose();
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
                    // A null visitor Tag becomes an empty string, so the Tag is never null after
                    // this step.
                    if (grid1["visitor", grid1.CurrentCell.RowIndex].Tag == null)
                    {
                        grid1["visitor", grid1.CurrentCell.RowIndex].Tag = string.Empty;
                    }
                    #endregion
                    #region chk tahvil to color
                    // The tahvil cell colours the whole row: true gives a yellow background and
                    // false a white one. Convert.ToBoolean returns false for a null Value.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "tahvil")
                    {
                        if (Convert.ToBoolean(grid1["tahvil", grid1.CurrentCell.RowIndex].Value))
                        {
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }
                    }
                    #endregion
                    #region calculate price
                    // CalculateTotalPrice runs last, once every cell of the row has been settled,
                    // and is skipped when any earlier step throws outside its own try.
                    CalculateTotalPrice();
                    #endregion
                    }
                    catch
                    {
                    }
                }
                // The three tables are disposed on both the dontDoActions path and the normal one;
                // an exception in the opening queries or defaults skips these lines and goes to
                // the catch below.
                tblSetting.Dispose();
                tblProduct.Dispose();
                tblFeature.Dispose();
            }
            catch (Exception ev)
            {
                // Only the exception message is shown, without a title; the loop then ends at the
                // break.
                System.Windows.Forms.MessageBox.Show(ev.Message);
            }
            // Ends the loop after a single pass; only the continue in the edit-time minimum price
            // check goes round again.
            break;
            }
        }
        #endregion
    }
}
