/*
 * Saves the contact currently on the form, either as a new contacts row or as an update to the row
 * selected in grid1, depending on the form-level status field ("new" or "edit"). Control runs in a
 * fixed order: a record-count gate when PublicVars.hasLock is false, a check that the code is not
 * repeated, defaults and validation of the form fields, then the insert or update path, and
 * finally a list refresh and resetting of form state. Both paths write the main contacts row, a
 * UsersHistory row, and the linked ContactsRaqib, ContactsToJob and CustomersMotalebat rows
 * rebuilt from grid4, radCheckedDropDownList1 and grid2. For contactType "customer" they also
 * create or rename accounting code rows at the levels kol, moeen and tafsili1 to tafsili4. State
 * shared with the rest of the form includes status, contactType, source, the old*PK fields,
 * oldName, codeChanges, selectedRow and the combo*PK lookup lists that map combo indexes to keys.
 */
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Public;
using Public.DBManagement;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Dossiers.Contacts
{
    public partial class ContactsSimple1 : Form
    {
         /// <summary>
         /// Click handler for the save button. Any exception raised inside it is shown as a plain
         /// message box by the outer catch, so a bad numeric field or a missing selection ends the
         /// save wherever it happens to occur.
         /// </summary>
         private void buttonX1_Click(object sender, EventArgs e)
        {
            // The instance is used only for the "Thread" query variants, PublicSelectThread and
            // PublicIUDThread. Every other query goes through the static MainAction.PublicSelect
            // and MainAction.PublicIUD. funs is used only to build the field-validity message.
            MainAction mainAction = new MainAction();
            Class1 funs = new Class1();

            // Read in the finalize block. When true, the edit buttons are hidden, grid1 is enabled
            // again, status is cleared and grid1 gets focus. The insert path sets it only after a
            // successful Insert, while the edit path sets it as soon as CheckDataValidityEdit
            // returns no errors.
            bool resultIsOk = false;

            // Each step below runs its SQL immediately. If an exception happens partway through,
            // the statements already executed stay in the database, because this handler has no
            // step that undoes them.
            try
            {
                // Holds the key returned by MainDB.Contacts.Insert in the new path. That key is
                // used to link the accounting rows, competitors, jobs and user ticks, and is
                // passed to GetNewContactAction. In the edit path it stays 0.
                long maxCode = 0;

                long codeValue;

                // Key of the item selected in radDropDownList3, saved as mfKharidarTypeCode. It is
                // 0 when nothing is selected.
                long motalebePK;

                #region فقدان لایسنس

                // Only when PublicVars.hasLock is false, contacts for the current fpCode are
                // counted. A count of 16 or more opens the ExamVersion dialog modally and returns
                // before any validation or saving. For example, 15 existing rows lets the save go
                // on, while 16 stops it. An empty result table skips the gate.
                if (PublicVars.hasLock == false)
                {
                    System.Data.DataTable dtMax = new System.Data.DataTable();
                    dtMax = MainAction.PublicSelect("select count(pk) as co from Contacts where fpCode = " + PublicVars.fpCode);
                    if (dtMax.Rows.Count < 1) { }
                    else
                    {
                        if (Convert.ToInt64(dtMax.Rows[0]["co"]) >= 16)
                        {
                            ExamVersion ne = new ExamVersion();
                            ne.ShowDialog();
                            return;
                        }
                    }
                }


                #endregion

                codeValue = 0;
                motalebePK = 0;

                if (radDropDownList3.SelectedIndex == -1)
                {
                    motalebePK = 0;
                }
                else
                {
                    // The selected item's Tag holds the key. Convert.ToInt64 throws if the Tag is
                    // not numeric, which ends the handler through the outer catch.
                    motalebePK = Convert.ToInt64(radDropDownList3.SelectedItem.Tag);
                }


                #region inserting
                // In new mode, the code typed in codeTxt must not match any existing contact in
                // the same fpCode. Any row found aborts the save with a message and puts focus
                // back on codeTxt. This runs before a "0" is replaced by an automatic number, so a
                // typed 0 is compared as 0.
                if (status == "new")
                {

                    System.Data.DataTable dtCheckRepeated = new System.Data.DataTable();

                    dtCheckRepeated = mainAction.PublicSelectThread("select pk from contacts where code = " + codeTxt.SimpleText + " and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);

                    if (dtCheckRepeated.Rows.Count > 0)
                    {
                        MessageBox.Show("این کد قبلا برای شخص دیگری وارد شده، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        codeTxt.Focus();
                        return;
                    }

                }

                // In edit mode, publicCode1.Tag holds the code the record was loaded with. The
                // lookup runs only when the typed code differs from it, so a record keeping its
                // own code never matches itself.
                if (status == "edit")
                {

                    if (codeTxt.SimpleText != publicCode1.Tag.ToString())
                    {

                        System.Data.DataTable dtCheckRepeated = new System.Data.DataTable();

                        dtCheckRepeated = mainAction.PublicSelectThread("select pk from contacts where code = " + codeTxt.SimpleText + " and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);

                        if (dtCheckRepeated.Rows.Count > 0)
                        {
                            MessageBox.Show("این کد قبلا برای شخص دیگری وارد شده، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            codeTxt.Focus();
                            return;
                        }

                    }
                }
                // A code of "0" asks for automatic numbering, and Class1.maxNumber supplies the
                // value for the code column of contacts in this fpCode. Any other text is parsed
                // with Convert.ToInt64, and non-numeric text throws into the outer catch.
                if (codeTxt.SimpleText == "0")
                {
                    codeValue = Class1.maxNumber("code", "contacts", PublicVars.fpCode);
                }
                else
                {
                    codeValue = Convert.ToInt64(codeTxt.SimpleText);

                }
                if (nTextBox1.Text == string.Empty)
                {
                    nTextBox1.Text = "0";
                }

                #region gru2


                // When no grid2 row is ticked in column tik2, the row whose pk2 equals the
                // logged-in user's PK is ticked. The saving user is then linked to the contact by
                // default, because every ticked grid2 row later becomes a CustomersMotalebat row.
                if (Class1.GridHasTik(grid2, "tik2") == false)
                {
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        if (grid2["pk2", i].Value.ToString() == PublicVars.userPK.ToString())
                        {
                            grid2["tik2", i].Value = true;

                        }
                    }
                }
                #endregion

                // Moving the current cell to the name2 column of the same row commits any checkbox
                // edit still pending in the grid, so the tik2 values read later include the user's
                // last click. If grid2 has no current cell, CurrentCell is null and the access
                // throws into the outer catch.
                grid2.CurrentCell = grid2["name2", grid2.CurrentCell.RowIndex];
                #region validation

                // A contact needs at least one of the first name, family name or company name
                // boxes. Focus goes to the first-name box when all three are empty.
                if (textBox1.Text == string.Empty && textBox10.Text == string.Empty && textBox11.Text == string.Empty)
                {
                    MessageBox.Show("نام شخص  یا شرکت وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox1.Focus();
                    return;
                }

                // Both group combos must have a selection, because their SelectedIndex values are
                // used directly as indexes into combo1PK and combo2PK when the row is written.
                if (comboBoxEx1.SelectedIndex == -1)
                {
                    MessageBox.Show("گروه 1 انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    comboBoxEx1.Focus();
                    return;
                }

                if (comboBoxEx2.SelectedIndex == -1)
                {
                    MessageBox.Show("گروه 2 انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    comboBoxEx2.Focus();
                    return;
                }


                // This check runs after the blank-to-"0" default above.
                if (nTextBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا میزان موجودی اول دوره را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    nTextBox1.Focus();
                    return;
                }

                // With no selection, the first item is chosen, so
                // radDropDownList1.Items[SelectedIndex].Tag can be read as hahoType in both paths.
                if (radDropDownList1.SelectedIndex == -1)
                {
                    radDropDownList1.SelectedIndex = 0;
                }

                // Only the first settingAshkhasNoUser row for this fpCode is read. It switches two
                // optional rules: requiring a national or economic code (melliEqtesadiCode) and
                // rejecting repeated codes (nationalCodeTekrari, eqtesadiCodeTekrari). When there
                // is no row, none of these rules apply.
                DataTable settingAshkhas = new DataTable();
                settingAshkhas = MainAction.PublicSelect("select * from settingAshkhasNoUser where fpCode = " + PublicVars.fpCode);

                if (settingAshkhas.Rows.Count > 0)
                {
                    // The setting value "1" turns the rule on. The save is then refused only when
                    // both textBox4 and textBox5 are empty. Focus goes to textBox4 when the
                    // first-name box has text, and to textBox5 otherwise.
                    if (settingAshkhas.Rows[0]["melliEqtesadiCode"].ToString() == "1")
                    {
                        if (textBox4.Text == string.Empty && textBox5.Text == string.Empty)
                        {
                            MessageBox.Show("کد ملی یا کد اقتصادی باید وارد شوند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                            if (textBox1.Text != string.Empty)
                            {
                                textBox4.Focus();
                            }
                            else
                            {
                                textBox5.Focus();
                            }

                            return;
                        }
                    }
                }


                // The name check for a new record matches the exact trimmed triple HAName,
                // HAfamily, HoName within the fpCode, ignoring rows of type 'shenasaee'. Single
                // quotes are doubled for the SQL literal, for example ab'c becomes 'ab''c'. A
                // match asks Yes or No: Yes continues, and No returns without saving.
                if (status == "new")
                {
                    System.Data.DataTable dtCheckRepeated = new System.Data.DataTable();

                    dtCheckRepeated = MainAction.PublicSelect("select haname,hafamily,honame from contacts where fpCode = " + PublicVars.fpCode + " and type <> 'shenasaee' and (HAName = '" + textBox1.Text.Trim().Replace("'", "''") + "' and HAfamily = '" + textBox10.Text.Trim().Replace("'", "''") + "' and HoName = '" + textBox11.Text.Trim().Replace("'", "''") + "')");

                    if (dtCheckRepeated.Rows.Count < 1)
                    { }
                    else
                    {
                        if (MessageBox.Show("این نام قبلا ثبت شده است ، آیا می خواهید ادامه دهید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                        {

                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // The edit version of the name check adds pk <> the key of grid1's current row, so
                // the record being edited does not count as its own duplicate. When grid1 has no
                // rows, the check is skipped.
                if (status == "edit")
                {
                    System.Data.DataTable dtCheckRepeated = new System.Data.DataTable();

                    if (grid1.Rows.Count > 0)
                    {

                        dtCheckRepeated = MainAction.PublicSelect("select haname,hafamily,honame from contacts where fpCode = " + PublicVars.fpCode + " and (HAName = '" + textBox1.Text.Trim().Replace("'", "''") + "' and HAfamily = '" + textBox10.Text.Trim().Replace("'", "''") + "' and HoName = '" + textBox11.Text.Trim().Replace("'", "''") + "') and type <> 'shenasaee' and pk <> " + grid1["pk", grid1.CurrentCell.RowIndex].Value);

                        if (dtCheckRepeated.Rows.Count < 1)
                        { }
                        else
                        {
                            if (MessageBox.Show("این نام قبلا ثبت شده است ، آیا می خواهید ادامه دهید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                            {

                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                }

                if (textBox2.Text == string.Empty)
                {
                    textBox2.Text = "";
                }



                // Maps comboBoxEx4 to the stored avaleDoreMahiat text: no selection gives "0",
                // index 0 gives "1", and index 1 gives "2". Any other index leaves the empty
                // string.
                string avaleDoreMahiat = string.Empty;


                if (comboBoxEx4.SelectedIndex == -1)
                {
                    avaleDoreMahiat = "0";
                }
                else
                {
                    if (comboBoxEx4.SelectedIndex == 0)
                    {
                        avaleDoreMahiat = "1";
                    }


                    if (comboBoxEx4.SelectedIndex == 1)
                    {
                        avaleDoreMahiat = "2";
                    }
                }



                // The comboBox3 index is looked up in combo3PK. Any exception, such as the index
                // -1 when nothing is selected, is swallowed and leaves characterValue at 0.
                long characterValue = 0;

                if (comboBox3.Items.Count > 0)
                {
                    try
                    {
                        characterValue = Convert.ToInt64(combo3PK[comboBox3.SelectedIndex]);
                    }
                    catch { }
                }


                // Starts at 1. Index 0 gives 0 and index 1 gives 1, so no selection or any other
                // index keeps 1. The value is stored as the text "0" or "1".
                long gender = 1;

                if (comboBox1.SelectedIndex == 0)
                {
                    gender = 0;
                }


                if (comboBox1.SelectedIndex == 1)
                {
                    gender = 1;
                }

                #region brothers2
                // The uniqueness rules apply when the matching setting is "1" and the box is not
                // empty.
                if (settingAshkhas.Rows.Count > 0)
                {
                    #region melliCode
                    // Looks up contacts in the fpCode with the same trimmed national code and
                    // compares only the first match's pk with the pk in grid1's current row. A
                    // different pk rejects the save. This comparison reads grid1's current row in
                    // both new and edit mode.
                    if (settingAshkhas.Rows[0]["nationalCodeTekrari"].ToString() == "1")
                    {
                        if (textBox4.Text != string.Empty)
                        {
                            DataTable dt = new DataTable();
                            dt = MainAction.PublicSelect("select pk from contacts where hanationalCode = '" + textBox4.Text.Trim().Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count > 0)
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() != dt.Rows[0]["pk"].ToString())
                                {
                                    MessageBox.Show("کد ملی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                                    return;
                                }

                            }
                        }
                    }
                    #endregion melliCode


                    #region EQ Code
                    // Same rule as the national code, applied to hoeqtesadiCode and textBox5: the
                    // first matching pk is compared with grid1's current row pk.
                    if (settingAshkhas.Rows[0]["eqtesadiCodeTekrari"].ToString() == "1")
                    {
                        if (textBox5.Text != string.Empty)
                        {
                            DataTable dt = new DataTable();
                            dt = MainAction.PublicSelect("select pk from contacts where hoeqtesadiCode = '" + textBox5.Text.Trim().Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count > 0)
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() != dt.Rows[0]["pk"].ToString())
                                {
                                    MessageBox.Show("کد اقتصادی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                                    return;
                                }

                            }
                        }
                    }
                    #endregion EQCode


                }


                #endregion brothers2
                #endregion validation

                #region insert
                // The insert needs HasAccessIUD("contactssimple1new"). Without it, only a
                // not-allowed message is shown. Execution still falls through to the list refresh
                // and finalize blocks.
                if (status == "new")
                {
                    if (Class1.HasAccessIUD("contactssimple1new"))
                    {

                        #region تخصیص کد حسابداری
                        long[] malicodes = null;
                        string malicode = string.Empty;


                        // Accounting codes are handled only for contactType "customer". The six
                        // numbers typed in the level boxes are passed to GetMaliCodesLastLevel.
                        // The level name it returns, "kol" through "tafsili4", chooses which
                        // single box is examined below and which table is linked after the insert.
                        if (contactType == "customer")
                        {
                            bool resultIsOk2 = true;

                            malicode = Class1.GetMaliCodesLastLevel(Convert.ToInt64(kolTextBox.Text), Convert.ToInt64(moeenTextBox.Text), Convert.ToInt64(tafsili1TextBox.Text), Convert.ToInt64(tafsili2TextBox.Text), Convert.ToInt64(tafsili3TextBox.Text), Convert.ToInt64(tafsili4TextBox.Text));

                            #region kol
                            // If the box at the returned level is shown in Color.Green,
                            // resultIsOk2 becomes false. The existing keys held in the box Tags
                            // are then reused as they are, and CreateMaliCodes3 is not called.
                            if (malicode == "kol")
                            {
                                if (kolTextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion kol

                            #region moeen
                            if (malicode == "moeen")
                            {
                                if (moeenTextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion moeen

                            #region tafsili1
                            if (malicode == "tafsili1")
                            {
                                if (tafsili1TextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion tafsili1

                            #region tafsili2
                            if (malicode == "tafsili2")
                            {
                                if (tafsili2TextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion tafsili2

                            #region tafsili3
                            if (malicode == "tafsili3")
                            {
                                if (tafsili3TextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion tafsili3

                            #region tafsili4
                            if (malicode == "tafsili4")
                            {
                                if (tafsili4TextBox.ForeColor == Color.Green)
                                {
                                    resultIsOk2 = false;
                                }
                            }
                            #endregion tafsili4


                            // Before new codes are created, any Tag equal to string.Empty is
                            // replaced by 0, so every Convert.ToInt64 on a Tag below gets a
                            // number.
                            if (resultIsOk2)
                            {
                                if (kolTextBox.Tag == string.Empty)
                                {
                                    kolTextBox.Tag = 0;
                                }

                                if (moeenTextBox.Tag == string.Empty)
                                {
                                    moeenTextBox.Tag = 0;
                                }

                                if (tafsili1TextBox.Tag == string.Empty)
                                {
                                    tafsili1TextBox.Tag = 0;
                                }
                                if (tafsili2TextBox.Tag == string.Empty)
                                {
                                    tafsili2TextBox.Tag = 0;
                                }

                                if (tafsili3TextBox.Tag == string.Empty)
                                {
                                    tafsili3TextBox.Tag = 0;
                                }
                                if (tafsili4TextBox.Tag == string.Empty)
                                {
                                    tafsili4TextBox.Tag = 0;
                                }

                                // hesababPK is the number typed in the box of the returned level.
                                // For example, when malicode is "moeen" and moeenTextBox shows 12,
                                // hesababPK is 12. If malicode matches none of the six names, it
                                // stays 0.
                                long hesababPK = 0;
                                #region malicode=
                                #region kol
                                if (malicode == "kol")
                                {
                                    hesababPK = Convert.ToInt64(kolTextBox.Text);
                                }
                                #endregion kol

                                #region moeen
                                if (malicode == "moeen")
                                {
                                    hesababPK = Convert.ToInt64(moeenTextBox.Text);
                                }
                                #endregion moeen

                                #region tafsili1
                                if (malicode == "tafsili1")
                                {
                                    hesababPK = Convert.ToInt64(tafsili1TextBox.Text);
                                }
                                #endregion tafsili1

                                #region tafsili2
                                if (malicode == "tafsili2")
                                {
                                    hesababPK = Convert.ToInt64(tafsili2TextBox.Text);
                                }
                                #endregion tafsili2

                                #region tafsili3
                                if (malicode == "tafsili3")
                                {
                                    hesababPK = Convert.ToInt64(tafsili3TextBox.Text);
                                }
                                #endregion tafsili3

                                #region tafsili4
                                if (malicode == "tafsili4")
                                {
                                    hesababPK = Convert.ToInt64(tafsili4TextBox.Text);
                                }
                                #endregion tafsili4 
                                #endregion malicode=

                                // mpk is Class1.maxNumber for the pk column of contacts in the
                                // fpCode. It is passed to CreateMaliCodes3 together with the six
                                // Tags, hesababPK, the full name, the source name "contacts" and
                                // fpCode.
                                long mpk = Class1.maxNumber("pk", "contacts", PublicVars.fpCode);

                                // The full name is the three name boxes trimmed, joined by single
                                // spaces, then trimmed again. For example, "", "X", "" gives " X "
                                // and then "X". The returned array is read at indexes 0 to 5 when
                                // the row is filled and linked, so it must hold at least six
                                // entries.
                                malicodes = Class1.CreateMaliCodes3(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag), hesababPK, (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim(), "contacts", mpk,PublicVars.fpCode);

                            }
                            else
                            {
                                // The reuse branch copies the six Tags straight into a six-entry
                                // array in the order kol, moeen, tafsili1 to tafsili4. The
                                // empty-Tag-to-0 step ran only in the other branch, so an empty
                                // Tag here makes Convert.ToInt64 throw into the outer catch.
                                malicodes = new long[6];

                                malicodes[0] = Convert.ToInt64(kolTextBox.Tag);
                                malicodes[1] = Convert.ToInt64(moeenTextBox.Tag);
                                malicodes[2] = Convert.ToInt64(tafsili1TextBox.Tag);
                                malicodes[3] = Convert.ToInt64(tafsili2TextBox.Tag);
                                malicodes[4] = Convert.ToInt64(tafsili3TextBox.Tag);
                                malicodes[5] = Convert.ToInt64(tafsili4TextBox.Tag);

                            }


                        }
                        #endregion تخصیص کد حسابداری


                        // Called before the contact is validated or inserted. SavePublicCode is
                        // called later, while MainDB.Contacts is being filled.
                        publicCode1.setNewNumber();
                        #region usershistory

                        // MainDB.UsersHistory is used as a static holder. It is reset, filled
                        // field by field, and written with Insert. This history row is written
                        // before CheckDataValidity runs on the contact below.
                        MainDB.UsersHistory.Reset();

                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        // Only "customer" and "shenasaee" set a description. For other contact
                        // types, such as "lead", the description stays at whatever value Reset
                        // left.
                        if (contactType == "customer")
                        {
                            MainDB.UsersHistory.UsersHistory_description = "ایجاد اشخاص | " + (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim();
                        }
                        else if (contactType == "shenasaee")
                        {
                            MainDB.UsersHistory.UsersHistory_description = "ایجاد مخاطب | " + (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim();
                        }
                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "contacts";
                        MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        #endregion

                        // Key of the selected radDropDownList2 item. With no selection,
                        // SelectedItem is null, and the resulting exception is swallowed, leaving
                        // 0.
                        long ashnaee = 0;
                        if (radDropDownList2.Items.Count > 0)
                        {
                            try
                            {
                                ashnaee = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                            }
                            catch { }
                        }
                        // MainDB.Contacts is the static holder for the new row. Reset comes before
                        // assignment so that values from an earlier save are not carried into this
                        // one.
                        MainDB.Contacts.Reset();
                        #region Assignation

                        // codeValue is either the typed code or the automatic number chosen
                        // earlier.
                        MainDB.Contacts.contacts_Code = codeValue;
                        // The creation stamp is the current date and time joined by a single
                        // space.
                        MainDB.Contacts.contacts_createDate = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
                        MainDB.Contacts.contacts_HAName = textBox1.Text.Trim();
                        MainDB.Contacts.contacts_HAFamily = textBox10.Text.Trim();
                        MainDB.Contacts.contacts_HOName = textBox11.Text.Trim();
                        MainDB.Contacts.contacts_FPCode = PublicVars.fpCode;
                        MainDB.Contacts.contacts_HAHomeTel = textBox2.Text.Trim();
                        MainDB.Contacts.contacts_HAWorkTel = textBox12.Text.Trim();
                        MainDB.Contacts.contacts_HAHomeAddress = textBox6.Text.Trim();
                        MainDB.Contacts.contacts_HOMainOfficeAddress = textBox13.Text.Trim();
                        MainDB.Contacts.contacts_HANationalCode = textBox4.Text.Trim();
                        MainDB.Contacts.contacts_HOEqtesadiCode = textBox5.Text.Trim();
                        MainDB.Contacts.contacts_HAMobile = textBox7.Text.Trim();
                        MainDB.Contacts.contacts_HAGender = gender.ToString();
                        // The selections were checked for -1 during validation, so these lookups
                        // get valid indexes.
                        MainDB.Contacts.contacts_Group1PK = Convert.ToInt64(combo1PK[comboBoxEx1.SelectedIndex]);
                        MainDB.Contacts.contacts_Group2PK = Convert.ToInt64(combo2PK[comboBoxEx2.SelectedIndex]);
                        #region malicodes
                        // Only customer rows get the six accounting keys. Other types keep the
                        // values left by Reset.
                        if (contactType == "customer")
                        {
                            MainDB.Contacts.contacts_Kol = malicodes[0];
                            MainDB.Contacts.contacts_Moeen = malicodes[1];
                            MainDB.Contacts.contacts_Tafsili1 = malicodes[2];
                            MainDB.Contacts.contacts_Tafsili2 = malicodes[3];
                            MainDB.Contacts.contacts_Tafsili3 = malicodes[4];
                            MainDB.Contacts.contacts_Tafsili4 = malicodes[5];
                        }
                        #endregion malicodes

                        // The blank-to-"0" default above lets an empty box convert here.
                        // Non-numeric text throws into the outer catch.
                        MainDB.Contacts.contacts_avaleDorePrice = Convert.ToDouble(nTextBox1.SimpleText);
                        MainDB.Contacts.contacts_avaleDoreMahiat = avaleDoreMahiat;

                        MainDB.Contacts.contacts_HAEmail = textBox8.Text.Trim();
                        // SavePublicCode receives the first name, family name, company name,
                        // national code, economic code and textBox14, each trimmed and joined with
                        // "%". Empty fields still leave their separators, for example "a%%%%%".
                        MainDB.Contacts.contacts_publicCode = publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox10.Text.Trim() + "%" + textBox11.Text.Trim() + "%" + textBox4.Text.Trim() + "%" + textBox5.Text.Trim() + "%" + textBox14.Text.Trim(), "contacts");
                        MainDB.Contacts.contacts_hesabNo = textBox9.Text.Trim();
                        MainDB.Contacts.contacts_shenasehMelli = textBox14.Text.Trim();

                        // SelectedIndex is at least 0 here because it was defaulted earlier. The
                        // item's Tag text is stored.
                        MainDB.Contacts.contacts_hahoType = radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag.ToString();

                        MainDB.Contacts.contacts_saqfForoosh = Convert.ToDouble(nTextBox2.SimpleText);

                        MainDB.Contacts.contacts_ashnaeePK = ashnaee;

                        MainDB.Contacts.contacts_HAUrl = urlTxt.Text.Trim();
                        MainDB.Contacts.contacts_characterDescription = textBox15.Text.Trim();
                        MainDB.Contacts.contacts_characterPK = characterValue;


                        MainDB.Contacts.contacts_mfKharidarTypeCode = motalebePK;

                        MainDB.Contacts.contacts_pishNoHome = pishNoHomeTxt.Text.Trim();
                        MainDB.Contacts.contacts_pishNoWork = pishNoWorkTxt.Text.Trim();
                        MainDB.Contacts.contacts_telegramID = telegramTxt.Text.Trim();
                        MainDB.Contacts.contacts_HAWorkPostalCode = postalCodeTxt.Text.Trim();

                        MainDB.Contacts.contacts_createUserPK = PublicVars.userPK;

                        // Country, province and city are optional. Each one is set only when its
                        // combo has a selection, and the matching *CBOPK list maps the index to
                        // the key.
                        if (countryCBO.SelectedIndex != -1)
                        {
                            MainDB.Contacts.contacts_countryPK = countryCBOPK[countryCBO.SelectedIndex];
                        }

                        if (ostanCBO.SelectedIndex != -1)
                        {
                            MainDB.Contacts.contacts_ostanPK = ostanCBOPK[ostanCBO.SelectedIndex];
                        }

                        if (cityCBO.SelectedIndex != -1)
                        {
                            MainDB.Contacts.contacts_cityPK = cityCBOPK[cityCBO.SelectedIndex];
                        }
                        // The birth date is stored only when calendar2.GetDate() returns more than
                        // four characters. Shorter values leave the field at its reset value.
                        if (calendar2.GetDate().Length > 4)
                        {
                            MainDB.Contacts.contacts_HABirthDate = calendar2.GetDate();
                        }


                        // For customers, comboBoxEx5 index 0 to 3 selects the stored type
                        // customer, hazineh, daramad or shoraka, and any other index leaves the
                        // type unset. The contact types lead and shenasaee are stored as they are.
                        if (contactType == "customer")
                        {
                            if (comboBoxEx5.SelectedIndex == 0)
                            {
                                MainDB.Contacts.contacts_type = "customer";
                            }

                            if (comboBoxEx5.SelectedIndex == 1)
                            {
                                MainDB.Contacts.contacts_type = "hazineh";
                            }

                            if (comboBoxEx5.SelectedIndex == 2)
                            {
                                MainDB.Contacts.contacts_type = "daramad";
                            }
                            if (comboBoxEx5.SelectedIndex == 3)
                            {
                                MainDB.Contacts.contacts_type = "shoraka";
                            }
                        }
                        else if (contactType == "lead")
                        {
                            MainDB.Contacts.contacts_type = "lead";
                        }
                        else if (contactType == "shenasaee")
                        {
                            MainDB.Contacts.contacts_type = "shenasaee";
                        }

                        MainDB.Contacts.contacts_description = richTextBox1.Text;
                        #endregion Assignation
                        // CheckDataValidity returns a list of error texts. An empty list lets
                        // Insert run, and its return value becomes the new key. Otherwise the
                        // combined message is shown and the handler returns without inserting the
                        // contact. Accounting codes, the history row and setNewNumber have already
                        // run by that point.
                        List<string> errList = new List<string>();

                        errList = MainDB.Contacts.CheckDataValidity("contacts");

                        if (errList.Count == 0)
                        {
                            maxCode = MainDB.Contacts.Insert(PublicVars.publicConString);

                            resultIsOk = true;

                        }
                        else
                        {
                            resultIsOk = false;
                            MessageBox.Show(funs.CreateFieldsValidityMessage(errList), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }

                        #region لینک شدن حسابداری به شخص

                        // The one accounting table named by malicode gets sourcePK set to the new
                        // contact key, on the row whose pk is the matching malicodes entry. For
                        // example, "tafsili1" updates tafsili1 where pk = malicodes[2]. When
                        // malicode matches no level name, nothing is linked.
                        if (contactType == "customer")
                        {
                            #region malicode=
                            #region kol
                            if (malicode == "kol")
                            {
                                MainAction.PublicIUD("update kol set sourcePK = " + maxCode + " where pk = " + malicodes[0] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion kol

                            #region moeen
                            if (malicode == "moeen")
                            {
                                MainAction.PublicIUD("update moeen set sourcePK = " + maxCode + " where pk = " + malicodes[1] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion moeen

                            #region tafsili1
                            if (malicode == "tafsili1")
                            {
                                MainAction.PublicIUD("update tafsili1 set sourcePK = " + maxCode + " where pk = " + malicodes[2] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion tafsili1

                            #region tafsili2
                            if (malicode == "tafsili2")
                            {
                                MainAction.PublicIUD("update tafsili2 set sourcePK = " + maxCode + " where pk = " + malicodes[3] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion tafsili2

                            #region tafsili3
                            if (malicode == "tafsili3")
                            {
                                MainAction.PublicIUD("update tafsili3 set sourcePK = " + maxCode + " where pk = " + malicodes[4] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion tafsili3

                            #region tafsili4
                            if (malicode == "tafsili4")
                            {
                                MainAction.PublicIUD("update tafsili4 set sourcePK = " + maxCode + " where pk = " + malicodes[5] + " and fpCode = " + PublicVars.fpCode);
                            }
                            #endregion tafsili4 
                            #endregion malicode=
                        }
                        #endregion


                        #region رقبا


                        // Competitor links are rebuilt: rows for this contact key are deleted,
                        // then one ContactsRaqib row is inserted for each ticked tik4 row in
                        // grid4, with pk4 as raqibPK.
                        MainAction.PublicIUD("delete from ContactsRaqib where contactPK = " + maxCode);

                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid4["tik4", i].Value) == true)
                            {
                                MainDB.ContactsRaqib usm = new MainDB.ContactsRaqib();
                                usm.Reset();
                                usm.ContactsRaqib_contactPK = maxCode;
                                usm.ContactsRaqib_FpCode = PublicVars.fpCode;
                                usm.ContactsRaqib_raqibPK = Convert.ToInt64(grid4["pk4", i].Value);
                                usm.Insert(PublicVars.publicConString);
                            }
                        }
                        #endregion رقبا

                        #region shoghl


                        // One ContactsToJob row is inserted for each checked item in
                        // radCheckedDropDownList1, with the item's Tag as jobPK.
                        for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
                        {
                            if (Convert.ToBoolean(radCheckedDropDownList1.Items[i].Checked) == true)
                            {
                                MainDB.ContactsToJob usm = new MainDB.ContactsToJob();
                                usm.Reset();
                                usm.ContactsToJob_contactPK = maxCode;
                                usm.ContactsToJob_fpCode = PublicVars.fpCode;
                                usm.ContactsToJob_jobPK = Convert.ToInt64(radCheckedDropDownList1.Items[i].Tag);
                                usm.Insert(PublicVars.publicConString);
                            }
                        }
                        #endregion shoghl

                        #region motalebe

                        // One CustomersMotalebat row is inserted for each ticked grid2 row,
                        // including the row ticked automatically for the current user when the
                        // user ticked nothing. pk2 is stored as userPK.
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                MainDB.CustomersMotalebat.Reset();
                                MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = maxCode;
                                MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = PublicVars.fpCode;
                                MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                MainDB.CustomersMotalebat.Insert(PublicVars.publicConString);
                            }
                        }
                        #endregion motalebe
                        // When the form was opened with source "reception", the new key is handed
                        // over through the static CarFix.Reception.newCustomerPK and the form is
                        // closed, with no success message. Close does not stop this method, so the
                        // refresh and finalize steps still run afterwards.
                        if (source == "reception")
                        {
                            CarFix.Reception.newCustomerPK = maxCode;
                            Close();
                        }
                        else
                        {
                            if (resultIsOk)
                            {
                                Class1.SuccessMessage();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                #endregion insert
                #endregion inserting


                #region editing
                // The edit path validates first, with CheckDataValidityEdit on the list built by
                // CreateValidityList. Any error shows the combined message and returns before
                // anything is written.
                if (status == "edit")
                {
                    List<string> errList = new List<string>();
                    errList = MainDB.Contacts.CheckDataValidityEdit(CreateValidityList(), "contacts");
                    if (errList.Count > 0)
                    {
                        resultIsOk = false;
                        MessageBox.Show(funs.CreateFieldsValidityMessage(errList), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return;
                    }


                    // Set as soon as validation passes, before the access check below.
                    resultIsOk = true;

                    // The edit needs HasAccessIUD("contactssimple1edit"). Without it, only the
                    // not-allowed message is shown.
                    if (Class1.HasAccessIUD("contactssimple1edit"))
                    {
                        // Same mapping as the insert path. Here the default is "customer" when the
                        // contact type is customer but comboBoxEx5 is outside 0 to 3, or when
                        // contactType is none of the three known values.
                        string typeValue = "customer";

                        if (contactType == "customer")
                        {

                            #region typeValue
                            if (comboBoxEx5.SelectedIndex == 0)
                            {
                                typeValue = "customer";
                            }

                            if (comboBoxEx5.SelectedIndex == 1)
                            {
                                typeValue = "hazineh";
                            }

                            if (comboBoxEx5.SelectedIndex == 2)
                            {
                                typeValue = "daramad";
                            }
                            if (comboBoxEx5.SelectedIndex == 3)
                            {
                                typeValue = "shoraka";
                            }
                            #endregion typeValue
                        }
                        else if (contactType == "lead")
                        {
                            typeValue = "lead";
                        }
                        else if (contactType == "shenasaee")
                        {
                            typeValue = "shenasaee";
                        }

                        #region تخصیص کد حسابداری
                        string alaamathayeTaghyirat = string.Empty;

                        // HistorySubmit is called with "new" before the update. It is called again
                        // with "edit" after the update, and that second result goes into the
                        // history description.
                        alaamathayeTaghyirat = Class1.HistorySubmit("contacts", Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "new");

                        string malicode = string.Empty;

                        // The six keys start from the old*PK fields loaded with the record. The
                        // update then writes the record's existing accounting codes unless a step
                        // below replaces them.
                        long mkolpk = oldKolPK;
                        long mmoeenpk = oldMoeenPK;
                        long mtafsili1pk = oldTafsili1PK;
                        long mtafsili2pk = oldTafsili2PK;
                        long mtafsili3pk = oldTafsili3PK;
                        long mtafsili4pk = oldTafsili4PK;



                        if (contactType == "customer")
                        {

                            #region kol tag
                            // Empty Tags become 0, so the later Convert.ToInt64 calls, the shbody
                            // comparison and the ContactsDefCodes string comparison all see a
                            // number.
                            if (kolTextBox.Tag == string.Empty)
                            {
                                kolTextBox.Tag = 0;
                            }
                            #endregion kol tag
                            #region moeen tag
                            if (moeenTextBox.Tag == string.Empty)
                            {
                                moeenTextBox.Tag = 0;
                            }
                            #endregion moeen tag
                            #region tafsili1 tag
                            if (tafsili1TextBox.Tag == string.Empty)
                            {
                                tafsili1TextBox.Tag = 0;
                            }
                            #endregion tafsili1 tag
                            #region tafsili2 tag
                            if (tafsili2TextBox.Tag == string.Empty)
                            {
                                tafsili2TextBox.Tag = 0;
                            }
                            #endregion tafsili2 tag
                            #region tafsili3 tag
                            if (tafsili3TextBox.Tag == string.Empty)
                            {
                                tafsili3TextBox.Tag = 0;
                            }
                            #endregion tafsili3 tag
                            #region tafsili4 tag
                            if (tafsili4TextBox.Tag == string.Empty)
                            {
                                tafsili4TextBox.Tag = 0;
                            }
                            #endregion tafsili4 tag

                            // When codeChanges is true, the keys in the six Tags replace the old
                            // ones and are passed to MakeMaliCodesSystemic.
                            if (codeChanges == true)//حسابداری تغییر کرده
                            {
                                mkolpk = Convert.ToInt64(kolTextBox.Tag);
                                mmoeenpk = Convert.ToInt64(moeenTextBox.Tag);
                                mtafsili1pk = Convert.ToInt64(tafsili1TextBox.Tag);
                                mtafsili2pk = Convert.ToInt64(tafsili2TextBox.Tag);
                                mtafsili3pk = Convert.ToInt64(tafsili3TextBox.Tag);
                                mtafsili4pk = Convert.ToInt64(tafsili4TextBox.Tag);


                                Class1.MakeMaliCodesSystemic(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag));
                            }

                            // Renaming runs only when a name box is filled and the trimmed joined
                            // name differs from oldName. For example, oldName "A B" with the boxes
                            // "A", "C", "" gives "A C", so it continues.
                            if (textBox1.Text != string.Empty || textBox10.Text != string.Empty || textBox11.Text != string.Empty)
                            {
                                if (oldName.Trim() != (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim())
                                {

                                    System.Data.DataTable dtDefCodes = new System.Data.DataTable();
                                    dtDefCodes = MainAction.PublicSelect("select * from ContactsDefCodes where fpCode = " + PublicVars.fpCode);

                                    // Without a ContactsDefCodes row for the fpCode, nothing is
                                    // renamed. When all six Tags equal that row's six columns as
                                    // text, renaming is skipped too.
                                    if (dtDefCodes.Rows.Count > 0)
                                    {
                                        if (dtDefCodes.Rows[0]["kol"].ToString() == kolTextBox.Tag.ToString() && dtDefCodes.Rows[0]["moeen"].ToString() == moeenTextBox.Tag.ToString() && dtDefCodes.Rows[0]["tafsili1"].ToString() == tafsili1TextBox.Tag.ToString() && dtDefCodes.Rows[0]["tafsili2"].ToString() == tafsili2TextBox.Tag.ToString() && dtDefCodes.Rows[0]["tafsili3"].ToString() == tafsili3TextBox.Tag.ToString() && dtDefCodes.Rows[0]["tafsili4"].ToString() == tafsili4TextBox.Tag.ToString())
                                        {

                                        }
                                        else
                                        {
                                            // Otherwise, the accounting rows are renamed only when
                                            // oldName equals GetLastHesabdariName(). The Tags then
                                            // become the keys written to the contact.
                                            if (oldName == GetLastHesabdariName())
                                            {
                                                Class1.RenameMaliCodes(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag), (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim());
                                                #region stbls
                                                mkolpk = Convert.ToInt64(kolTextBox.Tag);
                                                mmoeenpk = Convert.ToInt64(moeenTextBox.Tag);
                                                mtafsili1pk = Convert.ToInt64(tafsili1TextBox.Tag);
                                                mtafsili2pk = Convert.ToInt64(tafsili2TextBox.Tag);
                                                mtafsili3pk = Convert.ToInt64(tafsili3TextBox.Tag);
                                                mtafsili4pk = Convert.ToInt64(tafsili4TextBox.Tag);



                                                #endregion stbls
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion تخصیص کد حسابداری

                        long ashnaee = 0;
                        if (radDropDownList2.Items.Count > 0)
                        {
                            try
                            {
                                ashnaee = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                            }
                            catch { }
                        }

                        // Country, province and city keys default to 0 when their combo has no
                        // selection, so the UPDATE always gets a number.
                        long countryPK = 0;
                        if (countryCBO.SelectedIndex != -1)
                        {
                            countryPK = countryCBOPK[countryCBO.SelectedIndex];
                        }

                        long ostanPK = 0;
                        if (ostanCBO.SelectedIndex != -1)
                        {
                            ostanPK = ostanCBOPK[ostanCBO.SelectedIndex];
                        }
                        long cityPK = 0;
                        if (cityCBO.SelectedIndex != -1)
                        {
                            cityPK = cityCBOPK[cityCBO.SelectedIndex];
                        }

                        // One UPDATE rewrites every editable column of the row whose pk is in
                        // grid1's current row. Text fields are trimmed, with single quotes
                        // doubled. The numeric fields, including both nTextBox SimpleText values,
                        // group keys and accounting keys, are inserted as bare numbers. Unlike the
                        // insert, HABirthDate is always written, whatever GetDate returns.
                        MainAction.PublicIUD("update contacts set HAName = '" + textBox1.Text.Trim().Replace("'", "''") + "' ,haFamily = '" + textBox10.Text.Trim().Replace("'", "''") + "', hoName = '" + textBox11.Text.Trim().Replace("'", "''") + "', haHomeTel = '" + textBox2.Text.Trim().Replace("'", "''") + "',HAEmail = '" + textBox8.Text.Trim().Replace("'", "''") + "' ,HABirthDate = '" + calendar2.GetDate() + "' , hOMainOfficeAddress = '" + textBox13.Text.Trim().Replace("'", "''") + "' , haHomeAddress = '" + textBox6.Text.Trim().Replace("'", "''") + "' ,haworkTel = '" + textBox12.Text.Trim().Replace("'", "''") + "' ,hamobile = '" + textBox7.Text.Trim().Replace("'", "''") + "',pishNoWork = '" + pishNoWorkTxt.Text.Trim().Replace("'", "''") + "' ,pishNoHome = '" + pishNoHomeTxt.Text.Trim().Replace("'", "''") + "',haGender = '" + gender + "', hanationalCode = '" + textBox4.Text.Trim().Replace("'", "''") + "' , hOEqtesadiCode = '" + textBox5.Text.Trim().Replace("'", "''") + "',characterDescription = '" + textBox15.Text.Trim().Replace("'", "''") + "',characterPK = " + characterValue + ", group1PK = " + combo1PK[comboBoxEx1.SelectedIndex] + ",shenasehMelli = '" + textBox14.Text.Trim().Replace("'", "''") + "' , type = '" + typeValue + "',publicCode = " + publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox10.Text.Trim() + "%" + textBox11.Text.Trim() + "%" + textBox4.Text.Trim() + "%" + textBox5.Text.Trim() + "%" + textBox14.Text.Trim(), "contacts") + " , hesabNo = '" + textBox9.Text.Trim().Replace("'", "''") + "' , group2PK = " + combo2PK[comboBoxEx2.SelectedIndex] + ",avaleDorePrice = " + nTextBox1.SimpleText + ",haWorkPostalCode = '" + postalCodeTxt.Text.Trim().Replace("'", "''") + "',mfKharidarTypeCode = " + motalebePK + ",haurl = '" + urlTxt.Text.Trim().Replace("'", "''") + "',AshnaeePK = " + ashnaee + " , description = '" + richTextBox1.Text.Replace("'", "''") + "' , hahotype = '" + radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag + "' , avaleDoreMahiat = '" + avaleDoreMahiat + "',saqfForoosh = " + nTextBox2.SimpleText + ",telegramID = '" + telegramTxt.Text.Trim().Replace("'", "''") + "', countryPK = " + countryPK + ",ostanPK = " + ostanPK + ",cityPK = " + cityPK + ",kol = " + mkolpk + ",moeen = " + mmoeenpk + ",tafsili1 = " + mtafsili1pk + " ,tafsili2 = " + mtafsili2pk + " ,tafsili3 = " + mtafsili3pk + " ,tafsili4 = " + mtafsili4pk + ",code = " + codeValue + "  where pk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);



                        #region brother
                        // If any of the six Tags differs from the old keys, every shbody row
                        // carrying exactly the old six-key tuple is moved to the new tuple. For
                        // example, old (1,2,0,0,0,0) and new (1,3,0,0,0,0) moves the rows that
                        // have the first tuple.
                        if (Convert.ToInt64(kolTextBox.Tag) != oldKolPK || Convert.ToInt64(moeenTextBox.Tag) != oldMoeenPK || Convert.ToInt64(tafsili1TextBox.Tag) != oldTafsili1PK || Convert.ToInt64(tafsili2TextBox.Tag) != oldTafsili2PK || Convert.ToInt64(tafsili3TextBox.Tag) != oldTafsili3PK || Convert.ToInt64(tafsili4TextBox.Tag) != oldTafsili4PK)
                        {

                            mainAction.PublicIUDThread("update shbody set kol = " + kolTextBox.Tag + ",moeen = " + moeenTextBox.Tag + ",tafsili1 = " + tafsili1TextBox.Tag + ",tafsili2 = " + tafsili2TextBox.Tag + ",tafsili3 = " + tafsili3TextBox.Tag + ",tafsili4 = " + tafsili4TextBox.Tag + " where kol = " + oldKolPK + " and moeen = " + oldMoeenPK + " and tafsili1 = " + oldTafsili1PK + " and tafsili2 = " + oldTafsili2PK + " and tafsili3 = " + oldTafsili3PK + " and tafsili4 = " + oldTafsili4PK, PublicVars.publicConString);
                        }
                        #endregion brother


                        #region تبدیل قرتبه سرنخ به مشتری


                        // A lead gets a new automatic code when publicCode1.Tag is null. When the
                        // Tag is "0", it gets one only if the typed code is also 0. In both cases
                        // Class1.maxNumber supplies the value, and it overwrites the code just
                        // written by the UPDATE.
                        if (typeValue == "lead")
                        {
                            if (publicCode1.Tag != null)
                            {
                                if (publicCode1.Tag.ToString() == "0")
                                {
                                    if (Convert.ToInt64(codeTxt.SimpleText) == 0)
                                    {
                                        MainAction.PublicIUD("update contacts set code = " + Class1.maxNumber("code", "contacts", PublicVars.fpCode) + " where pk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                    }

                                }
                            }
                            else
                            {
                                MainAction.PublicIUD("update contacts set code = " + Class1.maxNumber("code", "contacts", PublicVars.fpCode) + " where pk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);
                            }
                        }

                        #endregion
                        string alaamathayeTaghyirat1 = string.Empty;

                        alaamathayeTaghyirat1 = Class1.HistorySubmit("contacts", Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "edit");

                        #region رقبا
                        // Competitor links for the edited contact are deleted, then rebuilt from
                        // the ticked grid4 rows, as in the insert path.
                        MainAction.PublicIUD("delete from ContactsRaqib where contactPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);

                        for (int i = 0; i < grid4.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid4["tik4", i].Value) == true)
                            {
                                MainDB.ContactsRaqib usm = new MainDB.ContactsRaqib();
                                usm.Reset();
                                usm.ContactsRaqib_contactPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                usm.ContactsRaqib_FpCode = PublicVars.fpCode;
                                usm.ContactsRaqib_raqibPK = Convert.ToInt64(grid4["pk4", i].Value);
                                usm.Insert(PublicVars.publicConString);
                            }
                        }

                        #endregion رقبا

                        #region Usershistory

                        MainDB.UsersHistory.Reset();

                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        // The description joins the new full name, " | " and the old name, then
                        // the text returned by HistorySubmit with "edit".
                        MainDB.UsersHistory.UsersHistory_description = "ویرایش اشخاص | " + (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim() + " | نام قدیم : " + oldName + " | " + alaamathayeTaghyirat1;
                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "contacts";
                        MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        #endregion usershistory

                        // For customers, every accounting level row with source 'contacts' and
                        // sourcepk equal to this contact gets the new name. The name here joins
                        // textBox10, textBox1 and textBox11 in that order, then is trimmed and has
                        // its quotes doubled.
                        if (contactType == "customer")
                        {
                            #region change names
                            MainAction.PublicIUD("update kol set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("update moeen set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("update tafsili1 set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("update tafsili2 set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("update tafsili3 set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("update tafsili4 set name = '" + (textBox10.Text.Trim() + " " + textBox1.Text.Trim() + " " + textBox11.Text.Trim()).Trim().Replace("'", "''") + "' where source = 'contacts' and sourcepk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            #endregion change names
                        }
                        #region گروه مشتریان
                        // The user ticks are replaced: rows for this customer in the fpCode are
                        // deleted, then one row is inserted for each ticked grid2 row.
                        MainAction.PublicIUD("delete from customersMotalebat where customerPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);

                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                MainDB.CustomersMotalebat.Reset();
                                MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = PublicVars.fpCode;
                                MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                MainDB.CustomersMotalebat.Insert(PublicVars.publicConString);
                            }
                        }
                        #endregion گروه مشتریان

                        #region change radif
                        // Job links are replaced the same way, from the checked items of
                        // radCheckedDropDownList1.
                        MainAction.PublicIUD("delete from ContactsToJob where contactPK = " + Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));

                        for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
                        {
                            if (Convert.ToBoolean(radCheckedDropDownList1.Items[i].Checked) == true)
                            {
                                MainDB.ContactsToJob usm = new MainDB.ContactsToJob();
                                usm.Reset();
                                usm.ContactsToJob_contactPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                usm.ContactsToJob_fpCode = PublicVars.fpCode;
                                usm.ContactsToJob_jobPK = Convert.ToInt64(radCheckedDropDownList1.Items[i].Tag);
                                usm.Insert(PublicVars.publicConString);
                            }
                        }
                        #endregion


                        Class1.SuccessMessage();


                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                #endregion editing

                #region grid refresh
                // The list is reloaded on every run that gets this far, including runs where
                // access was denied. Customers cover the four types customer, hazineh, daramad and
                // shoraka in the fpCode. Shenasaee rows are limited to those with
                // relatedCRMContact = 0.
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
                    list1_Refresh("select * from contacts where (type ='shenasaee') and relatedCRMContact = 0 order by HAFamily,HAName");
                }
                #endregion grid refresh

                #region finalize
                // status is copied because it is cleared below on success. The get-new-contact
                // step still needs to know whether this was an insert or an edit.
                string savedStatus = status;

                #region if result is ok
                if (resultIsOk)
                {
                    buttonX2.Visible = false;
                    grid1.Enabled = true;
                    this.status = string.Empty;
                    buttonX3.Visible = false;
                }
                #endregion if result is ok

                #region daryaft
                // The embedded dkCustomerNew1 control is saved too, but only when it reports
                // status "edit" or "new" and has a customer key above 0.
                if ((dkCustomerNew1.GetCurrentStatus() == "edit" || dkCustomerNew1.GetCurrentStatus() == "new") && dkCustomerNew1.GetCurrentCustomerPK() > 0)
                {
                    dkCustomerNew1.SaveAction();
                }
                #endregion daryaft

             
                #region daryaft
                // Tries to put the grid1 selection back on column 1 of selectedRow after the
                // refresh. Any failure, such as a row index beyond the reloaded list, is ignored.
                try
                {
                    grid1.CurrentCell = grid1[1, selectedRow];
                }
                catch { }
                #endregion daryaft


                #region get new contact
                // When GetNewContactSource is set, GetNewContactAction receives GetNewContactOldPK
                // and the saved contact's key. After an insert that key is maxCode, which stays 0
                // if the insert never ran. After an edit it is the pk in grid1's current row.
                if (GetNewContactSource != string.Empty)
                {
                    if (savedStatus == "new")
                    {
                        GetNewContactAction(GetNewContactOldPK, maxCode);
                    }
                    else
                    {
                        GetNewContactAction(GetNewContactOldPK, Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                    }

                }
                #endregion get new contact

                if (resultIsOk)
                {
                    grid1.Focus();
                }

                #endregion finalize


            }
            catch (Exception ex)
            {
                // The message text is the only feedback. Database steps already executed before
                // the exception remain in place.
                MessageBox.Show(ex.Message);

            }

        }
    }
}
