/*
 * Saves one contact from the form when its button is pressed: it checks the inputs, then inserts a
 * new contacts row or updates the row selected in grid1, depending on the form's status field.
 * Each save writes a UsersHistory row, replaces the CustomersMotalebat rows with the ticked rows
 * of grid2, and reloads grid1. The handler relies on form state set elsewhere before the press:
 * status, oldName, codeChanges, selectedRow, the combo1PK/combo2PK/combo8PK/combo9PK arrays and
 * the ledger codes held in the Tags of the kol…tafsili4 text boxes. EscapeSql prepares every
 * free-text value that is pasted into SQL text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using Telerik.WinControls.UI;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.Net.Security;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
        /// example O'Neil becomes O''Neil. A null value becomes an empty string, so callers never
        /// get null back.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs the checks in order, and any failed check returns before a single row is written:
        /// the lock/count gate, the required fields, the settings-driven code rules and the
        /// duplicate lookups. Only then does status choose the insert path ("new") or the update
        /// path ("edit"). Every path that passes the checks ends by refreshing grid1 and resetting
        /// the form. That includes a denied permission and a status that is neither value.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // One try covers the whole save, so a conversion error, a missing grid cell or a
            // database failure stops the handler where it happens and only shows the exception
            // message.
            try
            {
                //---if has lock that app
                if (Public.PublicVars.hasLock == false)
                {
                    // Runs only when hasLock is false. It counts the contacts rows for the current
                    // fpCode, and at 16 or more it shows the ExamVersion dialog modally and
                    // returns without saving. When hasLock is true the count is skipped.
                    DataTable dtUser = new DataTable();
                    dtUser = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from Contacts where fpCode = " + Public.PublicVars.fpCode);
                    if (dtUser.Rows.Count > 0)
                    {
                        if (Convert.ToInt64(dtUser.Rows[0]["co"]) >= 16)
                        {
                            Public.ExamVersion ev = new Public.ExamVersion();
                            ev.ShowDialog();
                            return;
                        }
                    }
                }
                // If no grid2 row is ticked in tik2, the row whose pk2 equals the signed-in userPK
                // is ticked. A save with nothing ticked therefore still links the contact to the
                // current user, when that user is listed in grid2.
                if (Public.CommonHelpers.GridHasTik(grid2, "tik2") == false)
                {
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        if (grid2["pk2", i].Value.ToString() == Public.PublicVars.userPK.ToString())
                        {
                            grid2["tik2", i].Value = true;
                        }
                    }
                }
                // Moving the current cell ends any edit in progress, so a tik2 checkbox that was
                // just clicked is committed before the loops below read it. If grid2 has no
                // current cell this line throws, and the outer catch reports it.
                grid2.CurrentCell = grid2["name2", grid2.CurrentCell.RowIndex];

                // The contact needs at least one of the three name parts (textBox1, textBox10,
                // textBox11). If all three are empty the save stops and focus goes to textBox1.
                if (textBox1.Text == string.Empty && textBox10.Text == string.Empty && textBox11.Text == string.Empty)
                {
                    MessageBox.Show("نام شخص  یا شرکت وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information); textBox1.Focus();
                    return;
                }
                // Both group selections are required because their SelectedIndex is used directly
                // as an index into combo1PK and combo2PK when the row is written.
                if (comboBoxEx1.SelectedIndex == -1)
                {
                    MessageBox.Show("گروه 1 انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information); comboBoxEx1.Focus();
                    return;
                }
                if (comboBoxEx2.SelectedIndex == -1)
                {
                    MessageBox.Show("گروه 2 انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information); comboBoxEx2.Focus();
                    return;
                }
                if (nTextBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا میزان موجودی اول دوره را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    nTextBox1.Focus();
                    return;
                }
                // Defaults to the first item so the hahoType value, read later from
                // Items[SelectedIndex].Tag, always has a valid index.
                if (radDropDownList1.SelectedIndex == -1)
                {
                    radDropDownList1.SelectedIndex = 0;
                }
                //----ashnaee pk
                long ashnaeePK = 0;
                // With no selection the stored ashnaeePK is 0. Otherwise it is the selected item's
                // Tag converted to long, so every item's Tag must hold a number.
                if (radDropDownList2.SelectedIndex == -1)
                {
                    ashnaeePK = 0;
                }
                else
                {
                    ashnaeePK = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                }
                ///------vip pk and text
                long vipPK = 0;
                string vipTexT = string.Empty;
                // The vip PK comes from combo8PK at the same index as the combo selection, and the
                // text is the combo's visible Text. With no selection they are 0 and an empty
                // string.
                if (comboBoxEx8.SelectedIndex == -1)
                {
                    vipPK = 0;
                    vipTexT = string.Empty;
                }
                else
                {
                    vipPK = combo8PK[comboBoxEx8.SelectedIndex];
                    vipTexT = comboBoxEx8.Text;
                }
                ///----
                ///city pk and text
                long cityPK = 0;
                string cityText = string.Empty;
                // City follows the same pattern as vip, using combo9PK and comboBoxEx9, with 0 and
                // an empty string when nothing is selected.
                if (comboBoxEx9.SelectedIndex == -1)
                {
                    cityPK = 0;
                    cityText = string.Empty;
                }
                else
                {
                    cityPK = combo9PK[comboBoxEx9.SelectedIndex];
                    cityText = comboBoxEx9.Text;
                }

                //----
                ///check mandatory fields
                DataTable dtUserGroupCodes = new DataTable();
                // Reads the settings for the current fpCode. All three flag checks below use only
                // Rows[0] and treat a column as on when its text is exactly "1". If no settings
                // row exists, all three checks are skipped.
                dtUserGroupCodes = Public.DBManagement.MainAction.PublicSelect("select * from settingAshkhasNoUser where fpCode = " + Public.PublicVars.fpCode);
                if (dtUserGroupCodes.Rows.Count > 0)
                {
                    // When melliEqtesadiCode is "1", textBox4 or textBox5 must be filled. Focus
                    // goes to textBox4 when textBox1 has text, and to textBox5 otherwise.
                    if (dtUserGroupCodes.Rows[0]["melliEqtesadiCode"].ToString() == "1")
                    {
                        if (textBox4.Text == string.Empty && textBox5.Text == string.Empty)
                        {
                            MessageBox.Show("کد ملی یا کد اقتصادی باید وارد شوند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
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
                if (status == "new")
                {
                    DataTable dt1 = new DataTable();
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select haname,hafamily,honame from contacts where fpCode = " + Public.PublicVars.fpCode + " and (HAName like ('%" + EscapeSql(textBox1.Text.Trim()) + "%') and HAfamily like ('%" + EscapeSql(textBox10.Text.Trim()) + "%') and HoName like ('%" + EscapeSql(textBox11.Text.Trim()) + "%'))");
                }
                // Maps the comboBoxEx4 choice to a stored code. No selection gives "0", index 0
                // gives "1" and index 1 gives "2". Any higher index leaves mahiat as an empty
                // string.
                string mahiat = string.Empty;
                if (comboBoxEx4.SelectedIndex == -1)
                {
                    mahiat = "0";
                }
                else
                {
                    if (comboBoxEx4.SelectedIndex == 0)
                    {
                        mahiat = "1";
                    }
                    if (comboBoxEx4.SelectedIndex == 1)
                    {
                        mahiat = "2";
                    }
                }

                // gender is fixed at 1 in this handler and is written as the text "1" by both the
                // insert and the update.
                long gender = 1;
                if (dtUserGroupCodes.Rows.Count > 0)
                {
                    // When nationalCodeTekrari is "1" and textBox4 is filled, the code looks for
                    // contacts in this fpCode with the same hanationalCode. A match is accepted
                    // only if the first returned pk equals the pk of grid1's current row, which is
                    // the contact being edited. Any other match shows a warning and stops the
                    // save.
                    if (dtUserGroupCodes.Rows[0]["nationalCodeTekrari"].ToString() == "1")
                    {
                        if (textBox4.Text != string.Empty)
                        {
                            DataTable dt3 = new DataTable();
                            dt3 = Public.DBManagement.MainAction.PublicSelect("select pk from contacts where hanationalCode = '" + EscapeSql(textBox4.Text.Trim()) + "' and fpCode = " + Public.PublicVars.fpCode);
                            if (dt3.Rows.Count > 0)
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() == dt3.Rows[0]["pk"].ToString())
                                {
                                }
                                else
                                {
                                    MessageBox.Show("کد ملی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }
                            }

                        }
                    }
                }
                if (dtUserGroupCodes.Rows.Count > 0)
                {
                    // Runs the same duplicate rule for hoeqtesadiCode, driven by the
                    // eqtesadiCodeTekrari flag and textBox5, comparing only the first match
                    // against grid1's current row pk.
                    if (dtUserGroupCodes.Rows[0]["eqtesadiCodeTekrari"].ToString() == "1")
                    {
                        if (textBox5.Text != string.Empty)
                        {
                            DataTable dt3 = new DataTable();
                            dt3 = Public.DBManagement.MainAction.PublicSelect("select pk from contacts where hoeqtesadiCode = '" + EscapeSql(textBox5.Text.Trim()) + "' and fpCode = " + Public.PublicVars.fpCode);
                            if (dt3.Rows.Count > 0)
                            {
                                if (grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString() == dt3.Rows[0]["pk"].ToString())
                                {
                                }
                                else
                                {
                                    MessageBox.Show("کد اقتصادی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }
                            }

                        }
                    }
                }

                // The insert needs the "contactssimple1new" access right. Without it only a
                // message is shown, nothing is written, and the refresh at the end still runs.
                if (status == "new")
                {
                    if (Public.CommonHelpers.HasAccessIUD("contactssimple1new") == true)
                    {
                        bool needNewCode = true;
                        // GetMaliCodesLastLevel gets the six code texts, so each of
                        // kolTextBox…tafsili4TextBox must hold text that parses as a long. An
                        // empty box makes Convert.ToInt64 throw, and the outer catch ends the
                        // save.
                        string lastLevel = Public.CommonHelpers.GetMaliCodesLastLevel(Convert.ToInt64(kolTextBox.Text), Convert.ToInt64(moeenTextBox.Text), Convert.ToInt64(tafsili1TextBox.Text), Convert.ToInt64(tafsili2TextBox.Text), Convert.ToInt64(tafsili3TextBox.Text), Convert.ToInt64(tafsili4TextBox.Text));
                        // The returned level names the deepest code box in use. If that one box
                        // has a green ForeColor, no new code is created and the Tags are used as
                        // they are; the colour of the other boxes is not checked.
                        if (lastLevel == "kol")
                        {
                            if (kolTextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }
                        if (lastLevel == "moeen")
                        {
                            if (moeenTextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }
                        if (lastLevel == "tafsili1")
                        {
                            if (tafsili1TextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }
                        if (lastLevel == "tafsili2")
                        {
                            if (tafsili2TextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }
                        if (lastLevel == "tafsili3")
                        {
                            if (tafsili3TextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }
                        if (lastLevel == "tafsili4")
                        {
                            if (tafsili4TextBox.ForeColor == Color.Green)
                                needNewCode = false;
                        }

                        long[] newMaliCode = new long[6];
                        if (needNewCode)
                        {
                            // An empty Tag is replaced by 0 so that the Convert.ToInt64 calls
                            // passed to CreateMaliCodes3 receive a number for every level.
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
                            // newTafsiliKol is the Text (not the Tag) of the box at the deepest
                            // level. For example, lastLevel "moeen" with moeenTextBox showing 1203
                            // gives 1203. An unmatched level leaves it 0.
                            long newTafsiliKol = 0;
                            if (lastLevel == "kol")
                            {
                                newTafsiliKol = Convert.ToInt64(kolTextBox.Text);
                            }
                            if (lastLevel == "moeen")
                            {
                                newTafsiliKol = Convert.ToInt64(moeenTextBox.Text);
                            }
                            if (lastLevel == "tafsili1")
                            {
                                newTafsiliKol = Convert.ToInt64(tafsili1TextBox.Text);
                            }
                            if (lastLevel == "tafsili2")
                            {
                                newTafsiliKol = Convert.ToInt64(tafsili2TextBox.Text);
                            }
                            if (lastLevel == "tafsili3")
                            {
                                newTafsiliKol = Convert.ToInt64(tafsili3TextBox.Text);
                            }
                            if (lastLevel == "tafsili4")
                            {
                                newTafsiliKol = Convert.ToInt64(tafsili4TextBox.Text);
                            }

                            // sysCode comes from maxNumber over the contacts pk column for this
                            // fpCode. CreateMaliCodes3 receives it together with the six Tag
                            // codes, newTafsiliKol and the joined name. Its six results are read
                            // below in the order kol, moeen, tafsili1 to tafsili4. The joined name
                            // is trimmed only at its ends: "Ali", "" and "Co" give "Ali  Co" with
                            // two spaces.
                            long sysCode = Public.CommonHelpers.maxNumber("pk", "contacts", Public.PublicVars.fpCode);
                            newMaliCode = Public.CommonHelpers.CreateMaliCodes3(Convert.ToInt64(kolTextBox.Tag),
                                Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag),
                                Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag),
                                Convert.ToInt64(tafsili4TextBox.Tag), newTafsiliKol, (textBox1.Text.Trim() + " " +
                                textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim(), "contacts", sysCode, Public.PublicVars.fpCode);

                        }
                        else
                        {
                            // When no new code is needed, the contact takes the six codes already
                            // held in the Tags, in the same index order that CreateMaliCodes3
                            // fills.
                            newMaliCode[0] = Convert.ToInt64(kolTextBox.Tag);
                            newMaliCode[1] = Convert.ToInt64(moeenTextBox.Tag);
                            newMaliCode[2] = Convert.ToInt64(tafsili1TextBox.Tag);
                            newMaliCode[3] = Convert.ToInt64(tafsili2TextBox.Tag);
                            newMaliCode[4] = Convert.ToInt64(tafsili3TextBox.Tag);
                            newMaliCode[5] = Convert.ToInt64(tafsili4TextBox.Tag);
                        }
                        // The history row is inserted before the contact, so if the contact insert
                        // fails, the history entry for it is already stored. Each shared MainDB
                        // record object gets Reset before its fields are set and Insert is called.
                        Public.DBManagement.MainDB.UsersHistory.Reset();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد اشخاص | " + (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                        Public.DBManagement.MainDB.Contacts.Reset();
                        // The contact's code is the value returned by maxNumber over the code
                        // column for the current fpCode.
                        Public.DBManagement.MainDB.Contacts.contacts_Code = Public.CommonHelpers.maxNumber("code", "contacts", Public.PublicVars.fpCode);
                        Public.DBManagement.MainDB.Contacts.contacts_HAName = textBox1.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HAFamily = textBox10.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HOName = textBox11.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_FPCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.Contacts.contacts_HAWorkTel = textBox12.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HOMainOfficeAddress = textBox13.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HANationalCode = textBox4.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HOEqtesadiCode = textBox5.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HAMobile = textBox7.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_HAGender = gender.ToString();
                        // Both indexes are known to be at least 0 here because the group checks
                        // above return when either combo has no selection.
                        Public.DBManagement.MainDB.Contacts.contacts_Group1PK = combo1PK[comboBoxEx1.SelectedIndex];
                        Public.DBManagement.MainDB.Contacts.contacts_Group2PK = combo2PK[comboBoxEx2.SelectedIndex];
                        Public.DBManagement.MainDB.Contacts.contacts_Kol = newMaliCode[0];
                        Public.DBManagement.MainDB.Contacts.contacts_Moeen = newMaliCode[1];
                        Public.DBManagement.MainDB.Contacts.contacts_Tafsili1 = newMaliCode[2];
                        Public.DBManagement.MainDB.Contacts.contacts_Tafsili2 = newMaliCode[3];
                        Public.DBManagement.MainDB.Contacts.contacts_Tafsili3 = newMaliCode[4];
                        Public.DBManagement.MainDB.Contacts.contacts_Tafsili4 = newMaliCode[5];
                        Public.DBManagement.MainDB.Contacts.contacts_avaleDorePrice = Convert.ToDouble(nTextBox1.SimpleText);
                        Public.DBManagement.MainDB.Contacts.contacts_avaleDoreMahiat = mahiat;
                        Public.DBManagement.MainDB.Contacts.contacts_HAEmail = textBox8.Text.Trim();
                        // SavePublicCode gets name, family, company name, textBox4, textBox5 and
                        // textBox14 joined with '%'. The update path builds the same string, so
                        // both paths pass identical input for identical fields.
                        Public.DBManagement.MainDB.Contacts.contacts_publicCode = publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox10.Text.Trim() + "%" + textBox11.Text.Trim() + "%" + textBox4.Text.Trim() + "%" + textBox5.Text.Trim() + "%" + textBox14.Text.Trim(), "contacts");
                        Public.DBManagement.MainDB.Contacts.contacts_shenasehMelli = textBox14.Text.Trim();
                        Public.DBManagement.MainDB.Contacts.contacts_vipPK = vipPK;
                        Public.DBManagement.MainDB.Contacts.contacts_vipText = vipTexT;
                        Public.DBManagement.MainDB.Contacts.contacts_ashnaeePK = ashnaeePK;
                        Public.DBManagement.MainDB.Contacts.contacts_cityPK = cityPK;
                        Public.DBManagement.MainDB.Contacts.contacts_cityText = cityText;
                        Public.DBManagement.MainDB.Contacts.contacts_rabet = textBox2.Text.Trim();
                        // hasFactor is set only when the box is ticked. Unlike the update, the
                        // insert never writes 0 explicitly.
                        if (checkBox1.Checked)
                        {
                            Public.DBManagement.MainDB.Contacts.contacts_hasFactor = 1;
                        }
                        // The Tag of the selected radDropDownList1 item is stored as hahoType. The
                        // index is at least 0 because of the default applied earlier.
                        Public.DBManagement.MainDB.Contacts.contacts_hahoType = radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag.ToString();
                        // comboBoxEx5 index 0 to 3 maps to customer, hazineh, daramad or shoraka.
                        // Any other index leaves contacts_type unset, whereas the update falls
                        // back to "customer".
                        if (comboBoxEx5.SelectedIndex == 0)
                        {
                            Public.DBManagement.MainDB.Contacts.contacts_type = "customer";
                        }
                        if (comboBoxEx5.SelectedIndex == 1)
                        {
                            Public.DBManagement.MainDB.Contacts.contacts_type = "hazineh";
                        }
                        if (comboBoxEx5.SelectedIndex == 2)
                        {
                            Public.DBManagement.MainDB.Contacts.contacts_type = "daramad";
                        }
                        if (comboBoxEx5.SelectedIndex == 3)
                        {
                            Public.DBManagement.MainDB.Contacts.contacts_type = "shoraka";
                        }
                        Public.DBManagement.MainDB.Contacts.contacts_description = richTextBox1.Text;
                        // The new row's pk is the one its own insert returns.
                        long newContactPK = Public.DBManagement.MainDB.Contacts.Insert(Public.PublicVars.publicConString);
                        // Adds one CustomersMotalebat row for each ticked grid2 row, linking the
                        // new contact to that row's pk2. Convert.ToBoolean returns false for a
                        // null cell value, so an untouched checkbox counts as unticked.
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                Public.DBManagement.MainDB.CustomersMotalebat.Reset();
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = newContactPK;
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                Public.DBManagement.MainDB.CustomersMotalebat.Insert(Public.PublicVars.publicConString);
                            }
                        }
                        Public.CommonHelpers.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                // The update needs the "contactssimple1edit" access right. Without it only a
                // message is shown, and the refresh at the end still runs.
                if (status == "edit")
                {
                    if (Public.CommonHelpers.HasAccessIUD("contactssimple1edit") == true)
                    {

                        // Uses the same index-to-type mapping as the insert, but starts at
                        // "customer", so an unmatched or missing selection still stores a type.
                        string type = "customer";
                        if (comboBoxEx5.SelectedIndex == 0)
                        {
                            type = "customer";
                        }
                        if (comboBoxEx5.SelectedIndex == 1)
                        {
                            type = "hazineh";
                        }
                        if (comboBoxEx5.SelectedIndex == 2)
                        {
                            type = "daramad";
                        }
                        if (comboBoxEx5.SelectedIndex == 3)
                        {
                            type = "shoraka";
                        }

                        string historySubmitOld1 = string.Empty;
                        // HistorySubmit runs for the selected row with "new" before the UPDATE and
                        // with "edit" after it. The text returned by the later call is what goes
                        // into the history description.
                        historySubmitOld1 = Public.CommonHelpers.HistorySubmit("contacts", Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "new");

                        // The ledger columns are written from the codes held in the Tags, so an
                        // edit that neither sets codeChanges nor renames keeps the row's codes.
                        long kolNew = 0, moeenNew = 0, tafsili1New = 0, tafsili2New = 0, tafsili3New = 0, tafsili4New = 0;
                        // Empty Tags become 0 so the six conversions below, and the numbers pasted
                        // into the UPDATE, are always valid longs.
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
                        // By default the row keeps the codes held in the Tags.
                        kolNew = Convert.ToInt64(kolTextBox.Tag); moeenNew = Convert.ToInt64(moeenTextBox.Tag); tafsili1New = Convert.ToInt64(tafsili1TextBox.Tag); tafsili2New = Convert.ToInt64(tafsili2TextBox.Tag); tafsili3New = Convert.ToInt64(tafsili3TextBox.Tag); tafsili4New = Convert.ToInt64(tafsili4TextBox.Tag);
                        // When codeChanges is set, MakeMaliCodesSystemic is called with the six
                        // Tag codes before the row is written.
                        if (codeChanges)
                        {
                            kolNew = Convert.ToInt64(kolTextBox.Tag); moeenNew = Convert.ToInt64(moeenTextBox.Tag); tafsili1New = Convert.ToInt64(tafsili1TextBox.Tag); tafsili2New = Convert.ToInt64(tafsili2TextBox.Tag); tafsili3New = Convert.ToInt64(tafsili3TextBox.Tag); tafsili4New = Convert.ToInt64(tafsili4TextBox.Tag);
                            Public.CommonHelpers.MakeMaliCodesSystemic(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag),
                                Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag));
                        }
                        // Renaming the ledger codes is considered only when the joined, trimmed
                        // new name differs from oldName. For example, oldName "Ali Rezaei" against
                        // the new "Ali Rezai" goes on to the checks below, while an unchanged name
                        // skips them.
                        if (textBox1.Text != string.Empty || textBox10.Text != string.Empty || textBox11.Text != string.Empty)
                        {
                            if (oldName.Trim() == (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim())
                            {
                            }
                            else
                            {
                                DataTable dt = new DataTable();
                                // Reads the ContactsDefCodes row for this fpCode. If no such row
                                // exists, the rename is skipped.
                                dt = Public.DBManagement.MainAction.PublicSelect("select * from ContactsDefCodes where fpCode = " + Public.PublicVars.fpCode);
                                if (dt.Rows.Count > 0)
                                {
                                    // The six columns are compared with the six Tags as text. When
                                    // all of them match, the contact uses those stored codes and
                                    // they are not renamed.
                                    if (dt.Rows[0]["kol"].ToString() == kolTextBox.Tag.ToString() && dt.Rows[0]["moeen"].ToString() == moeenTextBox.Tag.ToString() && dt.Rows[0]["tafsili1"].ToString() == tafsili1TextBox.Tag.ToString() && dt.Rows[0]["tafsili2"].ToString() == tafsili2TextBox.Tag.ToString() && dt.Rows[0]["tafsili3"].ToString() == tafsili3TextBox.Tag.ToString() && dt.Rows[0]["tafsili4"].ToString() == tafsili4TextBox.Tag.ToString())
                                    {
                                    }
                                    else
                                    {
                                        // The rename happens only when oldName equals what
                                        // GetLastHesabdariName returns. RenameMaliCodes gets the
                                        // six Tag codes and the new joined name, and the stored
                                        // codes stay the Tag values.
                                        if (oldName == GetLastHesabdariName())
                                        {

                                            Public.CommonHelpers.RenameMaliCodes(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag), (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim());
                                            kolNew = Convert.ToInt64(kolTextBox.Tag); moeenNew = Convert.ToInt64(moeenTextBox.Tag); tafsili1New = Convert.ToInt64(tafsili1TextBox.Tag); tafsili2New = Convert.ToInt64(tafsili2TextBox.Tag); tafsili3New = Convert.ToInt64(tafsili3TextBox.Tag); tafsili4New = Convert.ToInt64(tafsili4TextBox.Tag);
                                        }
                                    }
                                }
                            }
                        }
                        // Unlike the insert, the update always writes hasFactor, so unticking the
                        // box stores 0.
                        long hasFactor = 0;
                        if (checkBox1.Checked)
                        {
                            hasFactor = 1;
                        }
                        // Text values pass through EscapeSql, while numeric values and PKs are
                        // concatenated directly. avaleDorePrice is formatted with "R" and
                        // InvariantCulture, so the SQL always uses '.' as the decimal point; for
                        // example 1234.5 becomes 1234.5 even under a culture that writes 1234,5.
                        // The WHERE clause targets the pk in grid1's current row, so that row must
                        // still be the edited contact.
                        Public.DBManagement.MainAction.PublicIUD("update contacts set HAName = '" + EscapeSql(textBox1.Text.Trim()) + "' ,haFamily = '" + EscapeSql(textBox10.Text.Trim()) + "', hoName = '" + EscapeSql(textBox11.Text.Trim()) +
                            "',HAEmail = '" + EscapeSql(textBox8.Text.Trim()) + "' , hOMainOfficeAddress = '" + EscapeSql(textBox13.Text.Trim()) + "' ,haworkTel = '" + EscapeSql(textBox12.Text.Trim()) +
                            "' ,hamobile = '" + EscapeSql(textBox7.Text.Trim()) + "' ,haGender = '" + gender.ToString() + "', hanationalCode = '" +
                            EscapeSql(textBox4.Text.Trim()) + "' , hOEqtesadiCode = '" + EscapeSql(textBox5.Text.Trim()) + "', group1PK = " + combo1PK[comboBoxEx1.SelectedIndex] + ",shenasehMelli = '" + EscapeSql(textBox14.Text.Trim()) + "' , type = '" + type + "',publicCode = " + publicCode1.SavePublicCode(textBox1.Text.Trim() + "%" + textBox10.Text.Trim() + "%" + textBox11.Text.Trim() + "%" + textBox4.Text.Trim() + "%" + textBox5.Text.Trim() + "%" + textBox14.Text.Trim(), "contacts") + " , group2PK = " + combo2PK[comboBoxEx2.SelectedIndex] + ",citypk = " + cityPK + ",cityText = '" + EscapeSql(cityText) +
                           "',hasFactor = " + hasFactor + ",avaleDorePrice = " + Convert.ToDouble(nTextBox1.SimpleText).ToString("R", CultureInfo.InvariantCulture) + " ,ashnaeePK = " + ashnaeePK + ",rabet = '" + EscapeSql(textBox2.Text.Trim()) + "',vippk = "
                          + vipPK + ",viptext = '" + EscapeSql(vipTexT) + "', description = '" + EscapeSql(richTextBox1.Text) + "' , hahotype = '" + radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag +
                           "' , avaleDoreMahiat = '" + mahiat + "',kol = " + kolNew + ",moeen = " + moeenNew + ",tafsili1 = " + tafsili1New + " ,tafsili2 = " + tafsili2New + " ,tafsili3 = " + tafsili3New + " ,tafsili4 = " + tafsili4New + "  where pk = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        historySubmitOld1 = Public.CommonHelpers.HistorySubmit("contacts", Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "edit");
                        Public.DBManagement.MainDB.UsersHistory.Reset();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.CommonHelpers.GetCurrentDate();
                        // The description holds the new joined name, the previous name from
                        // oldName, and the text returned by the post-update HistorySubmit call.
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ویرایش اشخاص | " + (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim() + " | نام قدیم : " + oldName + " | " + historySubmitOld1;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                        // Deletes every CustomersMotalebat row for this contact in the current
                        // fpCode, then inserts one per ticked grid2 row. After the save the table
                        // matches the ticks exactly, including the current user ticked earlier
                        // when nothing was ticked.
                        Public.DBManagement.MainAction.PublicIUD("delete from customersMotalebat where customerPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                Public.DBManagement.MainDB.CustomersMotalebat.Reset();
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                Public.DBManagement.MainDB.CustomersMotalebat.Insert(Public.PublicVars.publicConString);
                            }
                        }
                        Public.CommonHelpers.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                // Reloads grid1 with the contacts of the four types for this fpCode, ordered by
                // HAFamily and then HAName. It runs after either branch, after a denied
                // permission, and when status matched neither value.
                list1_Refresh("select * from contacts where (type ='customer' or type = 'hazineh' or type = 'daramad' or type = 'shoraka') and fpCode = " + Public.PublicVars.fpCode + " order by HAFamily,HAName");
                // Resets the form to browsing mode. With status cleared, another press before
                // status is set again still runs the checks and the refresh but writes no contact.
                buttonX2.Visible = false;
                grid1.Enabled = true;
                status = string.Empty;
                // Tries to select column 1 of selectedRow in the reloaded grid. If that index no
                // longer exists the exception is swallowed and the selection stays where the
                // refresh left it.
                try
                {
                    grid1.CurrentCell = grid1[1, selectedRow];
                }
                catch
                {
                }
                grid1.Focus();
            }
            catch (Exception ex)
            {
                // Only the message is shown. The steps run before the failure are separate
                // database calls, and nothing here undoes them.
                MessageBox.Show(ex.Message);
            }

        }
        private void CreateMaliCodesifDoseNotExist()
        {
        }
    }
}
