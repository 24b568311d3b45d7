/*
 * Event handlers for a contacts form. They toggle row marks in grids, fill default account codes
 * when the form creates a new contact, and step focus between text boxes by key, highlighting the
 * focused box. They also open modal dialogs and refresh lists once each dialog closes, delete a
 * letter and log the deletion, and load statement or history views when tabs change. Most handlers
 * share the `status` field ("new" or "edit") and the key in the "pk" column of `grid1`'s current
 * row. The actions that change data call `grid1_Select` afterwards to reload the grids.
 */
using MainDB = Public.DBManagement.MainDB;
using CRM;
using Dossiers;
using Dossiers.Contacts;
using DevComponents.DotNetBar.Controls;
using Public;
using Public.DBManagement;
using Public.CustomersHistory;
using Public.Letters;
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the "tik2" mark of the current row and then moves the cursor, so rows
            // can be marked one after another from the keyboard.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid2.Rows.Count > 0)
                    {
                        // `Convert.ToBoolean` turns a null cell value into false, so an empty cell
                        // counts as unmarked and becomes true.
                        if (!Convert.ToBoolean(grid2["tik2", grid2.CurrentCell.RowIndex].Value))
                            grid2["tik2", grid2.CurrentCell.RowIndex].Value = true;
                        else
                            grid2["tik2", grid2.CurrentCell.RowIndex].Value = false;
                        try
                        {
                            // On the last row the cursor moves to column 2 of the same row.
                            // Otherwise it drops to column 1 of the next row. Any failure while
                            // moving is ignored, so the toggle still stands.
                            if ((grid2.Rows.Count - 1) == grid2.CurrentCell.RowIndex)
                                grid2.CurrentCell = grid2[2, grid2.CurrentCell.RowIndex];
                            else
                                grid2.CurrentCell = grid2[1, grid2.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void comboBoxEx5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting index 3 while creating a contact first calls `GetCustomerCodes`, then runs
            // the lookup in the next block, which has the same condition.
            if (comboBoxEx5.SelectedIndex == 3)
            {
                if (status == "new")
                {
                    GetCustomerCodes();
                }
            }
            if (comboBoxEx5.SelectedIndex == 3)
            {
                if (status == "new")
                {
                    DataTable dt = new DataTable();
                    // Only the first row of the result is used. That row holds the default ids for
                    // the current `fpCode`.
                    dt = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from jarishorakaDefCodes where fpCode = " + PublicVars.fpCode);
                    // With no row, a notice is shown and the combo goes back to index 0, so index
                    // 3 can't stay selected without defaults.
                    if (dt.Rows.Count < 1)
                    {
                        MessageBox.Show("کدینگ جاری شرکاء تعریف نشده است ، لطفا ابتدا آن را تعریف نمائید. جهت تعریف جاری شرکاء به قسمت معرفی کدینگ پیش فرض در قسمت تنظیمات مراجعه نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        comboBoxEx5.SelectedIndex = 0;
                    }
                    else
                    {
                        // Each text box shows the code that `CommonHelpers` builds from the stored
                        // id, while its `Tag` keeps the raw id from the row.
                        kolTextBox.Text = CommonHelpers.GetKolCode(Convert.ToInt64(dt.Rows[0]["kol"]), PublicVars.fpCode);
                        kolTextBox.Tag = dt.Rows[0]["kol"];

                        moeenTextBox.Text = CommonHelpers.GetMoeenCode(Convert.ToInt64(dt.Rows[0]["moeen"]), PublicVars.fpCode);
                        moeenTextBox.Tag = dt.Rows[0]["moeen"];

                        tafsili1TextBox.Text = CommonHelpers.GetTafsili1Code(Convert.ToInt64(dt.Rows[0]["tafsili1"]), PublicVars.fpCode);
                        tafsili1TextBox.Tag = dt.Rows[0]["tafsili1"];

                        tafsili2TextBox.Text = CommonHelpers.GetTafsili2Code(Convert.ToInt64(dt.Rows[0]["tafsili2"]), PublicVars.fpCode);
                        tafsili2TextBox.Tag = dt.Rows[0]["tafsili2"];

                        tafsili3TextBox.Text = CommonHelpers.GetTafsili3Code(Convert.ToInt64(dt.Rows[0]["tafsili3"]), PublicVars.fpCode);
                        tafsili3TextBox.Tag = dt.Rows[0]["tafsili3"];

                        tafsili4TextBox.Text = CommonHelpers.GetTafsili4Code(Convert.ToInt64(dt.Rows[0]["tafsili4"]), PublicVars.fpCode);
                        tafsili4TextBox.Tag = dt.Rows[0]["tafsili4"];

                        // `LAst` names the deepest level set in the defaults. The checks below
                        // overwrite one box's text with a number from `CommonHelpers`, while that
                        // box's `Tag` keeps the default id.
                        string LAst = CommonHelpers.GetMaliCodesLastLevel(Convert.ToInt64(dt.Rows[0]["kol"]), Convert.ToInt64(dt.Rows[0]["moeen"]), Convert.ToInt64(dt.Rows[0]["tafsili1"]), Convert.ToInt64(dt.Rows[0]["tafsili2"]), Convert.ToInt64(dt.Rows[0]["tafsili3"]), Convert.ToInt64(dt.Rows[0]["tafsili4"]));

                        // "tafsili4" and "tafsili3" both fill `tafsili4TextBox`.
                        if (LAst == "tafsili4")
                        {
                            long num4 = CommonHelpers.maxNumberTafsili4(PublicVars.fpCode);
                            tafsili4TextBox.Text = num4.ToString();
                        }
                        if (LAst == "tafsili3")
                        {
                            long num4 = CommonHelpers.maxNumberTafsili4(PublicVars.fpCode);
                            tafsili4TextBox.Text = num4.ToString();
                        }
                        if (LAst == "tafsili2")
                        {
                            long num3 = CommonHelpers.maxNumberTafsili3(PublicVars.fpCode);
                            tafsili3TextBox.Text = num3.ToString();
                        }
                        // For example, "tafsili1" replaces `tafsili2TextBox.Text` with the result
                        // of `maxNumberTafsili2` for the current `fpCode`.
                        if (LAst == "tafsili1")
                        {
                            long num2 = CommonHelpers.maxNumberTafsili2(PublicVars.fpCode);
                            tafsili2TextBox.Text = num2.ToString();
                        }
                        if (LAst == "moeen")
                        {
                            long num1 = CommonHelpers.maxNumberTafsili1(PublicVars.fpCode);
                            tafsili1TextBox.Text = num1.ToString();
                        }
                        // For "kol" the moeen number is looked up within the default kol id as
                        // well as the `fpCode`.
                        if (LAst == "kol")
                        {
                            long num = CommonHelpers.maxNumberMoeen(Convert.ToInt64(dt.Rows[0]["kol"]), PublicVars.fpCode);
                            moeenTextBox.Text = num.ToString();
                        }
                    }
                }
            }
        }

        private void نوبتدهیتعمیرگاهخودروToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The "contactssimple" argument tells the search dialog which form opened it.
            CarFix.CarNobatDehiSearch carNobatDehiSearch = new CarFix.CarNobatDehiSearch("contactssimple");
            carNobatDehiSearch.ShowDialog();
        }

        private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter goes to `comboBoxEx5` only when it is enabled, otherwise to `textBox1`, so
            // focus never lands on a disabled control.
            if (e.KeyCode == Keys.Return)
            {
                if (comboBoxEx5.Enabled)
                    comboBoxEx5.Focus();
                else
                    textBox1.Focus();
            }
        }

        private void panelEx1_Click(object sender, EventArgs e)
        {

        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        private void textBox14_KeyDown(object sender, KeyEventArgs e)
        {
            // Together with the `textBox13` handler this forms a key chain: `textBox7` ↔
            // `textBox13` ↔ `textBox4` ↔ `textBox14` ↔ `textBox5`. Up goes back and Enter or Down
            // goes forward.
            if (e.KeyCode == Keys.Up)
                textBox4.Focus();
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
                textBox5.Focus();
        }

        private void textBox14_Enter(object sender, EventArgs e)
        {
            // The Enter/Leave pair marks the focused box in yellow and restores white on exit.
            textBox14.BackColor = Color.Yellow;
        }

        private void textBox14_Leave(object sender, EventArgs e)
        {
            textBox14.BackColor = Color.White;
        }

        private void grid4_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click selects the row the same way as the form's other `grid4` selection
            // path.
            Grid4_Select();
        }

        private void buttonX12_Click(object sender, EventArgs e)
        {
            ContactsVIP contactsVIP = new ContactsVIP();
            // `ShowDialog` blocks until the dialog closes, so `Combo8_Refresh` then reloads the
            // combo with any changes made in it.
            contactsVIP.ShowDialog();
            Combo8_Refresh();
        }

        private void buttonX14_Click(object sender, EventArgs e)
        {
            ContactsAshnaee contactsAshnaee = new ContactsAshnaee();
            // As above, `Rad2_Refresh` runs only after the dialog has closed.
            contactsAshnaee.ShowDialog();
            Rad2_Refresh();
        }

        private void buttonX13_Click(object sender, EventArgs e)
        {
            City city = new City();
            // `Combo9_Refresh` runs once the city dialog closes.
            city.ShowDialog();
            Combo9_Refresh();
        }

        private void buttonX15_Click(object sender, EventArgs e)
        {
            // The string key tells the date dialog which chart to produce for the chosen dates.
            PublicSelectDate publicSelectDate = new PublicSelectDate("contactsAshnaeeChart1");
            publicSelectDate.ShowDialog();
        }

        private void grid5_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click and Enter both go through `Grid5_Select`, so mouse and keyboard act
            // alike.
            Grid5_Select();
        }

        private void grid5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Grid5_Select();
        }

        private void textBox2_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Enter moves from `textBox2` to `checkBox1`, and from there to `textBox8`.
            if (e.KeyCode == Keys.Return)
            {
                this.checkBox1.Focus();
            }
        }

        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.textBox8.Focus();
            }
        }

        private void buttonX3_Click_1(object sender, EventArgs e)
        {
            // When all three boxes are empty nothing happens. Otherwise the dialog opens for the
            // current contact.
            if (textBox1.Text == string.Empty && textBox10.Text == string.Empty && textBox11.Text == string.Empty)
            {
            }
            else
            {
                // A 0 in the first argument and the contact pk in the second open the dialog by
                // contact, the reverse of the `grid6` handler.
                NewEditByContact newEditByContact = new NewEditByContact(0L, Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                newEditByContact.ShowDialog();
                grid1_Select();
            }
        }

        private void grid6_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // With no current cell in `grid6` there is no letter to open, so the handler returns.
            if (grid6.CurrentCell == null)
                return;
            // The letter pk goes first and 0 second, so the dialog opens on an existing letter.
            // `grid1_Select` then reloads the grids to show any edits.
            var newEditByContact = new NewEditByContact(Convert.ToInt64(grid6["pk6", grid6.CurrentCell.RowIndex].Value), 0L);
            newEditByContact.ShowDialog();
            grid1_Select();
        }

        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletion needs at least one row and a Yes on the confirmation that shows the
                // letter number.
                if (grid6.Rows.Count > 0)
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید نامه به شماره " + grid6["number6", grid6.CurrentCell.RowIndex].Value.ToString() + " را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                    {
                        MainAction mainAction = new MainAction();
                        // The row is removed by its pk from the current `grid6` row.
                        mainAction.PublicIUDThread("delete from letters where pk = " + Convert.ToInt64(grid6["pk6", grid6.CurrentCell.RowIndex].Value), PublicVars.publicConString);
                        // `UsersHistory` is a single shared object, so `Reset` clears values left
                        // from earlier use before the fields for this entry are set.
                        MainDB.UsersHistory.Reset();
                        MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                        // The number and date are read from the grid, which still holds the
                        // deleted row until `grid1_Select` reloads it below.
                        MainDB.UsersHistory.UsersHistory_description = "حذف نامه | " + grid6["number6", grid6.CurrentCell.RowIndex].Value + " | " + grid6["date6", grid6.CurrentCell.RowIndex].Value;
                        MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        MainDB.UsersHistory.UsersHistory_source = "letterdelete";
                        MainDB.UsersHistory.Insert(PublicVars.publicConString);
                        // Reloading comes after the history insert, so the grid values used in the
                        // description are read first.
                        grid1_Select();
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            Contacts contacts = new Contacts();
            // `custPK` is static, so outside edit mode it keeps whatever value it last held when
            // the dialog opens.
            if (status == "edit")
                Contacts.custPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
            contacts.ShowDialog();
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void eToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The history entry dialog opens only when `grid1` has a row to take the pk from.
            if (grid1.Rows.Count > 0)
            {
                HistorySubmit historySubmit = new HistorySubmit(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                historySubmit.ShowDialog();
            }
        }

        private void مشاهدهتاریخچهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count > 0)
                {
                    Hashtable hashtable = new Hashtable();
                    // `GetCustomerPKsInSomeFpCodes` gathers the customer's pks across `fpCode`s
                    // that share the public code from `publicCode1`. It is given a new empty
                    // `Hashtable`, and the current pk is passed again as the main customer.
                    Public.CustomersHistory.CustomerHistory customerHistory = new Public.CustomersHistory.CustomerHistory(CommonHelpers.GetCustomerPKsInSomeFpCodes(publicCode1.GetPublicCode(), Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), hashtable), Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                    customerHistory.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void textBox13_Enter(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.Yellow;
        }

        private void textBox13_Leave(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.White;
        }

        private void textBox13_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                textBox7.Focus();
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
                textBox4.Focus();
        }

        private void tabControlPanel1_Click(object sender, EventArgs e)
        {

        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // A pending cancel ends the work at once. Otherwise the account statement loads for
            // the current contact over a fixed wide date range.
            if (backgroundWorker1.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                if (grid1.Rows.Count > 0)
                {
                    soorathesabAshkhas1.StartGetInfo(grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString(), "1300/01/01", "1450/01/01", this.Name);
                }
            }
        }

        private void tabControl1_TabItemOpen(object sender, EventArgs e)
        {

        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabControl1_SelectedTabChanged(object sender, DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
        {
            // When `tabItem4` is selected, the statement reloads only if it shows a contact other
            // than the current row, so switching back to the tab does not repeat the load.
            if (tabControl1.Tabs["tabItem4"].IsSelected)
            {
                if (grid1.Rows.Count > 0)
                {
                    if (soorathesabAshkhas1.GetCurrentContactPK() != grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString())
                    {
                        soorathesabAshkhas1.StartGetInfo(grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString(), "1300/01/01", "1450/01/01", this.Name);
                    }
                }
            }
            // When `tabItem5` is selected, the history is rebuilt each time from the pks gathered
            // across `fpCode`s for the current contact.
            if (tabControl1.Tabs["tabItem5"].IsSelected)
            {
                if (grid1.Rows.Count > 0)
                {
                    Hashtable hashtable = new Hashtable();
                    customerHistory1.StartGetInfo(CommonHelpers.GetCustomerPKsInSomeFpCodes(publicCode1.GetPublicCode(), Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), hashtable), Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only when disposing are the designer-created `components` released, before the base
            // form disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
