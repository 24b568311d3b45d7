/*
 * Handles the events of a receipt-entry form: amount boxes recompute the total, and the customer's
 * balance label is kept in step with what has been entered. Key handlers move focus between
 * fields, and Enter/Leave pairs highlight the focused control. The customer's starting balance is
 * fetched into label18.Tag and the bedBesStatus field when a customer is picked. Later handlers
 * subtract the entered amounts from it, or copy it into an amount box. Printing reloads a stored
 * receipt by its document number, builds a cheque table and fills a report template, while the
 * cheque grid's menu items load a row for editing, show cheque history or work out the cheques'
 * average due date.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Public;
using Public.DBManagement;
using System.Resources;
using Stimulsoft.Report;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {
        /// <summary>
        /// Every amount box's TextChanged handler calls CalcTotalPrice, so the total follows each
        /// keystroke and each programmatic change to Text.
        /// </summary>
        private void nTextBox2_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }
        /// <summary>
        /// Resets the cheque entry fields so another cheque can be typed. The branch box's Tag goes
        /// back to "-1" rather than empty, the amount goes back to "0", and focus returns to the
        /// cheque number box.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            textBox2.Text = string.Empty;
            textBox3.Text = string.Empty;
            calendar2.ClearDate();
            // Index 0 needs at least one item in comboBox1; on an empty list this assignment
            // throws ArgumentOutOfRangeException.
            comboBox1.SelectedIndex = 0;
            textBox4.Text = string.Empty;
            textBox4.Tag = "-1";
            nTextBox4.Text = "0";
            textBox2.Focus();
        }
        /// <summary>
        /// The Enter/Leave handlers in this file paint a control yellow while it has focus and
        /// white again when it loses focus.
        /// </summary>
        private void textBox5_Leave_1(object sender, System.EventArgs e)
        {
            textBox5.BackColor = Color.White;
        }
        private void comboBox3_Enter(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.Yellow;
        }
        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
        }
        private void comboBox2_Enter(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.Yellow;
        }
        private void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.White;
        }
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves to nTextBox8. Select after Focus also makes it the active control
            // inside its container.
            if (e.KeyCode == Keys.Return)
            {
                nTextBox8.Focus();
                nTextBox8.Select();
            }
        }
        private void toolStripButton5_Click(object sender, EventArgs e)
        {

        }
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog for the "khazaneh" key modally; this form waits until it
            // closes.
            Public.Setting _Setting = new Public.Setting("khazaneh");
            _Setting.ShowDialog();
        }
        private void nTextBox1_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }
        private void nTextBox3_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }
        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            // Runs only in new mode, and only when the customer box has text and a Tag other than
            // "0". The Tag carries the customer key, which is converted to Int64 for the balance
            // query.
            if (status == "new")
            {
                if (textBox5.Tag != null)
                {
                    if (textBox5.Text != string.Empty)
                    {
                        if (textBox5.Tag.ToString() != "0")
                        {
                            Public.Class1 P_BedBescs = new Public.Class1();
                            Hashtable h = new Hashtable();
                            // The balance query covers a fixed, very wide date range, so every
                            // record of the customer counts toward the result.
                            h = P_BedBescs.BedBesQuickFromRoot(Convert.ToInt64(textBox5.Tag), Public.PublicVars.fpCode,
                                Public.PublicVars.publicConString,
                                "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                            string bedbesStatus = string.Empty;
                            label18.Tag = h[textBox5.Tag];
                            // The field keeps the starting balance for nTextBox6_TextChanged,
                            // while label18.Tag holds the balance currently shown.
                            bedBesStatus = Convert.ToDouble(label18.Tag);
                            // The sign picks the status word. Only a positive balance shows
                            // buttonX9, which loads that balance into an amount box. For example,
                            // 5000 shows the positive-balance word and the button, and -5000 shows
                            // the negative-balance word with the button hidden.
                            if (Convert.ToDouble(label18.Tag) > 0)
                            {
                                bedbesStatus = "بدهکار";
                                buttonX9.Visible = true;
                            }
                            if (Convert.ToDouble(label18.Tag) == 0)
                            {
                                bedbesStatus = "تسویه";
                                buttonX9.Visible = false;
                            }
                            if (Convert.ToDouble(label18.Tag) < 0)
                            {
                                bedbesStatus = "بستانکار";
                                buttonX9.Visible = false;
                            }
                            // The label shows the status word, two spaces and the money-formatted
                            // absolute amount. The sign is kept only in the Tag.
                            label18.Text = bedbesStatus + "  " + Public.Class1.money(Math.Abs(Convert.ToDouble(label18.Tag)).ToString());
                        }
                    }
                }
            }
        }
        private void nTextBox6_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the remaining balance in new mode as the starting balance minus
            // nTextBox1, nTextBox2, nTextBox3 and nTextBox7. The same subtraction is done whatever
            // the sign of the starting balance.
            if (status == "new")
            {
                if (bedBesStatus < 0)
                {
                    label18.Tag = bedBesStatus - (Convert.ToDouble(nTextBox1.SimpleText) +
                        Convert.ToDouble(nTextBox2.SimpleText) +
                        Convert.ToDouble(nTextBox3.SimpleText) +
                        Convert.ToDouble(nTextBox7.SimpleText));
                }
                if (bedBesStatus > 0)
                {
                    label18.Tag = bedBesStatus - (Convert.ToDouble(nTextBox1.SimpleText) +
                        Convert.ToDouble(nTextBox2.SimpleText) +
                        Convert.ToDouble(nTextBox3.SimpleText) +
                        Convert.ToDouble(nTextBox7.SimpleText));
                }
                if (bedBesStatus == 0)
                {
                    label18.Tag = bedBesStatus - (Convert.ToDouble(nTextBox1.SimpleText) +
                        Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(nTextBox3.SimpleText) +
                        Convert.ToDouble(nTextBox7.SimpleText));
                }

                // This local string holds only the status word; the double field bedBesStatus,
                // which holds the starting balance, is left unchanged.
                string bedbesStatus = string.Empty;
                if (Convert.ToDouble(label18.Tag) > 0)
                {
                    bedbesStatus = "بدهکار";
                }
                if (Convert.ToDouble(label18.Tag) == 0)
                {
                    bedbesStatus = "تسویه";
                }
                if (Convert.ToDouble(label18.Tag) < 0)
                {
                    bedbesStatus = "بستانکار";
                }
                label18.Text = bedbesStatus + "  " + Public.Class1.money(Math.Abs(Convert.ToDouble(label18.Tag)).ToString());
            }
        }
        private void nTextBox7_Enter(object sender, EventArgs e)
        {
            // Entering the discount box brings the "takhfif" tab forward. SelectAll means the
            // first keystroke replaces the old amount.
            tabControl1.SelectedTab = tabControl1.Tabs["takhfif"];
            nTextBox7.BackColor = Color.Yellow;
            nTextBox7.Focus();
            nTextBox7.SelectAll();
        }
        private void nTextBox7_Leave(object sender, EventArgs e)
        {
            nTextBox7.BackColor = Color.White;

        }
        private void nTextBox7_KeyDown(object sender, KeyEventArgs e)
        {
            // Return or Down moves forward to textBox1, and Up moves back to nTextBox3.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                nTextBox3.Focus();
            }
            // Convert.ToString of a null Tag gives an empty string, so F4 does nothing until a
            // balance has been computed. Otherwise it fills the discount with the absolute
            // remaining balance.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label18.Tag) != string.Empty)
            {
                nTextBox7.Tag = Math.Abs(Convert.ToDouble(label18.Tag));
                // Setting Text fires nTextBox7_TextChanged, which recomputes the total.
                nTextBox7.Text = nTextBox7.Tag.ToString();
                nTextBox7.Focus();
            }
            if (e.KeyCode == Keys.F3)
            {
                if (label34.Text != string.Empty)
                {
                    // F3 takes the amount shown in label34 without its currency name, with
                    // thousands separators removed before parsing.
                    nTextBox7.Tag = Math.Abs(Convert.ToDouble(label34.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox7.Text = nTextBox7.Tag.ToString();
                    nTextBox7.Focus();
                }
            }
        }
        private void nTextBox7_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }
        private void calendar1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the date picker moves to the first amount box; calendar1_KeyUp below also
            // handles Down and Tab.
            if (e.KeyChar == '\r')
            {
                nTextBox1.Focus();
            }
        }
        private void toolStripButton5_ButtonClick(object sender, EventArgs e)
        {
            // Prints a stored receipt: it finds the receipt by number in the current fpCode,
            // gathers its cheques, then fills and shows the A5 landscape report.
            long sanadCode;
            // Only a value that parses as long reaches the query text, and an empty or non-numeric
            // entry stops here with a message.
            if (!long.TryParse(nTextBox5.SimpleText.Trim(), out sanadCode))
            {
                MessageBox.Show("شماره سند معتبر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataTable tbl = new DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from daryaft where code = " +
                sanadCode.ToString() + " and fpCode = " + PublicVars.fpCode);
            // A valid number that matches no receipt gets the same message as an unparsable one.
            if (tbl.Rows.Count < 1)
            {
                MessageBox.Show("شماره سند معتبر نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // These columns form the data source registered with the report, with one row per
            // cheque.
            DataTable chequeTbl = new DataTable();
            chequeTbl.Columns.Add("serialNo", typeof(string));
            chequeTbl.Columns.Add("hesabNo", typeof(string));
            chequeTbl.Columns.Add("sarresidDate", typeof(string));
            chequeTbl.Columns.Add("bank", typeof(string));
            chequeTbl.Columns.Add("shobe", typeof(string));
            chequeTbl.Columns.Add("price", typeof(double));
            int chequeQuantity = 0;
            DataTable tbl1 = new DataTable();
            tbl1 = Public.DBManagement.MainAction.PublicSelect("select * from daryaftcheque inner join cheque on daryaftcheque.chequePK = cheque.pk where daryaftcheque.daryaftPK = " +
                tbl.Rows[0]["pk"] + " and daryaftcheque.fpCode = " + PublicVars.fpCode);
            // With no cheques, one blank row with price 0 is added so the report's cheque band
            // still has data. The quantity stays 0 and the sum is unchanged.
            if (tbl1.Rows.Count < 1)
            {
                DataRow r0 = chequeTbl.NewRow();
                r0["serialNo"] = "";
                r0["hesabNo"] = "";
                r0["sarresidDate"] = "";
                r0["bank"] = "";
                r0["shobe"] = "";
                r0["price"] = 0;
                chequeTbl.Rows.Add(r0);
                chequeQuantity = 0;
            }
            else
            {
                for (int i = 0; i < tbl1.Rows.Count; i++)
                {
                    DataRow r = chequeTbl.NewRow();
                    r["serialNo"] = tbl1.Rows[i]["number"].ToString();
                    r["hesabNo"] = tbl1.Rows[i]["hesab"].ToString();
                    r["sarresidDate"] = tbl1.Rows[i]["sarresidDate"].ToString();
                    DataTable bankTbl = new DataTable();
                    // Each cheque's bank name comes from bank2 by the cheque's bank key, and the
                    // first matching row is used.
                    bankTbl = Public.DBManagement.MainAction.PublicSelect("select * from bank2 where pk = " + tbl1.Rows[i]["bank"] +
                        " and fpCode = " + PublicVars.fpCode);
                    r["bank"] = bankTbl.Rows[0]["name"].ToString();
                    r["shobe"] = tbl1.Rows[i]["shobe"].ToString();
                    r["price"] = Convert.ToDouble(tbl1.Rows[i]["price"]);
                    chequeTbl.Rows.Add(r);
                    chequeQuantity++;
                }
            }
            try
            {
                Stimulsoft.Report.StiReport rpt = new Stimulsoft.Report.StiReport();
                // The order is: register data, load the template, apply the watermark picture and
                // text, compile, then assign the variables to the compiled report.
                rpt.RegData(chequeTbl);
                // viewer
                Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                viewer.Report = rpt;
                // The template is read from the print folder under the application's startup path;
                // a missing file or any other failure in this block is shown as a message.
                rpt.Load(Application.StartupPath + @"\print\Khazaneh\DaryaftA5Landscape.mrt");
                Public.Class1.SetWMPic("Daryaft", "a5landscape", rpt);
                Public.Class1.SetWMText("Daryaft", "a5landscape", rpt);
                rpt.Compile();
                rpt["date"] = tbl.Rows[0]["date"];
                rpt["createDate"] = tbl.Rows[0]["createDate"];
                // userPKCreate is converted to Int64 to look up the name of the user who created
                // the receipt.
                rpt["user"] = Public.Class1.GetUserName(Convert.ToInt64(tbl.Rows[0]["userPKCreate"]));
                rpt["sanadNo"] = tbl.Rows[0]["code"].ToString();
                DataTable tbl2 = new DataTable();
                tbl2 = Public.DBManagement.MainAction.PublicSelect("select * from contacts where pk = " +
                    tbl.Rows[0]["customerPk"] + " and fpCode = " + PublicVars.fpCode);
                // The customer name joins HAFamily, HAName and HOName in that order, with single
                // spaces.
                rpt["customerName"] = tbl2.Rows[0]["HAFamily"].ToString() + " " +
                    tbl2.Rows[0]["HAName"].ToString() + " " + tbl2.Rows[0]["HOName"].ToString();
                rpt["naqdPrice"] = Convert.ToDouble(tbl.Rows[0]["naqd"]);
                rpt["bankPrice"] = Convert.ToDouble(tbl.Rows[0]["bankPrice"]);
                rpt["takhfifPrice"] = Convert.ToDouble(tbl.Rows[0]["takhfifPrice"]);
                rpt["description"] = tbl.Rows[0]["naqdDescription"].ToString();
                DataTable tbl3 = new DataTable();
                tbl3 = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where pk = " +
                    tbl.Rows[0]["bankbank"] + " and fpCode = " + PublicVars.fpCode);
                // When the receipt's bank payment key matches no bank1 row, the bank name is
                // printed empty instead of failing.
                if (tbl3.Rows.Count < 1)
                {
                    rpt["bankName"] = "";
                }
                else
                {
                    rpt["bankName"] = tbl3.Rows[0]["name"].ToString();
                }
                rpt["chequeQuantity"] = chequeQuantity.ToString();
                // The total is the stored receipt's cash, bank and discount plus its printed cheques.
                rpt["totalPrice"] = Public.Class1.money(Convert.ToDouble(tbl.Rows[0]["naqd"]) + Convert.ToDouble(tbl.Rows[0]["bankPrice"]) +
                    Convert.ToDouble(tbl.Rows[0]["takhfifPrice"]) + Convert.ToDouble(chequeTbl.Compute("sum(price)", "")));
                // Shows the report in a viewer window owned by this form.
                viewer.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same "Daryaft"/"a5landscape" keys that SetWMPic and SetWMText read when
            // printing, so a changed watermark applies to the next print.
            Public.SettingPrintWatermark _SettingPrintWatermark = new Public.SettingPrintWatermark("Daryaft", "a5landscape");
            _SettingPrintWatermark.ShowDialog();
        }
        private void buttonX4_Click(object sender, EventArgs e)
        {
            Public.DaryaftList _DaryaftList = new Public.DaryaftList("Daryaft");
            _DaryaftList.ShowDialog();
        }
        private void buttonX5_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("ContactsSimple1"))
            {
                Dossiers.Contacts.ContactsSimple1 _Contacts = new Dossiers.Contacts.ContactsSimple1("customer");
                _Contacts.Show();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void buttonX6_Click(object sender, EventArgs e)
        {
            string[] strArr;
            // An income-type source limits the picker to the "daramad" category. Any other source
            // offers the three categories customer, shoraka and hazineh.
            if (source == "daramad")
            {
                strArr = new string[1];
                strArr[0] = "daramad";
            }
            else
            {
                strArr = new string[3];
                strArr[0] = "customer";
                strArr[1] = "shoraka";
                strArr[2] = "hazineh";
            }
            Public.CustomerSelect _Contacts = new Public.CustomerSelect("Daryaft", strArr);
            _Contacts.accessCustomers = "crud";
            // showControlBox is static, so this setting applies to the CustomerSelect class as a
            // whole, not just to this dialog.
            Public.CustomerSelect.showControlBox = false;
            _Contacts.ShowDialog();
        }
        private void calendar1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Tab)
            {
                nTextBox1.Focus();
            }
        }
        private void listBox1_Enter(object sender, EventArgs e)
        {
            listBox1.BackColor = Color.Yellow;
        }
        private void listBox1_Leave(object sender, EventArgs e)
        {
            listBox1.BackColor = Color.White;
        }
        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return here and a double-click below do the same thing: copy the chosen suggestion
            // into the branch box, hide the list and move on to the cheque amount. An index of -1
            // means nothing is selected, and then nothing happens.
            if (e.KeyCode == Keys.Return)
            {
                if (listBox1.SelectedIndex != -1)
                {
                    textBox4.Text = listBox1.SelectedItem.ToString();
                    listBox1.Visible = false;
                    nTextBox4.Focus();
                }
            }
        }
        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBox1.SelectedIndex != -1)
            {
                textBox4.Text = listBox1.SelectedItem.ToString();
                listBox1.Visible = false;
                nTextBox4.Focus();
            }
        }
        /// <summary>
        /// Finds the cheque by the number and account typed in the entry boxes and opens its
        /// history. Only the first matching pk is used. Single quotes are doubled so the values
        /// stay inside the SQL string literals. Any exception is silently swallowed.
        /// </summary>
        private void viewCheque()
        {
            try
            {
                if (Public.Class1.HasAccess("ChequeHistory"))
                {
                    DataTable tbl = new DataTable();
                    tbl = Public.DBManagement.MainAction.PublicSelect("select pk from cheque where number = '" +
                        textBox2.Text.Trim().Replace("'", "''") + "' and hesab = '" + textBox3.Text.Trim().Replace("'", "''") +
                        "' and fpCode = " + PublicVars.fpCode);
                    if (tbl.Rows.Count < 1)
                    {
                        return;
                    }
                    ArrayList pk = new ArrayList();
                    ArrayList chequeNo = new ArrayList();
                    pk.Add(tbl.Rows[0]["pk"]);
                    chequeNo.Add(textBox2.Text.Trim());
                    Reports.khazaneh.ChequeHistory _ChequeHistory = new Reports.khazaneh.ChequeHistory();
                    // The history form reads its input from static lists, so these are set on the
                    // class after construction and before ShowDialog.
                    Reports.khazaneh.ChequeHistory.chequesPK = pk;
                    Reports.khazaneh.ChequeHistory.chequesNumber = chequeNo;
                    _ChequeHistory.ShowDialog();
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Works like viewCheque, but takes the number and account from the current row of grid1
        /// instead of the entry boxes.
        /// </summary>
        private void viewCheque1()
        {
            try
            {
                if (Public.Class1.HasAccess("ChequeHistory"))
                {
                    DataTable tbl = new DataTable();
                    // Convert.ToString turns a null cell into an empty string, so an empty cell
                    // gives a lookup that matches no cheque instead of an exception.
                    tbl = Public.DBManagement.MainAction.PublicSelect("select pk from cheque where number = '" +
                        Convert.ToString(grid1["checkNo", grid1.CurrentCell.RowIndex].Value).Replace("'", "''") + "' and hesab = '" +
                        Convert.ToString(grid1["hesabNo", grid1.CurrentCell.RowIndex].Value).Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                    if (tbl.Rows.Count < 1)
                    {
                        return;
                    }
                    ArrayList chequeNo = new ArrayList();
                    chequeNo.Add(grid1["checkNo", grid1.CurrentCell.RowIndex].Value.ToString());
                    ArrayList pk = new ArrayList();
                    pk.Add(tbl.Rows[0]["pk"]);
                    Reports.khazaneh.ChequeHistory _ChequeHistory = new Reports.khazaneh.ChequeHistory();
                    Reports.khazaneh.ChequeHistory.chequesPK = pk;
                    Reports.khazaneh.ChequeHistory.chequesNumber = chequeNo;
                    _ChequeHistory.ShowDialog();
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Both the cheque number and the account number must be non-empty before the history
            // lookup. RightAlign lays out the right-to-left message text.
            if (textBox2.Text == string.Empty || textBox3.Text == string.Empty)
            {
                MessageBox.Show("شماره چک یا شماره حساب وارد نشده است", "توجه", MessageBoxButtons.OK,
                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                textBox2.Focus();
                return;
            }
            viewCheque();
        }
        private void مشاهدهتاریخچهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                viewCheque1();
            }
            catch
            {
            }
        }
        private void مشاهدهصورتحسابToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("SoorathesabeAshkhas"))
            {
                // The statement covers the customer key in textBox5.Tag over the same wide date
                // range; a null Tag throws here, because ToString is called on it.
                Reports.ContactActionHistory _SoorathesabAshkhas = new Reports.ContactActionHistory(textBox5.Tag.ToString(),
                    "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                _SoorathesabAshkhas.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
        private void اصلاحچکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches cheque entry to edit mode and copies the current grid row into the entry
            // fields. Only the branch cell is null-checked; every other cell is expected to hold a
            // value.
            chequeStatus = "edit";
            textBox2.Text = grid1["checkno", grid1.CurrentCell.RowIndex].Value.ToString();
            textBox3.Text = grid1["hesabno", grid1.CurrentCell.RowIndex].Value.ToString();
            textBox6.Text = grid1["poshtNo", grid1.CurrentCell.RowIndex].Value.ToString();
            chequeDescriptionTxt.Text = grid1["chequeDescription", grid1.CurrentCell.RowIndex].Value.ToString();
            if (grid1["shobe", grid1.CurrentCell.RowIndex].Value != null)
            {
                textBox4.Text = grid1["shobe", grid1.CurrentCell.RowIndex].Value.ToString();
            }
            nTextBox4.Text = grid1["price", grid1.CurrentCell.RowIndex].Value.ToString();
            calendar2.SetDate(grid1["sarresiddate", grid1.CurrentCell.RowIndex].Value.ToString());
            comboBox1.Text = grid1["bank1", grid1.CurrentCell.RowIndex].Value.ToString();
            // A row whose edited marker reads "0" locks the amount, and an "add" row unlocks it
            // for editing. Any marker matching neither comparison leaves ReadOnly as it was.
            if (grid1["edited", grid1.CurrentCell.RowIndex].Value == "edited" ||
                grid1["edited", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
            {
                nTextBox4.ReadOnly = true;
            }
            else if (grid1["edited", grid1.CurrentCell.RowIndex].Value == "add")
            {
                nTextBox4.ReadOnly = false;
            }
            textBox2.Focus();
        }
        private void buttonX7_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("Bank1"))
            {
                Dossiers.Khazaneh.Bank1 _BankMngmnt = new Dossiers.Khazaneh.Bank1();
                _BankMngmnt.ShowDialog();
                // Reloads the bank combo after the bank dialog closes, so banks added there can be
                // picked at once.
                combo1_Refresh();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void nTextBox4_TextChanged(object sender, EventArgs e)
        {

        }
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // The row counter is updated on both add and remove, with the Tag holding the count as
            // an int and the label showing it as text.
            label16.Tag = grid1.Rows.Count;
            label16.Text = grid1.Rows.Count.ToString();
        }
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            label16.Tag = grid1.Rows.Count;
            label16.Text = grid1.Rows.Count.ToString();
        }
        private void buttonX8_Click(object sender, EventArgs e)
        {
            // Sends the current grid2 row's bank key and amount, both taken from cell Tags, along
            // with the customer text to the card terminal. Any failure, including a missing
            // current cell, is shown as a message.
            try
            {
                // The card payment amount is taken from the current row's Tag and converted to
                // long, so a fraction is rounded.
                Public.Class1.SendToPos(Convert.ToInt64(grid2["bank2", grid2.CurrentCell.RowIndex].Tag),
                    Convert.ToInt64(grid2["price2", grid2.CurrentCell.RowIndex].Tag), textBox5.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void buttonItem1_Click(object sender, EventArgs e)
        {
            Public.Class1 P_BedBescs = new Public.Class1();
            Hashtable h = new Hashtable();
            // Fills the cash box with the customer's full signed balance, not its absolute value;
            // setting Text then recomputes the total.
            h = P_BedBescs.BedBesQuickFromRoot(Convert.ToInt64(textBox5.Tag), Public.PublicVars.fpCode,
                Public.PublicVars.publicConString,
                "1300/01/01 00:00:00", "1450/01/01 00:00:00");
            nTextBox1.Tag = h[textBox5.Tag];
            nTextBox1.Text = nTextBox1.Tag.ToString();
        }

        /// <summary>
        /// Copies the absolute remaining balance from label18.Tag into nTextBox8 and focuses it. A
        /// null Tag gives 0, and a non-numeric Tag is ignored by the empty catch.
        /// </summary>
        private void SendBedBesToKartkhan()
        {
            try
            {
                Public.Class1 P_BedBescs = new Public.Class1();
                nTextBox8.Tag = Math.Abs(Convert.ToDouble(label18.Tag));
                nTextBox8.Text = nTextBox8.Tag.ToString();
                nTextBox8.Focus();
            }
            catch
            {

            }
        }


        private void buttonItem2_Click(object sender, EventArgs e)
        {
            SendBedBesToKartkhan();
        }

        private void buttonX9_Click(object sender, EventArgs e)
        {
            DataTable confTbl = new DataTable();
            // Reads the settings row for the current fpCode. With no row, nothing is filled.
            confTbl = Public.DBManagement.MainAction.PublicSelect(@"select daryaftPriceInsertType,sendPriceToDaryaft from settingKhazaneh where fpCode = " + Public.PublicVars.fpCode);
            if (confTbl.Rows.Count > 0)
            {
                Public.Class1 P_BedBescs = new Public.Class1();
                Hashtable h = new Hashtable();
                h = P_BedBescs.BedBesQuickFromRoot(Convert.ToInt64(textBox5.Tag), Public.PublicVars.fpCode,
                    Public.PublicVars.publicConString,
                    "1300/01/01 00:00:00", "1450/01/01 00:00:00");
                // The balance is copied only when sendPriceToDaryaft is "1". Insert type "1"
                // targets the cash box and type "2" targets nTextBox3; any other type fills
                // nothing, although the balance was already queried.
                if (confTbl.Rows[0]["sendPriceToDaryaft"].ToString() == "1")
                {
                    if (confTbl.Rows[0]["daryaftPriceInsertType"].ToString() == "1")
                    {
                        nTextBox1.Tag = h[textBox5.Tag];
                        nTextBox1.Text = nTextBox1.Tag.ToString();
                    }
                    if (confTbl.Rows[0]["daryaftPriceInsertType"].ToString() == "2")
                    {
                        nTextBox3.Tag = h[textBox5.Tag];
                        nTextBox3.Text = nTextBox3.Tag.ToString();
                    }
                }
            }

        }
        private void textBox6_Leave(object sender, EventArgs e)
        {
            textBox6.BackColor = System.Drawing.Color.White;
        }
        private void textBox6_Enter(object sender, EventArgs e)
        {
            textBox6.BackColor = System.Drawing.Color.Yellow;
        }
        private void textBox6_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves from textBox6 to the due-date picker.
            if (e.KeyCode == Keys.Return)
            {
                calendar2.Focus();
            }
        }
        /// <summary>
        /// Builds a date/amount table from every grid1 row and shows the cheques' average due date,
        /// computed relative to the receipt date. Amounts come from each price cell's Tag, not its
        /// displayed Value. An empty grid shows nothing.
        /// </summary>
        private void راسچکهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable daryaftTbl = new DataTable();
            daryaftTbl.Columns.Add("date", typeof(string));
            daryaftTbl.Columns.Add("price", typeof(double));
            if (grid1.Rows.Count > 0)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    DataRow row = daryaftTbl.NewRow();
                    row["date"] = grid1["sarresidDate", i].Value;
                    row["price"] = grid1["price", i].Tag;
                    daryaftTbl.Rows.Add(row);
                }
                MessageBox.Show("راس چکها عبارت است از " + Environment.NewLine +
                    Public.Class1.GetRasCheque(daryaftTbl, calendar1.GetDate()), "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign);
            }
        }
        private void فرمراسچکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Collects the pk of every grid1 row and hands the list, through a static field, to
            // the RasCheque form, together with the receipt date. An empty grid opens nothing, and
            // any exception is shown as a message.
            try
            {
                ArrayList pkList = new ArrayList();
                if (grid1.Rows.Count > 0)
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        pkList.Add(grid1["pk", i].Value);
                    }
                    RasCheque _RasCheque = new RasCheque(calendar1.GetDate());
                    RasCheque.chequeListPK = pkList;
                    _RasCheque.ShowDialog();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // New and edit modes open the same image list bound to imageTbl. Any other status does
            // nothing. The static tbl is assigned before RefreshData so the list shows this
            // receipt's images.
            if (status == "new")
            {
                Public.ImageList _ImageList = new Public.ImageList("daryaft");
                Public.ImageList.tbl = imageTbl;
                _ImageList.RefreshData();
                _ImageList.ShowDialog();
            }
            if (status == "edit")
            {
                Public.ImageList _ImageList = new Public.ImageList("daryaft");
                Public.ImageList.tbl = imageTbl;
                _ImageList.RefreshData();
                _ImageList.ShowDialog();
            }
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            // Opens the CarOut report form modally.
            CarFix.Reports1.CarOut _CarOut = new CarFix.Reports1.CarOut();
            _CarOut.ShowDialog();
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
    }
}
