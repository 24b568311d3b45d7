/*
 * Removes the factor record loaded in MainFormFactor, together with the rows the database ties to
 * it, and supplies a few keyboard handlers for the same form. The delete handler first passes a
 * permission check, a confirmation box and a password dialog. It then removes the SodooreAsnad
 * documents for each body row and for the header, reactivates a header linked through factorRH,
 * writes a UsersHistory entry, and deletes dependent rows before the header itself. It relies on
 * form state set elsewhere: factorType picks every type-specific branch, headerPK names the
 * record, and hasPermitToDeleteFactor is read after the password dialog closes. Every query it
 * issues is limited to Public.PublicVars.fpCode.
 */
using Public;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using DevComponents.DotNetBar;
using DevComponents.Editors;

using DevComponents.DotNetBar.Controls;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Handles the delete button. The steps run in a fixed order: a selection guard, then the
        /// permission check, then the headerPK guard, then the two dialogs, and only then the
        /// database writes. The writes are ordered so that values needed later (body pks, the
        /// header code) are read before the rows holding them are deleted.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // With no entry selected in comboBox2 the handler returns at once, before any
            // permission check or message.
            if (comboBox2.SelectedIndex == -1) return;
            // moduleName is the permission key passed to HasAccessIUD, and each of the seven
            // handled factorType values maps to its own key.
            string moduleName=string.Empty;
            if (factorType == "foroosh") moduleName = "mainformforooshdel";
            if (factorType == "kharid") moduleName = "mainformkhariddel";
            if (factorType == "bforoosh") moduleName = "mainformbforooshdel";
            if (factorType == "bkharid") moduleName = "mainformbkhariddel";
            if (factorType == "pishfactorforoosh") moduleName = "mainformpishfactorforooshdel";
            if (factorType == "pamani") moduleName = "mainformpamanidel";
            if (factorType == "damani") moduleName = "mainformdamanidel";

            // The access check comes before headerPK is examined, so a user without rights for
            // this type gets the refusal message even when no record is loaded.
            if (CommonHelpers.HasAccessIUD(moduleName))
            {
                // With headerPK equal to 0 the method ends here without any message or write.
                if (headerPK != 0)
                {
                    // Answering No ends the method with nothing changed.
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // ShowDialog blocks until the password dialog closes, and only then is
                        // hasPermitToDeleteFactor read, so the flag's value at that moment decides
                        // whether the deletion goes ahead.
                        Public.GetPassword getPass = new Public.GetPassword("CylaNoMainFormFactor", 0);
                        getPass.ShowDialog();

                        // This method only ever sets the flag to false, at the end of a completed
                        // deletion, so each later deletion has to pass the password dialog again.
                        if (hasPermitToDeleteFactor)
                        {
                            DataTable tblCheck = new DataTable();
                            // Body rows are read first because their pk values key the document
                            // deletions in the loop below; a header with no body rows skips the
                            // loop, and only the header-level documents are removed.
                            tblCheck = Public.DBManagement.MainAction.PublicSelect("select * from factorbody where fpcode = " + Public.PublicVars.fpCode + " and headercode = " + headerPK);
                            // For each body row, the branch that matches factorType removes
                            // documents keyed by that row's pk. Each code is handled as a pair:
                            // DeleteShenavar first, then Delete, with the same pk, code and
                            // fpCode.
                            for (int i = 0; i < tblCheck.Rows.Count; i++)
                            {
                                // Codes per type: foroosh uses seven, kharid, bforoosh and bkharid
                                // use six each, and pamani and damani use two each.
                                // pishfactorforoosh has no branch here or in the header block, so
                                // deleting one of those removes no documents.
                                if (factorType == "foroosh")
                                {
                                    // Example: a foroosh header with two body rows, pk 501 and
                                    // 502, makes 28 calls in this loop (14 per row), and the
                                    // header block below adds 14 more keyed by headerPK.
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 4, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بدهکار دفترکل فروش 
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 4, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 8, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل طرف حساب بدهکار دفترکل فروش - حساب بستانکار
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 8, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 12, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 12, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 16, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 16, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 20, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 20, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 44, Public.PublicVars.fpCode);//فیش مربوط به مالیات فروش
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 44, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 49, Public.PublicVars.fpCode);//فیش مربوط به تخفیفات
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 49, Public.PublicVars.fpCode);
                                }
                                if (factorType == "kharid")
                                {
                                    // kharid has six pairs, so each body row costs twelve calls.
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 5, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بستانکار دفترکل خرید 
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 5, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 10, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بستانکار دفترکل خرید
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 10, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 14, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 14, Public.PublicVars.fpCode); 
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 18, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 18, Public.PublicVars.fpCode); 
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 22, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 22, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 50, Public.PublicVars.fpCode);//فیش مربوط به مالیات خرید
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 50, Public.PublicVars.fpCode);
                                }
                                if (factorType == "bforoosh")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 6, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بستانکار
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 6, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 9, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بستانکار
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 9, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 13, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 13, Public.PublicVars.fpCode); 
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 17, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 17, Public.PublicVars.fpCode); 
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 21, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 21, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 51, Public.PublicVars.fpCode);//فیش مربوط به مالیات برگشت از فروش
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 51, Public.PublicVars.fpCode);
                                }
                                if (factorType == "bkharid")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 7, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بدهکار
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 7, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 11, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بدهکار
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 11, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 15, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 15, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 19, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 19, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 23, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 23, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 52, Public.PublicVars.fpCode);//فیش مربوط به مالیات برگشت از خرید
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 52, Public.PublicVars.fpCode);
                                }
                                if (factorType == "pamani")
                                {
                                    // pamani and damani each remove two pairs per key, which is
                                    // four calls per body row.
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 38, Public.PublicVars.fpCode);//فیش رسید
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 38, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 54, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 54, Public.PublicVars.fpCode);
                                }
                                if (factorType == "damani")
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 39, Public.PublicVars.fpCode);//فیش پرداخت
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 39, Public.PublicVars.fpCode);
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 53, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(tblCheck.Rows[i]["pk"]), 53, Public.PublicVars.fpCode);
                                }
                            }
                            // The header-level lists repeat exactly the codes used per body row
                            // above, now keyed by headerPK instead of a body pk. For any type, the
                            // two lists have to be changed together so that both kinds of key are
                            // covered.
                            if (factorType == "foroosh")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 4, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بدهکار دفترکل فروش 
                                Public.SodooreAsnad.Delete(headerPK, 4, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 8, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل طرف حساب بدهکار دفترکل فروش - حساب بستانکار
                                Public.SodooreAsnad.Delete(headerPK, 8, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 12, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 12, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 16, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 16, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 20, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                Public.SodooreAsnad.Delete(headerPK, 20, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 44, Public.PublicVars.fpCode);//فیش مربوط به مالیات
                                Public.SodooreAsnad.Delete(headerPK, 44, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 49, Public.PublicVars.fpCode);//فیش مربوط به تخفیفات
                                Public.SodooreAsnad.Delete(headerPK, 49, Public.PublicVars.fpCode);
                            }
                            if (factorType == "kharid")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 5, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بستانکار دفترکل خرید 
                                Public.SodooreAsnad.Delete(headerPK, 5, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 10, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بستانکار دفترکل خرید
                                Public.SodooreAsnad.Delete(headerPK, 10, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 14, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 14, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 18, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 18, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 22, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                Public.SodooreAsnad.Delete(headerPK, 22, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 50, Public.PublicVars.fpCode);//فیش مربوط به مالیات خرید
                                Public.SodooreAsnad.Delete(headerPK, 50, Public.PublicVars.fpCode);
                            }
                            if (factorType == "bforoosh")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 6, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بستانکار
                                Public.SodooreAsnad.Delete(headerPK, 6, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 9, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بستانکار
                                Public.SodooreAsnad.Delete(headerPK, 9, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 13, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 13, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 17, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 17, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 21, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                Public.SodooreAsnad.Delete(headerPK, 21, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 51, Public.PublicVars.fpCode);//فیش مربوط به مالیات برگشت از فروش
                                Public.SodooreAsnad.Delete(headerPK, 51, Public.PublicVars.fpCode);
                            }
                            if (factorType == "bkharid")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 7, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب بدهکار
                                Public.SodooreAsnad.Delete(headerPK, 7, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 11, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب بدهکار
                                Public.SodooreAsnad.Delete(headerPK, 11, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 15, Public.PublicVars.fpCode);//فیش مربوط به طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 15, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 19, Public.PublicVars.fpCode);//فیش مربوط به حساب طرف حساب جزء
                                Public.SodooreAsnad.Delete(headerPK, 19, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 23, Public.PublicVars.fpCode);//فیش مربوط به متمم کالا
                                Public.SodooreAsnad.Delete(headerPK, 23, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 52, Public.PublicVars.fpCode);//فیش مربوط به مالیات برگشت از خرید
                                Public.SodooreAsnad.Delete(headerPK, 52, Public.PublicVars.fpCode);
                            }
                            if (factorType == "pamani")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 38, Public.PublicVars.fpCode);//فیش رسید
                                Public.SodooreAsnad.Delete(headerPK, 38, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 54, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل
                                Public.SodooreAsnad.Delete(headerPK, 54, Public.PublicVars.fpCode);
                            }
                            if (factorType == "damani")
                            {
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 39, Public.PublicVars.fpCode);//فیش پرداخت
                                Public.SodooreAsnad.Delete(headerPK, 39, Public.PublicVars.fpCode);
                                Public.SodooreAsnad.DeleteShenavar(headerPK, 53, Public.PublicVars.fpCode);//فیش مربوط حساب مقابل
                                Public.SodooreAsnad.Delete(headerPK, 53, Public.PublicVars.fpCode);
                            }

                            // Clears the rows of the form's in-memory shenavarTbl once the related
                            // documents have been removed from the database.
                            shenavarTbl.Rows.Clear();

                            //ابتدا فاکتور مربوطه پیش نویس رسمی شده باشد ، فاکتور پیش نویس را فعال کنیم 
                            DataTable tbl = new DataTable();
                            // Only the first factorRH row is used. The count check keeps Rows[0]
                            // from being read on an empty result, and an rhPK of 0 or below skips
                            // the update.
                            tbl = Public.DBManagement.MainAction.PublicSelect("select rhPK from factorRH where factorpk = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode);
                            if (tbl.Rows.Count >= 1 && Convert.ToInt64(tbl.Rows[0]["rhPK"]) > 0)//یعنی پیش نوی شده
                            {
                                // The header named by rhpk is set active = 1 before the link is
                                // removed. The column name is cased differently from the select,
                                // which still works because DataRow name lookup falls back to a
                                // case-insensitive match.
                                Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 1 where pk = " + tbl.Rows[0]["rhpk"] + " and fpCode = " + Public.PublicVars.fpCode);
                                // Removes every factorRH row whose factorPK is this header, not
                                // only the first one read above.
                                Public.DBManagement.MainAction.PublicIUD("delete from factorrh where factorPK = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode);
                            }

                            // tbl is reused here to hold the header's code, which is read now
                            // because the factorHeader row is deleted further down and the code is
                            // needed for the history text. The query also requires factorType to
                            // match, so it finds the row only when the form's type and the stored
                            // type agree.
                            tbl = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where factorType = '" + factorType + "' and pk = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode);

                            // The shared UsersHistory object is reset before its fields are
                            // filled, so values from an earlier entry are not carried into this
                            // one.
                            Public.DBManagement.MainDB.UsersHistory.Reset();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                            // The description joins the header code, the customer name looked up
                            // from the pk held in comboBox1.Tag, the date shown by calendar2 and
                            // the trimmed text of textBox1.
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف فاکتور شماره " + tbl.Rows[0]["code"] + " مربوط به " + CommonHelpers.GetCustomerName(Convert.ToInt64(comboBox1.Tag)) + " تاریخ " + calendar2.GetDate() + " " + textBox1.Text.Trim();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                            // The history entry is inserted with publicConString before any factor
                            // rows are deleted, so it is written even if a later delete call
                            // fails.
                            Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                            // factorHeaderRec and SendSMSDelete both run while the header and body
                            // rows still exist, so anything they read from those tables is still
                            // present.
                            Public.TablesRec.factorHeaderRec(headerPK, "delete", Public.PublicVars.fpCode);
                            SendSMSDelete(headerPK);

                        
                            // Body pks are collected again to remove dibatsfactorBody rows. This
                            // has to come before the factorBody delete below, because after it no
                            // body rows would remain to supply these pks.
                            DataTable tbl1 = new DataTable();
                            tbl1 = Public.DBManagement.MainAction.PublicSelect("select PK from factorBody where headerCode = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode);

                            for (int i = 0; i < tbl1.Rows.Count; i++)
                            {
                                // Each body pk takes one delete call, so a header with 3 body rows
                                // sends 3 deletes here.
                                Public.DBManagement.MainAction.PublicIUD("delete from dibatsfactorBody where bodyPK = " + tbl1.Rows[i]["pk"] + " and fpCode =" + Public.PublicVars.fpCode);
                            }

                            // Child tables are deleted before factorHeader. The extras and body
                            // rows go first, and cylanoFactorHeader goes last.
                            Public.DBManagement.MainAction.PublicIUD("delete from CylaNoFactorExtraItems where factorPK = " + headerPK + " and fpCode= " + Public.PublicVars.fpCode);
                            Public.DBManagement.MainAction.PublicIUD("delete from factorBody where headerCode = " + headerPK + " and fpCode= " + Public.PublicVars.fpCode);
                            // factorType is part of the condition, so the header row is deleted
                            // only if its stored type matches the form's current type.
                            Public.DBManagement.MainAction.PublicIUD("delete from factorHeader where factortype = '" + factorType + "' and fpcode = " + Public.PublicVars.fpCode + " and pk = " + headerPK);
                            // cylanoFactorHeader is keyed by headerPK and is removed after
                            // factorHeader.
                            Public.DBManagement.MainAction.PublicIUD("delete from cylanoFactorHeader where fpCode = " + Public.PublicVars.fpCode + " and headerPK = " + headerPK);

                            // str holds the list query for the current type, and the branches
                            // differ only in the factorType literal. Rows are ordered by code
                            // descending, then by date and contact names, and the inner join
                            // leaves out headers whose customerPK has no Contacts row.
                            string str = string.Empty;
                            if (factorType == "foroosh")
                                str = "SELECT  FactorHeader.pk,   FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'foroosh')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "kharid")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'kharid')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "bforoosh")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bforoosh')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            // bkhadamatcarfix has a list query here but no permission key and no
                            // document branch above.
                            if (factorType == "bkhadamatcarfix")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkhadamatcarfix')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "bkharid")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkharid')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "pamani")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pamani')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "damani")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'damani')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
                            if (factorType == "pishfactorforoosh")
                                str = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + Public.PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pishfactorforoosh')  ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";

                            // The list query goes to combo2_Refresh only after every database
                            // write above has been issued.
                            combo2_Refresh(str);

                            // The grid, the text boxes, and the Text and Tag of labels 6, 8 and 9
                            // are cleared, so the form keeps no values of the deleted record.
                            grid1.Rows.Clear();
                            textBox1.Text = string.Empty;
                            nTextBox1.Text = string.Empty;
                            label6.Text = string.Empty;
                            label6.Tag = string.Empty;
                            label8.Text = string.Empty;
                            label8.Tag = string.Empty;
                            label9.Text = string.Empty;
                            label9.Tag = string.Empty;

                            // Reached only on the path that finished the deletion; when the flag
                            // was false, the whole block was skipped and the flag stays false.
                            hasPermitToDeleteFactor = false;
                        }
                    }
                }
            }
            else
            {
                // Shown only when HasAccessIUD refuses moduleName. The return that follows is at
                // the method's end, so it changes nothing.
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
      
        /// <summary>
        /// Enter in comboBox2 moves focus to nTextBox1; KeyPress reports Enter as the
        /// carriage-return character.
        /// </summary>
        private void comboBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') nTextBox1.Focus();
        }

        /// <summary>
        /// Return in calendar2 moves focus to nTextBox3.
        /// </summary>
        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                nTextBox3.Focus();
        }

        /// <summary>
        /// F5 opens the CustomerSelect dialog for this form, and Return moves focus to textBox2.
        /// The two checks are separate, but no key matches both.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // The array passed to CustomerSelect holds the single entry customer.
                var buildIn = new[] { "customer" };
                Public.CustomerSelect select = new Public.CustomerSelect("CylaNoMainFormFactor", buildIn);
                // The dialog is modal, and this handler reads nothing back from it once it closes.
                select.ShowDialog();
            }

            if (e.KeyCode == Keys.Return)
                textBox2.Focus();
        }


        private void comboBoxEx1_VisibleChanged(object sender, EventArgs e)
        {

           
        }
    }
}
