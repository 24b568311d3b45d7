/*
 * Event handlers for the Daryaft form: they move between records of the daryaft table within the
 * current PublicVars.fpCode, edit the bank rows of grid2, look up a related factor, and open
 * account, factor, loan, user-list and column dialogs. All four navigation handlers follow one
 * path: query a min or max code, resolve it to its pk, store the pk in nTextBox5.Tag and the code
 * in nTextBox5.Text, empty deletedCheques, set status to "edit", then call GetInfo. Each grid2 row
 * keeps the bank pk in the bank2 cell's Tag and the raw amount in the price2 cell's Tag. Adding or
 * removing a row also sets or unsets a "bank" pair on tShenavar1. A background worker probes for
 * POS devices and shows or hides buttonX8 from the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using MSPOSBAN;
using Public;
using Public.DBManagement;
using UserManagement;
using WindowsFormsControlLibrary1;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {

        #region رفتن به اول
        /// <summary>
        /// Loads the record with the smallest code in the current fpCode; with codes 5, 9 and 12 it
        /// picks 5. An aggregate without GROUP BY gives one row even when nothing matches, so the
        /// DBNull check is what detects an fpCode with no records.
        /// </summary>
        private void buttonX13_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select min(code) as minCode from daryaft where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["minCode"] != DBNull.Value)
                {
                    DataTable dt2 = new DataTable();
                    // The code just found is resolved to its pk. Both the pk (Tag) and the visible
                    // code (Text) of nTextBox5 are set before GetInfo is called.
                    dt2 = MainAction.PublicSelect("select pk from daryaft where code = " + dt.Rows[0]["minCode"] + " and fpCode = " + PublicVars.fpCode);
                    nTextBox5.Tag = dt2.Rows[0]["pk"].ToString();
                    nTextBox5.Text = dt.Rows[0]["minCode"].ToString();
                    // Emptied on every record switch, so nothing collected while the previous
                    // record was shown stays in it.
                    deletedCheques.Clear();
                    status = "edit";
                    this.GetInfo();
                }
            }
        }
        #endregion

        #region رفتن به آخر
        /// <summary>
        /// Same steps as the first-record handler but with max(code); with codes 5, 9 and 12 it
        /// loads 12.
        /// </summary>
        private void buttonX11_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select max(code) as maxCode from daryaft where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["maxCode"] != DBNull.Value)
                {
                    DataTable dt2 = new DataTable();
                    dt2 = MainAction.PublicSelect("select pk from daryaft where code = " + dt.Rows[0]["maxCode"] + " and fpCode = " + PublicVars.fpCode);
                    nTextBox5.Tag = dt2.Rows[0]["pk"].ToString();
                    nTextBox5.Text = dt.Rows[0]["maxCode"].ToString();
                    deletedCheques.Clear();
                    status = "edit";
                    this.GetInfo();
                }
            }
        }
        #endregion

        #region رفتن به قبلی
        /// <summary>
        /// Steps back to the greatest code below the current one: from 9 among 5, 9 and 12 it loads
        /// 5. At 5 the max is DBNull and nothing changes. An empty box does nothing, and
        /// non-numeric text makes Convert.ToInt64 throw, which is shown in a message box.
        /// </summary>
        private void buttonX12_Click(object sender, EventArgs e)
        {
            try
            {
                if (nTextBox5.Text != string.Empty)
                {
                    DataTable dt = new DataTable();
                    dt = MainAction.PublicSelect("select max(code) as maxCode from daryaft where code < " + Convert.ToInt64(nTextBox5.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["maxCode"] != DBNull.Value)
                        {
                            DataTable dt2 = new DataTable();
                            dt2 = MainAction.PublicSelect("select pk from daryaft where code = " + dt.Rows[0]["maxCode"] + " and fpCode = " + PublicVars.fpCode);
                            nTextBox5.Tag = dt2.Rows[0]["pk"].ToString();
                            nTextBox5.Text = dt.Rows[0]["maxCode"].ToString();
                            deletedCheques.Clear();
                            status = "edit";
                            this.GetInfo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region رفتن به بعدی
        /// <summary>
        /// Steps forward to the smallest code above the current one: from 9 it loads 12, and at 12
        /// the DBNull result leaves the form as it is. Errors are handled the same way as in the
        /// previous-record handler.
        /// </summary>
        private void buttonX10_Click(object sender, EventArgs e)
        {
            try
            {
                if (nTextBox5.Text != string.Empty)
                {
                    DataTable dt = new DataTable();
                    dt = MainAction.PublicSelect("select min(code) as minCode from daryaft where code > " + Convert.ToInt64(nTextBox5.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["minCode"] != DBNull.Value)
                        {
                            DataTable dt2 = new DataTable();
                            dt2 = MainAction.PublicSelect("select pk from daryaft where code = " + dt.Rows[0]["minCode"] + " and fpCode = " + PublicVars.fpCode);
                            nTextBox5.Tag = dt2.Rows[0]["pk"].ToString();
                            nTextBox5.Text = dt.Rows[0]["minCode"].ToString();
                            deletedCheques.Clear();
                            status = "edit";
                            this.GetInfo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Column visibility is applied once the form is first shown. It is applied again after the
        /// column dialog closes.
        /// </summary>
        private void Daryaft_Shown(object sender, EventArgs e)
        {
            SetColsVisible();
        }

        /// <summary>
        /// Enter moves focus to buttonX14, which adds the row. F4 copies label18.Tag as the amount,
        /// and only when that Tag is non-empty. F3 copies the amount shown in label34.
        /// </summary>
        private void nTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonX14.Focus();
            }
            if (e.KeyCode == Keys.F4 && Convert.ToString(label18.Tag) != string.Empty)
            {
                // The sign is dropped, so a Tag of -2500 fills the box with 2500.
                nTextBox8.Tag = Math.Abs(Convert.ToDouble(label18.Tag));
                nTextBox8.Text = nTextBox8.Tag.ToString();
                nTextBox8.Focus();
            }
            if (e.KeyCode == Keys.F3)
            {
                if (label34.Text != string.Empty)
                {
                    // label34 shows the amount with thousands separators and the currency name, so
                    // only the part before the space is kept and its commas are removed before conversion.
                    nTextBox8.Tag = Math.Abs(Convert.ToDouble(label34.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox8.Text = nTextBox8.Tag.ToString();
                    nTextBox8.Focus();
                }
            }
        }

        #region افزودن ردیف
        /// <summary>
        /// Adds one grid2 row from comboBox2 and nTextBox8. An empty amount is first turned into
        /// "0", so the conversion below does not fail and the amount message is shown instead. The
        /// bank is checked before the amount.
        /// </summary>
        private void buttonX14_Click(object sender, EventArgs e)
        {
            if (nTextBox8.Text == string.Empty)
            {
                nTextBox8.Text = "0";
            }
            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show("لطفا بانک را انتخاب کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                comboBox2.Focus();
                return;
            }
            else if (Convert.ToDouble(nTextBox8.SimpleText) == 0)
            {
                MessageBox.Show("لطفا مبلغ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                nTextBox8.Focus();
                return;
            }
            // The new row is the last one, so Rows.Count - 1 addresses it. combo2PK is indexed by
            // the combo's SelectedIndex, so item and pk must stay in the same order. price2 keeps
            // the raw text in Tag and the Class1.money text in Value.
            grid2.Rows.Add();
            grid2["bank2", grid2.Rows.Count - 1].Tag = combo2PK[comboBox2.SelectedIndex];
            grid2["bank2", grid2.Rows.Count - 1].Value = comboBox2.SelectedItem.ToString();
            grid2["price2", grid2.Rows.Count - 1].Tag = nTextBox8.SimpleText;
            grid2["price2", grid2.Rows.Count - 1].Value = Class1.money(nTextBox8.SimpleText);
            // The row's bank pk is passed to tShenavar1 as a manual "bank" entry. Any failure is
            // swallowed, so the row stays added either way.
            try
            {
                string[] s = new string[2];
                s[0] = "bank";
                s[1] = grid2["bank2", grid2.Rows.Count - 1].Tag.ToString();
                List<string[]> l = new List<string[]>();
                l.Add(s);
                tShenavar1.SetManual(l);
            }
            catch { }
            // The total is recalculated and the amount is reset to "0", ready for the next row.
            this.CalcGrid2TotalPrice();
            nTextBox8.Text = "0";
            comboBox2.Focus();
        }
        #endregion

        #region حذف ردیف
        /// <summary>
        /// Removes the current grid2 row after a Yes answer. tShenavar1 is told to unset the row's
        /// bank only when checkBankCount returns exactly 1 for its pk; for any other count the bank
        /// stays set and only the row goes.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                if (grid2.Rows.Count > -0)
                {
                    try
                    {
                        if (this.checkBankCount(Convert.ToInt64(grid2["bank2", grid2.CurrentCell.RowIndex].Tag)) == 1)
                        {
                            string[] s = new string[2];
                            s[0] = "bank";
                            s[1] = grid2["bank2", grid2.CurrentCell.RowIndex].Tag.ToString();
                            List<string[]> l = new List<string[]>();
                            l.Add(s);
                            tShenavar1.UnSetManual(l);
                        }
                    }
                    catch { }
                    // Removing the row raises grid2_RowsRemoved, which recalculates the total.
                    grid2.Rows.RemoveAt(grid2.CurrentCell.RowIndex);
                }
            }
        }
        #endregion

        #region بعد از حذف
        /// <summary>
        /// Runs for every removal from grid2, not only the one done by toolStripButton11, so the
        /// total always follows the rows.
        /// </summary>
        private void grid2_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.CalcGrid2TotalPrice();
        }
        #endregion

        #region رنگ زمینه
        /// <summary>
        /// The amount box is yellow while focused and white again on leave.
        /// </summary>
        private void nTextBox8_Enter(object sender, EventArgs e)
        {
            nTextBox8.BackColor = Color.Yellow;
        }

        private void nTextBox8_Leave(object sender, EventArgs e)
        {
            nTextBox8.BackColor = Color.White;
        }
        #endregion

        #region مانده حساب معین
        /// <summary>
        /// Each of these four buttons opens Hesabdari.SHShow for the pk held in the Tag of its own
        /// code box. It does so only when that box shows text, and the Tag must convert to Int64.
        /// </summary>
        private void buttonX15_Click(object sender, EventArgs e)
        {
            if (naqdiHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow frm = new Hesabdari.SHShow(Convert.ToInt64(naqdiHesabdariCodeTxt.Tag));
                frm.ShowDialog();
            }
        }

        private void buttonX17_Click(object sender, EventArgs e)
        {
            if (asnadHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow frm = new Hesabdari.SHShow(Convert.ToInt64(asnadHesabdariCodeTxt.Tag));
                frm.ShowDialog();
            }
        }

        private void buttonX18_Click(object sender, EventArgs e)
        {
            if (bankHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow frm = new Hesabdari.SHShow(Convert.ToInt64(bankHesabdariCodeTxt.Tag));
                frm.ShowDialog();
            }
        }

        private void buttonX19_Click(object sender, EventArgs e)
        {
            if (takhfifHesabdariCodeTxt.Text != string.Empty)
            {
                Hesabdari.SHShow frm = new Hesabdari.SHShow(Convert.ToInt64(takhfifHesabdariCodeTxt.Tag));
                frm.ShowDialog();
            }
        }
        #endregion

        #region نمایش فاکتور مرتبط
        /// <summary>
        /// Opens the related factor in the form chosen by the static Daryaft.relatedFactorSource:
        /// "foroosh" opens MainFormFactor with buttonX16.Tag as the second argument, and "carfix"
        /// opens KhadamatFactor. Any other value opens nothing. The static dPK1 is set after
        /// construction and before ShowDialog.
        /// </summary>
        private void buttonX16_Click(object sender, EventArgs e)
        {
            if (factorCodeTxt.Text != string.Empty)
            {
                if (Daryaft.relatedFactorSource == "foroosh")
                {
                    Kharidforoosh.MainFormFactor frm = new Kharidforoosh.MainFormFactor(Convert.ToInt64(factorCodeTxt.Tag), buttonX16.Tag.ToString());
                    Kharidforoosh.MainFormFactor.dPK1 = Convert.ToInt64(factorCodeTxt.Tag);
                    frm.ShowDialog();
                }
                if (Daryaft.relatedFactorSource == "carfix")
                {
                    CarFix.KhadamatFactor frm = new CarFix.KhadamatFactor(Convert.ToInt64(factorCodeTxt.Tag));
                    CarFix.KhadamatFactor.dPK1 = Convert.ToInt64(factorCodeTxt.Tag);
                    frm.ShowDialog();
                }
            }
        }
        #endregion

        /// <summary>
        /// These values are static, so they are reset on closing to keep the next Daryaft instance
        /// from starting with this one's related factor.
        /// </summary>
        private void Daryaft_FormClosing(object sender, FormClosingEventArgs e)
        {
            Daryaft.relatedFactorPK = 0;
            Daryaft.relatedFactorSource = "";
        }

        /// <summary>
        /// When PrevDateUsers has no row for the fpCode, the calendar stays enabled and no check is
        /// made. Otherwise the date is converted with ConvertShamsiDateToMiladiDate and checked for
        /// PublicVars.userPK, and it is cleared when that check returns false.
        /// </summary>
        private void calendar1_Leave(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count == 0)
            {
                calendar1.Enabled = true;
                return;
            }
            if (Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()), PublicVars.userPK) == false)
            {
                calendar1.ClearDate();
                return;
            }
        }

        /// <summary>
        /// Index 2 opens VamList and copies vamPK into factorCodeTxt after the dialog closes,
        /// marking buttonX16.Tag as "vam". Index 0 lists "foroosh" and "carfix" factors, and index
        /// 1 lists "bkharid", in FactorsListDP over the fixed range 1300/01/01 to 1450/01/01. The
        /// static showPrice is set false before that dialog is shown.
        /// </summary>
        private void buttonX20_Click(object sender, EventArgs e)
        {
            if (comboBox4.SelectedIndex > -1)
            {
                if (comboBox4.SelectedIndex == 2)
                {
                    VamList frm = new VamList("daryaft");
                    frm.ShowDialog();
                    factorCodeTxt.Text = vamPK.ToString();
                    factorCodeTxt.Tag = vamPK.ToString();
                    buttonX16.Tag = "vam";
                }
                else
                {
                    ArrayList al = new ArrayList();
                    string s = string.Empty;
                    if (comboBox4.SelectedIndex == 0)
                    {
                        s = "foroosh";
                        al.Add(s);
                        s = "carfix";
                        al.Add(s);
                    }
                    if (comboBox4.SelectedIndex == 1)
                    {
                        s = "bkharid";
                        al.Add(s);
                    }
                    FactorsListDP frm2 = new FactorsListDP(al, "1300/01/01", "1450/01/01", "daryaft");
                    FactorsListDP.showPrice = false;
                    frm2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs Class1.DateISHoliday on the date when calendar2 loses focus.
        /// </summary>
        private void calendar2_Leave(object sender, EventArgs e)
        {
            Class1.DateISHoliday(calendar2.GetDate());
        }

        /// <summary>
        /// Sends the document to the user list. CTPK takes precedence over daryaftPK, and when both
        /// are 0 only the message is shown. The static ctSource, ctPK and ctdt of UsersList1 are
        /// set after construction and before ShowDialog.
        /// </summary>
        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            try
            {
                if (CTPK == 0 && daryaftPK == 0)
                {
                    MessageBox.Show("سندی برای ارسال موجود نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                long tmpPK = 0;
                if (CTPK != 0)
                {
                    tmpPK = CTPK;
                }
                else
                {
                    tmpPK = daryaftPK;
                }
                UsersList1 frm = new UsersList1("daryaft", tmpPK, 0d, Convert.ToInt64(textBox5.Tag), textBox1.Text.Trim());
                UsersList1.ctSource = CTSource;
                UsersList1.ctPK = CTPK;
                UsersList1.ctdt = Daryaft.ctdt;
                frm.ShowDialog();
                frm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Enter or Up moves focus from the cheque description to comboBox1.
        /// </summary>
        private void chequeDescriptionTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Up)
            {
                comboBox1.Focus();
            }
        }

        private void chequeDescriptionTxt_Enter(object sender, EventArgs e)
        {
            chequeDescriptionTxt.BackColor = Color.Yellow;
        }

        private void chequeDescriptionTxt_Leave(object sender, EventArgs e)
        {
            chequeDescriptionTxt.BackColor = Color.White;
        }

        /// <summary>
        /// buttonX16.Tag follows the factor type: 0 gives "foroosh" and 1 gives "bkharid". Index 2
        /// leaves it unchanged here, and buttonX20 sets "vam" for that case.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox4.SelectedIndex == 0)
            {
                buttonX16.Tag = "foroosh";
            }
            if (comboBox4.SelectedIndex == 1)
            {
                buttonX16.Tag = "bkharid";
            }
        }

        /// <summary>
        /// Swaps the "sandoq" entry on tShenavar1: the previous pk is unset, oldSandoqPK takes the
        /// new pk, and the new pk is set, so the next change unsets this one. Exceptions are
        /// swallowed.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string[] s1 = new string[2];
                s1[0] = "sandoq";
                s1[1] = oldSandoqPK.ToString();
                List<string[]> l1 = new List<string[]>();
                l1.Add(s1);
                tShenavar1.UnSetManual(l1);
                oldSandoqPK = combo3PK[comboBox3.SelectedIndex];
                string[] s2 = new string[2];
                s2[0] = "sandoq";
                s2[1] = combo3PK[comboBox3.SelectedIndex].ToString();
                List<string[]> l2 = new List<string[]>();
                l2.Add(s2);
                tShenavar1.SetManual(l2);
            }
            catch { }
        }

        /// <summary>
        /// label32 shows the grid2 row count after each cell validation.
        /// </summary>
        private void grid2_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            label32.Text = grid2.Rows.Count.ToString();
        }

        /// <summary>
        /// Refreshes label34 with the factor price and currency unit whenever the factor code text
        /// changes. The reference comparison matches the string.Empty instance that
        /// factorCodeTxt_KeyDown assigns, so clearing the box there skips the price lookup.
        /// Conversion failures leave label34 as it was.
        /// </summary>
        private void factorCodeTxt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (factorCodeTxt.Tag == (object)string.Empty)
                {
                    return;
                }
                if (factorCodeTxt.Text != string.Empty)
                {
                    Class1 c = new Class1();
                    label34.Text = Class1.money(Class1.GetFactorPrice(Convert.ToInt64(factorCodeTxt.Tag)).ToString()) + " " + c.GetVahedPooli();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Offers every grid1 column to ColsVisible under the key "daryaftchequecustomer", except
        /// pk, state, edited and checkno (compared in lower case). Names and headers are added in
        /// matching order. Visibility is applied again after the dialog closes.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            List<string> l1 = new List<string>();
            List<string> l2 = new List<string>();
            for (int i = 0; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Name.ToLower() != "pk" && grid1.Columns[i].Name.ToLower() != "state" && grid1.Columns[i].Name.ToLower() != "edited")
                {
                    if (grid1.Columns[i].Name.ToLower() != "checkno")
                    {
                        l1.Add(grid1.Columns[i].Name);
                        l2.Add(grid1.Columns[i].HeaderText);
                    }
                }
            }
            ColsVisible frm = new ColsVisible("daryaftchequecustomer", l2, l1);
            frm.ShowDialog();
            SetColsVisible();
        }

        /// <summary>
        /// label36 is shown only when label34 is neither empty nor exactly "0".
        /// </summary>
        private void label34_TextChanged(object sender, EventArgs e)
        {
            if (label34.Text.Trim() == string.Empty || label34.Text.Trim() == "0")
            {
                label36.Visible = false;
            }
            else
            {
                label36.Visible = true;
            }
        }

        /// <summary>
        /// On Enter, finds the factor whose code matches the typed text: index 0 searches foroosh
        /// and carfix factors, and index 1 searches bkharid. With index 2 dt stays empty and falls
        /// into the clearing branch, as does a code with no match. Non-numeric text throws and is
        /// shown in a message box.
        /// </summary>
        private void factorCodeTxt_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Tag is cleared first, so if the lookup throws, the box is left without a
                    // factor pk.
                    factorCodeTxt.Tag = string.Empty;
                    DataTable dt = new DataTable();
                    if (comboBox4.SelectedIndex == -1)
                    {
                        factorCodeTxt.Tag = string.Empty;
                        factorCodeTxt.Text = string.Empty;
                        textBox5.Tag = string.Empty;
                        textBox5.Text = string.Empty;
                        toolStripButton1.PerformClick();
                        return;
                    }
                    if (comboBox4.SelectedIndex == 0)
                    {
                        dt = MainAction.PublicSelect("select pk,customerPK,code from factorHeader where (factorType = 'foroosh' or factorType = 'carfix') and code = " + Convert.ToInt64(factorCodeTxt.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                    }
                    if (comboBox4.SelectedIndex == 1)
                    {
                        dt = MainAction.PublicSelect("select pk,customerPK,code from factorHeader where (factorType = 'bkharid') and code = " + Convert.ToInt64(factorCodeTxt.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                    }
                    if (dt.Rows.Count > 0)
                    {
                        factorCodeTxt.Tag = dt.Rows[0]["pk"].ToString();
                        factorCodeTxt.Text = dt.Rows[0]["code"].ToString();
                        // The customer is taken from the factor only for a new record; while
                        // editing, the existing customer stays.
                        if (Daryaft.status == "new")
                        {
                            textBox5.Tag = dt.Rows[0]["customerPK"];
                            textBox5.Text = Class1.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
                        }
                        Class1 c = new Class1();
                        label34.Text = Class1.money(Class1.GetFactorPrice(Convert.ToInt64(factorCodeTxt.Tag)).ToString()) + " " + c.GetVahedPooli();
                    }
                    else
                    {
                        factorCodeTxt.Tag = string.Empty;
                        factorCodeTxt.Text = string.Empty;
                        textBox5.Tag = string.Empty;
                        textBox5.Text = string.Empty;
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
        /// Searches for POS devices, selects device 1 and reports "hideButton" when fewer than one
        /// device is counted, otherwise "showButton". The button change goes through ReportProgress
        /// and is made in ProgressChanged, not in DoWork.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            MSPOS m = new MSPOS();
            m.POS_Search_Devices();
            m.POS_Select_Device(1);
            if (m.POS_DeviceCount() < 1)
            {
                backgroundWorker1.ReportProgress(0, "hideButton");
            }
            else
            {
                backgroundWorker1.ReportProgress(0, "showButton");
            }
        }

        /// <summary>
        /// Any state other than "showButton" hides buttonX8.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if ((string)e.UserState == "showButton")
            {
                buttonX8.Visible = true;
            }
            else
            {
                buttonX8.Visible = false;
            }
        }

        /// <summary>
        /// Runs only when the nTextBox6 amount is above zero. GetHesabTbl is called first, and
        /// hesabListTbl is then passed with the amount to HesabList, which is disposed after it
        /// closes.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            if (Convert.ToDouble(nTextBox6.SimpleText) > 0)
            {
                GetHesabTbl();
                HesabList frm = new HesabList("daryaft", Convert.ToDouble(nTextBox6.SimpleText), hesabListTbl);
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        /// <summary>
        /// Disposes the designer's components container on explicit disposal before the base Form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
