/*
 * Handles keyboard and toolbar events on the factor form. Key presses in grid1 edit or clear the
 * focused cell, or open modal lookup dialogs chosen by the lower-cased name of the current cell's
 * column. The other handlers move focus between the header fields, show the balance of the party
 * picked in comboBox1 in label18, and reset the whole form to a blank new factor. Several price
 * cells keep a raw digit string in their Tag and the formatted text in their Value, so Backspace
 * and Delete change both together. After a lookup dialog closes, its results are read from or left
 * in form fields such as arzPK, arzName and wichFocus.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using DBManagement = Public.DBManagement;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        #region "grid1 KeyDown"
        /// <summary>
        /// Each key region is a separate if rather than an else-if, so one key press is tested
        /// against all of them. Every branch reads grid1.CurrentCell, so with no current cell the
        /// access throws and the outer catch shows the message instead.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                #region Ctrl + Enter
                // Uses the static Control.ModifierKeys compared by equality, so this only fires
                // when Ctrl is the sole modifier held; Ctrl+Shift+Enter does nothing here.
                if (e.KeyCode == Keys.Return && ModifierKeys == Keys.Control)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "af")
                    {
                        // Null, empty or any unexpected text becomes the first label, and only the
                        // first label flips to the second. A cell showing "محاسبه شود" becomes
                        // "محاسبه نشود", and a second Ctrl+Enter turns it back.
                        if (grid1["af", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["af", grid1.CurrentCell.RowIndex].Value = ("محاسبه شود");
                        }
                        else if (grid1["af", grid1.CurrentCell.RowIndex].Value.ToString() == string.Empty)
                        {
                            grid1["af", grid1.CurrentCell.RowIndex].Value = ("محاسبه شود");
                        }
                        else if (grid1["af", grid1.CurrentCell.RowIndex].Value.ToString() == "محاسبه شود")
                        {
                            grid1["af", grid1.CurrentCell.RowIndex].Value = ("محاسبه نشود");
                        }
                        else
                        {
                            grid1["af", grid1.CurrentCell.RowIndex].Value = ("محاسبه شود");
                        }
                    }
                }
                #endregion

                #region Del
                // Delete clears both Tag and Value, so the cell no longer holds a digit string; a
                // later Backspace there then fails on Tag.ToString() and is absorbed by the inner
                // catch without changing anything.
                if (e.KeyCode == Keys.Delete)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = null;
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = null;
                    }

                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = null;
                        grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = null;
                    }
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = null;
                        grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = null;
                    }
                }
                #endregion

                #region BackSpace
                // The inner try ends the Backspace handling at the first failing step, such as a
                // null Tag or an empty string, where Substring(0, -1) throws. The steps after that
                // one are skipped, including the bigText trim at the end.
                if (e.KeyCode == Keys.Back)
                {
                    try
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            // Drops the last character of the raw string in Tag, then rebuilds the
                            // displayed Value from it with Class1.money. For example, a Tag of
                            // "12345" becomes "1234", and Value becomes Class1.money("1234").
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag =
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Substring(0, grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "hazineh")
                        {
                            grid1["hazineh", grid1.CurrentCell.RowIndex].Tag =
                                grid1["hazineh", grid1.CurrentCell.RowIndex].Tag.ToString().Substring(0, grid1["hazineh", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["hazineh", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["hazineh", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqpricearzi")
                        {
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag =
                                grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag.ToString().Substring(0, grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["uniqPriceArzi", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arzprice")
                        {
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag =
                                grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Substring(0, grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["arzPrice", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["arzPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                        // Runs whatever the grid column is. If bigText is numeric once its commas
                        // are removed, the last digit is dropped and the text is reformatted:
                        // "1,250" becomes "1250", then "125", then money("125"). Any other text
                        // just loses its last character.
                        if ((Class1.IsNumber(bigText.Text.Trim().Replace(",", ""))))
                        {
                            bigText.Text = Class1.money(bigText.Text.Replace(",", "").ToString().Substring(0, bigText.Text.Replace(",", "").Length - 1));
                        }
                        else
                        {
                            bigText.Text = bigText.Text.Substring(0, bigText.Text.Length - 1);
                        }
                    }
                    catch
                    {
                    }

                }
                #endregion

                #region F5
                // F5 opens the lookup that belongs to the focused column. Most branches set
                // wichFocus before showing the dialog, so the field is already set while the
                // dialog is open.
                if (e.KeyCode == Keys.F5)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        // For a "foroosh" factor, takhfifprice is only reachable when
                        // Class1.SetTakhfifAccess returns true for the logged-in user; every other
                        // factor type gets it without that check.
                        if (factorType == "foroosh")
                        {
                            if (Class1.SetTakhfifAccess(PublicVars.userPK) == true)
                            {
                                wichFocus = "takhfifprice";
                            }
                        }
                        else
                        {
                            wichFocus = "takhfifprice";
                        }
                    }

                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "user")
                    {
                        // Convert.ToInt64 turns a null Tag into 0, so a cell with no stored user
                        // takes the else branch and opens the list with 0. A Tag that isn't
                        // numeric throws and ends up in the outer catch.
                        if (Convert.ToInt64(grid1["user", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            CarFix.TamirkarList a = new CarFix.TamirkarList("bkhadamatcarfixuser", false, Convert.ToInt64(grid1["user", grid1.CurrentCell.RowIndex].Tag));
                            a.ShowDialog();
                            a.Dispose();
                        }
                        else
                        {
                            CarFix.TamirkarList a = new CarFix.TamirkarList("bkhadamatcarfixuser", false, 0);
                            a.ShowDialog();
                            a.Dispose();
                        }

                    }

                    #region " arz"
                    DBManagement.MainAction ac = new DBManagement.MainAction();
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "arz")
                    {
                        System.Data.DataTable tbl = new System.Data.DataTable();
                        // The arz table is queried for PublicVars.fpCode only to see whether any
                        // rows exist. With none, no dialog opens and the cell is left as it was.
                        tbl = ac.PublicSelectThread("select * from arz where fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                        if (tbl.Rows.Count > 0)
                        {
                            ArzSelect as1 = new ArzSelect("mainformfactor");
                            as1.ShowDialog();
                            // Copies whatever arzPK and arzName hold once the modal ArzSelect has
                            // closed into the cell's Tag and Value.
                            grid1["arz", grid1.CurrentCell.RowIndex].Tag = arzPK;
                            grid1["arz", grid1.CurrentCell.RowIndex].Value = arzName;
                        }
                        tbl.Dispose();
                    }
                    #endregion

                    #region "product 'feature"
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product" || grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "feature")
                    {
                        wichFocus = "product";

                        // Compared lower-cased here, so any casing of the carfix service type gets
                        // the search restricted to kind 2. Other types search kinds 1 and 4.
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            List<int> a = new List<int>();
                            a.Add(2);
                            Public.ProductSearch1 search = new ProductSearch1("bkhadamatcarfix", a);
                            search.ShowDialog();
                            search.Dispose();
                        }
                        else
                        {
                            // Product search only opens while the product column is editable and
                            // residHavalehPK1 is below 1. The form reset sets residHavalehPK1 back
                            // to 0, which allows it again.
                            if (grid1.Columns["product"].ReadOnly != true)
                            {
                                if (residHavalehPK1 < 1)
                                {
                                    List<int> kindPK1 = new List<int>();
                                    kindPK1.Add(1);
                                    kindPK1.Add(4);
                                    ProductSearch1 PS = new ProductSearch1("MainForm", kindPK1);

                                    // The customer key goes into a static field of ProductSearch1
                                    // before the dialog is shown, and only when comboBox1.Tag
                                    // holds a non-empty value. Being static, it keeps that value
                                    // until it is set again.
                                    if (comboBox1.Tag != null)
                                    {
                                        if (comboBox1.Tag.ToString() != "")
                                        {
                                            ProductSearch1.customerPK = Convert.ToInt64(comboBox1.Tag);
                                        }
                                    }
                                    PS.useFeatures = true;
                                    PS.ShowDialog();
                                    // GetUnit runs after the modal search has closed but before
                                    // the dialog is disposed.
                                    GetUnit();
                                    PS.Dispose();
                                }
                            }
                        }
                    }
                    #endregion

                    #region "depo"
                    // Checks that the depo column is editable first, then that it is the focused
                    // column.
                    if (grid1.Columns["depo"].ReadOnly != true)
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depo")
                        {
                            // kalaPK stays 0 when the row has no product yet, and that 0 is what
                            // DepoSearch1 receives.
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
                            Public.DepoSearch1 d = new DepoSearch1("MainForm", kalaPK);
                            d.ShowDialog();
                            d.Dispose();
                        }
                    }
                    #endregion

                    #region "takhfifprice"
                    // Same access rule as the earlier takhfifprice block. Here combo1ExShow is
                    // also called, right after wichFocus has been set.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        if (factorType == "foroosh")
                        {
                            if (Class1.SetTakhfifAccess(PublicVars.userPK) == true)
                            {
                                wichFocus = "takhfifprice";
                                combo1ExShow();
                            }
                        }
                        else
                        {
                            wichFocus = "takhfifprice";
                            combo1ExShow();
                        }
                    }
                    #endregion

                    #region "visitor"
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "visitor")
                    {
                        wichFocus = "visitor";
                        DataTable tbl = new DataTable();
                        // Both queries key on the row's kalaPK and fpCode1. A null kalaPK converts
                        // to 0.
                        tbl = DBManagement.MainAction.PublicSelect("select visitorType from products where pk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);

                        DataTable tbl1 = new DataTable();
                        tbl1 = DBManagement.MainAction.PublicSelect("select * from visitors where productpk = " + Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + fpCode1);
                        // The && makes sure tbl.Rows[0] is only read when visitor rows exist. If
                        // the product row is missing while visitor rows exist, the index throws
                        // and the outer catch reports it.
                        if (tbl1.Rows.Count > 0 && tbl.Rows[0]["visitorType"].ToString() != "nopoorsant")
                        {
                            // Only the "one" visitor type opens a dialog. Any other type that
                            // isn't "nopoorsant" does nothing.
                            if (tbl.Rows[0]["visitorType"].ToString() == "one")
                            {
                                DataTable tbl2 = new DataTable();
                                // Builds a one-column table of the visitors' userPK values, which
                                // is the shape VisitorsList is handed.
                                tbl2.Columns.Add("visitorPK", typeof(long));
                                for (int a = 0; a < tbl1.Rows.Count; a++)
                                {
                                    DataRow row = tbl2.NewRow();
                                    row["visitorPK"] = Convert.ToInt64(tbl1.Rows[a]["userPK"]);
                                    tbl2.Rows.Add(row);
                                }
                                VisitorsList VL1 = new VisitorsList(tbl2, "MainFormFactor");
                                VL1.ShowDialog();
                                tbl2.Dispose();
                            }
                        }
                        tbl1.Dispose();
                        tbl.Dispose();
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Database errors and conversion failures from any branch end up here as a plain
                // message box.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region "comboBox1"

        /// <summary>
        /// Runs on every text change of comboBox1 and uses comboBox1.Tag as the account key. An
        /// empty text skips the lookup and leaves label18 as it was.
        /// </summary>
        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            Class1 c = new Class1();
            if (comboBox1.Text != string.Empty)
            {
                try
                {
                    // The date range is wide so that the balance covers all postings. The result
                    // is a Hashtable keyed by the same Int64 that is read back on the next lines.
                    System.Collections.Hashtable bedBesFromRoot = c.BedBesQuickFromRoot(Convert.ToInt64(comboBox1.Tag), fpCode1, PublicVars.publicConString, "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                    if (Convert.ToDouble(bedBesFromRoot[Convert.ToInt64(comboBox1.Tag)]) < 0)
                    {
                        label18.Text = Public.Class1.money(bedBesFromRoot[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بستانکار";
                    }
                    if (Convert.ToDouble(bedBesFromRoot[Convert.ToInt64(comboBox1.Tag)]) == 0)
                    {
                        label18.Text = ("تسویه");
                    }
                    if (Convert.ToDouble(bedBesFromRoot[Convert.ToInt64(comboBox1.Tag)]) > 0)
                    {
                        label18.Text = Public.Class1.money(bedBesFromRoot[Convert.ToInt64(comboBox1.Tag)].ToString()) + "    بدهکار";
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region "nTextBox1 Num"
        /// <summary>
        /// Enter in the factor number field moves focus along the header. kharid and bforoosh
        /// factors go straight to calendar2; other types go to comboBox1 if it is enabled,
        /// otherwise to calendar2.
        /// </summary>
        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (factorType == "kharid" || factorType == "bforoosh")
                {
                    calendar2.Focus();
                }
                else
                {
                    if(comboBox1.Enabled == true)
                    {
                      comboBox1.Focus();
                    }
                    else
                    {
                        calendar2.Focus();
                    }                    
                }
            }
        }
        #endregion

        #region "calendar2"

        /// <summary>
        /// Enter in calendar2 moves focus to nTextBox3, which continues the header focus chain.
        /// </summary>
        private void calendar2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                nTextBox3.Focus();
            }
        }

        #endregion    

        #region "toolStripBtn1"
        /// <summary>
        /// Resets every field, flag and grid row to start a new factor, after an optional
        /// confirmation.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Public.Class1 Public_class1 = new Public.Class1();
            // The prompt only appears for an unsaved ("new") factor whose first row already has a
            // product. Any answer but Yes returns before any field is touched; a loaded factor
            // (status other than "new") is reset without asking.
            if (status == "new")
            {
                // Reads row 0, which exists because the reset below always leaves exactly one row
                // in grid1.
                if (grid1["kalapk", 0].Value != null)
                {
                    if (MessageBox.Show("این فاکتور هنوز ثبت نشده است ، آیا می خواهید فاکتور جدید ثبت کنید ", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            #region "توابع مهم ریست کردن"

            #region "Clear مشتری"
            comboBox1.Enabled = true;
            comboBox1.Tag = null;
            comboBox1.Text = "";
            #endregion

            pictureBox1.Visible = false;
            bforooshM.Visible = bforooshMQuantity.Visible = false;

            radDropDownList1.SelectedIndex = 0;
            radDropDownList2.SelectedIndex = 0;
            radDropDownList3.SelectedIndex = 0;

            // Clears the rows of shenavarTbl but keeps its columns.
            shenavarTbl.Rows.Clear();

            toolStripStatusLabel1.Text = string.Empty;

            groupPanel1.Enabled = true;
            toolStripButton2.Enabled = true;
            toolStripButton3.Enabled = true;
            groupPanel2.Enabled = true;
            toolStrip2.Enabled = true;
            grid1.Enabled = true;
            residHavalehDate = string.Empty;
            // Setting residHavalehPK1 to 0 makes the F5 product search available again.
            residHavalehPK1 = 0;

            oldCustomerPK = 0;
            calendar1.SetDate(Class1.GetCurrentDate());

            #region "Clear حسابداری"
            hesabdariCodeTxt.Tag = 0;
            hesabdariCodeTxt.Text = "";
            #endregion

            #region "Clear موتوری"
            motoriName = string.Empty;
            motoriTel = string.Empty;
            motoriPardakht = false;
            #endregion


            #region "Clear مشخصات قسط"
            textBox2.Text = string.Empty;
            textBox3.Text = string.Empty;
            textBox4.Text = string.Empty;
            textBox5.Text = string.Empty;
            #endregion

            #region "Clear اشخاص"
            ashkhasName = string.Empty;
            label21.Text = string.Empty;
            label21.Tag = "0";
            #endregion

            #region "Clear تخفیف"
            label7.Tag = "0";
            #endregion

            #region "Clear اصلی"
            label24.Tag = "0";
            textBox1.Text = string.Empty;

            // status becomes "new" before numbering, so the next reset will apply the
            // unsaved-factor prompt.
            status = "new";

            nTextBox1.ReadOnly = false;
            // An empty field, or a newFactorCode of 0, takes Class1.maxNumberFactor. Otherwise
            // newFactorCode + 1 is proposed unless CheckFactorExist finds it: with newFactorCode
            // 57, 58 is used if it is free, else the maxNumberFactor result.
            if (nTextBox1.Text != string.Empty)
            {
                if (newFactorCode == 0)
                {
                    nTextBox1.Text = Class1.maxNumberFactor(factorType, fpCode1).ToString();
                }
                else
                {
                    if (Public_class1.CheckFactorExist(factorType, newFactorCode + 1, fpCode1))
                    {
                        nTextBox1.Text = Class1.maxNumberFactor(factorType, fpCode1).ToString();
                    }
                    else
                    {
                        nTextBox1.Text = (newFactorCode + 1).ToString();
                    }
                }
            }
            else
            {
                nTextBox1.Text = Class1.maxNumberFactor(factorType, fpCode1).ToString();
            }
            // An existing calendar2 date is kept. Only an empty one gets the current date, with
            // the current time stored in its Tag.
            if (calendar2.GetDate() != string.Empty)
            {

            }
            else
            {
                calendar2.SetDate(Class1.GetCurrentDate());
                calendar2.Tag = Class1.GetCurrentTime();
            }
            headerPK = 0;
            label18.Text = string.Empty;    
            // Clear followed by Add leaves a single blank row, which is the row the confirmation
            // check reads on the next reset.
            grid1.Rows.Clear();
            grid1.Rows.Add();
            nTextBox2.Text = "0";
            nTextBox2.Tag = "0";
            nTextBox3.Text = string.Empty;
            nTextBox4.Text = "0.0";
            comboBox5.SelectedIndex = 0;
            hazinehDescription = "";
            #endregion

            #region "Clear بدهکاری"
            label6.Text = "0";
            #endregion

            #region "Clear بستانکاری"
            label8.Text = "0";
            #endregion

            #region "Clear بستانکاری"
            label9.Text = "0";
            #endregion

            #region "Clear تامین کننده"
            comboBox3.SelectedIndex = 0;
            comboBox3.Tag = "0";
            #endregion
            // uPK goes back to the logged-in user.
            uPK = PublicVars.userPK;
            #endregion

            // Focus returns to the factor number field, where Enter starts the header focus chain.
            nTextBox1.Focus();
            nTextBox1.Select();
        }
        #endregion
    }
}
