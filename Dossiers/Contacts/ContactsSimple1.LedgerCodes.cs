/*
 * Keeps a contact's ledger code rows in step with the contact editor, and runs the form's search
 * box and grid keyboard handling. The ledger codes form a six-level chain: kol, moeen, then
 * tafsili1 to tafsili4. Each lower level points at its parent through a Related table or, for
 * moeen, a kolpk column. DeleteOldCodes removes the code at the level Class1.GetHesabLastLevel
 * reports for the oldKolPK to oldTafsili4PK fields. RenameCodes rewrites the name of the code row
 * chosen through settingAshkhas and a default code table. Queries are built as strings, most
 * filtered by PublicVars.fpCode, and typed text inside quoted literals goes through EscapeSqlText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Dossiers.Contacts
{
    public partial class ContactsSimple1 : Form
    {
        #region propertise

        /// <summary>
        /// Pairs each editable contact field with a key as "key-value", with the value trimmed; the
        /// list always holds 15 entries in this fixed order. An empty box still yields an entry, so
        /// a blank textBox8 gives "haEmail-". No key contains a hyphen, so the first hyphen always
        /// ends the key, even when the value itself holds hyphens, as an address may.
        /// </summary>
        List<string> CreateValidityList()
        {
            List<string> validityElementsArr = new List<string>()
                                                   {
                                                       "haName-" + (textBox1.Text.Trim()),
                                                       "haFamily-" + (textBox10.Text.Trim()),
                                                       "hoName-" + (textBox11.Text.Trim()),
                                                       "haHomeTel-" + (textBox2.Text.Trim()),
                                                       "haMobile-" + (textBox7.Text.Trim()),
                                                       "haWorkTel-" + (textBox12.Text.Trim()),
                                                       "haHomeAddress-" + (textBox6.Text.Trim()),
                                                       "haNationalCode-" + (textBox4.Text.Trim()),
                                                       "shenasehMelli-" + (textBox14.Text.Trim()),
                                                       "hoEqtesadiCode-" + (textBox5.Text.Trim()),
                                                       "haEmail-" + (textBox8.Text.Trim()),
                                                       "haWorkPostalCode-" + (postalCodeTxt.Text.Trim()),
                                                       "description-" + (richTextBox1.Text.Trim()),
                                                       "hesabNo-" + (textBox9.Text.Trim()),
                                                       "HOMainOfficeAddress-" + (textBox13.Text.Trim()),
                                                   };
            return validityElementsArr;
        }

        /// <summary>
        /// Doubles every single quote so typed text can sit inside a quoted SQL literal: it's
        /// becomes it''s. Null passes through as null, and concatenating null into a query string
        /// puts nothing between the quotes.
        /// </summary>
        static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Removes the ledger code row the contact used before an edit. Class1.GetHesabLastLevel
        /// gets the six old keys and returns an array: element 0 names a level and element 1 holds
        /// a key at that level. Only the branch whose level name matches runs. Apart from tafsili4,
        /// a row is deleted only when the level below has no row pointing at it, so a code that
        /// still has child codes survives.
        /// </summary>
        void DeleteOldCodes()
        {
            MainAction ac = new MainAction();
            DataTable dt = new DataTable();
            // The keys in result[1] are appended unquoted, so they are compared as numbers.
            string[] result = Class1.GetHesabLastLevel(oldKolPK, oldMoeenPK, oldTafsili1PK, oldTafsili2PK,
                                                       oldTafsili3PK, oldTafsili4PK, PublicVars.fpCode);
            // tafsili4 is the bottom level, so there is no child table to check; the code row and
            // its Tafsili4Related link rows are both deleted.
            if (result[0] == "tafsili4")
            {
                ac.PublicIUDThread("delete from tafsili4 where pk = " + result[1], PublicVars.publicConString);
                ac.PublicIUDThread("delete from Tafsili4Related where tafsili4PK = " + result[1],
                                   PublicVars.publicConString);
            }
            // A tafsili3 code is kept while any Tafsili4Related row still names it as parent;
            // otherwise it and its own Tafsili3Related rows are removed.
            if (result[0] == "tafsili3")
            {
                dt = ac.PublicSelectThread("select pk from Tafsili4Related where tafsili3pk = " + result[1],
                                           PublicVars.publicConString);
                if (dt.Rows.Count == 0)
                {
                    ac.PublicIUDThread("delete from tafsili3 where pk = " + result[1], PublicVars.publicConString);
                    ac.PublicIUDThread("delete from Tafsili3Related where tafsili3PK = " + result[1],
                                       PublicVars.publicConString);
                }
            }
            // Same rule one level up: tafsili2 is deleted only when no Tafsili3Related row points
            // at it.
            if (result[0] == "tafsili2")
            {
                dt = ac.PublicSelectThread("select pk from Tafsili3Related where tafsili2pk = " + result[1],
                                           PublicVars.publicConString);
                if (dt.Rows.Count == 0)
                {
                    ac.PublicIUDThread("delete from tafsili2 where pk = " + result[1], PublicVars.publicConString);
                    ac.PublicIUDThread("delete from Tafsili2Related where tafsili2PK = " + result[1],
                                       PublicVars.publicConString);
                }
            }
            // tafsili1 is checked against Tafsili2Related in the same way.
            if (result[0] == "tafsili1")
            {
                dt = ac.PublicSelectThread("select pk from Tafsili2Related where tafsili1pk = " + result[1],
                                           PublicVars.publicConString);
                if (dt.Rows.Count == 0)
                {
                    ac.PublicIUDThread("delete from tafsili1 where pk = " + result[1], PublicVars.publicConString);
                    ac.PublicIUDThread("delete from Tafsili1Related where tafsili1PK = " + result[1],
                                       PublicVars.publicConString);
                }
            }
            // moeen has no Related table of its own here; it is deleted only if no Tafsili1Related
            // row carries its key in moeenpk.
            if (result[0] == "moeen")
            {
                dt = ac.PublicSelectThread("select pk from Tafsili1Related where moeenpk = " + result[1],
                                           PublicVars.publicConString);
                if (dt.Rows.Count == 0)
                {
                    ac.PublicIUDThread("delete from moeen where pk = " + result[1], PublicVars.publicConString);
                }
            }
            // The children of a kol code are moeen rows linked by kolpk, so the check reads moeen
            // directly.
            if (result[0] == "kol")
            {
                dt = ac.PublicSelectThread("select pk from moeen where kolpk = " + result[1],
                                           PublicVars.publicConString);
                if (dt.Rows.Count == 0)
                {
                    ac.PublicIUDThread("delete from kol where pk = " + result[1], PublicVars.publicConString);
                }
            }
        }
        /// <summary>
        /// Finishes moving a lead contact to type shenasaee when the form was opened for that
        /// purpose. It acts only when GetNewContactSource is "lead"; any other value, including
        /// empty, does nothing and leaves the form open. The newPK argument is overwritten with
        /// oldPK, so the existing contacts row keeps its key and is retyped.
        /// </summary>
        void GetNewContactAction(long oldPK, long newPK)
        {
            if (GetNewContactSource != string.Empty)
            {
                if (GetNewContactSource == "lead")
                {
                    newPK = oldPK;
                    // Moves the row to the current PublicVars.fpCode and sets type to 'shenasaee'.
                    // It then drops out of the lead list query in textBox3_TextChanged and can
                    // appear in the shenasaee one.
                    MainAction.PublicIUD("update contacts set fpCode = " + PublicVars.fpCode +
                                         " , type = 'shenasaee' where PK = " + oldPK);
                    // Cleared so that any later call returns without acting again.
                    GetNewContactSource = string.Empty;
                    // Any exception from the screen updates below is discarded, for instance when
                    // a target form's _instance is not set, so the form still closes.
                    try
                    {
                        // GetFormSource picks which open screens get the key. "tarhkar" updates
                        // the Lead screens and "shenavar" the Requests screens. Any other value
                        // updates none.
                        if (GetFormSource == "tarhkar")
                        {
                            WindowsFormsControlLibrary1.CRM1.Lead.LeadInfo._instance.contactPK1 = newPK;
                            WindowsFormsControlLibrary1.CRM1.Lead.LeadInfo._instance.type1 = "shenasaee";
                            WindowsFormsControlLibrary1.CRM1.Lead.LeadInfo._instance.SetToolStripButton1Status();
                            WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2._instance.GetInfo();
                            // The lead list reloads for the current user, with a timestamp built
                            // as Class1's date, a space, then its time.
                            WindowsFormsControlLibrary1.CRM1.Lead.LeadList._instance.GetInfo(PublicVars.userPK,
                                                                                       Class1.GetCurrentDate() + " " +
                                                                                       Class1.GetCurrentTime());
                        }
                        if (GetFormSource == "shenavar")
                        {

                            WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestAction._instance.contactPK1 = newPK;
                            WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestAction._instance.type1 = "shenasaee";
                            WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestAction._instance.SetToolStripButton1Status();
                            WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestsList._instance.GetInfo("", false, "");
                        }
                    }
                    catch
                    {
                    }
                    // In the lead case the form closes whether or not the screen updates
                    // succeeded.
                    this.Close();
                }
            }
        }

        void CreateMaliCodesifDoseNotExist()
        {

        }

        /// <summary>
        /// Renames the contact's own ledger code row after its name fields change. The ledger keys
        /// come from the contacts row whose code matches grid1's current row.
        /// settingAshkhas.mahiat, plus firstMahiat when mahiat is 2, picks the default code table,
        /// and that table decides which level's name is rewritten. Any exception, such as reading
        /// dt.Rows[0] when no contact row matched, ends the method with a message box.
        /// </summary>
        void RenameCodes()
        {
            try
            {
                DataTable dt = new DataTable();
                // The grid's code cell is appended unquoted, so the code is compared as a number.
                dt =
                    MainAction.PublicSelect(
                        "select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where code = " +
                        grid1["code", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                DataTable main = new DataTable();
                main = MainAction.PublicSelect("select * from settingAshkhas where fpCode = " + PublicVars.fpCode);
                // Without a settings row for the current fpCode there is no rule to follow, so
                // nothing is renamed.
                if (main.Rows.Count < 1)
                {
                    return;
                }
                // mahiat 1 takes the level from contactsDefCodes, and mahiat 2 uses a table chosen
                // by firstMahiat. Any other value renames nothing.
                if (Convert.ToInt64(main.Rows[0]["mahiat"]) == 1)
                {
                    DataTable dc = new DataTable();
                    dc = MainAction.PublicSelect("select * from contactsDefCodes where fpCode = " + PublicVars.fpCode);
                    if (dc.Rows.Count < 1)
                    {
                        return;
                    }
                    // The checks run from tafsili4 up to kol, and each match overwrites the last,
                    // so lastlevel ends as the highest level whose default code is 0. Example: kol
                    // 5, moeen 12 and all four tafsili 0 gives tafsili1. If no level is 0,
                    // lastlevel stays empty and no update runs.
                    string lastlevel = string.Empty;
                    if (Convert.ToInt64(dc.Rows[0]["tafsili4"]) == 0)
                    {
                        lastlevel = "tafsili4";
                    }
                    if (Convert.ToInt64(dc.Rows[0]["tafsili3"]) == 0)
                    {
                        lastlevel = "tafsili3";
                    }
                    if (Convert.ToInt64(dc.Rows[0]["tafsili2"]) == 0)
                    {
                        lastlevel = "tafsili2";
                    }
                    if (Convert.ToInt64(dc.Rows[0]["tafsili1"]) == 0)
                    {
                        lastlevel = "tafsili1";
                    }
                    if (Convert.ToInt64(dc.Rows[0]["moeen"]) == 0)
                    {
                        lastlevel = "moeen";
                    }
                    if (Convert.ToInt64(dc.Rows[0]["kol"]) == 0)
                    {
                        lastlevel = "kol";
                    }
                    // The new name is textBox1, textBox10 and textBox11 joined with single spaces
                    // and trimmed only at the ends: "abc", "" and "xyz" give "abc  xyz" with two
                    // inner spaces. The row changes only if its current name still equals
                    // firstName, so a code whose name has already been changed is left alone.
                    if (lastlevel == "tafsili4")
                    {
                        MainAction.PublicSelect(
                           "update tafsili4 set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["tafsili4"].ToString() +
                           " and name = '" + EscapeSqlText(firstName) + "' and fpCode = " + PublicVars.fpCode);
                    }
                    if (lastlevel == "tafsili3")
                    {
                        MainAction.PublicSelect(
                           "update tafsili3 set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["tafsili3"].ToString() +
                           " and name = '" + EscapeSqlText(firstName) + "' and fpCode = " + PublicVars.fpCode);
                    }
                    if (lastlevel == "tafsili2")
                    {
                        MainAction.PublicSelect(
                           "update tafsili2 set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["tafsili2"].ToString() +
                           " and name = '" + EscapeSqlText(firstName) + "' and fpCode = " + PublicVars.fpCode);
                    }
                    if (lastlevel == "tafsili1")
                    {
                        MainAction.PublicSelect(
                           "update tafsili1 set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["tafsili1"].ToString() +
                           " and name = '" + EscapeSqlText(firstName) + "' and fpCode = " + PublicVars.fpCode);
                    }
                    if (lastlevel == "moeen")
                    {
                        MainAction.PublicSelect(
                           "update moeen set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["moeen"].ToString() +
                           " and name = '" + EscapeSqlText(firstName.Trim()) + "' and fpCode = " + PublicVars.fpCode);
                    }
                    if (lastlevel == "kol")
                    {
                        MainAction.PublicSelect(
                           "update kol set name = '" + EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " +
                                              textBox11.Text.Trim()).Trim()) + "' where pk = " + dt.Rows[0]["kol"].ToString() +
                           " and name = '" + EscapeSqlText(firstName) + "' and fpCode = " + PublicVars.fpCode);
                    }
                }
                // With mahiat 2, firstMahiat 1 reads asnadDaryaftaniDefCodes and firstMahiat 2
                // reads asnadPardakhtaniDefCodes. Each then applies the same level rule and rename
                // as the mahiat 1 branch; other firstMahiat values rename nothing.
                if (Convert.ToInt64(main.Rows[0]["mahiat"]) == 2)
                {
                    if (firstMahiat == 1)
                    {
                        DataTable dc = new DataTable();
                        dc =
                            MainAction.PublicSelect("select * from asnadDaryaftaniDefCodes where fpCode = " +
                                                    PublicVars.fpCode);
                        // With no default row for the fpCode, no level can be chosen, so the
                        // method returns.
                        if (dc.Rows.Count < 1)
                        {
                            return;
                        }
                        // Same order and overwrite rule as above: the highest level with a 0
                        // default wins.
                        string lastlevel = string.Empty;
                        if (Convert.ToInt64(dc.Rows[0]["tafsili4"]) == 0)
                        {
                            lastlevel = "tafsili4";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili3"]) == 0)
                        {
                            lastlevel = "tafsili3";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili2"]) == 0)
                        {
                            lastlevel = "tafsili2";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili1"]) == 0)
                        {
                            lastlevel = "tafsili1";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["moeen"]) == 0)
                        {
                            lastlevel = "moeen";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["kol"]) == 0)
                        {
                            lastlevel = "kol";
                        }
                        // The row key comes from the contact's own column at the chosen level, and
                        // firstName guards the update as in the mahiat 1 branch.
                        if (lastlevel == "tafsili4")
                        {
                            MainAction.PublicSelect(
                               "update tafsili4 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili4"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili3")
                        {
                            MainAction.PublicSelect(
                               "update tafsili3 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili3"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili2")
                        {
                            MainAction.PublicSelect(
                               "update tafsili2 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili2"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili1")
                        {
                            MainAction.PublicSelect(
                               "update tafsili1 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili1"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "moeen")
                        {
                            MainAction.PublicSelect(
                               "update moeen set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["moeen"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "kol")
                        {
                            MainAction.PublicSelect(
                               "update kol set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["kol"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                    }
                    if (firstMahiat == 2)
                    {
                        DataTable dc = new DataTable();
                        dc =
                            MainAction.PublicSelect("select * from asnadPardakhtaniDefCodes where fpCode = " +
                                                    PublicVars.fpCode);
                        if (dc.Rows.Count < 1)
                        {
                            return;
                        }
                        // lastlevel resolves exactly as in the asnadDaryaftaniDefCodes branch,
                        // only from this table's values.
                        string lastlevel = string.Empty;
                        if (Convert.ToInt64(dc.Rows[0]["tafsili4"]) == 0)
                        {
                            lastlevel = "tafsili4";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili3"]) == 0)
                        {
                            lastlevel = "tafsili3";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili2"]) == 0)
                        {
                            lastlevel = "tafsili2";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["tafsili1"]) == 0)
                        {
                            lastlevel = "tafsili1";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["moeen"]) == 0)
                        {
                            lastlevel = "moeen";
                        }
                        if (Convert.ToInt64(dc.Rows[0]["kol"]) == 0)
                        {
                            lastlevel = "kol";
                        }
                        if (lastlevel == "tafsili4")
                        {
                            MainAction.PublicSelect(
                               "update tafsili4 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili4"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili3")
                        {
                            MainAction.PublicSelect(
                               "update tafsili3 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili3"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili2")
                        {
                            MainAction.PublicSelect(
                               "update tafsili2 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili2"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "tafsili1")
                        {
                            MainAction.PublicSelect(
                               "update tafsili1 set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["tafsili1"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "moeen")
                        {
                            MainAction.PublicSelect(
                               "update moeen set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["moeen"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                        if (lastlevel == "kol")
                        {
                            MainAction.PublicSelect(
                               "update kol set name = '" +
                               EscapeSqlText((textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim()) +
                               "' where pk = " + dt.Rows[0]["kol"].ToString() + " and name = '" + EscapeSqlText(firstName) +
                               "' and fpCode = " + PublicVars.fpCode);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors from any query or from reading an absent row are shown to the user, and
                // the rename stops at the failing step.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region event handlers

        /// <summary>
        /// Leaves the current status: clears status, re-enables grid1 and hides this button.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            status = string.Empty;
            grid1.Enabled = true;
            buttonX2.Visible = false;
        }
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Yellow marks the search box while it has focus; Leave restores white.
        /// </summary>
        private void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;
        }
        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;
        }
        /// <summary>
        /// Down arrow hands focus from the search box to grid1; Up on grid1's first row hands it
        /// back.
        /// </summary>
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid1.Focus();
            }
        }
        /// <summary>
        /// Reloads grid1 through list1_Refresh on every text change. contactType picks the filter:
        /// "customer" takes types customer, hazineh, daramad and shoraka; "lead" takes type lead;
        /// "shenasaee" takes type shenasaee with relatedcrmContact 0. Any other value leaves the
        /// grid as it was. The joins to factorHeader, factorBody and products can repeat a contact
        /// once per invoice line. Only contacts columns are selected, so distinct folds the repeats
        /// back to one row each.
        /// </summary>
        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The empty test uses untrimmed text, so a box holding only spaces goes to the
                // search branch. There searchText is empty, and every like('%%') test matches any
                // non-null column.
                if (textBox3.Text == string.Empty)
                {
                    // searchQuery is appended right after the fpCode condition and before order
                    // by, so it must be empty or begin with a further condition such as " and
                    // ...".
                    if (contactType == "customer")
                    {
                        list1_Refresh("select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname," +
                                "contacts.hafamily,contacts.honame from contacts left join factorHeader on factorHeader.customerPK = " +
                                "contacts.pk left join factorBody on factorBody.headerCode = factorHeader.pk left join products on " +
                                "products.pk = factorBody.productPK where (contacts.type ='customer' or contacts.type = 'hazineh' or " +
                                "contacts.type = 'daramad' or contacts.type = 'shoraka') and contacts.fpCode = " +
                                PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                    }
                    else if (contactType == "lead")
                    {
                        // The lead query has neither the fpCode filter nor searchQuery, so leads
                        // from every fpCode appear.
                        list1_Refresh(
                  "select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname,contacts.hafamily,contacts.honame " +
                  "from contacts left join factorHeader on factorHeader.customerPK = contacts.pk left join factorBody on factorBody.headerCode = " +
                  "factorHeader.pk left join products on products.pk = factorBody.productPK where (contacts.type ='lead') order by HAFamily,HAName");
                    }
                    else if (contactType == "shenasaee")
                    {
                        list1_Refresh(
                  "select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname,contacts.hafamily,contacts.honame " +
                  "from contacts left join factorHeader on factorHeader.customerPK = contacts.pk left join factorBody on factorBody.headerCode = " +
                  "factorHeader.pk left join products on products.pk = factorBody.productPK where (contacts.type ='shenasaee') and " +
                  "contacts.relatedcrmContact = 0 and contacts.fpCode = " +
                                PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                    }
                }
                else
                {
                    // Escaped once and reused in every like pattern: typing ab'c builds '%ab''c%',
                    // which searches for the literal ab'c.
                    string searchText = EscapeSqlText(textBox3.Text.Trim());
                    if (contactType == "customer")
                    {
                        // A contact matches if the text occurs anywhere in any of ten columns:
                        // haname, haFamily, haNationalCode, hoEqtesadiCode, shenasehMelli,
                        // haMobile, haWorkTel, haHomeTel, honame or rabet.
                        list1_Refresh(
              "select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname,contacts.hafamily,contacts.honame " +
              "from contacts left join factorHeader on factorHeader.customerPK = contacts.pk left join factorBody on factorBody.headerCode = " +
              "factorHeader.pk left join products on products.pk = factorBody.productPK where " +

              "(contacts.haname like('%" + searchText + "%') or contacts.haFamily like('%" + searchText +
              "%') or contacts.haNationalCode like('%" +
              searchText + "%') or contacts.hoEqtesadiCode like('%" + searchText +
              "%') or contacts.shenasehMelli like('%" + searchText + "%') or contacts.haMobile like('%" + searchText +
              "%') or contacts.haWorkTel like('%" + searchText + "%') or contacts.haHomeTel like('%" + searchText +
              "%') or contacts.honame like('%" + searchText + "%') or contacts.rabet like('%" + searchText + "%') ) and " +
              "(contacts.type ='customer' or contacts.type = 'hazineh' or contacts.type = 'daramad' or contacts.type = 'shoraka') and " +
              "contacts.fpCode = " + PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                    }
                    else if (contactType == "lead")
                    {
                        // Same ten columns as the customer search, limited to type lead. As in the
                        // empty-text case, there is no fpCode or searchQuery condition.
                        list1_Refresh(
              "select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname,contacts.hafamily,contacts.honame " +
                  "from contacts left join factorHeader on factorHeader.customerPK = contacts.pk left join factorBody on factorBody.headerCode = " +
                  "factorHeader.pk left join products on products.pk = factorBody.productPK where " +

                  "(contacts.haname like('%" + searchText + "%') or contacts.haFamily like('%" + searchText +
                  "%') or contacts.haNationalCode like('%" +
                  searchText + "%') or contacts.hoEqtesadiCode like('%" + searchText + "%') or shenasehMelli like('%" + searchText +
                  "%') or contacts.haMobile like('%" + searchText + "%') or contacts.haWorkTel like('%" + searchText +
                  "%') or contacts.haHomeTel like('%" + searchText + "%') or contacts.honame like('%" + searchText + "%') or contacts.rabet like('%" + searchText + "%') ) and (contacts.type ='lead') order by HAFamily,HAName");
                    }
                    else if (contactType == "shenasaee")
                    {
                        // Keeps the relatedcrmContact = 0, fpCode and searchQuery conditions of
                        // the empty-text shenasaee query.
                        list1_Refresh(
              "select distinct contacts.code,contacts.pk,contacts.rabet,contacts.variableVar,contacts.haname,contacts.hafamily,contacts.honame " +
              "from contacts left join factorHeader on factorHeader.customerPK = contacts.pk left join factorBody on factorBody.headerCode = " +
              "factorHeader.pk left join products on products.pk = factorBody.productPK where " +

              "(contacts.haname like('%" + searchText + "%') or contacts.haFamily like('%" + searchText +
              "%') or contacts.haNationalCode like('%" +
              searchText + "%') or contacts.hoEqtesadiCode like('%" + searchText + "%') or contacts.shenasehMelli like('%" + searchText +
              "%') or contacts.haMobile like('%" + searchText + "%') or contacts.haWorkTel like('%" + searchText +
              "%') or contacts.haHomeTel like('%" + searchText + "%') or contacts.honame like('%" + searchText + "%') or contacts.rabet like('%" + searchText + "%')) and " +
              "(contacts.type ='shenasaee') and contacts.relatedcrmContact = 0 and contacts.fpCode = " +
                                PublicVars.fpCode + searchQuery + " order by HAFamily,HAName");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Ctrl+K shows the current row's name and pk, Space toggles the tik column, Enter moves
        /// the current cell and focuses comboBoxEx1, and Up on row 0 returns to the search box. The
        /// four tests are separate ifs, but each needs a different key, so one press triggers at
        /// most one.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.K && e.Control)
                {
                    MessageBox.Show(grid1["name", grid1.CurrentCell.RowIndex].Value + Environment.NewLine + "pk : " + grid1
                                                                                  ["pk",
                                                     grid1.CurrentCell.RowIndex].Value);
                }
                if (e.KeyCode == Keys.Space)
                {
                    try
                    {
                        if (grid1.Rows.Count > 0)
                        {
                            // Convert.ToBoolean turns a null cell into false, so a row never
                            // ticked becomes ticked on the first Space.
                            if (!Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value))
                            {
                                grid1["tik", grid1.CurrentCell.RowIndex].Value = true;

                            }
                            else
                            {
                                grid1["tik", grid1.CurrentCell.RowIndex].Value = false;
                            }

                            // After toggling, the cursor steps to column 1 of the next row so
                            // Space can tick rows one after another. On the last row it stays on
                            // that row and moves to column 2. A failure here is ignored, and the
                            // tick stays applied.
                            try
                            {
                                if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                                {
                                    grid1.CurrentCell = grid1[2, grid1.CurrentCell.RowIndex];
                                }
                                else
                                {
                                    grid1.CurrentCell = grid1[1, grid1.CurrentCell.RowIndex + 1];
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show(ex2.Message);
                    }
                }
                if (e.KeyCode == Keys.Return)
                {
                    // On row 0, firstLine is set and the cell goes to the name column of row 0. On
                    // the last row the cell stays where it is. Elsewhere it moves one row up in
                    // the name column. Focus then goes to comboBoxEx1 in every case.
                    if (grid1.CurrentCell.RowIndex == 0)
                    {
                        firstLine = true;
                        grid1.CurrentCell = grid1["name", 0];
                    }
                    else if (grid1.CurrentCell.RowIndex == (grid1.Rows.Count - 1))
                    {

                    }
                    else
                    {
                        grid1.CurrentCell = grid1["name", grid1.CurrentCell.RowIndex - 1];
                    }
                    comboBoxEx1.Focus();
                }
                // Up leaves the grid only from row 0; on other rows the grid's own arrow handling
                // moves the selection.
                if (e.KeyCode == Keys.Up)
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (grid1.CurrentCell.RowIndex == 0)
                        {
                            textBox3.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Tells whether a contact's ledger code has no shBody rows. It returns false when no
        /// contacts row has this PK. It returns true without a second query when kol or moeen is
        /// "0". Otherwise it searches shBody in the current fpCode for rows matching all six code
        /// columns exactly, and true means none was found. Example: codes 1,2,3,0,0,0 match only
        /// shBody rows whose tafsili2 to tafsili4 are also 0.
        /// </summary>
        public static bool CheckHesabdari(long contactPK)
        {
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect(
                    "select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where PK = " + contactPK);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["kol"].ToString() != "0" && dt.Rows[0]["moeen"].ToString() != "0")
                {
                    DataTable dt2 = new DataTable();
                    dt2 =
                        MainAction.PublicSelect("select pk from shBody where kol = " + dt.Rows[0]["kol"] + " and moeen = " +
                                         dt.Rows[0]["moeen"] + " and tafsili1 = " + dt.Rows[0]["tafsili1"] + " and tafsili2 = " +
                                         dt.Rows[0]["tafsili2"] + " and tafsili3 = " + dt.Rows[0]["tafsili3"] + " and tafsili4 = " +
                                         dt.Rows[0]["tafsili4"] + " and fpCode = " + PublicVars.fpCode);
                    if (dt2.Rows.Count < 1)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when no invoice header in the current fpCode has this PK as customerPK; false as
        /// soon as one exists.
        /// </summary>
        public static bool CheckFactor(long PK)
        {
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect("select customerPK from factorHeader where customerPK = " + PK + " and fpCode = " +
                         PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same test against carreception: true means the customer has no car reception row in the
        /// current fpCode.
        /// </summary>
        public static bool CheckCarReception(long customerPK)
        {
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect("select customerPK from carreception where customerPK = " + customerPK + " and fpCode = " +
                                        PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs grid1_Select after every key release, so it sees the current cell after KeyDown has
        /// moved it.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            grid1_Select();
        }
        #endregion
    }
}
