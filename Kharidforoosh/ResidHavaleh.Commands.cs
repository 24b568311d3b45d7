/*
 * Event handlers and helpers for the ResidHavaleh form, which edits a resid or havaleh document
 * held in grid1 with a customer chosen in comboBox1. Deletion checks permissions and invoice
 * links, removes the SodooreAsnad entries for each body row and for the header, and then deletes
 * the rows. Other handlers renumber rows, store column widths, open lookup and dossier dialogs,
 * and fill unit cells from the products, productsScale and productsUnits tables. The handlers
 * share form state: factorType picks the permission keys and codes, firstPK and headerPK identify
 * the loaded document, combo1PK holds the primary keys behind comboBox1, and every query is
 * filtered by Public.PublicVars.fpCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Kharidforoosh
{
    public partial class ResidHavaleh : Form
    {
        #region حذف

        /// <summary>
        /// Deletes the loaded document only after four checks pass in order: the delete permission
        /// for the current factorType, a non-empty nTextBox1, no linked factorRH row, and a Yes
        /// answer from the user. It then removes the SodooreAsnad entries and the database rows,
        /// and clears the form.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e) //حذف
        {
            try
            {
                // The permission key follows factorType. A factorType other than resid or havaleh
                // skips both checks and goes straight to deletion.
                if (factorType == "resid")
                {
                    if (Public.Class1.HasAccessIUD("mainformresiddel") == true)//حذف
                    { }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                if (factorType == "havaleh")
                {
                    if (Public.Class1.HasAccessIUD("mainformhavalehdel") == true)//حذف
                    { }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // An empty nTextBox1 means no document is loaded, so the handler ends without any
                // message.
                if (nTextBox1.Text != string.Empty)
                {
                    DataTable dt = new DataTable();
                    // A factorRH row whose rhpk equals firstPK links this document to an issued
                    // invoice. Any such row blocks deletion until that invoice is deleted.
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from factorRH where rhpk = " + firstPK + " and fpCode = " + Public.PublicVars.fpCode);
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، برای این رسید یا حواله ، فاکتور صادر شده و بنابراین قابل حذف نیست و باید ابتدا فاکتور حذف شود", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید ؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes) //اگر پیغام حذف پاسخ بلی باشد
                    {
                        DataTable dtAssetForDel = new DataTable();
                        // These are the document's body rows. Each row's own pk is used below to
                        // remove that row's entries before the header's entries are removed.
                        dtAssetForDel = Public.DBManagement.MainAction.PublicSelect("select * from factorbody where fpcode = " + Public.PublicVars.fpCode + " and headercode = " + firstPK);
                        for (int i = 0; i < dtAssetForDel.Rows.Count; i++)
                        {
                            if (factorType == "resid")
                            {
                                // A resid passes 65 and a havaleh passes 66 to both calls.
                                // DeleteShenavar always runs before Delete for the same key.
                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(dtAssetForDel.Rows[i]["pk"]), 65, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(Convert.ToInt64(dtAssetForDel.Rows[i]["pk"]), 65, Public.PublicVars.fpCode);
                            }
                            if (factorType == "havaleh")
                            {
                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(dtAssetForDel.Rows[i]["pk"]), 66, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.Delete(Convert.ToInt64(dtAssetForDel.Rows[i]["pk"]), 66, Public.PublicVars.fpCode);
                            }
                        }
                        if (factorType == "resid")
                        {
                            // After every body row is handled, the header key firstPK goes through
                            // the same pair of calls with the same code.
                            Public.SodooreAsnad.DeleteShenavar(firstPK, 65, Public.PublicVars.fpCode);
                            Public.SodooreAsnad.Delete(firstPK, 65, Public.PublicVars.fpCode);
                        }
                        if (factorType == "havaleh")
                        {
                            Public.SodooreAsnad.DeleteShenavar(firstPK, 66, Public.PublicVars.fpCode);
                            Public.SodooreAsnad.Delete(firstPK, 66, Public.PublicVars.fpCode);
                        }
                        // The tables are cleared only after the SodooreAsnad calls: body rows
                        // first, then the header, then the PishFactorRH links. Each statement is
                        // limited to the current fpCode.
                        Public.DBManagement.MainAction.PublicIUD("delete from factorbody where headerCode = " + firstPK + " and fpCode = " + Public.PublicVars.fpCode);
                        Public.DBManagement.MainAction.PublicIUD("delete from factorHeader where pk = " + firstPK + " and fpCode = " + Public.PublicVars.fpCode);
                        Public.DBManagement.MainAction.PublicIUD("delete from PishFactorRH  where rhpk = " + firstPK + " and fpCode = " + Public.PublicVars.fpCode);
                        // Clearing the form keeps the deleted document off screen and empties
                        // nTextBox1, so a repeated click stops at the empty-number check.
                        ClearData();    //پاکسازی تمامی فیلدها
                        Public.Class1.SuccessMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any lookup or delete ends the handler and shows its text.
                // Deletes that already ran stay in effect.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region ResidHavaleh_ColumnHeader
        
        //تغیر شماره ردیف هنگام کلیک بر سربرگ ستون در گرید فاکتور
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header click can re-sort the rows, so SetRowNo runs again after the sort.
            SetRowNo();
        }

        //ذخیره عرض ستون ها در گرید فاکتور
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Widths are stored under the key ResidHavaleh only while doChangeColWidth is true.
            // Width changes made while the flag is false are not saved.
            if (doChangeColWidth == true)
            {
                Public.Class1.SaveColsWidth("ResidHavaleh", grid1);
            }
        }

        #endregion

        #region معرفیکالاToolStripMenuItem_Click,معرفیانبارToolStripMenuItem_Click

        //فراخوانی فرم معرفی کالا
        private void معرفیکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The products dialog opens modally and only when HasAccess("Products") is true.
            // Without access, a message is shown instead.
            if (Public.Class1.HasAccess("Products") == true)//معرفی محصولات
            {
                Dossiers.Product.Products frm = new Dossiers.Product.Products();
                frm.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Uses the same pattern as the products item, with the access key Depo and the Depo
        /// dialog.
        /// </summary>
        private void معرفیانبارToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("Depo") == true)//معرفی انبار
            {
                Dossiers.Depo.Depo frm = new Dossiers.Depo.Depo();
                frm.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion
        
        /// <summary>
        /// Opens the contacts dialog in customer mode when the user has access.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("ContactsSimple1") == true)//معرفی طرف حساب ها
            {
                Dossiers.Contacts.ContactsSimple1 frm = new Dossiers.Contacts.ContactsSimple1("customer");
                frm.ShowDialog();
                // Once the modal dialog closes, the customer list is reloaded with the same type
                // and fpCode filter, so changes made in the dialog appear in comboBox1.
                combo1_Refresh("select pk,code,HAName,haFamily,HOName from contacts where (type = 'customer') and fpCode = " + Public.PublicVars.fpCode + " order by  HAFamily,HAName,HOName ");
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region FactorA_toolStripButton_ButtonClick

        //Export Excel
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            // Exports grid1 as it currently appears, including its rows and columns.
            Public.Class1.ExportToExcel(grid1);
        }

        //تنظیمات سند
        private void toolStripButton14_ButtonClick(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region RowValidating

        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // rowDeleted is left true for other handlers to read. SetRowNo then renumbers the
            // remaining rows.
            rowDeleted = true;
            SetRowNo();
        }

        #endregion

        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        #region grid1_KeyDown
        //F5 Control
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 opens a search dialog that depends on the current cell's column: the product
            // column or the depo column. Other columns ignore the key.
            if (e.KeyCode == Keys.F5)
            {
                #region عنوان کالا
                //عنوان کالا
                if (showProductsListOnGrid)
                {
                    // The product search runs only when showProductsListOnGrid is set. The column
                    // name is compared in lower case.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                    {
                        // wichFocus records which column started the search before the modal
                        // dialog opens. spar carries the single value 1 into ProductSearch1.
                        wichFocus = "product";
                        List<int> spar = new List<int>();
                        spar.Add(1);
                        Public.ProductSearch1 frm = new Public.ProductSearch1("ResidHavaleh", spar);
                        frm.ShowDialog();
                        // After the product dialog closes, GetUnit runs for the row that had
                        // focus.
                        GetUnit(grid1.CurrentCell.RowIndex);
                    }
                }
                #endregion

                #region انبار
                //انبار
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depo") //انبار
                {
                    // An empty kalaPK cell gives 0. Otherwise the row's product key is passed to
                    // DepoSearch1 with the source name ResidHavaleh.
                    long kalaPK = 0;
                    if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        kalaPK = 0;
                    }
                    else
                    {
                        kalaPK = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                    }
                    wichFocus = "depo";
                    Public.DepoSearch1 frm = new Public.DepoSearch1("ResidHavaleh", kalaPK);
                    frm.ShowDialog();
                }
                #endregion
            }
        }
        #endregion

        #region comboBox1_TextChanged
        
        //فیلتر جستجو در کمبوباکس
        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            // The filter runs only while no item is selected, that is, while the user is typing
            // free text. Selecting an item changes the text but does not reload the list.
            if (comboBox1.SelectedIndex == -1)
            {
                // Single quotes are doubled for the SQL literal: typing O'Neil searches for
                // O''Neil, which matches the stored O'Neil.
                string searchText = comboBox1.Text.Replace("'", "''");
                combo1_Refresh("select pk,code,HAName,haFamily,HOName from contacts where (HAName like '%" + searchText + "%' or HAFamily like '%" + searchText + "%' or HOName like '%" + searchText + "%') and type = 'customer' and fpCode = " + Public.PublicVars.fpCode + " order by  HAFamily,HAName,HOName ");
                // The reload can move the caret, so it is put back at the end of the text to let
                // typing continue.
                comboBox1.Select(comboBox1.Text.Length, 0);
            }
        }
        #endregion

        #region GetUnitWithRow

        /// <summary>
        /// Looks up the unit for a row from the product code stored in the product cell's Tag. It
        /// joins products to productsScale on scale and then to productsUnits on littleUnit. The
        /// unit name goes into the unit Value, the unit pk into the unit Tag, and the productsScale
        /// pk into vahedPK.
        /// </summary>
        private void GetUnitWithRow(int row)
        {
            try
            {
                DataTable dtVahed = new DataTable();
                // A null or empty Tag leaves the row's unit cells untouched.
                if (grid1.Rows[row].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[row].Cells["product"].Tag.ToString() != string.Empty)
                    {
                        dtVahed = Public.DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode " +
                                                                                        "from products " +
                                                                                        "inner join productsScale on products.scale = productsScale.pk " +
                                                                                        "inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToInt64(grid1.Rows[row].Cells["product"].Tag) +
                                                                                        " and products.fpCode = " + Public.PublicVars.fpCode);
                        // With no matching product, Rows[0] throws. That error, or a non-numeric
                        // Tag, is caught below and the cells keep their old values.
                        grid1.Rows[row].Cells["unit"].Value = dtVahed.Rows[0]["unitName"].ToString();
                        grid1.Rows[row].Cells["unit"].Tag = dtVahed.Rows[0]["unitCode"].ToString();
                        grid1.Rows[row].Cells["vahedPK"].Value = dtVahed.Rows[0]["PK"].ToString();

                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        #region GetUnitWithRowIndex

        /// <summary>
        /// Works like GetUnitWithRow, but the product code comes from the code cell's Value instead
        /// of the product cell's Tag.
        /// </summary>
        private void GetUnitWithRowIndex(int rowIndex)
        {
            try
            {
                DataTable dtVahed = new DataTable();
                if (grid1.Rows[rowIndex].Cells["code"].Value != null)
                {
                    if (grid1.Rows[rowIndex].Cells["code"].Value.ToString() != string.Empty)
                    {
                        dtVahed = Public.DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode " +
                                                                                        "from products " +
                                                                                        "inner join productsScale on products.scale = productsScale.pk " +
                                                                                        "inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToInt64(grid1.Rows[rowIndex].Cells["code"].Value) +
                                                                                        " and products.fpCode = " + Public.PublicVars.fpCode);
                        grid1.Rows[rowIndex].Cells["unit"].Value = dtVahed.Rows[0]["unitName"].ToString();
                        grid1.Rows[rowIndex].Cells["unit"].Tag = dtVahed.Rows[0]["unitCode"].ToString();
                        grid1.Rows[rowIndex].Cells["vahedPK"].Value = dtVahed.Rows[0]["PK"].ToString();

                    }
                }
            }
            catch
            {

            }
        }
        #endregion


        #region درخواست خرید - billInformToolStripMenuItem_ClicK

        private void درخواستخریدToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the purchase-request list over a fixed, very wide date range so that all
            // requests are listed, with ResidHavaleh as the caller.
            DarkhastKharidList frm = new DarkhastKharidList("1300/01/01", "1450/1/01", "ResidHavaleh");
            frm.ShowDialog();
        }
        #endregion

        #region forooshBtn_Click

        private void forooshBtn_Click(object sender, EventArgs e)
        {
            // The list is limited to the foroosh and carfix types and is opened with the current
            // factorType over a fixed, very wide date range.
            ArrayList lst = new ArrayList();
            lst.Add("foroosh");
             lst.Add("carfix");
            Public.FactorsList frm = new Public.FactorsList(lst, "1300/01/01", "1450/01/01", factorType, 0);
            frm.ShowDialog();
        }
        #endregion

        #region toolStripButton17_Click
        
        //بارکد
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // Builds one label row per grid row whose kalaPK matches a product in the current
            // fpCode. Grid rows with no match add nothing.
            DataTable dtExcel = new DataTable();
            dtExcel.Columns.Add("pk", typeof(long));
            dtExcel.Columns.Add("name", typeof(string));
            dtExcel.Columns.Add("serialNo", typeof(string));
            dtExcel.Columns.Add("barcode", typeof(string));

            // The loop stops one row short, so the grid's last row is never read.
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                DataTable dtPro = new DataTable();
                dtPro = Public.DBManagement.MainAction.PublicSelect("select name,serialNo,pk,barcode from products where fpCode= " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["kalaPK", i].Value));
                if (dtPro.Rows.Count > 0)
                {
                    DataRow newDr = dtExcel.NewRow();
                    newDr["pk"] = dtPro.Rows[0]["pk"];
                    newDr["name"] = dtPro.Rows[0]["name"];
                    newDr["serialNo"] = dtPro.Rows[0]["serialNo"];
                    // Column lookup in DataRow is case-insensitive when names are unique, so
                    // barCode writes to the barcode column.
                    newDr["barCode"] = dtPro.Rows[0]["barcode"];
                    dtExcel.Rows.Add(newDr);
                }
            }
            Public.BarCode.BarcodePrint frm = new Public.BarCode.BarcodePrint(dtExcel);
            frm.ShowDialog();
        }

        #endregion

        private void پیشفاکتورفروسToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Lists documents of type pishfactorforoosh and opens the list with the fixed type
            // rhpishfactorforoosh, independent of factorType.
            ArrayList lst = new ArrayList();
            lst.Add("pishfactorforoosh");
            Public.FactorsList frm = new Public.FactorsList(lst, "1300/01/01", "1450/01/01", "rhpishfactorforoosh", 0);
            frm.ShowDialog();
        }


        #region calendar2_Leave

        /// <summary>
        /// With no PrevDateUsers rows for this fpCode, the chosen date is kept. Otherwise the
        /// Shamsi date is converted to Miladi and checked for userPK, and a refused date is
        /// cleared.
        /// </summary>
        private void calendar2_Leave(object sender, EventArgs e)
        {
            DataTable dtPrev = new DataTable();
            dtPrev = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
            if (dtPrev.Rows.Count == 0)
            {
                calendar2.Enabled = true;
            }
            else
            {
                if (Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), Public.PublicVars.userPK))
                {

                }
                else
                {
                    calendar2.ClearDate();
                }
            }
        }
        #endregion

        #region گزینه ارسال        

        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // A headerPK of 0 means no order is loaded, so the user is warned and nothing
                // opens.
                if (headerPK == 0)
                {
                    MessageBox.Show("سفارشی انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                // With no customer selected, SelectedIndex is -1 and combo1PK throws. The catch
                // below shows that error.
                UserManagement.UsersList1 frm = new UserManagement.UsersList1(factorType,headerPK,0,combo1PK[comboBox1.SelectedIndex],"");
                frm.ShowDialog();
                frm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        #endregion

        #region cRMToolStripMenuItem_Click

        /// <summary>
        /// Opens the CRM session list for factorType and order, then reloads the session data. It
        /// passes 0 when exPK is 0, and factorHeaderPKForSession otherwise.
        /// </summary>
        private void cRMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ArrayList lst = new ArrayList();
            lst.Add(factorType);
            lst.Add("order");
            Public.FactorsListCRMSession frm = new Public.FactorsListCRMSession(lst, "1300/01/01", "1450/01/01", factorType, exType, exPK);
            frm.ShowDialog();
            if (exPK == 0)
            {
                FillFromSession(0);
            }
            else
            {
                FillFromSession(factorHeaderPKForSession);
            }
        }
        #endregion

        #region GetInfoDarkhastKharid

        /// <summary>
        /// Turns the purchase request darkhastKharidPK for darkhastKharidCustomer into a new resid.
        /// With no matching body rows it returns before touching the form. Otherwise it starts a
        /// new document, fills the header and one grid row per body row, then resets
        /// darkhastKharidPK.
        /// </summary>
        private void GetInfoDarkhastKharid()
        {
            DataTable dtForGetSms = new DataTable();
            dtForGetSms = Public.DBManagement.MainAction.PublicSelect("select DKBody.pk as bodyPK,* from DKHeader inner join DKBody on DKHeader.pk = DKBody.headerPK"
                                                                            + " where dkbody.managerCol = " + darkhastKharidCustomer + " and DKHeader.fpCode =  " + Public.PublicVars.fpCode
                                                                            + " and DKHeader.pk = " + darkhastKharidPK);
            if (dtForGetSms.Rows.Count < 1)
            {
                return;
            }
            // toolStripButton1's handler runs first. The number, date and rows below are then
            // written after whatever that handler sets.
            toolStripButton1.PerformClick();
            // The new number comes from maxNumberRH("resid"), whatever the current factorType is.
            nTextBox1.Text = Public.Class1.maxNumberRH("resid").ToString();
            calendar2.SetDate(Public.Class1.GetCurrentDate());
            DataTable dtCode = new DataTable();
            dtCode = Public.DBManagement.MainAction.PublicSelect("select code from dkheader where pk = " + darkhastKharidPK + " and fpCode =" + Public.PublicVars.fpCode);
            if (dtCode.Rows.Count > 0)
            {
                nTextBox2.Text = dtCode.Rows[0]["code"].ToString();
            }

            // Keys are compared as strings, and the first match is selected. With no match, the
            // selection stays as it was, but the combo is still locked below.
            for (int i = 0; i < combo1PK.Count; i++)
            {
                if (combo1PK[i].ToString() == darkhastKharidCustomer.ToString())
                {
                    comboBox1.SelectedIndex = i;
                    break;
                }
            }
            comboBox1.Enabled = false;
            DataTable dtPro = new DataTable();
            // Adds all needed rows in one call. The loop then fills indexes 0 to count-1, which
            // are those rows when the grid starts empty.
            grid1.Rows.Add(dtForGetSms.Rows.Count);
            for (int i = 0; i < dtForGetSms.Rows.Count; i++)
            {
                dtPro = Public.DBManagement.MainAction.PublicSelect("select name,code,serialNo from products where pk = " + dtForGetSms.Rows[i]["productPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                grid1["kalapk", i].Value = dtForGetSms.Rows[i]["productPK"].ToString();
                // The Tag keeps the raw quantity, and the Value shows the money-formatted text.
                grid1["bigUnitQuantity", i].Tag = dtForGetSms.Rows[i]["bigUnitQuantity"].ToString();
                grid1["bigUnitQuantity", i].Value = Public.Class1.money(dtForGetSms.Rows[i]["bigUnitQuantity"].ToString());
                grid1["littleUnitQuantity", i].Tag = dtForGetSms.Rows[i]["littleUnitQuantity"].ToString();
                grid1["littleUnitQuantity", i].Value = Public.Class1.money(dtForGetSms.Rows[i]["littleUnitQuantity"].ToString());
                grid1["quan", i].Value = dtForGetSms.Rows[i]["quantity"].ToString();
                grid1["product", i].Value = dtPro.Rows[0]["name"].ToString();
                grid1["product", i].Tag = dtPro.Rows[0]["code"].ToString();
                grid1["Code", i].Value = dtPro.Rows[0]["code"].ToString();
                grid1["serial", i].Value = dtPro.Rows[0]["serialNo"].ToString();
                // This call reads the product Tag set a few lines above, so it has to come after
                // that assignment.
                GetUnitWithRow(i);
            }

            // Resetting the key means a later call finds no rows and returns early, so the same
            // request is not loaded twice.
            darkhastKharidPK = 0;
            grid1.Focus();
        }

        #endregion

        private void toolStripButton11_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton26_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the product-place dialog for the current row's anbarpk and kalapk. Any
                // error here is ignored, for example a missing current cell or a non-numeric
                // value.
                Customization.Dossiers.Products.ProductsPlace1 frm = new Customization.Dossiers.Products.ProductsPlace1(Convert.ToInt64(grid1["anbarpk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value));
                frm.ShowDialog();
            }
            catch
            {
            }
        }

        #region content Menu Srip - دریک نگاه

        private void دریکنگاهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The summary opens only for rows that already hold a product key.
            if (grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
            {
                Reports.OneView frm = new Reports.OneView(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value));
                frm.ShowDialog();
            }
        }

        #endregion

        #region Shenavar toolStripButton30_Click

        /// <summary>
        /// SetShenavarElements runs before shenavarTbl is handed to the dialog. The static
        /// newCustomerPK and oldCustomerPK are set before ShowDialog; newCustomerPK is 0 when
        /// comboBox1.Tag is null or empty.
        /// </summary>
        private void toolStripButton30_Click(object sender, EventArgs e)
        {
            SetShenavarElements();
            Public.Shenavar frmSh = new Public.Shenavar(shenavarTbl, "residhavaleh");
            if (comboBox1.Tag != null)
            {
                if (comboBox1.Tag.ToString() != string.Empty)
                {
                    Public.Shenavar.newCustomerPK = Convert.ToInt64(comboBox1.Tag);
                }
                else
                {
                    Public.Shenavar.newCustomerPK = 0;
                }
            }
            else
            {
                Public.Shenavar.newCustomerPK = 0;
            }
            Public.Shenavar.oldCustomerPK = oldCustomerPK;
            frmSh.ShowDialog();
        }

        #endregion

        #region SetVisibleCols

        /// <summary>
        /// When the user has saved rows for residhavaleh, every column is hidden and then only the
        /// listed names are shown, matched case-insensitively. Listed names with no matching column
        /// are skipped. With no saved rows, visibility is left as it is.
        /// </summary>
        private void SetVisibleCols()
        {
            DataTable dtVisCols = new DataTable();
            dtVisCols =
                Public.DBManagement.MainAction.PublicSelect("select * from colsVisible where userPK = " +
                                                            Public.PublicVars.userPK +
                                                            " and source = 'residhavaleh' and fpCode = " +
                                                            Public.PublicVars.fpCode);
            if (dtVisCols.Rows.Count > 0)
            {
                for (int i = 0; i < grid1.Columns.Count; i++)
                {
                    grid1.Columns[i].Visible = false;
                }
                for (int i = 0; i < dtVisCols.Rows.Count; i++)
                {
                    for (int j = 0; j < grid1.Columns.Count; j++)
                    {
                        if (dtVisCols.Rows[i]["colName"].ToString().ToLower() == grid1.Columns[j].Name.ToLower())
                        {
                            grid1.Columns[j].Visible = true;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Offers every column except kalapk, anbarpk, vahedpk, edited, pk and quan. After the
        /// dialog, SetVisibleCols hides every column not in the saved list, so those six are hidden
        /// once a list exists.
        /// </summary>
        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            List<string> colNames = new List<string>();
            List<string> headerTexts = new List<string>();
            for (int i = 0; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Name.ToLower() != "kalapk" && grid1.Columns[i].Name.ToLower() != "anbarpk" && grid1.Columns[i].Name.ToLower() != "vahedpk" && grid1.Columns[i].Name.ToLower() != "edited" && grid1.Columns[i].Name.ToLower() != "pk" && grid1.Columns[i].Name.ToLower() != "quan")
                {
                    colNames.Add(grid1.Columns[i].Name);
                    headerTexts.Add(grid1.Columns[i].HeaderText);
                }
            }
            Public.ColsVisible frm = new Public.ColsVisible("residhavaleh", headerTexts, colNames);
            frm.ShowDialog();
            SetVisibleCols();
        }

        private void شخصیسازیToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}
