/*
 * Keyboard navigation, emptiness checks, running totals and data sync for a form with two editable
 * grids (grid1 and grid2) and a list grid, grid3. The focusToGrid and wichGridFocus fields decide
 * which grid's keystrokes are taken over, and grid1Empty and grid2Empty are recorded for other
 * code to read. Totals are summed from the Tag of each row's price cell and written to labels: Tag
 * holds the raw number and Text holds the formatted money string. Database reads go through
 * MainAction.PublicSelect and are always filtered by PublicVars.fpCode. Edited or deleted factor
 * rows are pushed to an FTP host, and edits are merged into one JSON array file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net;
using Public.DBManagement;
using System.Drawing;
using System.Security.Cryptography;
using Public;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// Intercepts arrow and Return keys only while a grid has focus, so they move between
        /// visible cells instead of running the grid's default handling. Every handled key returns
        /// true, even when the move throws (for example, stepping past the first or last row), so
        /// the key is consumed either way. Any other key, or a message that is not one of the two
        /// tested codes, falls through to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // grid1 and grid2 are handled by two blocks with the same logic, selected by the
            // wichGridFocus string; any other value handles nothing here.
            if (focusToGrid == true)
            {
                if (wichGridFocus == "grid1")
                {

                    // Only the two message codes tested here are handled; every other message for
                    // the same key goes to the base handler.
                    if (msg.Msg == 0x0100 || msg.Msg == 0x0104)
                    {

                        switch (keyData)
                        {
                            // Return works like Tab across visible columns. From the last visible
                            // column it jumps to column 0 of the next row; otherwise it moves to
                            // the next visible column. colCount is counted but plays no part in
                            // the move.
                            case Keys.Return:
                                try
                                {

                                    int colCount = 0;

                                    for (int i = 0; i < grid1.Columns.Count; i++)
                                    {
                                        if (grid1.Columns[i].Visible == true)
                                            colCount = colCount + 1;
                                    }
                                    // Example: if the visible columns are 0, 2 and 5 and the cell
                                    // is in column 5, focus goes to column 0 of the row below.
                                    if (grid1.CurrentCell.ColumnIndex == getLastVisibleColIndexGrid1())
                                    {
                                        grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex + 1];
                                    }
                                    else
                                    {

                                        // A result of 0 is treated as a wrap past the end of the
                                        // row, so the move goes to the next row instead of back to
                                        // the start of the current one.
                                        int cc = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                        if (cc == 0)
                                            grid1.CurrentCell = grid1[cc, grid1.CurrentCell.RowIndex + 1];
                                        else
                                            grid1.CurrentCell = grid1[cc, grid1.CurrentCell.RowIndex];
                                    }



                                }
                                catch { }
                                // The key is reported as handled even if the move failed inside
                                // the try, so the grid never sees Return.
                                return true;
                            // Right moves to the previous visible column and Left to the next one,
                            // so the arrow direction is the reverse of column-index order.
                            case Keys.Right:

                                try
                                {

                                    int cc = getPrevVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                    grid1.CurrentCell = grid1[cc, grid1.CurrentCell.RowIndex];
                                }
                                catch { }
                                return true;
                            case Keys.Left:
                                try
                                {

                                    int cc = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                    grid1.CurrentCell = grid1[cc, grid1.CurrentCell.RowIndex];
                                }
                                catch { }
                                return true;
                            // Up and Down keep the column and change the row by one; at the first
                            // or last row the indexer throws and the cell stays put.
                            case Keys.Up:

                                try
                                {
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
                        }
                    }
                }

            }
            // Same navigation as the grid1 block, applied to grid2, using
            // getLastVisibleColIndexGrid2 for the end-of-row test.
            if (focusToGrid == true)
            {
                if (wichGridFocus == "grid2")
                {
                    if (msg.Msg == 0x0100 || msg.Msg == 0x0104)
                    {
                        switch (keyData)
                        {
                            case Keys.Return:
                                try
                                {

                                    int colCount = 0;

                                    for (int i = 0; i < grid2.Columns.Count; i++)
                                    {
                                        if (grid2.Columns[i].Visible == true)
                                            colCount = colCount + 1;
                                    }
                                    if (grid2.CurrentCell.ColumnIndex == getLastVisibleColIndexGrid2())
                                    {
                                        grid2.CurrentCell = grid2[0, grid2.CurrentCell.RowIndex + 1];
                                    }
                                    else
                                    {

                                        int cc = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                        if (cc == 0)
                                            grid2.CurrentCell = grid2[cc, grid2.CurrentCell.RowIndex + 1];
                                        else
                                            grid2.CurrentCell = grid2[cc, grid2.CurrentCell.RowIndex];
                                    }



                                }
                                catch { }
                                return true;
                            case Keys.Right:

                                try
                                {

                                    int cc = getPrevVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                    grid2.CurrentCell = grid2[cc, grid2.CurrentCell.RowIndex];
                                }
                                catch { }
                                return true;
                            case Keys.Left:
                                try
                                {

                                    int cc = getNextVisibleColIndex(grid2.CurrentCell.ColumnIndex);
                                    grid2.CurrentCell = grid2[cc, grid2.CurrentCell.RowIndex];
                                }
                                catch { }
                                return true;
                            case Keys.Up:

                                try
                                {
                                    grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex - 1];
                                }
                                catch { }
                                return true;
                            case Keys.Down:

                                try
                                {
                                    grid2.CurrentCell = grid2[grid2.CurrentCell.ColumnIndex, grid2.CurrentCell.RowIndex + 1];
                                }
                                catch { }

                                return true;
                        }
                    }
                }

            }
            // Reached when no grid has focus, no grid name matches, the message code differs, or
            // the key is not one of the five handled keys.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Sets grid1Empty from the row count and the first row's cells. Exactly two rows with no
        /// product and no depo in row 0 counts as empty. Any other count, including zero or one
        /// row, sets it to false.
        /// </summary>
        void IsGrid1Empty()
        {
            // Example: the row-0 data is checked only when the count is exactly 2; with three rows
            // the grid is marked not empty without looking at cells.
            if (grid1.Rows.Count == 2)
            {
                if ((grid1["product", 0].Value == null) && (grid1["depo", 0].Value == null))
                {
                    grid1Empty = true;
                }
                else
                {
                    grid1Empty = false;
                }
            }
            else
            {
                grid1Empty = false;
            }
        }
        /// <summary>
        /// Same test as IsGrid1Empty for grid2, but only the product1 cell of row 0 decides
        /// emptiness.
        /// </summary>
        void IsGrid2Empty()
        {
            if (grid2.Rows.Count == 2)
            {
                if ((grid2["product1", 0].Value == null))
                {
                    grid2Empty = true;
                }
                else
                {
                    grid2Empty = false;
                }
            }
            else
            {
                grid2Empty = false;
            }
        }

        /// <summary>
        /// For each row of both grids, uploads an empty string to an FTP path named by that row's
        /// primary key under factor-delete, so one empty file per row marks it for deletion.
        /// </summary>
        void EvsaLiaDelete()
        {
            try
            {
                if (grid1.Rows.Count > 0)
                {
                    // The loop stops one short of Rows.Count, so the last row is never uploaded. A
                    // row whose pk cell is null throws, which ends all further uploads, including
                    // every grid2 row.
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        WebClient request = new WebClient();
                        request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
                        string localFile = "ftp://" + EvsaLia.FtpHost + "/factor/factor-delete/" + grid1["pk", i].Value.ToString();
                        request.UploadString(localFile, "");
                    }

                }

                if (grid2.Rows.Count > 0)
                {
                    for (int i = 0; i < grid2.Rows.Count - 1; i++)
                    {
                        WebClient request = new WebClient();
                        request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
                        string localFile = "ftp://" + EvsaLia.FtpHost + "/factor/factor-delete/" + grid2["pk1", i].Value.ToString();
                        request.UploadString(localFile, "");
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure at any row shows its message and skips the remaining rows of both
                // grids; rows already uploaded stay uploaded.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds JSON for the edited body rows of one factor header and appends it to a shared
        /// update file, either on the FTP host ("network") or at savePath ("local"), then pings a
        /// server script. Each header becomes a JSON array of per-row objects, and all headers form
        /// an outer array. Nothing happens if the header has no car reception (carreceptionpk must
        /// be above 0) or belongs to another fpCode.
        /// </summary>
        void EvsaLiaEdit(long factorPK, string saveMode, string savePath)//saveMode = local and Network
        {
            try
            {
                DataTable dtDarkhast = new DataTable();
                dtDarkhast = MainAction.PublicSelect("select * from factorHeader where carreceptionpk > 0 and factorHeader.fpCode = " + PublicVars.fpCode + " and pk = " + factorPK);
                if (dtDarkhast.Rows.Count < 1)
                {
                    // Returning here means no file is read or written and no script is called.
                    return;
                }

                int sumHeaderPK = 0;
                int sumDetailsPK = 0;

                DataTable dtD = new DataTable();
                dtD = MainAction.PublicSelect("select * from factorHeader where carreceptionpk > 0 and factorHeader.fpCode = " + PublicVars.fpCode + " and pk = " + factorPK);

                // Counts headers that have at least one edited body row (edited = '1'); this count
                // sizes listItem, so only those headers take a slot below.
                for (int i = 0; i < dtD.Rows.Count; i++)
                {
                    DataTable dtDarkhastBody = new DataTable();
                    dtDarkhastBody = MainAction.PublicSelect("select * from factorBody where headerCode = " + dtDarkhast.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode + " and factorBody.edited = '1'");
                    if (dtDarkhastBody.Rows.Count > 0)
                    {
                        sumDetailsPK++;
                    }
                }



                object[] list = new object[sumHeaderPK];
                object[] listItem = new object[sumDetailsPK];
                DataTable dtBody = new DataTable();
                // sumHeaderPK is reused as the next free slot in listItem, so a header with no
                // edited rows takes no slot and leaves no gap.
                for (int i = 0; i < dtDarkhast.Rows.Count; i++)
                {
                    dtBody = MainAction.PublicSelect("select * from factorBody where headerCode = " + dtDarkhast.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode + " and factorBody.edited = '1'");

                    list = null;
                    // A fresh array per header, sized to its edited body rows, so rows from
                    // different headers never mix.
                    list = new object[dtBody.Rows.Count];

                    for (int j = 0; j < dtBody.Rows.Count; j++)
                    {
                        DataTable dtH = new DataTable();

                        dtH = MainAction.PublicSelect("select pCode from carreception where pk = " + dtDarkhast.Rows[i]["carreceptionPK"] + " and fpCode = " + PublicVars.fpCode);

                        // Each edited body row becomes one Hashtable, serialized as a JSON object
                        // that mixes header fields (codes, description, time, date, user, overhead
                        // cost) with row fields (product, depo, quantity, prices). dtH must return
                        // a reception row, because row 0 is read without a check.
                        Hashtable ht = new Hashtable();
                        ht["receptionCode"] = dtH.Rows[0]["pcode"];
                        ht["factorCode"] = dtDarkhast.Rows[i]["code"];
                        ht["pkCode"] = dtBody.Rows[j]["pk"];
                        ht["HeaderDescription"] = dtDarkhast.Rows[i]["Description"];
                        ht["time"] = dtDarkhast.Rows[i]["time"];
                        ht["date"] = dtDarkhast.Rows[i]["date"];
                        ht["User"] = Class1.GetUserCode(Convert.ToInt64(dtDarkhast.Rows[i]["userPK"]));
                        ht["productName"] = Class1.GetProductName(Convert.ToInt64(dtBody.Rows[j]["productPK"]));
                        ht["productCode"] = Class1.GetProductCode(Convert.ToInt64(dtBody.Rows[j]["productPK"]));
                        ht["depoName"] = Class1.GetDepoName(Convert.ToInt64(dtBody.Rows[j]["depoPK"]));
                        ht["quantity"] = dtBody.Rows[j]["littleUnitQuantity"];
                        ht["uniqPrice"] = dtBody.Rows[j]["uniqPrice"];

                        // The sum of totalPrice3 over all body rows of the header, edited or not,
                        // is the base for a percentage header discount. It is fetched again for
                        // every body row.
                        dtH = MainAction.PublicSelect("select sum(totalPrice3) as totalPrice3 from factorBody where headerCode = " + dtDarkhast.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);

                        // takhfifTypeAll "1" means the stored value is an amount; "2" means a
                        // percentage of the header total. Example: 10 with a total of 250000 gives
                        // Math.Round(10 * 250000 / 100) = 25000. Any other value gives 0.
                        if (dtDarkhast.Rows[i]["takhfifTypeAll"].ToString() == "1")
                        {
                            ht["takhfifPriceHeader"] = dtDarkhast.Rows[i]["takhfifPriceAll"];
                        }
                        else if (dtDarkhast.Rows[i]["takhfifTypeAll"].ToString() == "2")
                        {
                            ht["takhfifPriceHeader"] = Math.Round(Convert.ToDouble(dtDarkhast.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(dtH.Rows[0]["totalPrice3"]) / 100);

                        }
                        else
                        {
                            ht["takhfifPriceHeader"] = 0;
                        }
                        ht["afPriceHeader"] = dtDarkhast.Rows[i]["afPrice"];

                        // The per-row discount uses the same coding, but a percentage is taken of
                        // the row's own totalPrice1. Example: 5 on 40000 gives 2000.
                        if (dtBody.Rows[j]["takhfifType"].ToString() == "1")
                        {
                            ht["takhfifPriceBody"] = dtBody.Rows[j]["takhfifPrice"];
                        }
                        else if (dtBody.Rows[j]["takhfifType"].ToString() == "2")
                        {
                            ht["takhfifPriceBody"] = Math.Round(Convert.ToDouble(dtBody.Rows[j]["takhfifPrice"]) * Convert.ToDouble(dtBody.Rows[j]["totalPrice1"]) / 100);

                        }
                        else
                        {
                            ht["takhfifPriceBody"] = 0;
                        }



                        ht["afPriceBody"] = dtBody.Rows[j]["afPrice"];

                        ht["totalPrice1"] = dtBody.Rows[j]["totalPrice1"];
                        ht["totalPrice2"] = dtBody.Rows[j]["totalPrice2"];
                        ht["totalPrice3"] = dtBody.Rows[j]["totalPrice3"];

                        ht["hazinehPrice"] = dtDarkhast.Rows[i]["hazinehPrice"];
                        ht["hazinehDescription"] = dtDarkhast.Rows[i]["hazinehDescription"];

                        list[j] = ht;

                    }
                    // A header whose edited-row query came back empty is left out of the output
                    // array.
                    if (list.Length != 0)
                    {
                        listItem[sumHeaderPK] = list;
                        sumHeaderPK++;
                    }
                }
                string strShowSMS = string.Empty;

                // The existing file text is read first so the new array can be merged into it
                // rather than replacing it. A missing local file leaves the text empty.
                if (saveMode == "network")
                {
                    WebClient request = new WebClient();
                    request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
                    request.Encoding = System.Text.Encoding.UTF8;
                    string localFile = "ftp://" + EvsaLia.FtpHost + "/factor/factor-update/factor-update.txt";
                    strShowSMS = request.DownloadString(localFile);
                    strShowSMS = strShowSMS.Trim();
                }

                if(saveMode == "local")
                {
                    if (File.Exists(savePath))
                        strShowSMS = File.ReadAllText(savePath);
                    strShowSMS = strShowSMS.Trim();
                }
                

                string strShowSMS1 = string.Empty;

                strShowSMS1 = JsonConvert.SerializeObject(listItem);

                // Merge rules: an empty or "[]" existing text is replaced by the new array; an
                // empty new batch keeps the existing text; otherwise the two arrays are joined.
                if (strShowSMS == string.Empty || strShowSMS == "[]")
                {
                    strShowSMS1 = JsonConvert.SerializeObject(listItem);
                }
                else if (listItem.Length == 0)
                {
                    strShowSMS1 = strShowSMS;
                }
                else
                {
                    // Example: existing "[A]" and new "[B]" become "[A" + "," + "B]" = "[A,B]".
                    // This only works because Trim removed the trailing newline, so the last
                    // character is the closing bracket.
                    strShowSMS = strShowSMS.Remove(strShowSMS.Length - 1, 1);
                    strShowSMS = strShowSMS + ",";

                    strShowSMS1 = strShowSMS1.Remove(0, 1);
                    strShowSMS1 = strShowSMS + strShowSMS1;
                }


                if (saveMode == "network")
                {
                    WebClient request = new WebClient();
                    request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
                    request.Encoding = System.Text.Encoding.UTF8;
                    string localFile = "ftp://" + EvsaLia.FtpHost + "/factor/factor-update/factor-update.txt";
                    request.UploadString(localFile, strShowSMS1);
                }


                // Both local branches overwrite the whole file with the merged text; File.Create
                // is only needed when the file does not exist. WriteLine adds a newline, which the
                // Trim on the next read removes.
                if (saveMode == "local")
                {
                    if (!File.Exists(savePath))
                    {
                        File.Create(savePath).Close();
                        TextWriter tw = new StreamWriter(savePath);
                        tw.WriteLine(strShowSMS1);
                        tw.Close();
                    }
                    else if (File.Exists(savePath))
                    {
                        TextWriter tw = new StreamWriter(savePath);
                        tw.WriteLine(strShowSMS1);
                        tw.Close();
                    }
                }



                // Calls the server script after writing, with caching disabled so each call
                // reaches the server; any failure here is ignored and does not reach the outer
                // message box.
                try
                {
                    WebRequest request1 = WebRequest.Create("http://" + EvsaLia.Host + "/crm/plugin/example-vendor/factor/execute/factor.php");
                    request1.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                    WebResponse response1 = request1.GetResponse();
                    response1.Close();
                    dataStream.Close();
                }
                catch (Exception)
                {
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Recomputes the invoice figures from both grids: subtotal into label6, discount into
        /// label8, the AF amount into label26, and the final amount into label9. Each label keeps
        /// its number in Tag and a money-formatted string in Text.
        /// </summary>
        void CalculateTotalPrice()
        {
            double grand = 0;

            double totalHeader = 0;
            for (int r = 0; r < grid1.Rows.Count; r++)
            {
                totalHeader = totalHeader + Convert.ToDouble(grid1["totalPrice3", r].Tag);
            }
            for (int r = 0; r < grid2.Rows.Count; r++)
            {
                totalHeader = totalHeader + Convert.ToDouble(grid2["totalPrice3_1", r].Tag);
            }

            // label6.Tag holds the subtotal as a string; the percentage branches below read it
            // back as the base.
            label6.Tag = totalHeader.ToString();
            label6.Text = Class1.money(totalHeader.ToString());

            grand = totalHeader;

            //---------------- Takhfif -------------------
            if (comboBox3.SelectedIndex == 0)
            {
                // Index 0 means no discount. Indexes 1 and 2 mean a fixed amount or a percentage
                // read from nTextBox2. Any other index leaves label8 as it was.
                label8.Tag = "0";
                label8.Text = "0";
            }
            else if (comboBox3.SelectedIndex == 1)
            {
                // Fixed-amount discount: the value typed in nTextBox2 is used as is. If converting
                // it fails, the catch resets the discount to 0. label7.Tag receives the raw text
                // here.
                try
                {
                    if (nTextBox2.Text == string.Empty)
                    {
                        label8.Tag = 0;
                        label8.Text = "0";
                        label7.Tag = 0;
                    }
                    label8.Tag = Convert.ToDouble(nTextBox2.SimpleText);
                    label8.Text = Class1.money(label8.Tag.ToString());
                    label7.Tag = nTextBox2.SimpleText;
                }
                catch
                {
                    label8.Tag = 0;
                    label8.Text = "0";
                }
            }
            else if (comboBox3.SelectedIndex == 2)
            {
                if (nTextBox2.Text == string.Empty)
                {
                    label8.Tag = 0;
                    label8.Text = "0";
                    label7.Tag = 0;
                }
                if (nTextBox2.SimpleText != string.Empty)
                {
                    try
                    {
                        // Percentage discount of the subtotal, rounded to a whole amount. Example:
                        // 5 on 200000 gives 10000, which is also copied to label7.Tag.
                        label8.Tag = Math.Round(Convert.ToDouble(nTextBox2.SimpleText) * Convert.ToDouble(label6.Tag) / 100);
                        label8.Text = Class1.money(label8.Tag.ToString());
                        label7.Tag = label8.Tag;
                    }
                    catch
                    {
                        label8.Tag = 0;
                        label8.Text = "0";
                    }
                }
                else
                {
                    label8.Tag = 0;
                    label8.Text = "0";
                }
            }

            //---------------------- AF  --------------------
            if (comboBox5.SelectedIndex == 1)
            {//قيمت
                // Index 1: the AF amount is taken directly from nTextBox1, or 0 when the box is
                // empty.
                try
                {
                    if (nTextBox1.Text == string.Empty)
                    {
                        label26.Tag = "0";
                    }
                    else
                    {
                        label26.Tag = Convert.ToDouble(nTextBox1.SimpleText);
                    }
                    label26.Text = Class1.money(label26.Tag.ToString());

                }
                catch
                {
                    label26.Tag = 0;
                    label26.Text = "0";
                }
            }
            else if (comboBox5.SelectedIndex == 2)
            {//درصد
                if (nTextBox1.SimpleText != string.Empty)
                {
                    try
                    {

                        // Index 2: the percentage of the subtotal is added to the value already in
                        // label11.Tag. Example: 9 on 200000 with label11.Tag 0 gives 18000. If
                        // comboBox5 is at any other index, label26 keeps its previous value.
                        label26.Tag = Convert.ToDouble(label11.Tag) + Convert.ToDouble(nTextBox1.SimpleText) * Convert.ToDouble(label6.Tag) / 100;
                        label26.Text = Class1.money(label26.Tag.ToString());

                    }
                    catch
                    {
                        label26.Tag = "0";
                        label26.Text = "0";
                    }
                }
                else
                {
                    label26.Tag = "0";
                    label26.Text = "0";
                }
            }

            // Final amount = subtotal − discount + AF, with each Tag converted to Int64 first.
            // Example: 200000 − 10000 + 18000 = 208000.
            label9.Tag = (Convert.ToInt64(label6.Tag) - Convert.ToInt64(label8.Tag) + Convert.ToInt64(label26.Tag)).ToString();
            label9.Text = Class1.money(label9.Tag.ToString());

        }
        /// <summary>
        /// Estimates the gain on selling a product. It subtracts the product's average purchase
        /// price (the mean totalPrice1 of body rows on headers of type 'kharid' or 'bforoosh') from
        /// the unit price, multiplies by quantity, then takes off the discount and the AF amount.
        /// </summary>
        double SZCalc(long productPK_1, double quantity_1, double takhfifPrice_1, double af_1, double uniqPrice_1)
        {
            DataTable dtKharid2 = new DataTable();
            dtKharid2 = MainAction.PublicSelect("select avg(totalPrice1) as avgPrice from factorBody " +
                "inner join factorHeader on factorHeader.pk = factorBody.headerCode " +
                "where (factorHeader.factortype ='kharid' or factorHeader.factortype ='bforoosh') " +
                "and factorBody.productPK = " + productPK_1 + " and factorBody.fpCode = " + PublicVars.fpCode);

            double avgPrice1 = 0;
            // With no matching purchase rows, the average is NULL and is treated as 0, so the
            // whole sale price counts as gain.
            if (dtKharid2.Rows[0]["avgPrice"] == System.DBNull.Value)
            {
                avgPrice1 = 0;
            }
            else
            {
                avgPrice1 = Convert.ToDouble(dtKharid2.Rows[0]["avgPrice"]);
            }

            // Example: unit price 120, average 100, quantity 3, discount 10, AF 5 gives (120 −
            // 100) × 3 − 10 − 5 = 45.
            return (uniqPrice_1 - avgPrice1) * quantity_1 - takhfifPrice_1 - af_1;

        }
        /// <summary>
        /// Writes 1-based row numbers into grid1's row headers, including the last row. Each row
        /// has its own try, so one failure does not stop the others.
        /// </summary>
        void SetRowNo()
        {
            //-------------  row number ----------------
            try
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    try
                    {
                        grid1.Rows[i].HeaderCell.Value = (i + 1).ToString();
                    }
                    catch { }
                }

            }
            catch { }
        }
        /// <summary>
        /// Same 1-based row numbering as SetRowNo, applied to grid2.
        /// </summary>
        void SetRowNo2()
        {
            //-------------  row number ----------------
            try
            {
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    try
                    {
                        grid2.Rows[i].HeaderCell.Value = (i + 1).ToString();
                    }
                    catch { }
                }

            }
            catch { }
        }

        /// <summary>
        /// Shows in label5 the total price of the customer's cheques (dahandeh matches customerPK)
        /// whose state is not 3, 4 or 5. label5 is reset to 0 first, so a customer with no such
        /// cheques shows 0.
        /// </summary>
        void PassNoCheque(long customerPK)
        {
            label5.Tag = 0;
            label5.Text = "0";
            DataTable dtPNcheque = new DataTable();

            dtPNcheque = MainAction.PublicSelect("select price, number from cheque where " +
                "(state <> 3 and state <> 4 and state <> 5) and dahandeh = " + customerPK +
                " and fpCode = " + PublicVars.fpCode);

            if (dtPNcheque.Rows.Count < 1)
            {
                return;
            }
            double totalPN = 0;
            for (int k = 0; k < dtPNcheque.Rows.Count; k++)
            {
                totalPN = totalPN + Convert.ToDouble(dtPNcheque.Rows[k]["price"]);

            }
            // Example: two qualifying cheques of 300000 and 150000 give label5.Tag 450000.
            label5.Tag = totalPN;
            label5.Text = Class1.money(totalPN.ToString());

        }

        /// <summary>
        /// Sums the totalPrice3 Tags of every grid1 row into label28; a null Tag counts as 0. This
        /// is the same sum CalculateTotalPrice takes over grid1.
        /// </summary>
        void totalPriceGrid1TotalPrice3()
        {
            label28.Tag = 0;
            label28.Text = "0";
            double total = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                total = total + Convert.ToDouble(grid1["totalPrice3", i].Tag);
            }
            label28.Tag = total;
            label28.Text = Class1.money(total.ToString());
        }

        /// <summary>
        /// Sums the totalPrice3_1 Tags of every grid2 row into label29, in the same way as the
        /// grid1 total.
        /// </summary>
        void totalPriceGrid1TotalPrice3_1()
        {
            label29.Tag = 0;
            label29.Text = "0";
            double total = 0;
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                total = total + Convert.ToDouble(grid2["totalPrice3_1", i].Tag);
            }
            label29.Tag = total;
            label29.Text = Class1.money(total.ToString());
        }

        /// <summary>
        /// Queues a new-factor SMS only when the fpCode's SettingSMS row has carfixFactorNew set to
        /// "1" and a carfixFactorNew pattern exists. Without settings it returns silently; without
        /// a pattern it shows a notice instead.
        /// </summary>
        void SendSMSNew(long sanadPK)
        {
            DataTable dtSMSSetting = new DataTable();

            dtSMSSetting = MainAction.PublicSelect("select * from SettingSMS where fpCode= " + PublicVars.fpCode);

            if (dtSMSSetting.Rows.Count < 1)
            {
                return;
            }
            if (dtSMSSetting.Rows[0]["carfixFactorNew"].ToString() == "1")
            {

                DataTable dtPattern = new DataTable();

                dtPattern = MainAction.PublicSelect("select * from smsPattern where part = 'carfixFactorNew' and fpCode = " + PublicVars.fpCode);

                if (dtPattern.Rows.Count < 1)
                {
                    MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                else
                {
                    DataTable dtF = new DataTable();

                    // The factor header for sanadPK must exist, since row 0 is read without a
                    // check. Its customerPK is used both as the recipient id and to look up the
                    // mobile number passed to SendSMSToBuffer.
                    dtF = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + PublicVars.fpCode);

                    Class1 c = new Class1();
                    c.SendSMSToBuffer("carfixFactorNewSM", "carfixFactorNew",
                      Convert.ToInt64(dtF.Rows[0]["customerPK"]),
                        sanadPK, dtPattern.Rows[0]["pattern"].ToString(),
                        Class1.GetCustomerMobile(Convert.ToInt64(dtF.Rows[0]["customerPK"])), 0, PublicVars.fpCode);

                }
            }
        }


        /// <summary>
        /// Reloads grid3 from the carSD table, sorted by name then time. The grid is cleared first
        /// so old rows never remain, and an empty result leaves it empty.
        /// </summary>
        void Grid3_Refresh()
        {
            grid3.Rows.Clear();
            DataTable dtGrid = new DataTable();
            dtGrid = MainAction.PublicSelect("select * from carSD where fpCode = " + PublicVars.fpCode + " order by name,time");

            if (dtGrid.Rows.Count > 0)
            {
                // All rows are added in one call, then filled by index, so grid row i matches
                // result row i.
                grid3.Rows.Add(dtGrid.Rows.Count);

                for (int i = 0; i < dtGrid.Rows.Count; i++)
                {
                    grid3["name3", i].Value = dtGrid.Rows[i]["name"].ToString();
                    grid3["pk3", i].Value = dtGrid.Rows[i]["pk"].ToString();
                    grid3["time3", i].Value = dtGrid.Rows[i]["time"].ToString();
                }

            }
        }

        /// <summary>
        /// Unticks every grid3 row and resets its name cell to a white background, undoing any
        /// selection marking.
        /// </summary>
        void DeSelectGrid3()
        {
            for (int i = 0; i < grid3.Rows.Count; i++)
            {
                grid3["tik3", i].Value = false;
                grid3["name3", i].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Rebuilds three in-memory tables from the given discount header keys: takhfifatTbl gets
        /// each header's pk and name, takhfifatProductTbl gets type-1 body lines, and
        /// takhfifatKhadamatTbl gets type-2 body lines. Each line holds headerPK, productPK as pk,
        /// and the percent. All three tables and label33 are cleared first, so an empty list leaves
        /// them empty.
        /// </summary>
        void GetInfoTakhfifat(List<long> tList)
        {
            label33.Tag = string.Empty;
            label33.Text = string.Empty;
            takhfifatProductTbl.Rows.Clear();
            takhfifatKhadamatTbl.Rows.Clear();
            takhfifatTbl.Rows.Clear();
            for (int i = 0; i < tList.Count; i++)
            {
                DataTable dtSabet = new DataTable();
                dtSabet = MainAction.PublicSelect("select * from cartakhfifat where pk = " + tList[i] + " and fpCode = " + PublicVars.fpCode);
                if (dtSabet.Rows.Count > 0)
                {
                    // A header goes into takhfifatTbl only when its key matches exactly one row,
                    // but its name and body lines are still loaded when more rows match. A key
                    // listed twice adds its rows twice.
                    if (dtSabet.Rows.Count == 1)
                    {
                        DataRow dr = takhfifatTbl.NewRow();
                        dr["pk"] = dtSabet.Rows[0]["pk"].ToString();
                        dr["name"] = dtSabet.Rows[0]["name"].ToString();
                        takhfifatTbl.Rows.Add(dr);

                    }
                    // Each name is prefixed with a dash, so the keys of headers "A" and "B" give
                    // label33.Text "-A-B". label33.Tag stays empty.
                    label33.Text += "-" + dtSabet.Rows[0]["name"].ToString();


                    DataTable dtnameTakhfifat2 = new DataTable();
                    // Body lines with type 1 are the product discounts, taken from the same header
                    // key as above.
                    dtnameTakhfifat2 = MainAction.PublicSelect("select * from cartakhfifatbody where headerPK = " + dtSabet.Rows[0]["pk"] + " and type = 1 and fpCode = " + PublicVars.fpCode);
                    if (dtnameTakhfifat2.Rows.Count > 0)
                    {
                        for (int x = 0; x < dtnameTakhfifat2.Rows.Count; x++)
                        {
                            DataRow dr = takhfifatProductTbl.NewRow();
                            dr["headerPK"] = dtSabet.Rows[0]["PK"];
                            dr["pk"] = dtnameTakhfifat2.Rows[x]["productPK"];
                            dr["percent"] = dtnameTakhfifat2.Rows[x]["takhfifpercent"];
                            takhfifatProductTbl.Rows.Add(dr);
                        }
                    }

                    DataTable dtnameTakhfifat3 = new DataTable();
                    // Type 2 lines go to the separate takhfifatKhadamatTbl, with the same columns
                    // as the product table.
                    dtnameTakhfifat3 = MainAction.PublicSelect("select * from cartakhfifatbody where headerPK = " + dtSabet.Rows[0]["pk"] + " and type = 2 and fpCode = " + PublicVars.fpCode);
                    if (dtnameTakhfifat3.Rows.Count > 0)
                    {
                        for (int x = 0; x < dtnameTakhfifat3.Rows.Count; x++)
                        {
                            DataRow dr = takhfifatKhadamatTbl.NewRow();
                            dr["headerPK"] = dtSabet.Rows[0]["PK"];
                            dr["pk"] = dtnameTakhfifat3.Rows[x]["productPK"];
                            dr["percent"] = dtnameTakhfifat3.Rows[x]["takhfifpercent"];
                            takhfifatKhadamatTbl.Rows.Add(dr);
                        }
                    }
                }
            }




        }




    }
}
