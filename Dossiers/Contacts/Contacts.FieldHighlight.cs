/*
 * Gives the contact form its focus highlighting, plus two pieces of data logic. GetCustomerCodes
 * reads the default account codes for the current fpCode from contactsDefCodes. It puts each
 * level's stored id in a textbox's Tag and a looked-up string in its Text, then replaces one Text
 * with a number fetched for the level that GetMaliCodesLastLevel reports. toolStripButton1_Click
 * sets the shared status field to "new" and loads those codes. TXTHAMobile_Leave reads status to
 * choose the record key it passes when looking up other contacts with the same mobile numbers.
 * Every other handler only paints its own control yellow on Enter and white on Leave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report;
using System.Windows.Forms.VisualStyles;
using WindowsFormsControlLibrary1;
using Dossiers;
using CarFix;

namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {
        /// <summary>
        /// Reads only the first row of contactsDefCodes for Public.PublicVars.fpCode and spreads
        /// its six id columns over the six code textboxes: kol, moeen and tafsili1 to tafsili4. If
        /// the query returns no row, the method returns at once and every textbox keeps its Text
        /// and Tag from before. If there is more than one row for this fpCode, the extra rows are
        /// ignored.
        /// </summary>
        private void GetCustomerCodes()
        {
            DataTable dtCustomer = new DataTable();
            // The fpCode value is joined into the SQL text as it stands, and the DataTable created
            // on the line above is replaced by this result.
            dtCustomer = Public.DBManagement.MainAction.PublicSelect("select * from contactsDefCodes where fpCode = " + Public.PublicVars.fpCode);
            if (dtCustomer.Rows.Count < 1)
            {
                return;
            }
            else
            {
                // Tag keeps the raw column value as an object, while Text gets a display string.
                // Each of the six columns must hold a value that Convert.ToInt64 accepts, since it
                // throws InvalidCastException on DBNull and the whole method stops there.
                kolTextBox.Tag = dtCustomer.Rows[0]["kol"];

                // Text holds what GetKolCode returns for that id, scoped to the same fpCode as the
                // query.
                kolTextBox.Text = Public.Class1.GetKolCode(Convert.ToInt64(dtCustomer.Rows[0]["kol"]), Public.PublicVars.fpCode);

                // The same Tag-then-Text pattern repeats for moeen and the four tafsili levels,
                // and each lookup receives only its own id together with fpCode.
                moeenTextBox.Tag = dtCustomer.Rows[0]["moeen"];

                moeenTextBox.Text = Public.Class1.GetMoeenCode(Convert.ToInt64(dtCustomer.Rows[0]["moeen"]), Public.PublicVars.fpCode);
                tafsili1TextBox.Tag = dtCustomer.Rows[0]["tafsili1"];

                tafsili1TextBox.Text = Public.Class1.GetTafsili1Code(Convert.ToInt64(dtCustomer.Rows[0]["tafsili1"]), Public.PublicVars.fpCode);
                tafsili2TextBox.Tag = dtCustomer.Rows[0]["tafsili2"];

                tafsili2TextBox.Text = Public.Class1.GetTafsili2Code(Convert.ToInt64(dtCustomer.Rows[0]["tafsili2"]), Public.PublicVars.fpCode);
                tafsili3TextBox.Tag = dtCustomer.Rows[0]["tafsili3"];

                tafsili3TextBox.Text = Public.Class1.GetTafsili3Code(Convert.ToInt64(dtCustomer.Rows[0]["tafsili3"]), Public.PublicVars.fpCode);

                tafsili4TextBox.Tag = dtCustomer.Rows[0]["tafsili4"];
                tafsili4TextBox.Text = Public.Class1.GetTafsili4Code(Convert.ToInt64(dtCustomer.Rows[0]["tafsili4"]), Public.PublicVars.fpCode);

                // GetMaliCodesLastLevel gets all six ids at once and returns a level name. The if
                // chain below compares that name with six distinct literals, so at most one branch
                // runs. Any other returned value, an empty string included, leaves the textboxes
                // exactly as filled above.
                string lastLevel = Public.Class1.GetMaliCodesLastLevel(Convert.ToInt64(dtCustomer.Rows[0]["kol"]), Convert.ToInt64(dtCustomer.Rows[0]["moeen"]), Convert.ToInt64(dtCustomer.Rows[0]["tafsili1"]), Convert.ToInt64(dtCustomer.Rows[0]["tafsili2"]), Convert.ToInt64(dtCustomer.Rows[0]["tafsili3"]), Convert.ToInt64(dtCustomer.Rows[0]["tafsili4"]));
                if (lastLevel == "tafsili4")
                {
                    long num = Public.Class1.maxNumberTafsili4(Public.PublicVars.fpCode);
                    tafsili4TextBox.Text = num.ToString();
                }

                if (lastLevel == "tafsili3")
                {
                    long num = Public.Class1.maxNumberTafsili4(Public.PublicVars.fpCode);
                    tafsili4TextBox.Text = num.ToString();
                }

                // Each of these branches sets the Text of the level one below the returned one.
                // For example, a result of "tafsili2" replaces tafsili3TextBox.Text with the
                // number for this fpCode, and "tafsili1" does the same for tafsili2TextBox.
                if (lastLevel == "tafsili2")
                {
                    long num = Public.Class1.maxNumberTafsili3(Public.PublicVars.fpCode);
                    tafsili3TextBox.Text = num.ToString();
                }

                if (lastLevel == "tafsili1")
                {
                    long num = Public.Class1.maxNumberTafsili2(Public.PublicVars.fpCode);
                    tafsili2TextBox.Text = num.ToString();
                }

                // When "moeen" is returned, only tafsili1TextBox.Text is replaced. Its Tag still
                // holds the tafsili1 id read from the row, so Tag and Text now come from different
                // sources.
                if (lastLevel == "moeen")
                {
                    long num = Public.Class1.maxNumberTafsili1(Public.PublicVars.fpCode);
                    tafsili1TextBox.Text = num.ToString();
                }

                // This is the only branch whose number lookup also takes a parent id:
                // maxNumberMoeen gets the kol id from the same row along with fpCode, and its
                // result replaces moeenTextBox.Text.
                if (lastLevel == "kol")
                {
                    long num = Public.Class1.maxNumberMoeen(Convert.ToInt64(dtCustomer.Rows[0]["kol"]), Public.PublicVars.fpCode);
                    moeenTextBox.Text = num.ToString();
                }
            }
        }

        /// <summary>
        /// Starts a new record. status has to become "new" first, because TXTHAMobile_Leave checks
        /// it and passes 0 as the record key only in that state. The codes are loaded by
        /// GetCustomerCodes, and ClearData runs after that.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            publicCode1.setNewNumber();
            GetCustomerCodes();
            ClearData();
            buttonX16.Visible = false;
            // Focus moves to comboBoxEx2 and its list is opened, so input for the new record
            // starts at that combo box.
            comboBoxEx2.Focus();
            comboBoxEx2.DroppedDown = true;


        }

        /// <summary>
        /// Each Enter handler paints its own control yellow when that control becomes active. The
        /// matching Leave handler sets it back to white, so only the control that holds focus stays
        /// highlighted.
        /// </summary>
        private void TXTHAName_Enter(object sender, EventArgs e)
        {
            TXTHAName.BackColor = Color.Yellow;
        }

        private void TXTHAFamily_Enter(object sender, EventArgs e)
        {
            TXTHAFamily.BackColor = Color.Yellow;
        }

        private void TXTHAMostar_Enter(object sender, EventArgs e)
        {
            TXTHAMostar.BackColor = Color.Yellow;
        }

        private void TXTHAFatherName_Enter(object sender, EventArgs e)
        {
            TXTHAFatherName.BackColor = Color.Yellow;
        }

        private void TXTHABirthDate_Enter(object sender, EventArgs e)
        {
            TXTHABirthDate.BackColor = Color.Yellow;
        }

        private void TXTHASHSH_Enter(object sender, EventArgs e)
        {
            TXTHASHSH.BackColor = Color.Yellow;
        }

        private void TXTHANationalCode_Enter(object sender, EventArgs e)
        {
            TXTHANationalCode.BackColor = Color.Yellow;
        }

        private void TXTHASHSHSeri_Enter(object sender, EventArgs e)
        {
            TXTHASHSHSeri.BackColor = Color.Yellow;
        }

        private void TXTHAGender_Enter(object sender, EventArgs e)
        {
            TXTHAGender.BackColor = Color.Yellow;
        }

        private void TXTHABirthPlace_Enter(object sender, EventArgs e)
        {
            TXTHABirthPlace.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Leave handlers assign a fixed White rather than restoring a saved color. Any control
        /// whose starting color was different is therefore white after its first visit.
        /// </summary>
        private void TXTHABirthPlace_Leave(object sender, EventArgs e)
        {
            TXTHABirthPlace.BackColor = Color.White;
        }

        private void TXTHAGender_Leave(object sender, EventArgs e)
        {
            TXTHAGender.BackColor = Color.White;
        }

        private void TXTHASHSHSeri_Leave(object sender, EventArgs e)
        {
            TXTHASHSHSeri.BackColor = Color.White;
        }

        private void TXTHANationalCode_Leave(object sender, EventArgs e)
        {
            TXTHANationalCode.BackColor = Color.White;
        }

        private void TXTHASHSH_Leave(object sender, EventArgs e)
        {
            TXTHASHSH.BackColor = Color.White;
        }

        private void TXTHABirthDate_Leave(object sender, EventArgs e)
        {
            TXTHABirthDate.BackColor = Color.White;
        }

        private void TXTHAFatherName_Leave(object sender, EventArgs e)
        {
            TXTHAFatherName.BackColor = Color.White;
        }

        private void TXTHAMostar_Leave(object sender, EventArgs e)
        {
            TXTHAMostar.BackColor = Color.White;
        }

        private void TXTHAFamily_Leave(object sender, EventArgs e)
        {
            TXTHAFamily.BackColor = Color.White;
        }

        private void TXTHAName_Leave(object sender, EventArgs e)
        {
            TXTHAName.BackColor = Color.White;
        }

        /// <summary>
        /// Like the identity fields above, these contact handlers change only BackColor. They
        /// neither read nor check Text, except TXTHAMobile_Leave further down.
        /// </summary>
        private void TXTHAHomeAddress_Enter(object sender, EventArgs e)
        {
            TXTHAHomeAddress.BackColor = Color.Yellow;
        }

        private void TXTHAHomePostalCode_Enter(object sender, EventArgs e)
        {
            TXTHAHomePostalCode.BackColor = Color.Yellow;
        }

        private void TXTHAFax_Enter(object sender, EventArgs e)
        {
            TXTHAFax.BackColor = Color.Yellow;
        }

        private void TXTHAWebLog_Enter(object sender, EventArgs e)
        {
            TXTHAWebLog.BackColor = Color.Yellow;
        }

        private void TXTHAHomeTel_Enter(object sender, EventArgs e)
        {
            TXTHAHomeTel.BackColor = Color.Yellow;
        }

        private void TXTHAMobile_Enter(object sender, EventArgs e)
        {
            TXTHAMobile.BackColor = Color.Yellow;
        }

        private void TXTHAURL_Enter(object sender, EventArgs e)
        {
            TXTHAURL.BackColor = Color.Yellow;
        }

        private void TXTHAEmail_Enter(object sender, EventArgs e)
        {
            TXTHAEmail.BackColor = Color.Yellow;
        }

        private void TXTHAEmail_Leave(object sender, EventArgs e)
        {
            TXTHAEmail.BackColor = Color.White;
        }

        private void TXTHAURL_Leave(object sender, EventArgs e)
        {
            TXTHAURL.BackColor = Color.White;
        }

        /// <summary>
        /// Besides clearing the highlight, this looks up whether the typed mobile number or numbers
        /// are already stored on other contacts. If matches are found, it shows the strings the
        /// lookup returns. Text that contains "-" is handled as several numbers; any other text is
        /// one number and is trimmed first.
        /// </summary>
        private void TXTHAMobile_Leave(object sender, EventArgs e)
        {
            TXTHAMobile.BackColor = Color.White;

            // Collects every match. It stays empty when status is neither "new" nor "edit",
            // because no lookup runs then, so no message appears.
            List<string> isExistContacts = new List<string>();
            Public.Class1 clsPublic = new Public.Class1();
            // An empty box skips the lookup entirely. A box holding only spaces does not equal
            // string.Empty and has no "-", so it reaches the single-number branch and is trimmed
            // to an empty string before the lookup.
            if (TXTHAMobile.Text != string.Empty)
            {
                if (TXTHAMobile.Text.Contains("-"))
                {
                    // Example: "111-222-" splits into "111", "222" and "". The empty last part
                    // fails the check below, so only two lookups run.
                    string[] mobiles = TXTHAMobile.Text.Split('-');
                    // Each pass adds its matches to isExistContacts, so the results for every
                    // non-empty part reach the message below.
                    for (int i = 0; i < mobiles.Length; i++)
                    {
                        if (mobiles[i] != string.Empty)
                        {
                            // In new mode the first argument is 0. In edit mode it is the pk11
                            // value of grid11's current row, which needs grid11 to have a current
                            // cell. The same key goes with every part.
                            if (status == "new")
                            {
                                isExistContacts.AddRange(clsPublic.CheckMobileExistInContacts(0, mobiles[i], Public.PublicVars.fpCode));
                            }
                            if (status == "edit")
                            {
                                isExistContacts.AddRange(clsPublic.CheckMobileExistInContacts(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value), mobiles[i], Public.PublicVars.fpCode));
                            }
                        }
                    }
                }
                else
                {
                    if (status == "new")
                    {
                        // Unlike the split branch, this one replaces the list with the lookup
                        // result instead of appending to it.
                        isExistContacts = clsPublic.CheckMobileExistInContacts(0, TXTHAMobile.Text.Trim(), Public.PublicVars.fpCode);
                    }
                    if (status == "edit")
                    {
                        isExistContacts = clsPublic.CheckMobileExistInContacts(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value), TXTHAMobile.Text.Trim(), Public.PublicVars.fpCode);
                    }
                }


                // Only a non-empty result list builds and shows the message; otherwise leaving the
                // field shows nothing.
                if (isExistContacts.Count > 0)
                {
                    string Message = string.Empty;

                    Message = "این شماره موبایل برای ";
                    // Example with two matches A and B: the opening text, then a new line with A
                    // followed by the joining text, then a new line with B, then a new line with
                    // the closing text.
                    for (int j = 0; j < isExistContacts.Count; j++)
                    {
                        // Only the last entry leaves out the joining text. With a single match,
                        // the message is the opening text, that match and the closing text, each
                        // on its own line.
                        if (j == isExistContacts.Count - 1)
                        {
                            Message = Message + Environment.NewLine + isExistContacts[j];
                        }
                        else
                        {
                            Message = Message + Environment.NewLine + isExistContacts[j] + " و ";
                        }
                    }

                    Message = Message + Environment.NewLine + " ثبت شده";
                    // The box is informational, has only an OK button and right-aligns its text.
                    // The handler never changes TXTHAMobile.Text, so the numbers stay as typed
                    // whatever the lookup finds.
                    MessageBox.Show(Message, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        /// <summary>
        /// These Leave handlers only restore white. No duplicate check runs for telephone, web log,
        /// fax, postal code or address, as it does for the mobile field.
        /// </summary>
        private void TXTHAHomeTel_Leave(object sender, EventArgs e)
        {
            TXTHAHomeTel.BackColor = Color.White;
        }

        private void TXTHAWebLog_Leave(object sender, EventArgs e)
        {
            TXTHAWebLog.BackColor = Color.White;
        }

        private void TXTHAFax_Leave(object sender, EventArgs e)
        {
            TXTHAFax.BackColor = Color.White;
        }

        private void TXTHAHomePostalCode_Leave(object sender, EventArgs e)
        {
            TXTHAHomePostalCode.BackColor = Color.White;
        }

        private void TXTHAHomeAddress_Leave(object sender, EventArgs e)
        {
            TXTHAHomeAddress.BackColor = Color.White;
        }

        /// <summary>
        /// The scheme is not limited to textboxes. comboBoxEx3, and later comboBoxEx7 and
        /// comboBoxEx6, are painted the same way through their own BackColor.
        /// </summary>
        private void comboBoxEx3_Enter(object sender, EventArgs e)
        {
            comboBoxEx3.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The education handlers set yellow only. Each names its control directly, so a renamed or
        /// added field needs its own handler subscribed to that control's Enter event.
        /// </summary>
        private void TXTHAEducationReshteh_Enter(object sender, EventArgs e)
        {
            TXTHAEducationReshteh.BackColor = Color.Yellow;
        }

        private void TXTHAEducationGerayesh_Enter(object sender, EventArgs e)
        {
            TXTHAEducationGerayesh.BackColor = Color.Yellow;
        }

        private void TXTHAEducationUniversityName_Enter(object sender, EventArgs e)
        {
            TXTHAEducationUniversityName.BackColor = Color.Yellow;
        }

        private void TXTHAEducationStartDate_Enter(object sender, EventArgs e)
        {
            TXTHAEducationStartDate.BackColor = Color.Yellow;
        }

        private void TXTHAEducationEndDate_Enter(object sender, EventArgs e)
        {
            TXTHAEducationEndDate.BackColor = Color.Yellow;
        }

        private void TXTHAEducationMoadel_Enter(object sender, EventArgs e)
        {
            TXTHAEducationMoadel.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Each work-section handler uses the control field instead of sender. Copying a handler to
        /// a new field means changing the control name inside its body as well.
        /// </summary>
        private void TXTHAWorkName_Enter(object sender, EventArgs e)
        {
            TXTHAWorkName.BackColor = Color.Yellow;
        }

        private void TXTHAWorkManager_Enter(object sender, EventArgs e)
        {
            TXTHAWorkManager.BackColor = Color.Yellow;
        }

        private void TXTHAWorkAddress_Enter(object sender, EventArgs e)
        {
            TXTHAWorkAddress.BackColor = Color.Yellow;
        }

        private void TXTHAWorkTel_Enter(object sender, EventArgs e)
        {
            TXTHAWorkTel.BackColor = Color.Yellow;
        }

        private void TXTHAWorkDakheli_Enter(object sender, EventArgs e)
        {
            TXTHAWorkDakheli.BackColor = Color.Yellow;
        }

        private void TXTHAWorkFax_Enter(object sender, EventArgs e)
        {
            TXTHAWorkFax.BackColor = Color.Yellow;
        }

        private void TXTHAWorkPostalCode_Enter(object sender, EventArgs e)
        {
            TXTHAWorkPostalCode.BackColor = Color.Yellow;
        }

        private void TXTHAWorkType_Enter(object sender, EventArgs e)
        {
            TXTHAWorkType.BackColor = Color.Yellow;
        }

        private void TXTHAWorkBakhsh_Enter(object sender, EventArgs e)
        {
            TXTHAWorkBakhsh.BackColor = Color.Yellow;
        }

        private void TXTHAWorkSemat_Enter(object sender, EventArgs e)
        {
            TXTHAWorkSemat.BackColor = Color.Yellow;
        }

        private void TXTHAWorkDescription_Enter(object sender, EventArgs e)
        {
            TXTHAWorkDescription.BackColor = Color.Yellow;
        }

        /// <summary>
        /// These handlers assign Color.Yellow, the same literal every Enter handler in this file
        /// uses, so changing the highlight color means editing each handler one by one.
        /// </summary>
        private void TXTHAPajhooheshName_Enter(object sender, EventArgs e)
        {
            TXTHAPajhooheshName.BackColor = Color.Yellow;
        }

        private void TXTHAPajhooheshDate_Enter(object sender, EventArgs e)
        {
            TXTHAPajhooheshDate.BackColor = Color.Yellow;
        }

        private void TXTHAPajhooheshType_Enter(object sender, EventArgs e)
        {
            TXTHAPajhooheshType.BackColor = Color.Yellow;
        }

        private void TXTHAPajhooheshDescription_Enter(object sender, EventArgs e)
        {
            TXTHAPajhooheshDescription.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Amoozesh handlers follow the same one-control, one-handler pattern and share no
        /// state with each other.
        /// </summary>
        private void TXTHAAmoozeshName_Enter(object sender, EventArgs e)
        {
            TXTHAAmoozeshName.BackColor = Color.Yellow;
        }

        private void TXTHAAmoozeshInstitueName_Enter(object sender, EventArgs e)
        {
            TXTHAAmoozeshInstitueName.BackColor = Color.Yellow;
        }

        private void TXTHAAmoozeshNomreh_Enter(object sender, EventArgs e)
        {
            TXTHAAmoozeshNomreh.BackColor = Color.Yellow;
        }

        private void TXTHAAmoozeshStartDate_Enter(object sender, EventArgs e)
        {
            TXTHAAmoozeshStartDate.BackColor = Color.Yellow;
        }

        private void TXTHAAmoozeshEndDate_Enter(object sender, EventArgs e)
        {
            TXTHAAmoozeshEndDate.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Ten Savabeq handlers follow in a row, one per control. None depends on another, so their
        /// order of declaration has no effect on behavior.
        /// </summary>
        private void TXTHASavabeqName_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqName.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqStartDate_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqStartDate.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqEndDate_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqEndDate.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqSemat_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqSemat.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqAddress_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqAddress.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqTel_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqTel.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqEllat_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqEllat.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqManagerName_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqManagerName.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqSalary_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqSalary.BackColor = Color.Yellow;
        }

        private void TXTHASavabeqDescription_Enter(object sender, EventArgs e)
        {
            TXTHASavabeqDescription.BackColor = Color.Yellow;
        }

        /// <summary>
        /// C# names are case-sensitive, so any reference to TXTHAHamsarNAtionalCode further down
        /// must keep that exact spelling.
        /// </summary>
        private void TXTHAHamsarName_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarName.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarFamily_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarFamily.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarMostar_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarMostar.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarFatherName_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarFatherName.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarBirthDate_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarBirthDate.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarSHSH_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarSHSH.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarBirthPlace_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarBirthPlace.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarNAtionalCode_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarNAtionalCode.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarEducation_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarEducation.BackColor = Color.Yellow;
        }

        private void TXTHAHamsarReshteh_Enter(object sender, EventArgs e)
        {
            TXTHAHamsarReshteh.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The child-section handlers only set BackColor, just like the spouse-section handlers
        /// above.
        /// </summary>
        private void TXTHAChildName_Enter(object sender, EventArgs e)
        {
            TXTHAChildName.BackColor = Color.Yellow;
        }

        private void TXTHAChildBirthPlace_Enter(object sender, EventArgs e)
        {
            TXTHAChildBirthPlace.BackColor = Color.Yellow;
        }

        private void TXTHAChildNationalCode_Enter(object sender, EventArgs e)
        {
            TXTHAChildNationalCode.BackColor = Color.Yellow;
        }

        private void TXTHAChildGender_Enter(object sender, EventArgs e)
        {
            TXTHAChildGender.BackColor = Color.Yellow;
        }

        private void TXTHAChildBirthDate_Enter(object sender, EventArgs e)
        {
            TXTHAChildBirthDate.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Moaref and Zamen handlers that follow highlight their fields the same way, and each
        /// one touches only its own control.
        /// </summary>
        private void TXTHAMoarefName_Enter(object sender, EventArgs e)
        {
            TXTHAMoarefName.BackColor = Color.Yellow;
        }

        private void TXTHAMoarefTel_Enter(object sender, EventArgs e)
        {
            TXTHAMoarefTel.BackColor = Color.Yellow;
        }

        private void TXTHAZamenName_Enter(object sender, EventArgs e)
        {
            TXTHAZamenName.BackColor = Color.Yellow;
        }

        private void TXTHAZamenTel_Enter(object sender, EventArgs e)
        {
            TXTHAZamenTel.BackColor = Color.Yellow;
        }

        private void TXTHAZamenDescription_Enter(object sender, EventArgs e)
        {
            TXTHAZamenDescription.BackColor = Color.Yellow;
        }

        private void TXTHAZamenAddress_Enter(object sender, EventArgs e)
        {
            TXTHAZamenAddress.BackColor = Color.Yellow;
        }

        private void TXTHAZamenNationalCode_Enter(object sender, EventArgs e)
        {
            TXTHAZamenNationalCode.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Each handler here sets only BackColor and leaves Text unread, including
        /// TXTHAZamenNationalCode above.
        /// </summary>
        private void TXTHAZamenMadrak_Enter(object sender, EventArgs e)
        {
            TXTHAZamenMadrak.BackColor = Color.Yellow;
        }


        /// <summary>
        /// The Other section mixes textboxes with comboBoxEx7 and comboBoxEx6, and all of them use
        /// the same yellow BackColor on Enter.
        /// </summary>
        private void TXTHAOtherGozarnameh_Enter(object sender, EventArgs e)
        {
            TXTHAOtherGozarnameh.BackColor = Color.Yellow;
        }

        private void comboBoxEx7_Enter(object sender, EventArgs e)
        {
            comboBoxEx7.BackColor = Color.Yellow;
        }

        private void TXTHAOtherGovahinamehNo_Enter(object sender, EventArgs e)
        {
            TXTHAOtherGovahinamehNo.BackColor = Color.Yellow;
        }

        private void TXTHAOtherGovahinamehMotor_Enter(object sender, EventArgs e)
        {
            TXTHAOtherGovahinamehMotor.BackColor = Color.Yellow;
        }

        private void comboBoxEx6_Enter(object sender, EventArgs e)
        {
            comboBoxEx6.BackColor = Color.Yellow;
        }

        private void TXTHAOtherBimehNo_Enter(object sender, EventArgs e)
        {
            TXTHAOtherBimehNo.BackColor = Color.Yellow;
        }

        private void TXTHAOtherDescription_Enter(object sender, EventArgs e)
        {
            TXTHAOtherDescription.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The TXTHO handlers give the same highlighting to the second set of fields, those whose
        /// names start with TXTHO rather than TXTHA.
        /// </summary>
        private void TXTHOName_Enter(object sender, EventArgs e)
        {
            TXTHOName.BackColor = Color.Yellow;
        }

        private void TXTHOEqtesadiCode_Enter(object sender, EventArgs e)
        {
            TXTHOEqtesadiCode.BackColor = Color.Yellow;
        }

        private void TXTHOWorkType_Enter(object sender, EventArgs e)
        {
            TXTHOWorkType.BackColor = Color.Yellow;
        }

        private void TXTHOManagerName_Enter(object sender, EventArgs e)
        {
            TXTHOManagerName.BackColor = Color.Yellow;
        }

        private void TXTHORotbeh_Enter(object sender, EventArgs e)
        {
            TXTHORotbeh.BackColor = Color.Yellow;
        }

        private void TXTHOISO_Enter(object sender, EventArgs e)
        {
            TXTHOISO.BackColor = Color.Yellow;
        }

        private void TXTHOMainOfficeAddress_Enter(object sender, EventArgs e)
        {
            TXTHOMainOfficeAddress.BackColor = Color.Yellow;
        }

        private void TXTHOTel_Enter(object sender, EventArgs e)
        {
            TXTHOTel.BackColor = Color.Yellow;
        }

        private void TXTHOFax_Enter(object sender, EventArgs e)
        {
            TXTHOFax.BackColor = Color.Yellow;
        }

        private void TXTHOURL_Enter(object sender, EventArgs e)
        {
            TXTHOURL.BackColor = Color.Yellow;
        }

        private void TXTHOEmail_Enter(object sender, EventArgs e)
        {
            TXTHOEmail.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Units handlers each set BackColor on one control and have no link to the office
        /// fields above.
        /// </summary>
        private void TXTHOUnitsName_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsName.BackColor = Color.Yellow;
        }

        private void TXTHOUnitsTel_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsTel.BackColor = Color.Yellow;
        }

        private void TXTHOUnitsDakheli_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsDakheli.BackColor = Color.Yellow;
        }

        private void TXTHOUnitsDescription_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsDescription.BackColor = Color.Yellow;
        }

        private void TXTHOUnitsManagerName_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsManagerName.BackColor = Color.Yellow;
        }

        private void TXTHOUnitsAddress_Enter(object sender, EventArgs e)
        {
            TXTHOUnitsAddress.BackColor = Color.Yellow;
        }

        /// <summary>
        /// C# names are case-sensitive, so references to TXTHOFactoryMAnagerName must keep that
        /// exact spelling.
        /// </summary>
        private void TXTHOFactoryMAnagerName_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryMAnagerName.BackColor = Color.Yellow;
        }

        private void TXTHOFactoryAddress_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryAddress.BackColor = Color.Yellow;
        }

        private void TXTHOFactoryTel_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryTel.BackColor = Color.Yellow;
        }

        private void TXTHOFactoryFax_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryFax.BackColor = Color.Yellow;
        }

        private void TXTHOFactoryURL_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryURL.BackColor = Color.Yellow;
        }

        private void TXTHOFactoryEmail_Enter(object sender, EventArgs e)
        {
            TXTHOFactoryEmail.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Tolidi handlers use the same direct control reference and the same fixed yellow as
        /// every other Enter handler here.
        /// </summary>
        private void TXTHOTolidiName_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiName.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiOfficeAddress_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiOfficeAddress.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiFactoryAddress_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiFactoryAddress.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiTel_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiTel.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiFax_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiFax.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiManagerName_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiManagerName.BackColor = Color.Yellow;
        }

        private void TXTHOTolidiEmail_Enter(object sender, EventArgs e)
        {
            TXTHOTolidiEmail.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Namayandegi handlers repeat the pattern, and none of them reads the field's text.
        /// </summary>
        private void TXTHONamayandegiName_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiName.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiAddress_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiAddress.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiTel_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiTel.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiURL_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiURL.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiFax_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiFax.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiManagerName_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiManagerName.BackColor = Color.Yellow;
        }

        private void TXTHONamayandegiEmail_Enter(object sender, EventArgs e)
        {
            TXTHONamayandegiEmail.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Project Enter handlers run up to TXTHOProjectKarfarma, and the Leave handlers that
        /// follow undo them.
        /// </summary>
        private void TXTHOProjectName_Enter(object sender, EventArgs e)
        {
            TXTHOProjectName.BackColor = Color.Yellow;
        }

        private void TXTHOProjectType_Enter(object sender, EventArgs e)
        {
            TXTHOProjectType.BackColor = Color.Yellow;
        }

        private void TXTHOProjectDescription_Enter(object sender, EventArgs e)
        {
            TXTHOProjectDescription.BackColor = Color.Yellow;
        }

        private void TXTHOProjectStartDate_Enter(object sender, EventArgs e)
        {
            TXTHOProjectStartDate.BackColor = Color.Yellow;
        }

        private void TXTHOProjectEndDate_Enter(object sender, EventArgs e)
        {
            TXTHOProjectEndDate.BackColor = Color.Yellow;
        }

        private void TXTHOProjectKarfarma_Enter(object sender, EventArgs e)
        {
            TXTHOProjectKarfarma.BackColor = Color.Yellow;
        }

        /// <summary>
        /// These Leave handlers are declared in the reverse order of their Enter handlers. That has
        /// no effect, because each runs only for its own control's Leave event and always sets
        /// White.
        /// </summary>
        private void TXTHOProjectKarfarma_Leave(object sender, EventArgs e)
        {
            TXTHOProjectKarfarma.BackColor = Color.White;
        }

        private void TXTHOProjectEndDate_Leave(object sender, EventArgs e)
        {
            TXTHOProjectEndDate.BackColor = Color.White;
        }

        private void TXTHOProjectStartDate_Leave(object sender, EventArgs e)
        {
            TXTHOProjectStartDate.BackColor = Color.White;
        }

        private void TXTHOProjectDescription_Leave(object sender, EventArgs e)
        {
            TXTHOProjectDescription.BackColor = Color.White;
        }

        private void TXTHOProjectType_Leave(object sender, EventArgs e)
        {
            TXTHOProjectType.BackColor = Color.White;
        }
    }
}
