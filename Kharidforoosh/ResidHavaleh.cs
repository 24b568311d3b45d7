/*
 * Enters and edits two kinds of stock document, chosen by factorType ("resid" or "havaleh"). Each
 * document has a header (number, customer, date, darkhast code, shenavar) and product lines held
 * in grid1. The save handler checks the user's rights and the inputs, then takes one of two paths.
 * With status "new" it inserts the header, a history row, one body row per line, an optional
 * PishFactorRH link, and the SodooreAsnad entries. With status "edit" it deletes queued lines,
 * updates the header, writes the edited lines, renumbers radif and rebuilds the entries. Form
 * fields such as deletedRowsPK, combo1PK and shenavarTbl carry state between the handlers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsFormsControlLibrary1;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using System.Data;
using Stimulsoft.Report;
using System.Drawing.Printing;


using System.Data.Common;

using Telerik.WinControls.Data;
using Telerik.WinControls.UI;




namespace Kharidforoosh
{
    public partial class ResidHavaleh : Form
    {
         /// <summary>
         /// SetShenavarElements runs first so that shenavarTbl is current before it is stored in
         /// the header and passed to SodooreAsnad. Each failed check shows a message and returns.
         /// No insert or update in this method runs until the checks, rights and CheckData have
         /// passed. Any exception thrown along the way ends the save and shows only its message.
         /// </summary>
         private void toolStripButton2_Click(object sender, EventArgs e)
         {
             try
             {
                 SetShenavarElements();

                 MainAction act = new MainAction();
                 // goNew and goEdit are set from the user's rights for the current factorType. For
                 // any other factorType they keep whatever values they had before.
                 if (factorType == "resid")
                 {
                     if (Class1.HasAccessIUD("mainformresidnew") == true)
                     {

                         goNew = true;
                     }
                     else
                     {
                         goNew = false;
                     }
                     if (Class1.HasAccessIUD("mainformresidedit") == true)
                     {

                         goEdit = true;
                     }
                     else
                     {
                         goEdit = false;
                     }
                 }
                 if (factorType == "havaleh")
                 {
                     if (Class1.HasAccessIUD("mainformhavalehnew") == true)
                     {

                         goNew = true;
                     }
                     else
                     {
                         goNew = false;
                     }
                     if (Class1.HasAccessIUD("mainformhavalehedit") == true)
                     {

                         goEdit = true;
                     }
                     else
                     {
                         goEdit = false;
                     }
                 }
                 // Required inputs are checked in this order: number, customer, date, lines. The
                 // first one missing stops the save and puts focus on its control.
                 if (nTextBox1.Text == string.Empty)
                 {
                     MessageBox.Show("لطفا شماره را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                     nTextBox1.Focus();
                     return;
                 }

                 if (comboBox1.SelectedIndex == -1)
                 {
                     MessageBox.Show("لطفا مشتری را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                     comboBox1.Focus();
                     return;
                 }
                 if (calendar2.GetDate() == string.Empty)
                 {
                     MessageBox.Show("لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                     calendar2.Focus();
                     return;
                 }
                // The grid's last row is the empty new-entry row, so a count below 2 means no line
                // was entered. For example, a count of 1 stops here, and a count of 3 means two
                // lines.
                if (grid1.Rows.Count < 2)
                    {
                    MessageBox.Show("هیچ کالایی معرفی نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    grid1.Focus();
                     return;
                 }
                // An empty request number is set to "0" so that the later conversion to long for
                // darkhastCode has a number to read.
                if (nTextBox2.Text == string.Empty)
                {
                    nTextBox2.Text = "0";   
                }
                

                 DataTable registratReasonTbl = new DataTable();
                 registratReasonTbl.Columns.Add("productPK",typeof(long));
                 registratReasonTbl.Columns.Add("depoPK",typeof(long));
                 registratReasonTbl.Columns.Add("btsType",typeof(string));

                // The edit block comes after this one and this block clears status on success, so
                // both paths never run in one call.
                if (status == "new")
                {

                    // The right to create a document is checked again here. Without it the save is
                    // refused before anything is written.
                    if (factorType == "resid")
                    {
                        if (Class1.HasAccessIUD("mainformresidnew") == true)
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (factorType == "havaleh")
                    {
                        if (Class1.HasAccessIUD("mainformhavalehnew") == true)
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    // The existing-number lookup matches on code and fpCode only. If the typed
                    // number is taken, it is silently replaced with Class1.maxNumberRH(factorType)
                    // instead of refusing the save.
                    DataTable dt = new DataTable();
                    dt = MainAction.PublicSelect("select * from factorHeader where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
            
                    if(dt.Rows.Count>0)
                    {
                        nTextBox1.Text = Class1.maxNumberRH(factorType).ToString();
                    }
                    // CheckData sets checkDataStatus. When that is false, this path ends without
                    // writing and without a message of its own.
                    CheckData();
                    if (checkDataStatus == true)
                    {

            
                        MainDB.FactorHeader.Reset();
                        MainDB.FactorHeader.FACTORHEADER_code = Convert.ToInt64(nTextBox1.SimpleText);
                        // combo1PK is indexed in step with comboBox1's items, so the selected
                        // index yields the customer's pk.
                        MainDB.FactorHeader.FACTORHEADER_customerPK = combo1PK[comboBox1.SelectedIndex];
                        MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate();
                        // factorType is copied into the header only when it is one of the two
                        // known values.
                        if (factorType == "resid")
                        {
                            MainDB.FactorHeader.FACTORHEADER_factorType = "resid";
                        }
                        if (factorType == "havaleh")
                        {
                            MainDB.FactorHeader.FACTORHEADER_factorType = "havaleh";
                        }

                        MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
                        MainDB.FactorHeader.FACTORHEADER_darkhastCode = Convert.ToInt64(nTextBox2.SimpleText);
                        MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();

                        MainDB.FactorHeader.FACTORHEADER_active = 1;
                        MainDB.FactorHeader.FACTORHEADER_shenavar = Class1.MakeShenavarToString(shenavarTbl);


                        // The new header's pk is the one its own insert returns. Body lines, the
                        // pre-invoice link and the accounting entries all hang off this value.
                        long factorHeaderPK = MainDB.FactorHeader.Insert(PublicVars.publicConString);

                        // Each successful create adds a UsersHistory row with source "rh" and a
                        // description built from factorType and the document number.
                        MainDB.UsersHistory.Reset();
                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        MainDB.UsersHistory.UsersHistory_description = "ایجاد " + factorType + " به شماره " + nTextBox1.SimpleText;
                        MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "rh";
                        MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);


                        // Body rows are written in grid order, skipping the trailing new-entry
                        // row. radif stores the zero-based grid index, so the third line gets
                        // radif 2.
                        for (int i = 0; i < grid1.Rows.Count - 1; i++)
                        {
                            MainDB.FactorBody.Reset();
                            MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Value);

                            MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                            // Convert.ToString stores a null description as "".
                            MainDB.FactorBody.FactorBody_description = Convert.ToString(grid1["description", i].Value);
                            MainDB.FactorBody.FactorBody_fpCode = PublicVars.fpCode;
                            MainDB.FactorBody.FactorBody_headerCode = factorHeaderPK;
                            MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Value);
                            MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                            MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);
                            // In this path unitPK is read from the unit cell's Tag, and the
                            // quantities come from the cell Values.
                            MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["unit", i].Tag);
                            MainDB.FactorBody.FactorBody_radif = i;
                            MainDB.FactorBody.Insert(PublicVars.publicConString);

                        }


                        // A positive pishFactorForooshPK1 adds a PishFactorRH row that ties that
                        // pk to the new header. A value of 0 skips the link.
                        if (pishFactorForooshPK1 > 0)
                        {
                            MainDB.PishFactorRH.Reset();
                            MainDB.PishFactorRH.PishFactorRH_fpCode = PublicVars.fpCode;
                            MainDB.PishFactorRH.PishFactorRH_pishfactorPK = pishFactorForooshPK1;
                            MainDB.PishFactorRH.PishFactorRH_rhPK = factorHeaderPK;
                            MainDB.PishFactorRH.Insert(PublicVars.publicConString);
                        }

                        // The entries are built only after the header and body rows exist, because
                        // they are produced from factorHeaderPK.
                        if (factorType == "resid")
                        {
                            SodooreAsnad.ResidAnbar(factorHeaderPK, shenavarTbl, Public.PublicVars.fpCode);
                        }
                        if (factorType == "havaleh")
                        {
                            SodooreAsnad.HavalehAnbar(factorHeaderPK, shenavarTbl, Public.PublicVars.fpCode);

                        }

                        // Printing is offered before the success message, with No as the default
                        // button.
                        if (MessageBox.Show("آیا مایل هستید این سند چاپ شود ؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign)
                             == DialogResult.Yes)
                        {
                            printA4OnTime();
                        }


                        Class1.SuccessMessage();
                    
                        // pishFactorForooshPK1 and status are cleared so the next save neither
                        // repeats the link nor takes the new path again. toolStripButton1 is then
                        // clicked, the same action the Insert key triggers.
                        pishFactorForooshPK1 = 0;
                        status = string.Empty;
                        toolStripButton1.PerformClick();
                    }
                }


                if (status == "edit")
                {

                    // The edit right for the current factorType is required. Without it nothing is
                    // changed.
                    if (factorType == "resid")
                    {
                        if (Class1.HasAccessIUD("mainformresidedit") == true)
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (factorType == "havaleh")
                    {
                        if (Class1.HasAccessIUD("mainformhavalehedit") == true)
                        {
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }


                    // Moving the current cell to column 0 of the same row commits any cell edit in
                    // progress before the values are read. An error here, such as having no
                    // current cell, is ignored.
                    try
                    {
                        grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex];
                    }
                    catch
                    { }

                    CheckDataEdit();
                     if (checkDataStatus == true)
                     {
                         DataTable dt = new DataTable();
                         // Lines removed with the delete button are deleted from factorBody first.
                         // The list is then cleared so a later save does not repeat the deletes.
                         if (deletedRowsPK.Count > 0)
                         {
                             for (int k = 0; k < deletedRowsPK.Count; k++)
                             {
                                 MainAction.PublicIUD(@"delete from factorBody where pk = " + Convert.ToInt64(deletedRowsPK[k]) + " and fpCode = " + PublicVars.fpCode);
                             }
                             deletedRowsPK.Clear();
                         }

                         // The header row is matched by firstFactorNo and factortype, not by the
                         // typed number, so this same update can change the code column. Every
                         // value placed inside quotes has its single quotes doubled.
                         MainAction.PublicIUD(@"update factorHeader set customerPK = " + Convert.ToInt64(combo1PK[comboBox1.SelectedIndex]) + " ,darkhastCode = " + Convert.ToInt64(nTextBox2.SimpleText)
                            + ", shenavar = '" + Class1.MakeShenavarToString(shenavarTbl).Replace("'", "''")
                            + "',code = " + Convert.ToInt64(nTextBox1.SimpleText) + ", date = '" + Convert.ToString(calendar2.GetDate()).Replace("'", "''") + "' where fpCode = " + PublicVars.fpCode
                            + " and code = " + firstFactorNo + " and factortype = '" + factorType.Replace("'", "''") +"'");



                         MainDB.UsersHistory.Reset();
                         MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                         MainDB.UsersHistory.UsersHistory_description = "اصلاح " + factorType + " به شماره " + nTextBox1.SimpleText;
                         MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                         MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                         MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                         MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                         MainDB.UsersHistory.UsersHistory_source = "rh";
                         MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);


                         // The header pk is looked up under the new number after the update. For
                         // example, changing 12 to 15 updates the row with code 12, then selects
                         // the row with code 15.
                         dt = new DataTable();
                         dt = MainAction.PublicSelect("select pk from factorHeader where fpCode = " + PublicVars.fpCode
                             + " and code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and factorType = '" + factorType.Replace("'", "''") + "'");

                         // Reads the header pk after the update using the new number. Rows[0]
                         // throws if no header matched.
                         long factorHeaderPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                         // factorBodyPK receives each line's pk below.
                         long factorBodyPK = 0;
                         int i;
                        
                         for (i = 0; i < grid1.Rows.Count-1; i++)
                         {

                             // Only rows whose "edited" cell is "1" are written. A null in that
                             // cell makes ToString throw, which stops the whole save in the outer
                             // catch. A row with no pk is new and is inserted; any other row is
                             // updated by its pk. In this path the big and little unit quantities
                             // come from the cells' Tag, and unitPK comes from vahedPK.
                             if (grid1["edited", i].Value.ToString() == "1")
                             {
                                 if (grid1["pk", i].Value == null)
                                 {
                                     MainDB.FactorBody.Reset();
                                     MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(grid1["bigUnitQuantity", i].Tag);

                                     MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                                     // A null description is stored as "" and written back into
                                     // the grid cell as well.
                                     if (grid1["description", i].Value == null)
                                     {
                                         grid1["description", i].Value = "";
                                     }
                                     MainDB.FactorBody.FactorBody_description = grid1["description", i].Value.ToString();

                                     MainDB.FactorBody.FactorBody_headerCode = factorHeaderPK;
                                     MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                     MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);

                                     MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);

                                     // Quantity is kept as a double, as in the update path below.
                                     MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid1["quan", i].Value);

                                     MainDB.FactorBody.FactorBody_fpCode = PublicVars.fpCode;

                                     MainDB.FactorBody.FactorBody_radif = i;
                                     factorBodyPK = MainDB.FactorBody.Insert(PublicVars.publicConString);
                                 }
                                 else
                                 {
                                     MainAction.PublicIUD(@"update factorBody set productPK = " + Convert.ToInt64(grid1["kalaPK", i].Value)
                                        + " , depoPK = " + Convert.ToInt64(grid1["anbarPK", i].Value) + ", unitPK = " + Convert.ToInt64(grid1["vahedPK", i].Value)
                                        + ", bigUnitQuantity = " + Convert.ToDouble(grid1["bigUnitQuantity", i].Tag)
                                        + " , littleUnitQuantity = " + Convert.ToDouble(grid1["littleUnitQuantity", i].Tag) + " , description = '" + Convert.ToString(grid1["description", i].Value).Replace("'", "''")
                                        + "', quantity = " + Convert.ToDouble(grid1["quan", i].Value) + 

                                        " where fpCode = " + PublicVars.fpCode + " and  pk = " + Convert.ToInt64(grid1["pk", i].Value));

                                     factorBodyPK = Convert.ToInt64(grid1["pk", i].Value);
                                 }
                             }
                             else
                             {
                                 // An unedited row keeps its stored values; only its pk is taken.
                                 factorBodyPK = Convert.ToInt64(grid1["pk", i].Value);
                             }


                             if (grid1["pk", i].Value != null)
                             {
                                 MainAction.PublicIUD("update factorBody set radif = " + i + " where fpCode = " + PublicVars.fpCode + " and  pk = " + Convert.ToInt64(grid1["pk", i].Value));
                             }
                         }






                         // For resid, the entries of type 65 are removed for each pk in delPK and
                         // for this header, then rebuilt by ResidAnbar from the current lines. The
                         // havaleh branch does the same with type 66 and HavalehAnbar.
                         if (factorType == "resid")
                         {
                            for (int j = 0; j < delPK.Count; j++)
                                {
                            ArrayList at = new ArrayList();
                            at.Add(65);
                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 65, Public.PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), at, Public.PublicVars.fpCode);

                                }

                            ArrayList a50 = new ArrayList();
                            
                            a50.Add(65);
                            SodooreAsnad.DeleteShenavar(factorHeaderPK, 65, Public.PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(factorHeaderPK, a50, Public.PublicVars.fpCode);
                            SodooreAsnad.ResidAnbar(factorHeaderPK, shenavarTbl, Public.PublicVars.fpCode);
                         }
                         if (factorType == "havaleh")
                         {
                            for (int j = 0; j < delPK.Count; j++)
                            {
                            ArrayList at = new ArrayList();
                            at.Add(66);
                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(delPK[j]), 66, Public.PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(Convert.ToInt64(delPK[j]), at, Public.PublicVars.fpCode);
                        }

                        ArrayList a50 = new ArrayList();

                        a50.Add(66);
                        SodooreAsnad.DeleteShenavar(factorHeaderPK, 66, Public.PublicVars.fpCode);
                        SodooreAsnad.DeleteWithSomeType(factorHeaderPK, a50, Public.PublicVars.fpCode);
                        SodooreAsnad.HavalehAnbar(factorHeaderPK, shenavarTbl, Public.PublicVars.fpCode);

                         }

                         // Printing is offered again, with No as the default button.
                         if (MessageBox.Show("آیا فاکتور چاپ شود", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                             == DialogResult.Yes)
                         {
                            printA4OnTime();
                         }


                         Class1.SuccessMessage();

                         // Unlike the create path, status and pishFactorForooshPK1 are left as
                         // they are before toolStripButton1 is clicked.
                         toolStripButton1.PerformClick();
                     }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
         }

        /// <summary>
        /// Loads the selected customer's row from contacts into eqtesadiCode, nationalCode, address
        /// and tel. The three addresses and the three phones are each joined with two spaces and
        /// then trimmed. For example, an empty home address with work "A" and office "B" gives "  A
        /// B", which trims to "A  B". If no contact row matches, the previous values stay. Errors
        /// are swallowed.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
         {
             try
             {
                 DataTable combo1Tbl = new DataTable();

                 combo1Tbl = MainAction.PublicSelect("select HOEqtesadiCode,HANationalCode,HAHomeAddress,HAWorkAddress,HOMainOfficeAddress,HOMainOfficeeTel,HAHomeTel,HAMobile from contacts where pk = " + Convert.ToInt64(combo1PK[comboBox1.SelectedIndex])+ " and fpCode = " + PublicVars.fpCode);
                 if (combo1Tbl.Rows.Count < 1)
                 {
                     return;
                 }

                 eqtesadiCode = combo1Tbl.Rows[0]["HOEqtesadiCode"].ToString();
                 nationalCode = combo1Tbl.Rows[0]["HANationalCode"].ToString();

                 address = combo1Tbl.Rows[0]["HAHomeAddress"].ToString() + "  " + combo1Tbl.Rows[0]["HAWorkAddress"].ToString()
                    + "  " + combo1Tbl.Rows[0]["HOMainOfficeAddress"].ToString();
                 tel = combo1Tbl.Rows[0]["HOMainOfficeeTel"].ToString() + "  " + combo1Tbl.Rows[0]["HAHomeTel"].ToString()
                     + "  " + combo1Tbl.Rows[0]["HAMobile"].ToString(); 

                 address = address.Trim();
                 tel = tel.Trim();
             }
             catch(Exception ex)
             {
             }
         }

        /// <summary>
        /// Opens FactorsListResidHavaleh as a modal dialog for the form's factorType, passing
        /// "ResidHavaleh" and false. Any other factorType opens nothing.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            if (factorType == "resid")
            {
                FactorsListResidHavaleh ro = new FactorsListResidHavaleh("resid", "1300/01/01", "1450/01/01", "ResidHavaleh", false);
                ro.ShowDialog();
             }
            if (factorType == "havaleh")
            {
                FactorsListResidHavaleh ro = new FactorsListResidHavaleh("havaleh", "1300/01/01", "1450/01/01", "ResidHavaleh", false);
                ro.ShowDialog();
            }
        }

        /// <summary>
        /// Every key is first passed to MainForm.CallHotWideKey. After that, Escape asks before
        /// closing the form, Insert clicks toolStripButton1, and F2 clicks the save button.
        /// </summary>
        private void ResidHavaleh_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign)
                 == DialogResult.Yes)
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
        /// After confirmation, removes the current grid line. A line that already has a pk is
        /// queued in deletedRowsPK, so the next edit save deletes it from factorBody. A line never
        /// saved just disappears. Errors, such as removing the uncommitted new-entry row, are
        /// ignored.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes 1-based numbers into the row headers, including the trailing new-entry row. A
        /// failure on one row does not stop the rest.
        /// </summary>
        private void SetRowNo()
        {
            try
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    try
                    {
                        grid1.Rows[i].HeaderCell.Value = (i + 1).ToString();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Filters the grid live as the search text changes. Empty text makes every row visible
        /// again.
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
                // When the text ends in ی, every ی in it is replaced with ي and the caret is moved
                // to the end. Setting Text raises this handler again, but then the last character
                // is no longer ی, so it does not loop.
                if (toolStripButton10.Text.Substring(toolStripButton10.Text.Length - 1, 1) == "ی")
                {
                    toolStripButton10.Text = toolStripButton10.Text.Replace("ی", "ي");
                    toolStripButton10.Select(toolStripButton10.Text.Length, 1);
                }

                // The trailing new-entry row is never hidden. A null in a searched cell is read
                // as an empty string.
                for (int i = 0; i < grid1.Rows.Count-1; i++)
                {

                    // A row stays visible when any of product, depo, unit or serial contains the
                    // trimmed text. The match uses string.Contains, which is ordinal and
                    // case-sensitive. A null in a searched cell is read as an empty string, so
                    // such a cell matches only empty text.
                    if (Convert.ToString(grid1["product", i].Value).Contains(toolStripButton10.Text.Trim()) ||
                        Convert.ToString(grid1["depo", i].Value).Contains(toolStripButton10.Text.Trim()) ||
                        Convert.ToString(grid1["unit", i].Value).Contains(toolStripButton10.Text.Trim()) ||
                        Convert.ToString(grid1["serial", i].Value).Contains(toolStripButton10.Text.Trim()))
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
        /// Clears the number, date, request number and all grid rows. The customer selection,
        /// shenavarTbl, status and deletedRowsPK are not touched here.
        /// </summary>
        private void ClearData()
        {

            nTextBox1.Text = string.Empty;
            calendar2.ClearDate();
            
            nTextBox2.Text = string.Empty;
            

            grid1.Rows.Clear();

         }





        /// <summary>
        /// When focus leaves the grid, wichCol is set to "nothing" and focusToGrid to false.
        /// </summary>
        private void grid1_Leave(object sender, EventArgs e)
        {
            wichCol = "nothing";
            focusToGrid = false; 
        }

    }
}
