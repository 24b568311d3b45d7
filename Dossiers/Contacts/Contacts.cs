/*
 * Saves the contact form to the database, either as a new contacts row or as an update of the
 * contact selected in grid11. The form field status picks the path. Before either path runs, the
 * click handler applies a row limit, fills defaults, checks required fields, applies the optional
 * code-uniqueness rules from settingAshkhasNoUser and warns about duplicate names. The new path
 * creates or reuses six accounting ids, inserts the contact, then links the accounts, jobs,
 * follow-up users, pictures and detail grids to the new pk. The edit path updates the row with
 * concatenated SQL, renames linked accounts and rebuilds the same child rows; it relies on
 * contactPK, oldName and the old account ids already being set on the form. SqlText quotes every
 * text value placed in that SQL.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Public;
using Excel = Microsoft.Office.Interop.Excel;
using DevComponents.DotNetBar;
using Telerik.WinControls;
using System.Data.SqlClient;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using System.Xml.Schema;

namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {

        /// <summary>
        /// Saves the contact form. The variable status decides the path: "new" inserts a contact
        /// row and its detail rows, and "edit" overwrites the contact row and rebuilds its detail
        /// rows. Every check that fails shows a message and returns before anything is written. Any
        /// exception is caught at the end and only its message is shown.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // _msg is used only for the threaded shbody update near the end of the edit path.
            // Every other database call in this handler goes through static MainAction methods, so
            // this instance holds no state that the other steps share.
            DBManagement.MainAction _msg = new DBManagement.MainAction();
            // _method is needed only to turn validation results into one message through
            // CreateFieldsValidityMessage. The other Class1 helpers, such as GridHasTik, maxNumber
            // and HasAccessIUD, are called on the type itself.
            Class1 _method = new Class1();
            // r is the success flag for the final block. It becomes true only after a granted
            // access right and a passed validation. It stays false when access is denied or when
            // status is neither "new" nor "edit", and in those cases no success message or grid
            // refresh follows.
            bool r = false;
            try
            {
                // Without the lock flag, saving is refused once the current fpCode already has 16
                // or more contacts. A count of 15 still allows one more save. This check runs
                // before any validation, so the limit dialog appears even for an incomplete form.
                if (!PublicVars.hasLock)
                {
                    // The empty table made here is replaced at once by the table that PublicSelect
                    // returns.
                    DataTable dtV = new DataTable();
                    // count() always returns one row, so the empty-result branch below does
                    // nothing in practice.
                    dtV = DBManagement.MainAction.PublicSelect("select count(pk) as co from Contacts where fpCode = " + PublicVars.fpCode);
                    if (dtV.Rows.Count < 1)
                    {

                    }
                    else
                    {
                        // co is the alias that the query gives to count(pk). Convert.ToInt64 reads
                        // it whatever integer type the database provider returns, so the
                        // comparison with 16 does not depend on the boxed type.
                        if (Convert.ToInt64(dtV.Rows[0]["co"]) >= 16)
                        {
                            // ExamVersion is shown modally, so the handler waits until the user
                            // closes it and then returns without writing anything.
                            ExamVersion f = new ExamVersion();
                            f.ShowDialog();
                            // Returning here also skips every default that would be filled below,
                            // so the form keeps exactly what the user typed.
                            return;
                        }
                    }
                }
                

                
                // An empty first amount box is set to "0" because its value is later converted to
                // double for avaleDorePrice. A blank value there would throw into the outer
                // handler.
                if(nTextBox1.Text == string.Empty)
                    nTextBox1.Text = "0";

                // The second amount box gets the same default because it feeds saqfForoosh in both
                // the insert and the update.
                if (nTextBox2.Text == string.Empty)
                    nTextBox2.Text = "0";

                // These ten group codes each tie together the detail rows of one grid. They start
                // at 0 and receive a value only inside the insert loop of a grid that has rows, in
                // either path.
                long educationPK = 0;
                long pajhooheshPK = 0;
                long amoozeshPK = 0;
                long savabeqPK = 0;
                long childPK = 0;
                long zamenPK = 0;
                long unitsPK = 0;
                long tolidiPK = 0;
                long namayandegiPK = 0;
                long projectPK = 0;
                
                // Both combos are read later with SelectedItem.ToString(), which throws when
                // nothing is selected. Forcing index 0 prevents that.
                if (comboBoxEx6.SelectedIndex == -1)
                    comboBoxEx6.SelectedIndex = 0;
                // comboBoxEx7 feeds HAGovahinamehType in both paths, in the same way that
                // comboBoxEx6 feeds HABimehType. Forcing index 0 only helps when the combo has at
                // least one item.
                if (comboBoxEx7.SelectedIndex == -1)
                    comboBoxEx7.SelectedIndex = 0;

                

                // The stored value is shifted by one from the combo index: no selection gives "0",
                // index 0 gives "1", and index 1 gives "2". Any other index leaves hahotype empty.
                string hahotype = string.Empty;
                // hahotype is stored as contacts_avaleDoreMahiat in the insert path.
                if (comboBoxEx5.SelectedIndex == -1)
                    hahotype = "0";
                else
                {
                    if (comboBoxEx5.SelectedIndex == 0)
                        hahotype = "1";
                    if (comboBoxEx5.SelectedIndex == 1)
                        hahotype = "2";
                }

                // The hahoType value is read from Items[SelectedIndex].Tag. An index of -1 would
                // throw, so the first item is used by default.
                if (radDropDownList1.SelectedIndex == -1)
                    radDropDownList1.SelectedIndex = 0;

                // When no user is ticked in grid2, the current user is ticked. Every new or edited
                // contact therefore gets at least the saving user in customersMotalebat, provided
                // that user is listed.
                if (Class1.GridHasTik(grid2, "tik2") == true)
                {
                    
                }
                else
                {
                    // The loop covers every row of grid2, so a user pk listed more than once gets
                    // each of its rows ticked.
                    for (int t = 0; t < grid2.Rows.Count; t++)
                    {
                        // A null pk2 cell would throw here, and the exception is only caught by
                        // the outer handler.
                        if(grid2["pk2",t].Value.ToString() == PublicVars.userPK.ToString())
                            grid2["tik2", t].Value = true;
                    }
                }

                // The ashnaee value comes from the selected item's Tag, and 0 means none selected.
                long ashnaeePK = 0;
                

                // A selected item whose Tag cannot be converted to long makes Convert.ToInt64
                // throw. The outer handler then shows only the exception text, and nothing has
                // been written yet at this point.
                if (radDropDownList2.SelectedIndex == -1)
                    ashnaeePK = 0;
                else
                    ashnaeePK = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);

                // Moving the current cell commits any pending checkbox edit in grid2 before tik2
                // is read. This throws when grid2 has no rows.
                grid2.CurrentCell = grid2["name2", 0];

                // The name is required only as a whole: any one of the personal first name, family
                // name or company name is enough.
                if (TXTHAName.Text == string.Empty && TXTHAFamily.Text == string.Empty && TXTHOName.Text == string.Empty)
                {
                    // Focus goes to the first-name box, the first of the three name fields, so
                    // that the user can type a name and press save again.
                    MessageBox.Show("کاربر گرامی ،لطفا نام شخص حقیقی یا حقوقی را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    TXTHAName.Focus();
                    return;
                }
                // contacts_Group1PK is later read as combo2PK[comboBoxEx2.SelectedIndex]. An index
                // of -1 would throw there, so this check stops the save first with a message
                // instead.
                if (comboBoxEx2.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی ،لطفا گروه 1 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    comboBoxEx2.Focus();
                    return;
                }
                // The same reasoning applies to comboBoxEx4, whose index is used to read combo4PK
                // for contacts_Group2PK.
                if (comboBoxEx4.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی ،لطفا گروه 2 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    comboBoxEx4.Focus();
                    return;
                }
                // comboBoxEx1's index sets the contact type. With no selection, the insert would
                // keep the type from Reset and the edit would fall back to "customer", so this
                // check requires an explicit choice for both paths.
                if (comboBoxEx1.SelectedIndex == -1)
                {
                    MessageBox.Show("کاربر گرامی ،لطفا نوع شخص را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    comboBoxEx1.Focus();
                    return;
                }

                // comboBoxEx8 is indexed into combo8PK later, so index 0 is forced whenever items
                // exist. With no items the index stays -1, and combo8PK[-1] below would throw.
                if (comboBoxEx8.Items.Count > 0)
                {
                    if (comboBoxEx8.SelectedIndex == -1)
                        comboBoxEx8.SelectedIndex = 0;
                }

                // The settings row for this fpCode turns on optional rules. When no row exists,
                // none of the three checks below runs.
                DataTable dtsettingAshkhas = new DataTable();
                // select * reads the whole settings row. Only the first row's melliEqtesadiCode,
                // nationalCodeTekrari and eqtesadiCodeTekrari are used, and each must hold the
                // text "1" to turn its rule on. Any other value, including an empty one, leaves
                // the rule off.
                dtsettingAshkhas = DBManagement.MainAction.PublicSelect("select * from settingAshkhasNoUser where fpCode = " + PublicVars.fpCode);
                if (dtsettingAshkhas.Rows.Count > 0)
                {
                    // A value of "1" requires either a national code or an economic code. Focus
                    // goes to the national code when a personal name was typed, and to the
                    // economic code otherwise.
                    if (dtsettingAshkhas.Rows[0]["melliEqtesadiCode"].ToString() == "1")
                    {
                        // Both codes are compared with string.Empty without trimming first, so a
                        // box that holds only spaces counts as filled for this rule.
                        if (TXTHANationalCode.Text == string.Empty && TXTHOEqtesadiCode.Text == string.Empty)
                        {
                            MessageBox.Show("کد ملی یا کد اقتصادی باید وارد شوند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            if (TXTHAName.Text != string.Empty)
                                TXTHANationalCode.Focus();
                            else
                                TXTHOEqtesadiCode.Focus();
                            // This return comes before the uniqueness lookups, so a missing code
                            // never causes a database query.
                            return;
                        }
                    }
                }

                if (dtsettingAshkhas.Rows.Count > 0)
                {
                    // A value of "1" makes the national code unique within the fpCode. A match is
                    // allowed only when it is the same record as the row selected in grid11, which
                    // is how the edit path saves its own unchanged code.
                    if (dtsettingAshkhas.Rows[0]["nationalCodeTekrari"].ToString() == "1")
                    {
                        // An empty national code skips the lookup, so any number of contacts may
                        // have an empty national code even when the rule is on.
                        if (TXTHANationalCode.Text != string.Empty)
                        {
                            // The lookup uses the trimmed national code, quoted through SqlText,
                            // and is limited to the current fpCode. It returns the pk of every
                            // contact that already holds that code.
                            DataTable dtckk = new DataTable();
                            // Only the first matching pk is compared. If older data already holds
                            // duplicates, an edit can be blocked even for its own record.
                            dtckk = DBManagement.MainAction.PublicSelect("select pk from contacts where hanationalCode = '" + SqlText(TXTHANationalCode.Text.Trim()) + "' and fpCode = " + PublicVars.fpCode);
                            // The exemption reads pk11 of grid11's current row. In the edit path,
                            // grid11 must therefore have a current cell, or the lookup throws into
                            // the outer handler.
                            if (dtckk.Rows.Count > 0)
                            {
                                // An edit of the record that holds the code passes; a new contact
                                // never does.
                                if(status == "edit" && grid11["pk11",grid11.CurrentCell.RowIndex].Value.ToString() == dtckk.Rows[0]["pk"].ToString())
                                {

                                }
                                else
                                { 
                                    // The save stops here with nothing written. The user has to
                                    // change the national code, or edit the record that already
                                    // holds it.
                                    MessageBox.Show("کد ملی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }
                            }
                        }
                    }
                }

                if (dtsettingAshkhas.Rows.Count > 0)
                {
                    // This is the same uniqueness rule for the economic code, with the same
                    // exemption for an edit of the record itself.
                    if (dtsettingAshkhas.Rows[0]["eqtesadiCodeTekrari"].ToString() == "1")
                    {
                        // An empty economic code skips the lookup, so blank economic codes are
                        // never treated as duplicates.
                        if (TXTHOEqtesadiCode.Text != string.Empty)
                        {
                            DataTable dtckk = new DataTable();
                            // The trimmed economic code goes through SqlText, so a code that
                            // contains a single quote still ends up inside one SQL literal.
                            dtckk = DBManagement.MainAction.PublicSelect("select pk from contacts where hoeqtesadiCode = '" + SqlText(TXTHOEqtesadiCode.Text.Trim()) + "' and fpCode = " + PublicVars.fpCode);
                            if (dtckk.Rows.Count > 0)
                            {
                                if (status == "edit" && grid11["pk11", grid11.CurrentCell.RowIndex].Value.ToString() == dtckk.Rows[0]["pk"].ToString())
                                {

                                }
                                else
                                { 
                                    // As with the national code, returning here leaves the
                                    // database untouched.
                                    MessageBox.Show("کد اقتصادی که وارد کرده اید تکراری است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }
                            }
                        }
                    }
                }
                
                // A name duplicate is only a warning. Answering Yes continues the save and
                // answering No cancels it. The match needs all three name parts to be equal, so
                // the empty parts count too.
                if(status == "new")
                { 
                
                    DataTable dtCheckDuplicate = new DataTable();
                    // Only the number of returned rows matters. The selected name columns are
                    // never read, so the query serves purely as an existence test within the
                    // current fpCode.
                    dtCheckDuplicate = DBManagement.MainAction.PublicSelect("select haname,hafamily,honame from contacts where fpCode = " + PublicVars.fpCode + " and (HAName = '" + SqlText(TXTHAName.Text.Trim()) + "' and HAfamily = '" + SqlText(TXTHAFamily.Text.Trim()) + "' and HoName = '" + SqlText(TXTHOName.Text.Trim()) + "')");
                    if (dtCheckDuplicate.Rows.Count < 1)
                    {

                    }
                    else
                    {
                        // Button1, which is Yes, is the default button, so pressing Enter
                        // continues the save despite the duplicate name.
                        if (MessageBox.Show("این نام قبلا ثبت شده است ، آیا می خواهید ادامه دهید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                        { 

                        }
                        else
                            return;
                    }
                }

                // The edit path excludes the selected record itself by pk, so saving without
                // changing the name does not trigger the warning.
                if (status == "edit")
                {

                    DataTable dtCheckDuplicate = new DataTable();
                    // The pk of grid11's current row is concatenated without quotes, so its cell
                    // must hold a number for the query to run.
                    dtCheckDuplicate = DBManagement.MainAction.PublicSelect("select haname,hafamily,honame from contacts where fpCode = " + PublicVars.fpCode + " and (HAName = '" + SqlText(TXTHAName.Text.Trim()) + "' and HAfamily = '" + SqlText(TXTHAFamily.Text.Trim()) + "' and HoName = '" + SqlText(TXTHOName.Text.Trim()) + "') and pk <> " + grid11["pk11", grid11.CurrentCell.RowIndex].Value + "");
                    if (dtCheckDuplicate.Rows.Count < 1)
                    {

                    }
                    else
                    {
                        // This is the same Yes-default dialog as in the new path. Answering No
                        // returns before the access check and before any write.
                        if (MessageBox.Show("این نام قبلا ثبت شده است ، آیا می خواهید ادامه دهید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                        {

                        }
                        else
                            return;
                    }
                }

                // The "new" path runs only when access right contactssimple1new is granted.
                // Otherwise it shows a denial message, and r stays false, so no success handling
                // happens.
                if (status == "new")
                {
                    // The access right is checked only after all validation. A user without the
                    // right therefore still goes through every check and the duplicate prompt
                    // before the denial message appears.
                    if (Class1.HasAccessIUD("contactssimple1new") == true )
                    {
                        // shouldBe true means CreateMaliCodes3 builds the six account ids. False
                        // means an existing account was picked, and the ids are read from the Tags
                        // as they are.
                        bool shouldBe = true;
                        // tp names the deepest accounting level that is filled in. The branches
                        // below compare it against each level's name, from "kol" to "tafsili4".
                        string tp = Class1.GetMaliCodesLastLevel(Convert.ToInt64(kolTextBox.Text), Convert.ToInt64(moeenTextBox.Text), Convert.ToInt64(tafsili1TextBox.Text), Convert.ToInt64(tafsili2TextBox.Text), Convert.ToInt64(tafsili3TextBox.Text), Convert.ToInt64(tafsili4TextBox.Text));

                        // A green text colour on the deepest level's box means an existing account
                        // was picked. In that case no new account is created, and the Tag values
                        // are used as they are.
                        if (tp == "kol")
                        {
                            // Only the box of the deepest level tp is tested. A green parent level
                            // over a deepest level that is not green still leads to
                            // CreateMaliCodes3.
                            if (kolTextBox.ForeColor == Color.Green)
                                shouldBe = false;

                        }
                        if (tp == "moeen")
                        {
                            if (moeenTextBox.ForeColor == Color.Green)
                                shouldBe = false;
                        }
                        if (tp == "tafsili1")
                        {
                            if (tafsili1TextBox.ForeColor == Color.Green)
                                shouldBe = false;
                        }
                        if (tp == "tafsili2")
                        {
                            if (tafsili2TextBox.ForeColor == Color.Green)
                                shouldBe = false;
                        }
                        if (tp == "tafsili3")
                        {
                            if (tafsili3TextBox.ForeColor == Color.Green)
                                shouldBe = false;
                        }
                        // When tp matches none of the six names, no branch clears shouldBe, so
                        // account creation is still attempted.
                        if (tp == "tafsili4")
                        {
                            if (tafsili4TextBox.ForeColor == Color.Green)
                                shouldBe = false;
                        }
                        // maliCodes starts as six zeros, and both branches below replace it. Slots
                        // 0 to 5 feed contacts_Kol through contacts_Tafsili4 and also choose which
                        // account row gets its sourcePK set.
                        long[] maliCodes = new long[6];
                        if (shouldBe)
                        {
                            // An empty Tag is replaced with 0 so that Convert.ToInt64 can read
                            // every level. The check compares by reference with string.Empty.
                            if (kolTextBox.Tag == string.Empty)
                                kolTextBox.Tag = 0;
                            if (moeenTextBox.Tag == string.Empty)
                                moeenTextBox.Tag = 0;
                            if (tafsili1TextBox.Tag == string.Empty)
                                tafsili1TextBox.Tag = 0;
                            if (tafsili2TextBox.Tag == string.Empty)
                                tafsili2TextBox.Tag = 0;
                            if (tafsili3TextBox.Tag == string.Empty)
                                tafsili3TextBox.Tag = 0;
                            if (tafsili4TextBox.Tag == string.Empty)
                                tafsili4TextBox.Tag = 0;
                            // w is the number typed in the deepest level's box. It is passed to
                            // CreateMaliCodes3 together with the parent Tags. When tp matches no
                            // branch, w stays 0.
                            long w = 0;
                            if (tp == "kol")
                            {
                                // Convert.ToInt64 throws on non-numeric text. The same six texts
                                // were already converted when tp was computed, so a bad value
                                // fails there first, before any write.
                                w = Convert.ToInt64(kolTextBox.Text);
                            }
                            if (tp == "moeen")
                            {
                                w = Convert.ToInt64(moeenTextBox.Text);
                            }
                            if (tp == "tafsili1")
                            {
                                w = Convert.ToInt64(tafsili1TextBox.Text);
                            }
                            if (tp == "tafsili2")
                            {
                                w = Convert.ToInt64(tafsili2TextBox.Text);
                            }
                            if (tp == "tafsili3")
                            {
                                w = Convert.ToInt64(tafsili3TextBox.Text);
                            }
                            if (tp == "tafsili4")
                            {
                                w = Convert.ToInt64(tafsili4TextBox.Text);
                            }
                            // zcode is the maxNumber result for the pk column of contacts in this
                            // fpCode. It is passed to CreateMaliCodes3 together with the table
                            // name "contacts".
                            long zcode = Class1.maxNumber("pk", "contacts", PublicVars.fpCode);
                            // The account is named after the contact's full name, which is first
                            // name, family name and company name joined by spaces and then
                            // trimmed. For example "Ali", "Rezaei" and "" give "Ali Rezaei".
                            maliCodes = Class1.CreateMaliCodes3(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag), w, (TXTHAName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim(), "contacts", zcode, PublicVars.fpCode);
                        }
                        else
                        {
                            // Here the account already exists, so the six ids come straight from
                            // the Tags in the order kol, moeen, tafsili1 to tafsili4. This is the
                            // same order as maliCodes[0] to maliCodes[5] below.
                            maliCodes = new long[6];
                            maliCodes[0] = Convert.ToInt64(kolTextBox.Tag);
                            maliCodes[1] = Convert.ToInt64(moeenTextBox.Tag);
                            maliCodes[2] = Convert.ToInt64(tafsili1TextBox.Tag);
                            maliCodes[3] = Convert.ToInt64(tafsili2TextBox.Tag);
                            maliCodes[4] = Convert.ToInt64(tafsili3TextBox.Tag);
                            maliCodes[5] = Convert.ToInt64(tafsili4TextBox.Tag);
                        }

                        // The public code counter is advanced before SavePublicCode is used for
                        // the insert below.
                        publicCode1.setNewNumber();

                        // The history entry is written before the validity check, so a creation is
                        // logged even when validation rejects the insert.
                        DBManagement.MainDB.UsersHistory.Reset();
                        // The history row is built on the shared UsersHistory object: Reset clears
                        // it, and date, time, user and fpCode are set before Insert.
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                        // The description is a fixed prefix, then " | ", then the trimmed full
                        // name. With the names "Ali", "Rezaei" and "", the text after the
                        // separator is "Ali Rezaei".
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد اشخاص | " + (TXTHAName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim();
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                        // The insert uses PublicVars.publicConString, the same connection string
                        // that every record insert in this handler uses.
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);


                        // Reset clears the shared Contacts object so that no value from an earlier
                        // save carries into this insert. Any field not assigned below keeps the
                        // value that Reset gives it.
                        DBManagement.MainDB.Contacts.Reset();
                        // The public code is built from six fields joined by "%": first name,
                        // family name, company name, national code, economic code and the
                        // shenasehMelli text.
                        DBManagement.MainDB.Contacts.contacts_publicCode = publicCode1.SavePublicCode(TXTHAName.Text.Trim() + "%" + TXTHAFamily.Text.Trim() + "%" + TXTHOName.Text.Trim() + "%" + TXTHANationalCode.Text.Trim() + "%" + TXTHOEqtesadiCode.Text.Trim() + "%" + txtShenasehMelli.Text.Trim(), "contacts");
                        // The code column takes the maxNumber result for this fpCode as it is,
                        // while the detail group codes further down add 1 to theirs.
                        DBManagement.MainDB.Contacts.contacts_Code = Public.Class1.maxNumber("code", "contacts", PublicVars.fpCode);
                        // createDate is a single string that joins the current date and time with
                        // one space.
                        DBManagement.MainDB.Contacts.contacts_createDate = Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime();
                        DBManagement.MainDB.Contacts.contacts_FPCode = PublicVars.fpCode;
                        DBManagement.MainDB.Contacts.contacts_shenasehMelli = txtShenasehMelli.Text.Trim();
                        // combo2PK and combo4PK are parallel to the combo items, and both combos
                        // were checked for a selection above.
                        DBManagement.MainDB.Contacts.contacts_Group1PK = combo2PK[comboBoxEx2.SelectedIndex];
                        DBManagement.MainDB.Contacts.contacts_Group2PK = combo4PK[comboBoxEx4.SelectedIndex];


                        // These detail codes are still 0 at this point. The detail rows further
                        // down get new codes, but those codes are never written back to the
                        // contact row.
                        DBManagement.MainDB.Contacts.contacts_HAAmoozeshiCode = amoozeshPK;
                        DBManagement.MainDB.Contacts.contacts_HABimehNo = TXTHAOtherBimehNo.Text.Trim();
                        // comboBoxEx6 was forced to index 0 near the top, so SelectedItem is set
                        // here unless the combo has no items at all.
                        DBManagement.MainDB.Contacts.contacts_HABimehType = comboBoxEx6.SelectedItem.ToString();
                        DBManagement.MainDB.Contacts.contacts_HABirthDate = TXTHABirthDate.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HABirthPlace = TXTHABirthPlace.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAChildCode = childPK;
                        DBManagement.MainDB.Contacts.contacts_HADescription = TXTHAOtherDescription.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAEducationCode = educationPK;
                        DBManagement.MainDB.Contacts.contacts_HAEmail = TXTHAEmail.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAFamily = TXTHAFamily.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAFatherName = TXTHAFatherName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAFax = TXTHAFax.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAGender = TXTHAGender.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAGovahinamehMotor = TXTHAOtherGovahinamehMotor.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAGovahinamehNo = TXTHAOtherGovahinamehNo.Text.Trim();
                        // comboBoxEx7 relies on the same earlier default as comboBoxEx6.
                        DBManagement.MainDB.Contacts.contacts_HAGovahinamehType = comboBoxEx7.SelectedItem.ToString();
                        DBManagement.MainDB.Contacts.contacts_HAGozarnameh = TXTHAOtherGozarnameh.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarBirthDate = TXTHAHamsarBirthDate.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarBirthPlace = TXTHAHamsarBirthPlace.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarEducation = TXTHAHamsarEducation.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarFamily = TXTHAHamsarFamily.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarFatherName = TXTHAHamsarFatherName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarMostar = TXTHAHamsarMostar.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarName = TXTHAHamsarName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarNationalCode = TXTHAHamsarNAtionalCode.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarReshteh = TXTHAHamsarReshteh.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHamsarSHSH = TXTHAHamsarSHSH.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHomeAddress = TXTHAHomeAddress.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHomePostalCode = TXTHAHomePostalCode.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAHomeTel = TXTHAHomeTel.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAMoarefName = TXTHAMoarefName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAMoarefTel = TXTHAMoarefTel.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAMobile = TXTHAMobile.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAMostar = TXTHAMostar.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAName = TXTHAName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HANationalCode = TXTHANationalCode.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAPajhooheshCode = pajhooheshPK;
                        DBManagement.MainDB.Contacts.contacts_HASavabeqKariCode = savabeqPK;
                        DBManagement.MainDB.Contacts.contacts_HASHSH = TXTHASHSH.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HASHSHSeri = TXTHASHSHSeri.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAUrl = TXTHAURL.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWebLog = TXTHAWebLog.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkAddress = TXTHAWorkAddress.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkBakhsh = TXTHAWorkBakhsh.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkDakheli = TXTHAWorkDakheli.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkDescription = TXTHAWorkDescription.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkFax = TXTHAWorkFax.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkManagerName = TXTHAWorkManager.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkName = TXTHAWorkName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkPostalCode = TXTHAWorkPostalCode.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkSemat = TXTHAWorkSemat.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkTel = TXTHAWorkTel.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAWorkType = TXTHAWorkType.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HAZamenCode = zamenPK;
                        DBManagement.MainDB.Contacts.contacts_HOEqtesadiCode = TXTHOEqtesadiCode.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryAddress = TXTHOFactoryAddress.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryEmail = TXTHOFactoryEmail.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryFax = TXTHOFactoryFax.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryManagerName = TXTHOFactoryMAnagerName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryTel = TXTHOFactoryTel.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOFactoryURL = TXTHOFactoryURL.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOIso = TXTHOISO.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOMainOfficeAddress = TXTHOMainOfficeAddress.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOMainOfficeEmail = TXTHOEmail.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOMainOfficeeTel = TXTHOTel.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOMainOfficeFax = TXTHOFax.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOMainOfficeURL = TXTHOURL.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOManagerName = TXTHOManagerName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HONamayandegiCode = namayandegiPK;
                        DBManagement.MainDB.Contacts.contacts_HOName = TXTHOName.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOProjectCode = projectPK;
                        DBManagement.MainDB.Contacts.contacts_HORotbeh = TXTHORotbeh.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_HOTolidiCode = tolidiPK;
                        DBManagement.MainDB.Contacts.contacts_HOUnitsCode = unitsPK;
                        DBManagement.MainDB.Contacts.contacts_description = richTextBox1.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_saqfForoosh = Convert.ToDouble(nTextBox2.SimpleText);
                        DBManagement.MainDB.Contacts.contacts_HOWorkType = TXTHOWorkType.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_avaleDoreMahiat = hahotype;
                        DBManagement.MainDB.Contacts.contacts_avaleDorePrice = Convert.ToDouble(nTextBox1.SimpleText);

                        // comboBoxEx8 was forced to index 0 when it has items. The pk from
                        // combo8PK and the display text of the same item are stored together, so
                        // the two fields always describe one entry.
                        DBManagement.MainDB.Contacts.contacts_vipPK = combo8PK[comboBoxEx8.SelectedIndex];
                        DBManagement.MainDB.Contacts.contacts_vipText = comboBoxEx8.SelectedItem.ToString();
                        DBManagement.MainDB.Contacts.contacts_customerCode = textBox2.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_ashnaeePK = ashnaeePK;
                        DBManagement.MainDB.Contacts.contacts_rabet = textBox4.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_pishNoHome = pishNoHomeTxt.Text.Trim();
                        DBManagement.MainDB.Contacts.contacts_pishNoWork = pishNoWorkTxt.Text.Trim();
                        // radDropDownList1 was forced to index 0 earlier, so the Tag of a real
                        // item is read here. A null Tag would throw on ToString.
                        DBManagement.MainDB.Contacts.contacts_hahoType = radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag.ToString();
                        DBManagement.MainDB.Contacts.contacts_Kol = maliCodes[0];
                        DBManagement.MainDB.Contacts.contacts_Moeen = maliCodes[1];
                        DBManagement.MainDB.Contacts.contacts_Tafsili1 = maliCodes[2];
                        DBManagement.MainDB.Contacts.contacts_Tafsili2 = maliCodes[3];
                        DBManagement.MainDB.Contacts.contacts_Tafsili3 = maliCodes[4];
                        DBManagement.MainDB.Contacts.contacts_Tafsili4 = maliCodes[5];
                        DBManagement.MainDB.Contacts.contacts_telegramID = telegramTxt.Text.Trim();
                        // Country, province and city are optional. When nothing is selected, the
                        // property keeps the value left by Reset.
                        if (countryCBO.SelectedIndex != -1)
                            DBManagement.MainDB.Contacts.contacts_countryPK = countryCBOPK[countryCBO.SelectedIndex];
                        // Each location pk list is indexed by the combo's position, so
                        // countryCBOPK, ostanCBOPK and cityCBOPK must stay parallel to the items
                        // of their combos.
                        if (ostanCBO.SelectedIndex != -1)
                            DBManagement.MainDB.Contacts.contacts_ostanPK = ostanCBOPK[ostanCBO.SelectedIndex];
                        if (cityCBO.SelectedIndex != -1)
                            DBManagement.MainDB.Contacts.contacts_cityPK = cityCBOPK[cityCBO.SelectedIndex];
                        // createUserPK records the user who saves, the same user written to the
                        // history row above.
                        DBManagement.MainDB.Contacts.contacts_createUserPK = PublicVars.userPK;

                        // The combo position maps to a stored type: 0 is customer, 1 is hazineh, 2
                        // is daramad, 3 is shoraka. An unlisted index leaves the value from Reset.
                        if (comboBoxEx1.SelectedIndex == 0)
                            DBManagement.MainDB.Contacts.contacts_type = "customer";
                        if (comboBoxEx1.SelectedIndex == 1)
                            DBManagement.MainDB.Contacts.contacts_type = "hazineh";
                        if (comboBoxEx1.SelectedIndex == 2)
                            DBManagement.MainDB.Contacts.contacts_type = "daramad";
                        if (comboBoxEx1.SelectedIndex == 3)
                            DBManagement.MainDB.Contacts.contacts_type = "shoraka";

                        // CheckDataValidity returns the messages for invalid fields, and an empty
                        // list means the row may be inserted. A failed validation shows the
                        // messages and returns before the steps after this block.
                        List<string> fieldsValResult = new List<string>();
                        // CheckDataValidity works on the values already assigned to the shared
                        // Contacts object, so every field must be set before this call for it to
                        // be checked.
                        fieldsValResult = DBManagement.MainDB.Contacts.CheckDataValidity("contacts");
                        if (fieldsValResult.Count == 0)
                        {

                            // The value that Insert returns becomes contactPK, the form field that
                            // every later step of the new path uses as the parent key.
                            contactPK = DBManagement.MainDB.Contacts.Insert(PublicVars.publicConString);
                            // r turns true only after the insert call has returned without an
                            // exception.
                            r = true;

                        }
                        else
                        {
                            r = false;
                            // CreateFieldsValidityMessage joins the list into one message text. It
                            // is shown right-aligned with a warning icon.
                            MessageBox.Show(_method.CreateFieldsValidityMessage(fieldsValResult), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
                            return;
                        }

                        // The new accounting row is linked back to this contact through sourcePK.
                        // Only the table of the deepest level tp is updated.
                        if (tp == "kol")
                        {
                            // The filter uses maliCodes[0], so the link is set on the kol account
                            // that was created or reused above, within the current fpCode.
                            DBManagement.MainAction.PublicIUD("update kol set sourcePK = " + contactPK + " where pk = " + maliCodes[0] + " and fpCode = " + PublicVars.fpCode);
                        }
                        if (tp == "moeen")
                        {
                            DBManagement.MainAction.PublicIUD("update moeen set sourcePK = " + contactPK + " where pk = " + maliCodes[1] + " and fpCode = " + PublicVars.fpCode);
                        }
                        if (tp == "tafsili1")
                        {
                            DBManagement.MainAction.PublicIUD("update tafsili1 set sourcePK = " + contactPK + " where pk = " + maliCodes[2] + " and fpCode = " + PublicVars.fpCode);
                        }
                        if (tp == "tafsili2")
                        {
                            DBManagement.MainAction.PublicIUD("update tafsili2 set sourcePK = " + contactPK + " where pk = " + maliCodes[3] + " and fpCode = " + PublicVars.fpCode);
                        }
                        if (tp == "tafsili3")
                        {
                            DBManagement.MainAction.PublicIUD("update tafsili3 set sourcePK = " + contactPK + " where pk = " + maliCodes[4] + " and fpCode = " + PublicVars.fpCode);
                        }
                        if (tp == "tafsili4")
                        {
                            // At most one of these six updates runs. A tp outside the six names
                            // links no account to the contact.
                            DBManagement.MainAction.PublicIUD("update tafsili4 set sourcePK = " + contactPK + " where pk = " + maliCodes[5] + " and fpCode = " + PublicVars.fpCode);
                        }




                        //Insert Contact to job

                        for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
                        {
                            // Each checked item adds one ContactsToJob row, and its jobPK comes
                            // from the item's Tag. Unchecked items add nothing.
                            if (Convert.ToBoolean(radCheckedDropDownList1.Items[i].Checked) == true)
                            {
                                // A new ContactsToJob object is made for every row, unlike the
                                // shared objects reached through MainDB for the other tables.
                                // Reset clears it before its fields are set.
                                DBManagement.MainDB.ContactsToJob o1 = new DBManagement.MainDB.ContactsToJob();
                                o1.Reset();
                                o1.ContactsToJob_contactPK = contactPK;
                                o1.ContactsToJob_fpCode = PublicVars.fpCode;
                                o1.ContactsToJob_jobPK = Convert.ToInt64(radCheckedDropDownList1.Items[i].Tag);
                                o1.Insert(PublicVars.publicConString);
                            }
                        }


                        //Insert Customers Motalebat
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            // Each ticked row adds one customersMotalebat row that links the new
                            // contact to the user pk in pk2. A null tik2 value converts to false
                            // and is skipped.
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                DBManagement.MainDB.CustomersMotalebat.Reset();
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = contactPK;
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = PublicVars.fpCode;
                                // pk2 must hold a value that converts to long, or the loop throws
                                // after the rows before it were already inserted.
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                DBManagement.MainDB.CustomersMotalebat.Insert(PublicVars.publicConString);
                            }
                        }


                        //insert aks

                        if (pictureBox1.Image != null)
                        {
                            // ImageConverter turns the Image into a byte array, and
                            // PublicUpdateCMDImage writes it into the HAPic column of the contacts
                            // row whose pk is contactPK.
                            System.Drawing.Image img = pictureBox1.Image;
                            byte[] arr;
                            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                            arr = (byte[])converter.ConvertTo(img, typeof(byte[]));
                            DBManagement.MainAction.PublicUpdateCMDImage("contacts", "HAPic", contactPK, arr);
                        }
                        // The second picture goes to HAHamsarPic in the same way. An empty picture
                        // box writes nothing, so that column keeps its value.
                        if (pictureBox2.Image != null)
                        {
                            System.Drawing.Image img = pictureBox2.Image;
                            byte[] arr;
                            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                            arr = (byte[])converter.ConvertTo(img, typeof(byte[]));
                            DBManagement.MainAction.PublicUpdateCMDImage("contacts", "HAHamsarPic", contactPK, arr);
                        }





                        //insert education

                        if (dataGridViewX1.Rows.Count > 0)
                        {
                            // Every row of this grid shares one group code, the maxNumber result
                            // plus 1. For example, if maxNumber returns 41, each education row of
                            // this contact gets 42.
                            educationPK = Public.Class1.maxNumber("haEducationCode", "contactsHAEducation", PublicVars.fpCode) + 1;

                            // Each cell is read with Value.ToString(), so a cell whose Value is
                            // null throws. The loop then stops partway, after the contact row and
                            // any earlier detail rows were already inserted.
                            for (int i = 0; i < dataGridViewX1.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAEducation.Reset();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationDegree = dataGridViewX1["level",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationCode = educationPK;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationEndDate = dataGridViewX1["educationEndDate",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationGerayesh = dataGridViewX1["gerayesh",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationHasDaneshnameh = dataGridViewX1["daneshnameh",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationMoaddel = dataGridViewX1["moadel",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationReshteh = dataGridViewX1["reshteh",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationStartDate = dataGridViewX1["educationstartdate",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationUniversityName = dataGridViewX1["universityName",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert pajhoohesh
                        if (dataGridViewX10.Rows.Count > 0)
                        {
                            // Research rows follow the same scheme: one code, maxNumber plus 1,
                            // shared by every row of dataGridViewX10.
                            pajhooheshPK = Public.Class1.maxNumber("haPajhooheshCode", "contactsHAPajhoohesh", PublicVars.fpCode) + 1;

                            for (int i = 0; i < dataGridViewX10.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAPajhoohesh.Reset();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshCode = pajhooheshPK;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshDate = dataGridViewX10["pajhooheshDate",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshDescription = dataGridViewX10["pajhooheshDescription",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshName = dataGridViewX10["pajhooheshName",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshType = dataGridViewX10["pajhooheshType",i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.Insert(PublicVars.publicConString);
                            }
                        }

                        //insrt amoozesh
                        if (dataGridViewX2.Rows.Count > 0)
                        {
                            // Course rows from dataGridViewX2 share one code computed the same
                            // way, maxNumber plus 1 over haAmoozeshCode.
                            amoozeshPK = Public.Class1.maxNumber("haAmoozeshCode", "contactsHAAmoozesh", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX2.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAAmoozesh.Reset();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshCode = amoozeshPK;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshEndDate = dataGridViewX2["grdAmoozeshEnddate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshInstitueName = dataGridViewX2["grdAmoozeshInstitueName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshName = dataGridViewX2["grdAmoozeshNAME", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshNomreh = dataGridViewX2["grdAmoozeshNomreh", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshStartDate = dataGridViewX2["grdAmoozeshStartdate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert savabeq
                        if (dataGridViewX3.Rows.Count > 0)
                        {
                            // The work-history rows of dataGridViewX3 share one haSavabeqCode,
                            // again maxNumber plus 1.
                            savabeqPK = Public.Class1.maxNumber("haSavabeqCode", "contactsHASavabeq", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX3.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHASavabeq.Reset();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqAddress = dataGridViewX3["grdSavabeqAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqCode = savabeqPK;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqDescription = dataGridViewX3["grdSavabeqDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqEllat = dataGridViewX3["grdSavabeqEllat", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqEndDate = dataGridViewX3["grdSavabeqEndDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqManagerName = dataGridViewX3["grdSavabeqManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqName = dataGridViewX3["grdSavabeqName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqSalary = dataGridViewX3["grdSavabeqSalary", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqSemat = dataGridViewX3["grdSavabeqSemat", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqStartDate = dataGridViewX3["grdSavabeqStartDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqTel = dataGridViewX3["grdSavabeqTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert child
                        if (dataGridViewX4.Rows.Count > 0)
                        {
                            // Every child row gets the same haChildCode, which is maxNumber plus 1
                            // for this fpCode.
                            childPK = Public.Class1.maxNumber("haChildCode", "contactsHAChild", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX4.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAChild.Reset();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildBirthDate = dataGridViewX4["grdChildBirthDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildBirthPlace = dataGridViewX4["grdChildBirthPlace", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildCode = childPK;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildGender = dataGridViewX4["grdChildGender", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildName = dataGridViewX4["grdChildName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildNationalCode = dataGridViewX4["grdChildNationalCode", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert zamen
                        if (dataGridViewX5.Rows.Count > 0)
                        {
                            // The guarantor rows of dataGridViewX5 share one haZamenCode, computed
                            // as maxNumber plus 1.
                            zamenPK = Public.Class1.maxNumber("haZamenCode", "contactsHAZamen", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX5.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAZamen.Reset();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenAddress = dataGridViewX5["grdZamenAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenCode = zamenPK;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenDescription = dataGridViewX5["grdZamenDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenMadrak = dataGridViewX5["grdZamenMadrak", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenName = dataGridViewX5["grdZamenName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenNationalCode = dataGridViewX5["grdZamenNationalCode", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenTel = dataGridViewX5["grdZamenTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX6.Rows.Count > 0)
                        {
                            // The unit rows of dataGridViewX6 share one hoUnitsCode, which is
                            // maxNumber plus 1.
                            unitsPK = Public.Class1.maxNumber("hoUnitsCode", "contactsHOUnits", PublicVars.fpCode) + 1;

                            for (int i = 0; i < dataGridViewX6.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOUnits.Reset();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsAddress =  dataGridViewX6["grdVahedAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsCode = unitsPK;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsDakheli = dataGridViewX6["grdVahedDakheli", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsDescription = dataGridViewX6["grdVahedDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsManagerName = dataGridViewX6["grdVahedManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsName = dataGridViewX6["grdVahedName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsTel = dataGridViewX6["grdVahedTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.Insert(PublicVars.publicConString);
                            }
                        }


                        if (dataGridViewX7.Rows.Count > 0)
                        {
                            // Production rows share one hoTolidiCode, maxNumber plus 1 over
                            // contactsHoTolidi.
                            tolidiPK = Public.Class1.maxNumber("hoTolidiCode", "contactsHoTolidi", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX7.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOTolidi.Reset();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiCode = tolidiPK;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiEmail = dataGridViewX7["grdTolidiEmail", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiFax = dataGridViewX7["grdTolidiFax", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiKargahAddress = dataGridViewX7["grdTolidiFactoryaddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiManagerName = dataGridViewX7["grdTolidiManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiName = dataGridViewX7["grdTolidiName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiOfficeAddress = dataGridViewX7["grdTolidiOfficeAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiTel = dataGridViewX7["grdTolidiTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX8.Rows.Count > 0)
                        {
                            // Representation rows share one hoNamayandegiCode, maxNumber plus 1
                            // over contactsHoNamayandegi.
                            namayandegiPK = Public.Class1.maxNumber("hoNamayandegiCode", "contactsHoNamayandegi", PublicVars.fpCode) + 1;

                            for (int i = 0; i < dataGridViewX8.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHONamayandegi.Reset();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiAddress = dataGridViewX8["grdNamayandegiAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiCode = namayandegiPK;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiEmail = dataGridViewX8["grdNamayandegiEmail", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiFax = dataGridViewX8["grdNamayandegiFax", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiManagerName = dataGridViewX8["grdNamayandegiManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiName = dataGridViewX8["grdNamayandegiName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiTel = dataGridViewX8["grdNamayandegiTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiURL = dataGridViewX8["grdNamayandegiUrl", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX9.Rows.Count > 0)
                        {
                            // Project rows share one hoProjectCode, maxNumber plus 1. This is the
                            // last detail grid written in the new path.
                            projectPK = Public.Class1.maxNumber("hoProjectCode", "contactsHoProjects", PublicVars.fpCode) + 1;
                            for (int i = 0; i < dataGridViewX9.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOProjects.Reset();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectCode = projectPK;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectDescription = dataGridViewX9["grdProjectDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectEndDate = dataGridViewX9["grdProjectEndDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectKarfarmaName = dataGridViewX9["grdProjectKarfarmaName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectName = dataGridViewX9["grdProjectName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectStartDate = dataGridViewX9["grdProjectStartDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectType = dataGridViewX9["grdProjectType", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.Insert(PublicVars.publicConString);
                            }
                        }
                        // On success, toolStripButton1 is clicked to reset the form for the next
                        // entry.
                        if (r)
                            toolStripButton1.PerformClick();
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // The "edit" path runs only with access right contactssimple1edit. Validation
                // failure returns here, before any history entry or delete is done.
                if (status == "edit")
                {
                    // contactssimple1edit guards the whole edit path. Without it a message is
                    // shown, r stays false and nothing is written.
                    if (Class1.HasAccessIUD("contactssimple1edit") == true)
                    {
                        List<string> Err = new List<string>();
                        
                        // CheckDataValidityEdit checks the field list returned by
                        // CreateValidityList.
                        Err = DBManagement.MainDB.Contacts.CheckDataValidityEdit(CreateValidityList(), "contacts");
                        if (Err.Count > 0)
                        {
                            r = false;
                            MessageBox.Show(_method.CreateFieldsValidityMessage(Err), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }
                        // r becomes true before any write, so the final refresh depends only on
                        // reaching the end of the edit path without an exception.
                        r = true;


                        // type starts as "customer", so an index outside 0 to 3 is stored as
                        // customer. Unlike the insert, this value is always written by the update.
                        string type = "customer";
                        if (comboBoxEx1.SelectedIndex == 0)
                            type = "customer";
                        if (comboBoxEx1.SelectedIndex == 1)
                            type = "hazineh";
                        if (comboBoxEx1.SelectedIndex == 2)
                            type = "daramad";
                        if (comboBoxEx1.SelectedIndex == 3)
                            type = "shoraka";




                        // newsabtdetals holds the change summary. Both HistorySubmit calls take
                        // contactPK, one before the update and one after it.
                        string newsabtdetals = string.Empty;
                        // This first HistorySubmit call with "new" comes before the update, and
                        // its result is replaced by the "edit" call after the update.
                        newsabtdetals = Class1.HistorySubmit("contacts", contactPK, "new");


                        //change hesabdari


                        string hesabdariChanges = string.Empty;
                        // The ms1 to ms6 values are written to the contact's kol through tafsili4
                        // columns. They start from the Tags of the selected accounts.
                        long ms1, ms2, ms3, ms4, ms5, ms6;
                        ms1 = Convert.ToInt64(kolTextBox.Tag); ms2 = Convert.ToInt64(moeenTextBox.Tag); ms3 = Convert.ToInt64(tafsili1TextBox.Tag); ms4 = Convert.ToInt64(tafsili2TextBox.Tag); ms5 = Convert.ToInt64(tafsili3TextBox.Tag); ms6 = Convert.ToInt64(tafsili4TextBox.Tag);

                        // When codeChanges is set, the selected accounts are marked systemic and
                        // their ids are stored on the contact.
                        if (codeChanges == true)
                        {
                            ms1 = Convert.ToInt64(kolTextBox.Tag);
                            ms2 = Convert.ToInt64(moeenTextBox.Tag);
                            ms3 = Convert.ToInt64(tafsili1TextBox.Tag);
                            ms4 = Convert.ToInt64(tafsili2TextBox.Tag);
                            ms5 = Convert.ToInt64(tafsili3TextBox.Tag);
                            ms6 = Convert.ToInt64(tafsili4TextBox.Tag);
                            // MakeMaliCodesSystemic receives the same six Tag ids that ms1 to ms6
                            // now hold.
                            Class1.MakeMaliCodesSystemic(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag));
                        }


                        if ((TXTHAName.Text != string.Empty || TXTHAFamily.Text != string.Empty) || TXTHOName.Text != string.Empty)
                        {
                            // Accounts are renamed only when the full name actually changed. The
                            // comparison trims the old name and uses the same spacing as the
                            // account name.
                            if (oldName.Trim() == (TXTHAName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim())
                            {

                            }
                            else
                            {
                                DataTable dt = new DataTable();
                                // ContactsDefCodes holds one default account set for this fpCode.
                                // Only its first row is compared with the six Tags, column by
                                // column as text.
                                dt = DBManagement.MainAction.PublicSelect("select * from ContactsDefCodes where fpCode = " + PublicVars.fpCode);
                                if (dt.Rows.Count > 0)
                                {
                                    // Accounts equal to the ContactsDefCodes default set for this
                                    // fpCode are shared, so they are not renamed.
                                    if (dt.Rows[0]["kol"].ToString() == kolTextBox.Tag.ToString() && dt.Rows[0]["moeen"].ToString() == moeenTextBox.Tag.ToString() && dt.Rows[0]["tafsili1"].ToString() == tafsili1TextBox.Tag.ToString() && dt.Rows[0]["tafsili2"].ToString() == tafsili2TextBox.Tag.ToString() && dt.Rows[0]["tafsili3"].ToString() == tafsili3TextBox.Tag.ToString() && dt.Rows[0]["tafsili4"].ToString() == tafsili4TextBox.Tag.ToString())
                                    {

                                    }
                                    else
                                    {

                                        // A rename happens only if the account still carries the
                                        // contact's old name, so an account renamed by hand keeps
                                        // its own name.
                                        if (oldName == GetLastHesabdariName())
                                        {
                                            // RenameMaliCodes receives the six selected ids and
                                            // the new full name, joined in the order first name,
                                            // family name, company name.
                                            Class1.RenameMaliCodes(Convert.ToInt64(kolTextBox.Tag), Convert.ToInt64(moeenTextBox.Tag), Convert.ToInt64(tafsili1TextBox.Tag), Convert.ToInt64(tafsili2TextBox.Tag), Convert.ToInt64(tafsili3TextBox.Tag), Convert.ToInt64(tafsili4TextBox.Tag), (TXTHAName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim());


                                            // ms1 to ms6 are read again from the Tags after the
                                            // rename, so the update below writes the same ids that
                                            // the rename used.
                                            ms1 = Convert.ToInt64(kolTextBox.Tag);
                                            ms2 = Convert.ToInt64(moeenTextBox.Tag);
                                            ms3 = Convert.ToInt64(tafsili1TextBox.Tag);
                                            ms4 = Convert.ToInt64(tafsili2TextBox.Tag);
                                            ms5 = Convert.ToInt64(tafsili3TextBox.Tag);
                                            ms6 = Convert.ToInt64(tafsili4TextBox.Tag);
                                        }

                                    }
                                }

                            }
                        }


                         

                        // Each location id is 0 when nothing is selected, so the update clears
                        // that column.
                        long defCountryPK = 0;
                        // The location pks come from the same parallel lists used on insert, but
                        // here a missing selection writes 0 instead of keeping an earlier value.
                        if (countryCBO.SelectedIndex != -1)
                            defCountryPK = countryCBOPK[countryCBO.SelectedIndex];
                        long defOstanPK = 0;
                        if (ostanCBO.SelectedIndex != -1)
                            defOstanPK = ostanCBOPK[ostanCBO.SelectedIndex];
                        long defCityPK = 0;
                        if (cityCBO.SelectedIndex != -1)
                            defCityPK = cityCBOPK[cityCBO.SelectedIndex];


                        // All detail rows of the contact are deleted and then inserted again from
                        // the grids. An exception between this delete and the inserts leaves the
                        // contact without details.
                        DBManagement.MainAction.PublicIUD("delete from contactsHAAmoozesh where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        // Each detail table is cleared by contactPK and fpCode together, so rows
                        // of other contacts and of other fpCode values stay.
                        DBManagement.MainAction.PublicIUD("delete from contactsHAChild where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHAEducation where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHAPajhoohesh where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHASavabeq where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHAZamen where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHONamayandegi where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHOProjects where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("delete from contactsHOTolidi where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        // All ten detail tables are cleared here, including those whose grid is
                        // now empty. A grid with no rows therefore leaves no detail rows for the
                        // contact.
                        DBManagement.MainAction.PublicIUD("delete from contactsHOUnits where contactPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);




                        // Text values are quoted through SqlText, which doubles single quotes.
                        // Numbers are concatenated directly. saqfForoosh uses the "R" format with
                        // the invariant culture, so the decimal point stays a dot on any system
                        // locale.
                        DBManagement.MainAction.PublicIUD("update contacts set " +
                        " HAName = '" + SqlText(TXTHAName.Text.Trim()) + "' " +
                        " ,HAFamily = '" + SqlText(TXTHAFamily.Text.Trim()) + "' " +
                        " , HAMostar = '" + SqlText(TXTHAMostar.Text.Trim()) + "' " +
                        " , HAFatherName = '" + SqlText(TXTHAFatherName.Text.Trim()) + "' " +
                        " , HABirthDate = '" + SqlText(TXTHABirthDate.Text.Trim()) + "' " +
                        " , HASHSH = '" + SqlText(TXTHASHSH.Text.Trim()) + "' " +
                        " , HANationalCode = '" + SqlText(TXTHANationalCode.Text.Trim()) + "' " +
                        " , HABirthPlace = '" + SqlText(TXTHABirthPlace.Text.Trim()) + "' " +
                        " , HAGender = '" + SqlText(TXTHAGender.Text.Trim()) + "' " +
                        " , HAshshSeri = '" + SqlText(TXTHASHSHSeri.Text.Trim()) + "' " +
                        " , shenasehMelli = '" + SqlText(txtShenasehMelli.Text.Trim()) + "' " +
                        " , HAHomeAddress = '" + SqlText(TXTHAHomeAddress.Text.Trim()) + "' " +
                        " , HAHomePostalCode = '" + SqlText(TXTHAHomePostalCode.Text.Trim()) + "' " +
                        " , publicCode = " + publicCode1.SavePublicCode(TXTHAName.Text.Trim() + "%" + TXTHAFamily.Text.Trim() + "%" + TXTHOName.Text.Trim() + "%" + TXTHANationalCode.Text.Trim() + "%" + TXTHOEqtesadiCode.Text.Trim() + "%" + txtShenasehMelli.Text.Trim(), "contacts") + " " +
                        " ,HAFax = '" + SqlText(TXTHAFax.Text.Trim()) + "' " +
                        " , HAWebLog = '" + SqlText(TXTHAWebLog.Text.Trim()) + "' " +
                        " , HAHomeTel = '" + SqlText(TXTHAHomeTel.Text.Trim()) + "' " +
                        " , HAMobile = '" + SqlText(TXTHAMobile.Text.Trim()) + "' " +
                        " , HAEmail = '" + SqlText(TXTHAEmail.Text.Trim()) + "' " +
                        " , HAURL = '" + SqlText(TXTHAURL.Text.Trim()) + "' " +
                        " , HAWorkName = '" + SqlText(TXTHAWorkName.Text.Trim()) + "' " +
                        " , HAWorkManagerName = '" + SqlText(TXTHAWorkManager.Text.Trim()) + "' " +
                        " , HAWorkAddress = '" + SqlText(TXTHAWorkAddress.Text.Trim()) + "' " +
                        " , HAWorkTel = '" + SqlText(TXTHAWorkTel.Text.Trim()) + "' " +
                        " , HAWorkDakheli = '" + SqlText(TXTHAWorkDakheli.Text.Trim()) + "' " +
                        " , HAWorkFax = '" + SqlText(TXTHAWorkFax.Text.Trim()) + "' " +
                        " , HAWorkPostalCode = '" + SqlText(TXTHAWorkPostalCode.Text.Trim()) + "' " +
                        " , HAWorkType = '" + SqlText(TXTHAWorkType.Text.Trim()) + "' " +
                        " , HAWorkBakhsh = '" + SqlText(TXTHAWorkBakhsh.Text.Trim()) + "' " +
                        " , HAWorkSemat = '" + SqlText(TXTHAWorkSemat.Text.Trim()) + "' " +
                        " , HAWorkDescription = '" + SqlText(TXTHAWorkDescription.Text.Trim()) + "' " +
                        " , HAHamsarName = '" + SqlText(TXTHAHamsarName.Text.Trim()) + "' " +
                        " , HAHamsarFamily = '" + SqlText(TXTHAHamsarFamily.Text.Trim()) + "' " +
                        " , HAHamsarMostar = '" + SqlText(TXTHAHamsarMostar.Text.Trim()) + "' " +
                        " , HAHamsarFatherName = '" + SqlText(TXTHAHamsarFatherName.Text.Trim()) + "' " +
                        " , HAHamsarBirthDate = '" + SqlText(TXTHAHamsarBirthDate.Text.Trim()) + "' " +
                        " , HAHamsarSHSH = '" + SqlText(TXTHAHamsarSHSH.Text.Trim()) + "' " +
                        " , HAHamsarBirthPlace = '" + SqlText(TXTHAHamsarBirthPlace.Text.Trim()) + "' " +
                        " , HAHamsarNationalCode = '" + SqlText(TXTHAHamsarNAtionalCode.Text.Trim()) + "' " +
                        " , HAHamsarEducation = '" + SqlText(TXTHAHamsarEducation.Text.Trim()) + "' " +
                        " , HAHamsarReshteh = '" + SqlText(TXTHAHamsarReshteh.Text.Trim()) + "' " +
                        " , HAMoarefName = '" + SqlText(TXTHAMoarefName.Text.Trim()) + "' " +
                        " , HAMoarefTel = '" + SqlText(TXTHAMoarefTel.Text.Trim()) + "' " +
                        " , HAGozarnameh = '" + SqlText(TXTHAOtherGozarnameh.Text.Trim()) + "' " +
                        " , HAGovahinamehType = '" + SqlText(comboBoxEx7.SelectedItem.ToString()) + "' " +
                        " , HAGovahinamehNo = '" + SqlText(TXTHAOtherGovahinamehNo.Text.Trim()) + "' " +
                        " , HAGovahinamehMotor = '" + SqlText(TXTHAOtherGovahinamehMotor.Text.Trim()) + "' " +
                        " , HABimehNo = '" + SqlText(TXTHAOtherBimehNo.Text.Trim()) + "' " +
                        " , HABimehType = '" + SqlText(comboBoxEx6.SelectedItem.ToString()) + "' " +
                        " , HADescription = '" + SqlText(TXTHAOtherDescription.Text.Trim()) + "' " +
                        " , HOName = '" + SqlText(TXTHOName.Text.Trim()) + "' " +
                        " , HOEqtesadiCode = '" + SqlText(TXTHOEqtesadiCode.Text.Trim()) + "' " +
                        " , HOWorkType = '" + SqlText(TXTHOWorkType.Text.Trim()) + "' " +
                        " , HOManagerName = '" + SqlText(TXTHOManagerName.Text.Trim()) + "' " +
                        " , HORotbeh = '" + SqlText(TXTHORotbeh.Text.Trim()) + "' " +
                        " , HOIso = '" + SqlText(TXTHOISO.Text.Trim()) + "' " +
                        " , HOMainOfficeAddress = '" + SqlText(TXTHOMainOfficeAddress.Text.Trim()) + "' " +
                        " , HOMAinOfficeeTel = '" + SqlText(TXTHOTel.Text.Trim()) + "' " +
                        " , HOMainOfficeFax = '" + SqlText(TXTHOFax.Text.Trim()) + "' " +
                        " , HOMainOfficeEmail = '" + SqlText(TXTHOEmail.Text.Trim()) + "' " +
                        " , HOMainOfficeURL = '" + SqlText(TXTHOURL.Text.Trim()) + "' " +
                        " , HOFactoryManagerName = '" + SqlText(TXTHOFactoryMAnagerName.Text.Trim()) + "' " +
                        " , HOFactoryAddress = '" + SqlText(TXTHOFactoryAddress.Text.Trim()) + "' " +
                        " , HOFactoryTel = '" + SqlText(TXTHOFactoryTel.Text.Trim()) + "' " +
                        " , HOFactoryFax = '" + SqlText(TXTHOFactoryFax.Text.Trim()) + "'" +
                        ",telegramID = '" + SqlText(telegramTxt.Text.Trim()) + "' " +
                        " , HOFactoryURL = '" + SqlText(TXTHOFactoryURL.Text.Trim()) + "' " +
                        " , HOFactoryEmail = '" + SqlText(TXTHOFactoryEmail.Text.Trim()) + "' " +
                        " , type = '" + type + "'," +
                        " hahotype = '" + SqlText(radDropDownList1.Items[radDropDownList1.SelectedIndex].Tag.ToString()) + "' " +
                        " , kol = " + ms1 +
                        ",moeen = " + ms2 +
                        ",tafsili1 = " + ms3 +
                        " ,tafsili2 = " + ms4 +
                        " ,tafsili3 = " + ms5 +
                        " ,tafsili4 = " + ms6 +
                        " ,description = '" + SqlText(richTextBox1.Text.Trim()) + "'" +
                        ",customerCode = '" + SqlText(textBox2.Text.Trim()) + "'" +
                        ",saqfForoosh = " + Convert.ToDouble(nTextBox2.SimpleText).ToString("R", System.Globalization.CultureInfo.InvariantCulture) +
                         ",pishNoHome = '" + SqlText(pishNoHomeTxt.Text.Trim()) + "'" +
                        ",pishNoWork = '" + SqlText(pishNoWorkTxt.Text.Trim()) + "'" +
                        ",vippk = " + combo8PK[comboBoxEx8.SelectedIndex] + "" +
                        ",viptext = '" + SqlText(comboBoxEx8.SelectedItem.ToString()) + "'" +
                        " ,countryPK = " + defCountryPK +
                        " ,ostanPK = " + defOstanPK +
                        " ,cityPK = " + defCityPK +
                        " ,ashnaeePK = " + ashnaeePK +
                        " ,rabet = '" + SqlText(textBox4.Text.Trim()) + "' " +
                        " where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);


                        // The change summary from HistorySubmit is added to the edit history text
                        // together with the old name.
                        newsabtdetals = Class1.HistorySubmit("contacts", contactPK, "edit");

                        // The edit history row is written after the update, so the HistorySubmit
                        // summary it carries was read after the new values were stored.
                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                        // The description joins a fixed prefix, the new full name, a label with
                        // oldName and the change summary, separated by " | ".
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "ویرایش اشخاص | " + (TXTHAName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim() + " | نام قدیم : " +oldName + " | " + newsabtdetals;
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                        //append kol,moeen
                        DBManagement.MainAction.PublicIUD("update kol set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update moeen set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili1 set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili2 set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        DBManagement.MainAction.PublicIUD("update tafsili3 set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        // Each of the six statements matches on source, sourcepk and fpCode, so a
                        // level table with no account linked to this contact is not changed.
                        DBManagement.MainAction.PublicIUD("update tafsili4 set name = '" + SqlText((TXTHAFamily.Text.Trim() + " " + TXTHAName.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim()) + "' where source = 'contacts' and sourcepk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                        //update roznameh shenavar
                        if (Convert.ToInt64(kolTextBox.Tag) != oldKolPK ||
                            Convert.ToInt64(moeenTextBox.Tag) != oldMoeenPK ||
                            Convert.ToInt64(tafsili1TextBox.Tag) != oldTafsili1PK ||
                            Convert.ToInt64(tafsili2TextBox.Tag) != oldTafsili2PK ||
                            Convert.ToInt64(tafsili3TextBox.Tag) != oldTafsili3PK ||
                            Convert.ToInt64(tafsili4TextBox.Tag) != oldTafsili4PK)
                        {
                            // When the account ids changed, every shbody line that carried the
                            // exact old six-id combination is moved to the new ids. This update
                            // runs through PublicIUDThread.
                            _msg.PublicIUDThread("update shbody set kol = " + Convert.ToInt64(kolTextBox.Tag) + "," +
                            "moeen = " + Convert.ToInt64(moeenTextBox.Tag) + "," +
                            "tafsili1 = " + Convert.ToInt64(tafsili1TextBox.Tag) + "," +
                            "tafsili2 = " + Convert.ToInt64(tafsili2TextBox.Tag) + "," +
                            "tafsili3 = " + Convert.ToInt64(tafsili3TextBox.Tag) + "," +
                            "tafsili4 = " + Convert.ToInt64(tafsili4TextBox.Tag) + " " +
                            "where " +
                            "kol = " + oldKolPK + " and " +
                            "moeen = " + oldMoeenPK + " and " +
                            "tafsili1 = " + oldTafsili1PK + " and " +
                            "tafsili2 = " + oldTafsili2PK + " and " +
                            "tafsili3 = " + oldTafsili3PK + " and " +
                            "tafsili4 = " + oldTafsili4PK + "", PublicVars.publicConString);

                        }



                        //Delete contact to job
                        //Insert Contact to job
                        DBManagement.MainAction.PublicIUD("delete from ContactsToJob where contactPK = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));

                        // Checked jobs are inserted again after the delete above. The contact key
                        // comes from pk11 of grid11's current row, the same key the delete used.
                        for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
                        {
                            if (Convert.ToBoolean(radCheckedDropDownList1.Items[i].Checked) == true)
                            {
                                DBManagement.MainDB.ContactsToJob o1 = new DBManagement.MainDB.ContactsToJob();
                                o1.Reset();
                                o1.ContactsToJob_contactPK = Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value);
                                o1.ContactsToJob_fpCode = PublicVars.fpCode;
                                o1.ContactsToJob_jobPK = Convert.ToInt64(radCheckedDropDownList1.Items[i].Tag);
                                o1.Insert(PublicVars.publicConString);
                            }
                        }
                        // Debt follow-up assignments are rebuilt from the ticked rows of grid2.
                        DBManagement.MainAction.PublicIUD("delete from customersMotalebat where customerPK = " + contactPK + " and fpCode = " + PublicVars.fpCode + "");

                        // Each ticked user in grid2 gets one customersMotalebat row again, built
                        // the same way as in the new path.
                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid2["tik2", i].Value) == true)
                            {
                                DBManagement.MainDB.CustomersMotalebat.Reset();
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_customerPK = contactPK;
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.CustomersMotalebat.CustomersMotalebat_userPK = Convert.ToInt64(grid2["pk2", i].Value);
                                DBManagement.MainDB.CustomersMotalebat.Insert(PublicVars.publicConString);
                            }
                        }
                        //update image
                        if (pictureBox1.Image != null)
                        {
                            // A picture is written only when present. A picture box left empty
                            // writes nothing, so the stored image in that column stays as it was.
                            System.Drawing.Image img = pictureBox1.Image;
                            byte[] arr;
                            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                            arr = (byte[])converter.ConvertTo(img, typeof(byte[]));
                            DBManagement.MainAction.PublicUpdateCMDImage("contacts", "HAPic", contactPK, arr);

                        }
                        // The second picture is handled the same way and goes to HAHamsarPic.
                        if (pictureBox2.Image != null)
                        {
                            System.Drawing.Image img = pictureBox2.Image;
                            byte[] arr;
                            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                            arr = (byte[])converter.ConvertTo(img, typeof(byte[]));
                            DBManagement.MainAction.PublicUpdateCMDImage("contacts", "HAHamsarPic", contactPK, arr);

                        }



                        //insert education

                        if (dataGridViewX1.Rows.Count > 0)
                        {
                            // On edit the group code is the maxNumber result itself, with no 1
                            // added as on insert. It is read after the deletes above, so this
                            // contact's old rows no longer count.
                            educationPK = Public.Class1.maxNumber("haEducationCode", "contactsHAEducation", PublicVars.fpCode);

                            // Rows are inserted in the grid's display order, and all of them get
                            // the same educationPK.
                            for (int i = 0; i < dataGridViewX1.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAEducation.Reset();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationDegree = dataGridViewX1["level", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationCode = educationPK;
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationEndDate = dataGridViewX1["educationEndDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationGerayesh = dataGridViewX1["gerayesh", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationHasDaneshnameh = dataGridViewX1["daneshnameh", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationMoaddel = dataGridViewX1["moadel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationReshteh = dataGridViewX1["reshteh", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationStartDate = dataGridViewX1["educationstartdate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.ContactsHAEducation_HAEducationUniversityName = dataGridViewX1["universityName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAEducation.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert pajhoohesh
                        if (dataGridViewX10.Rows.Count > 0)
                        {
                            // The research code is the maxNumber result as it is, shared by every
                            // row of dataGridViewX10.
                            pajhooheshPK = Public.Class1.maxNumber("haPajhooheshCode", "contactsHAPajhoohesh", PublicVars.fpCode);

                            for (int i = 0; i < dataGridViewX10.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAPajhoohesh.Reset();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshCode = pajhooheshPK;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshDate = dataGridViewX10["pajhooheshDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshDescription = dataGridViewX10["pajhooheshDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshName = dataGridViewX10["pajhooheshName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.ContactsHAPajhoohesh_HAPajhooheshType = dataGridViewX10["pajhooheshType", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAPajhoohesh.Insert(PublicVars.publicConString);
                            }
                        }

                        //insrt amoozesh
                        if (dataGridViewX2.Rows.Count > 0)
                        {
                            // The course code is read the same way after the delete, with no 1
                            // added.
                            amoozeshPK = Public.Class1.maxNumber("haAmoozeshCode", "contactsHAAmoozesh", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX2.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAAmoozesh.Reset();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshCode = amoozeshPK;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshEndDate = dataGridViewX2["grdAmoozeshEnddate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshInstitueName = dataGridViewX2["grdAmoozeshInstitueName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshName = dataGridViewX2["grdAmoozeshNAME", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshNomreh = dataGridViewX2["grdAmoozeshNomreh", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.ContactsHAAmoozesh_HAAmoozeshStartDate = dataGridViewX2["grdAmoozeshStartdate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAAmoozesh.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert savabeq
                        if (dataGridViewX3.Rows.Count > 0)
                        {
                            // The work-history code is taken directly from maxNumber over
                            // haSavabeqCode.
                            savabeqPK = Public.Class1.maxNumber("haSavabeqCode", "contactsHASavabeq", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX3.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHASavabeq.Reset();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqAddress = dataGridViewX3["grdSavabeqAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqCode = savabeqPK;
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqDescription = dataGridViewX3["grdSavabeqDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqEllat = dataGridViewX3["grdSavabeqEllat", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqEndDate = dataGridViewX3["grdSavabeqEndDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqManagerName = dataGridViewX3["grdSavabeqManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqName = dataGridViewX3["grdSavabeqName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqSalary = dataGridViewX3["grdSavabeqSalary", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqSemat = dataGridViewX3["grdSavabeqSemat", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqStartDate = dataGridViewX3["grdSavabeqStartDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.ContactsHASavabeq_HASavabeqTel = dataGridViewX3["grdSavabeqTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHASavabeq.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert child
                        if (dataGridViewX4.Rows.Count > 0)
                        {
                            // Every child row re-inserted for this contact gets the same
                            // haChildCode.
                            childPK = Public.Class1.maxNumber("haChildCode", "contactsHAChild", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX4.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAChild.Reset();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildBirthDate = dataGridViewX4["grdChildBirthDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildBirthPlace = dataGridViewX4["grdChildBirthPlace", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildCode = childPK;
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildGender = dataGridViewX4["grdChildGender", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildName = dataGridViewX4["grdChildName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.ContactsHAChild_HAChildNationalCode = dataGridViewX4["grdChildNationalCode", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAChild.Insert(PublicVars.publicConString);
                            }
                        }

                        //insert zamen
                        if (dataGridViewX5.Rows.Count > 0)
                        {
                            // The guarantor code comes straight from maxNumber, shared by all rows
                            // of dataGridViewX5.
                            zamenPK = Public.Class1.maxNumber("haZamenCode", "contactsHAZamen", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX5.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHAZamen.Reset();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenAddress = dataGridViewX5["grdZamenAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenCode = zamenPK;
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenDescription = dataGridViewX5["grdZamenDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenMadrak = dataGridViewX5["grdZamenMadrak", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenName = dataGridViewX5["grdZamenName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenNationalCode = dataGridViewX5["grdZamenNationalCode", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.ContactsHAZamen_HAZamenTel = dataGridViewX5["grdZamenTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHAZamen.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX6.Rows.Count > 0)
                        {
                            // The units code is read directly from maxNumber over hoUnitsCode.
                            unitsPK = Public.Class1.maxNumber("hoUnitsCode", "contactsHOUnits", PublicVars.fpCode);

                            for (int i = 0; i < dataGridViewX6.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOUnits.Reset();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_contactPK = contactPK;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsAddress = dataGridViewX6["grdVahedAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsCode = unitsPK;
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsDakheli = dataGridViewX6["grdVahedDakheli", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsDescription = dataGridViewX6["grdVahedDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsManagerName = dataGridViewX6["grdVahedManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsName = dataGridViewX6["grdVahedName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.ContactsHOUnits_HOUnitsTel = dataGridViewX6["grdVahedTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOUnits.Insert(PublicVars.publicConString);
                            }
                        }


                        if (dataGridViewX7.Rows.Count > 0)
                        {
                            // The production rows get one shared hoTolidiCode, taken from
                            // maxNumber as it is.
                            tolidiPK = Public.Class1.maxNumber("hoTolidiCode", "contactsHoTolidi", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX7.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOTolidi.Reset();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiCode = tolidiPK;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiEmail = dataGridViewX7["grdTolidiEmail", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiFax = dataGridViewX7["grdTolidiFax", i].Value.ToString();
                                // The workshop address is read from the column
                                // grdTolidiKargahaddress of dataGridViewX7. That column name must
                                // exist in the grid, or the indexer throws.
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiKargahAddress = dataGridViewX7["grdTolidiKargahaddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiManagerName = dataGridViewX7["grdTolidiManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiName = dataGridViewX7["grdTolidiName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiOfficeAddress = dataGridViewX7["grdTolidiOfficeAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.ContactsHOTolidi_HOTolidiTel = dataGridViewX7["grdTolidiTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOTolidi.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX8.Rows.Count > 0)
                        {
                            // The representation rows share one hoNamayandegiCode taken from
                            // maxNumber.
                            namayandegiPK = Public.Class1.maxNumber("hoNamayandegiCode", "contactsHoNamayandegi", PublicVars.fpCode);

                            for (int i = 0; i < dataGridViewX8.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHONamayandegi.Reset();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiAddress = dataGridViewX8["grdNamayandegiAddress", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiCode = namayandegiPK;
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiEmail = dataGridViewX8["grdNamayandegiEmail", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiFax = dataGridViewX8["grdNamayandegiFax", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiManagerName = dataGridViewX8["grdNamayandegiManagerName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiName = dataGridViewX8["grdNamayandegiName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiTel = dataGridViewX8["grdNamayandegiTel", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.ContactsHONamayandegi_HONamayandegiURL = dataGridViewX8["grdNamayandegiUrl", i].Value.ToString();
                                DBManagement.MainDB.ContactsHONamayandegi.Insert(PublicVars.publicConString);
                            }
                        }

                        if (dataGridViewX9.Rows.Count > 0)
                        {
                            // The project rows are the last detail rows rebuilt in the edit path.
                            projectPK = Public.Class1.maxNumber("hoProjectCode", "contactsHoProjects", PublicVars.fpCode);
                            for (int i = 0; i < dataGridViewX9.Rows.Count; i++)
                            {
                                DBManagement.MainDB.ContactsHOProjects.Reset();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectCode = projectPK;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_fpCode = PublicVars.fpCode;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_ContactPK = contactPK;
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectDescription = dataGridViewX9["grdProjectDescription", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectEndDate = dataGridViewX9["grdProjectEndDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectKarfarmaName = dataGridViewX9["grdProjectKarfarmaName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectName = dataGridViewX9["grdProjectName", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectStartDate = dataGridViewX9["grdProjectStartDate", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.ContactsHOProjects_HOProjectType = dataGridViewX9["grdProjectType", i].Value.ToString();
                                DBManagement.MainDB.ContactsHOProjects.Insert(PublicVars.publicConString);
                            }
                        }


                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                // After a successful save the grid is refreshed and the previous row is selected
                // again. Any error from that reselection is ignored.
                if (r)
                {
                    // SuccessMessage is shown only when r is true, which needs both a granted
                    // access right and passed validation in the chosen path.
                    Class1.SuccessMessage();
                    // buttonX16 is hidden after each successful save, in both paths.
                    buttonX16.Visible = false;
                    // grid11_Refresh reloads the list, which can move the current cell, so the
                    // earlier row position is restored just below.
                    grid11_Refresh();
                    try
                    {
                        // selectedRow is a form field. Column 1 of that row becomes current. An
                        // index past the new row count throws into the empty catch, and the grid
                        // stays where the refresh left it.
                        grid11.CurrentCell = grid11[1, selectedRow];
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exx)
            {
                // Only exx.Message is shown. Anything written before the exception stays in the
                // database, because the writes are separate calls.
                MessageBox.Show(exx.Message);
            }
        }

        /// <summary>
        /// Doubles single quotes so that text fits inside a quoted SQL literal. For example, O'Neil
        /// becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            // The caller still adds the surrounding single quotes itself, as in HAName = '...', so
            // SqlText returns only the inner text.
            return value == null ? string.Empty : value.Replace("'", "''");
        }




    }
}
