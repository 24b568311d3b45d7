/*
 * Saves and deletes a repair-shop receipt or issue document entered in grid1, and filters and
 * numbers the grid's rows. Both save paths write through the shared dbMan.MainDB record objects
 * and raw SQL. A new save inserts a header and then its lines. An edit save updates the header and
 * only the lines marked edited. Both call PostAnbar last and then reset the form through
 * toolStripButton1. Rows removed from the grid only collect their pk in deletedRowsPK, and the
 * next edit save deletes them in the database.
 */
using System;

using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;


using mainForm = MainForm.MainForm;
using Dossiers.Product;
using Dossiers.Depo;




using cliPub = Public.Class1;
using pubVar = Public.PublicVars;
using dbMan = Public.DBManagement;
using Excel = Microsoft.Office.Interop.Excel;



namespace CarFix
{
    public partial class CarResidHavaleh : Form
    {
        /// <summary>
        /// Save handler. Each check below shows a message, moves focus to the offending control and
        /// returns before anything is written. After the checks, status picks the branch: "new"
        /// inserts and "edit" updates. Any other status value ends the click without writing,
        /// though the last-row copy below still happens.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)  //ذخیره کردن
        {
            try
            {
                // When the grid has focus, moving focus to nTextBox2 raises grid1_Leave, which
                // resets wichCol and focusToGrid before the save starts.
                nTextBox2.Focus();

                // The receiver/deliverer must be chosen, because combo1PK is indexed later with
                // comboBox1.SelectedIndex and an index of -1 would fail there.
                if (comboBox1.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا تحویل گیرنده/دهنده را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                // nTextBox3.Tag holds the key of the chosen reception and is later saved as
                // relatedFactor. A null Tag and a Tag of "0" are both treated as no reception
                // chosen.
                if (nTextBox3.Tag != null)
                {
                    if (nTextBox3.Tag.ToString() == "0")
                    {
                        MessageBox.Show("لطفا پذیرش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        nTextBox3.Focus();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("لطفا پذیرش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox3.Focus();
                    return;
                }

                // goNew and goEdit are set from the user's rights for the current document type. A
                // factorType other than these two leaves both flags as they were.
                if (factorType == "residcarfix")
                {
                    if (cliPub.HasAccessIUD("carfixresidnew"))
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (cliPub.HasAccessIUD("carfixresidedit"))
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }
                if (factorType == "havalehcarfix")
                {
                    if (cliPub.HasAccessIUD("carfixhavalehnew"))
                    {
                        goNew = true;
                    }
                    else
                    {
                        goNew = false;
                    }
                    if (cliPub.HasAccessIUD("carfixhavalehedit"))
                    {
                        goEdit = true;
                    }
                    else
                    {
                        goEdit = false;
                    }
                }

                // A number is required, because it is later parsed with Convert.ToInt64 as the
                // header code.
                if (nTextBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا شماره را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox1.Focus();
                    return;
                }


                if (calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    calendar2.Focus();
                    return;
                }

                // The grid's last row is the entry row and is never saved by the loops below. With
                // fewer than 2 rows there is no line to save. For example, a grid with a single
                // row is rejected.
                if (grid1.Rows.Count < 2)
                {
                    MessageBox.Show("هیچ کالایی معرفی نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    grid1.Focus();
                    return;
                }

                try
                {
                    // A last row with a quantity other than "0" is copied, cell values and Tags
                    // alike, into a new row inserted just before it. The save loops stop one row
                    // short of the end, so this copy is the one they save. For example, with 3
                    // rows and a quantity of 2 in the last one, the copy goes to index 2 and the
                    // loop covers indexes 0 to 2. Any exception here only skips the copy.
                    if (grid1["quan", grid1.Rows.Count - 1].Value != null)
                    {
                        if (grid1["quan", grid1.Rows.Count - 1].Value.ToString() != "0"
                            )
                        {
                            DataGridViewRow dr = (DataGridViewRow)grid1.Rows[grid1.Rows.Count - 1].Clone();
                            for (int i = 0; i < grid1.Columns.Count; i++)
                            {
                                dr.Cells[i].Value = grid1[i, grid1.Rows.Count - 1].Value;
                                dr.Cells[i].Tag = grid1[i, grid1.Rows.Count - 1].Tag;
                            }
                            grid1.Rows.Insert(grid1.Rows.Count - 1, dr);
                        }
                    }
                }
                catch
                {
                    ;
                }

                Int64 newKey = 0;
                // Rights are checked again for the new path. Without the insert right for the
                // current type, the save stops with a not-allowed message.
                if (status == "new")
                {
                    if (factorType == "residcarfix")
                    {
                        if (cliPub.HasAccessIUD("carfixresidnew"))
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (factorType == "havalehcarfix")
                    {
                        if (cliPub.HasAccessIUD("carfixhavalehnew"))
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }








                    DataTable dataTableex = new DataTable();

                    // If a header with this code already exists in the current fpCode, whatever
                    // its type, the number is replaced with cliPub.maxNumberRH for this factorType
                    // before saving.
                    dataTableex = dbMan.MainAction.PublicSelect("select * from factorHeader where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + pubVar.fpCode);
                    if (dataTableex.Rows.Count > 0)
                    {
                        nTextBox1.Text = cliPub.maxNumberRH(factorType).ToString();
                    }


                    // An empty nTextBox2 is set to "0" so that darkhastCode is stored as 0.
                    if (nTextBox2.Text == string.Empty)
                    {
                        nTextBox2.Text = "0";
                    }



                    // CheckData reports through checkDataStatus. When it is false, nothing is
                    // written and this handler shows no further message.
                    CheckData();
                    if (checkDataStatus == true)
                    {
                        // The user-history row is written first. If a later step throws, that row
                        // stays even though the document may be incomplete.
                        dbMan.MainDB.UsersHistory.Reset();
                        dbMan.MainDB.UsersHistory.UsersHistory_date = cliPub.GetCurrentDate();
                        dbMan.MainDB.UsersHistory.UsersHistory_description = "ثبت حواله تعمیرگاه شماره " + nTextBox1.SimpleText;
                        dbMan.MainDB.UsersHistory.UsersHistory_time = cliPub.GetCurrentTime();
                        dbMan.MainDB.UsersHistory.UsersHistory_userName = pubVar.userName;
                        dbMan.MainDB.UsersHistory.UsersHistory_userPK = Convert.ToInt64(pubVar.userPK);
                        dbMan.MainDB.UsersHistory.UsersHistory_fpCode = pubVar.fpCode;
                        dbMan.MainDB.UsersHistory.UsersHistory_source = "carResidHavaleh";
                        dbMan.MainDB.UsersHistory.Insert(pubVar.publicConString);

                        dbMan.MainDB.FactorHeader.Reset();
                        dbMan.MainDB.FactorHeader.FACTORHEADER_code = Convert.ToInt64(nTextBox1.SimpleText);
                        dbMan.MainDB.FactorHeader.FACTORHEADER_active = 1;
                        // The stored date joins the calendar date with the current clock time.
                        dbMan.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + cliPub.GetCurrentTime();
                        if (factorType == "residcarfix")
                        {
                            dbMan.MainDB.FactorHeader.FACTORHEADER_factorType = "residcarfix";
                        }
                        if (factorType == "havalehcarfix")
                        {
                            dbMan.MainDB.FactorHeader.FACTORHEADER_factorType = "havalehcarfix";
                        }
                        dbMan.MainDB.FactorHeader.FACTORHEADER_fpCode = pubVar.fpCode;
                        dbMan.MainDB.FactorHeader.FACTORHEADER_darkhastCode = Convert.ToInt64(nTextBox2.SimpleText);
                        dbMan.MainDB.FactorHeader.FACTORHEADER_relatedFactor = Convert.ToString(nTextBox3.Tag);
                        dbMan.MainDB.FactorHeader.FACTORHEADER_time = cliPub.GetCurrentTime();
                        dbMan.MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(nTextBox4.Tag);
                        // combo1PK runs parallel to comboBox1's items, so the selected index picks
                        // the user pk to store.
                        dbMan.MainDB.FactorHeader.FACTORHEADER_userPK = combo1PK[comboBox1.SelectedIndex];
                        dbMan.MainDB.FactorHeader.FACTORHEADER_defDepo = Convert.ToInt64(radDropDownList1.SelectedItem.Tag);
                        // The new header's pk is the one its own insert returns. Every body
                        // line below is attached to this key.
                        newKey = dbMan.MainDB.FactorHeader.Insert(pubVar.publicConString);
                        for (int i = 0; i < grid1.Rows.Count - 1; i++)
                        {
                            if (grid1["kalaPK", i].Value != null)
                            {
                                dbMan.MainDB.FactorBody.Reset();
                                dbMan.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Value);
                                dbMan.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                                // A null description is replaced by "" in the grid itself, so the
                                // following ToString cannot throw.
                                if (grid1["description", i].Value == null)
                                {
                                    grid1["description", i].Value = "";
                                }
                                dbMan.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                                dbMan.MainDB.FactorBody.FactorBody_userPK = Convert.ToInt64(grid1["tamirkar", i].Tag);
                                dbMan.MainDB.FactorBody.FactorBody_fpCode = pubVar.fpCode;
                                dbMan.MainDB.FactorBody.FactorBody_headerCode = newKey;
                                dbMan.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Value);
                                dbMan.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                                dbMan.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                                dbMan.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["unit", i].Tag);

                                dbMan.MainDB.FactorBody.Insert(pubVar.publicConString);
                            }

                        }

                        // The warehouse entries are built only after every line is inserted under
                        // newKey. Printing is offered next, with No as the default button.
                        PostAnbar(newKey);
                        if (MessageBox.Show("آیا مایل هستید این سند چاپ شود ؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                        {
                            printA4OnTime();
                        }


                        cliPub.SuccessMessage();
                        // status is cleared before toolStripButton1 is clicked, so the finished
                        // document is no longer treated as new.
                        status = string.Empty;

                        toolStripButton1.PerformClick();
                    }
                }

                // Edit path. It needs the edit right for the current type, then updates the header
                // and only the changed lines, and ends by rebuilding the warehouse entries.
                if (status == "edit")
                {
                    if (factorType == "residcarfix")
                    {
                        if (cliPub.HasAccessIUD("carfixresidedit"))
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (factorType == "havalehcarfix")
                    {
                        if (cliPub.HasAccessIUD("carfixhavalehedit"))
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    try
                    {
                        // Setting CurrentCell to the first column of the current row moves the
                        // grid out of the cell being edited, which commits its value before it is
                        // read. When there is no current cell, the exception is swallowed.
                        grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex];
                    }
                    catch
                    {
                        ;
                    }

                    // CheckDataEdit reports through checkDataStatus. A false value stops the save
                    // before the history row is written.
                    CheckDataEdit();
                    if (checkDataStatus == false)
                    {
                        return;
                    }

                    DataTable dt1 = new DataTable();

                    dbMan.MainDB.UsersHistory.Reset();
                    dbMan.MainDB.UsersHistory.UsersHistory_date = cliPub.GetCurrentDate();
                    dbMan.MainDB.UsersHistory.UsersHistory_description = "اصلاح حواله تعمیرگاه شماره " + nTextBox1.SimpleText;
                    dbMan.MainDB.UsersHistory.UsersHistory_time = cliPub.GetCurrentTime();
                    dbMan.MainDB.UsersHistory.UsersHistory_userName = pubVar.userName;
                    dbMan.MainDB.UsersHistory.UsersHistory_userPK = Convert.ToInt64(pubVar.userPK);
                    dbMan.MainDB.UsersHistory.UsersHistory_fpCode = pubVar.fpCode;
                    dbMan.MainDB.UsersHistory.UsersHistory_source = "carResidHavaleh";
                    dbMan.MainDB.UsersHistory.Insert(pubVar.publicConString);

                    // The lines removed with toolStripButton5 are deleted here by pk. The list is
                    // then cleared so that a later save does not send the same deletes again.
                    if (deletedRowsPK.Count > 0)
                    {
                        for (int i = 0; i < deletedRowsPK.Count; i++)
                        {
                            dbMan.MainAction.PublicIUD("delete from factorBody where pk = " + Convert.ToInt64(deletedRowsPK[i]) + " and fpCode = " + pubVar.fpCode);
                        }
                        deletedRowsPK.Clear();
                    }
                    // The header is found by firstFactorNo and the type, not by the number now
                    // typed, so the number itself can be changed. The time part comes from
                    // calendar2.Tag rather than the current clock. relatedFactor and customerPK
                    // are not changed by this update.
                    dbMan.MainAction.PublicIUD("update factorHeader set  userpk = " + combo1PK[comboBox1.SelectedIndex] + ", code = " + Convert.ToInt64(nTextBox1.SimpleText) + ",darkhastCode = " + Convert.ToInt64(nTextBox2.SimpleText) + ", date = '" + (calendar2.GetDate() + " " + calendar2.Tag).Replace("'", "''") + "',defDepo = " + radDropDownList1.SelectedItem.Tag + " where fpCode = " + pubVar.fpCode + " and code = " + firstFactorNo + " and factortype = '" + factorType + "'");
                    dt1 = new DataTable();
                    // The header pk is read back using the number just written, because the update
                    // above does not return it.
                    dt1 = dbMan.MainAction.PublicSelect("select pk from factorHeader where fpCode = " + pubVar.fpCode + " and code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and factorType = '" + factorType + "'");
                    // Throws if no header matches the saved number and type. The outer catch
                    // then shows the error, but the history row and any line deletes already
                    // written are kept.
                    newKey = Convert.ToInt64(dt1.Rows[0]["pk"]);

                    // Only rows whose edited cell is "1" are written. A row without a pk is
                    // inserted under newKey, and a row with a pk is updated in place.
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        if (grid1["kalaPK", i].Value != null)
                        {
                            if (grid1["edited", i].Value.ToString() == "1")
                            {
                                if (grid1["pk", i].Value == null)
                                {
                                    if (grid1["kalaPK", i].Value != null)
                                    {
                                        dbMan.MainDB.FactorBody.Reset();
                                        dbMan.MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);
                                        dbMan.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                                        if (grid1["description", i].Value == null)
                                        {
                                            grid1["description", i].Value = "";
                                        }
                                        dbMan.MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();
                                        dbMan.MainDB.FactorBody.FactorBody_headerCode = newKey;
                                        dbMan.MainDB.FactorBody.FactorBody_userPK = Convert.ToInt64(grid1["tamirkar", i].Tag);

                                        dbMan.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                        dbMan.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                                        dbMan.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);

                                        dbMan.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                                        dbMan.MainDB.FactorBody.FactorBody_fpCode = pubVar.fpCode;
                                        dbMan.MainDB.FactorBody.Insert(pubVar.publicConString);
                                    }
                                }
                                else
                                {
                                    // Numbers are formatted with InvariantCulture so the SQL
                                    // always gets a dot as the decimal mark. For example, 1.5
                                    // stays "1.5" even under a culture that would write "1,5".
                                    // Quotes in the description are doubled.
                                    dbMan.MainAction.PublicIUD("update FactorBody set productPK = " + Convert.ToInt64(grid1["kalaPK", i].Value) + " , depoPK = " + Convert.ToInt64(grid1["anbarPK", i].Value) + ", unitPK = " + Convert.ToInt64(grid1["vahedPK", i].Value) + ", bigUnitQuantity = " + Convert.ToDouble(grid1["bigUnitQuantity", i].Tag).ToString(CultureInfo.InvariantCulture) +
                                        " ,userPK = " + Convert.ToInt64(grid1["tamirkar", i].Tag) + ", littleUnitQuantity = " + Convert.ToDouble(grid1["littleUnitQuantity", i].Tag).ToString(CultureInfo.InvariantCulture) + " , description = '" + Convert.ToString(grid1["description", i].Value).Replace("'", "''") + "', quantity = " + Convert.ToDouble(grid1["quan", i].Value).ToString(CultureInfo.InvariantCulture) +
                                        " where fpCode = " + pubVar.fpCode + " and  pk = " + Convert.ToInt64(grid1["pk", i].Value));
                                }
                            }
                        }
                    }

                    // Entries of its voucher type (AnbarType) are also cleared for every key held in delPK, before the
                    // current header's own entries are rebuilt.
                    for (int i = 0; i < delPK.Count; i++)
                    {
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), AnbarType, pubVar.fpCode);
                        ArrayList arr6 = new ArrayList();
                        arr6.Add(AnbarType);
                        Public.SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[i]), arr6, pubVar.fpCode);
                    }

                    // The warehouse entries of its type for this header are removed and then
                    // rebuilt from the saved lines by PostAnbar. Because of this order,
                    // repeated edits do not pile up duplicate entries.
                    Public.SodooreAsnad.DeleteShenavar(newKey, AnbarType, pubVar.fpCode);
                    ArrayList arr5 = new ArrayList();
                    arr5.Add(AnbarType);
                    Public.SodooreAsnad.DeleteWithSomeType(newKey, arr5, pubVar.fpCode);

                    // PostAnbar runs only after the old entries above are removed, then the
                    // success message is shown and the form is reset.
                    PostAnbar(newKey);
                    cliPub.SuccessMessage();
                    toolStripButton1.PerformClick();
                }
            }

            catch (Exception ex)
            {
                // Any failure shows only its message. Rows already written or deleted by this
                // click are kept.
                MessageBox.Show(ex.Message);
            }
        }



        /// <summary>
        /// Every key is first passed to mainForm.CallHotWideKey. After that, Escape asks before
        /// closing the form, Insert clicks toolStripButton1 and F2 runs the save.
        /// </summary>
        private void ResidHavaleh_KeyDown(object sender, KeyEventArgs e)
        {
            mainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }
            if (e.KeyCode == Keys.F2)
            {
                toolStripButton2.PerformClick();
            }
        }





        /// <summary>
        /// Removes the current grid row after confirmation. A row with a pk is a saved line, so its
        /// pk is kept in deletedRowsPK and the database delete waits until the next edit save. An
        /// unsaved row is only removed from the grid. Any exception, for example when there is no
        /// current cell, is swallowed without a message.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e) // حذف سطر جاری
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خط را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (grid1["pk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            deletedRowsPK.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        }
                    }

                    grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Writes 1-based numbers into the row header cells, so the row at index 0 shows "1". The
        /// numbers follow the rows' current display order.
        /// </summary>
        private void SetRowNo()
        {
            try
            {
                int i = 0;
                while (i < grid1.Rows.Count)
                {
                    try
                    {
                        grid1.Rows[i].HeaderCell.Value = (i + 1).ToString();   // شماره کردن ردیف ها به ترتیب
                    }
                    catch
                    {
                        ;
                    }
                    i = i + 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Filters the grid by the toolbar text. Empty text shows every row again, the last row
        /// included.
        /// </summary>
        private void toolStripButton10_TextChanged(object sender, EventArgs e)
        {
            if (toolStripButton10.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last character typed is the Persian yeh, every Persian yeh in the text
                // is replaced by the Arabic form. The caret is then placed at the end of the text.
                if (toolStripButton10.Text.Substring(toolStripButton10.Text.Length - 1, 1) == "ی")
                {
                    toolStripButton10.Text = toolStripButton10.Text.Replace("ی", "ي");
                    toolStripButton10.Select(toolStripButton10.Text.Length, 1);
                }

                // The last row is left out, so its visibility does not change. A row stays visible
                // when its product, depo or unit text contains the trimmed filter, compared
                // case-sensitively.
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    // An empty cell is read as empty text and does not match the filter.
                    if (Convert.ToString(grid1["product", i].Value).Contains(toolStripButton10.Text.Trim()) || Convert.ToString(grid1["depo", i].Value).Contains(toolStripButton10.Text.Trim()) || Convert.ToString(grid1["unit", i].Value).Contains(toolStripButton10.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            }
        }


        /// <summary>
        /// Clears only the number, the date, nTextBox2 and the grid rows. The reception, customer,
        /// receiver choice and depot list keep their values.
        /// </summary>
        private void ClearData()
        {
            nTextBox1.Text = string.Empty;
            calendar2.ClearDate();

            nTextBox2.Text = string.Empty;

            grid1.Rows.Clear();

        }



        /// <summary>
        /// wichCol and focusToGrid are reset whenever focus leaves the grid.
        /// </summary>
        private void grid1_Leave(object sender, EventArgs e)
        {
            wichCol = "nothing";
            focusToGrid = false;
        }

        /// <summary>
        /// Deletes the whole document. Its accounting entries (AnbarType) are removed first, then
        /// the body lines, then the header, so nothing is left pointing at a missing header.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // It needs the delete right for the current type. Nothing happens when the number is
            // empty, and nothing happens unless the user confirms. The history row is written
            // before any delete. Entries are removed with Delete here, while the edit save uses
            // DeleteWithSomeType.
            try
            {
                if (factorType == "residcarfix")
                {
                    if (cliPub.HasAccessIUD("carfixresiddel"))
                    {
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                if (factorType == "havalehcarfix")
                {
                    if (cliPub.HasAccessIUD("carfixhavalehdel"))
                    {
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                if (nTextBox1.Text != string.Empty)
                {
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید ؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                    {
                        dbMan.MainDB.UsersHistory.Reset();
                        dbMan.MainDB.UsersHistory.UsersHistory_date = cliPub.GetCurrentDate();
                        dbMan.MainDB.UsersHistory.UsersHistory_description = "حذف حواله تعمیرگاه شماره " + nTextBox1.SimpleText;
                        dbMan.MainDB.UsersHistory.UsersHistory_time = cliPub.GetCurrentTime();
                        dbMan.MainDB.UsersHistory.UsersHistory_userName = pubVar.userName;
                        dbMan.MainDB.UsersHistory.UsersHistory_userPK = Convert.ToInt64(pubVar.userPK);
                        dbMan.MainDB.UsersHistory.UsersHistory_fpCode = pubVar.fpCode;
                        dbMan.MainDB.UsersHistory.UsersHistory_source = "carResidHavaleh";
                        dbMan.MainDB.UsersHistory.Insert(pubVar.publicConString);


                        for (int i = 0; i < delPK.Count; i++)
                        {
                            Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[i]), AnbarType, pubVar.fpCode);
                            Public.SodooreAsnad.Delete(Convert.ToInt64(delPK[i]), AnbarType, pubVar.fpCode);
                        }

                        Public.SodooreAsnad.DeleteShenavar(firstPK, AnbarType, pubVar.fpCode);
                        Public.SodooreAsnad.Delete(firstPK, AnbarType, pubVar.fpCode);


                        // The body and header are matched by firstPK, the key of the loaded
                        // document, not by the number shown.
                        dbMan.MainAction.PublicIUD("delete from FactorBody where headerCode = " + firstPK + " and fpCode = " + pubVar.fpCode);
                        dbMan.MainAction.PublicIUD("delete from factorHeader where pk = " + firstPK + " and fpCode = " + pubVar.fpCode);

                        ClearData();
                        cliPub.SuccessMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Clicking a header can reorder the rows, so the row numbers are rewritten after each
        /// click.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRowNo();
        }

        /// <summary>
        /// Column widths are saved under "ResidHavaleh" only while doChangeColWidth is true.
        /// </summary>
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (doChangeColWidth)
            {
                cliPub.SaveColsWidth("ResidHavaleh", grid1);
            }
        }


        /// <summary>
        /// Opens the product form modally, but only for users with the "Products" right.
        /// </summary>
        private void معرفیکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cliPub.HasAccess("Products"))
            {
                Products ss = new Products();
                ss.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }
        /// <summary>
        /// Opens the depot form modally, but only for users with the "Depo" right.
        /// </summary>
        private void معرفیانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cliPub.HasAccess("Depo"))
            {
                Depo ss = new Depo();
                ss.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }
    }
}
