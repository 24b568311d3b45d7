/*
 * Partial form handlers for a contacts screen. The Activated handler reads pending values that
 * other code leaves in this form's fields: record keys, account codes, a new-contact row, a save
 * request and the static status1. It applies each one to the grid and inputs and then resets it,
 * so each request is handled on one activation only. The remaining handlers move focus between
 * inputs with Return/Up/Down, highlight the focused input, warn about mobile numbers already in
 * use, open the group dialogs, print the customer list, import rows from Excel, and offer a save
 * prompt when the form closes while a new entry has unsaved text.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Public;
using System.Data.SqlClient;
using DevComponents.DotNetBar;
using Public.DBManagement;
using System.Threading;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using System.Runtime.CompilerServices;

namespace Dossiers.Contacts
{
    public partial class ContactsSimple1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs each time the form gains focus, for example when a child dialog closes. Each block
        /// tests one pending field, applies it and resets it, and the blocks run in a fixed order.
        /// In the account blocks a level's reset only touches the levels below it, and those
        /// levels' blocks run later. Example: if both kolPK and moeenPK are set, the kol block
        /// zeroes moeenTextBox, then the moeen block sets moeenTextBox.Tag to moeenPK, so the lower
        /// selection survives.
        /// </summary>
        void ContactsSimple1_Activated(object sender, EventArgs e)
        {
            // Zero means nothing is pending. The key is cleared after GetInfoNobatDehi so the next
            // activation does not load it again.
            if (nobatDehiPK != 0)
            {
                this.GetInfoNobatDehi();
                nobatDehiPK = 0;
            }

            if (contactPK != 0)
            {
                // Compares the pk cells as strings. The first match becomes the current cell
                // through its "name" column. If no row matches, the current cell stays where it
                // was, but grid1_Select still runs at the end of this block.
                for (int a = 0; a < grid1.Rows.Count; a++)
                {
                    if (grid1["pk", a].Value.ToString() == contactPK.ToString())
                    {
                        grid1.CurrentCell = grid1["name", a];
                        break;
                    }
                }

                contactPK = 0;

                grid1_Select();
            }

            // Only row 0 of GetNewContact is read. toolStripButton1's click handler runs before
            // the inputs are filled, so the row's values replace anything that handler writes into
            // them.
            if (GetNewContact.Rows.Count > 0)
            {
                toolStripButton1.PerformClick();

                textBox1.Text = GetNewContact.Rows[0]["haName"].ToString();
                textBox10.Text = GetNewContact.Rows[0]["haFamily"].ToString();
                textBox11.Text = GetNewContact.Rows[0]["hoName"].ToString();
                textBox7.Text = GetNewContact.Rows[0]["haMobile"].ToString();
                textBox12.Text = GetNewContact.Rows[0]["haWorkTel"].ToString();
                urlTxt.Text = GetNewContact.Rows[0]["HAUrl"].ToString();
                textBox13.Text = GetNewContact.Rows[0]["HAWorkAddress"].ToString();
                richTextBox1.Text = GetNewContact.Rows[0]["description"].ToString();

                // Selects the first drop-down item whose Tag, as Int64, equals ashnaeePK. If no
                // Tag matches, the selection is left unchanged.
                for (int a = 0; a < radDropDownList2.Items.Count; a++)
                {
                    if (Convert.ToInt64(radDropDownList2.Items[a].Tag) == Convert.ToInt64(GetNewContact.Rows[0]["ashnaeePK"]))
                    {
                        radDropDownList2.SelectedIndex = a;
                        break;
                    }
                }

                // "0" means no country. countryCBOPK is read by the same index as
                // countryCBO.Items, so item a is chosen when countryCBOPK[a] equals the row's
                // countryPK.
                if (GetNewContact.Rows[0]["countryPK"].ToString() != "0")
                {
                    for (var a = 0; a < countryCBO.Items.Count; a++)
                    {
                        if (countryCBOPK[a] == Convert.ToInt64(GetNewContact.Rows[0]["countryPK"]))
                        {
                            countryCBO.SelectedIndex = a;
                            break;
                        }
                    }
                }

                // The province lookup follows the same rule: skip on "0", otherwise match
                // ostanCBOPK by item index.
                if (GetNewContact.Rows[0]["ostanPK"].ToString() != "0")
                {
                    for (var a = 0; a < ostanCBO.Items.Count; a++)
                    {
                        if (ostanCBOPK[a] == Convert.ToInt64(GetNewContact.Rows[0]["ostanPK"]))
                        {
                            ostanCBO.SelectedIndex = a;
                            break;
                        }
                    }
                }

                // The city lookup follows the same rule, using cityCBOPK.
                if (GetNewContact.Rows[0]["cityPK"].ToString() != "0")
                {
                    for (var a = 0; a < cityCBO.Items.Count; a++)
                    {
                        if (cityCBOPK[a] == Convert.ToInt64(GetNewContact.Rows[0]["cityPK"]))
                        {
                            cityCBO.SelectedIndex = a;
                            break;
                        }
                    }
                }

                // Emptying the table makes this fill run only once; the next activation sees zero
                // rows and skips the block.
                GetNewContact.Rows.Clear();
            }

            // Reloads the grid with 'shenasaee' contacts that have relatedCRMContact 0 and the
            // current fpCode, then looks for shenasaeePK among them. The toolbar and tabs are
            // hidden only when the row is found.
            if (shenasaeePK > 0)
            {
                this.list1_Refresh("select * from contacts where type = 'shenasaee' and relatedCRMContact = 0 and fpCode = " + PublicVars.fpCode);

                for (int a = 0; a < grid1.Rows.Count; a++)
                {
                    if (Convert.ToInt64(grid1["pk", a].Value) == shenasaeePK)
                    {
                        grid1.CurrentCell = grid1["name", a];

                        toolStrip1.Visible = false;
                        tabItem8.Visible = false;
                        tabItem7.Visible = false;
                        tabItem6.Visible = false;
                        tabItem5.Visible = false;
                        tabItem4.Visible = false;
                        tabItem2.Visible = false;

                        grid1_Select();

                        break;
                    }
                }

                // Reset whether or not a row matched, so a missing key is not retried on the next
                // activation.
                shenasaeePK = 0;
            }

            #region kol, moeen ...
            // The PK blocks set only the Tag of an account box. The Code blocks set its Text and
            // raise codeChanges. Either kind resets every lower level's Text and Tag to "0" and 0.
            if (kolPK != 0)
            {
                kolTextBox.Tag = kolPK;

                kolPK = 0;

                moeenTextBox.Text = "0";
                moeenTextBox.Tag = 0;

                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // codeChanges is raised before Text is assigned, so any handler that reacts to the
            // text change can already see the flag.
            if (kolCode != 0)
            {
                codeChanges = true;
                kolTextBox.Text = kolCode.ToString();

                kolCode = 0;

                moeenTextBox.Text = "0";
                moeenTextBox.Tag = 0;

                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Second level: only the four tafsili levels below it are reset.
            if (moeenPK != 0)
            {
                moeenTextBox.Tag = moeenPK;

                moeenPK = 0;

                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Same as the moeen PK block, but it writes the code into Text and raises codeChanges.
            if (moeenCode != 0)
            {
                codeChanges = true;
                moeenTextBox.Text = moeenCode.ToString();

                moeenCode = 0;

                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Third level: tafsili2 through tafsili4 are reset.
            if (tafsili1PK != 0)
            {
                tafsili1TextBox.Tag = tafsili1PK;

                tafsili1PK = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Code counterpart of the tafsili1 block above.
            if (tafsili1Code != 0)
            {
                codeChanges = true;
                tafsili1TextBox.Text = tafsili1Code.ToString();

                tafsili1Code = 0;

                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Only tafsili3 and tafsili4 lie below this level.
            if (tafsili2PK != 0)
            {
                tafsili2TextBox.Tag = tafsili2PK;

                tafsili2PK = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Code counterpart of the tafsili2 block; it resets the same two lower levels.
            if (tafsili2Code != 0)
            {
                codeChanges = true;
                tafsili2TextBox.Text = tafsili2Code.ToString();
                tafsili2Code = 0;

                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Only tafsili4 lies below this level.
            if (tafsili3PK != 0)
            {
                tafsili3TextBox.Tag = tafsili3PK;

                tafsili3PK = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Code counterpart of the tafsili3 block.
            if (tafsili3Code != 0)
            {
                codeChanges = true;
                tafsili3TextBox.Text = tafsili3Code.ToString();

                tafsili3Code = 0;

                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }

            // Lowest level, so there is nothing below it to reset.
            if (tafsili4PK != 0)
            {
                tafsili4TextBox.Tag = tafsili4PK;

                tafsili4PK = 0;
            }

            // Lowest level in code form: it sets Text and codeChanges only.
            if (tafsili4Code != 0)
            {
                codeChanges = true;

                tafsili4TextBox.Text = tafsili4Code.ToString();

                tafsili4Code = 0;
            }
            #endregion
            // The flag is cleared before the click. If the save handler makes the form activate
            // again, the save is not triggered a second time.
            if (doSave)
            {
                doSave = false;
                buttonX1.PerformClick();
            }

            #region checking
            // status1 is static and shared by every instance of this form. This branch handles
            // only the "lead" and "shenasaee" types. For any other type, status1 stays "edit" and
            // is checked again on each activation.
            if (status1 == "edit")
            {
                if (contactType == "lead" || contactType == "shenasaee")
                {
                    if (contactType == "lead")
                    {
                        // Lead contacts are listed without an fpCode filter. Shenasaee contacts
                        // below are limited to the current fpCode.
                        this.list1_Refresh("select * from contacts where (type ='" + contactType + "') order by HAFamily,HAName");
                    }

                    if (contactType == "shenasaee")
                    {
                        this.list1_Refresh("select * from contacts where (type ='" + contactType + "') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName");
                    }

                    // Reselects the record that was being edited, identified by
                    // GetNewContactOldPK, and loads it with grid1_Select.
                    for (int a = 0; a < grid1.Rows.Count; a++)
                    {
                        if (Convert.ToInt64(grid1["pk", a].Value) == GetNewContactOldPK)
                        {
                            grid1.CurrentCell = grid1["name", a];
                            this.grid1_Select();
                            break;
                        }
                    }

                    // Copies the shared status into this instance's status, which the mobile check
                    // in textBox7_Leave reads.
                    this.status = ContactsSimple1.status1;

                    toolStripButton1.Visible = false;
                    toolStripButton3.Visible = false;
                    toolStripButton9.Visible = false;
                    toolStripButton12.Visible = false;
                    toolStripButton20.Visible = false;
                    toolStripButton13.Visible = false;
                    toolStripButton19.Visible = false;
                    toolStripButton14.Visible = false;
                    toolStripButton10.Visible = false;
                    toolStripButton6.Visible = false;

                    tabItem4.Visible = false;
                    tabItem2.Visible = false;
                    tabItem5.Visible = false;
                    tabItem6.Visible = false;
                    tabItem7.Visible = false;
                    tabItem8.Visible = false;

                    panelEx2.Visible = false;

                    toolStripSeparator3.Visible = false;

                    // Cleared last, so this setup is applied once per request.
                    status1 = "";
                }
            }

            // Only the shenasaee type is handled. ItemsClear runs after the list reloads and
            // before the row is selected, so grid1_Select fills inputs that have already been
            // cleared.
            if (status1 == "new")
            {
                if (contactType == "shenasaee")
                {
                    this.list1_Refresh("select * from contacts where (type ='" + contactType + "') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName");
                    ItemsClear();

                    for (int a = 0; a < grid1.Rows.Count; a++)
                    {
                        if (Convert.ToInt64(grid1["pk", a].Value) == GetNewContactOldPK)
                        {
                            grid1.CurrentCell = grid1["name", a];
                            this.grid1_Select();
                            break;
                        }
                    }

                    status1 = string.Empty;
                }
            }
            #endregion
        }


        /// <summary>
        /// Ticks the "tik" cell of every grid row. The next handler clears them all.
        /// </summary>
        void toolStripButton2_Click(object sender, EventArgs e)
        {
            for (int a = 0; a < grid1.Rows.Count; a++)
            {
                grid1["tik", a].Value = true;
            }
        }
        void toolStripButton5_Click(object sender, EventArgs e)
        {
            for (int a = 0; a < grid1.Rows.Count; a++)
            {
                grid1["tik", a].Value = false;
            }
        }
        /// <summary>
        /// Focused inputs turn yellow and go back to white on Leave. The same pattern repeats for
        /// many inputs below.
        /// </summary>
        private void textBox4_Enter(object sender, EventArgs e)
        {
            this.textBox4.BackColor = System.Drawing.Color.Yellow;
        }
        private void textBox5_Enter(object sender, EventArgs e)
        {
            this.textBox5.BackColor = System.Drawing.Color.Yellow;
        }
        private void textBox4_Leave(object sender, EventArgs e)
        {
            this.textBox4.BackColor = System.Drawing.Color.White;
        }
        private void textBox5_Leave(object sender, EventArgs e)
        {
            this.textBox5.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Up moves to textBox6. Return or Down moves to textBox14.
        /// </summary>
        void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.textBox6.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.textBox14.Focus();
            }
        }
        /// <summary>
        /// Up moves to textBox14. Return or Down moves to textBox8.
        /// </summary>
        void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.textBox14.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.textBox8.Focus();
            }
        }





        /// <summary>
        /// Opens Group1 modally. Afterwards, if ContactsGroups2 has no rows for the current fpCode,
        /// it shows a notice and opens Group2 as well. The group combo is then refreshed in either
        /// case. Any exception is shown as a message box.
        /// </summary>
        void گروه1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Group1 t = new Group1();
                t.ShowDialog();

                DataTable dt = new DataTable();

                dt = DBManagement.MainAction.PublicSelect("select * from ContactsGroups2 where fpCode = "+PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    MessageBox.Show("لطفا گروه 2 را نیز تکمیل کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Group2 t2 = new Group2();
                    t2.ShowDialog();
                }
                combo1_Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Opens Group2 modally only; the group combo is not refreshed here.
        /// </summary>
        void گروه2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Group2 t = new Group2();
            t.ShowDialog();
        }
        /// <summary>
        /// Builds a report of customer contacts for the current fpCode. An empty result returns
        /// without any message.
        /// </summary>
        void toolStripButton9_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();

                dt = DBManagement.MainAction.PublicSelect("select HAHomeAddress,HAName,HAFamily,HOName,HAWorkTel,HAHomeTel,HAMobile,HOMainOfficeeTel from contacts where (type = 'customer') and fpcode = " + PublicVars.fpCode + " order by HAFamily,HAName,HOName");

                if (dt.Rows.Count < 1)
                {
                    return;
                }

                DataTable dt2 = new DataTable();

                // Flattens each contact into three string columns for the report template.
                dt2.Columns.Add("name", typeof(string));
                dt2.Columns.Add("tel", typeof(string));
                dt2.Columns.Add("address", typeof(string));

                for (int a = 0; a < dt.Rows.Count; a++)
                {
                    DataRow dr = dt2.NewRow();

                    // Parts are joined with single spaces even when empty. Example: family "A",
                    // name "B" and an empty office name give "A B " with a trailing space. The tel
                    // column joins four phone fields in the same way.
                    dr["name"] = dt.Rows[a]["HAFamily"].ToString() + " " + dt.Rows[a]["HAName"].ToString()+" "+dt.Rows[a]["HOName"].ToString();
                    dr["tel"] = dt.Rows[a]["HAHomeTel"].ToString() + " " + dt.Rows[a]["HAWorkTel"].ToString() + " " + dt.Rows[a]["HAMobile"].ToString() + " " + dt.Rows[a]["HOMainOfficeeTel"].ToString();
                    dr["address"] = dt.Rows[a]["HAHomeAddress"].ToString();

                    dt2.Rows.Add(dr);
                }

                StiReport report = new StiReport();

                // The data is registered before the template is loaded and compiled. The report is
                // then shown with this form as its owner.
                report.RegData(dt2);

                StiViewerControl viewerControl = new StiViewerControl();

                viewerControl.Report = report;

                report.Load(Application.StartupPath + @"\print\dossiers\contacts\contact1.mrt");

                report.Compile();

                viewerControl.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        void comboBoxEx4_Enter(object sender, EventArgs e)
        {
            this.comboBoxEx4.BackColor = Color.Yellow;
        }
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.Yellow;
        }
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.White;
        }
        private void comboBoxEx4_Leave(object sender, EventArgs e)
        {
            this.comboBoxEx4.BackColor = Color.White;
        }


        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }


        /// <summary>
        /// Return moves focus from nTextBox1 to comboBoxEx4, and from comboBoxEx4 on to buttonX1.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.comboBoxEx4.Focus();
            }
        }

        private void comboBoxEx4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonX1.Focus();
            }
        }

        /// <summary>
        /// Up moves to textBox13. Return or Down moves to textBox4.
        /// </summary>
        void textBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.textBox13.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.textBox4.Focus();
            }
        }

        private void textBox6_Enter(object sender, EventArgs e)
        {
            this.textBox6.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox6_Leave(object sender, EventArgs e)
        {
            this.textBox6.BackColor = System.Drawing.Color.White;
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            this.textBox7.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Besides resetting the color, this warns when the mobile number is already stored for
        /// other contacts. An empty box skips the check.
        /// </summary>
        private void textBox7_Leave(object sender, EventArgs e)
        {
            this.textBox7.BackColor = System.Drawing.Color.White;

            List<string> customerExistsInfo = new List<string>();

            Class1 cc = new Class1();

            if (textBox7.Text != string.Empty)
            {
                // A '-' separates several numbers. Each non-empty piece is checked and its results
                // are added to the list. Example: "a-b-" checks "a" and "b" and skips the trailing
                // empty piece. The pieces are not trimmed, but the single-number path below is.
                if (this.textBox7.Text.Contains("-"))
                {
                    string[] spl = this.textBox7.Text.Split('-');

                    for (int a = 0; a < spl.Length; a++)
                    {
                        if (spl[a] != string.Empty)
                        {
                            // In new mode 0 is passed as the first argument. In edit mode the pk
                            // of the grid's current row is passed. If status is neither value,
                            // nothing is checked and no warning appears.
                            if (status == "new")
                            {
                                customerExistsInfo.AddRange(cc.CheckMobileExistInContacts(0, spl[a], PublicVars.fpCode));
                            }
                            if (status == "edit")
                            {
                                customerExistsInfo.AddRange(cc.CheckMobileExistInContacts(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), spl[a], PublicVars.fpCode));
                            }
                        }
                    }
                }
                else
                {
                    if (status == "new")
                    {
                        customerExistsInfo = cc.CheckMobileExistInContacts(0, this.textBox7.Text.Trim(), PublicVars.fpCode);
                    }
                    if (status == "edit")
                    {
                        customerExistsInfo = cc.CheckMobileExistInContacts(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), this.textBox7.Text.Trim(), PublicVars.fpCode);
                    }
                }

                // One match per line, with a connector string after every entry except the last.
                // RightAlign suits the right-to-left message text.
                if (customerExistsInfo.Count > 0)
                {
                    string message = string.Empty;

                    message = "این شماره موبایل برای ";

                    for (int a = 0; a < customerExistsInfo.Count; a++)
                    {
                        if (a == customerExistsInfo.Count - 1)
                        {
                            message = message + Environment.NewLine + customerExistsInfo[a];
                        }
                        else
                        {
                            message = message + Environment.NewLine + customerExistsInfo[a] + " و ";
                        }
                    }

                    message = message + Environment.NewLine + " ثبت شده";

                    MessageBox.Show(message, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        /// <summary>
        /// Return or Down moves to textBox13. Up moves to textBox12.
        /// </summary>
        private void textBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.textBox13.Focus();
            }

            if (e.KeyCode == Keys.Up)
            {
                this.textBox12.Focus();
            }
        }

        /// <summary>
        /// Calls FieldsValidation with the "contacts" table for each listed column in turn.
        /// </summary>
        private void FieldsValidation1()
        {
            FieldsValidation("contacts", "haname");
            FieldsValidation("contacts", "hafamily");
            FieldsValidation("contacts", "honame");
            FieldsValidation("contacts", "hahometel");
            FieldsValidation("contacts", "haworktel");
            FieldsValidation("contacts", "hamobile");
            FieldsValidation("contacts", "hahomeaddress");
            FieldsValidation("contacts", "HOMainOfficeAddress");
            FieldsValidation("contacts", "hanationalcode");
            FieldsValidation("contacts", "shenasehmelli");
            FieldsValidation("contacts", "hoeqtesadicode");
            FieldsValidation("contacts", "haemail");
            FieldsValidation("contacts", "haworkpostalcode");
            FieldsValidation("contacts", "description");
            FieldsValidation("contacts", "hesabno");
        }

        /// <summary>
        /// Runs once, after the form is first shown. performNew clicks toolStripButton1 once and is
        /// then reset. A non-empty source clicks it again and is not reset here, so with both set
        /// the button is clicked twice.
        /// </summary>
        private void ContactsSimple1_Shown(object sender, EventArgs e)
        {
            try
            {
                this.FieldsValidation1();

                if (performNew)
                {
                    toolStripButton1.PerformClick();
                    performNew = false;
                }

                this.textBox3.Focus();

                if (source != string.Empty)
                {
                    this.toolStripButton1.PerformClick();
                }

                // When the new contact comes from a lead, the list area is hidden and the grid
                // disabled, so no other record can be picked.
                if (GetNewContactSource == "lead")
                {
                    panelEx15.Visible = false;
                    grid1.Enabled = false;
                    buttonX2.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Return moves from calendar2 to radCheckedDropDownList1.
        /// </summary>
        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.radCheckedDropDownList1.Focus();
            }
        }

        /// <summary>
        /// Return or Down moves to postalCodeTxt. Up moves to textBox5.
        /// </summary>
        private void textBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.postalCodeTxt.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                this.textBox5.Focus();
            }
        }

        /// <summary>
        /// The input language switches on entering this box and switches back in its Leave handler.
        /// </summary>
        private void textBox8_Enter(object sender, EventArgs e)
        {
            this.textBox8.BackColor = System.Drawing.Color.Yellow;

            Class1.SetLanguageToEnglish();
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            this.textBox8.BackColor = System.Drawing.Color.White;

            Class1.SetLanguageToPersian();
        }

        /// <summary>
        /// Up moves to textBox9. Return or Down moves to comboBox1.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.textBox9.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.comboBox1.Focus();
            }
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            this.nTextBox2.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Return moves on only while the box is empty. Once it has text, Return is left to the
        /// rich text box.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (richTextBox1.Text == string.Empty)
                {
                    this.calendar2.Focus();
                }
            }
        }

        private void richTextBox1_Enter(object sender, EventArgs e)
        {
            this.richTextBox1.BackColor = Color.Yellow;
        }

        private void richTextBox1_Leave(object sender, EventArgs e)
        {
            this.richTextBox1.BackColor = Color.White;
        }

        private void comboBoxEx5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.textBox1.Focus();
            }
        }
        /// <summary>
        /// Entering the combo also opens its drop-down list.
        /// </summary>
        private void comboBoxEx5_Enter(object sender, EventArgs e)
        {
            this.comboBoxEx5.BackColor = Color.Yellow;
            this.comboBoxEx5.DroppedDown = true;
        }

        private void comboBoxEx5_Leave(object sender, EventArgs e)
        {
            this.comboBoxEx5.BackColor = Color.White;
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears searchQuery on every close. For a new entry opened with a source, source is only
        /// cleared. Otherwise, if textBox1 has text, the DoSave dialog opens with this form's name.
        /// The close itself is never cancelled here.
        /// </summary>
        private void ContactsSimple1_FormClosing(object sender, FormClosingEventArgs e)
        {
            searchQuery = string.Empty;

            if (status == "new")
            {
                if (source != string.Empty)
                {
                    source = string.Empty;
                }
                else
                {
                    if (textBox1.Text != string.Empty)
                    {
                        DoSave ds = new DoSave("ContactsSimple1");
                        ds.ShowDialog();
                    }
                }
            }
        }

        private void textBox9_Enter(object sender, EventArgs e)
        {
            this.textBox9.BackColor = Color.Yellow;
        }

        private void textBox9_Leave(object sender, EventArgs e)
        {
            this.textBox9.BackColor = Color.White;
        }

        /// <summary>
        /// Up moves to textBox8. Return or Down moves to nTextBox2.
        /// </summary>
        private void textBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.textBox8.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                this.nTextBox2.Focus();
            }
        }

        /// <summary>
        /// Imports contacts from a workbook at a fixed path, opened read-only. Each data row goes
        /// through the same steps as a manual entry: toolStripButton1, fill the inputs, then
        /// buttonX1 to save.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            #region excel
            Microsoft.Office.Interop.Excel.Application ObjExcel = null;
            Microsoft.Office.Interop.Excel.Workbook ObjWorkBook = null;

            ObjExcel = new Microsoft.Office.Interop.Excel.Application();

            System.Globalization.CultureInfo OrigCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is set to en-US before the workbook calls. OrigCulture keeps the
            // previous culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            ObjWorkBook = ObjExcel.Workbooks.Open(@"d:\tbl_customer.xlsx",
                       0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);

            Microsoft.Office.Interop.Excel.Worksheet ObjWorkSheet;
            Microsoft.Office.Interop.Excel.Range ObjRange;

            ObjWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)ObjWorkBook.Worksheets[1];
            ObjRange = ObjWorkSheet.UsedRange;
            string mess = string.Empty;

            // Row 1 is skipped as a header. Rows run through UsedRange.Rows.Count.
            for (int a = 2; a <= ObjRange.Rows.Count; a++)
            {
                try
                {
                    toolStripButton1.PerformClick();

                    // Column 1 fills textBox1. Columns 2 to 4 are joined with '-' into textBox2,
                    // and columns 5 and 6 into textBox7, where textBox7_Leave's split reads them.
                    // Columns 7, 8, 9, 11 and 12 fill the remaining inputs; column 10 is not read.
                    textBox1.Text = (ObjRange.Cells[a, 1] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();

                    comboBoxEx1.SelectedIndex = 0;
                    comboBoxEx2.SelectedIndex = 0;
                    comboBoxEx5.SelectedIndex = 0;
                    textBox2.Text = (ObjRange.Cells[a, 2] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim() + "-" + (ObjRange.Cells[a, 3] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim() + "-" + (ObjRange.Cells[a, 4] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    textBox7.Text = (ObjRange.Cells[a, 5] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim() + "-" + (ObjRange.Cells[a, 6] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    textBox6.Text = (ObjRange.Cells[a, 7] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    textBox9.Text = (ObjRange.Cells[a, 8] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    textBox5.Text = (ObjRange.Cells[a, 9] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    textBox4.Text = (ObjRange.Cells[a, 11] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    richTextBox1.Text = (ObjRange.Cells[a, 12] as Microsoft.Office.Interop.Excel.Range).Value2.ToString().Trim();
                    this.buttonX1.PerformClick();
                }
                catch
                {
                    // An exception on any row, such as an empty cell whose Value2 is null, shows
                    // that row's number and moves on to the next row.
                    MessageBox.Show(a.ToString());
                }
            }
            #endregion
        }
    }
}
