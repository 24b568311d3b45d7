/*
 * Copies product-to-place assignments between two fpCode values by matching depots, products and
 * place hierarchies by name, exports top-level product group names to an Excel workbook, and runs
 * the per-cell validation of grid3's opening-balance rows. The grid3 validation keeps a snapshot
 * in the form's last* fields and the firstEnterforAvaleDoreHistory flag between calls, and appends
 * rows to avaleDoreHistory only when the snapshot changes. The currency cell reads the form's
 * arzPK and arzName after an ArzSelect dialog closes. The remaining handlers open dialogs or
 * reports, place a popup panel, or move focus and highlight text boxes.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Dossiers.Product
{
    public partial class Products : Form
    {


        /// <summary>
        /// Walks each productToPlace row stored under the first code and rebuilds it under the
        /// second code. The depot, the product and the place are each resolved to the row under the
        /// second code that has the same name, and a new productToPlace record is inserted with
        /// those keys. Every lookup reads Rows[0], so a lookup that finds nothing throws. The
        /// per-row catch reports that as a message and moves on to the next row, so one unmatched
        /// row does not stop the rest.
        /// </summary>
        void alvatia()
        {
            // Rows are read under this code and written under the next one; the two values only
            // select rows and are never combined.
            long cyvelin_fpCode = 4;
            long anzaliBrivilix_fpCode = 5;


            DataTable dt_tempProductToPlace = new DataTable();

            // With no source placements the method returns before running any other query.
            dt_tempProductToPlace = Public.DBManagement.MainAction.PublicSelect("select * from productToPlace where fpCode = " + cyvelin_fpCode);

            if (dt_tempProductToPlace.Rows.Count < 1)
            {
                return;
            }

            DataTable dt_depo_cyvelin = new DataTable();
            DataTable dt_depo_cyvelin_anzali = new DataTable();
            DataTable dt_product_cyvelin = new DataTable();
            DataTable dt_product_cyvelin_anzali = new DataTable();
            DataTable dt_place_cyvelin = new DataTable();
            DataTable dt_depo_cyvelin_anzali_place = new DataTable();
            DataTable dt_place_cyvelin_anzali = new DataTable();
            DataTable dt_place_parent_cyvelin_anzali = new DataTable();
            DataTable dt_place_parent_cyvelin = new DataTable();
            DataTable dt_finalPlace = new DataTable();
            DataTable dt_temp_parent_cyvelin = new DataTable();
            DataTable dt_temp_son_cyvelin = new DataTable();
            DataTable dt_temp_detail_cyvelin = new DataTable();
            DataTable dt_temp_anzali_group = new DataTable();
            DataTable dt_temp_anzali_subGroup = new DataTable();
            DataTable dt_anzali_bala = new DataTable();
            DataTable dt_anzali_temporaly = new DataTable();

            // Zero means no target place was found; the insert at the end of the loop runs only
            // for a positive key, and the value is reset at the top of every iteration.
            long placePk  = 0;

            for (int i = 0; i < dt_tempProductToPlace.Rows.Count; i++)
            {
                try
                {
                    placePk = 0;
                    // Resolves the placement's depot by name, first reading its name under the
                    // source code and then finding the depot of that name under the target code.
                    // Quotes are doubled so a name such as A'B is sent as 'A''B'.
                    dt_depo_cyvelin = Public.DBManagement.MainAction.PublicSelect("select name from depo where pk = " + dt_tempProductToPlace.Rows[i]["depoPK"] + " and fpCode = " + cyvelin_fpCode);
                    dt_depo_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select pk from depo where name = '" + dt_depo_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + anzaliBrivilix_fpCode);

                    dt_product_cyvelin = Public.DBManagement.MainAction.PublicSelect("select name,serialNo from products where pk = " + dt_tempProductToPlace.Rows[i]["productPK"] + " and fpCode = " + cyvelin_fpCode);
                    // A product with no serialNo is matched on name alone. Otherwise the name and
                    // serialNo must both match, and Rows[0] takes the first hit when several
                    // match.
                    if (dt_product_cyvelin.Rows[0]["serialNo"] == DBNull.Value)
                    {
                        dt_product_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select pk from products where name = '" + dt_product_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + anzaliBrivilix_fpCode);
                    }
                    else
                    {
                        dt_product_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select pk from products where name = '" + dt_product_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and serialNo = '" + dt_product_cyvelin.Rows[0]["serialNo"].ToString().Replace("'", "''") + "' and fpCode= " + anzaliBrivilix_fpCode);
                    }

                    // The place row supplies the name, the parent key and its own depoPK. That
                    // depot, which can differ from the placement's depot, is resolved by name on
                    // the next two lines and used for every target place lookup below.
                    dt_place_cyvelin = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where pk = " + dt_tempProductToPlace.Rows[i]["placePK"] + " and fpCode = " + cyvelin_fpCode);//گرفتن نام دپوی قبلی و دپوی قبلی این محصول
                    dt_place_parent_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select * from depo where pk = " + dt_place_cyvelin.Rows[0]["depoPK"] + " and fpCode = " + cyvelin_fpCode); //گرفتن نام دپوی قبلی
                    dt_depo_cyvelin_anzali_place = Public.DBManagement.MainAction.PublicSelect("select pk from depo where name = '" + dt_place_parent_cyvelin_anzali.Rows[0]["name"].ToString().Replace("'", "''") + "' and fpCode= " + anzaliBrivilix_fpCode);

                    dt_finalPlace = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + cyvelin_fpCode + " and name = '" + dt_place_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_place_parent_cyvelin_anzali.Rows[0]["pk"] + " and parent = 0");
                    //بررسی اینکه این پلیس پدر بوده یا فرزند
                    if (dt_place_cyvelin.Rows[0]["parent"].ToString() == "0")
                    {
                        //اگر پلیس پدر باشد همان پلیس در دپوی قبلی پیدا خواهد شد
                        dt_place_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode  + " and name = '" + dt_place_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = 0"); //گرفتن پلیس برای جایگزینی
                        // Top-level source place: the target is the top-level place with the same
                        // name in the resolved depot, and a missing match leaves placePk at zero,
                        // so nothing is inserted.
                        if (dt_place_cyvelin_anzali.Rows.Count > 0)
                        {
                            placePk = Convert.ToInt64(dt_place_cyvelin_anzali.Rows[0]["pk"]);
                        }

                    }
                    else
                    {
                        //اگر فرزند باشد باید پدر فرزند را پیدا کنیم و به دپوی جدید برویم و پدر مربوطه را پیدا کنیم و پلیس لازم جهت جایگزینی را پیدا کنیم
                        dt_place_parent_cyvelin = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + cyvelin_fpCode + " and depoPK = " + dt_place_parent_cyvelin_anzali.Rows[0]["pk"] + " and pk = " + dt_place_cyvelin.Rows[0]["parent"]);
                        dt_place_cyvelin_anzali = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode  + " and name = '" + dt_place_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = 0"); //گرفتن پلیس برای جایگزینی
                        // Second-level place, whose parent is top level: the parent's name finds
                        // the target top-level place, and the place's own name is then looked up
                        // among that place's children. For example, a source place Shelf under
                        // Room becomes the target child named Shelf under the target top-level
                        // Room.
                        if (dt_place_parent_cyvelin.Rows[0]["parent"].ToString() == "0")//گرفتن پلیسها جهت جایگزینی(پدر محصول)
                        {
                            dt_temp_parent_cyvelin = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode + " and name = '" + dt_place_parent_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = 0"); //گرفتن پلیسها جهت جایگزینی(پلیس مادر محصول)
                            // dt_temp_parent_cyvelin.Rows[0] throws when the target depot has no
                            // top-level place with the parent's name; the catch below reports it.
                            dt_temp_son_cyvelin = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode + " and name = '" + dt_place_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = " + dt_temp_parent_cyvelin.Rows[0]["pk"]); //گرفتن پلیسها جهت جایگزینی(پلیس فرزند محصول)

                            if (dt_temp_son_cyvelin.Rows.Count > 0)
                            {
                                placePk = Convert.ToInt64(dt_temp_son_cyvelin.Rows[0]["pk"]);
                            }
                        }
                        else//اگر عمیق تر بود جهت پیدا کردن هدف باید دو مرحله عقب تر بریم
                        {
                            // Third-level place: the chain place, then group (102), then top (104)
                            // is read from the source rows, and the same chain is rebuilt in the
                            // target by name. The top is matched with parent = 0, the group under
                            // it (109), and the place under the group (111). Exactly three levels
                            // are followed.
                            dt_temp_detail_cyvelin = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + cyvelin_fpCode + " and name = '" + dt_place_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_place_parent_cyvelin_anzali.Rows[0]["pk"] + " and parent = '" + dt_place_cyvelin.Rows[0]["parent"] + "'");
                            dt_temp_anzali_group = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + cyvelin_fpCode + " and depoPK = " + dt_place_parent_cyvelin_anzali.Rows[0]["pk"] + " and pk = '" + dt_temp_detail_cyvelin.Rows[0]["parent"] + "'");

                            dt_finalPlace = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + cyvelin_fpCode + " and depoPK = " + dt_place_parent_cyvelin_anzali.Rows[0]["pk"] + " and pk = " + dt_temp_anzali_group.Rows[0]["parent"]);


                            dt_temp_anzali_subGroup = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode  + " and name ='" + dt_finalPlace.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = 0");

                            dt_anzali_bala = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode  + " and name ='" + dt_temp_anzali_group.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = '" + dt_temp_anzali_subGroup.Rows[0]["pk"] + "'");

                            dt_anzali_temporaly = Public.DBManagement.MainAction.PublicSelect("select * from productPlaceGroupLevel where fpCode = " + anzaliBrivilix_fpCode  + " and name ='" + dt_temp_detail_cyvelin.Rows[0]["name"].ToString().Replace("'", "''") + "' and depoPK = " + dt_depo_cyvelin_anzali_place.Rows[0]["pk"] + " and parent = '" + dt_anzali_bala.Rows[0]["pk"] + "'"); //گرفتن پلیسها جهت جایگزینی(پلیس فرزند محصول)

                            // Unlike the two shallower branches there is no row-count check here,
                            // so a missing target place throws and the row is skipped by the
                            // catch.
                            placePk = Convert.ToInt64(dt_anzali_temporaly.Rows[0]["pk"]);

                        }
                    }

                    // Only a resolved place produces a record. Reset clears the shared
                    // ProductToPlace object first so no field from the previous insert carries
                    // over.
                    if (placePk > 0)
                    {
                        Public.DBManagement.MainDB.ProductToPlace.Reset();
                        // The depot written is the placement's own depot mapping from the top of
                        // the loop, not the place's depot used for the place lookups.
                        Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_depoPK = Convert.ToInt64(dt_depo_cyvelin_anzali.Rows[0]["pk"]);
                        Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_fpCode = anzaliBrivilix_fpCode;
                        Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_productPK = Convert.ToInt64(dt_product_cyvelin_anzali.Rows[0]["pk"]);
                        Public.DBManagement.MainDB.ProductToPlace.ProductToPlace_placePK = placePk;
                        Public.DBManagement.MainDB.ProductToPlace.Insert(Public.PublicVars.publicConString);
                        placePk = 0;
                    }
                }
                catch (Exception ex)
                {
                    // Each failing row shows its own message box, so many unmatched rows produce
                    // many boxes.
                    MessageBox.Show(ex.Message);
                }
            }

        }


        /// <summary>
        /// Writes the name of every product group with parent = 0 for the current fpCode into
        /// column A of a new workbook's first sheet, then saves it in Excel's normal workbook
        /// format, closes it and quits Excel.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            
            // Captured before the try so the finally block can restore the culture even when
            // starting Excel throws.
            System.Globalization.CultureInfo currentCI = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {

                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                Microsoft.Office.Interop.Excel.Workbook excelWorkBook;

                Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet;

                object missValue = System.Reflection.Missing.Value;

                currentCI = System.Threading.Thread.CurrentThread.CurrentCulture;

                // Excel calls run under en-US. The finally block puts the thread's previous
                // culture back whether the export succeeds or fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                excelWorkBook = excelApp.Workbooks.Add(missValue);

                excelWorkSheet = (Excel.Worksheet)excelWorkBook.Worksheets.get_Item(1);
                System.Data.DataTable dt_level2 = new System.Data.DataTable();
                dt_level2 = Public.DBManagement.MainAction.PublicSelect("select * from productGroupLevel where parent = 0 and fpCode = " + Public.PublicVars.fpCode);
                int i = 0;
                for (i = 0; i < dt_level2.Rows.Count; i++)
                {
                    // Worksheet cells are 1-based, so the group at index 0 lands in row 1 and the
                    // third group in row 3.
                    excelWorkSheet.Cells[i + 1, 1] = dt_level2.Rows[i]["name"].ToString();
                }
                excelWorkBook.SaveAs("c:\\productsLevelName", Excel.XlFileFormat.xlWorkbookNormal, missValue, missValue, missValue, missValue, Excel.XlSaveAsAccessMode.xlExclusive, missValue, missValue, missValue, missValue, missValue);
                excelWorkBook.Close(true, missValue, missValue);
                excelApp.Quit();


                // The success message appears only after SaveAs, Close and Quit have all returned
                // without throwing.
                MessageBox.Show("عملیات با موفقیت به پایان رسید و فایل اکسل ساخته شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCI;
            }
        }
        private void buttonX17_Click(object sender, EventArgs e)
        {
            // Opens the product picker modally with the mode string "minpricecp"; nothing is read
            // back from it here.
            Public.ProductsSelect ps = new Public.ProductsSelect("minpricecp");
            ps.ShowDialog();
        }

        private void buttonX14_Click(object sender, EventArgs e)
        {
        }
 
        /// <summary>
        /// The field turns yellow while it has focus and returns to white on leave.
        /// </summary>
        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.Yellow;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the cardex report modally for the product in grid1's current row, passing an empty
        /// key list and an empty package table. Without a current cell the key lookup throws, and
        /// the catch shows the message.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList ar_pk = new ArrayList();
                System.Data.DataTable dt_pakage = new System.Data.DataTable();
                Reports.KharidForoosh.CardexOneProductGrid c4s = new Reports.KharidForoosh.CardexOneProductGrid(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), "1300/01/01", "1450/01/01", ar_pk, true, dt_pakage, true);
                c4s.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region grid3Action


        /// <summary>
        /// Runs after a grid3 cell is validated, in independent steps, each with its own try so a
        /// failure in one does not skip the next. The steps are: zeroing a non-numeric price or
        /// quantity, logging a changed row to avaleDoreHistory, prompting for a currency,
        /// reformatting price and quantity, and computing the price from the currency values. Tag
        /// holds the raw number and Value holds the display text, and later comparisons read Tag.
        /// </summary>
        private void grid3_CellValidated(object sender, Telerik.WinControls.UI.CellValidatedEventArgs e)
        {
            try
            {
                if (grid3.Columns[grid3.CurrentCell.ColumnIndex].Name.ToLower() == "price")
                {
                    // A non-numeric price is replaced by "0" in both Value and Tag, so the later
                    // Int64 conversions of Tag see a number.
                    if (grid3.Rows[e.RowIndex].Cells["price"].Value != null && grid3.Rows[e.RowIndex].Cells["price"].Value.ToString() != string.Empty)
                        if (!Public.Class1.IsNumber(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["price"].Value.ToString()))
                        {
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["price"].Value = "0";
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["price"].Tag = "0";
                        }
                }
            }
            catch
            {
            }
            try
            {
                if (grid3.Rows[e.RowIndex].Cells["quantity"].Value != null && grid3.Rows[e.RowIndex].Cells["quantity"].Value.ToString() != string.Empty)
                    if (!Public.Class1.IsNumber(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value.ToString()))
                    {
                        grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value = "0";
                        grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag = "0";
                    }

                
                // While groupPanel3 carries "-" or "+", the edit is not logged and the marker is
                // cleared to empty, so the next validation goes back to logging.
                if ((groupPanel3.Tag != "-" && groupPanel3.Tag != "+") || groupPanel3.Tag == null)
                {

                    // Logging happens only when one of quantity, price, depot key, currency key,
                    // currency rate or unit currency price differs from the last logged snapshot.
                    // Commas are stripped from the display text before parsing.
                    if (lastQuantity != Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag) ||
                        lastPrice != Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag) ||
                        lastDepo != Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value) ||
                        lastArzPK != Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag) ||
                        lastArzPrice != Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", "")) ||
                        lastUniqPriceArzi != Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", "")))
                    {
                        // Price and quantity Tags must both be positive as Int64. A fractional Tag
                        // such as "2.5" makes Convert.ToInt64 throw, so the catch skips logging
                        // for that edit.
                        if (Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag) > 0 && Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag) > 0)
                        {
                            // While the flag is true, the first qualifying validation is passed
                            // over and only clears the flag; later changes are logged.
                            if (!firstEnterforAvaleDoreHistory)
                            {
                                // The history row records the values being saved together with the
                                // current user, the date and time, the grid3 row's depot key and
                                // the product from grid1's current row.
                                DataRow drTemp = avaleDoreHistory.NewRow();

                                drTemp["quantity"] = grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag.ToString();
                                drTemp["price"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
                                drTemp["arzPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
                                drTemp["arzPrice"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                                drTemp["uniqPriceArzi"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                                drTemp["date"] = Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime();
                                drTemp["userPK"] = Public.PublicVars.userPK;
                                drTemp["depoPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
                                drTemp["description"] = "تایپ";
                                drTemp["productPK"] = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);

                                avaleDoreHistory.Rows.Add(drTemp);

                                // The snapshot is refreshed after logging, so validating the same
                                // values again adds no duplicate row.
                                lastQuantity = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["quantity"].Tag);
                                lastPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
                                lastDepo = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
                                lastArzPK = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
                                lastArzPrice = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                                lastUniqPriceArzi = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                            }
                            firstEnterforAvaleDoreHistory = false;
                        }
                    }
                    // The flag is cleared even when no field changed, so only the first validation
                    // is ever passed over.
                    firstEnterforAvaleDoreHistory = false;
                }
                else
                {
                    groupPanel3.Tag = string.Empty;
                }
            }
            catch
            {
            }
            try
            {
                // Leaving the currency cell with a positive quantity and no currency chosen (Tag
                // null, empty or "0") opens the currency picker. The cell then takes the form's
                // arzPK and arzName.
                if (grid3.Columns[e.ColumnIndex].Name.ToLower() == "arz")
                {
                    if (grid3.Rows[e.RowIndex].Cells["quantity"].Tag != null)
                    {
                        if (grid3.Rows[e.RowIndex].Cells["quantity"].Tag.ToString() != string.Empty)
                        {
                            if (Convert.ToInt64(grid3.Rows[e.RowIndex].Cells["quantity"].Tag) > 0)
                            {
                                if (grid3.Rows[e.RowIndex].Cells["arz"].Tag == null)
                                {
                                    Public.ArzSelect ARZ = new Public.ArzSelect("productsavaledore");
                                    ARZ.ShowDialog();
                                    grid3.Rows[e.RowIndex].Cells["arz"].Tag = arzPK;
                                    grid3.Rows[e.RowIndex].Cells["arz"].Value = arzName;
                                }
                                // The three checks run in sequence on the updated Tag. A Tag still
                                // empty or "0" after the first dialog opens the picker again, up
                                // to three times in one validation.
                                if (grid3.Rows[e.RowIndex].Cells["arz"].Tag.ToString() == string.Empty)
                                {
                                    Public.ArzSelect ARZ = new Public.ArzSelect("productsavaledore");
                                    ARZ.ShowDialog();
                                    grid3.Rows[e.RowIndex].Cells["arz"].Tag = arzPK;
                                    grid3.Rows[e.RowIndex].Cells["arz"].Value = arzName;
                                }
                                if (grid3.Rows[e.RowIndex].Cells["arz"].Tag.ToString() == "0")
                                {
                                    Public.ArzSelect ARZ = new Public.ArzSelect("productsavaledore");
                                    ARZ.ShowDialog();
                                    grid3.Rows[e.RowIndex].Cells["arz"].Tag = arzPK;
                                    grid3.Rows[e.RowIndex].Cells["arz"].Value = arzName;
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
                // The typed price keeps its comma-free text in Tag and is shown through
                // Public.Class1.money, so a typed 1250000 is stored as "1250000" and displayed in
                // money's format.
                if (grid3.Columns[e.ColumnIndex].Name.ToLower() == "price")
                {
                    if (grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value != null)
                    {
                        grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Tag = grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value.ToString().Replace(",", "");
                        grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value = Public.Class1.money(grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Tag.ToString());
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Quantity gets the same raw-in-Tag, formatted-in-Value treatment as price.
                if (grid3.Columns[e.ColumnIndex].Name.ToLower() == "quantity")
                {
                    if (grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value != null)
                    {
                        grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Tag = grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value.ToString().Replace(",", "");
                        grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Value = Public.Class1.money(grid3.Rows[e.RowIndex].Cells[grid3.CurrentCell.ColumnIndex].Tag.ToString());
                    }
                }
            }
            catch
            {
            }

            // Editing either currency field fills an empty rate or unit currency price with "0".
            // Only when both parse and are positive is uniqPrice set to their product and copied
            // into the price Tag and the formatted price Value. For example, a rate of 2 and a
            // unit currency price of 150 give 300.
            if (e.Column.Name.ToLower() == "uniqpricearzi" || e.Column.Name.ToLower() == "arzprice")
            {
                if (grid3.Rows[e.RowIndex].Cells["arzPrice"].Value == null)
                {
                    grid3.Rows[e.RowIndex].Cells["arzPrice"].Value = "0";
                }

                if (grid3.Rows[e.RowIndex].Cells["uniqpricearzi"].Value == null)
                {
                    grid3.Rows[e.RowIndex].Cells["uniqpricearzi"].Value = "0";
                }

                double arzPriceValue, uniqPriceArziValue;
                if (double.TryParse(Convert.ToString(grid3.Rows[e.RowIndex].Cells["arzPrice"].Value), out arzPriceValue) && double.TryParse(Convert.ToString(grid3.Rows[e.RowIndex].Cells["uniqpricearzi"].Value), out uniqPriceArziValue) && arzPriceValue > 0 && uniqPriceArziValue > 0)
                {
                    grid3.Rows[e.RowIndex].Cells["uniqPrice"].Value = Convert.ToDouble(grid3.Rows[e.RowIndex].Cells["arzPrice"].Value) * Convert.ToDouble(grid3.Rows[e.RowIndex].Cells["uniqpricearzi"].Value);
                    grid3.Rows[e.RowIndex].Cells["Price"].Tag = Convert.ToDouble(grid3.Rows[e.RowIndex].Cells["uniqPrice"].Value);
                    grid3.Rows[e.RowIndex].Cells["Price"].Value = Public.Class1.money(grid3.Rows[e.RowIndex].Cells["Price"].Tag.ToString());
                }
            }
        }

        private void tabControlPanel5_Click(object sender, EventArgs e)
        {

        }



        private void grid3_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region tooltipforAnbars
        /// <summary>
        /// Opens groupPanel4 at a fixed size and position and tags it "+" so code that reads the
        /// Tag can tell which button opened it; the handler below does the same with "-".
        /// </summary>
        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {
            groupPanel4.Visible = true;
            groupPanel4.Tag = "+";
            groupPanel4.BringToFront();
            groupPanel4.Width = 450;
            groupPanel4.Height = 80;
            groupPanel4.Top = 3;
            groupPanel4.Left = 60;
        }
        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            groupPanel4.Visible = true;
            groupPanel4.Tag = "-";
            groupPanel4.BringToFront();
            groupPanel4.Width = 450;
            groupPanel4.Height = 80;
            groupPanel4.Top = 3;
            groupPanel4.Left = 60;
        }

        #endregion

        /// <summary>
        /// When groupPanel1 becomes visible, focus moves to nTextBox1 so typing starts in that
        /// field.
        /// </summary>
        private void groupPanel1_VisibleChanged(object sender, EventArgs e)
        {
            if (groupPanel1.Visible == true)
            {
                nTextBox1.Focus();
            }
        }

        /// <summary>
        /// Entering nTextBox6 highlights nTextBox9, not itself; the leave handler below resets the
        /// same box.
        /// </summary>
        private void nTextBox6_Enter(object sender, EventArgs e)
        {
            nTextBox9.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Entering textBox6 highlights textBox8, and leaving textBox6 resets textBox8.
        /// </summary>
        private void textBox6_Enter(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.Yellow;
        }

        private void textBox6_Leave(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.White;
        }

        private void nTextBox6_Leave(object sender, EventArgs e)
        {
            nTextBox9.BackColor = Color.White;
        }

        /// <summary>
        /// Pressing Enter in nTextBox6 moves focus to textBox7; other keys are left to the control.
        /// </summary>
        private void nTextBox6_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox7.Focus();
            }
        }
    }
}
