/*
 * Drives controls and forms of the WindowsFormsControlLibrary1 library against a new database that
 * each test starts with TestDatabase.Start: SoorathesabAshkhas, HesabdariCodes, PishFactorQuick,
 * Order and a few smaller pieces. Rows go in as raw SQL through Insert, and the tests use its
 * returned value as the new row's pk. Host puts a control on a plain shown form, so it can be
 * typed into and clicked. Private controls and handlers are reached with Get and Call, and steps
 * that can open a box or dialog run inside Ui.Run, which closes them and records their text. A
 * test that must fill a dialog sets Ui.OnDialog and clears it in a finally block.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using WindowsFormsControlLibrary1;
using WindowsFormsControlLibrary1.KF;
using Xunit;

namespace Tests
{
    public class WindowsFormsControlLibrary1Tests
    {
        /// <summary>
        /// Walks up the base types because Type.GetField does not return private fields declared on
        /// a base class. A control built on another's fields is read the same way. If no type in
        /// the chain has the name, MissingFieldException names the field.
        /// </summary>
        static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        static void Call(object owner, string method, params object[] args)
        {
            // Only the runtime type is searched with these flags. Protected members inherited from
            // a base class, such as OnKeyDown of DataGridView, are found, but a private handler
            // declared on a base class is not.
            owner.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        static long Insert(string sql)
        {
            // Runs the statement on the program's connection string. The tests treat the returned
            // long as the pk of the row just inserted and pass it on as customerPK, headerCode and
            // the like.
            return MainAction.Execute(sql, PublicVars.publicConString);
        }

        static long Contact(string name)
        {
            // Every contact gets code 1, type customer and zero account codes, with only the name
            // differing. Two contacts in one test are told apart by their pk, not their code.
            return Insert("insert into contacts (code, haName, haFamily, hoName, type, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (1, '" + name + "', '', '', 'customer', 0, 0, 0, 0, 0, 0, 1)");
        }

        static Form Host(Control control)
        {
            // A 1200 by 800 form filled by the control and shown at once, so the control is
            // created and laid out before it is driven. The tests dispose of it through using.
            Form form = new Form { Size = new System.Drawing.Size(1200, 800) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>Types a cell the way a user does: the cell's editor gets the text, then the edit ends.</summary>
        static void Type(DataGridView grid, string column, int row, object value)
        {
            // When the target is the grid's new-entry row, a real row is added first. With
            // AllowUserToAddRows on, Rows.Add inserts before the new-entry row, so the same index
            // now points at the added row.
            if (row == grid.Rows.Count - 1 && grid.AllowUserToAddRows)
                grid.Rows.Add();
            grid.CurrentCell = grid[column, row];
            // BeginEdit(true) creates the editing control, so EditingControl is not null on the
            // next line. EndEdit then raises the grid's validation and end-edit events that the
            // control handles.
            grid.BeginEdit(true);
            grid.EditingControl.Text = Convert.ToString(value);
            grid.EndEdit();
            // DoEvents lets any work the handlers posted to the message queue finish before the
            // test reads the grid.
            Application.DoEvents();
        }

        [Fact]
        public void StatementRunsTheBalanceOverSalesAndReceipts()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            // A sale of 1000 on one line, followed by a cash receipt of 400 the next day.
            long h = Insert("insert into factorHeader (code, customerPK, fpCode, date, time, factorType, takhfifTypeAll, takhfifPriceAll, afPrice, exPK, exType) values (1, " + c + ", 1, '1403/05/01', '10:00', 'foroosh', 0, 0, 0, 0, '')");
            Insert("insert into factorBody (headerCode, productPK, totalPrice3, fpCode) values (" + h + ", 0, 1000, 1)");
            Insert("insert into daryaft (code, customerPK, fpCode, date, time, naqd, asnad, bankPrice, takhfifPrice, relatedFactorPK, sandoqPK) values (1, " + c + ", 1, '1403/05/02', '10:00', 400, 0, 0, 0, 0, 0)");
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                // StartGetInfo loads the contact's documents between two dates that take in all of
                // them. It runs under Ui.Run, so any message it raises is closed.
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                // The admin may see purchase prices, so no purchase total rows stand in for the (absent) purchases.
                Assert.Equal(2, grid.Rows.Count);
                // 1000 sold less 400 received leaves -600. The balance label keeps the number in
                // its Tag, and label1 carries the debtor wording.
                Assert.Equal(-600.0, Convert.ToDouble(Get<Label>(s, "totalMandehLBL").Tag));
                Assert.Equal("بدهکار", Get<Label>(s, "label1").Text);
                // The control keeps the contact it loaded last, which Balance relies on for its
                // reload.
                Assert.Equal(c.ToString(), s.GetCurrentContactPK());
            }
        }

        [Fact]
        public void StatementKeepsATickedRowAcrossReloads()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            Insert("insert into daryaft (code, customerPK, fpCode, date, time, naqd, asnad, bankPrice, takhfifPrice, relatedFactorPK, sandoqPK) values (1, " + c + ", 1, '1403/05/02', '10:00', 400, 0, 0, 0, 0, 0)");
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                // The receipt is the only document, so last is its row.
                int last = grid.Rows.Count - 1;
                grid.CurrentCell = grid["code", last];
                // Space on the current row ticks it. The handler is called directly, outside
                // Ui.Run.
                Call(s, "grid1_KeyDown", grid, new KeyEventArgs(Keys.Space));
                // The tick is stored for the contact in contactActionHistoryTiks, one row per
                // ticked document.
                Assert.Equal(1, MainAction.PublicSelect("select * from contactActionHistoryTiks where customerPK = " + c).Rows.Count);
                // label12 shows the ticked amount, the 400 of the receipt.
                Assert.Equal("400", Get<Label>(s, "label12").Text);
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                // The reload ticks the same row again from the stored tick.
                Assert.True(Convert.ToBoolean(grid["tik", last].Value));
            }
        }

        /// <summary>A one-line invoice of the contact on the product, with its header discount and VAT.</summary>
        static long Invoice(long contact, long product, string type, string date, double lines, double takhfif, double af)
        {
            // The header's discount and VAT types are set to 1 only when their amount is above
            // zero, and to 0 otherwise. The code is always 1, so invoices are told apart by the
            // returned pk.
            long h = Insert("insert into factorHeader (code, customerPK, fpCode, date, time, factorType, takhfifTypeAll, takhfifPriceAll, afTypeAll, afPrice, exPK, exType) values (1, " + contact + ", 1, '" + date + "', '10:00', '" + type + "', " + (takhfif > 0 ? 1 : 0) + ", " + takhfif + ", " + (af > 0 ? 1 : 0) + ", " + af + ", 0, '')");
            // A single line of record type khadamat carries the whole line total in totalPrice3.
            Insert("insert into factorBody (headerCode, productPK, totalPrice3, recordType, fpCode) values (" + h + ", " + product + ", " + lines + ", 'khadamat', 1)");
            return h;
        }

        /// <summary>Shows the statement of the same person from the date on, with no error on the way; gives its closing balance.</summary>
        static double Balance(SoorathesabAshkhas s, string from)
        {
            // Shown is cleared first, so the Assert.Empty below checks this reload alone.
            Ui.Shown.Clear();
            // The contact comes from GetCurrentContactPK, so a statement must already have been
            // loaded. The end date is the one every test uses.
            Ui.Run(() => s.StartGetInfo(s.GetCurrentContactPK(), from, "1450/01/01", "test"));
            Assert.Empty(Ui.Shown);
            return Convert.ToDouble(Get<Label>(s, "totalMandehLBL").Tag);
        }

        [Fact]
        public void StatementShowsAnOpeningPeriodInvoice()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            // An opening-period invoice of 1000, with no discount or VAT.
            Invoice(c, 0, "avaledore", "1403/01/01", 1000, 0, 0);
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                Assert.Equal(1, grid.Rows.Count);
                // The amount sits on the credit side as a text Tag, and label1 carries the
                // creditor wording, the opposite of the sale test.
                Assert.Equal("1000", grid["bestankar", 0].Tag);
                Assert.Equal("بستانکار", Get<Label>(s, "label1").Text);
            }
        }

        [Fact]
        public void StatementCarriesForwardADebtWithItsDiscountAndVat()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            long p = Insert("insert into products (code, name, fpCode) values (1, 'تعویض روغن', 1)");
            // A cash-box sale of 1000 less 100 discount plus 90 VAT, then a service invoice of 500 plus 45 VAT.
            Invoice(c, p, "sandoq", "1403/02/01", 1000, 100, 90);
            // The first invoice counts 1000 less 100 plus 90, which is 990. The second counts 500
            // plus 45, which is 545.
            Invoice(c, p, "carfix", "1403/06/01", 500, 0, 45);
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                // Over the whole range, row 0 is the sale and row 1 is the service invoice with
                // its 545.
                Assert.Equal("545", grid["bedehkar", 1].Tag);
                // 990 plus 545: the contact owes 1535.
                Assert.Equal(-1535.0, Convert.ToDouble(Get<Label>(s, "totalMandehLBL").Tag));
                // A start between the two invoices leaves the closing balance unchanged, and the
                // reload raises no message.
                Assert.Equal(-1535.0, Balance(s, "1403/05/01"));
                // The sale now falls before the start, so row 0 is the carried-forward row.
                Assert.Equal("مانده از قبل", grid["description", 0].Value);
                // The carried-forward row keeps the sale's 990, with its discount and VAT
                // included.
                Assert.Equal("990", grid["bedehkar", 0].Tag);
                // The debit total includes the carried-forward row: 990 plus 545.
                Assert.Equal(1535.0, Convert.ToDouble(Get<Label>(s, "totalBedLBL").Tag));
            }
        }

        [Fact]
        public void StatementFromADateCountsEachBouncedChequeOnce()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            long p = Insert("insert into products (code, name, fpCode) values (1, 'کالا', 1)");
            Invoice(c, p, "foroosh", "1403/02/01", 2000, 0, 0);
            // The 2000 invoice is settled by a receipt of cheques worth 2000, so before any bounce
            // the balance is zero.
            long d = Insert("insert into daryaft (code, customerPK, fpCode, date, time, naqd, asnad, bankPrice, takhfifPrice, relatedFactorPK, sandoqPK) values (1, " + c + ", 1, '1403/02/02', '10:00', 0, 2000, 0, 0, 0, 0)");
            // Of the two cheques received, one bounces before the start of the statement from 1403/05/01 and one within it.
            foreach (string[] cheque in new[] { new[] { "1200", "1403/03/01" }, new[] { "800", "1403/06/10" } })
            {
                // Each cheque is tied to the receipt through daryaftCheque and bounced through
                // bargashtchequeCustomer on its own date.
                long ch = Insert("insert into cheque (number, price, state, source, fpCode) values ('" + cheque[0] + "', " + cheque[0] + ", '7', 'daryaft', 1)");
                Insert("insert into daryaftCheque (chequePK, daryaftPK, fpCode) values (" + ch + ", " + d + ", 1)");
                Insert("insert into bargashtchequeCustomer (chequePK, date, time, fpCode) values (" + ch + ", '" + cheque[1] + "', '10:00', 1)");
            }
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                Ui.Run(() => s.StartGetInfo(c.ToString(), "1300/01/01", "1450/01/01", "test"));
                // Both bounces put the debt back: 1200 plus 800 are owed.
                Assert.Equal(-2000.0, Convert.ToDouble(Get<Label>(s, "totalMandehLBL").Tag));
                Assert.Equal(-2000.0, Balance(s, "1403/05/01"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                // Row 0 is the carried-forward amount, which holds the earlier bounce: invoice
                // 2000 less receipt 2000 plus 1200. Row 1 is the later bounce of 800.
                Assert.Equal(new[] { "1200", "800" }, new[] { grid["bedehkar", 0].Tag, grid["bedehkar", 1].Tag });
                // Only two rows remain, so the earlier bounce does not appear again inside the
                // range.
                Assert.Equal(2, grid.Rows.Count);
            }
        }

        [Fact]
        public void StatementOfTheNextPersonTakesNoTicksOfTheLast()
        {
            TestDatabase.Start();
            long a = Contact("رضا");
            long b = Contact("علی");
            Insert("insert into daryaft (code, customerPK, fpCode, date, time, naqd, asnad, bankPrice, takhfifPrice, relatedFactorPK, sandoqPK) values (1, " + a + ", 1, '1403/05/02', '10:00', 400, 0, 0, 0, 0, 0)");
            // The next person's invoice has the same pk as the receipt ticked for the first.
            Invoice(b, 0, "foroosh", "1403/05/03", 1000, 0, 0);
            SoorathesabAshkhas s = new SoorathesabAshkhas();
            using (Host(s))
            {
                Ui.Run(() => s.StartGetInfo(a.ToString(), "1300/01/01", "1450/01/01", "test"));
                DataGridView grid = Get<DataGridView>(s, "grid1");
                grid.CurrentCell = grid["code", 0];
                // Ticks the receipt of the first contact, which is stored for that contact.
                Call(s, "grid1_KeyDown", grid, new KeyEventArgs(Keys.Space));
                // The same grid is reloaded for the second contact. Its row 0 is the invoice whose
                // pk equals the pk of the ticked receipt.
                Ui.Run(() => s.StartGetInfo(b.ToString(), "1300/01/01", "1450/01/01", "test"));
                Assert.Equal("1", grid["pk", 0].Value);
                // A tick is not matched by pk alone: the row stays unticked, and nothing is stored
                // for the second contact.
                Assert.False(Convert.ToBoolean(grid["tik", 0].Value));
                Assert.Equal(0, MainAction.PublicSelect("select * from contactActionHistoryTiks where customerPK = " + b).Rows.Count);
            }
        }

        [Fact]
        public void HesabdariCodesDropsTheAccountOfACodeChangedToAnUnknownOne()
        {
            TestDatabase.Start();
            // Only kol code 7 exists.
            Insert("insert into kol (code, name, fpCode) values (7, 'دارایی', 1)");
            HesabdariCodes codes = new HesabdariCodes();
            using (Host(codes))
            {
                MaskedTextBox box = Get<MaskedTextBox>(codes, "nTextBox1");
                // Each change of text runs under Ui.Run, so a lookup that shows a box cannot
                // block. Code 7 finds the account, and code 9 finds none.
                Ui.Run(() => box.Text = "7");
                Ui.Run(() => box.Text = "9");
                // Both the name and the pk of 7 are dropped rather than kept from the earlier
                // code.
                Assert.Equal("", Get<Label>(codes, "LKol").Text.Trim());
                Assert.Equal(0, codes.GetKolPK());
            }
        }

        [Fact]
        public void HesabdariCodesDropsTheSubsidiaryOfACodeChangedToZero()
        {
            TestDatabase.Start();
            long kol = Insert("insert into kol (code, name, fpCode) values (7, 'دارایی', 1)");
            // A moeen with code 1 under kol 7.
            Insert("insert into moeen (code, name, kolPK, fpCode) values (1, 'صندوق', " + kol + ", 1)");
            HesabdariCodes codes = new HesabdariCodes();
            using (Host(codes))
            {
                Ui.Run(() => Get<MaskedTextBox>(codes, "nTextBox1").Text = "7");
                Ui.Run(() => Get<MaskedTextBox>(codes, "nTextBox2").Text = "1");
                // Zero finds no moeen, so the label and the pk are cleared just as for an unknown
                // code.
                Ui.Run(() => Get<MaskedTextBox>(codes, "nTextBox2").Text = "0");
                Assert.Equal("", Get<Label>(codes, "LMoeen").Text.Trim());
                Assert.Equal(0, codes.GetMoeenPK());
            }
        }

        [Fact]
        public void HesabdariCodesShowsTheNameOfATypedCode()
        {
            TestDatabase.Start();
            long kol = Insert("insert into kol (code, name, fpCode) values (7, 'دارایی', 1)");
            HesabdariCodes codes = new HesabdariCodes();
            using (Host(codes))
            {
                Ui.Run(() => Get<MaskedTextBox>(codes, "nTextBox1").Text = "7");
                Assert.Equal("دارایی", Get<Label>(codes, "LKol").Text.Trim());
                // GetKolPK returns the pk of the typed code, the value Insert returned.
                Assert.Equal(kol, codes.GetKolPK());
            }
        }

        /// <summary>Leaves a box of the control; the picker that opens gets the row of the code chosen.</summary>
        static void LeaveAndPick(HesabdariCodes codes, string box, long code)
        {
            // The box's Leave handler opens the picker as a modal form. OnDialog finds the row
            // whose code column equals the code, makes it current and presses buttonX1.
            Ui.OnDialog = f =>
            {
                DataGridView list = Get<DataGridView>(f, "grid1");
                // If no row matches, the current cell stays where the picker put it.
                foreach (DataGridViewRow row in list.Rows)
                    if (Convert.ToInt64(row.Cells["code"].Value) == code)
                        list.CurrentCell = row.Cells["code"];
                Get<Button>(f, "buttonX1").PerformClick();
            };
            try
            {
                Ui.Run(() => Call(codes, box + "_Leave", Get<MaskedTextBox>(codes, box), EventArgs.Empty));
            }
            finally
            {
                // OnDialog is cleared even if the step throws, so later Ui.Run calls go back to
                // cancelling dialogs.
                Ui.OnDialog = null;
            }
        }

        [Fact]
        public void HesabdariCodesTakesTheCodePickedForEachLevel()
        {
            TestDatabase.Start();
            Insert("insert into kol (code, name, fpCode) values (7, 'دارایی', 1)");
            long kol = Insert("insert into kol (code, name, fpCode) values (8, 'بدهی', 1)");
            long moeen = Insert("insert into moeen (code, name, kolPK, fpCode) values (81, 'وام', " + kol + ", 1)");
            long tafsili1 = Insert("insert into tafsili1 (code, name, fpCode) values (801, 'بانک ملی', 1)");
            // Two kol codes give the picker a choice. Moeen 81 sits under kol 8, and tafsili1 801
            // is linked to that moeen through tafsili1Related.
            Insert("insert into tafsili1Related (moeenPK, tafsili1PK, fpCode) values (" + moeen + ", " + tafsili1 + ", 1)");
            HesabdariCodes codes = new HesabdariCodes();
            using (Host(codes))
            {
                LeaveAndPick(codes, "nTextBox1", 8);
                Assert.Equal("بدهی", Get<Label>(codes, "LKol").Text.Trim());
                Ui.Shown.Clear();
                LeaveAndPick(codes, "nTextBox2", 81);
                // Leaving the second box shows exactly one modal window, the picker itself.
                Assert.Single(Ui.Shown);
                LeaveAndPick(codes, "nTextBox3", 801);
                // Each level holds the pk of the row picked for it.
                Assert.Equal(new[] { kol, moeen, tafsili1 }, new[] { codes.GetKolPK(), codes.GetMoeenPK(), codes.GetTafsili1PK() });
                Assert.Equal("بانک ملی", Get<Label>(codes, "LTafsili1").Text.Trim());
            }
        }

        /// <summary>
        /// Builds a quick pre-invoice on a shown host, which the caller disposes of. StartGetInfo
        /// readies a new document, and calendar2 is set to a fixed date.
        /// </summary>
        static PishFactorQuick NewPishFactor(out Form host)
        {
            PishFactorQuick p = new PishFactorQuick();
            host = Host(p);
            p.StartGetInfo();
            Get<Calendar>(p, "calendar2").SetDate("1403/05/01");
            return p;
        }

        [Fact]
        public void QuickProFormaSavesANewCustomerAndAnUnknownProduct()
        {
            TestDatabase.Start();
            // Product 1 is known, with a sale price of 250.
            Insert("insert into products (code, name, salePrice, type, fpCode) values (1, 'پیچ', 250, 1, 1)");
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                // A name and family with no matching contact, so the save makes a new contact.
                Get<TextBox>(p, "nameTxt").Text = "علی";
                Get<TextBox>(p, "familyTxt").Text = "کریمی";
                DataGridView grid = Get<DataGridView>(p, "grid1");
                // The known product takes its price of 250, so 4 of it make 1000.
                Type(grid, "product", 0, "پیچ");
                Type(grid, "quan", 0, "4");
                // A name not found in products, priced by hand at 100 and with no quantity typed.
                Type(grid, "product", 1, "مهره");
                Type(grid, "uniqPrice", 1, "100");
                // 1000 plus 100 gives 1100, so the second line counts as one unit.
                Assert.Equal(1100.0, Convert.ToDouble(Get<Label>(p, "label9").Tag));
                // toolStripButton2 is the save button in these tests.
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
            }
            DataTable h = MainAction.PublicSelect("select factorHeader.*, contacts.type as contactType from factorHeader inner join contacts on contacts.pk = factorHeader.customerPK where factorType = 'pishfactorquick'");
            Assert.Equal(1, h.Rows.Count);
            // The new contact is stored with type shenasaee.
            Assert.Equal("shenasaee", h.Rows[0]["contactType"]);
            DataTable b = MainAction.PublicSelect("select factorBody.*, products.name from factorBody inner join products on products.pk = factorBody.productPK where headerCode = " + h.Rows[0]["pk"] + " order by radif");
            Assert.Equal(2, b.Rows.Count);
            // The first line stores 4 at 250, which is 1000.
            Assert.Equal(1000L, Convert.ToInt64(b.Rows[0]["totalPrice3"]));
            // The unknown name is saved as a product of its own, which the join on products finds.
            Assert.Equal("مهره", b.Rows[1]["name"]);
            // One CRMTasksShenavar row is made for the new contact.
            Assert.Equal(1, MainAction.PublicSelect("select * from CRMTasksShenavar where contactPK = " + h.Rows[0]["customerPK"]).Rows.Count);
        }

        [Fact]
        public void QuickProFormaStopsAtTheTrialLimit()
        {
            TestDatabase.Start();
            // Sixteen quick pre-invoices already exist.
            for (int i = 1; i <= 16; i++)
                Insert("insert into factorHeader (code, fpCode, factorType) values (" + i + ", 1, 'pishfactorquick')");
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Get<TextBox>(p, "nameTxt").Text = "علی";
                Type(Get<DataGridView>(p, "grid1"), "product", 0, "مهره");
                Ui.Shown.Clear();
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
            }
            // The save is refused with an ExamVersion message, and the count stays at sixteen.
            Assert.Contains(Ui.Shown, t => t.StartsWith("ExamVersion"));
            Assert.Equal(16, MainAction.PublicSelect("select * from factorHeader where factorType = 'pishfactorquick'").Rows.Count);
        }

        [Fact]
        public void QuickProFormaWithoutANameIsRefusedAndMakesNoContact()
        {
            TestDatabase.Start();
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Type(Get<DataGridView>(p, "grid1"), "product", 0, "مهره");
                Ui.Shown.Clear();
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
            }
            // The name check stops the save before any contact row is written.
            Assert.Contains("لطفا نام مشتری را وارد نمائید", Ui.Shown);
            Assert.Equal(0, MainAction.PublicSelect("select * from contacts").Rows.Count);
        }

        [Fact]
        public void QuickProFormaRefusesALineWithoutQuantityAndEditsWithThePassword()
        {
            TestDatabase.Start();
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Get<TextBox>(p, "nameTxt").Text = "علی";
                DataGridView grid = Get<DataGridView>(p, "grid1");
                Type(grid, "product", 0, "مهره");
                Type(grid, "uniqPrice", 0, "100");
                // Quantity 0 is written straight into the cell, so no edit event runs.
                grid["quan", 0].Value = "0";
                Ui.Shown.Clear();
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
                // The refusal message names the row, here row 1.
                Assert.Contains(Ui.Shown, t => t.Contains("تعداد ردیف 1"));
                Assert.Equal(0, MainAction.PublicSelect("select * from factorHeader where factorType = 'pishfactorquick'").Rows.Count);

                // With a quantity of 2, the save goes through, and the document is read back by
                // its pk.
                Type(grid, "quan", 0, "2");
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
                long pk = Convert.ToInt64(MainAction.PublicSelect("select pk from factorHeader where factorType = 'pishfactorquick'").Rows[0]["pk"]);
                // ShowFactor loads the saved document into the same control, so the next save
                // edits it.
                p.ShowFactor(pk);
                Type(grid, "quan", 0, "5");
                // The save of a loaded document opens a dialog, and OnDialog presses its buttonX1
                // to go on.
                Ui.OnDialog = f => Get<Button>(f, "buttonX1").PerformClick();
                try
                {
                    Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
                }
                finally
                {
                    Ui.OnDialog = null;
                }
                // 5 at 100 gives 500 on the stored line.
                Assert.Equal(500L, Convert.ToInt64(MainAction.PublicSelect("select totalPrice3 from factorBody where headerCode = " + pk).Rows[0][0]));
            }
        }

        [Fact]
        public void QuickProFormaLineDeletedWithTheDeleteKeyLeavesTheSavedDocument()
        {
            TestDatabase.Start();
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Get<TextBox>(p, "nameTxt").Text = "علی";
                DataGridView grid = Get<DataGridView>(p, "grid1");
                Type(grid, "product", 0, "مهره");
                Type(grid, "uniqPrice", 0, "100");
                // Two lines, at 100 and 50, one unit each.
                Type(grid, "product", 1, "پیچ");
                Type(grid, "uniqPrice", 1, "50");
                Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
                long pk = Convert.ToInt64(MainAction.PublicSelect("select pk from factorHeader where factorType = 'pishfactorquick'").Rows[0]["pk"]);
                p.ShowFactor(pk);
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // Only the second row is selected, and the grid's own OnKeyDown is invoked with
                // Delete, as the key would reach it.
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                // The total drops to 100 at once.
                Assert.Equal(100.0, Convert.ToDouble(Get<Label>(p, "label9").Tag));
                Ui.OnDialog = f => Get<Button>(f, "buttonX1").PerformClick();
                try
                {
                    Ui.Run(() => Get<ToolStripButton>(p, "toolStripButton2").PerformClick());
                }
                finally
                {
                    Ui.OnDialog = null;
                }
                // After the confirmed save, only one line of the document remains.
                Assert.Equal(1, MainAction.PublicSelect("select * from factorBody where headerCode = " + pk).Rows.Count);
            }
        }

        /// <summary>The A4 landscape print, with no saved pre-invoice to print, tells so like the other layouts.</summary>
        [Fact]
        public void QuickProFormaA4LandscapePrintWithNoInvoiceShowsAMessage()
        {
            TestDatabase.Start();
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Ui.Shown.Clear();
                // The handler is called with no document loaded.
                Ui.Run(() => Call(p, "Simplea4LandscapePrint2_Click", null, EventArgs.Empty));
            }
            // Exactly one message box is shown.
            Assert.Single(Ui.Shown);
        }

        /// <summary>The default print on a custom layout whose template was deleted lets the user pick one.</summary>
        [Fact]
        public void QuickProFormaPrintOnADeletedTemplateOpensTheChooser()
        {
            TestDatabase.Start();
            long pk = Insert("insert into factorHeader (code, fpCode, factorType, customerPK, date) values (1, 1, 'pishfactorquick', " + Contact("علی") + ", '1403/05/01')");
            // The print settings point at custom template pk 99, which no row here has.
            MainAction.PublicIUD("update settingKharidForoosh set printType = 'printcustomize', printCustomizePK = 99 where fpCode = 1");
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                p.ShowFactor(pk);
                Ui.Shown.Clear();
                // The main part of the print button is clicked on the loaded document.
                Ui.Run(() => Call(p, "toolStripButton14_ButtonClick", null, EventArgs.Empty));
            }
            // A window whose type name starts with PCMain opens. Ui records such forms by type
            // name and title.
            Assert.Contains(Ui.Shown, s => s.StartsWith("PCMain"));
        }

        /// <summary>A search over the typed lines passes the grid's empty new-entry row by.</summary>
        [Fact]
        public void OrderSearchShowsOnlyTheMatchingLines()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            Insert("insert into products (code, name, serialNo, salePrice, type, fpCode) values (5, 'پیچ', '', 300, 1, 1), (6, 'مهره', '', 100, 1, 1)");
            Order o = new Order();
            using (Host(o))
            {
                // Opens a new order for contact c, with the other arguments zero or empty.
                o.StartGetInfo(c, 0, string.Empty, 0);
                DataGridView grid = Get<DataGridView>(o, "grid1");
                // Lines typed by product codes 5 and 6.
                Type(grid, "kalaCode", 0, "5");
                Type(grid, "kalaCode", 1, "6");
                // Setting the search text filters at once, hiding the row of product 5.
                Get<TextBox>(o, "searchBox").Text = "مهره";
                Assert.False(grid.Rows[0].Visible);
                Assert.True(grid.Rows[1].Visible);
                Get<TextBox>(o, "searchBox").Text = string.Empty;
                // Clearing the text shows every row again.
                Assert.True(grid.Rows[0].Visible);
            }
        }

        [Fact]
        public void OrderSavesLinesTypedByProductCodeAndIsEditedFromTheOrdersForm()
        {
            TestDatabase.Start();
            long c = Contact("رضا");
            Insert("insert into products (code, name, salePrice, type, fpCode) values (5, 'پیچ', 300, 1, 1)");
            Order o = new Order();
            using (Host(o))
            {
                o.StartGetInfo(c, 0, string.Empty, 0);
                DataGridView grid = Get<DataGridView>(o, "grid1");
                Type(grid, "kalaCode", 0, "5");
                Type(grid, "quan", 0, "2");
                // A second line of the same product, with no quantity typed.
                Type(grid, "kalaCode", 1, "5");
                // buttonX1 saves the order.
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(o, "buttonX1").PerformClick());
            }
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'order' and customerPK = " + c);
            Assert.Equal(1, h.Rows.Count);
            long pk = Convert.ToInt64(h.Rows[0]["pk"]);
            Assert.Equal(2, MainAction.PublicSelect("select * from factorBody where headerCode = " + pk).Rows.Count);

            // Orders, given the order's pk, hosts an Order named order1 that loads it.
            using (Orders form = new Orders(c, 0, string.Empty, pk))
            {
                form.Show();
                Order order = Get<Order>(form, "order1");
                DataGridView grid = Get<DataGridView>(order, "grid1");
                // Two lines, plus the new-entry row.
                Assert.Equal(2, grid.Rows.Count - 1);
                // Row 1's quantity becomes 3.
                Type(grid, "quan", 1, "3");
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(order, "buttonX1").PerformClick());
            }
            // 3 at 300 gives 900 on the second line by radif.
            Assert.Equal(900.0, Convert.ToDouble(MainAction.PublicSelect("select totalPrice3 from factorBody where headerCode = " + pk + " order by radif").Rows[1][0]));
        }

        [Fact]
        public void OrderFromTheMenuOpensOnNoCustomerAndTheSavedOrderGoesForApproval()
        {
            TestDatabase.Start();
            Contact("رضا");
            Insert("insert into products (code, name, salePrice, type, fpCode) values (5, 'پیچ', 300, 1, 1)");
            // The main form is created but never shown, and only its menu is used.
            using (MainForm.MainForm main = new MainForm.MainForm())
            {
                ToolStripMenuItem tools = Get<ToolStripMenuItem>(main, "menuControls");
                Ui.Run(() => tools.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "سفارش فروش").PerformClick());
                // The menu item's host form is taken as the last open form.
                Form host = Application.OpenForms.Cast<Form>().Last();
                ComboBox contacts = (ComboBox)host.Controls["contacts"];
                Order o = host.Controls.OfType<Order>().Single();
                // No customer is preselected.
                Assert.Equal(-1, contacts.SelectedIndex);
                Ui.Shown.Clear();
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(o, "buttonX1").PerformClick());
                Assert.Contains("مشتری مشخص نشده است", Ui.Shown);
                // Picking the first contact lets the next save through.
                contacts.SelectedIndex = 0;
                Type(Get<DataGridView>(o, "grid1"), "kalaCode", 0, "5");
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(o, "buttonX1").PerformClick());
                Ui.Shown.Clear();
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(o, "buttonX2").PerformClick());
                // buttonX2 then opens a UsersList1 dialog for the saved order.
                Assert.Contains(Ui.Shown, s => s.StartsWith("UsersList1"));
                host.Close();
            }
        }

        [Fact]
        public void OrderWithoutCustomerIsRefused()
        {
            TestDatabase.Start();
            // Order is hosted without StartGetInfo, so it has no customer.
            Order o = new Order();
            using (Host(o))
            {
                Ui.Shown.Clear();
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(o, "buttonX1").PerformClick());
            }
            Assert.Contains("مشتری مشخص نشده است", Ui.Shown);
            Assert.Equal(0, MainAction.PublicSelect("select * from factorHeader where factorType = 'order'").Rows.Count);
        }

        [Fact]
        public void ComboBoxPublicHandsBackTheTickedPks()
        {
            TestDatabase.Start();
            long a = Contact("الف");
            Contact("ب");
            ComboBoxPublic box = new ComboBoxPublic();
            using (Host(box))
            {
                // Loads the contacts into the box's grid.
                box.startLoadInfo("contacts");
                Assert.False(box.GridHasTik());
                Get<DataGridView>(box, "grid1").Rows[0].Cells["tik"].Value = true;
                // Ticking row 0 makes GetSelectedItems return the pk of the first contact
                // inserted.
                Assert.Equal(new[] { a }, box.GetSelectedItems().ToArray());
                // GetAllItems counts every row, ticked or not.
                Assert.Equal(2, box.GetAllItems().Count);
            }
        }

        [Fact]
        public void PublicCodeReusesTheCodeOfTheSameContactInAnotherPeriod()
        {
            TestDatabase.Start();
            // A contact in fpCode 2 already holds publicCode 42.
            Insert("insert into contacts (code, haName, haFamily, hoName, haNationalCode, hoEqtesadiCode, shenasehMelli, publicCode, fpCode) values (1, 'رضا', 'رضایی', '', '', '', '', '42', 2)");
            PublicCode code = new PublicCode { source = "contacts" };
            // setNewNumber runs before SavePublicCode.
            code.setNewNumber();
            // A key that no contact has gets the next number after 42.
            Assert.Equal("43", code.SavePublicCode("سارا%%%%%", "contacts"));
            // The key built from the stored contact's name and family gets that contact's 42 back.
            Assert.Equal("42", code.SavePublicCode("رضا%رضایی%%%%", "contacts"));
        }

        [Fact]
        public void EmailReportNeedsBothAddresses()
        {
            TestDatabase.Start();
            using (Email.EmailReport form = new Email.EmailReport(true))
            {
                form.Show();
                Ui.Shown.Clear();
                // Send is pressed with both address boxes empty.
                Ui.Run(() => Get<Button>(form, "sendBtn").PerformClick());
            }
            Assert.Contains("لطفا آدرس فرستنده و گیرنده را وارد نمائید", Ui.Shown);
        }

        /// <summary>The print header set from the quick pre-invoice's print menu is kept for its layout.</summary>
        [Fact]
        public void QuickProFormaPrintHeaderIsKept()
        {
            TestDatabase.Start();
            Form host;
            PishFactorQuick p = NewPishFactor(out host);
            using (host)
            {
                Ui.OnDialog = f =>
                {
                    // The header dialog gets its text in textBox1 and is confirmed through
                    // buttonX1.
                    Get<TextBox>(f, "textBox1").Text = "فروشگاه نمونه";
                    Get<Button>(f, "buttonX1").PerformClick();
                };
                try
                {
                    Ui.Run(() => Call(p, "toolStripMenuItem3_Click", null, EventArgs.Empty));
                }
                finally
                {
                    Ui.OnDialog = null;
                }
            }
            // The header is stored per layout, and this menu item writes the simplea5portrate one.
            Assert.Equal("فروشگاه نمونه", MainAction.PublicSelect("select headerText from settingPrintHeader where layout = 'simplea5portrate'").Rows[0][0]);
        }

        /// <summary>The watermark set from the pre-invoice's print menu (A5 portrait) is on its print, in the pre-invoice opened from the statement.</summary>
        [Fact]
        public void ProFormaWatermarkReachesItsPrint()
        {
            TestDatabase.Start();
            long pk = Insert("insert into factorHeader (code, fpCode, factorType, customerPK) values (1, 1, 'pishfactorquick', " + Contact("علی") + ")");
            // The watermark dialog takes the text in textBox1 and is confirmed with buttonX3.
            Ui.OnDialog = d =>
            {
                Get<TextBox>(d, "textBox1").Text = "PRE-WM";
                Get<Button>(d, "buttonX3").PerformClick();
            };
            Form print = null;
            // PishFactorForoosh opens the pre-invoice by pk. Its pishFactorQuick1 is the control
            // whose menus are used.
            using (PishFactorForoosh f = new PishFactorForoosh(pk))
            {
                PishFactorQuick p = Get<PishFactorQuick>(f, "pishFactorQuick1");
                try
                {
                    Ui.Run(() => Call(p, "تنظیمپسزمینهToolStripMenuItem_Click", null, EventArgs.Empty));
                }
                finally
                {
                    Ui.OnDialog = null;
                }
                // The print is called outside Ui.Run, and its preview stays open as an ordinary
                // form, found by type among the open forms.
                Call(p, "simpleA5PortratePrintBtn_Click", null, EventArgs.Empty);
                foreach (Form open in Application.OpenForms)
                    if (open is Stimulsoft.Report.Preview.StiPreviewForm)
                        print = open;
            }
            // The text of the preview's nested control carries the report's wmText line with the
            // chosen watermark.
            Assert.Contains("wmText = PRE-WM", print.Controls[0].Controls[0].Controls[0].Text);
            print.Close();
        }
    }
}
