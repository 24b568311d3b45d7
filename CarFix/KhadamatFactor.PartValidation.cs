/*
 * Recomputes one row of grid1 after a cell in it is validated. It marks the row edited, turns a
 * typed product or depot code into its record, applies settings-driven defaults, price limits and
 * warnings, and then chains quantity, discount and af amounts into totalPrice1, totalPrice2,
 * totalPrice23 and totalPrice3 before calling CalculateTotalPrice. Numeric cells keep their raw
 * number in Tag and their display text in Value, and most of the arithmetic reads the Tag. The
 * settings row and the product row are queried at the start and shared by the later steps. Several
 * steps open modal dialogs or write form fields such as wichFocus, quantity and
 * minForooshPriceState, and the last of these gates a later step of this same handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Telerik.WinControls;
using Telerik.WinControls.UI;


using System.Data.SqlClient;
using System.Globalization;
using Telerik.WinControls.Data;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// Every section runs on each validation, whatever column was edited. Most sections first
        /// test the column name, some against CurrentCell and some against e.ColumnIndex. A few run
        /// for any column: the price caps, the quantity totals, the discount totals and the af
        /// totals. Inner try blocks isolate single sections. Anything they do not catch reaches the
        /// outer catch, which ends the handler.
        /// </summary>
        private void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {

         


            // Loads the settings row for the current fpCode. Later sections read its first row for
            // switches such as afcalc, zeroPrice, mojoodiLesThanNS, insertKharidForooshPrice and
            // priceList. Most of them check Rows.Count first. The zeroPrice and
            // noPermitMojoodiManfi sections index Rows[0] directly, so they throw when the table
            // is empty.
            DataTable table_Setting=new DataTable ();
            table_Setting=Public.DBManagement.MainAction.PublicSelect("select * from settingkharidforoosh where fpCode = " + Public.PublicVars.fpCode);
            DataTable kala_table=new DataTable();
            // The product row is loaded using the kalaPK the row had when the handler began.
            // If the product cell is resolved further down, kala_table is loaded again in the
            // zero-price step.
            kala_table=Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + SqlNumber(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) +" and fpCode = " + Public.PublicVars.fpCode );
            try
            {

                // This is the first step inside the try, so the row is marked edited even when a
                // later step throws and the outer catch ends the handler.
                grid1["edited", grid1.CurrentCell.RowIndex].Value = "1";
                DataTable dt = new DataTable();
   
                if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                {
                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = null;
                }

                // Product, brand and depot resolution share this one try. An exception in the
                // product step also skips brand and depot, while every section after the catch
                // still runs.
                try
                {

                    
                    #region name

                    // Product resolution happens only while the product column is editable and the
                    // current cell is in it.
                    if (grid1.Columns["product"].ReadOnly == false)
                    {

                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                        {
                            // A null product cell opens the product search. The exception is the
                            // first pass on a form whose status is neither "new" nor "edit": that
                            // pass only clears firstTime, so no search pops up then.
                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value == null)
                            {
                                wichFocus = "product";
                                if (firstTime == true && (status != "new" && status != "edit"))
                                {
                                    firstTime = false;      
                                }
                                else
                                {
                                    // The search opens only when focusToGrid is true and
                                    // dontShowAnyBox is false. Either flag alone suppresses it,
                                    // and the cell is then left null.
                                    if (focusToGrid == true)
                                    {
                                        if (dontShowAnyBox == false)
                                        {
                                            List<int> lst1 = new List<int>();
                                            lst1.Add(1);
                                            // The search is modal. GetUnit runs only after the
                                            // dialog closes, whatever was chosen in it, so the
                                            // handler resumes with the row as the dialog left it.
                                            Public.ProductSearch1 p = new Public.ProductSearch1("KhadamatFactor", lst1);
                                            p.ShowDialog();
                                            GetUnit();
                                        }
                                    }

                                }

                            }
                            else
                            {
                                // Empty or blank text is treated like a null cell, with two
                                // differences: there is no firstTime exception, and wichFocus is
                                // set only when focusToGrid is true.
                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value.ToString().Trim() == string.Empty)
                                {
                                    if (focusToGrid == true)
                                    {
                                        wichFocus = "product";
                                        if (dontShowAnyBox == false)
                                        {


                                            List<int> lst1 = new List<int>();
                                            lst1.Add(1);
                                            Public.ProductSearch1 p = new Public.ProductSearch1("KhadamatFactor", lst1);
                                            p.ShowDialog();
                                            GetUnit();
                                        }
                                    }


                                }
                                else
                                {
                                    // Text that IsNumber accepts is taken as a product code. Any
                                    // other text falls through with no change, including a product
                                    // name this step wrote back earlier, if IsNumber rejects it.
                                    if (Public.Class1.IsNumber(grid1["product", grid1.CurrentCell.RowIndex].Value.ToString()))
                                    {
                                        DataTable dataSource1 = new DataTable();
                                        // The lookup is by code, not pk. Example: typing 125 finds
                                        // the product whose code is 125; its name goes to the cell
                                        // Value, "125" to the cell Tag and its pk to kalaPK.
                                        dataSource1 = Public.DBManagement.MainAction.PublicSelect("select * from products where fpCode = " + Public.PublicVars.fpCode + " and code = "
                                            + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value));
                                        // An unknown code opens the search dialog. The cell is not
                                        // cleared.
                                        if (dataSource1.Rows.Count < 1)
                                        {

                                            if (focusToGrid == true)
                                            {
                                                wichFocus = "product";
                                                if (dontShowAnyBox == false)
                                                {
                                                    List<int> lst1 = new List<int>();
                                                    lst1.Add(1);
                                                    Public.ProductSearch1 p = new Public.ProductSearch1("KhadamatFactor", lst1);
                                                    p.ShowDialog();
                                                    GetUnit();
                                                }
                                            }

                                        }
                                        else
                                        {
                                            DataTable bdt = new DataTable();
                                            // The brand name is also filled here, not only in the
                                            // brand section below. If the product has no brand row
                                            // for this fpCode, brand1 keeps whatever it already
                                            // held.
                                            bdt = Public.DBManagement.MainAction.PublicSelect("select brand.Name from products inner join brand on products.brandPK = brand.pk where products.pk = "
                                                + SqlNumber(dataSource1.Rows[0]["pk"])+ " and brand.fpCode = " + Public.PublicVars.fpCode);
                                            if (bdt.Rows.Count < 1)
                                            {
                                           
                                            }
                                            else
                                            {

                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["brand1"].Value = bdt.Rows[0]["name"].ToString();
                                            }

                                            // The Value is overwritten with the name, so the code
                                            // survives only in Tag. Later queries (scale, price
                                            // types) read the product Tag as the code, and kalaPK
                                            // holds the pk used by the stock and price queries.
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = dataSource1.Rows[0]["name"].ToString();
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = dataSource1.Rows[0]["code"].ToString();
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = dataSource1.Rows[0]["pk"].ToString();
                                            GetUnit();
                                        }
                                    }
                                    else
                                    {

                                    }

                                }


                            }
                        }
                    }

                    #endregion

                    #region brand


                    // While brand1 is visible, the brand is refreshed from the row's kalaPK on
                    // every validation, whichever column was edited.
                    if (grid1.Columns["brand1"].Visible == true)
                    {
                        // kalaPK is read from e.RowIndex, while brand1 is written into the current
                        // cell's row.
                        if (grid1["kalaPK", e.RowIndex].Value != null)
                        {
                            if (grid1["kalaPK", e.RowIndex].Value.ToString() != string.Empty)
                            {
                                DataTable bdt = new DataTable();
                                bdt = Public.DBManagement.MainAction.PublicSelect("select brand.Name from products inner join brand on products.brandPK = brand.pk where products.pk = "
                                    + SqlNumber(grid1["kalaPK", e.RowIndex].Value)+ " and brand.fpCode = " + Public.PublicVars.fpCode);
                                if (bdt.Rows.Count < 1)
                                {

                                }
                                else
                                {

                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["brand1"].Value = bdt.Rows[0]["name"].ToString();
                                }
                            }
                        }
                    }


                    #endregion

                    #region depo
                    // Depot handling and the af defaults below run only when the current cell is
                    // in the depo column.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                    {
                        // A null or empty mostarname Tag becomes "0". Nothing else in this handler
                        // reads that Tag.
                        if (grid1["mostarname", grid1.CurrentCell.RowIndex].Tag == null)
                        {
                            grid1["mostarname", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                        if (grid1["mostarname", grid1.CurrentCell.RowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["mostarname", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                        // For a new row, af follows the afcalc setting. With "2" it comes from the
                        // product's af flag: "1" gives the text محاسبه شود and anything else gives
                        // محاسبه نشود. With "4" it is always محاسبه شود. Any other afcalc value
                        // leaves af unchanged. Only the exact text محاسبه شود makes the af section
                        // compute an amount.
                        if (status == "new")
                        {
                            if (table_Setting.Rows.Count < 1)
                            {

                            }
                            else
                            {

                                if (table_Setting.Rows[0]["afcalc"].ToString() == "2")
                                {
                                    if (kala_table.Rows.Count < 1)
                                    {

                                    }
                                    else
                                    {
                                        if (kala_table.Rows[0]["af"].ToString() == "1")
                                        {
                                            grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                        }
                                        else
                                        {
                                            grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                        }
                                    }
                                }
                                else if (table_Setting.Rows[0]["afcalc"].ToString() == "4")
                                {
                                    grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                }
                            }
                        }
                        // In edit mode the same rules apply, but only while af is null, so an af
                        // text already in the row is kept.
                        if (status == "edit")
                        {
                            if (table_Setting.Rows.Count < 1)
                            {

                            }
                            else
                            {

                                if (table_Setting.Rows[0]["afcalc"].ToString() == "2")
                                {
                                    if (kala_table.Rows.Count < 1)
                                    {

                                    }
                                    else
                                    {
                                        if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                                        {
                                            if (kala_table.Rows[0]["af"].ToString() == "1")
                                            {
                                                grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                            }
                                            else
                                            {
                                                grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه نشود";
                                            }
                                        }
                                    }
                                }
                                else if (table_Setting.Rows[0]["afcalc"].ToString() == "4")
                                {
                                    if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                                    {
                                        grid1["af", grid1.CurrentCell.RowIndex].Value = "محاسبه شود";
                                    }
                                }
                            }

                        }
                        // Manual depot entry applies when the row already has an anbarPK above 0
                        // or the product's defualtDepo is "-1". Otherwise the product's default
                        // depot is filled in. Convert.ToInt64 turns a null anbarPK into 0. Because
                        // || short-circuits, kala_table is indexed only when anbarPK is not above
                        // 0; with no product row that index throws and the shared catch ends the
                        // depot step.
                        if (Convert.ToInt64(grid1["anbarPK", grid1.CurrentCell.RowIndex].Value) > 0 || kala_table.Rows[0]["defualtDepo"].ToString() =="-1" )
                        {
                            if (grid1.Columns["depo"].ReadOnly == false)
                            {
                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value == null)
                                {


                                    // The product pk handed to DepoSearch1 is 0 when kalaPK is
                                    // null. The same fallback is repeated in each branch that
                                    // opens the depot search.
                                    long code = 0;
                                    if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                    {
                                        code = 0;
                                    }
                                    else
                                    {
                                        code = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                    }
                                    wichFocus = "depo";
                                    if (dontShowAnyBox == false)
                                    {
                                        // As with the product search, the depot dialog is modal,
                                        // and it is skipped when dontShowAnyBox is true.
                                        Public.DepoSearch1 p = new Public.DepoSearch1("KhadamatFactor", code);
                                        p.ShowDialog();
                                    }
                                }
                                else
                                {
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString() == string.Empty)
                                    {
                                        long code = 0;
                                        if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                        {
                                            code = 0;
                                        }
                                        else
                                        {
                                            code = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                        }
                                        wichFocus = "depo";
                                        if (dontShowAnyBox == false)
                                        {
                                            Public.DepoSearch1 p = new Public.DepoSearch1("KhadamatFactor", code);
                                            p.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        // A numeric entry is a depot code. It is copied to Tag
                                        // before the query, so the typed code is still held if the
                                        // lookup fails and the search opens.
                                        if (Public.Class1.IsNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value.ToString()))
                                        {
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value;
                                            DataTable dataSource1 = new DataTable();
                                            dataSource1 = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode + " and code = "
                                                + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag));
                                            if (dataSource1.Rows.Count < 1)
                                            {
                                                long code = 0;
                                                if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                {
                                                    code = 0;
                                                }
                                                else
                                                {
                                                    code = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                }
                                                wichFocus = "depo";
                                                if (dontShowAnyBox == false)
                                                {
                                                    Public.DepoSearch1 p = new Public.DepoSearch1("KhadamatFactor", code);
                                                    p.ShowDialog();
                                                }


                                            }
                                            else
                                            {

                                                // On a match, Value gets the depot name, Tag its
                                                // code and anbarPK its pk. Example: typing 3 for an
                                                // existing depot leaves its name in Value, "3" in
                                                // Tag and its pk in anbarPK.
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = dataSource1.Rows[0]["name"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = dataSource1.Rows[0]["code"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = dataSource1.Rows[0]["pk"].ToString();
                                            }

                                        }
                                        else
                                        {
                                            // Non-numeric text is kept as long as anbarPK holds a
                                            // value. The search opens again only when anbarPK is
                                            // null, which in this branch means the product's
                                            // defualtDepo is "-1".
                                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["ANBARPK"].Value == null)
                                            {
                                                long code = 0;
                                                if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                                                {
                                                    code = 0;
                                                }
                                                else
                                                {
                                                    code = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                                                }
                                                wichFocus = "depo";
                                                if (dontShowAnyBox == false)
                                                {
                                                    Public.DepoSearch1 p = new Public.DepoSearch1("KhadamatFactor", code);
                                                    p.ShowDialog();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when anbarPK is 0 or null and defualtDepo is not "-1".
                            // Example: with defualtDepo 7, the cell shows depot 7's code and name
                            // joined by a space, Tag holds the code and anbarPK becomes "7".
                            if (kala_table.Rows[0]["defualtDepo"].ToString() != "-1")
                            {
                                string depoCode = Public.Class1.GetDepoCode(Convert.ToInt64(kala_table.Rows[0]["defualtDepo"]));
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = depoCode + " " + Public.Class1.GetDepoName(Convert.ToInt64(kala_table.Rows[0]["defualtDepo"]));
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = depoCode;
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = kala_table.Rows[0]["defualtDepo"].ToString();
                            }
                        }
                    }
                    #endregion
                }
                catch
                {

                }


                #region zeroPrice
                // Runs only for the product column, after the product step, so the product row is
                // re-read with whatever pk that step has just written to kalaPK.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
                {
                    if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
                    {
                        kala_table = Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + SqlNumber(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
                       // When the settings zeroPrice is "1", the row may save a zero price.
                       // Otherwise canSaveZeroPrice is copied from the product, and with no
                       // product row it keeps its earlier value. table_Setting.Rows[0] is read
                       // with no count check, so an empty settings table throws here and the outer
                       // catch ends the handler.
                       if(table_Setting.Rows[0]["zeroPrice"].ToString()=="1")
                        {
                            grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value="1";
                        }
                        else
                        {
                            if(kala_table.Rows.Count > 0)
                            {
                                grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value = kala_table.Rows[0]["canSaveZeroPrice"];
                            }
                        }
                    }
                }
                #endregion 

                // Non-numeric quantity text becomes "0" in both Value and Tag before the
                // formatting step below reads it. Null or empty text is left for the later steps
                // to handle.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity")
                {
                    if (grid1["bigunitquantity", e.RowIndex].Value != null && grid1["bigunitquantity", e.RowIndex].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()))
                        {
                            grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() =="littleunitquantity" )
                {
                    if (grid1["littleunitquantity", e.RowIndex].Value != null && grid1["littleunitquantity", e.RowIndex].Value.ToString() !=string.Empty)
                    if (!Public.Class1.IsNumber(grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value.ToString()))
                    {
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                    }
                }
                // For each numeric column, the validated cell's Tag becomes its text with commas
                // removed, and its Value becomes Public.Class1.money of that Tag. Re-validating
                // formatted text therefore yields the same Tag. Example: "1,500" gives Tag "1500".
                // These blocks test e.ColumnIndex but address the cell through
                // CurrentCell.ColumnIndex.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() =="bigunitquantity")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {



                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());

                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }

                // The price cell gets the same treatment. The caps, margins and totals below read
                // its Tag, not its display text.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());
                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());

                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice2")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {



                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());

                    }
                }
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                {
                    if (grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value != null)
                    {
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag = grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "");
                        grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Value = Public.Class1.money(grid1[grid1.CurrentCell.ColumnIndex, e.RowIndex].Tag.ToString());

                    }
                }

                // The first price seen for a row becomes its base price, mabnaUniqPrice, stored
                // raw in both Tag and Value. This step does not replace a base that is already
                // set. The price fetch, the salePrice fallback and the minimum-price guard further
                // down do overwrite it.
                if (grid1["mabnaUniqPrice", e.RowIndex].Value == null)
                {
                    if (grid1["UniqPrice", e.RowIndex].Value != null)
                    {
                        grid1["mabnaUniqPrice", e.RowIndex].Tag = grid1["UniqPrice", e.RowIndex].Tag;
                        grid1["mabnaUniqPrice", e.RowIndex].Value = grid1["mabnaUniqPrice", e.RowIndex].Tag;
                    }

                
                }

                // Without forooshmaxprice access, the price cannot rise above a non-zero base.
                // Example: base 1000 and typed "1,200" give Tag 1200, which is above 1000, so Tag
                // becomes 1000 and Value is reformatted. This check runs on every validation,
                // whatever column changed.
                if (Public.Class1.HasAccessIUD("forooshmaxprice") == false)
                {
                    if (grid1["mabnaUniqPrice", e.RowIndex].Value != null)
                    {
                        if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != string.Empty)
                        {
                            if (grid1["mabnaUniqPrice", e.RowIndex].Value.ToString() != "0")
                            {
                                if (Convert.ToDouble(grid1["UniqPrice", e.RowIndex].Tag) > Convert.ToDouble(grid1["mabnaUniqPrice", e.RowIndex].Value))
                                {
                                    grid1["UniqPrice", e.RowIndex].Tag = grid1["mabnaUniqPrice", e.RowIndex].Value;
                                    grid1["UniqPrice", e.RowIndex].Value = Public.Class1.money(grid1["UniqPrice", e.RowIndex].Tag.ToString());
                                }
                            }
                        }
                    }
                }


                // Without forooshminprice access, the price cannot fall below a non-zero base. A
                // user lacking both accesses has the price pinned to the base. A null price Tag
                // reads as 0 and is raised to the base.
                if (Public.Class1.HasAccessIUD("forooshminprice") == false)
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
                                    grid1["UniqPrice", e.RowIndex].Value = Public.Class1.money(grid1["UniqPrice", e.RowIndex].Tag.ToString());
                                }
                            }
                        }
                    }
                }

                #region inventoryLesThanNS
                // Product-level stock warning, triggered by a price edit. Example:
                // CardexQuickNoDepo returns 12, quan is 5 and the product's ns is 8; 12 − 5 = 7 is
                // at most 8, so the message is shown. The warning changes nothing in the row.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() =="uniqprice" )
                {
                    if (Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) > 0 &&
                        Convert.ToDouble(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) > 0)
                    {
                        if (table_Setting.Rows.Count < 1)
                        {
                        }
                        else   
                        {
                            if (table_Setting.Rows[0]["mojoodiLesThanNS"].ToString() =="1")
                            {
                                if (kala_table.Rows.Count < 1)
                                {
                                }
                                else
                                {
                                    if (Convert.ToDouble(kala_table.Rows[0]["ns"]) > 0)
                                    {

                                        // This call takes the product and a fixed date span, with
                                        // no depot argument, unlike the depot-level check further
                                        // down.
                                        double total = Reports.Cardex.Cardex.CardexQuickNoDepo(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode);

                                        total -= Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value);
                                        if (total <= Convert.ToDouble(kala_table.Rows[0]["ns"]))
                                        {
                                            MessageBox.Show("موجودی این کالا به کمتر یا مساوی نقطه سفارش که " + kala_table.Rows[0]["ns"].ToString() + " است میرسد ، لطفا به سفارش و تهیه این کالا اقدام نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }


                                    }
                                }
                            }
                
                        }
                    }
                }
                #endregion
                // For these factor types, entering a small-unit quantity on a row with no usable
                // price (null, "0", empty or "NaN") fetches the sale price from
                // GetProductForooshPrice. The call uses the selected comboBox1 entry and
                // calendar2.GetDate() joined by a space to calendar2.Tag. This block has no inner
                // try.
                if (factorType == "foroosh" || factorType == "pishfactorforooshcarfix" || factorType == "bkharid" || factorType== "carfix" )
                {
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        // A null price is first set to "0" so the checks below can call ToString
                        // on it. This also makes the row count as having a missing price.
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0" || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null
                            || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty||
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString()== "NaN")
                        {
                            // No price is fetched without a product: kalapk must be set and must
                            // not be "0".
                            if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                {
                                    // GetProductForooshPrice is called twice with the same
                                    // arguments, once for the price Tag and once for
                                    // mabnaUniqPrice, so the base is reset together with the
                                    // price. minForooshPriceState is passed by ref. It is a form
                                    // field, and the minimum-price section near the end acts only
                                    // while it is true.
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = Public.Class1.GetProductForooshPrice(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), combo1PK[comboBox1.SelectedIndex], ref minForooshPriceState, calendar2.GetDate() + " " + calendar2.Tag, "foroosh",0);
                                    grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.GetProductForooshPrice(Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), combo1PK[comboBox1.SelectedIndex], ref minForooshPriceState, calendar2.GetDate() + " " + calendar2.Tag, "foroosh",0);
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    // When the state is true, the fetched price is also stored as
                                    // the row's minForooshPrice, which the edit-mode minimum check
                                    // near the end compares against.
                                    if (minForooshPriceState == true)
                                    {
                                        grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Tag = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString();
                                        grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString(); ;
                                    }

                                   


                                }
                            }
                        }

                    }
                }
                try
                {
                   

                    // Fallback price from the product's salePrice when insertKharidForooshPrice is
                    // 1. Unlike the block above, a price of "0" is not treated as missing here.
                    // For the factor types above, a null price has just been set to "0", so this
                    // fallback does not fire for them unless the price text is empty or "NaN".
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value == null || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString()==string.Empty
                            || grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString()== "NaN")
                        {
                            if (table_Setting.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                // Convert.ToInt16 on a DBNull setting throws, and the catch then
                                // skips the fallback.
                                if (Convert.ToInt16(table_Setting.Rows[0]["insertKharidForooshPrice"]) == 1)
                                {
                                    if (kala_table.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {

                                        
                                        // salePrice goes raw into the price Tag and into
                                        // mabnauniqPrice, and formatted into the price Value.
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = kala_table.Rows[0]["salePrice"].ToString();
                                        grid1["mabnauniqPrice", grid1.CurrentCell.RowIndex].Value = kala_table.Rows[0]["salePrice"].ToString();
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                #region write setting

                try
                {
                    if (factorType == "foroosh" || factorType == "bkharid" || factorType == "carfix")
                {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1)
                            {
                                if (table_Setting.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    if (Convert.ToInt16(table_Setting.Rows[0]["insertKharidForooshPrice"]) == 1)
                                    {
                                        DataTable ptypetableNew = new DataTable();
                                        // The product code is read from the product Tag, which the
                                        // product step sets to the code.
                                        ptypetableNew = Public.DBManagement.MainAction.PublicSelect("select * from productToPriceType where fpCode = " + Public.PublicVars.fpCode + " and productCode = " + SqlNumber(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                        if (ptypetableNew.Rows.Count < 1)
                                        {
                                            
                                        }
                                        else
                                        {
                                            Kharidforoosh.PriceTypes price_type = new Kharidforoosh.PriceTypes(Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag), "KhadamatFactor", 1);
                                            price_type.ShowDialog();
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

                try
                {
                    // Entering a small-unit quantity opens the modal PriceList1 dialog when the
                    // settings priceList is 1. The product pk, comboBox1 selection, factorType and
                    // calendar2 date are passed to it. A DBNull setting is checked first, since
                    // Convert.ToInt64 throws on DBNull.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {

                      
                        if (table_Setting.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            if (table_Setting.Rows[0]["priceList"] != DBNull.Value)
                            {
                                if (Convert.ToInt64(table_Setting.Rows[0]["priceList"]) == 1)
                                {
                                    Public.PriceList1 p = new Public.PriceList1(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), combo1PK[comboBox1.SelectedIndex], factorType, "KhadamatFactor", calendar2.GetDate());
                                    p.ShowDialog();
                                }
                            }
                        }



                    }
                }
                catch
                {
                }
                // Computes quan and totalPrice1 on every validation. If bigunitQuantity is null
                // (it is set to "0") or reads "0", quan is the small-unit Tag. If big is non-zero
                // and small is non-zero, quan = big × littleScale + small. If big is non-zero and
                // small is null or "0", quan = big × littleScale. totalPrice1 = quan × price Tag
                // in every case. Example: big 2, littleScale 12, small 5 and price 100 give quan
                // 29 and totalPrice1 2900.
                try
                {
                    if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                        // quantity is a form field, so it keeps the last computed amount after the
                        // handler returns.
                        quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }
                    else
                    {

                        // The zero test reads the big-unit display Value, while the multiplication
                        // reads its Tag.
                        if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value != null && grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                            {
                                // littleScale is looked up by the product code in the product Tag.
                                // A product Value of a single space skips the lookup. When the
                                // scale join finds no row, quan and totalPrice1 keep their earlier
                                // values.
                                if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                                {

                                    DataTable tableScale = new DataTable();
                                    tableScale = Public.DBManagement.MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + Public.PublicVars.fpCode + " and products.code= " + SqlNumber(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                    if (tableScale.Rows.Count > 0)
                                    {
                                        double m;
                                        m = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tableScale.Rows[0]["littleScale"]);
                                        m += Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                        quantity = m;
                                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = m * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                }
                            }
                            else
                            {
                                if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                                {
                                    DataTable tableScale = new DataTable();
                                    tableScale = Public.DBManagement.MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + Public.PublicVars.fpCode + " and products.code= " + SqlNumber(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                    if (tableScale.Rows.Count > 0)
                                    {
                                        double m;
                                        m = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tableScale.Rows[0]["littleScale"]);
                                        quantity = m;
                                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = m * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                    }
                                }
                            }


                        }
                        else
                        {
                            // When bigunitQuantity is "0", quan is the small-unit Tag alone, with
                            // no scale lookup.
                            quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                            grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                            grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());

                        }


                    }
                }
                catch
                {
                }
                #endregion 
              

                #region insertwarning

                // Depot-level stock warning for foroosh and bkharid. It uses the same
                // mojoodiLesThanNS switch as the product-level warning but fires on a small-unit
                // quantity edit, reads the ns table row for this product and depot, and compares
                // with a strict <. Example: stock 10 from CardexQuickWithFPCode, quan 4 and ns
                // quantity 8 give 6 < 8, so the message shows. With no ns row it stays silent.
                try
                {
                    if (factorType == "foroosh" || factorType == "bkharid")
                   {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() =="littleunitquantity")
                        {
                            if (grid1["quan", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                  if (table_Setting.Rows.Count < 1)
                                {

                                  }
                                 else
                                  {
                                    if (table_Setting.Rows[0]["mojoodiLesThanNS"].ToString() =="1")
                                    {
                                        DataTable ta= new DataTable();
                                        // Both ids pass through SqlNumber. A row without a depot
                                        // gives depopk = NULL, which under standard NULL
                                        // comparison matches no ns row, so no warning appears.
                                        ta = Public.DBManagement.MainAction.PublicSelect("select quantity from ns where productpk = " + SqlNumber(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and depopk = " + 
                                            SqlNumber(grid1["anbarpk",grid1.CurrentCell.RowIndex].Value) +"  and fpCode = " + Public.PublicVars.fpCode);
                                        if(ta.Rows.Count<1)
                                        {
                                        }
                                        else
                                        {

                                            if (Reports.Cardex.Cardex.CardexQuickWithFPCode(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value), Public.PublicVars.fpCode, Public.PublicVars.publicConString) - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) < Convert.ToDouble(ta.Rows[0]["quantity"]))
                                            {
                                                MessageBox.Show("کاربر گرامی ، موجودی کالا از مقدار نقطه سفارش که تعداد " + ta.Rows[0]["quantity"].ToString() + " می باشد ، کمتر شده است؛ لذا نسبت به سفارش و تهیه این کالا اقدام فرمائید ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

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
                #endregion 

            
                try
                {

                    #region noPermitMojoodiManfi


                    // With noPermitMojoodiManfi set to "1", a small-unit edit that would push
                    // stock below zero is refused: both quantity cells are reset to "0" in Tag and
                    // Value. Example: available 3 and quan 5 give −2, so the message shows and the
                    // quantities reset. quan and totalPrice1 were computed earlier in this call
                    // and are not recomputed here.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                       
                        if (table_Setting.Rows[0]["noPermitMojoodiManfi"].ToString() == "1")
                        {
                            bool po = false;
                           // available is CardexQuick for this depot and product over a fixed date
                           // span, plus GetRHProductCount for the same product and depot.
                           double available = Reports.Cardex.Cardex.CardexQuick(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode) + GetRHProductCount(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value));
                            if (available - Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) < 0)
                            {
                                po = true;
                                MessageBox.Show("موجودی این کالا منفی می شود ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            }
                            if (table_Setting.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                 if (po == true)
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
                catch
                {
                }
                #endregion
                #region last PriceBefore
                try
                {

                    // For foroosh price edits with priceLesAvg set to 1, this warns when the price
                    // Tag is below the average uniqPrice of factorBody rows for the product. Only
                    // rows whose header type is 'kharid' or 'bforoosh' and whose date is on or
                    // before the calendar2 date count. It only warns.
                    if (factorType == "foroosh")
                    {
                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() =="uniqprice")
                        {
                            if(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value != null)
                            {

                            
                                if (table_Setting.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    if (Convert.ToInt16(table_Setting.Rows[0]["priceLesAvg"]) == 1)
                                    {
                                        DataTable avgKharidTbl = new DataTable();
                                        // The product pk passes through SqlNumber. The date is the
                                        // only text literal, and its single quotes are doubled.
                                        // AVG over no rows returns a single NULL row, which the
                                        // DBNull check below skips.
                                        avgKharidTbl = Public.DBManagement.MainAction.PublicSelect("select avg(uniqPrice) as average from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'bforoosh') and factorBody.productPK = " + SqlNumber(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and factorHeader.date <='" + calendar2.GetDate().Replace("'", "''") + "'");
                                        if (avgKharidTbl.Rows.Count < 1)
                                        {


                                        }
                                        else
                                        {
                                            if (avgKharidTbl.Rows[0]["average"] != DBNull.Value)
                                            {
                                                if (Convert.ToDouble(avgKharidTbl.Rows[0]["average"]) > Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag))
                                                {
                                                    MessageBox.Show("مبلغ واحد از فی میانگین خرید کمتر است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                }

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
              

                #endregion

                #region  totalPrice2
                // totalPrice2 is totalPrice1 less the row discount. With takhfifType "1",
                // takhfifPrice is subtracted as an amount. With "2", it is a percent, and the
                // result goes through Math.Round, which rounds halves to even. Example: 2900 at
                // 10% gives 2900 − 290 = 2610. A discount Tag of "0" copies totalPrice1. A null
                // Tag is set to "0" and also copies it. A non-zero Tag with any other type leaves
                // totalPrice2 as it was.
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
                            if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                            {
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag);
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                            if (grid1["takhfifType", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                            {
                                double discountAmount = Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag) / 100;
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag = Math.Round(Convert.ToDouble(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag) - discountAmount);
                                grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag.ToString());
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



                // A row with no takhfiftype Tag gets "-1" in Tag and Value. No type branch below
                // matches "-1", so the discount text is not normalized for that row.
                if (grid1["takhfiftype", grid1.CurrentCell.RowIndex].Tag == null)
                {
                    grid1["takhfiftype", e.RowIndex].Tag = "-1";
                    grid1["takhfiftype", e.RowIndex].Value = "-1";
                }
                // Normalizes the discount cell by type: "0" zeroes it, "1" stores the amount in
                // Tag, and "2" stores the percent in Tag and marks the Value with a suffix.
                if (grid1["takhfifPrice", e.RowIndex].Value != null)
                {
                    if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                    {
                        // A percentage above 100 resets the discount to 0. Convert.ToDouble throws
                        // on text that is not a number, such as a Tag still carrying " % ", and
                        // that throw ends the handler.
                        if (Convert.ToDouble(grid1["takhfifprice", e.RowIndex].Tag) > 100)
                        {
                            grid1["takhfifPrice", e.RowIndex].Tag = "0";
                            grid1["takhfifPrice", e.RowIndex].Value = "0";
                        }
                    }
                    if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "0")
                    {
                        grid1["takhfifprice", e.RowIndex].Value = "0";
                        grid1["takhfifprice", e.RowIndex].Tag = "0";
                    }
                    if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "1")
                    {
                        // Tag always takes the amount with commas removed. A value without a comma
                        // is taken to be raw input and is formatted. A value that already contains
                        // a comma is assumed to be formatted, and its display text is left alone.
                        grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value.ToString().Replace(",", "");
                        if (!grid1["takhfifprice", e.RowIndex].Value.ToString().Contains(","))
                        {
                            grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value;
                            grid1["takhfifprice", e.RowIndex].Value = Public.Class1.money(grid1["takhfifprice", e.RowIndex].Tag.ToString());
                            
                        }
                        else
                        {
                           

                        }
                    }
                    // For a percent, numeric text is moved to Tag and Value gets a " % " suffix;
                    // for example "10" becomes Tag "10" and Value "10 % ". Text that IsNumber
                    // rejects is left unchanged, Tag included.
                    if (grid1["takhfiftype", e.RowIndex].Value.ToString() == "2")
                    {
                        if (Public.Class1.IsNumber(grid1["takhfifprice", e.RowIndex].Value.ToString()))
                        {
                            grid1["takhfifprice", e.RowIndex].Tag = grid1["takhfifprice", e.RowIndex].Value;
                            grid1["takhfifprice", e.RowIndex].Value = grid1["takhfifprice", e.RowIndex].Value + " % ";
                        }
                        else
                        {
                          
                        }
                    }
                }


                // CalcTakhfifat runs only after edits to totalprice1, uniqprice or takhfifprice.
                // The takhfifat and takhfifatPercent cells get "" first when they are null.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice1" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice" ||
                    grid1.Columns[e.ColumnIndex].Name.ToLower()=="takhfifprice")
                {
                    if (grid1["takhfifat", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["takhfifat", grid1.CurrentCell.RowIndex].Value = "";
                    }
                    if (grid1["takhfifatPercent", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        grid1["takhfifatPercent", grid1.CurrentCell.RowIndex].Value = "";

                    }
                    CalcTakhfifat();

                }



                // totalPrice23 = totalPrice2 − takhfifat, both read from Tags, recomputed on every
                // validation. Example: 2610 − 110 = 2500. A null takhfifat Tag reads as 0. This
                // step is outside any inner try, so a Tag that is not a number ends the handler
                // before the af section and CalculateTotalPrice.
                grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Tag) - Convert.ToDouble(grid1["takhfifat", grid1.CurrentCell.RowIndex].Tag);
                grid1["totalPrice23", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag.ToString());

                #endregion

                #region af
                try
                {
                    // With af null, the af percentages are zeroed and totalPrice3 is set to
                    // totalPrice23. afPrice is not touched on this path.
                    if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        try
                        {
                            grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        catch
                        {
                        }

                    }
                    else
                    {
                        // Only the exact text محاسبه شود produces an af amount. Any other af text
                        // zeroes afpercent and afPrice and sets totalPrice3 to totalPrice23.
                        if (grid1["af", grid1.CurrentCell.RowIndex].Value.ToString() == "محاسبه شود")
                        {
                            double afRate;
                            // How the rate is chosen: a non-zero afPercent already in the row is
                            // reused as is. A null or "0" afPercent takes the product's afMaliat +
                            // afAvarez, or part1 + part2 from the af table when both product
                            // values are "0". Example: afMaliat 6 and afAvarez 3 give rate 9,
                            // afPart1Percent 6 and afPart2Percent 3. The rate is written back to
                            // afpercent, so later validations reuse it.
                            if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                if (grid1["afPercent", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                                {
                                    if (kala_table.Rows[0]["afavarez"].ToString() == "0" && kala_table.Rows[0]["afMaliat"].ToString() == "0")
                                    {
                                        // The af table's first row supplies the defaults. With no
                                        // row, Rows[0] throws and the catch leaves totalPrice3 as
                                        // it was.
                                        DataTable dataSource1 = new DataTable();
                                        dataSource1 = Public.DBManagement.MainAction.PublicSelect("select * from af where fpCode = " + Public.PublicVars.fpCode);
                                        grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(dataSource1.Rows[0]["part1"]);
                                        grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(dataSource1.Rows[0]["part2"]);
                                        afRate = Convert.ToDouble(dataSource1.Rows[0]["part1"]) + Convert.ToDouble(dataSource1.Rows[0]["part2"]);
                                    }
                                    else
                                    {
                                        grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(kala_table.Rows[0]["afMaliat"]);
                                        grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(kala_table.Rows[0]["afAvarez"]);
                                        afRate = Convert.ToDouble(kala_table.Rows[0]["afMaliat"]) + Convert.ToDouble(kala_table.Rows[0]["afAvarez"]);
                                        
                                    }
                                }
                                else
                                {
                                    // A stored rate is reused without updating afPart1Percent or
                                    // afPart2Percent.
                                    afRate = Convert.ToDouble(grid1["afpercent", grid1.CurrentCell.RowIndex].Value);
                                }

                            }
                            else
                            {
                                if (kala_table.Rows[0]["afavarez"].ToString() == "0" && kala_table.Rows[0]["afMaliat"].ToString() == "0")
                                {
                                    DataTable dataSource1 = new DataTable();
                                    dataSource1 = Public.DBManagement.MainAction.PublicSelect("select * from af where fpCode = " + Public.PublicVars.fpCode);
                                    grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(dataSource1.Rows[0]["part1"]);
                                    grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(dataSource1.Rows[0]["part2"]);
                                    afRate = Convert.ToDouble(dataSource1.Rows[0]["part1"]) + Convert.ToDouble(dataSource1.Rows[0]["part2"]);
                                }
                                else
                                {
                                    grid1["afPart1Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(kala_table.Rows[0]["afMaliat"]);
                                    grid1["afPart2Percent", grid1.CurrentCell.RowIndex].Value = Convert.ToDouble(kala_table.Rows[0]["afAvarez"]);
                                    afRate = Convert.ToDouble(kala_table.Rows[0]["afMaliat"]) + Convert.ToDouble(kala_table.Rows[0]["afAvarez"]);
                                    
                                }
                            }
                            // At a rate of 0, afPrice is zero and totalPrice3 equals totalPrice23.
                            if (afRate >= 0)
                            {
                                // afPrice = round(totalPrice23 × rate / 100), with halves rounded
                                // to even, and totalPrice3 = totalPrice23 + afPrice. Example: 2500
                                // at rate 9 gives 225, so totalPrice3 is 2725.
                                double afAmount = (Convert.ToDouble(grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag) * afRate) / 100;
                                grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = Math.Round(afAmount);
                                grid1["afPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(Math.Round(afAmount).ToString());
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag) + Math.Round(afAmount);
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                                grid1["afpercent", grid1.CurrentCell.RowIndex].Value = afRate;


                            }
                        }
                        else
                        {
                            grid1["afpercent", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["afPrice", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice23", grid1.CurrentCell.RowIndex].Tag;
                            grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }


                    }
                }
                catch
                {
                }
                #endregion
                #region lastForoosh
                try
                {
                    // When a product is chosen in a foroosh row, this warns if more days than the
                    // product's lastForooshTime have passed since its last sale or since its
                    // minimum-price history date, whichever is more recent. Both the setting
                    // switch and the product's threshold must be active.
                    if (factorType == "foroosh")
                    {

                        if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "product")
                        {
                            if (table_Setting.Rows.Count > 0)
                            {
                                if (Convert.ToInt16(table_Setting.Rows[0]["lastForooshTime"]) == 1)
                                {
                                    if (kala_table.Rows.Count > 0)
                                    {
                                        if (Convert.ToInt64(kala_table.Rows[0]["lastForooshTime"]) > 0)
                                        {
                                            // GetLastForooshTime receives the product pk, the
                                            // current date from GetCurrentDate and fpCode. Its
                                            // result is compared as a count of days.
                                            long daysSinceLastSale = Public.Class1.GetLastForooshTime(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Public.Class1.GetCurrentDate(), Public.PublicVars.fpCode);

                                            DataTable minPriceHistory = new DataTable();
                                            long daysSinceMinPriceChange = 0;

                                            // Only the first row the query returns is used. Its
                                            // date and the current date both go through
                                            // ConvertShamsiDateToMiladiDate before DateTime
                                            // subtraction. No history, or a difference of 0 days,
                                            // leaves the last-sale count in place. Example: last
                                            // sale 40 days ago, history 15 days ago and threshold
                                            // 30 give 15 days, so no message.
                                            minPriceHistory = Public.DBManagement.MainAction.PublicSelect("select * from ProductsMinForooshPriceHistory where productPK = " +
                                                SqlNumber(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
                                            if (minPriceHistory.Rows.Count > 0)
                                            {
                                                daysSinceMinPriceChange = (Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDate(Public.Class1.GetCurrentDate())) - Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDate(minPriceHistory.Rows[0]["date"].ToString()))).Days;

                                            }
                                            if (daysSinceMinPriceChange != 0)
                                            {
                                                if (daysSinceMinPriceChange < daysSinceLastSale)
                                                {
                                                    daysSinceLastSale = daysSinceMinPriceChange;
                                                }
                                            }

                                            if (daysSinceLastSale > Convert.ToInt32(kala_table.Rows[0]["lastForooshTime"]))
                                            {
                                                MessageBox.Show("از آخرین فروش یا تغییر قیمت این کالا " + daysSinceLastSale + " روز گذشته است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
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
                #endregion

                #region productForooshPercentLastKharid

                // Warns on a foroosh price edit when the price leaves less margin over the last
                // purchase price than the product's forooshPercentLastKharid. Example: last price
                // 1000 at 20 percent gives 1000 + 200 = 1200, so a price of 1150 warns. This block
                // has no inner try, so a throw here, such as indexing an empty product table, ends
                // the handler before CalculateTotalPrice.
                if (factorType == "foroosh")
                {
                    
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() =="uniqprice")
                    {
                        if (table_Setting.Rows.Count > 0)
                        {
                            if (Convert.ToInt64(table_Setting.Rows[0]["forooshPercentLastKharid"]) == 1)
                            {
                                if (grid1["uniqPrice",grid1.CurrentCell.RowIndex].Tag != string.Empty)
                                {
                                    if (calendar2.GetDate() != string.Empty)
                                    {
                                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                                        {
                                        // The first element returned by GetPriceLastKharid is used
                                        // as the last purchase price for the product up to the
                                        // calendar2 date.
                                        double lastKharidPrice = Convert.ToDouble(Public.Class1.GetPriceLastKharid(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), calendar2.GetDate())[0]);
                                        double profitMargin = (Convert.ToDouble(kala_table.Rows[0]["forooshPercentLastKharid"]) * lastKharidPrice) / 100;
                                        if (profitMargin + lastKharidPrice > Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag))
                                        {
                                               MessageBox.Show("سود مبلغ فروشی که وارد کرده اید نسبت به آخرین خرید کمتر از " + kala_table.Rows[0]["forooshPercentLastKharid"].ToString() + " درصد است");
                                        }
                                    }
                                }
                                }
                            }
                        }
                    }
                }

                #endregion

                // When the totalprice3 cell reads "0" after the formatting step above, it is
                // refilled from totalPrice1 rather than from totalPrice23.
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                {
                    if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                    {
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                        grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }
                }
                //totalPriceGrid1TotalPrice3
                if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                {
                    // Called only after quantity or price edits, by which point this row's totals
                    // have been set above.
                    totalPriceGrid1TotalPrice3();
                   
                }



                #region 
                try
                {
                    // Minimum-price guard, active only while the form field minForooshPriceState
                    // is true. For a new row the floor is the product's minForooshPrice; for an
                    // edited row it is the row's own minForooshPrice cell. A price below the floor
                    // shows the message, and when UserAuthorizedMinForooshPrice returns false, the
                    // price and mabnaUniqPrice are raised to the floor. Example: floor 800 and
                    // price 700 give the message, then 800 for that user.
                    if (minForooshPriceState == true)
                    {
                        if (status == "new")
                        {
                            if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity" || grid1.Columns[e.ColumnIndex].Name.ToLower() == "uniqprice")
                            {
                                if (kala_table.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    if (Convert.ToDouble(kala_table.Rows[0]["minForooshPrice"]) > 0)
                                    {
                                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == null)
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                        }
                                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString() =="")
                                        {
                                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                        }
                                        if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < Convert.ToDouble(kala_table.Rows[0]["minforooshPrice"]))
                                        {
                                            MessageBox.Show("حداقل قیمت فروش " + kala_table.Rows[0]["minForooshPrice"].ToString() + " می باشد ");
                                            // Users for whom the check returns true see the
                                            // message but keep their lower price.
                                            if(Public.Class1.UserAuthorizedMinForooshPrice(Public.PublicVars.userPK,Public.PublicVars.fpCode)==false)
                                            {
                                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = kala_table.Rows[0]["minForooshPrice"];
                                                grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = kala_table.Rows[0]["minForooshPrice"];
                                                grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value = kala_table.Rows[0]["minForooshPrice"];
                                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());

                                            }
                                        }
                                    }
                                }


                            }
                        }
                        if (status == "edit")
                        {
                            if (Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value) > 0)
                            {
                                
                                if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag == "")
                                {
                                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                                if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < Convert.ToDouble(grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value))
                                {
                                    MessageBox.Show("حداقل قیمت فروش " + grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value.ToString() + " می باشد ");
                                   

                                    if(Public.Class1.UserAuthorizedMinForooshPrice(Public.PublicVars.userPK,Public.PublicVars.fpCode)==false)
                                    {
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value;
                                        grid1["mabnaUniqPrice", grid1.CurrentCell.RowIndex].Value = grid1["minForooshPrice", grid1.CurrentCell.RowIndex].Value;
                                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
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

                // A null visitor Value becomes empty so the visitor section can call ToString on
                // it.
                if (grid1["visitor", grid1.CurrentCell.RowIndex].Value == null)
                {
                    grid1["visitor", grid1.CurrentCell.RowIndex].Value = string.Empty;
                }

                #region visitor
                try
                {
                    // Fills visitor for a new foroosh row on a price edit, driven by the product's
                    // visitorType. It runs only while visitor is still empty, so an assigned
                    // visitor is not replaced.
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
                                        if (kala_table.Rows[0]["visitorType"].ToString() != string.Empty)
                                        {
                                            // For "one": several visitors rows open VisitorsList
                                            // with their userPK values, and the choice is not read
                                            // back in this handler. Exactly one row is written
                                            // directly: its Tag joins userPK, visitorCalcType,
                                            // visitorPriceType and visitorPrice with "-", and its
                                            // Value is the user name. No rows leave visitor empty.
                                            if (kala_table.Rows[0]["visitorType"].ToString() == "one")
                                            {
                                                DataTable dataSource2 = new DataTable();
                                                dataSource2 = Public.DBManagement.MainAction.PublicSelect("select * from visitors where productPk = " + SqlNumber(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
                                                if (dataSource2.Rows.Count > 1)
                                                {
                                                    DataTable visitorsTbl = new DataTable();
                                                    visitorsTbl.Columns.Add("visitorPK", typeof(long));
                                                    for (int i = 0; i < dataSource2.Rows.Count; i++)
                                                    {
                                                        DataRow visitorRow = visitorsTbl.NewRow();
                                                        visitorRow["visitorPK"] = Convert.ToInt64(dataSource2.Rows[i]["userPK"]);
                                                        visitorsTbl.Rows.Add(visitorRow);
                                                    }
                                                    Kharidforoosh.VisitorsList sa = new Kharidforoosh.VisitorsList(visitorsTbl, "KhadamatFactor");
                                                    sa.ShowDialog();
                                                    visitorsTbl.Dispose();
                                                }
                                                else if (dataSource2.Rows.Count == 1)
                                                {
                                                    grid1["visitor", grid1.CurrentCell.RowIndex].Tag = dataSource2.Rows[0]["userPK"].ToString() + "-" + dataSource2.Rows[0]["visitorCalcType"].ToString() + "-" + dataSource2.Rows[0]["visitorPriceType"].ToString() + "-" + dataSource2.Rows[0]["visitorPrice"].ToString();
                                                    grid1["visitor", grid1.CurrentCell.RowIndex].Value = Public.Class1.GetUserName(Convert.ToInt64(dataSource2.Rows[0]["userPK"]));

                                                }

                                            }
                                            // For "many": every visitors row is kept. The Value is
                                            // each user name followed by "-", so two users give
                                            // "A-B-".
                                            if (kala_table.Rows[0]["visitorType"].ToString() == "many")
                                            {
                                                string visitor_tag = string.Empty;
                                                string visitor_value = string.Empty;
                                                string visitor_code = string.Empty;
                                                DataTable dataSource2 = new DataTable();
                                                dataSource2 = Public.DBManagement.MainAction.PublicSelect("select * from visitors where productPk = " + SqlNumber(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
                                                if (dataSource2.Rows.Count > 0)
                                                {
                                                    // "%" marks each entry. With two agents the Tag is
                                                    // "%a-b-c-d%e-f-g-h%". With no agent, both stay
                                                    // empty.
                                                    visitor_tag = "%";
                                                    visitor_code = "%";
                                                    for (int i = 0; i < dataSource2.Rows.Count; i++)
                                                    {
                                                        visitor_tag += dataSource2.Rows[i]["userPK"].ToString() + "-" + dataSource2.Rows[i]["visitorCalcType"].ToString() + "-" + dataSource2.Rows[i]["visitorPriceType"].ToString() + "-" + dataSource2.Rows[i]["visitorPrice"].ToString() + "%";
                                                        visitor_value += Public.Class1.GetUserName(Convert.ToInt64(dataSource2.Rows[i]["userPK"])) + "-";
                                                    }


                                                }
                                                grid1["visitor", grid1.CurrentCell.RowIndex].Tag = visitor_tag;
                                                grid1["visitor", grid1.CurrentCell.RowIndex].Value = visitor_value;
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
                #endregion

                #region visitor tag
                // A null visitor Tag becomes empty, for rows this section skipped.
                if (grid1["visitor", grid1.CurrentCell.RowIndex].Tag == null)
                {
                    grid1["visitor", grid1.CurrentCell.RowIndex].Tag = string.Empty;
                }
                #endregion

                // Runs last, once this row's totals are set. It is skipped whenever an unguarded
                // step above throws.
                CalculateTotalPrice();
            }

            catch
            {
              // Exceptions not caught by an inner block end here with nothing reported. The row
              // may be left partly updated, with edited already set to "1".
              ;
            }
        }

        /// <summary>
        /// Turns a cell value into the text of a SQL integer. The invariant string form is parsed
        /// as a long with NumberStyles.Integer, which allows surrounding white space and a leading
        /// sign, and is written back in invariant digits; anything else becomes NULL. Examples:
        /// "42" gives 42, " -7 " gives -7, "12.5" or "1,500" give NULL, and null or DBNull convert
        /// to "" and give NULL. Under standard NULL comparison, "pk = NULL" is not true, so such a
        /// lookup returns no rows.
        /// </summary>
        private static string SqlNumber(object value)
        {
            long number;
            if (long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }
    }
}
