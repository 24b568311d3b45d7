/*
 * Deletes contacts from the grid and removes the accounting code rows tied to them. The toolbar
 * handler works on the ticked rows, or on the current row when no row is ticked. After a
 * confirmation and an access check, each candidate must pass five usage checks in a fixed order.
 * It then gets a history record, may have one code level removed through DeleteCodes, and loses
 * its contacts row along with the kol, moeen, tafsili and related rows whose source is 'contacts'
 * and whose sourcepk is its pk. The grid is then reloaded with a query chosen by contactType, and
 * most queries here also filter on PublicVars.fpCode.
 */
using DBManagement = Public.DBManagement;
using Public.DBManagement;
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public;

namespace Dossiers.Contacts
{
    public partial class ContactsSimple1 : Form
    {
        /// <summary>
        /// Runs the whole delete flow for the toolbar button. Its failures are reported in message
        /// boxes and never passed to the caller.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Selects the mode. If any row has its tik cell set, only ticked rows are handled;
                // otherwise the current row is. For example, with three rows and only the second
                // ticked, only the second row is processed, wherever the current cell is.
                bool status = false;
                // The scan stops at the first ticked row found. Convert.ToBoolean turns a null
                // cell value into false, so a checkbox cell that was never set counts as unticked.
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid1["tik", i].Value))
                    {
                        status = true;
                        break;
                    }
                }

                // The confirmation is asked before the permission check, so a user without access
                // still answers it and only then sees the refusal. Answering No ends the handler
                // without touching the grid's selection.
                if (MessageBox.Show("کاربر گرامی ، آیا مطمئن هستید که می خواهید گزینه یا گزینه های انتخاب شده را حذف نمائید ", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The access key is "contactssimple1Del". A false result skips all deletion
                    // and shows the refusal message below.
                    if (Class1.HasAccessIUD("contactssimple1Del"))
                    {
                        // Single-row mode reads everything from grid1.CurrentCell.RowIndex. With
                        // no current cell this throws, and the outer catch shows the message.
                        if (!status)
                        {
                            // The five usage checks run in this order: car reception, invoices,
                            // receipts, payments, accounting. Each receives the row's pk converted
                            // to Int64 and must return true for the next one to run. The first
                            // false shows a message naming the person and the kind of document
                            // that uses them, and the row is left untouched.
                            if (CheckCarReception(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value)))
                            {
                                if (CheckFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value)))
                                {
                                    if (CheckDaryaft(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value)))
                                    {
                                        if (CheckPardakht(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value)))
                                        {
                                            if (CheckHesabdari(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value)))
                                            {


                                                // Reset clears the shared UsersHistory object before
                                                // its fields are filled. The history row is inserted
                                                // before any delete runs, so it is written even if a
                                                // later delete throws.
                                                DBManagement.MainDB.UsersHistory.Reset();
                                                DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                                // Only single-row mode varies the history wording by
                                                // contactType, using one phrase for customers and
                                                // another for every other type. The name comes from
                                                // the row's "name" column.
                                                if (contactType == "customer")
                                                DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف اشخاص " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString();
                                                else
                                                    DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف مخاطب " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString();

                                                DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                                DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                                                // Inserts the history record through
                                                // PublicVars.publicConString, stamped with the
                                                // current user, fpCode, date and time.
                                                DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);


                                                // Only the result of HasPermitToDeleteAshkhasCodes
                                                // for this pk and fpCode decides whether DeleteCodes
                                                // runs.
                                                bool canDeleteCodes = true;
                                                canDeleteCodes = Public.Class1.HasPermitToDeleteAshkhasCodes(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), PublicVars.fpCode);
                                                if (canDeleteCodes)
                                                {
                                                    // Single-row mode passes the form's firstCode and
                                                    // firstName fields, not values read from the current
                                                    // row. DeleteCodes must run before the contacts
                                                    // delete below, because it finds the contact's code
                                                    // pks by selecting from contacts by code.
                                                    DeleteCodes(firstCode,firstName);
                                                }

                                                // Removes the contact itself, limited to the current
                                                // fpCode and the row's pk.
                                                MainAction.PublicIUD("DELETE from contacts where fpCode =  " + PublicVars.fpCode + " and pk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                                // Removes kol rows created for this contact, matched
                                                // by source 'contacts' and sourcepk equal to the
                                                // contact's pk.
                                                MainAction.PublicIUD("delete from kol where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                // The moeen pks are collected before the moeen rows
                                                // are deleted. Once those rows are gone, this select
                                                // would return nothing and their Tafsili1Related
                                                // rows could no longer be found.
                                                DataTable dtMoeen = new DataTable();
                                                dtMoeen = MainAction.PublicSelect("select pk from moeen where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                // An empty result skips the loop, so a contact
                                                // without moeen rows only goes through the moeen
                                                // delete below, which then matches nothing.
                                                if (dtMoeen.Rows.Count > 0)
                                                {
                                                    for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                    {
                                                        // Issues one delete per moeen pk. For example, moeen
                                                        // rows with pks 10 and 11 produce two
                                                        // Tafsili1Related deletes, with moeenPK 10 and 11.
                                                        MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                    }
                                                }
                                                MainAction.PublicIUD("delete from moeen where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                // dtMoeen is reused for each level, following the
                                                // same order: collect pks, delete the child links,
                                                // then delete the level. Tafsili1 pks key
                                                // Tafsili2Related by tafsili1PK, tafsili2 pks key
                                                // Tafsili3Related, and tafsili3 pks key
                                                // Tafsili4Related.
                                                dtMoeen = MainAction.PublicSelect("select pk from tafsili1 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                if (dtMoeen.Rows.Count > 0)
                                                {
                                                    for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                    {
                                                        // Clears the Tafsili2Related rows that point at each
                                                        // tafsili1 row of this contact before those tafsili1
                                                        // rows are deleted.
                                                        MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                    }
                                                }
                                                MainAction.PublicIUD("delete from tafsili1 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                dtMoeen = MainAction.PublicSelect("select pk from tafsili2 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                if (dtMoeen.Rows.Count > 0)
                                                {
                                                    for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                    {
                                                        // Clears the Tafsili3Related rows that point at each
                                                        // tafsili2 row of this contact.
                                                        MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                    }
                                                }
                                                MainAction.PublicIUD("delete from tafsili2 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                dtMoeen = MainAction.PublicSelect("select pk from tafsili3 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                if (dtMoeen.Rows.Count > 0)
                                                {
                                                    for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                    {
                                                        // Clears the Tafsili4Related rows that point at each
                                                        // tafsili3 row of this contact.
                                                        MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                    }
                                                }
                                                MainAction.PublicIUD("delete from tafsili3 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                                                // Tafsili4 is the last level. No related table is
                                                // cleared for it, so its rows are deleted directly.
                                                MainAction.PublicIUD("delete from tafsili4 where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);


                                                // Reloads the grid with the query for the current
                                                // contactType. Any other contactType value leaves
                                                // the grid showing the rows as they were, including
                                                // the deleted one.
                                                if (contactType == "customer")
                                                {
                                                    // The customer view also lists the hazineh, daramad
                                                    // and shoraka types, sorted by family name and then
                                                    // name.
                                                    list1_Refresh("select * from contacts where (type ='customer' or type = 'hazineh' or type = 'daramad' or type = 'shoraka') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName");
                                                }
                                                else if (contactType == "lead")
                                                {
                                                    // The lead query has no fpCode condition, so it
                                                    // lists leads of every fpCode.
                                                    list1_Refresh("select * from contacts where (type ='lead') order by HAFamily,HAName");
                                                }
                                                else if (contactType == "shenasaee")
                                                {
                                                    // This view keeps only rows with relatedcrmContact
                                                    // 0. It appends the form's searchQuery text as is,
                                                    // so that text must begin with its own connector
                                                    // such as " and ...". buttonX10 is shown again
                                                    // afterwards.
                                                    list1_Refresh("select * from contacts where (type ='shenasaee') and relatedcrmContact = 0 and fpCode = " + PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                                                    buttonX10.Visible = true;
                                                }

                                                


                                            }
                                            else
                                            {
                                                // This and the four messages below are the failure
                                                // reports of the usage checks, from accounting back
                                                // out to car reception. Each names the person from
                                                // the current row's "name" column and right-aligns
                                                // the text.
                                                MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString() + " در حسابداری استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString() + " در سندهای پرداخت استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString() + " در سندهای دریافت استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString() + " در فاکتورها استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                }
                            }
                            else
                            {
                                // Reached when the first check, car reception, fails, so no later
                                // check runs for this row.
                                MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", grid1.CurrentCell.RowIndex].Value.ToString() + " در سندهای پذیرش خودرو استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            }


                        }
                        else
                        {
                            // Batch mode handles each ticked row on its own. A row that fails a
                            // check gets its own message, and the loop goes on to the next row.
                            // Rows deleted before it stay deleted. The grid is only reloaded after
                            // the loop, so index i keeps pointing at the same grid row while
                            // database rows are being removed.
                            for (int i = 0; i < grid1.Rows.Count; i++)
                            {
                                // Rows without a tick are skipped silently.
                                if (Convert.ToBoolean(grid1["tik", i].Value))
                                {
                                    // Runs the same five checks in the same order as single-row
                                    // mode, using this row's pk.
                                    if (CheckCarReception(Convert.ToInt64(grid1["pk", i].Value)))
                                    {
                                        if (CheckFactor(Convert.ToInt64(grid1["pk", i].Value)))
                                        {
                                            if (CheckDaryaft(Convert.ToInt64(grid1["pk", i].Value)))
                                            {
                                                if (CheckPardakht(Convert.ToInt64(grid1["pk", i].Value)))
                                                {
                                                    if (CheckHesabdari(Convert.ToInt64(grid1["pk", i].Value)))
                                                    {


                                                        DBManagement.MainDB.UsersHistory.Reset();
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                                        // Batch mode always uses the first description
                                                        // wording, whatever contactType is.
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف اشخاص " + grid1["name", i].Value.ToString();
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                                                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                                        bool canDeleteCodes = true;
                                                        // The permission check uses this row's pk. When it
                                                        // allows deletion, DeleteCodes receives the row's
                                                        // own "code" and "name" values.
                                                        canDeleteCodes = Public.Class1.HasPermitToDeleteAshkhasCodes(Convert.ToInt64(grid1["pk", i].Value), PublicVars.fpCode);
                                                        if (canDeleteCodes)
                                                        {
                                                            DeleteCodes(grid1["code", i].Value.ToString(), grid1["name", i].Value.ToString());
                                                        }

                                                        // Runs the same delete sequence as single-row mode,
                                                        // keyed on this row's pk. The contacts row goes
                                                        // first, then kol, then each level after its related
                                                        // links.
                                                        MainAction.PublicIUD("DELETE from contacts where fpCode =  " + PublicVars.fpCode + " and pk = " + grid1["pk", i].Value);
                                                        MainAction.PublicIUD("delete from kol where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        // A fresh DataTable is created for every ticked row
                                                        // and then replaced by each level's select.
                                                        DataTable dtMoeen = new DataTable();
                                                        dtMoeen = MainAction.PublicSelect("select pk from moeen where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        if (dtMoeen.Rows.Count > 0)
                                                        {
                                                            for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                            {
                                                                MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                            }
                                                        }
                                                        MainAction.PublicIUD("delete from moeen where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        dtMoeen = MainAction.PublicSelect("select pk from tafsili1 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        if (dtMoeen.Rows.Count > 0)
                                                        {
                                                            for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                            {
                                                                MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                            }
                                                        }
                                                        MainAction.PublicIUD("delete from tafsili1 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        dtMoeen = MainAction.PublicSelect("select pk from tafsili2 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        if (dtMoeen.Rows.Count > 0)
                                                        {
                                                            for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                            {
                                                                MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                            }
                                                        }
                                                        MainAction.PublicIUD("delete from tafsili2 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        dtMoeen = MainAction.PublicSelect("select pk from tafsili3 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        if (dtMoeen.Rows.Count > 0)
                                                        {
                                                            for (int ii = 0; ii < dtMoeen.Rows.Count; ii++)
                                                            {
                                                                MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + dtMoeen.Rows[ii]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                                            }
                                                        }
                                                        MainAction.PublicIUD("delete from tafsili3 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);
                                                        MainAction.PublicIUD("delete from tafsili4 where source = 'contacts' and sourcepk = " + grid1["pk", i].Value + " and fpCode = " + PublicVars.fpCode);





                                                    }
                                                    else
                                                    {
                                                        // Batch failure messages name the row being checked,
                                                        // so several can appear during one click.
                                                        MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", i].Value.ToString() + " درحسابداری استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                    }
                                                }
                                                else
                                                {
                                                    MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", i].Value.ToString() + " در سندهای پرداخت استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", i].Value.ToString() + " در سندهای دریافت استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", i].Value.ToString() + " در فاکتورها استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("کاربر گرامی شخص با نام  " + grid1["name", i].Value.ToString() + " در سندهای پذیرش خودرو استفاده شده است و بنابراین قابل حذف نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    }

                                }

                            }



                            // Runs once after the loop, even when every ticked row failed its
                            // checks.
                            if (contactType == "customer")
                            {
                                list1_Refresh("select * from contacts where (type ='customer' or type = 'hazineh' or type = 'daramad' or type = 'shoraka') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName");
                            }
                            else if (contactType == "lead")
                            {
                                list1_Refresh("select * from contacts where (type ='lead') order by HAFamily,HAName");
                            }
                            else if (contactType == "shenasaee")
                            {
                                // As in single-row mode, the searchQuery text is appended inside
                                // the where clause and buttonX10 is made visible.
                                list1_Refresh("select * from contacts where (type ='shenasaee') and relatedcrmContact = 0 and fpCode = " + PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                                buttonX10.Visible = true;
                            }
                        }

                    }
                    else
                    {
                        // Shown when the user lacks the delete permission. Nothing is deleted in
                        // that case.
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }

                    // Runs after a refusal as well as after deletion. It tries to put the current
                    // cell back on column 1 of selectedRow.
                    try
                    {
                        // After a reload with fewer rows, selectedRow can be out of range and this
                        // throws. The empty catch then leaves the selection where the reload put
                        // it.
                        grid1.CurrentCell = grid1[1, selectedRow];
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Exception excep)
            {
                // Any other exception ends the handler with its message. Statements already run
                // are not undone here, so a failure midway can leave some of a contact's rows
                // deleted and others in place.
                MessageBox.Show(excep.Message);
            }
        }


        /// <summary>
        /// Removes the accounting code row at the contact's last filled level. When firstMahiat is
        /// 2, it also removes the contact's row at the level chosen from asnadPardakhtaniDefCodes.
        /// The name argument is not read in the shown body, and every error is caught and shown in
        /// a message box.
        /// </summary>
        private void DeleteCodes(string code,string name)
        {
            try
            {

                DataTable dt = new DataTable();
                // Finds the contact by code and fpCode, with the code concatenated into the SQL
                // without quotes, and reads its six level pks. Only the first matching row is
                // used. With no match, Rows[0] throws and the catch below shows the message.
                dt = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where code = " + code + " and fpCode = " + PublicVars.fpCode);
                // GetMaliCodesLastLevel receives the six pks as Int64 and returns a level name.
                // The checks below compare it with "tafsili4" through "kol", and any other result
                // deletes nothing at this step.
                string returns = Class1.GetMaliCodesLastLevel(Convert.ToInt64(dt.Rows[0]["kol"]), Convert.ToInt64(dt.Rows[0]["moeen"]), Convert.ToInt64(dt.Rows[0]["tafsili1"]), Convert.ToInt64(dt.Rows[0]["tafsili2"]), Convert.ToInt64(dt.Rows[0]["tafsili3"]), Convert.ToInt64(dt.Rows[0]["tafsili4"]));

                

                if (returns == "tafsili4")
                {
                    // The deletes here are sent through PublicSelect, not PublicIUD. Because
                    // returns holds a single value, at most one of these six branches runs.
                    MainAction.PublicSelect("delete from tafsili4 where pk = " + dt.Rows[0]["tafsili4"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                if (returns == "tafsili3")
                {
                    MainAction.PublicSelect("delete from tafsili3 where pk = " + dt.Rows[0]["tafsili3"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                if (returns == "tafsili2")
                {
                    MainAction.PublicSelect("delete from tafsili2 where pk = " + dt.Rows[0]["tafsili2"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                if (returns == "tafsili1")
                {
                    // Deletes only the tafsili1 row whose pk is stored on the contact, not every
                    // tafsili1 row sourced from it.
                    MainAction.PublicSelect("delete from tafsili1 where pk = " + dt.Rows[0]["tafsili1"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                if (returns == "moeen")
                {
                    MainAction.PublicSelect("delete from moeen where pk = " + dt.Rows[0]["moeen"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                if (returns == "kol")
                {
                    MainAction.PublicSelect("delete from kol where pk = " + dt.Rows[0]["kol"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }


                // The second step runs only when the form's firstMahiat field equals 2.
                if (firstMahiat == 2)
                {

                    DataTable dt2 = new DataTable();
                    // Reads the asnadPardakhtaniDefCodes row for the current fpCode. Only the
                    // first row is consulted.
                    dt2 = MainAction.PublicSelect("select * from asnadPardakhtaniDefCodes where fpCode = " + PublicVars.fpCode);
                    if (dt2.Rows.Count < 1)
                    {

                        // With no definition row for this fpCode, the second step is skipped and
                        // the method returns quietly.
                        return;
                    }

                    // levelName starts empty, and the checks run from tafsili4 up to kol, each
                    // overwriting the previous one. The result is therefore the column closest to
                    // kol whose value is 0. For example, kol 3, moeen 8 and tafsili1 to tafsili4
                    // all 0 gives "tafsili1", because the kol and moeen checks do not match. If no
                    // column is 0, levelName stays empty and nothing is deleted.
                    string levelName = string.Empty;
                    if (Convert.ToInt64(dt2.Rows[0]["tafsili4"]) == 0)
                    {
                        levelName = "tafsili4";
                    }

                    if (Convert.ToInt64(dt2.Rows[0]["tafsili3"]) == 0)
                    {
                        levelName = "tafsili3";
                    }

                    if (Convert.ToInt64(dt2.Rows[0]["tafsili2"]) == 0)
                    {
                        levelName = "tafsili2";
                    }

                    if (Convert.ToInt64(dt2.Rows[0]["tafsili1"]) == 0)
                    {
                        levelName = "tafsili1";
                    }

                    if (Convert.ToInt64(dt2.Rows[0]["moeen"]) == 0)
                    {
                        levelName = "moeen";
                    }

                    if (Convert.ToInt64(dt2.Rows[0]["kol"]) == 0)
                    {
                        levelName = "kol";
                    }

                    // The pk deleted at the chosen level comes from the contact's own row in dt,
                    // not from the asnadPardakhtaniDefCodes row, so that table only decides which
                    // level is touched.
                    if (levelName == "tafsili4")
                    {
                    MainAction.PublicSelect("delete from tafsili4 where pk = " + dt.Rows[0]["tafsili4"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                    if (levelName == "tafsili3")
                    {
                    MainAction.PublicSelect("delete from tafsili3 where pk = " + dt.Rows[0]["tafsili3"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                    if (levelName == "tafsili2")
                    {
                    MainAction.PublicSelect("delete from tafsili2 where pk = " + dt.Rows[0]["tafsili2"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                    if (levelName == "tafsili1")
                    {
                    MainAction.PublicSelect("delete from tafsili1 where pk = " + dt.Rows[0]["tafsili1"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                    if (levelName == "moeen")
                    {
                    MainAction.PublicSelect("delete from moeen where pk = " + dt.Rows[0]["moeen"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
                    if (levelName == "kol")
                    {
                    // Reached only when the kol column of the definition row is 0. The contact's
                    // kol pk is then removed.
                    MainAction.PublicSelect("delete from kol where pk = " + dt.Rows[0]["kol"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }


                }

            }
            catch (Exception excep)
            {
                // Errors from the lookup or from any delete end the method here. Deletes already
                // issued remain, and the caller goes on to delete the contact.
                MessageBox.Show(excep.Message);
            }
        }

        /// <summary>
        /// Sets bp to true and then opens CodesSelect as a modal dialog, passing the form name
        /// "ContactsSimple1". ShowDialog blocks this handler until the dialog closes, and the form
        /// that is created is not kept or disposed here.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            bp = true;
            Public.CodesSelect bc = new Public.CodesSelect("ContactsSimple1");
            bc.ShowDialog();
        }

    }
}
