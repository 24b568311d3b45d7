/*
 * Drives the Daryaft, Pardakht, Daramad, Hazineh and VarizNaqdi forms end to end against a freshly
 * seeded database, then checks the rows and voucher lines they leave behind. Each test calls Data
 * first. It then fills the forms' controls through the Get reflection helper, clicks their buttons
 * or invokes their non-public event handlers by name, and reads the results back with
 * MainAction.PublicSelect. Voucher checks go through Lines, which joins shBody to its header and
 * to its source table, and Sum, which totals a debit or credit column for one account. Some tests
 * set static fields on the forms or on Ui, and these are put back in finally blocks, in a later
 * step, or by Data at the start of the next test.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Khazaneh;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class KhazanehTests
    {
        /// <summary>
        /// Reads a field of any visibility, instance or static, by its exact name from the object's
        /// runtime type and casts it to T. This is how the tests reach controls such as textBox5 or
        /// grid1 by their field names.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(form);
        }

        static void Sql(string sql)
        {
            MainAction.PublicIUD(sql);
        }

        /// <summary>
        /// Finds the button by field name and performs its click inside Ui.Run, as the reflective
        /// handler calls below also do.
        /// </summary>
        static void Click(object form, string button)
        {
            Ui.Run(() => Get<Button>(form, button).PerformClick());
        }

        /// <summary>A date inside the seeded fiscal period (1403).</summary>
        static void Date(object form)
        {
            Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").SetDate("1403/06/15");
        }

        /// <summary>
        /// Returns the voucher body rows whose header has the given type and whose sourcePK matches
        /// a row of the given source table. For example, Lines("daryaft", 24) after a cash receipt
        /// yields its debit line on kol 110 and its credit line on kol 100.
        /// </summary>
        static DataTable Lines(string table, int type)
        {
            return MainAction.PublicSelect("select shBody.* from shBody inner join shHeader on shHeader.pk = shBody.headerPK inner join " + table +
                " on " + table + ".pk = shBody.sourcePK where shHeader.type = " + type);
        }

        static double Sum(DataTable lines, string column, string filter = "")
        {
            return lines.Rows.Count == 0 ? 0 : Convert.ToDouble(lines.Compute("sum(" + column + ")", filter));
        }

        /// <summary>A customer (accounts 100/101), a cash box (110/111), a bank (120/121), other income under kol 400 (moeen 401, 402) and expenses under kol 500 (moeen 501).</summary>
        static void Data()
        {
            // The fixed pk values inserted below (contact 1, cash box 1, bank 1) are the ones the
            // tests later refer to by Tag, static field or sourcePK.
            TestDatabase.Start();
            // Puts back Ui.Answer and Ui.OnDialog, which the delete steps set to Yes and to a
            // password clicker, so that each test starts from the same values.
            Ui.Answer = DialogResult.OK;
            Ui.OnDialog = null;
            // Contact pk 1 is the customer the tests select. Its kol 100 is the customer side
            // checked in the receipt, payment and income vouchers.
            Sql("insert into contacts (pk, code, HAName, HAFamily, type, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 1, 'علی', 'رضایی', 'customer', 1, 100, 101, 0, 0, 0, 0)");
            // Cash box pk 1 posts to kol 110. That is the debit side of cash receipts and the
            // credit side of cash payments, expenses and deposits.
            Sql("insert or replace into sandoq (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 'صندوق اصلی', 1, 1, 110, 111, 0, 0, 0, 0)");
            // Bank pk 1 posts to kol 120, the debit side checked for income into the bank and for
            // cash deposits.
            Sql("insert into bank1 (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 'بانک ملی', 1, 1, 120, 121, 0, 0, 0, 0)");
            Sql("insert into kol (pk, code, name, fpCode) values (400, 40, 'سایر درآمدها', 1), (500, 50, 'هزینه ها', 1)");
            Sql("insert into moeen (pk, code, name, kolpk, fpCode) values (401, 4001, 'درآمد اجاره', 400, 1), (402, 4002, 'سود سپرده', 400, 1), (501, 5001, 'هزینه آب و برق', 500, 1)");
            // Every row of both default-code tables is pointed at the new kols. After this, the
            // income test expects exactly moeens 401 and 402 in its grid2, and the expense test
            // expects 5001 in its grid2.
            Sql("update sayerDaramadhaDefCodes set kol = 400");
            Sql("update hazinehDefCodes set kol = 500");
        }

        static Daryaft CashReceipt(string amount)
        {
            // Ui.Shown is cleared before the form opens, so the Assert.Empty right after Show
            // checks only what opening Daryaft added.
            Ui.Shown.Clear();
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            Assert.Empty(Ui.Shown);
            TextBox customer = Get<TextBox>(f, "textBox5");
            // Tag 1 is the contact pk that the saved receipt must carry as customerPK.
            customer.Tag = 1;
            customer.Text = "رضایی علی";
            Get<TextBox>(f, "nTextBox1").Text = amount;
            // The first comboBox3 entry is the one whose voucher debit lands on kol 110, the
            // seeded cash box.
            Get<ComboBox>(f, "comboBox3").SelectedIndex = 0;
            Date(f);
            // The receipt is saved here and the form is returned still open, so callers can print
            // it, reopen it, delete it or close it.
            Click(f, "buttonX1");
            return f;
        }

        [Fact]
        public void DaryaftSavesACashReceiptWithItsVoucherAndDeleteRemovesBoth()
        {
            Data();
            Daryaft f = CashReceipt("250000");
            DataTable saved = MainAction.PublicSelect("select * from daryaft");
            Assert.Single(saved.Rows);
            Assert.Equal(250000.0, Convert.ToDouble(saved.Rows[0]["naqd"]));
            Assert.Equal(1L, Convert.ToInt64(saved.Rows[0]["customerPK"]));
            // The cash receipt's voucher must debit the cash box (kol 110) and credit the customer
            // (kol 100) by the same 250000.
            DataTable voucher = Lines("daryaft", 24);
            Assert.Equal(250000.0, Sum(voucher, "bedehkar", "kol = 110"));
            Assert.Equal(250000.0, Sum(voucher, "bestankar", "kol = 100"));

            // Printed by its number while the form holds a new receipt, it shows its own total.
            Get<TextBox>(f, "nTextBox5").Text = saved.Rows[0]["code"].ToString();
            // The stored code is typed into nTextBox5 first, so the print handler works on the
            // saved receipt and not on the new one the form holds. The listing must show the total
            // with thousands separators.
            Ui.Run(() => f.GetType().GetMethod("toolStripButton5_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
            Assert.Contains("totalPrice = 250,000", PrintedReceipt());

            // Open it again by its number, then delete it behind the password (the admin's is empty).
            Ui.Run(() => f.GetType().GetMethod("nTextBox5_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyEventArgs(Keys.Return) }));
            // Reopening by number must load the cash amount back, read through SimpleText as the
            // plain digits "250000".
            Assert.Equal("250000", Get<NumericTextBox.NTextBox>(f, "nTextBox1").SimpleText);
            // These two settings stay in place after the delete, until the next Data call or an
            // explicit reset.
            Ui.Answer = DialogResult.Yes;
            Ui.OnDialog = d => { if (d is GetPassword) Get<Button>(d, "buttonX1").PerformClick(); };
            Ui.Run(() => Get<ToolStripButton>(f, "toolStripButton3").PerformClick());
            // Both the receipt row and its type 24 voucher lines must be gone after the delete.
            Assert.Empty(MainAction.PublicSelect("select * from daryaft").Rows);
            Assert.Empty(Lines("daryaft", 24).Rows);
            f.Close();
        }

        /// <summary>
        /// Enters one customer's cheque on an open receipt: number, account 555, due date
        /// 1403/08/01, the first comboBox1 entry and the price. It then presses Enter in nTextBox4
        /// so that the handler adds the cheque to grid1.
        /// </summary>
        static void Cheque(Daryaft f, string number, string price)
        {
            Get<TextBox>(f, "textBox2").Text = number;
            Get<TextBox>(f, "textBox3").Text = "555";
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/08/01");
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            Get<TextBox>(f, "nTextBox4").Text = price;
            // Clearing Ui.Shown just before the Enter means an assertion made after a call sees
            // only what that one cheque produced.
            Ui.Shown.Clear();
            Ui.Run(() => f.GetType().GetMethod("nTextBox4_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyPressEventArgs('\r') }));
        }

        [Fact]
        public void DaryaftTakesCustomersChequesAndRefusesTheSameChequeTwice()
        {
            Data();
            Sql("update asnadDaryaftaniDefCodes set kol = 130, moeen = 131");
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            TextBox customer = Get<TextBox>(f, "textBox5");
            customer.Tag = 1;
            customer.Text = "رضایی علی";
            Date(f);
            Cheque(f, "1001", "500000");
            // The second 1001 must be refused with the already-listed message and not added. So
            // after 1002, grid1 holds two rows and nTextBox2 totals 500000 + 300000 = 800000.
            Cheque(f, "1001", "500000");
            Assert.Contains("این چک در لیست زیر ثبت شده", Ui.Shown);
            Cheque(f, "1002", "300000");
            Assert.Equal(2, Get<DataGridView>(f, "grid1").Rows.Count);
            Assert.Equal("800000", Get<NumericTextBox.NTextBox>(f, "nTextBox2").SimpleText);
            Click(f, "buttonX1");
            // Ordering by number makes row 0 cheque 1001, whose saved state must be "1".
            DataTable cheques = MainAction.PublicSelect("select cheque.* from daryaftCheque inner join cheque on cheque.pk = daryaftCheque.chequePK order by number");
            Assert.Equal(2, cheques.Rows.Count);
            Assert.Equal("1001", cheques.Rows[0]["number"].ToString());
            Assert.Equal("1", cheques.Rows[0]["state"].ToString());
            // The type 2 voucher must debit kol 130, set through asnadDaryaftaniDefCodes above,
            // and credit the customer's kol 100 by the 800000 total of both cheques.
            DataTable voucher = Lines("daryaft", 2);
            Assert.Equal(800000.0, Sum(voucher, "bedehkar", "kol = 130"));
            Assert.Equal(800000.0, Sum(voucher, "bestankar", "kol = 100"));
            f.Close();
        }

        /// <summary>Saves a receipt of contact 1 holding the given cheques (number, price, ...).</summary>
        static void ChequeReceipt(params string[] cheques)
        {
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            TextBox customer = Get<TextBox>(f, "textBox5");
            customer.Tag = 1;
            customer.Text = "رضایی علی";
            Date(f);
            // Arguments are read as number, price pairs. For example, ("1001", "100000", "1002",
            // "100000") enters cheques 1001 and 1002 at 100000 each before the save.
            for (int i = 0; i < cheques.Length; i += 2)
                Cheque(f, cheques[i], cheques[i + 1]);
            Click(f, "buttonX1");
            f.Close();
        }

        /// <summary>
        /// Calls a non-public instance method by name. The params array lets the sender and the
        /// event args be passed without building an array at each call site.
        /// </summary>
        static void Invoke(object form, string method, params object[] args)
        {
            Ui.Run(() => form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args));
        }

        [Fact]
        public void DaryaftEditedAndDeletedLeavesTheOtherReceiptsChequeVouchers()
        {
            Data();
            Sql("update asnadDaryaftaniDefCodes set kol = 130, moeen = 131");
            // Cheques 1-3 are receipt 1's, cheque 4 receipt 2's and cheque 5 receipt 3's.
            ChequeReceipt("1001", "100000", "1002", "100000", "1003", "100000");
            ChequeReceipt("2001", "200000");
            ChequeReceipt("3001", "300000");
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            // Receipt pk 1 is loaded by typing its code and pressing Return in nTextBox5, the same
            // path the first test uses to reopen a receipt.
            Get<TextBox>(f, "nTextBox5").Text = MainAction.PublicSelect("select code from daryaft where pk = 1").Rows[0][0].ToString();
            Invoke(f, "nTextBox5_KeyDown", f, new KeyEventArgs(Keys.Return));
            DataGridView grid = Get<DataGridView>(f, "grid1");

            // A saved cheque is edited, then a new one is added beside it and removed again.
            grid.CurrentCell = grid["checkNo", 0];
            Invoke(f, "اصلاحچکToolStripMenuItem_Click", f, EventArgs.Empty);
            Get<TextBox>(f, "textBox6").Text = "7";
            Invoke(f, "nTextBox4_KeyPress", f, new KeyPressEventArgs('\r'));
            Cheque(f, "1004", "50000");
            // After cheque 1004 (50000) is added beside the three saved cheques, grid1 has four
            // rows; row 3 is then removed again.
            Assert.Equal(4, grid.Rows.Count);
            grid.CurrentCell = grid["checkNo", 3];
            Invoke(f, "toolStripMenuItem1_Click_1", f, EventArgs.Empty);
            // The total shows that the edit kept cheque 1001's price and that removing 1004 undid
            // its 50000: 3 × 100000 = 300000.
            Assert.Equal("300000", Get<NumericTextBox.NTextBox>(f, "nTextBox2").SimpleText);

            // Removing cheque 2 reposts receipt 1 alone; deleting receipt 1 (cheques 1 and 3) removes its own voucher only.
            grid.CurrentCell = grid["checkNo", 1];
            Invoke(f, "toolStripMenuItem1_Click_1", f, EventArgs.Empty);
            Click(f, "buttonX1");
            DataTable voucher = Lines("daryaft", 2);
            Assert.Equal(200000.0, Sum(voucher, "bedehkar", "sourcePK = 1 and kol = 130"));
            Assert.Equal(200000.0, Sum(voucher, "bedehkar", "sourcePK = 2 and kol = 130"));
            Ui.Answer = DialogResult.Yes;
            Ui.OnDialog = d => { if (d is GetPassword) Get<Button>(d, "buttonX1").PerformClick(); };
            Ui.Run(() => Get<ToolStripButton>(f, "toolStripButton3").PerformClick());
            // With receipt 1 deleted, only receipts 2 and 3 remain: 200000 + 300000 = 500000 on
            // each side of the voucher.
            voucher = Lines("daryaft", 2);
            Assert.Empty(voucher.Select("sourcePK = 1"));
            Assert.Equal(500000.0, Sum(voucher, "bedehkar", "kol = 130"));
            Assert.Equal(500000.0, Sum(voucher, "bestankar", "kol = 100"));
            f.Close();
        }

        [Fact]
        public void DaryaftWithoutACustomerIsRefused()
        {
            Data();
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            Get<TextBox>(f, "nTextBox1").Text = "1000";
            Get<ComboBox>(f, "comboBox3").SelectedIndex = 0;
            Date(f);
            Ui.Shown.Clear();
            // textBox5 has no Tag here, so the save must show the customer-name prompt and write
            // no daryaft row.
            Click(f, "buttonX1");
            Assert.Contains("لطفا نام مشتری را وارد نمائید", Ui.Shown);
            Assert.Empty(MainAction.PublicSelect("select * from daryaft").Rows);
            f.Close();
        }

        /// <summary>A bank row's card amount above the Int32 range reaches the card reader.</summary>
        [Fact]
        public void DaryaftCardAmountAboveInt32ReachesTheReader()
        {
            Data();
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            // 3000000000 is above Int32.MaxValue (2147483647). The expected "3,000,000,000" can
            // only appear if the amount is carried through without being narrowed to int.
            Get<TextBox>(f, "nTextBox8").Text = "3000000000";
            // buttonX14 puts the bank amount into grid2. Row 0's bank2 cell is then made current
            // so that buttonX8 acts on that row.
            Ui.Run(() => f.GetType().GetMethod("buttonX14_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
            DataGridView banks = Get<DataGridView>(f, "grid2");
            Ui.Run(() => banks.CurrentCell = banks["bank2", 0]);
            Ui.Run(() => f.GetType().GetMethod("buttonX8_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
            Assert.Contains(Ui.Shown, s => s.Contains("3,000,000,000"));
            f.Close();
        }

        [Fact]
        public void DaryaftOpensWithoutBanksForAUserGrantedNoneAndTakesCash()
        {
            Data();
            // Bank 1 is kept for user 2, so the admin may use no bank.
            Sql("insert into usersBank (bankPK, userPK) values (1, 2)");
            Daryaft f = CashReceipt("250000");
            // The bank combo must come up empty for this user, yet the cash receipt must still
            // save its 250000.
            Assert.Empty(Get<ComboBox>(f, "comboBox2").Items);
            Assert.Equal(250000.0, Convert.ToDouble(MainAction.PublicSelect("select naqd from daryaft").Rows[0][0]));
            f.Close();
        }

        [Fact]
        public void DaryaftTrialStopsAtOneHundredReceipts()
        {
            Data();
            // Codes 1 to 100 fill up the hundred receipts directly. The receipt attempted next
            // must be refused with a message starting "ExamVersion", and the count must stay at
            // 100.
            for (int i = 1; i <= 100; i++)
                Sql("insert into daryaft (code, fpCode, customerPK, naqd, date) values (" + i + ", 1, 1, 10, '1403/01/01')");
            Ui.Shown.Clear();
            CashReceipt("5000").Close();
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            Assert.Equal(100L, Convert.ToInt64(MainAction.PublicSelect("select count(*) from daryaft").Rows[0][0]));
        }

        [Fact]
        public void PardakhtSavesACashPaymentWithItsVoucher()
        {
            Data();
            Pardakht f = new Pardakht();
            Ui.Run(() => f.Show());
            TextBox customer = Get<TextBox>(f, "textBox5");
            customer.Tag = 1;
            customer.Text = "رضایی علی";
            Get<TextBox>(f, "nTextBox1").Text = "70000";
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            Date(f);
            Click(f, "buttonX1");
            DataTable saved = MainAction.PublicSelect("select * from pardakht");
            Assert.Single(saved.Rows);
            Assert.Equal(70000.0, Convert.ToDouble(saved.Rows[0]["naqd"]));
            // The payment voucher mirrors the receipt: it debits the customer's kol 100 and
            // credits the cash box's kol 110 by 70000.
            DataTable voucher = Lines("pardakht", 27);
            Assert.Equal(70000.0, Sum(voucher, "bedehkar", "kol = 100"));
            Assert.Equal(70000.0, Sum(voucher, "bestankar", "kol = 110"));
            f.Close();

            // Opened again by its key (as the reports do), the payment shows its amount, cash box and voucher.
            Pardakht again = new Pardakht(Convert.ToInt64(saved.Rows[0]["pk"]));
            Ui.Run(() => again.Show());
            Ui.Run(() => again.GetType().GetMethod("Pardakht_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(again, new object[] { again, EventArgs.Empty }));
            Assert.Equal("70000", Get<NumericTextBox.NTextBox>(again, "nTextBox1").SimpleText);
            Assert.Equal("صندوق اصلی", Get<ComboBox>(again, "comboBox4").Text);
            // The loaded payment's naqdiHesabdariCodeTxt must not be left empty.
            Assert.NotEqual(string.Empty, Get<NumericTextBox.NTextBox>(again, "naqdiHesabdariCodeTxt").Text);
            again.Close();
        }

        /// <summary>A new payment form for contact 1, dated.</summary>
        static Pardakht NewPayment()
        {
            Pardakht f = new Pardakht();
            Ui.Run(() => f.Show());
            TextBox customer = Get<TextBox>(f, "textBox5");
            customer.Tag = 1;
            customer.Text = "رضایی علی";
            Date(f);
            return f;
        }

        /// <summary>Opens the saved payment and deletes it from its toolbar, answering yes and the password.</summary>
        static void DeletePayment(long pk)
        {
            Pardakht again = new Pardakht(pk);
            Ui.Run(() => again.Show());
            Ui.Run(() => again.GetType().GetMethod("Pardakht_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(again, new object[] { again, EventArgs.Empty }));
            // These settings are left in place after the method returns. A test that saves again
            // afterwards sets Ui.Answer back itself, as the first cheque-payment test does with
            // OK.
            Ui.Answer = DialogResult.Yes;
            Ui.OnDialog = d => { if (d is GetPassword) Get<Button>(d, "buttonX1").PerformClick(); };
            Ui.Run(() => Get<ToolStripButton>(again, "toolStripButton3").PerformClick());
            again.Close();
        }

        static Pardakht Payment(string chequeNumber, string cash)
        {
            Pardakht f = NewPayment();
            // A null number skips the cheque step and gives a cash-only payment. Otherwise, Enter
            // in textBox2 attaches the customer's cheque with that number.
            if (chequeNumber != null)
            {
                Get<TextBox>(f, "textBox2").Text = chequeNumber;
                Ui.Run(() => f.GetType().GetMethod("textBox2_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyPressEventArgs('\r') }));
            }
            Get<TextBox>(f, "nTextBox1").Text = cash;
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            Click(f, "buttonX1");
            f.Close();
            // The returned form is already closed, so callers check the database instead.
            return f;
        }

        [Fact]
        public void PardakhtDeletedWithACustomersChequeLeavesNoChequeToTheNextPayment()
        {
            Data();
            Sql("update asnadDaryaftaniDefCodes set kol = 130, moeen = 131");
            // Cheque pk 1 starts in state 1. Paying with it must move it to state 5, and deleting
            // that payment must move it back to 1.
            Sql("insert into cheque (pk, number, hesab, price, state, dahandeh, bank, sarresidDate, fpCode) values (1, '2001', '555', 500000, 1, 1, 1, '1403/08/01', 1)");
            Payment("2001", "0");
            long first = Convert.ToInt64(MainAction.PublicSelect("select pk from pardakht").Rows[0][0]);
            Assert.Equal("5", MainAction.PublicSelect("select state from cheque").Rows[0][0].ToString());

            DeletePayment(first);
            Assert.Empty(MainAction.PublicSelect("select * from pardakht").Rows);
            Assert.Equal("1", MainAction.PublicSelect("select state from cheque").Rows[0][0].ToString());

            // The deleted payment's key is not given again, so its cheque link stays with it.
            Ui.Answer = DialogResult.OK;
            Payment(null, "7000");
            // The new payment must get a pk other than the deleted one, and no type 29 voucher
            // lines may be joined to it.
            Assert.NotEqual(first, Convert.ToInt64(MainAction.PublicSelect("select pk from pardakht").Rows[0][0]));
            Assert.Empty(Lines("pardakht", 29).Rows);
        }

        [Fact]
        public void PardakhtDeletedLeavesTheOtherPaymentsChequeVoucher()
        {
            Data();
            Sql("update asnadDaryaftaniDefCodes set kol = 130, moeen = 131");
            Sql("insert into cheque (pk, number, hesab, price, state, dahandeh, bank, sarresidDate, fpCode) values (1, '2001', '555', 500000, 1, 1, 1, '1403/08/01', 1), (2, '2002', '555', 400000, 1, 1, 1, '1403/08/01', 1)");
            // Payment 1 passes on cheque 2, payment 2 cheque 1.
            Payment("2002", "0");
            Payment("2001", "0");
            // Payment pk 1 is the first one, holding cheque 2002 of 400000. Once it is deleted,
            // payment 2 must still carry its 500000 for cheque 2001 on kol 100 and kol 130.
            DeletePayment(1);
            DataTable voucher = Lines("pardakht", 29);
            Assert.Empty(voucher.Select("sourcePK = 1"));
            Assert.Equal(500000.0, Sum(voucher, "bedehkar", "sourcePK = 2 and kol = 100"));
            Assert.Equal(500000.0, Sum(voucher, "bestankar", "sourcePK = 2 and kol = 130"));
        }

        [Fact]
        public void PardakhtByBankWithADiscountIsDeletedWithItsBankRowsAndVouchers()
        {
            Data();
            Pardakht f = NewPayment();
            DevComponents.DotNetBar.TabControl tabs = Get<DevComponents.DotNetBar.TabControl>(f, "tabControl1");
            // The bank tab is selected before its fields are filled. nTextBox9 is the card box, as
            // listed in the amount-keys test, and buttonX14 adds the 50000 as a bank row.
            tabs.SelectedTab = tabs.Tabs["bank"];
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            Get<TextBox>(f, "nTextBox9").Text = "50000";
            Click(f, "buttonX14");
            // nTextBox4 is the discount box, here 1000 beside the bank payment.
            Get<TextBox>(f, "nTextBox4").Text = "1000";
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            Click(f, "buttonX1");
            f.Close();
            long pk = Convert.ToInt64(MainAction.PublicSelect("select pk from pardakht").Rows[0][0]);
            // Counts the payment's lines of voucher types 28 and 40 together. The saved payment
            // must have four; after the delete it must have none, and its pardakhtBank row must be
            // gone too.
            string vouchers = "select count(*) from shBody where sourcePK = " + pk + " and type in (28, 40)";
            Assert.Equal(1L, Convert.ToInt64(MainAction.PublicSelect("select count(*) from pardakhtBank").Rows[0][0]));
            Assert.Equal(4L, Convert.ToInt64(MainAction.PublicSelect(vouchers).Rows[0][0]));

            DeletePayment(pk);
            Assert.Empty(MainAction.PublicSelect("select * from pardakht").Rows);
            Assert.Empty(MainAction.PublicSelect("select * from pardakhtBank").Rows);
            Assert.Equal(0L, Convert.ToInt64(MainAction.PublicSelect(vouchers).Rows[0][0]));
        }

        static void Key(object form, string handler, Keys key)
        {
            Ui.Run(() => form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyEventArgs(key) }));
        }

        [Fact]
        public void PardakhtWithTwoCustomersChequesPostsTheirVoucherOnce()
        {
            Data();
            Sql("update asnadDaryaftaniDefCodes set kol = 130, moeen = 131");
            Sql("insert into cheque (pk, number, hesab, price, state, dahandeh, bank, sarresidDate, fpCode) values (1, '2001', '555', 500000, 1, 1, 1, '1403/08/01', 1), (2, '2002', '555', 400000, 1, 1, 1, '1403/08/01', 1)");
            Pardakht f = NewPayment();
            // Both cheques are attached on the same open form before a single save.
            foreach (string number in new[] { "2001", "2002" })
            {
                Get<TextBox>(f, "textBox2").Text = number;
                Ui.Run(() => f.GetType().GetMethod("textBox2_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyPressEventArgs('\r') }));
            }
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            Click(f, "buttonX1");
            f.Close();
            DataTable voucher = Lines("pardakht", 29);
            // One voucher must carry both cheques, 500000 + 400000 = 900000 on each side, under
            // exactly one type 29 header rather than one per cheque.
            Assert.Equal(900000.0, Sum(voucher, "bedehkar", "kol = 100"));
            Assert.Equal(900000.0, Sum(voucher, "bestankar", "kol = 130"));
            Assert.Equal(1L, Convert.ToInt64(MainAction.PublicSelect("select count(*) from shHeader where type = 29").Rows[0][0]));
        }

        /// <summary>A payment by one of our own cheques and cash, with no customer's cheque: its receipt, printed on saving and from the toolbar, counts that cheque and shows the whole amount.</summary>
        [Fact]
        public void PardakhtReceiptCountsOwnChequesWhenNoCustomersChequeIsPaid()
        {
            Data();
            Pardakht f = NewPayment();
            // The own cheque is entered as the first comboBox3 entry, number 3001, account 777 and
            // 300000, then added with Enter in nTextBox7. With 50000 cash, the whole amount is
            // 350000.
            Get<ComboBox>(f, "comboBox3").SelectedIndex = 0;
            Get<TextBox>(f, "textBox8").Text = "3001";
            Get<TextBox>(f, "textBox7").Text = "777";
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar3").SetDate("1403/09/01");
            Get<TextBox>(f, "nTextBox7").Text = "300000";
            Ui.Run(() => f.GetType().GetMethod("nTextBox7_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyPressEventArgs('\r') }));
            Get<TextBox>(f, "nTextBox1").Text = "50000";
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            // Answer is Yes during the save, and afterwards a preview window must be open for
            // PrintedReceipt to find.
            Ui.Answer = DialogResult.Yes;
            Click(f, "buttonX1");
            string receipt = PrintedReceipt();
            Assert.Contains("chequeQuantity = 1", receipt);
            Assert.Contains("totalPrice = 350,000", receipt);

            // Printing the same payment again by its code from the toolbar must give the same one
            // cheque and 350000.
            Get<TextBox>(f, "nTextBox5").Text = MainAction.PublicSelect("select code from pardakht").Rows[0][0].ToString();
            Ui.Run(() => f.GetType().GetMethod("toolStripButton5_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
            receipt = PrintedReceipt();
            Assert.Contains("chequeQuantity = 1", receipt);
            Assert.Contains("totalPrice = 350,000", receipt);
            f.Close();
        }

        /// <summary>The listing of the receipt window last opened, which is closed.</summary>
        static string PrintedReceipt()
        {
            Form print = null;
            // Keeps the last StiPreviewForm found in Application.OpenForms. Assert.NotNull then
            // fails the test if no preview window was opened.
            foreach (Form open in Application.OpenForms)
                if (open is Stimulsoft.Report.Preview.StiPreviewForm)
                    print = open;
            Assert.NotNull(print);
            // The listing text sits three control levels down in the preview. Closing the window
            // afterwards stops a later call from reading this same preview again.
            string listing = print.Controls[0].Controls[0].Controls[0].Text;
            Ui.Run(() => print.Close());
            return listing;
        }

        /// <summary>F4 (the balance) before a payee is chosen leaves the amounts alone; F3 enters the total of the invoice that the payment is opened for.</summary>
        [Fact]
        public void PardakhtAmountKeysBeforeAPayeeAndWithAnInvoice()
        {
            Data();
            Pardakht f = new Pardakht();
            Ui.Run(() => f.Show());
            // The amount boxes of cash, discount and card, by their key handlers.
            string[] amounts = { "nTextBox1_KeyDown", "nTextBox4_KeyDown_1", "nTextBox9_KeyDown" };
            foreach (string handler in amounts)
            {
                Key(f, handler, Keys.F4);
                // Split('_')[0] turns each handler name into its box's field name, for example
                // "nTextBox4_KeyDown_1" becomes "nTextBox4". With no payee chosen, F4 must leave
                // every box at "0".
                Assert.Equal("0", Get<NumericTextBox.NTextBox>(f, handler.Split('_')[0]).SimpleText);
            }
            f.Close();

            // Invoice pk 5 has code 12 and type 'kharid', and its single body line totals 1500000.
            // factorBody.headerCode refers to the header's pk 5, not to its code.
            Sql("insert into factorHeader (pk, code, customerPK, factorType, takhfifPriceAll, afPrice, date, fpCode) values (5, 12, 1, 'kharid', 0, 0, '1403/06/10', 1)");
            Sql("insert into factorBody (headerCode, productPK, quantity, totalPrice3, fpCode) values (5, 0, 1, 1500000, 1)");
            // Both statics are set before the form is built. The finally block clears them so that
            // later Pardakht forms are not opened for this invoice.
            Pardakht.relatedFactorSource = "kharid";
            Pardakht.relatedFactorPK = 5;
            try
            {
                f = new Pardakht();
                Ui.Run(() => f.Show());
                Ui.Run(() => f.GetType().GetMethod("Pardakht_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
                foreach (string handler in amounts)
                {
                    // F3 in each amount box must enter the invoice total of 1500000.
                    Key(f, handler, Keys.F3);
                    Assert.Equal("1500000", Get<NumericTextBox.NTextBox>(f, handler.Split('_')[0]).SimpleText);
                }
                f.Close();
            }
            finally
            {
                Pardakht.relatedFactorPK = 0;
                Pardakht.relatedFactorSource = "";
            }
        }

        /// <summary>The same keys on a receipt: F4 before a payer is chosen, F3 after a sales invoice is entered by its number.</summary>
        [Fact]
        public void DaryaftAmountKeysBeforeAPayerAndWithAnInvoice()
        {
            Data();
            Daryaft f = new Daryaft();
            Ui.Run(() => f.Show());
            // The amount boxes of cash, cheque, discount and card.
            string[] amounts = { "nTextBox1", "nTextBox4", "nTextBox7", "nTextBox8" };
            foreach (string box in amounts)
            {
                Key(f, box + "_KeyDown", Keys.F4);
                Assert.Equal("0", Get<NumericTextBox.NTextBox>(f, box).SimpleText);
            }

            // The invoice has the same shape as in the payment test but type 'foroosh'. It is
            // found by its code 12, typed into factorCodeTxt and entered with Enter, after the
            // first comboBox4 entry is chosen.
            Sql("insert into factorHeader (pk, code, customerPK, factorType, takhfifPriceAll, afPrice, date, fpCode) values (5, 12, 1, 'foroosh', 0, 0, '1403/06/10', 1)");
            Sql("insert into factorBody (headerCode, productPK, quantity, totalPrice3, fpCode) values (5, 0, 1, 1500000, 1)");
            Get<ComboBox>(f, "comboBox4").SelectedIndex = 0;
            Get<TextBox>(f, "factorCodeTxt").Text = "12";
            Key(f, "factorCodeTxt_KeyDown", Keys.Enter);
            foreach (string box in amounts)
            {
                Key(f, box + "_KeyDown", Keys.F3);
                Assert.Equal("1500000", Get<NumericTextBox.NTextBox>(f, box).SimpleText);
            }
            f.Close();
        }

        /// <summary>A payee code that no contact has is left as typed; a name opens the contact list, whose pick goes to this payment.</summary>
        [Fact]
        public void PardakhtPayeeByAnUnknownCodeOrPickedByName()
        {
            Data();
            Pardakht f = new Pardakht();
            Ui.Run(() => f.Show());
            TextBox payee = Get<TextBox>(f, "textBox5");
            // No contact has code 99, so Enter must leave the text exactly as typed.
            payee.Text = "99";
            Key(f, "textBox5_KeyDown", Keys.Enter);
            Assert.Equal("99", payee.Text);

            payee.Text = "رضا";
            payee.Tag = "";
            // With a name in the box and an empty Tag, Enter opens CustomerSelect. Its buttonX1 is
            // read through typeof(PickerForm), because GetField on a runtime type does not return
            // a private field declared on a base class.
            Ui.OnDialog = d => { if (d is CustomerSelect) ((Button)typeof(PickerForm).GetField("buttonX1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PerformClick(); };
            try
            {
                Key(f, "textBox5_KeyDown", Keys.Enter);
                // Tag and Text are checked after Pardakht_Activated runs. The finally block clears
                // the static customerName, customerPK and OnDialog so that the pick does not carry
                // over to other tests.
                Ui.Run(() => f.GetType().GetMethod("Pardakht_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }));
                Assert.Equal("1", Convert.ToString(payee.Tag));
                Assert.Equal("رضایی علی", payee.Text);
            }
            finally
            {
                Pardakht.customerName = null;
                Pardakht.customerPK = 0;
                Ui.OnDialog = null;
            }
            f.Close();
        }

        static void PickRow(DataGridView grid, string column, string value)
        {
            // Makes the matching row's cell current. With several matches the last one wins; with
            // none the current cell is left as it was. Convert.ToString turns a null cell value
            // into "".
            for (int i = 0; i < grid.Rows.Count; i++)
                if (Convert.ToString(grid[column, i].Value) == value)
                    grid.CurrentCell = grid[column, i];
        }

        [Fact]
        public void DaramadSavesIncomeIntoTheBankAndStopsAtTheTrialLimit()
        {
            Data();
            Daramad f = new Daramad();
            Ui.Run(() => f.Show());
            DataGridView accounts = Get<DataGridView>(f, "grid2");
            // The two rows are moeens 401 and 402 under kol 400, listed because of Data's
            // default-code update.
            Assert.Equal(2, accounts.Rows.Count);
            PickRow(accounts, "name2", "سود سپرده");
            PickRow(Get<DataGridView>(f, "grid3"), "name3", "بانک ملی");
            Get<TextBox>(f, "nTextBox1").Text = "30000";
            Get<TextBox>(f, "nTextBox4").Text = "سود ماه";
            Date(f);
            Click(f, "buttonX1");
            DataTable saved = MainAction.PublicSelect("select * from daramad");
            Assert.Single(saved.Rows);
            // The income must be stored with moeen 402 on the credit side and the bank's kol 120
            // on the debit side. Its voucher must balance and credit kol 400 by 30000.
            Assert.Equal(402L, Convert.ToInt64(saved.Rows[0]["besMoeen"]));
            Assert.Equal(120L, Convert.ToInt64(saved.Rows[0]["bedKol"]));
            DataTable voucher = Lines("daramad", 48);
            Assert.Equal(Sum(voucher, "bedehkar"), Sum(voucher, "bestankar"));
            Assert.Equal(30000.0, Sum(voucher, "bestankar", "kol = 400"));
            Assert.Single(Get<DataGridView>(f, "grid1").Rows);

            // Codes 2 to 16 bring the table to 16 rows. The next save must be refused with an
            // "ExamVersion" message and leave the count at 16.
            for (int i = 2; i <= 16; i++)
                Sql("insert into daramad (code, fpCode, price, date) values (" + i + ", 1, 10, '1403/01/01')");
            Ui.Shown.Clear();
            Get<TextBox>(f, "nTextBox1").Text = "100";
            Date(f);
            Click(f, "buttonX1");
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            Assert.Equal(16L, Convert.ToInt64(MainAction.PublicSelect("select count(*) from daramad").Rows[0][0]));
            f.Close();
        }

        [Fact]
        public void DaramadTakenByAChequeKeepsItsSidesWhenEditedAndNeedsItsCustomer()
        {
            Data();
            Daramad f = new Daramad();
            Ui.Run(() => f.Show());
            PickRow(Get<DataGridView>(f, "grid2"), "name2", "سود سپرده");
            // radioButton1 together with the static daryaftPK and customerPK takes the income by a
            // customer's cheque. No contact 99 exists, so this first save must write nothing and
            // show no success message.
            Get<RadioButton>(f, "radioButton1").Checked = true;
            Daramad.daryaftPK = 5;
            Daramad.customerPK = 99;
            Get<TextBox>(f, "nTextBox1").Text = "30000";
            Date(f);
            Ui.Shown.Clear();
            Click(f, "buttonX1");
            Assert.Empty(MainAction.PublicSelect("select * from daramad").Rows);
            Assert.DoesNotContain("عملیات با موفقیت انجام شد", Ui.Shown);

            // With contact 1 the same save goes through.
            Daramad.customerPK = 1;
            Click(f, "buttonX1");
            DataGridView list = Get<DataGridView>(f, "grid1");
            for (int i = 0; i < 2; i++)
            {
                // Edited with its customer, then with a customer missing from the period: neither loses the income.
                list.CurrentCell = list["pk1", 0];
                // The handler is invoked with grid1 as sender and null args to load row 0 for
                // editing. Each pass must keep a single row debiting kol 100 and crediting moeen
                // 402, with a 35000 voucher. From the second pass on, customerPK is 99, a contact
                // missing from the period.
                Invoke(f, "grid1_MouseClick", list, null);
                Get<TextBox>(f, "nTextBox1").Text = "35000";
                Click(f, "buttonX1");
                DataTable saved = MainAction.PublicSelect("select * from daramad");
                Assert.Single(saved.Rows);
                Assert.Equal(100L, Convert.ToInt64(saved.Rows[0]["bedKol"]));
                Assert.Equal(402L, Convert.ToInt64(saved.Rows[0]["besMoeen"]));
                DataTable voucher = Lines("daramad", 48);
                Assert.Equal(35000.0, Sum(voucher, "bedehkar", "kol = 100"));
                Assert.Equal(35000.0, Sum(voucher, "bestankar", "kol = 400"));
                Daramad.customerPK = 99;
            }
            f.Close();
        }

        [Fact]
        public void HazinehSavesAnExpenseFromTheCashBoxAndDeletesTheTickedOne()
        {
            Data();
            Hazineh f = new Hazineh();
            Ui.Run(() => f.Show());
            PickRow(Get<DataGridView>(f, "grid3"), "name3", "صندوق اصلی");
            Get<TextBox>(f, "nTextBox1").Text = "12000";
            Date(f);
            Click(f, "buttonX1");
            Get<TextBox>(f, "nTextBox1").Text = "8000";
            Date(f);
            Click(f, "buttonX1");
            DataTable saved = MainAction.PublicSelect("select * from hazineh order by code");
            Assert.Equal(2, saved.Rows.Count);
            // Each save must get its own code. Both rows debit moeen 501 (shown as 5001 in grid2's
            // first row) and credit kol 110, and the voucher credits 12000 + 8000 = 20000.
            Assert.NotEqual(saved.Rows[0]["code"], saved.Rows[1]["code"]);
            Assert.Equal(501L, Convert.ToInt64(saved.Rows[0]["bedMoeen"]));
            Assert.Equal("5001", Get<DataGridView>(f, "grid2")["code2", 0].Value.ToString());
            Assert.Equal(110L, Convert.ToInt64(saved.Rows[0]["besKol"]));
            Assert.Equal(20000.0, Sum(Lines("hazineh", 37), "bestankar", "kol = 110"));

            DataGridView list = Get<DataGridView>(f, "grid1");
            Assert.Equal(2, list.Rows.Count);
            // Row 0 of grid1 is loaded through its mouse-click handler and ticked, and
            // toolStripButton2 deletes it with Yes. Because 8000 is what remains in both the table
            // and the voucher, row 0 must be the 12000 expense.
            list.CurrentCell = list["date1", 0];
            f.GetType().GetMethod("grid1_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { list, null });
            list["tik", 0].Value = true;
            Ui.Answer = DialogResult.Yes;
            Ui.Run(() => Get<ToolStripButton>(f, "toolStripButton2").PerformClick());
            DataTable left = MainAction.PublicSelect("select * from hazineh");
            Assert.Single(left.Rows);
            Assert.Equal(8000.0, Convert.ToDouble(left.Rows[0]["price"]));
            Assert.Equal(8000.0, Sum(Lines("hazineh", 37), "bestankar", "kol = 110"));
            f.Close();
        }

        [Fact]
        public void VarizNaqdiMovesCashIntoTheBankWithItsVoucher()
        {
            Data();
            VarizNaqdi f = new VarizNaqdi();
            Ui.Run(() => f.Show());
            // Only the amount is entered. The voucher must move 40000 from the cash box's kol 110
            // to the bank's kol 120.
            Get<TextBox>(f, "nTextBox1").Text = "40000";
            Click(f, "buttonX1");
            DataTable saved = MainAction.PublicSelect("select * from VarizNaqdi");
            Assert.Single(saved.Rows);
            DataTable voucher = Lines("VarizNaqdi", 3);
            Assert.Equal(40000.0, Sum(voucher, "bedehkar", "kol = 120"));
            Assert.Equal(40000.0, Sum(voucher, "bestankar", "kol = 110"));
            f.Close();
        }
    }
}
