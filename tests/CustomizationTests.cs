/*
 * Drives the customised invoice, product, contact, fabric-price and shop-setting screens end to
 * end against a test database. Each test calls Start to reset the database and the recorded
 * messages, seeds rows with MainAction SQL, builds and shows the real form, and pokes its private
 * controls and handlers by reflection through Get and Call. User actions run through Ui.Run, and
 * dialogs are answered through the static Ui.Answer and Ui.OnDialog settings. Any test that
 * changes those settings puts them back in a finally block so later tests find the defaults again.
 * Each test checks the outcome in the saved tables, in the controls, or in the strings collected
 * in Ui.Shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Customization.CylaNo;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests share the static Ui settings and the database that Start resets, so each test must
    /// begin with Start (directly or through a helper) before it seeds anything.
    /// </summary>
    public class CustomizationTests
    {
        /// <summary>A line discount typed as a percent with a fraction, then as an amount, counts in the line at once; the amount is saved.</summary>
        [Fact]
        public void LineDiscountTypedAsAPercentOrAnAmountCountsAtOnce()
        {
            // The order matters here: Start resets the database first, and Data then seeds it.
            Start();
            Data();
            // One line with product 101, quantity 2 and unit price 1000, so the line's gross is
            // 2000 before any discount.
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Discount type 2 is the percent case in this test. 12.5 percent of 2000 is 250, so
            // the discounted total is 1750.
            Enter(f, "takhfifType", 0, "2");
            Enter(f, "takhfifPrice", 0, "12.5");
            Assert.Equal(1750.0, Convert.ToDouble(grid["totalPrice2", 0].Tag));
            // Switching to type 1 makes the discount a plain amount. 2000 minus 200 gives 1800,
            // and the earlier percent no longer applies.
            Enter(f, "takhfifType", 0, "1");
            Enter(f, "takhfifPrice", 0, "200");
            // The line total is read from the cell's Tag, not from its Value.
            Assert.Equal(1800.0, Convert.ToDouble(grid["totalPrice2", 0].Tag));
            Click(f, "toolStripButton2");
            // The saved line keeps the last discount, the amount, so factorBody.totalPrice3 holds
            // 1800.
            Assert.Equal(1800.0, Convert.ToDouble(MainAction.PublicSelect("select totalPrice3 from factorBody").Rows[0][0]));
        }

        [Fact]
        public void InvoiceWithADroppedDiscountAndABackspacedPriceIsSavedAgainWithOneCustomisedRow()
        {
            Start();
            Data();
            // A single line of quantity 1 at 1000, so the invoice total starts at 1000.
            MainFormFactor f = NewInvoice("foroosh", 101, 1, 1000);
            ComboBox discount = Get<ComboBox>(f, "comboBox3");
            // Picking the second discount entry and typing 100 in nTextBox2 takes 100 off the
            // invoice: 1000 minus 100 gives the 900 checked in label9's Tag.
            Ui.Run(() => { discount.SelectedIndex = 1; Get<TextBox>(f, "nTextBox2").Text = "100"; });
            Assert.Equal(900.0, Convert.ToDouble(Get<Label>(f, "label9").Tag));
            // Going back to the first entry drops the discount, and the total returns to 1000.
            Ui.Run(() => discount.SelectedIndex = 0);
            Assert.Equal(1000.0, Convert.ToDouble(Get<Label>(f, "label9").Tag));
            Click(f, "toolStripButton2");
            // Saving must produce exactly one foroosh header; SavedInvoice asserts this and
            // returns its pk.
            long pk = SavedInvoice("foroosh");
            // Reloads the saved invoice by selecting its pk's position in combo2PK, which lists
            // the pk behind each entry of comboBox2.
            Ui.Run(() => Get<ComboBox>(f, "comboBox2").SelectedIndex = Array.IndexOf(Get<long[]>(f, "combo2PK"), pk));
            DataGridView grid = Get<DataGridView>(f, "grid1");
            Ui.Run(() =>
            {
                // Typing '5' and then a backspace into uniqPrice must leave the price unchanged.
                // The cell's Tag still reads "1000" afterwards.
                grid.CurrentCell = grid["uniqPrice", 0];
                Call(f, "txt_KeyPress", grid, new KeyPressEventArgs('5'));
                Call(f, "txt_KeyPress", grid, new KeyPressEventArgs('\b'));
            });
            Assert.Equal("1000", Convert.ToString(grid["uniqPrice", 0].Tag));
            // Changing the quantity makes the reloaded invoice dirty, so the second save is an
            // update of the same invoice.
            Enter(f, "littleUnitQuantity", 0, "2");
            Click(f, "toolStripButton2");
            // After two saves, cylaNoFactorHeader and cylaNoFactorBody still hold one row each for
            // the invoice, so the second save did not add another customised row.
            Assert.Equal(1, MainAction.PublicSelect("select pk from cylaNoFactorHeader where headerPK = " + pk).Rows.Count);
            Assert.Equal(1, MainAction.PublicSelect("select c.pk from cylaNoFactorBody c inner join factorBody b on b.pk = c.bodyPK where b.headerCode = " + pk).Rows.Count);
        }

        [Fact]
        public void ContactEditedWithoutARenameKeepsItsAccount()
        {
            // Returns the contacts form with a saved contact re-selected from its list, so the
            // next buttonX1 click edits that contact.
            ContactsSimple1 f = SavedContactPickedInTheList();
            // The contact's account codes joined as kol-moeen-tafsili1. The test compares this
            // string before and after the edit.
            string codes = "select kol || '-' || moeen || '-' || tafsili1 from contacts";
            string saved = MainAction.PublicSelect(codes).Rows[0][0].ToString();
            // Only the mobile number changes; the name boxes keep the picked contact's values.
            Get<TextBox>(f, "textBox7").Text = "09120000000";
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            Assert.Equal("09120000000", MainAction.PublicSelect("select HAMobile from contacts").Rows[0][0].ToString());
            // kol 1 and moeen 1 come from the contactsDefCodes update in
            // SavedContactPickedInTheList. Only the tafsili1 part is left open.
            Assert.StartsWith("1-1-", saved);
            // The edit must not move the contact to a new tafsili1 account, so the joined codes
            // match the saved ones exactly.
            Assert.Equal(saved, MainAction.PublicSelect(codes).Rows[0][0].ToString());
        }

        /// <summary>The short contacts form with a customer saved on kol 1 / moeen 1 and picked again in its list.</summary>
        static ContactsSimple1 SavedContactPickedInTheList()
        {
            Start();
            long fp = PublicVars.fpCode;
            // A first-level and a second-level contact group, with the second group linked to
            // group 1.
            MainAction.PublicIUD("insert into contactsGroups1 (name, fpCode) values ('مشتریان', " + fp + ")");
            MainAction.PublicIUD("insert into contactsGroups2 (name, fpCode, group1PK) values ('تهران', " + fp + ", 1)");
            MainAction.PublicIUD("insert into kol (code, name, fpCode) values (1, 'حسابهای دریافتنی', " + fp + ")");
            MainAction.PublicIUD("insert into moeen (code, name, kolpk, fpCode) values (1, 'مشتریان', 1, " + fp + ")");
            // Points the default contact codes at kol 1 and moeen 1, which new contacts then take.
            // This is an update, so it relies on an existing contactsDefCodes row.
            MainAction.PublicIUD("update contactsDefCodes set kol = 1, moeen = 1");
            ContactsSimple1 f = new ContactsSimple1();
            Ui.Run(() => f.Show());
            // toolStripButton1 starts a new contact before the name boxes are filled.
            Click(f, "toolStripButton1");
            Get<TextBox>(f, "textBox1").Text = "مریم";
            Get<TextBox>(f, "textBox10").Text = "احمدی";
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Selecting the name cell and raising OnCellClick reproduces a click on the first row.
            // This loads that contact into the boxes for editing.
            Ui.Run(() => grid.CurrentCell = grid["name", 0]);
            Ui.Run(() => Call(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["name"].Index, 0)));
            return f;
        }

        static void Start()
        {
            // Resets the shared test database and empties the recorded messages, so assertions on
            // Ui.Shown only see what the current test showed.
            TestDatabase.Start();
            Ui.Shown.Clear();
        }

        /// <summary>
        /// Reads a field of the form by name, whether it is public, private, instance or static. If
        /// the name is not found, GetField returns null and the test fails with a
        /// NullReferenceException. The field's value is cast to T, so a wrong type fails with an
        /// InvalidCastException.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(form);
        }

        /// <summary>
        /// Invokes a non-public instance method by name, such as an event handler. A public method
        /// or a static one is not found with these flags, and the call then fails on null.
        /// </summary>
        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Finds a tool-strip item field by name and clicks it inside Ui.Run.
        /// </summary>
        static void Click(object form, string button)
        {
            Ui.Run(() => Get<ToolStripItem>(form, button).PerformClick());
        }

        /// <summary>A customer, a depo and two products (codes 101, 102) with a unit.</summary>
        static void Data()
        {
            // Every seeded row carries the current fpCode, so the forms, which read that code, can
            // see the rows.
            long fp = PublicVars.fpCode;
            MainAction.PublicIUD("insert into contacts (code, HAName, HAFamily, type, fpCode) values (1, 'علی', 'رضایی', 'customer', " + fp + ")");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار مرکزی', " + fp + ")");
            MainAction.PublicIUD("insert into productsUnits (name, fpCode) values ('عدد', " + fp + ")");
            // A product scale whose big and little units and scales are all 1, so quantities need
            // no unit conversion.
            MainAction.PublicIUD("insert into productsScale (bigUnit, littleUnit, bigScale, littleScale, fpCode) values (1, 1, 1, 1, " + fp + ")");
            // Seeds products 101 and 102 in depo 1. canSaveZeroPrice is 1 and minForooshPrice is
            // 0, so any price the tests type is accepted.
            for (int code = 101; code <= 102; code++)
                MainAction.PublicIUD("insert into products (code, name, type, scale, defualtDepo, canSaveZeroPrice, minForooshPrice, fpCode) values (" + code + ", 'کالا " + code + "', 1, 1, 1, 1, 0, " + fp + ")");
        }

        /// <summary>Types a value into a cell of the invoice grid and leaves it, as the user does.</summary>
        static void Enter(Form form, string column, int row, object value)
        {
            DataGridView grid = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                // The cell is made current first, so the handler reads the same cell the user
                // would be in.
                grid.CurrentCell = grid[column, row];
                grid[column, row].Value = value;
                // Setting Value in code does not raise CellValidated the way leaving the cell
                // does, so the form's grid1_CellValidated handler is called by hand. This is what
                // runs the line's lookups and totals.
                Call(form, "grid1_CellValidated", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
            });
        }

        /// <summary>Opens the invoice as its menu entry does, picks the date and customer and types the lines (code, quantity, price).</summary>
        static MainFormFactor NewInvoice(string type, params object[] lines)
        {
            // The form type is passed as the first argument; the tests use foroosh for sale
            // invoices and pishfactorforoosh for pre-invoices.
            MainFormFactor f = new MainFormFactor(type, "");
            Ui.Run(() => f.Show());
            // Fixes the invoice date so that the saved header and its numbering do not depend on
            // the day the test runs.
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            TextBox customer = Get<TextBox>(f, "comboBox1");
            Ui.Run(() =>
            {
                // The customer box holds the contact's pk in its Tag and the display name in its
                // Text. Both are set, as a pick from the customer list would set them.
                customer.Tag = MainAction.PublicSelect("select pk from contacts where code = 1").Rows[0]["pk"].ToString();
                customer.Text = "رضایی علی";
            });
            // lines is read in triples of product code, quantity and unit price. For example,
            // (101, 2, 1000, 102, 1, 500) fills row 0 with 101/2/1000 and row 1 with 102/1/500.
            // Trailing values that do not make a full triple would index past the array.
            for (int i = 0; i < lines.Length; i += 3)
            {
                int row = i / 3;
                DataGridView grid = Get<DataGridView>(f, "grid1");
                // Adds a real row when the grid has too few rows or when the target row is only
                // the placeholder for new entries.
                if (grid.Rows.Count <= row || grid.Rows[row].IsNewRow)
                    grid.Rows.Add();
                // The product goes in first, then the depo, quantity and price; each goes through
                // Enter, so the line is validated after every value.
                Enter(f, "product", row, lines[i].ToString());
                Enter(f, "depo", row, "1");
                Enter(f, "littleUnitQuantity", row, lines[i + 1].ToString());
                Enter(f, "uniqPrice", row, lines[i + 2].ToString());
            }
            return f;
        }

        static long SavedInvoice(string type)
        {
            // The factor type is spliced into the SQL text as it stands.
            DataTable h = MainAction.PublicSelect("select pk from factorHeader where factorType = '" + type + "'");
            // Fails the test unless exactly one header of that type exists, which also checks that
            // saves did not duplicate it.
            Assert.Equal(1, h.Rows.Count);
            return Convert.ToInt64(h.Rows[0]["pk"]);
        }

        [Fact]
        public void SaleInvoiceIsSavedWithItsLinesCustomisedHeaderAndVoucher()
        {
            Start();
            Data();
            // Two lines: 2 x 1000 and 1 x 500.
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            Click(f, "toolStripButton2");
            long pk = SavedInvoice("foroosh");
            DataTable b = MainAction.PublicSelect("select * from factorBody where headerCode = " + pk + " order by pk");
            Assert.Equal(2, b.Rows.Count);
            // With no discount, the first line's totalPrice3 is its plain 2 x 1000.
            Assert.Equal(2000.0, Convert.ToDouble(b.Rows[0]["totalPrice3"]));
            Assert.Equal(1, MainAction.PublicSelect("select * from cylaNoFactorHeader where headerPK = " + pk).Rows.Count);
            // Saving also writes voucher rows into shBody that point back to the invoice through
            // sourcePK.
            Assert.True(MainAction.PublicSelect("select * from shBody where sourcePK = " + pk).Rows.Count > 0);
            // A message starting with BedehkarList must have been shown during the save.
            Assert.Contains(Ui.Shown, s => s.StartsWith("BedehkarList"));
        }

        /// <summary>The invoice's search box shows the lines that hold the text, whatever cells a line leaves empty.</summary>
        [Fact]
        public void InvoiceSearchBoxShowsTheLinesThatHoldTheText()
        {
            Start();
            Data();
            // With no triples, only the date and customer are set, and the grid is filled by hand
            // below.
            MainFormFactor f = NewInvoice("foroosh");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Only the product cells are filled; the rest of the two rows stay empty, which the
            // filter has to tolerate.
            grid.Rows.Add(2);
            grid["product", 0].Value = "101 x";
            grid["product", 1].Value = "102 y";
            // Setting the search box's Text is enough to filter. Only the row whose product holds
            // 102 stays visible.
            Get<ToolStripTextBox>(f, "toolStripButton10").Text = "102";
            Assert.False(grid.Rows[0].Visible);
            Assert.True(grid.Rows[1].Visible);
        }

        [Fact]
        public void FixedAwningLineIsPricedFromItsSizeAndFabric()
        {
            Start();
            Data();
            long fp = PublicVars.fpCode;
            // Fabric at price 10 in mehler, the table the customised product's fabricPriceEuroPK
            // points to as pk 1.
            MainAction.PublicIUD("insert into mehler (name, price, fpCode) values ('پارچه', 10, " + fp + ")");
            // The product with pk 1 (code 101) gets width 2, length 3, surfaceFactor 1 and making
            // cost 5 per square metre. Iron and accessories are 0, so only fabric and making
            // count.
            MainAction.PublicIUD("insert into cylaNoProducts (productPK, width, length, surfaceFactor, fabrication_m2, iron1, priceAccessories, fabricPriceEuroPK, fpCode) values (1, 2, 3, 1, 5, 0, 0, 1, " + fp + ")");
            MainFormFactor f = NewInvoice("foroosh");
            // Picks the second entry of comboBoxEx2, which this test needs before the line is
            // priced from its sizes.
            Ui.Run(() => Get<ComboBox>(f, "comboBoxEx2").SelectedIndex = 1);
            Get<DataGridView>(f, "grid1").Rows.Add();
            Enter(f, "product", 0, "101");
            // Entering the quantity triggers the pricing. Area 2 x 3 = 6; fabric 10 x 6 = 60 plus
            // making 5 x 6 = 30 gives 90, and 90 x 1.3 = 117.
            Enter(f, "littleUnitQuantity", 0, "1");
            // (fabric 10 x area 6 + making 5 x area 6) x the 30 percent profit
            Assert.Equal(117.0, Convert.ToDouble(Get<DataGridView>(f, "grid1")["uniqPrice", 0].Tag));
        }

        [Fact]
        public void InvoiceIsDeletedOnlyAfterThePasswordIsGiven()
        {
            Start();
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 1, 1000);
            Click(f, "toolStripButton2");
            long pk = SavedInvoice("foroosh");
            // Reloads the saved invoice into the form, as the user would by picking it from
            // comboBox2.
            Ui.Run(() => Get<ComboBox>(f, "comboBox2").SelectedIndex = Array.IndexOf(Get<long[]>(f, "combo2PK"), pk));
            // Every question box is answered Yes until the finally block restores OK.
            Ui.Answer = DialogResult.Yes;
            // Without the delete permission, the form needs a password before it deletes.
            MainFormFactor.hasPermitToDeleteFactor = false;
            try
            {
                // The first delete click has no handler for the password dialog, so the invoice
                // must still exist afterwards.
                Click(f, "toolStripButton3");
                Assert.Equal(1, MainAction.PublicSelect("select pk from factorHeader where pk = " + pk).Rows.Count);
                // On the second try, the GetPassword dialog is confirmed by calling its
                // buttonX1_Click handler. Other dialogs are left alone.
                Ui.OnDialog = form => { if (form is GetPassword) Call(form, "buttonX1_Click", form, EventArgs.Empty); };
                Click(f, "toolStripButton3");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
                Ui.OnDialog = null;
            }
            // After the confirmed delete, both the header and its lines are gone.
            Assert.Equal(0, MainAction.PublicSelect("select pk from factorHeader where pk = " + pk).Rows.Count);
            Assert.Equal(0, MainAction.PublicSelect("select pk from factorBody where headerCode = " + pk).Rows.Count);
        }

        [Fact]
        public void PreInvoiceIsConvertedToASaleWithTheNextSaleNumber()
        {
            Start();
            Data();
            // An existing sale numbered 7 in the same fpCode, so the converted invoice must take
            // the next sale number, 8.
            MainAction.PublicIUD("insert into factorHeader (code, factorType, customerPK, date, fpCode) values (7, 'foroosh', 1, '1403/01/01', " + PublicVars.fpCode + ")");
            MainFormFactor f = NewInvoice("pishfactorforoosh", 101, 1, 1000);
            Click(f, "toolStripButton2");
            long pk = SavedInvoice("pishfactorforoosh");
            Ui.Run(() => Get<ComboBox>(f, "comboBox2").SelectedIndex = Array.IndexOf(Get<long[]>(f, "combo2PK"), pk));
            Ui.Answer = DialogResult.Yes;
            try
            {
                // ConvertToForooshBtn turns the loaded pre-invoice into a sale. The Yes answer
                // accepts its question.
                Click(f, "ConvertToForooshBtn");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
            DataTable h = MainAction.PublicSelect("select factorType, code from factorHeader where pk = " + pk);
            // The same header row is converted in place: its pk stays, its type becomes foroosh
            // and its code becomes 8.
            Assert.Equal("foroosh", h.Rows[0]["factorType"].ToString());
            Assert.Equal(8L, Convert.ToInt64(h.Rows[0]["code"]));
        }

        [Fact]
        public void ProductTypedInTheGridIsPickedIntoTheLine()
        {
            Start();
            Data();
            MainFormFactor f = new MainFormFactor("foroosh", "");
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Starts typing in the product cell of the empty first row.
            Ui.Run(() => grid.CurrentCell = grid["product", 0]);
            // Every dialog opened while the key is handled is closed by calling its Accept method,
            // which picks its current entry. Here that is the only product matching '1' that comes
            // first, 101.
            Ui.OnDialog = form => Call(form, "Accept");
            try
            {
                Ui.Run(() => Call(f, "txt_KeyPress", grid, new KeyPressEventArgs('1')));
            }
            finally
            {
                Ui.OnDialog = null;
            }
            // The pick is only read after MainForm_Activated runs on return to the invoice, so the
            // test raises that handler by hand before checking the line.
            Ui.Run(() => Call(f, "MainForm_Activated", f, EventArgs.Empty));
            Assert.Equal("101", Convert.ToString(grid["kalaCode", 0].Value));
            Assert.Equal("کالا 101", Convert.ToString(grid["product", 0].Value));
            // The unit comes from the seeded productsUnits row through the product's scale.
            Assert.Equal("عدد", Convert.ToString(grid["unit", 0].Value));
        }

        [Fact]
        public void PictureAndStockTextPickedInTheirDialogsReachTheInvoice()
        {
            Start();
            System.IO.MemoryStream png = new System.IO.MemoryStream();
            // A blank 4 x 4 bitmap encoded as PNG gives valid image bytes for the gallery.
            new System.Drawing.Bitmap(4, 4).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // The bytes are passed as a parameter rather than spliced into the SQL text.
            MainAction.Execute("insert into imageGallery (code, image, fpCode) values (5, @i, @fp)", PublicVars.publicConString, "@i", png.ToArray(), "@fp", PublicVars.fpCode);
            // A stored description for source pardakht, which the stock-text dialog offers.
            MainAction.PublicIUD("insert into descriptionMNG (source, title, fpcode) values ('pardakht', 'نقد در زمان تحویل', " + PublicVars.fpCode + ")");
            MainFormFactor f = new MainFormFactor("foroosh", "");
            Ui.Run(() => f.Show());
            // Each dialog opened by the two clicks below accepts its current entry, the only row
            // seeded for it.
            Ui.OnDialog = form => Call(form, "Accept");
            try
            {
                // buttonX5 opens the picture gallery and toolStripButton36 the stock text; both
                // results are taken when the form is activated again.
                Ui.Run(() => Get<Button>(f, "buttonX5").PerformClick());
                Click(f, "toolStripButton36");
            }
            finally
            {
                Ui.OnDialog = null;
            }
            Ui.Run(() => Call(f, "MainForm_Activated", f, EventArgs.Empty));
            PictureBox picture = Get<PictureBox>(f, "pictureBox2");
            // The picture box keeps the gallery code in its Tag and shows the decoded image.
            Assert.Equal(5L, Convert.ToInt64(picture.Tag));
            Assert.NotNull(picture.Image);
            Assert.Equal("نقد در زمان تحویل", Get<RichTextBox>(f, "richTextBoxEx3").Text.Trim());
        }

        [Fact]
        public void PreInvoiceNumbersRunPerYearAndProjectType()
        {
            Start();
            // A 1403 pre-invoice numbered 4 and a 1402 one numbered 9. The 1402 row must not count
            // towards 1403.
            MainAction.PublicIUD("insert into factorHeader (code, factorType, date, fpCode) values (4, 'pishfactorforoosh', '1403/02/01', " + PublicVars.fpCode + ")");
            MainAction.PublicIUD("insert into factorHeader (code, factorType, date, fpCode) values (9, 'pishfactorforoosh', '1402/02/01', " + PublicVars.fpCode + ")");
            // Each project type has its own letter before year-number. For 1403 the highest
            // number, 4, gives 5: P for pooshMot and S for order.
            Assert.Equal("P1403-5", CostCalculator.maxNumberFactor("pishfactorforoosh", "pooshMot", "1403", 0));
            Assert.Equal("S1403-5", CostCalculator.maxNumberFactor("pishfactorforoosh", "order", "1403", 0));
            // No pre-invoice exists for 1404, so numbering starts at 1 with the letter T for tab.
            Assert.Equal("T1404-1", CostCalculator.maxNumberFactor("pishfactorforoosh", "tab", "1404", 0));
            // A non-zero last argument is used as the number as given, here 12 instead of the next
            // free 5.
            Assert.Equal("S1403-12", CostCalculator.maxNumberFactor("pishfactorforoosh", "order", "1403", 12));
        }

        [Fact]
        public void InstallationCrewCostAddsTheProfitShare()
        {
            // 2 people for 3 days: salary 100, food 10 and transport 5 a person-day, plus 50 crane, 20 freight, 30 other.
            double total1 = CostCalculator.HNTotal1Calc(2, 3, 5, 100, 10, 50, 20, 30);
            // 2 people x 3 days = 6 person-days at 100 + 10 + 5 = 115 each, giving 690. Crane 50,
            // freight 20 and other 30 add 100, so the total is 790.
            Assert.Equal(6 * 115 + 100, total1);
            // The same inputs with a 0.2 profit share give 790 x 1.2 = 948. The comparison allows
            // a difference only beyond the sixth decimal place.
            Assert.Equal(total1 * 1.2, CostCalculator.HNTotal2Calc(2, 3, 5, 100, 10, 50, 20, 0.2, 30), 6);
        }

        [Fact]
        public void FabricPriceIsAddedAndEditedWithItsHistory()
        {
            Start();
            // The first argument chooses the mode, new or edit; the second is the pk to edit,
            // unused for new.
            Mehler f = new Mehler("new", 0);
            Ui.Run(() => f.Show());
            // Saving with the boxes still empty must add no fabric row.
            Ui.Run(() => Get<Button>(f, "buttonX2").PerformClick());
            Assert.Equal(0, MainAction.PublicSelect("select * from mehler").Rows.Count);
            f = new Mehler("new", 0);
            Ui.Run(() => f.Show());
            Get<TextBox>(f, "textBox1").Text = "پارچه الف";
            Get<TextBox>(f, "nTextBox1").Text = "25";
            Ui.Run(() => Get<Button>(f, "buttonX2").PerformClick());
            long pk = Convert.ToInt64(MainAction.PublicSelect("select pk from mehler").Rows[0]["pk"]);
            // Opening in edit mode with the pk loads the saved name and price into the boxes.
            f = new Mehler("edit", pk);
            Ui.Run(() => f.Show());
            Assert.Equal("پارچه الف", Get<TextBox>(f, "textBox1").Text);
            Get<TextBox>(f, "nTextBox1").Text = "30";
            Ui.Run(() => Get<Button>(f, "buttonX2").PerformClick());
            Assert.Equal(30.0, Convert.ToDouble(MainAction.PublicSelect("select price from mehler where pk = " + pk).Rows[0][0]));
            // The add and the edit each leave one usersHistory row for source mehler, two in all.
            Assert.Equal(2, MainAction.PublicSelect("select * from usersHistory where source = 'mehler'").Rows.Count);
        }

        /// <summary>Opens the product file, fills a new product's required fields and saves it.</summary>
        static Products SaveProduct(string name)
        {
            // Clicks toolStripButton1 for a new product, fills the name in textBox1, and saves
            // with toolStripButton2. Only fields the save requires are filled.
            Products f = new Products();
            Ui.Run(() => f.Show());
            Click(f, "toolStripButton1");
            Get<TextBox>(f, "textBox1").Text = name;
            Click(f, "toolStripButton2");
            return f;
        }

        static void ProductData()
        {
            long fp = PublicVars.fpCode;
            // A product group, a scale, two brands, a depo, a form type and a fabric: the lookup
            // rows the products screen loads into its lists.
            MainAction.PublicIUD("insert into productGroupLevel (name, parent, fpCode) values ('سایبان', 0, " + fp + ")");
            MainAction.PublicIUD("insert into productsScale (bigUnit, littleUnit, bigScale, littleScale, fpCode) values ('متر', 'متر', 1, 1, " + fp + ")");
            MainAction.PublicIUD("insert into brand (name, fpCode) values ('برند', " + fp + ")");
            MainAction.PublicIUD("insert into brand2 (code, name, fpCode) values (1, 'برند دو', " + fp + ")");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار', " + fp + ")");
            MainAction.PublicIUD("insert into CylaNoFormType (name, fpCode) values ('بازویی', " + fp + ")");
            MainAction.PublicIUD("insert into mehler (name, price, fpCode) values ('پارچه', 20, " + fp + ")");
        }

        [Fact]
        public void ProductIsSavedAndTheSeventeenthIsRefusedWithoutLock()
        {
            Start();
            ProductData();
            SaveProduct("سایبان بازویی");
            // A successful save shows a message containing the word the test looks for.
            Assert.Contains(Ui.Shown, s => s.Contains("ثبت"));
            DataTable p = MainAction.PublicSelect("select * from products where name = 'سایبان بازویی'");
            Assert.Equal(1, p.Rows.Count);
            // Each saved product also gets one customised row in cylaNoProducts.
            Assert.Equal(1, MainAction.PublicSelect("select * from cylaNoProducts where productPK = " + p.Rows[0]["pk"]).Rows.Count);
            // Fifteen extra products on top of the saved one make 16 in all.
            for (int i = 0; i < 15; i++)
                MainAction.PublicIUD("insert into products (code, name, type, fpCode) values (" + (200 + i) + ", 'p" + i + "', 1, " + PublicVars.fpCode + ")");
            Ui.Shown.Clear();
            // Saving a 17th product is refused. The shown message starts with ExamVersion, and the
            // count stays at 16.
            SaveProduct("کالای هفدهم");
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            Assert.Equal(16, MainAction.PublicSelect("select * from products").Rows.Count);
        }

        [Fact]
        public void ProductPickedInTheListIsRenamed()
        {
            Start();
            ProductData();
            Products f = SaveProduct("سایبان");
            SaveProduct("جعبه");
            // A freshly opened form lists both saved products, and row 0 is picked below.
            f = new Products();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            Ui.Run(() => grid.CurrentCell = grid["name", 0]);
            // Picking row 0 and saving renames that product. Row 0 has to be the first product
            // saved, since the other name, جعبه, survives unchanged.
            Ui.Run(() => Call(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["name"].Index, 0)));
            Get<TextBox>(f, "textBox1").Text = "سایبان بازویی";
            Click(f, "toolStripButton2");
            // Both names come back sorted, the renamed product beside the untouched one.
            Assert.Equal(new[] { "جعبه", "سایبان بازویی" }, Names("select name from products order by name"));
        }

        [Fact]
        public void TickedProductIsDeletedAndTheOtherStays()
        {
            Start();
            ProductData();
            SaveProduct("سایبان");
            Products f = SaveProduct("جعبه");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Only the current row is set, with no tick. The delete removes the second listed
            // product and keeps the first.
            Ui.Run(() => grid.CurrentCell = grid["name", 1]);
            Ui.Answer = DialogResult.Yes;
            try
            {
                Click(f, "toolStripButton3");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
            // Only the product in row 0 is left.
            Assert.Equal(new[] { "سایبان" }, Names("select name from products"));
        }

        [Fact]
        public void ProductWithoutSizesIsSavedWithItsTickedCustomerAndNoOtherProductsRevision()
        {
            Start();
            ProductData();
            Products f = new Products();
            Ui.Run(() => f.Show());
            Click(f, "toolStripButton1");
            Get<TextBox>(f, "textBox1").Text = "سایبان";
            // The first product gets only nTextBox25; the other size fields stay empty.
            Get<TextBox>(f, "nTextBox25").Text = "3";
            Click(f, "toolStripButton2");
            Click(f, "toolStripButton1");
            Get<TextBox>(f, "textBox1").Text = "جعبه";
            // Adds a ticked row for the customer with pk 7 in grid7 before the second save.
            // Columns are filled positionally, with the third left null.
            Ui.Run(() => Get<DataGridView>(f, "grid7").Rows.Insert(0, true, "علی", null, 7));
            Click(f, "toolStripButton2");
            // The link row for the second product and customer 7 must exist.
            DataTable link = MainAction.PublicSelect("select c.revision from norvofenProductCustomer c inner join products p on p.pk = c.productPK where p.name = 'جعبه' and c.customerPK = 7");
            Assert.Equal(1, link.Rows.Count);
            // Its revision is blank, so it takes nothing from the first product's save.
            Assert.Equal("", link.Rows[0][0].ToString());
        }

        [Fact]
        public void EditedProductGetsItsEstimateAndKeepsItWhenAFieldIsLeftBlank()
        {
            Products f = SavedProductPickedInTheList();
            string widths = "select width from cylaNoProductsOrders";
            // A width of 4 saved on the picked product writes an estimate row into
            // cylaNoProductsOrders.
            Get<TextBox>(f, "nTextBox25").Text = "4";
            Click(f, "toolStripButton2");
            Assert.Equal(new[] { "4" }, Names(widths));
            PickFirstProduct(f);
            Get<TextBox>(f, "nTextBox25").Text = "5";
            // The second edit changes the width to 5 but blanks nTextBox80.
            Get<TextBox>(f, "nTextBox80").Text = "";
            Click(f, "toolStripButton2");
            // The blank field stops the estimate from being written, so the stored width stays 4.
            // A message containing format is shown instead.
            Assert.Equal(new[] { "4" }, Names(widths));
            Assert.Contains(Ui.Shown, s => s.Contains("format"));
        }

        [Fact]
        public void EditedProductKeepsItsTabRowWhenATabFieldIsLeftBlank()
        {
            Products f = SavedProductPickedInTheList();
            // nTextBox148 set to 2 saves a height of 2 into cylaNoProductsTab.
            Get<TextBox>(f, "nTextBox148").Text = "2";
            Click(f, "toolStripButton2");
            PickFirstProduct(f);
            Get<TextBox>(f, "nTextBox148").Text = "6";
            // Blanking nTextBox150 refuses the tab part of the next save, so the height 6 is not
            // stored.
            Get<TextBox>(f, "nTextBox150").Text = "";
            Click(f, "toolStripButton2");
            Assert.Equal(new[] { "2" }, Names("select height from cylaNoProductsTab"));
            Assert.Contains(Ui.Shown, s => s.Contains("format"));
        }

        /// <summary>The product file with one new product saved and picked again in its list.</summary>
        static Products SavedProductPickedInTheList()
        {
            Start();
            ProductData();
            Products f = SaveProduct("سایبان");
            PickFirstProduct(f);
            return f;
        }

        /// <summary>Clicks the first product in the list, which makes the next save an edit of it.</summary>
        static void PickFirstProduct(Products f)
        {
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Selects the name cell of row 0 and raises the grid's protected OnCellClick, as a
            // mouse click would.
            Ui.Run(() => grid.CurrentCell = grid["name", 0]);
            Ui.Run(() => Call(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["name"].Index, 0)));
        }

        /// <summary>
        /// Returns the first column of every row as text, in the order the SQL gives, for comparing
        /// against expected arrays.
        /// </summary>
        static string[] Names(string sql)
        {
            List<string> names = new List<string>();
            foreach (DataRow row in MainAction.PublicSelect(sql).Rows)
                names.Add(row[0].ToString());
            return names.ToArray();
        }

        [Fact]
        public void ContactIsSavedWithItsGroupsAndAnEmptyNameIsRefused()
        {
            Start();
            long fp = PublicVars.fpCode;
            MainAction.PublicIUD("insert into contactsGroups1 (name, fpCode) values ('مشتریان', " + fp + ")");
            MainAction.PublicIUD("insert into contactsGroups2 (name, fpCode, group1PK) values ('تهران', " + fp + ", 1)");
            MainAction.PublicIUD("insert into kol (code, name, fpCode) values (1, 'حسابهای دریافتنی', " + fp + ")");
            MainAction.PublicIUD("insert into moeen (code, name, kolpk, fpCode) values (1, 'مشتریان', 1, " + fp + ")");
            // Inserts the default codes row that the contact save reads for kol and moeen.
            MainAction.PublicIUD("insert into contactsDefCodes (kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (1, 1, 0, 0, 0, 0, " + fp + ")");
            ContactsSimple1 f = new ContactsSimple1();
            Ui.Run(() => f.Show());
            Click(f, "toolStripButton1");
            // Saving a new contact with no name is refused with a message starting with the
            // asked-for name text.
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            Assert.Contains(Ui.Shown, s => s.StartsWith("نام شخص"));
            Get<TextBox>(f, "textBox1").Text = "مریم";
            Get<TextBox>(f, "textBox10").Text = "احمدی";
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            DataTable c = MainAction.PublicSelect("select * from contacts where HAFamily = 'احمدی'");
            Assert.Equal(1, c.Rows.Count);
            // The short contacts form saves its contacts with type customer.
            Assert.Equal("customer", c.Rows[0]["type"].ToString());
        }

        [Fact]
        public void ContactPickedInTheListIsRenamedWithItsAccount()
        {
            // A contact saved and picked again gives a form whose boxes hold that contact.
            ContactsSimple1 f = SavedContactPickedInTheList();
            Assert.Equal("مریم", Get<TextBox>(f, "textBox1").Text);
            // Only the first name changes here, unlike the mobile-only edit in the other contact
            // test.
            Get<TextBox>(f, "textBox1").Text = "مریم السادات";
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            DataRow c = MainAction.PublicSelect("select * from contacts").Rows[0];
            Assert.Equal("مریم السادات", c["HAName"].ToString());
            // The contact's tafsili1 account follows the rename, with the first name then family
            // name as its name.
            Assert.Equal("مریم السادات احمدی", MainAction.PublicSelect("select name from tafsili1 where pk = " + c["tafsili1"]).Rows[0][0].ToString());
        }

        /// <summary>Groups, a depo and a product here, and on a new web shop database one order of that product (returned).</summary>
        static string WebShopWithOneOrder()
        {
            long fp = PublicVars.fpCode;
            // Local lookups the import needs: a first-level and a second-level group and depo 1,
            // and product 101.
            MainAction.PublicIUD("insert into contactsGroups1 (name, fpCode) values ('سایت', " + fp + ")");
            MainAction.PublicIUD("insert into contactsGroups2 (name, fpCode, group1PK) values ('خریداران', " + fp + ", 1)");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار', " + fp + ")");
            MainAction.PublicIUD("insert into products (code, name, type, fpCode) values (101, 'سایبان', 1, " + fp + ")");
            // Deleting web.db before GetWebConString gives each test an empty web database.
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.db"));
            string web = PublicVars.GetWebConString();
            // On the web side: one buyer, product 1 linked to local product 1 through pkHesabdari,
            // and one order of 5000. winfactorPK is 0, meaning the order has not been imported
            // yet.
            MainAction.Execute("insert into contacts (name, mobile, address) values ('سارا کریمی', '09120000000', 'تهران'); insert into products (code, name, pkHesabdari, fpCode) values (1, 'سایبان', 1, 1); "
                + "insert into factorHeader (customerPK, date, factorType, finalPrice, fish, hesabdariBankPK, winfactorPK) values (1, '1403/06/10 10:00:00', 'havaleh', 5000, 77, 0, 0); "
                + "insert into factorBody (headerPk, productPK, quantity, uniqPrice, totalPrice1, totalPrice2, totalPrice3) values (1, 1, 1, 5000, 5000, 5000, 5000)", web);
            return web;
        }

        [Fact]
        public void WebShopSettingsAreSavedAndOnlyATickedOrderIsImportedAsALocalSaleInvoice()
        {
            Start();
            long fp = PublicVars.fpCode;
            string web = WebShopWithOneOrder();
            Customization.Web.Setting f = new Customization.Web.Setting();
            Ui.Run(() => f.Show());
            // Picks the first entry of each of the three lists; one of them supplies the depo
            // saved as depoPK 1.
            foreach (string list in new[] { "radDropDownList6", "radDropDownList7", "radDropDownList8" })
                Ui.Run(() => Get<ComboBox>(f, list).SelectedIndex = 0);
            // buttonX16 saves the settings into settingWeb for the current fpCode.
            Ui.Run(() => Get<Button>(f, "buttonX16").PerformClick());
            Assert.Equal(1, MainAction.PublicSelect("select * from settingWeb where fpCode = " + fp + " and depoPK = 1").Rows.Count);
            // The date range covers all of 1403, which includes the order's date.
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar1").SetDate("1403/01/01");
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/12/29");
            // buttonX15 loads the orders in the range into grid6.
            Ui.Run(() => Get<Button>(f, "buttonX15").PerformClick());
            DataGridView orders = Get<DataGridView>(f, "grid6");
            Assert.Equal(1, orders.Rows.Count);
            Ui.Answer = DialogResult.Yes;
            try
            {
                // Importing with nothing ticked is refused with a message that contains the tick
                // wording.
                Click(f, "toolStripButton8");
                Assert.Contains(Ui.Shown, s => s.Contains("تیک"));
                orders["tik6", 0].Value = true;
                // After the tick, the current cell moves to date6, and only then is the import
                // clicked again.
                orders.CurrentCell = orders["date6", 0];
                Click(f, "toolStripButton8");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'foroosh'");
            Assert.Equal(1, h.Rows.Count);
            // The local customer was created from the web buyer and carries the buyer's mobile
            // number.
            Assert.Equal("09120000000", MainAction.PublicSelect("select haMobile from contacts where pk = " + h.Rows[0]["customerPK"]).Rows[0][0].ToString());
            Assert.Equal(1, MainAction.PublicSelect("select * from factorBody where headerCode = " + h.Rows[0]["pk"]).Rows.Count);
            // The web order is marked as imported: its winfactorPK now holds the local invoice's
            // pk.
            Assert.Equal(Convert.ToInt64(h.Rows[0]["pk"]), Convert.ToInt64(MainAction.PublicSelectWithConString("select winfactorPK from factorHeader", web).Rows[0][0]));
        }

        /// <summary>An order imported into another period than the signed-in one waits for that period's cash box, then takes its numbers and vouchers.</summary>
        [Fact]
        public void WebOrderImportedIntoAnotherPeriodNeedsItsCashBoxAndTakesItsNumbersAndVouchers()
        {
            Start();
            // A second period, 1404, beside the signed-in one.
            MainAction.PublicIUD("insert into companyFp (pk, companyId, code, name, datestart, dateend) values (2, 1, 2, 'سال مالی 1404', '1404/01/01', '1404/12/29')");
            // Existing numbers in period 1: a sale numbered 5 and a daryaft numbered 3. The
            // invoice imported into period 2 must not continue from them.
            MainAction.PublicIUD("insert into factorHeader (code, factorType, fpCode) values (5, 'foroosh', 1)");
            MainAction.PublicIUD("insert into daryaft (code, fpCode) values (3, 1)");
            WebShopWithOneOrder();
            Customization.Web.Setting f = new Customization.Web.Setting();
            Ui.Run(() => f.Show());
            foreach (string list in new[] { "radDropDownList6", "radDropDownList7", "radDropDownList8" })
                Ui.Run(() => Get<ComboBox>(f, list).SelectedIndex = 0);
            // Selects the second entry of radDropDownList2. The assertions below expect the
            // imported invoice in period 2.
            Ui.Run(() => Get<ComboBox>(f, "radDropDownList2").SelectedIndex = 1);
            Ui.Run(() => Get<Button>(f, "buttonX16").PerformClick());
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar1").SetDate("1403/01/01");
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/12/29");
            Ui.Run(() => Get<Button>(f, "buttonX15").PerformClick());
            DataGridView orders = Get<DataGridView>(f, "grid6");
            orders["tik6", 0].Value = true;
            Ui.Answer = DialogResult.Yes;
            try
            {
                // Period 2 has no sandoq yet, so the first import is refused with a message about
                // it, and nothing is written into period 2.
                Click(f, "toolStripButton8");
                Assert.Contains(Ui.Shown, s => s.Contains("صندوق"));
                Assert.Equal(0, MainAction.PublicSelect("select * from factorHeader where fpCode = 2").Rows.Count);
                // Once period 2 has a sandoq, the same ticked order imports.
                MainAction.PublicIUD("insert into sandoq (fpCode, name) values (2, 'صندوق')");
                Click(f, "toolStripButton8");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
            DataRow h = MainAction.PublicSelect("select * from factorHeader where fpCode = 2").Rows[0];
            // Numbering runs per period, so the first sale and the first daryaft in period 2 are
            // both 1, despite the 5 and 3 in period 1.
            Assert.Equal(1L, Convert.ToInt64(h["code"]));
            Assert.Equal(1L, Convert.ToInt64(MainAction.PublicSelect("select code from daryaft where fpCode = 2").Rows[0][0]));
            // The imported invoice also has voucher rows pointing to it.
            Assert.True(MainAction.PublicSelect("select * from shBody where sourcePK = " + h["pk"]).Rows.Count > 0);
        }

        [Fact]
        public void DalriRiaShopListsOnlyTheSignedInOwnersProducts()
        {
            Start();
            // The saved shop login is owner/pw, which matches the first shop customer below.
            MainAction.PublicIUD("insert into settingDalriRia (fpCode, userName, password, senf) values (" + PublicVars.fpCode + ", 'owner', 'pw', 'caryadaki')");
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dalriria.db"));
            // Called after the file is deleted so that a new shop database is set up, and the
            // inserts below go into it.
            PublicVars.GetDalriRiaConString();
            // Two shop owners, pk 1 and 2; two products belong to owner 1 and one to owner 2.
            MainAction.Execute("insert into customers (name, username, password, type, active) values ('فروشگاه یک', 'owner', 'pw', 'owner', 1), ('فروشگاه دو', 'other', 'x', 'owner', 1); "
                + "insert into products (code, name, owner, pkHesabdari) values (1, 'آینه', 1, 0), (2, 'چراغ', 1, 0), (3, 'رینگ', 2, 0)", PublicVars.publicConStringDalriRia);
            Customization.DalriRia.Setting f = new Customization.DalriRia.Setting();
            Ui.Run(() => f.Show());
            DataGridView products = Get<DataGridView>(f, "grid1");
            // Only owner 1's two products are listed.
            Assert.Equal(2, products.Rows.Count);
            Assert.Equal(1L, Get<long>(f, "ownerPK"));
        }

        /// <summary>Local accounts, contact groups and two products (2,000 and 2,500); a new shop database with its owner (owner/pw) and a buyer.</summary>
        static string ShopData()
        {
            long fp = PublicVars.fpCode;
            MainAction.PublicIUD("insert into contactsGroups1 (name, fpCode) values ('سایت', " + fp + ")");
            MainAction.PublicIUD("insert into contactsGroups2 (name, fpCode, group1PK) values ('خریداران', " + fp + ", 1)");
            // The goods' sales account is the seeded kol 8 (فروش); the contacts' parent, kol 5, is seeded too.
            MainAction.PublicIUD("insert into shCoding (productPK, fpCode, forooshKol) values (1, " + fp + ", 8), (2, " + fp + ", 8)");
            // Data runs after the shop groups and seeds the customer, depo and products 101 and
            // 102, which get pks 1 and 2 in a fresh database.
            Data();
            MainAction.PublicIUD("update products set minForooshPrice = 2000, salePrice = 2000 where code = 101");
            MainAction.PublicIUD("update products set minForooshPrice = 2500, salePrice = 2500 where code = 102");
            // Deletes the old shop database before GetDalriRiaConString, so every caller starts
            // with an empty shop.
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dalriria.db"));
            PublicVars.GetDalriRiaConString();
            // The shop's owner is customer 1, matching the owner/pw login. The buyer is customer
            // 2, the customerPK of the order in ImportShopOrder.
            MainAction.Execute("insert into customers (name, username, password, type, active, mobile, address) values ('فروشگاه', 'owner', 'pw', 'owner', 1, '', ''), ('سارا کریمی', '', '', 'customer', 1, '09120000000', 'تهران')", PublicVars.publicConStringDalriRia);
            return PublicVars.publicConStringDalriRia;
        }

        /// <summary>Saves the login owner/pw typed in the two boxes, the trade list untouched, then reopens the screen.</summary>
        static T SaveShopSettings<T>(Func<T> open, string userBox, string passwordBox) where T : Form
        {
            // open must return a shown form that has finished its background loading;
            // SaveShopSettings calls it twice.
            T f = open();
            Get<TextBox>(f, userBox).Text = "owner";
            Get<TextBox>(f, passwordBox).Text = "pw";
            // buttonX1 saves the login. Closing and opening a new form shows whether the login was
            // stored.
            Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
            Ui.Run(() => f.Close());
            f = open();
            Assert.Equal("owner", Get<TextBox>(f, userBox).Text);
            // On reopening, the screen signs in and finds the owner's pk, 1, in the shop database.
            Assert.Equal(1L, Get<long>(f, "ownerPK"));
            return f;
        }

        /// <summary>Sends the products to the shop twice; each then has its price there.</summary>
        static void SendShopProducts(Form f, string shop)
        {
            // Sending twice must not duplicate products; exactly two priced rows for owner 1 are
            // expected after the second send.
            Ui.Run(() => Get<Button>(f, "buttonX4").PerformClick());
            Ui.Run(() => Get<Button>(f, "buttonX4").PerformClick());
            // The shop prices match the local sale prices seeded in ShopData, 2000 and 2500, in
            // code order.
            Assert.Equal(new[] { 2000.0, 2500.0 }, MainAction.PublicSelectWithConString("select Price from products where owner = 1 order by code", shop).Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Price"])));
        }

        /// <summary>Ticks the first listed shop order and imports it, answering yes to the prompt.</summary>
        static void ImportTickedOrder(Form f)
        {
            DataGridView orders = Get<DataGridView>(f, "grid6");
            // Ticks row 0, then moves the current cell to date6 before importing.
            orders["tik6", 0].Value = true;
            orders.CurrentCell = orders["date6", 0];
            // Yes answers the import question; the finally block restores OK even if the click
            // throws.
            Ui.Answer = DialogResult.Yes;
            try
            {
                Click(f, "toolStripButton8");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
        }

        /// <summary>A shop order of two lines (2 x 2,000 and 1 x 2,500) is listed, ticked and imported; gives the sale invoice's pk.</summary>
        static long ImportShopOrder(Form f, string shop)
        {
            // The order belongs to shop customer 2, the buyer. Its lines are 2 x 2000 = 4000 and 1
            // x 2500 = 2500, a total of 6500.
            MainAction.Execute("insert into factorHeader (customerPK, date, factorType, finalPrice, fish, winfactorPK) values (2, '1403/06/10 10:00:00', 'havaleh', 6500, 77, 0); "
                + "insert into factorBody (headerPk, productPK, quantity, uniqPrice, totalPrice1, totalPrice2, totalPrice3) values (1, 1, 2, 2000, 4000, 4000, 4000), (1, 2, 1, 2500, 2500, 2500, 2500)", shop);
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar1").SetDate("1403/01/01");
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/12/29");
            Ui.Run(() => Get<Button>(f, "buttonX15").PerformClick());
            DataGridView orders = Get<DataGridView>(f, "grid6");
            // One order falls in the date range, so it is row 0, which ImportTickedOrder ticks.
            Assert.Equal(1, orders.Rows.Count);
            ImportTickedOrder(f);
            long pk = SavedInvoice("foroosh");
            // The invoice lines add up to the order's 6500.
            Assert.Equal(6500.0, Convert.ToDouble(MainAction.PublicSelect("select sum(totalPrice3) from factorBody where headerCode = " + pk).Rows[0][0]));
            return pk;
        }

        [Fact]
        public void WordPressShopSettingsSignInSendPricedProductsAndATwoLineOrderIsImportedWithABalancedVoucher()
        {
            Start();
            string shop = ShopData();
            Func<Customization.WordPress.Setting> open = () =>
            {
                Customization.WordPress.Setting s = new Customization.WordPress.Setting();
                Ui.Run(() => s.Show());
                // Pumps the message loop until the form's background loading ends, so the screen's
                // lists are filled before the test uses them.
                while (Get<BackgroundWorker>(s, "backgroundWorker1").IsBusy)
                    Application.DoEvents();
                return s;
            };
            Customization.WordPress.Setting f = SaveShopSettings(open, "textBox4", "textBox3");
            // The form holds exactly one FlowLayoutPanel, and it is laid out right to left.
            Assert.Equal(FlowDirection.RightToLeft, f.Controls.OfType<FlowLayoutPanel>().Single().FlowDirection);
            SendShopProducts(f, shop);
            Ui.Run(() => f.Close());
            // Changing the local price after the first send checks that the shop price follows it.
            MainAction.PublicIUD("update products set salePrice = 2200 where code = 101");
            f = open();
            // Opening the screen again is enough for the shop to hold the new price of 2200 for
            // code 101.
            Assert.Equal(2200.0, Convert.ToDouble(MainAction.PublicSelectWithConString("select Price from products where code = 101", shop).Rows[0][0]));
            long pk = ImportShopOrder(f, shop);
            DataTable v = MainAction.PublicSelect("select kol, sum(bedehkar), sum(bestankar) from shBody where sourcePK = " + pk + " group by kol order by kol");
            // The voucher is balanced: kol 5, the contacts' parent, is debited 6500, and kol 8,
            // the sales account, is credited the same 6500.
            Assert.Equal(new[] { "5:6500:0", "8:0:6500" }, v.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2]));
        }

        [Fact]
        public void DalriRiaShopSettingsSignInSendProductsAndAnOrderIsImported()
        {
            Start();
            string shop = ShopData();
            Func<Customization.DalriRia.Setting> open = () =>
            {
                Customization.DalriRia.Setting s = new Customization.DalriRia.Setting();
                Ui.Run(() => s.Show());
                while (Get<BackgroundWorker>(s, "backgroundWorker1").IsBusy)
                    Application.DoEvents();
                return s;
            };
            Customization.DalriRia.Setting f = SaveShopSettings(open, "textBox1", "textBox2");
            // Saving the settings keeps the senf value of caryadaki in settingDalriRia.
            Assert.Equal("caryadaki", MainAction.PublicSelect("select senf from settingDalriRia").Rows[0][0].ToString());
            SendShopProducts(f, shop);
            Ui.Run(() => f.Close());
            MainAction.PublicIUD("update products set salePrice = 2200 where code = 101");
            f = open();
            Assert.Equal(2200.0, Convert.ToDouble(MainAction.PublicSelectWithConString("select Price from products where code = 101", shop).Rows[0][0]));
            ImportShopOrder(f, shop);
        }

        [Fact]
        public void TickedProductsAreDeletedUpToALastOneWithTurnoverWhichStays()
        {
            Start();
            ProductData();
            SaveProduct("سایبان");
            Products f = SaveProduct("جعبه");
            // A sale header and a line referencing جعبه give that product turnover.
            MainAction.PublicIUD("insert into factorHeader (factorType, fpCode) values ('foroosh', " + PublicVars.fpCode + ")");
            MainAction.PublicIUD("insert into factorBody (headerCode, productPK, fpCode) select 1, pk, fpCode from products where name = 'جعبه'");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Both listed products are ticked for deletion.
            Ui.Run(() => { grid.Rows[0].Cells["tik1"].Value = true; grid.Rows[1].Cells["tik1"].Value = true; });
            Ui.Answer = DialogResult.Yes;
            try
            {
                Click(f, "toolStripButton3");
            }
            finally
            {
                Ui.Answer = DialogResult.OK;
            }
            // The product with turnover is named in a message that contains the turnover word.
            Assert.Contains(Ui.Shown, s => s.Contains("جعبه") && s.Contains("گردش"));
            Assert.Equal(new[] { "جعبه" }, Names("select name from products"));
            // The grid is refreshed and lists only the remaining product.
            Assert.Equal(1, grid.Rows.Count);
        }

        [Fact]
        public void WordPressOrderAlreadyImportedIsNotImportedAgain()
        {
            Start();
            string shop = ShopData();
            Customization.WordPress.Setting f = SaveShopSettings(() =>
            {
                Customization.WordPress.Setting s = new Customization.WordPress.Setting();
                Ui.Run(() => s.Show());
                while (Get<BackgroundWorker>(s, "backgroundWorker1").IsBusy)
                    Application.DoEvents();
                return s;
            }, "textBox4", "textBox3");
            SendShopProducts(f, shop);
            ImportShopOrder(f, shop);
            // Lists the orders again after the first import and tries to import the same order a
            // second time.
            Ui.Run(() => Get<Button>(f, "buttonX15").PerformClick());
            ImportTickedOrder(f);
            // SavedInvoice asserts that exactly one sale invoice exists, so the second import
            // added none.
            SavedInvoice("foroosh");
        }

        [Fact]
        public void WebToolMovedUpAndBackDownKeepsItsPlaceWhenTheOrderNumbersHaveGaps()
        {
            Start();
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.db"));
            string web = PublicVars.GetWebConString();
            // Two main-page tools whose toolRadif values, 3 and 7, leave gaps, so moving by one
            // position cannot rely on consecutive numbers.
            MainAction.Execute("insert into tools (place, toolTitle, toolType, toolRadif) values ('storeMainPage', 'اسلایدر', 'sliderMain', 3), ('storeMainPage', 'محصولات', 'sliderProducts', 7)", web);
            Customization.Web.Setting f = new Customization.Web.Setting();
            Ui.Run(() => f.Show());
            // Grid2_Refresh reloads the tools list from the web database into grid2, in toolRadif
            // order.
            Ui.Run(() => Call(f, "Grid2_Refresh"));
            DataGridView tools = Get<DataGridView>(f, "grid2");
            Ui.Run(() => tools.CurrentCell = tools["radif2", 1]);
            // buttonX9 moves the second tool up, and buttonX10 then moves the first row, which is
            // that same tool, back down.
            Ui.Run(() => Get<Button>(f, "buttonX9").PerformClick());
            Ui.Run(() => tools.CurrentCell = tools["radif2", 0]);
            Ui.Run(() => Get<Button>(f, "buttonX10").PerformClick());
            // After moving up and back down, the tools are in their starting order again.
            Assert.Equal(new[] { "اسلایدر", "محصولات" }, MainAction.PublicSelectWithConString("select toolTitle from tools order by toolRadif", web).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }
    }
}
