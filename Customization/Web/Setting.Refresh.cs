/*
 * Loads settings for a store website into this form's grids, drop-down lists, text boxes and
 * picture boxes, and reorders rows in two grids. Most methods query the web database through
 * conStringWeb. Rad2_Refresh, Rad6_Refresh, Rad8_Refresh and Grid5_Refresh query the local
 * database through MainAction.PublicSelect. Images are downloaded over FTP using the shared
 * ftpHost, ftpFolder, ftpUserName and ftpPassword fields. Grid5_Refresh filters by the period
 * selected in radDropDownList2, so Rad2_Refresh has to run first, and grid7_Refresh needs an item
 * selected in radDropDownList10. The move methods for grid2 also swap tools.toolRadif in the
 * database so that Grid2_Refresh rebuilds the same order.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;
using Public;

namespace Customization.Web
{
    public partial class Setting : System.Windows.Forms.Form
    {

        /// <summary>
        /// Fills grid7 with the rules whose type matches the tag selected in radDropDownList10. It
        /// then shows an image for that type in pictureBox2. A variables row with a val of "0", or
        /// no variables row at all, gives the static PNG named after the tag. Any other val is read
        /// as an imageGallery pk, and that image's thumbnail is shown. The image block after the
        /// row check runs even when no rule rows exist, so the picture and its Tag always end up
        /// set by that final block.
        /// </summary>
        void grid7_Refresh()
        {
            try
            {
                grid7.Rows.Clear();

                // Each single quote is doubled so the tag can sit inside the quoted SQL literals
                // below; for example O'x becomes O''x.
                string ruleType = Convert.ToString(radDropDownList10.SelectedItem.Tag).Replace("'", "''");

                DataTable dt = new DataTable();
                // Rows come back ordered by pk, so grid7's initial order follows pk and not any
                // order set with moveUpGrid7 or moveDownGrid7.
                dt = MainAction.PublicSelectWithConString("select * from rules where type = '" + ruleType + "' order by pk", conStringWeb);

                DataTable dt2 = new DataTable();
                // The variables row for this rule type is identified by major 'rules' and minor
                // 'public'; its val column holds either "0" or a gallery pk.
                dt2 = MainAction.PublicSelectWithConString("select * from variables where [key] = '" + ruleType + "' and major='rules' and minor = 'public'", conStringWeb);

                if (dt.Rows.Count > 0)
                {
                    // Rows.Add with a count adds that many empty rows at once, so the loop can
                    // write cells by index i without adding rows itself.
                    grid7.Rows.Add(dt.Rows.Count);

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string st2 = string.Empty;
                        // The stored type is lower-cased and mapped to a Persian display label, so
                        // "Pay" and "pay" give the same label; a type matching none of the six
                        // checks leaves the type7 cell empty.
                        if (dt.Rows[i]["type"].ToString().ToLower() == "kharidrules")
                        {
                            st2 = "قوانین خرید کالا";
                        }

                        if (dt.Rows[i]["type"].ToString().ToLower() == "order")
                        {
                            st2 = "تحویل";
                        }

                        if (dt.Rows[i]["type"].ToString().ToLower() == "support")
                        {
                            st2 = "پشتیبانی";
                        }

                        if (dt.Rows[i]["type"].ToString().ToLower() == "pay")
                        {
                            st2 = "پرداخت";
                        }

                        if (dt.Rows[i]["type"].ToString().ToLower() == "bforoosh")
                        {
                            st2 = "ضمانت بازگشت";
                        }

                        if (dt.Rows[i]["type"].ToString().ToLower() == "original")
                        {
                            st2 = "ضمانت اصل بودن کالا";
                        }

                        grid7["type7", i].Value = st2;
                        // The Tag keeps the raw stored type while Value shows the label, so the
                        // original value can still be read from the cell.
                        grid7["type7", i].Tag = dt.Rows[i]["type"].ToString();
                        grid7["name7", i].Value = dt.Rows[i]["name"].ToString();
                        grid7["description7", i].Value = dt.Rows[i]["description"].ToString();
                        grid7["pk7", i].Value = dt.Rows[i]["pk"].ToString();

                        // checkBox4 is one control shared by all rows, so after the loop it
                        // reflects the last row whose active is exactly "1" or "0"; rows with any
                        // other value leave it unchanged.
                        if (dt.Rows[i]["active"].ToString() == "1")
                        {
                            checkBox4.Checked = true;
                        }

                        if (dt.Rows[i]["active"].ToString() == "0")
                        {
                            checkBox4.Checked = false;
                        }            

                        // These boxes are cleared on every pass, so the net effect is that both
                        // are empty once at least one rule row exists.
                        textBox21.Text = string.Empty;
                        textBox22.Text = string.Empty;
                    }
               

                    if (dt2.Rows.Count == 0)
                    {
                        CommonHelpers c11 = new CommonHelpers();
                        byte[] filecontent11;
                        filecontent11 = c11.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                            "/wwwroot/ImagesStaticJalvabex/" + radDropDownList10.SelectedItem.Tag + ".png", ftpUserName, ftpPassword);

                        pictureBox2.Image = CommonHelpers.ConvertByteArrayToImage(filecontent11);                    
                    }

                    else if (dt2.Rows[0]["val"].ToString() == "0")
                    {
                        CommonHelpers c11 = new CommonHelpers();
                        byte[] filecontent11;
                        filecontent11 = c11.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                            "/wwwroot/ImagesStaticJalvabex/" + radDropDownList10.SelectedItem.Tag + ".png", ftpUserName, ftpPassword);

                        pictureBox2.Image = CommonHelpers.ConvertByteArrayToImage(filecontent11);
                    }

                    else
                    {
                        DataTable dt3 = new DataTable();
                        // val is concatenated unquoted as a numeric pk; if no gallery row matches,
                        // reading dt3.Rows[0] throws and the catch at the end shows the message.
                        dt3 = MainAction.PublicSelectWithConString("select pk,fileName from imageGallery where pk = " + dt2.Rows[0]["val"], conStringWeb);

                        CommonHelpers c11 = new CommonHelpers();
                        //تصاویر گالری
                        byte[] filecontent11;
                        // The thumbnail folder is used here, whereas GetInfo loads the main logo
                        // from the full-size image folder.
                        filecontent11 = c11.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                            "/wwwroot/imagesJalvabexThumb/" + dt3.Rows[0]["fileName"].ToString(), ftpUserName, ftpPassword);

                        pictureBox2.Image = CommonHelpers.ConvertByteArrayToImage(filecontent11);
                        pictureBox2.Tag = dt3.Rows[0]["PK"].ToString();
                    }                                    
                }

                // With no "variables" row, the static "<type>.png" image is shown. A Tag of 0
                // marks that no gallery image is chosen. A "val" of "0" is handled the same
                // way.
                if (dt2.Rows.Count == 0 || dt2.Rows[0]["val"].ToString() == "0")
                {
                    CommonHelpers c11 = new CommonHelpers();
                    byte[] filecontent11;
                    filecontent11 = c11.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                        "/wwwroot/ImagesStaticJalvabex/" + radDropDownList10.SelectedItem.Tag + ".png", ftpUserName, ftpPassword);

                    pictureBox2.Image = CommonHelpers.ConvertByteArrayToImage(filecontent11);
                    pictureBox2.Tag = 0;
                }

                else
                {
                    DataTable dt3 = new DataTable();
                    // Same gallery lookup as above; val is read from the first variables row only,
                    // even if several match.
                    dt3 = MainAction.PublicSelectWithConString("select pk,fileName from imageGallery where pk = " + dt2.Rows[0]["val"], conStringWeb);

                    CommonHelpers c11 = new CommonHelpers();
                    //تصاویر گالری
                    byte[] filecontent11;
                    filecontent11 = c11.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                        "/wwwroot/imagesJalvabexThumb/" + dt3.Rows[0]["fileName"].ToString(), ftpUserName, ftpPassword);

                    pictureBox2.Image = CommonHelpers.ConvertByteArrayToImage(filecontent11);
                    // In this branch the Tag is the gallery pk as a string, while the static-image
                    // branch stores the integer 0, so code reading the Tag sees two different
                    // types.
                    pictureBox2.Tag = dt3.Rows[0]["PK"].ToString();
                }
            }

            catch (Exception c)
            {
                // Any failure, such as a missing selection, an FTP error or an image that cannot
                // be converted, is shown only as its message, and grid7 keeps whatever rows were
                // filled before the error.
                MessageBox.Show(c.Message);
            }
        }

        /// <summary>
        /// Fills radDropDownList2 with the program's financial periods, labelled
        /// "company-period". It then selects the entry whose code equals PublicVars.fpCode, and
        /// falls back to the first entry.
        /// </summary>
        void Rad2_Refresh()
        {
            try
            {
                // Any exception from clearing is swallowed by the empty catch, so loading
                // continues on top of the existing items.
                radDropDownList2.Items.Clear();
            }

            catch
            {

            }

            // This reads the local database through PublicSelect, not the web connection string.
            DataTable dt = new DataTable();
            // The inner join drops any period that has no matching company.
            dt=MainAction.PublicSelect("select company.name as companyName,companyfp.name as fpName,companyFP.code from companyFp inner join company on company.pk = companyfp.companyid order by company.Name,companyFP.Name");

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem dt7 = new Telerik.WinControls.UI.RadListDataItem();
                    dt7.Tag = dt.Rows[i]["code"];
                    dt7.Text = dt.Rows[i]["companyName"].ToString() + "-" + dt.Rows[i]["fpName"].ToString();

                    // A new bold 12-point font is built for each item and assigned to that item
                    // only.
                    System.Drawing.Font dtfont7 = new System.Drawing.Font("b traffic", 12, FontStyle.Bold);
                    dt7.Font = dtfont7;
                    radDropDownList2.Items.Add(dt7);                   
                }

                // Selecting index 0 first means a non-empty list always has a selection, even when
                // no code matches PublicVars.fpCode in the loop below.
                radDropDownList2.SelectedIndex = 0;
            }

            for (int i = 0; i < radDropDownList2.Items.Count; i++)
            {
                // Example: with fpCode 5 and item codes 3, 5 and 8, index 1 is selected and the
                // loop stops; this conversion is outside any try, so a Tag that cannot be
                // converted throws to the caller.
                if (Convert.ToInt64(radDropDownList2.Items[i].Tag) == PublicVars.fpCode)
                {
                    radDropDownList2.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills grid1 with the web products of period webFpCode, sorted by name, keeping both the
        /// web pk and the pkHesabdari value for each row.
        /// </summary>
        void Grid1_Refresh()
        {
            try
            {
                grid1.Rows.Clear();

                DataTable dt = new DataTable();
                // webFpCode is concatenated unquoted, so it must be numeric text.
                dt = MainAction.PublicSelectWithConString("select * from products where fpCode = " + webFpCode + " order by name ", conStringWeb);

                if (dt.Rows.Count > 0)
                {
                    grid1.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {                        
                        grid1["pkhesabdari", i].Value = dt.Rows[i]["pkHesabdari"];
                        grid1["pkweb", i].Value = dt.Rows[i]["pk"];                       
                        grid1["code", i].Value = dt.Rows[i]["code"];
                        // The name cell shows the name and the serial on two lines; Trim removes
                        // the newline when the serial is empty, so "Pen" with no serial shows as
                        // just "Pen".
                        grid1["name", i].Value = (dt.Rows[i]["name"].ToString() + Environment.NewLine + dt.Rows[i]["serial"].ToString()).Trim();
                    }

                    // label18 is only updated when rows exist, so with zero products it keeps its
                    // previous count.
                    label18.Text = dt.Rows.Count.ToString();
                }
            }

            catch (Exception c)
            {
                MessageBox.Show(c.Message);
            }
        }

        /// <summary>
        /// Lists every productProperty row, sorted by name, in grid4 with its pk.
        /// </summary>
        void Grid4_Refresh()
        {
            try
            {
                // With an empty connection string the method does nothing, and grid4 is not even
                // cleared, so old rows stay visible.
                if (conStringWeb != string.Empty)
                {
                    grid4.Rows.Clear();
                    DataTable dt = new DataTable();
                    dt = MainAction.PublicSelectWithConString("select * from productProperty order by name ", conStringWeb);

                    if (dt.Rows.Count > 0)
                    {
                        grid4.Rows.Add(dt.Rows.Count);

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            grid4["pk4", i].Value = dt.Rows[i]["pk"];                            
                            grid4["name4", i].Value = dt.Rows[i]["name"].ToString().Trim();
                        }
                    }
                }
            }

            catch (Exception c)
            {
                MessageBox.Show(c.Message);
            }
        }

        /// <summary>
        /// Lists the local bank accounts of the period selected in radDropDownList2, then ticks
        /// CardSelectColumn for each account whose pk appears as hesabdariPK in the web
        /// PaymentHavaleh table. The empty catch ends the method with no message on any error,
        /// leaving grid5 filled only as far as it got.
        /// </summary>
        void Grid5_Refresh()
        {
            try
            {
                grid5.Rows.Clear();

                DataTable dt12 = new DataTable();
                // The Tag of the selected period is concatenated as the fpCode; if nothing is
                // selected, SelectedItem is null and the exception is swallowed by the empty
                // catch.
                dt12 = MainAction.PublicSelect("select * from bank1 where hesabNo <> '' and cardNo <> '' and fpCode = " + radDropDownList2.SelectedItem.Tag + "  order by name ");

                if (dt12.Rows.Count > 0)
                {
                    grid5.Rows.Add(dt12.Rows.Count);

                    for (int i = 0; i < dt12.Rows.Count; i++)
                    {
                        // Only rows with both card and account text are written; each part is
                        // labelled only when its trimmed text is non-blank, so a card "1234" with
                        // an account of " " gives just the card label and number.
                        if (dt12.Rows[i]["cardNo"].ToString() != string.Empty && dt12.Rows[i]["hesabNo"].ToString() != string.Empty)
                        {
                            string card = string.Empty;
                            string account = string.Empty;

                            if (dt12.Rows[i]["cardNo"].ToString().Trim() != string.Empty)
                            {
                                card = "شماره کارت: " + dt12.Rows[i]["cardNo"].ToString().Trim();
                            }

                            if (dt12.Rows[i]["hesabNo"].ToString().Trim() != string.Empty)
                            {
                                account = "شماره حساب: " + dt12.Rows[i]["hesabNo"].ToString().Trim();
                            }

                            grid5["card5", i].Value = (card + " " + account).Trim();
                            grid5["name5", i].Value = dt12.Rows[i]["benam"].ToString().Trim();
                            grid5["bank5", i].Value = dt12.Rows[i]["name2"].ToString().Trim();
                            // The local pk is kept in CardPkColumn so the second step can match it
                            // against hesabdariPK.
                            grid5[CardPkColumn.Name, i].Value = dt12.Rows[i]["pk"].ToString().Trim();
                        }
                    }
                }

                // dt12 is reused here for the web table, so the local bank rows are no longer
                // available after this line.
                dt12 = MainAction.PublicSelectWithConString("select * from PaymentHavaleh ", conStringWeb);

                if (dt12.Rows.Count > 0)
                {
                    // Each grid row is compared against every payment row, and the inner loop
                    // stops at the first match; rows with no match keep CardSelectColumn unset.
                    for (int i = 0; i < grid5.Rows.Count; i++)
                    {
                        for (int f = 0; f < dt12.Rows.Count; f++)
                        {
                            if (grid5[CardPkColumn.Name, i].Value.ToString() == dt12.Rows[f]["hesabdariPK"].ToString())
                            {

                                grid5[CardSelectColumn.Name, i].Value = true;
                                break;
                            }
                        }
                    }
                }
            }

            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// Fills grid2 with the tools rows, sorted by toolRadif. There is no try block, so a query
        /// error reaches the caller.
        /// </summary>
        void Grid2_Refresh()
        {
            grid2.Rows.Clear();

            DataTable dt = new DataTable();
            dt = MainAction.PublicSelectWithConString("select * from tools order by toolradif", conStringWeb);

            if (dt.Rows.Count > 0)
            {
                grid2.Rows.Add(dt.Rows.Count);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Only the two known place values get a Persian display label; any other place
                    // leaves the cell empty.
                    if (dt.Rows[i]["place"].ToString() == "storeMainPage")
                    {
                        grid2["place", i].Value = "صفحه اصلی فروشگاه";
                    }

                    if (dt.Rows[i]["place"].ToString() == "productsGroupPage")
                    {
                        grid2["place", i].Value = "صفحه دسته بندی کالا";
                    }


                    grid2["pk2", i].Value = dt.Rows[i]["pk"];                    
                    grid2["toolType", i].Value = dt.Rows[i]["toolType"];
                    grid2["toolPK", i].Value = dt.Rows[i]["toolPK"];
                    grid2["toolName", i].Value = dt.Rows[i]["toolName"];
                    grid2["toolTitle", i].Value = dt.Rows[i]["toolTitle"];                   
                    // radif2 holds toolRadif, which the move methods swap to change the display
                    // order.
                    grid2["radif2", i].Value = dt.Rows[i]["toolRadif"];
                }
            }
        }

        /// <summary>
        /// Moves the selected grid2 row up one place and swaps its toolRadif with the row above,
        /// both in the web database and in the grid, so a later Grid2_Refresh rebuilds the same
        /// order.
        /// </summary>
        void moveUpGrid2()
        {
            try
            {
                if (grid2.RowCount > 0)
                {
                    int RowsCount;

                    int i;
                    RowsCount = grid2.Rows.Count;
                    // i comes from the first selected cell, while the updates below use
                    // CurrentCell; both have to be in the same row, or the database swap and the
                    // grid move affect different rows.
                    i = grid2.SelectedCells[0].OwningRow.Index;

                    if (i == 0)  //If Current Row Is First
                    {
                        return;
                    }

                    // The first update gives the current row's pk the radif of the row above, and
                    // the second gives the row above the current radif; for example, radif 3 above
                    // and 4 current become 4 and 3.
                    MainAction.PublicIUDWithConString("update tools set toolRadif = " + grid2["Radif2", grid2.CurrentCell.RowIndex - 1].Value + " where pk = " + grid2["pk2", grid2.CurrentCell.RowIndex].Value, conStringWeb);
                    MainAction.PublicIUDWithConString("update tools set toolRadif = " + grid2["Radif2", grid2.CurrentCell.RowIndex].Value + " where pk = " + grid2["pk2", grid2.CurrentCell.RowIndex - 1].Value, conStringWeb);

                    // The grid values are swapped the same way, so they keep matching the
                    // database, for example 3 and 4 becoming 4 and 3.
                    object upRadif = grid2["radif2", grid2.CurrentCell.RowIndex - 1].Value;
                    grid2["radif2", grid2.CurrentCell.RowIndex - 1].Value = grid2["radif2", grid2.CurrentCell.RowIndex].Value;
                    grid2["radif2", grid2.CurrentCell.RowIndex].Value = upRadif;


                    DataGridViewRowCollection dgrc = grid2.Rows;
                    // The row above is taken out and reinserted at index i, which places it below
                    // the current row; for example, with i = 2, row 1 is removed, the current row
                    // slides to 1, and the removed row goes back in at 2.
                    DataGridViewRow dgr = dgrc[(i - 1)];
                    dgrc.Remove(dgr);
                    // Frozen is cleared before reinsertion, so the moved row carries no frozen
                    // state into its new position.
                    dgr.Frozen = false;
                    dgrc.Insert(i, dgr);
                    grid2.ClearSelection();
                    // The selection follows the moved row to its new index, i - 1.
                    grid2.Rows[i - 1].Selected = true;
                }
            }

            catch (Exception b)
            {
                // The two updates are separate calls, so if the second one fails after the first
                // succeeds, the error message is shown with only one radif changed in the
                // database.
                MessageBox.Show(b.Message);
            }
        }

        /// <summary>
        /// Moves the selected grid7 row up one place in the grid only; nothing is written to the
        /// database, so grid7_Refresh brings back the pk order.
        /// </summary>
        void moveUpGrid7()
        {
            try
            {
                if (grid7.RowCount > 0)
                {
                    int RowsCount;

                    int i;
                    RowsCount = grid7.Rows.Count;
                    // Index 0 returns early, since there is no row above the first one.
                    i = grid7.SelectedCells[0].OwningRow.Index;

                    if (i == 0)  //If Current Row Is First
                    {
                        return;
                    }                                   

                    // The same remove-and-reinsert step as in moveUpGrid2: the row above goes back
                    // in at i, so the selected row ends up at i - 1.
                    DataGridViewRowCollection dgrc = grid7.Rows;
                    DataGridViewRow dgr = dgrc[(i - 1)];
                    dgrc.Remove(dgr);
                    dgr.Frozen = false;
                    dgrc.Insert(i, dgr);
                    grid7.ClearSelection();
                    grid7.Rows[i - 1].Selected = true;                  
                }
            }

            catch (Exception b)
            {
                MessageBox.Show(b.Message);
            }
        }

        /// <summary>
        /// Moves the selected grid2 row down one place and swaps its toolRadif with the row below,
        /// in the database and in the grid.
        /// </summary>
        void moveDownGrid2()
        {
            try
            {
                if (grid2.RowCount > 0)
                {
                    int RowsCount;

                    int i;
                    RowsCount = grid2.Rows.Count;
                    i = grid2.SelectedCells[0].OwningRow.Index;



                    // The last-row check uses CurrentCell, while the move uses i from the
                    // selection, so both need to be the same row.
                    if (grid2.CurrentCell.RowIndex == grid2.Rows.Count - 1)  //If Current Row Is  Last
                    {
                        return;
                    }

                    // Mirror of the move up case: with radif 4 current and 5 below, the current
                    // row gets 5 and the row below gets 4.
                    MainAction.PublicIUDWithConString("update tools set toolRadif = " + grid2["Radif2", grid2.CurrentCell.RowIndex + 1].Value + " where pk = " + grid2["pk2", grid2.CurrentCell.RowIndex].Value, conStringWeb);
                    MainAction.PublicIUDWithConString("update tools set toolRadif = " + grid2["Radif2", grid2.CurrentCell.RowIndex].Value + " where pk = " + grid2["pk2", grid2.CurrentCell.RowIndex + 1].Value, conStringWeb);


                    // As in the move up case, the grid order values are swapped to match the
                    // database.
                    object downRadif = grid2["radif2", grid2.CurrentCell.RowIndex + 1].Value;
                    grid2["radif2", grid2.CurrentCell.RowIndex + 1].Value = grid2["radif2", grid2.CurrentCell.RowIndex].Value;
                    grid2["radif2", grid2.CurrentCell.RowIndex].Value = downRadif;



                    DataGridViewRowCollection dgrc = grid2.Rows;


                    // The row below is taken out and reinserted at i, above the current row; for
                    // example, with i = 1, row 2 is removed and inserted at 1, which pushes the
                    // selected row to 2, that is i + 1.
                    DataGridViewRow dgr = dgrc[(i + 1)];
                    dgrc.Remove(dgr);
                    dgr.Frozen = false;
                    dgrc.Insert(i, dgr);
                    grid2.ClearSelection();
                    // The selection moves to i + 1, where the originally selected row now sits.
                    grid2.Rows[i + 1].Selected = true;
                }
            }

            catch (Exception b)
            {
                MessageBox.Show(b.Message);
            }
        }

        /// <summary>
        /// Moves the selected grid7 row down one place in the grid only, with no database write,
        /// using the same remove-and-reinsert step as moveDownGrid2.
        /// </summary>
        void moveDownGrid7()
        {
            try
            {
                if (grid7.RowCount > 0)
                {
                    int RowsCount;

                    int i;
                    RowsCount = grid7.Rows.Count;
                    i = grid7.SelectedCells[0].OwningRow.Index;
                   
                    // The last row returns early, since nothing sits below it.
                    if (grid7.CurrentCell.RowIndex == grid7.Rows.Count - 1)  //If Current Row Is  Last
                    {
                        return;
                    }

                    DataGridViewRowCollection dgrc = grid7.Rows;
                    
                    DataGridViewRow dgr = dgrc[(i + 1)];
                    dgrc.Remove(dgr);
                    dgr.Frozen = false;
                    dgrc.Insert(i, dgr);
                    grid7.ClearSelection();
                    grid7.Rows[i + 1].Selected = true;                    
                }
            }

            catch (Exception b)
            {
                MessageBox.Show(b.Message);
            }
        }

        /// <summary>
        /// Copies the first row of the web Setting table into the form's text boxes, check boxes
        /// and currency list, and then downloads the main logo over FTP into pictureBox1. There is
        /// no try block here, so errors in parsing, querying or downloading reach the caller. If
        /// the Setting table is empty, nothing on the form is changed.
        /// </summary>
        void GetInfo()
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelectWithConString("select * from Setting", conStringWeb);

            if (dt.Rows.Count > 0)
            {
                textBox10.Text = dt.Rows[0]["sitetitle"].ToString();
                nTextBox2.Text = dt.Rows[0]["productImageScale"].ToString();
                nTextBox3.Text = dt.Rows[0]["productImageQuality"].ToString();
                nTextBox4.Text = dt.Rows[0]["productLogoScale"].ToString();

                // The flags are stored as text: only "1" checks the box, and any other value,
                // including an empty one, unchecks it.
                if (dt.Rows[0]["productHasLogo"].ToString() == "1")
                {
                    checkBox3.Checked = true;
                }

                else
                {
                    checkBox3.Checked = false;
                }

                if (dt.Rows[0]["noLicense"].ToString() == "1")
                {
                    checkBox5.Checked = true;
                }

                else
                {
                    checkBox5.Checked = false;
                }

                for (int i = 0; i < radDropDownList4.Items.Count; i++)
                {
                    // The stored money value is matched against each item's Tag text; if nothing
                    // matches, radDropDownList4 keeps its current selection.
                    if (dt.Rows[0]["money"].ToString() == radDropDownList4.Items[i].Tag.ToString())
                    {
                        radDropDownList4.SelectedIndex = i;
                        break;
                    }
                }              
               
                if (dt.Rows[0]["showInToman"].ToString() == "1")
                {
                    checkBox2.Checked = true;
                }

                else
                {
                    checkBox2.Checked = false;
                }

                // Colours are stored as hex text, and an empty value leaves the text box's back
                // colour as it was.
                textBox11.Text = dt.Rows[0]["basebackColor"].ToString();

                if (dt.Rows[0]["basebackColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    // Convert.ToInt32 with base 16 parses the hex text, and FromArgb(int) takes
                    // alpha from the top byte; the colour is then rebuilt from R, G and B to make
                    // it opaque. For example, "FF8800" parses to alpha 0, and the rebuilt colour
                    // is an opaque orange. Text that isn't valid hex throws FormatException.
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["basebackColor"].ToString(), 16));
                    textBox11.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }

                textBox12.Text = dt.Rows[0]["baseTextColor"].ToString();

                if (dt.Rows[0]["baseTextColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["baseTextColor"].ToString(), 16));
                    textBox12.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }

                textBox20.Text = dt.Rows[0]["footerColor"].ToString();

                if (dt.Rows[0]["footerColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["footerColor"].ToString(), 16));
                    textBox20.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }

                textBox23.Text = dt.Rows[0]["footerTitleColor"].ToString();

                if (dt.Rows[0]["footerTitleColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["footerTitleColor"].ToString(), 16));
                    textBox23.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }

                textBox24.Text = dt.Rows[0]["footerTextColor"].ToString();

                if (dt.Rows[0]["footerTextColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["footerTextColor"].ToString(), 16));
                    textBox24.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }

                textBox17.Text = dt.Rows[0]["aboutUSShortDescription"].ToString();
                textBox16.Text = dt.Rows[0]["aboutUSLongDescription"].ToString();

                if (dt.Rows[0]["aboutUSShortDescriptionTextColor"].ToString() == string.Empty)
                {

                }

                else
                {
                    // Here only textBox18's back colour is set from the stored colour; its text is
                    // not filled from this column.
                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[0]["aboutUSShortDescriptionTextColor"].ToString(), 16));
                    textBox18.BackColor = System.Drawing.Color.FromArgb(color.R, color.G, color.B);
                }              

                telTextBox.Text = dt.Rows[0]["tel"].ToString();
                textBox19.Text = dt.Rows[0]["telUpSite"].ToString();
                addressTextBox.Text = dt.Rows[0]["address"].ToString();
                faxTextBox.Text = dt.Rows[0]["fax"].ToString();
                instaTextBox.Text = dt.Rows[0]["insta"].ToString();
                telegramTextBox.Text = dt.Rows[0]["telegram"].ToString();
                whatsappTextBox.Text = dt.Rows[0]["whatsapp"].ToString();
                linkedinTextBox.Text = dt.Rows[0]["linkedin"].ToString();
                mobileTextBox.Text = dt.Rows[0]["mobile"].ToString();
                emailTextBox.Text = dt.Rows[0]["email"].ToString();
                faceBookTextbox.Text = dt.Rows[0]["faceBook"].ToString();
                aparatTextBox.Text = dt.Rows[0]["aparat"].ToString();
                twiterTextBox.Text = dt.Rows[0]["twiter"].ToString();
                linkInstaTxt.Text = dt.Rows[0]["linkInsta"].ToString();
                linkWhatsappTxt.Text = dt.Rows[0]["linkWhatsApp"].ToString();
                linkTelegranTxt.Text = dt.Rows[0]["linkTelegram"].ToString();
                linkLinkedinTxt.Text = dt.Rows[0]["linkLinkedIn"].ToString();
                linkFaceBookTxt.Text = dt.Rows[0]["linkFaceBook"].ToString();
                linkAparatTxt.Text = dt.Rows[0]["linkAparat"].ToString();
                linkTwiterTxt.Text = dt.Rows[0]["linktwiter"].ToString();
                textBox25.Text = dt.Rows[0]["ownership"].ToString();

                DataTable dt12 = new DataTable();
                // The left join keeps the Setting row even when logoMainPK matches no gallery
                // image, and the picPK alias is needed because select * also returns Setting's own
                // pk column.
                dt12 = MainAction.PublicSelectWithConString("select imageGallery.pk as picPK, * from setting left join imageGallery on imageGallery.pk = setting.logoMainPK ", conStringWeb);
                CommonHelpers c = new CommonHelpers();
                //تصاویر گالری
                byte[] filecontent;

                // The logo comes from the full-size image folder, using the fileName from the
                // first joined row.
                filecontent = c.DownloadFileFTPToByteArray("ftp://" + ftpHost + "/" + ftpFolder +
                    "/wwwroot/imagesJalvabex/" + dt12.Rows[0]["fileName"].ToString(), ftpUserName, ftpPassword);

                // The file name is kept in the form field logoMainFileName alongside the displayed
                // image.
                logoMainFileName = dt12.Rows[0]["fileName"].ToString();
                pictureBox1.Image = CommonHelpers.ConvertByteArrayToImage(filecontent);
                // The Tag holds the gallery pk as a string, taken from the picPK alias rather than
                // the ambiguous pk column.
                pictureBox1.Tag = dt12.Rows[0]["picPK"].ToString();
            }
        }

        /// <summary>
        /// Fills radDropDownList6 with the local contact groups of the current period,
        /// PublicVars.fpCode, using each group's pk as the item Tag.
        /// </summary>
        void Rad6_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select * from ContactsGroups1 where fpCode = " + PublicVars.fpCode);

                // The list is cleared only when rows exist, so a period with no groups leaves the
                // previous items in place.
                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        radDropDownList6.Items.Clear();
                    }

                    catch
                    {

                    }

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem dt7 = new Telerik.WinControls.UI.RadListDataItem();
                        dt7.Text = dt.Rows[i]["name"].ToString();
                        dt7.Tag = dt.Rows[i]["pk"].ToString();

                        // Each item gets its own bold 12-point font, matching the other drop-down
                        // lists on this form.
                        System.Drawing.Font dtfont7 = new System.Drawing.Font("b traffic", 12, FontStyle.Bold);
                        dt7.Font = dtfont7;
                        radDropDownList6.Items.Add(dt7);
                    }
                }
            }

            catch (Exception ersgfvcd)
            {
                MessageBox.Show(ersgfvcd.Message);
            }
        }        

        /// <summary>
        /// Fills radDropDownList8 with the local depo rows of the current period, using the same
        /// pattern as Rad6_Refresh, with pk text as the Tag.
        /// </summary>
        void Rad8_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode);

                // As in Rad6_Refresh, an empty result keeps the old items, because clearing
                // happens only inside this check.
                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        radDropDownList8.Items.Clear();
                    }

                    catch
                    {

                    }

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem dt7 = new Telerik.WinControls.UI.RadListDataItem();
                        dt7.Text = dt.Rows[i]["name"].ToString();
                        dt7.Tag = dt.Rows[i]["pk"].ToString();

                        System.Drawing.Font dtfont7 = new System.Drawing.Font("b traffic", 12, FontStyle.Bold);
                        dt7.Font = dtfont7;
                        radDropDownList8.Items.Add(dt7);
                    }
                }
            }

            catch (Exception ersgfvcd)
            {
                MessageBox.Show(ersgfvcd.Message);
            }
        }

        /// <summary>
        /// Lists each second-level product group with its parent group's name in grid3, keeping the
        /// child pk in pkweb3.
        /// </summary>
        void Grid3_Refresh()
        {
            try
            {
                if (conStringWeb != string.Empty)
                {
                    grid3.Rows.Clear();

                    DataTable dt = new DataTable();
                    // The inner join leaves out any first-level group that has no children, and
                    // the aliases are needed because both tables have name and pk columns.
                    dt = MainAction.PublicSelectWithConString("select productGroups2.name as group2Name,productGroups1.name as group1Name,productGroups2.pk as group2PK, * from productGroups1 inner join productGroups2 on productGroups2.group1PK = productGroups1.pk", conStringWeb);

                    if (dt.Rows.Count > 0)
                    {
                        grid3.Rows.Add(dt.Rows.Count);

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // group2PK is stored and not the parent pk, so each grid row
                            // identifies a productGroups2 row.
                            grid3["pkweb3", i].Value = dt.Rows[i]["group2PK"];
                            grid3["group1_3", i].Value = dt.Rows[i]["group1Name"].ToString();
                            grid3["group2_3", i].Value = dt.Rows[i]["group2Name"].ToString();                            
                        }
                    }
                }
            }

            catch (Exception c)
            {
                // Errors are shown as a message, and grid3 keeps whatever rows were filled before
                // the error.
                MessageBox.Show(c.Message);
            }
        }                            
    }
}
