/*
 * These tests drive the SandoqMain cash-register form and the DefualtCustomer form as a user
 * would, then check what they wrote to the database. Private controls are reached by field name
 * through reflection. Clicks, shows and key handlers run inside Ui.Run, and the messages the forms
 * display are read back from Ui.Shown. Each test first calls Data, which starts the test database
 * and seeds it with one shop. Static state is shared between tests, namely SandoqMain.dPK and Ui's
 * fields, so Data resets Ui, and any test that reopens a saved invoice sets dPK before calling
 * Open.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Public.DBManagement;
using Sandoq;
using Xunit;

namespace Tests
{
    public class SandoqTests
    {
        /// <summary>
        /// Includes non-public and static members, so private designer fields and event handlers
        /// can be reached.
        /// </summary>
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Reads a private control of the form by field name and casts it to T; a misspelt name
        /// makes GetField return null, so GetValue throws rather than returning null.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, All).GetValue(form);
        }

        static void Sql(string sql)
        {
            MainAction.PublicIUD(sql);
        }

        /// <summary>
        /// Returns the first column of the first row as a long; it serves both count(*) queries and
        /// single-pk lookups.
        /// </summary>
        static long Count(string sql)
        {
            return Convert.ToInt64(MainAction.PublicSelect(sql).Rows[0][0]);
        }

        /// <summary>Debit less credit of the voucher lines that match where.</summary>
        static double Balance(string where)
        {
            return Convert.ToDouble(MainAction.PublicSelect("select ifnull(sum(bedehkar - bestankar), 0) from shBody where " + where).Rows[0][0]);
        }

        /// <summary>
        /// Fires the button's Click handler, run through Ui.Run like the other form actions.
        /// </summary>
        static void Click(object form, string button)
        {
            Ui.Run(() => Get<Button>(form, button).PerformClick());
        }

        /// <summary>A customer, a cash box, a bank, a warehouse, products 1 (12000, 2000 off each) and 2 (5000, barcode 6260001) priced on the seeded price type 1 of the cash register, and quick button 1 of group 1 for product 1.</summary>
        static void Data()
        {
            TestDatabase.Start();
            Ui.Answer = DialogResult.OK;
            Ui.OnDialog = null;
            Ui.Shown.Clear();
            Sql("insert into contacts (pk, code, HAName, HAFamily, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 1, 'علی', 'رضایی', 1, 100, 101, 0, 0, 0, 0), (2, 2, 'مشتری', 'عمومی', 1, 100, 102, 0, 0, 0, 0)");
            // "insert or replace" lets this seed succeed even when a cash box with pk 1 already
            // exists after TestDatabase.Start.
            Sql("insert or replace into sandoq (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 'صندوق فروشگاه', 1, 1, 110, 111, 0, 0, 0, 0)");
            Sql("insert into bank1 (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 'بانک ملی', 1, 1, 120, 121, 0, 0, 0, 0)");
            Sql("insert into depo (pk, code, name, fpCode) values (1, 1, 'انبار', 1)");
            Sql("insert into products (pk, code, name, serialNo, barcode, type, scale, defualtDepo, fpCode) values (1, 1, 'نان', 'a1', '', 1, 1, 1, 1), (2, 2, 'شیر', 'b2', '6260001', 1, 1, 1, 1)");
            // These account codes are what the balance tests filter on: 310 in the discount test
            // and 320 in the VAT test.
            Sql("insert into shCoding (productPK, fpCode, forooshKol, forooshMoeen, tForooshKol, tForooshMoeen, affKol) values (1, 1, 300, 301, 310, 311, 320), (2, 1, 300, 302, 310, 311, 320)");
            // Product 1 costs 12000 with a flat 2000 off (10000 net); product 2 costs 5000 with
            // nothing off.
            Sql("insert into ProductToPriceType (priceTypeCode, productCode, price, takhfifPercent, takhfifPrice, fpCode) values (1, 1, 12000, 0, 2000, 1), (1, 2, 5000, 0, 0, 1)");
            Sql("insert into productGroupLevel (pk, name, fpCode) values (1, 'لبنیات و نان', 1)");
            Sql("insert into sandoqButtons (buttonname, productGroup, productPK, productName, fpCode) values ('buttonX1', 1, 1, 'نان', 1)");
        }

        static SandoqMain Open()
        {
            SandoqMain f = new SandoqMain();
            // Show runs the form's load inside Ui.Run, so any dPK set beforehand is read at this
            // point.
            Ui.Run(() => f.Show());
            return f;
        }

        /// <summary>Opens the saved sale again, as its list does.</summary>
        static SandoqMain OpenSaved()
        {
            // Takes the pk of the first header row, so this is only correct when exactly one
            // invoice has been saved.
            SandoqMain.dPK = Count("select pk from factorHeader");
            return Open();
        }

        /// <summary>The saved line total of a product.</summary>
        static double LineTotal(int product)
        {
            // Reads the first matching row only; the tests have a single line per product.
            return Convert.ToDouble(MainAction.PublicSelect("select totalPrice2 from factorBody where productPK = " + product).Rows[0][0]);
        }

        /// <summary>Two loaves by the quick button and a milk by barcode, for customer 1: 2 x (12000 - 2000) + 5000 = 25000.</summary>
        static SandoqMain Sale()
        {
            // The form is not closed here; each test closes it.
            SandoqMain f = Open();
            // Confirms that quick button buttonX1 was labelled from the sandoqButtons seed row
            // before it is clicked.
            Assert.Equal("نان", Get<Button>(f, "buttonX1").Text);
            Click(f, "buttonX1");
            Click(f, "buttonX1");
            TextBox barcode = Get<TextBox>(f, "textBox1");
            barcode.Text = "6260001";
            // The private KeyDown handler is invoked directly with Return, standing in for the
            // scanner's Enter key.
            Ui.Run(() => f.GetType().GetMethod("textBox1_KeyDown", All).Invoke(f, new object[] { barcode, new KeyEventArgs(Keys.Return) }));
            // Index 0 selects customer 1, whose pk the first test checks in factorHeader.
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            return f;
        }

        [Fact]
        public void SandoqMainSavesTheSaleWithItsReceiptAndVouchers()
        {
            Data();
            SandoqMain f = Sale();
            // 2 x 10000 + 5000 = 25000, split below into 15000 cash and 10000 card.
            Assert.Equal("25000", Get<NumericTextBox.NTextBox>(f, "nTextBox6").SimpleText);
            Get<TextBox>(f, "naqdPriceTXT").Text = "15000";
            Get<TextBox>(f, "bankPriceTXT").Text = "10000";
            Click(f, "buttonX72");
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'sandoq'");
            Assert.Equal(1, h.Rows.Count);
            Assert.Equal(1L, Convert.ToInt64(h.Rows[0]["customerPK"]));
            DataTable b = MainAction.PublicSelect("select * from factorBody order by productPK");
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(2.0, Convert.ToDouble(b.Rows[0]["quantity"]));
            // totalPrice1 holds the gross 2 x 12000 = 24000, and totalPrice3 and totalPrice2 hold
            // the net 2 x (12000 - 2000) = 20000.
            Assert.Equal(24000.0, Convert.ToDouble(b.Rows[0]["totalPrice1"]));
            Assert.Equal(20000.0, Convert.ToDouble(b.Rows[0]["totalPrice3"]));
            Assert.Equal(20000.0, Convert.ToDouble(b.Rows[0]["totalPrice2"]));
            DataTable d = MainAction.PublicSelect("select * from daryaft");
            Assert.Equal(15000.0, Convert.ToDouble(d.Rows[0]["naqd"]));
            // The receipt row is linked to the header through relatedFactorPK.
            Assert.Equal(h.Rows[0]["pk"].ToString(), d.Rows[0]["relatedFactorPK"].ToString());
            Assert.Equal(10000.0, Convert.ToDouble(MainAction.PublicSelect("select price from DaryaftBank").Rows[0][0]));
            DataTable sh = MainAction.PublicSelect("select sum(bedehkar), sum(bestankar) from shBody");
            Assert.True(Convert.ToDouble(sh.Rows[0][0]) > 0);
            // The vouchers must balance, so total debits equal total credits.
            Assert.Equal(Convert.ToDouble(sh.Rows[0][0]), Convert.ToDouble(sh.Rows[0][1]));
            Assert.True(Count("select count(*) from shHeader where type = 4") == 1);
            // After the save the form starts a new sale.
            Assert.Equal(0, Get<DataGridView>(f, "grid2").Rows.Count);
            f.Close();
        }

        /// <summary>VAT 9% on the lines less 1000 off the invoice, with 500 service: 25000 - 1000 + 2160 + 500, paid by card and cash.</summary>
        [Fact]
        public void SandoqMainSaleLeavesTheCustomerAtZeroWithTheVatOnTheVatAccount()
        {
            Data();
            // Sets part1 of af to 9, the VAT rate the summary states, before the form opens.
            Sql("update af set part1 = 9");
            SandoqMain f = Sale();
            Get<TextBox>(f, "nTextBox2").Text = "1000";
            Get<TextBox>(f, "nTextBox3").Text = "500";
            // VAT is 9% of 25000 - 1000 = 24000, which is 2160, so 24000 + 2160 + 500 = 26660.
            Assert.Equal("26660", Get<NumericTextBox.NTextBox>(f, "nTextBox6").SimpleText);
            Get<TextBox>(f, "bankPriceTXT").Text = "10000";
            Get<TextBox>(f, "naqdPriceTXT").Text = "16660";
            Click(f, "buttonX72");
            // The customer account nets to zero because 10000 by card plus 16660 in cash covers
            // 26660.
            Assert.Equal(0.0, Balance("kol = 100 and moeen = 101"));
            // The VAT appears as a 2160 credit on account 320, the affKol of both products.
            Assert.Equal(-2160.0, Balance("kol = 320"));
            // In type 8 vouchers, account 310 (tForooshKol) carries the line discounts as a debit:
            // 2 loaves x 2000 = 4000.
            Assert.Equal(4000.0, Balance("type = 8 and kol = 310"));
            f.Close();
        }

        [Fact]
        public void SandoqMainRefusesASaleWithoutACustomerAndRemovesALine()
        {
            Data();
            SandoqMain f = Sale();
            // With no customer selected, saving must stop with the expected message and write no
            // header.
            Get<ComboBox>(f, "comboBox1").SelectedIndex = -1;
            Click(f, "buttonX72");
            Assert.Contains("مشتری را انتخاب نمائید ", Ui.Shown);
            DataGridView grid2 = Get<DataGridView>(f, "grid2");
            // Row 1 is the milk line, because the two loaves were added before the barcode scan.
            grid2.CurrentCell = grid2["name2", 1];
            Ui.Run(() => Get<ToolStripSplitButton>(f, "toolStripSplitButton1").PerformButtonClick());
            Assert.Equal(1, grid2.Rows.Count);
            // Removing the milk leaves 25000 - 5000 = 20000.
            Assert.Equal("20000", Get<NumericTextBox.NTextBox>(f, "nTextBox6").SimpleText);
            Assert.Equal(0L, Count("select count(*) from factorHeader"));
            f.Close();
        }

        /// <summary>An emptied amount box counts as 0, as in the form's totals: a new sale paid in cash with the card box empty, then rewritten with the discount box empty.</summary>
        [Fact]
        public void SandoqMainSavesWithAnEmptiedAmountBoxAsZero()
        {
            Data();
            SandoqMain f = Sale();
            // The card box is emptied and must count as 0, so the 25000 in cash covers the whole
            // sale.
            Get<TextBox>(f, "bankPriceTXT").Text = "";
            Get<TextBox>(f, "naqdPriceTXT").Text = "25000";
            Click(f, "buttonX72");
            Assert.Equal(1L, Count("select count(*) from daryaft"));
            f.Close();
            SandoqMain e = OpenSaved();
            // An emptied invoice-discount box is saved as a rewrite: still one header and the same
            // two lines.
            Get<TextBox>(e, "nTextBox2").Text = "";
            Click(e, "buttonX72");
            Assert.Equal(1L, Count("select count(*) from factorHeader"));
            Assert.Equal(2L, Count("select count(*) from factorBody"));
            e.Close();
        }

        [Fact]
        public void SandoqMainStopsAtSixteenInvoicesWithoutALock()
        {
            Data();
            // Sixteen sandoq invoices already exist before the sale is saved.
            for (int i = 1; i <= 16; i++)
                Sql("insert into factorHeader (code, factorType, fpCode) values (" + i + ", 'sandoq', 1)");
            SandoqMain f = Sale();
            Click(f, "buttonX72");
            // Saving is refused with a message beginning "ExamVersion", and neither a header nor
            // any line is written.
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            Assert.Equal(16L, Count("select count(*) from factorHeader"));
            Assert.Equal(0L, Count("select count(*) from factorBody"));
            f.Close();
        }

        [Fact]
        public void SandoqMainOpensAnInvoiceByDPKAndRewritesItWithTheSameCode()
        {
            Data();
            SandoqMain f = Sale();
            Get<TextBox>(f, "naqdPriceTXT").Text = "25000";
            Click(f, "buttonX72");
            f.Close();
            long pk = Convert.ToInt64(MainAction.PublicSelect("select pk from factorHeader").Rows[0][0]);
            // Setting dPK before Open makes the form load that invoice for editing instead of
            // starting a new sale.
            SandoqMain.dPK = pk;
            SandoqMain e = Open();
            DataGridView grid2 = Get<DataGridView>(e, "grid2");
            Assert.Equal(2, grid2.Rows.Count);
            // One more loaf raises the loaf quantity from 2 to 3.
            Click(e, "buttonX1");
            Click(e, "buttonX72");
            DataTable h = MainAction.PublicSelect("select * from factorHeader");
            Assert.Equal(1, h.Rows.Count);
            // The rewrite keeps the single header and its code 1 rather than adding a new invoice.
            Assert.Equal(1L, Convert.ToInt64(h.Rows[0]["code"]));
            Assert.Equal(3.0, Convert.ToDouble(MainAction.PublicSelect("select quantity from factorBody where productPK = 1").Rows[0][0]));
            DataTable d = MainAction.PublicSelect("select * from daryaft");
            Assert.Equal(1, d.Rows.Count);
            Assert.Equal(h.Rows[0]["pk"].ToString(), d.Rows[0]["relatedFactorPK"].ToString());
            // The new total is 3 x 10000 + 5000 = 35000. Only the original 25000 cash is received,
            // so the customer owes 10000.
            Assert.Equal(10000.0, Balance("kol = 100 and moeen = 101"));
            e.Close();
        }

        /// <summary>Milk at 10% off: 5000 - 500 = 4500 on the screen, saved so when the sale is written and when it is rewritten.</summary>
        [Fact]
        public void SandoqMainSavesAPercentDiscountLineAtItsScreenTotal()
        {
            Data();
            // 10% off milk: 5000 - 500 = 4500, so the total is 20000 + 4500 = 24500.
            Sql("update ProductToPriceType set takhfifPercent = 10 where productCode = 2");
            SandoqMain f = Sale();
            Assert.Equal("24500", Get<NumericTextBox.NTextBox>(f, "nTextBox6").SimpleText);
            Click(f, "buttonX72");
            Assert.Equal(4500.0, LineTotal(2));
            f.Close();
            SandoqMain e = OpenSaved();
            Click(e, "buttonX72");
            Assert.Equal(4500.0, LineTotal(2));
            e.Close();
        }

        /// <summary>A saved sale with 2.5 loaves weighed at 12000 - 2000: rewritten, the line stays 25000.</summary>
        [Fact]
        public void SandoqMainRewritesAWeighedQuantityAtItsScreenTotal()
        {
            Data();
            SandoqMain f = Sale();
            Click(f, "buttonX72");
            f.Close();
            // Simulates a weighed sale: 2.5 x 12000 = 30000 gross and 2.5 x 10000 = 25000 net.
            Sql("update factorBody set quantity = 2.5, totalPrice1 = 30000, totalPrice3 = 25000 where productPK = 1");
            SandoqMain e = OpenSaved();
            Click(e, "buttonX72");
            // The rewrite keeps the fractional quantity's net total of 25000 instead of
            // recomputing from a whole number.
            Assert.Equal(25000.0, LineTotal(1));
            e.Close();
        }

        [Fact]
        public void SandoqMainReceiptPrintsTheInvoiceNumber()
        {
            Data();
            // An existing invoice with code 6 makes the new sale take code 7.
            Sql("insert into factorHeader (code, factorType, fpCode) values (6, 'sandoq', 1)");
            SandoqMain f = Sale();
            Get<TextBox>(f, "naqdPriceTXT").Text = "25000";
            Click(f, "buttonX72");
            f.Close();
            // max(pk) selects the sale just saved, not the seeded invoice with code 6.
            SandoqMain.dPK = Count("select max(pk) from factorHeader");
            SandoqMain e = Open();
            Get<TextBox>(e, "nTextBox2").Text = "";
            // toolStripMenuItem2 prepares the receipt, and its variables are read from the
            // StiReport held in field st.
            Ui.Run(() => Get<ToolStripMenuItem>(e, "toolStripMenuItem2").PerformClick());
            Assert.Equal(7L, Convert.ToInt64(Get<Stimulsoft.Report.StiReport>(e, "st")["factorNo"]));
            // With the discount box emptied, the invoice discount prints as 0.
            Assert.Equal(0.0, Convert.ToDouble(Get<Stimulsoft.Report.StiReport>(e, "st")["takhfifTotalFactor"]));
            e.Close();
        }

        [Fact]
        public void DefualtCustomerIsTheCustomerANewSaleStartsWith()
        {
            Data();
            DefualtCustomer d = new DefualtCustomer();
            Ui.Run(() => d.Show());
            // Index 1 is customer 2, which must be stored in settingSandoqMale.
            Get<ComboBox>(d, "comboBox1").SelectedIndex = 1;
            Click(d, "buttonX1");
            Assert.Equal(2L, Convert.ToInt64(MainAction.PublicSelect("select customerPK from settingSandoqMale").Rows[0][0]));
            SandoqMain f = Open();
            // A new sale opens with that stored customer already selected.
            Assert.Equal(1, Get<ComboBox>(f, "comboBox1").SelectedIndex);
            f.Close();
        }

        /// <summary>
        /// Enters a barcode the same way Sale does, by invoking the private Enter handler.
        /// </summary>
        static void Scan(SandoqMain f, string code)
        {
            TextBox barcode = Get<TextBox>(f, "textBox1");
            barcode.Text = code;
            Ui.Run(() => f.GetType().GetMethod("textBox1_KeyDown", All).Invoke(f, new object[] { barcode, new KeyEventArgs(Keys.Return) }));
        }

        /// <summary>Yoghurt (3) has two barcodes, stored joined by '%'; cheese (4) has 1234567, a part of yoghurt's first.</summary>
        [Fact]
        public void SandoqMainBarcodeAddsTheProductThatHasExactlyThatBarcode()
        {
            Data();
            Sql("insert into products (pk, code, name, serialNo, barcode, type, scale, defualtDepo, fpCode) values (3, 3, 'ماست', 'c3', '12345678%8880', 1, 1, 1, 1), (4, 4, 'پنیر', 'd4', '1234567', 1, 1, 1, 1)");
            Sql("insert into ProductToPriceType (priceTypeCode, productCode, price, takhfifPercent, takhfifPrice, fpCode) values (1, 3, 7000, 0, 0, 1), (1, 4, 9000, 0, 0, 1)");
            SandoqMain f = Open();
            DataGridView grid2 = Get<DataGridView>(f, "grid2");
            // 1234567 is contained in yoghurt's first barcode 12345678 but must match only cheese,
            // whose barcode is exactly 1234567.
            Scan(f, "1234567");
            Assert.Equal(1, grid2.Rows.Count);
            Assert.Equal("4", grid2["pk2", 0].Value.ToString());
            // 8880 is the second of yoghurt's '%'-joined barcodes and must find yoghurt.
            Scan(f, "8880");
            Assert.Equal(2, grid2.Rows.Count);
            Assert.Contains(grid2.Rows.Cast<DataGridViewRow>(), r => r.Cells["pk2"].Value.ToString() == "3");
            Ui.Shown.Clear();
            // 626000 is a prefix of milk's barcode, finds no product, and adds no row.
            Scan(f, "626000");
            Assert.Contains("کالا یافت نشد", Ui.Shown);
            Assert.Equal(2, grid2.Rows.Count);
            f.Close();
        }

        /// <summary>Yoghurt (3) is priced 0 and cheese (4) has no price: neither stays on the invoice.</summary>
        [Fact]
        public void SandoqMainLeavesOutAProductWithoutAPrice()
        {
            Data();
            Sql("insert into products (pk, code, name, serialNo, barcode, type, scale, defualtDepo, fpCode) values (3, 3, 'ماست', 'c3', '7001', 1, 1, 1, 1), (4, 4, 'پنیر', 'd4', '7002', 1, 1, 1, 1)");
            Sql("insert into ProductToPriceType (priceTypeCode, productCode, price, takhfifPercent, takhfifPrice, fpCode) values (1, 3, 0, 0, 0, 1)");
            SandoqMain f = Open();
            Scan(f, "7001");
            Scan(f, "7002");
            // A price of 0 and a missing price row each show the same message once, and neither
            // product is added.
            Assert.Equal(2, Ui.Shown.Count(s => s == "قیمت این کالا مشخص نشده است"));
            Assert.Equal(0, Get<DataGridView>(f, "grid2").Rows.Count);
            f.Close();
        }

        /// <summary>In "posinterface" mode each cash box card-pays into its own banks: box 1 into bank 1, box 2 into bank 2.</summary>
        [Fact]
        public void SandoqMainPosInterfaceListsTheChosenBoxsBanksOnceAndSavesTheCardAmountOnce()
        {
            Data();
            Sql("insert into sandoq (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (2, 'صندوق دوم', 2, 1, 110, 112, 0, 0, 0, 0)");
            Sql("insert into bank1 (pk, name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (2, 'بانک ملت', 2, 1, 120, 122, 0, 0, 0, 0)");
            // Each cash box is mapped to its own bank, so the bank list depends on the chosen box.
            Sql("insert into SettingPosInterface (bankPK, sandoqPK) values (1, 1), (2, 2)");
            SandoqMain f = Sale();
            var boxes = Get<Telerik.WinControls.UI.RadDropDownList>(f, "radDropDownList5");
            var banks = Get<Telerik.WinControls.UI.RadDropDownList>(f, "radDropDownList1");
            // Switching to box 2 and back to box 1 must rebuild the bank list rather than add to
            // it, leaving only bank 1.
            boxes.SelectedIndex = 1;
            boxes.SelectedIndex = 0;
            Assert.Equal(1, banks.Items.Count);
            Assert.Equal("1", banks.Items[0].Tag.ToString());
            // An amount typed, and sent to the card reader, before a bank is chosen.
            Get<TextBox>(f, "bankPriceTXT").Text = "5000";
            Ui.Shown.Clear();
            // buttonX46 sends the card amount to the reader; with no bank chosen it shows a
            // message.
            Click(f, "buttonX46");
            Assert.Contains("بانک انتخاب نشده است", Ui.Shown);
            banks.SelectedIndex = 0;
            Get<TextBox>(f, "bankPriceTXT").Text = "10000";
            Get<TextBox>(f, "naqdPriceTXT").Text = "15000";
            Click(f, "buttonX72");
            DataTable card = MainAction.PublicSelect("select bankPK, price from DaryaftBank");
            // A single DaryaftBank row of 10000 proves the card amount is saved once, and
            // daryaft.bankPrice matches it.
            Assert.Equal(1, card.Rows.Count);
            Assert.Equal(10000.0, Convert.ToDouble(card.Rows[0]["price"]));
            Assert.Equal(10000.0, Convert.ToDouble(MainAction.PublicSelect("select bankPrice from daryaft").Rows[0][0]));
            f.Close();
        }

        [Fact]
        public void SandoqMainCardAmountFindsNoPosDevice()
        {
            Data();
            SandoqMain f = Sale();
            Get<TextBox>(f, "bankPriceTXT").Text = "25000";
            // No card reader exists in the test environment, so the expected "not found" message
            // is shown.
            Click(f, "buttonX46");
            Assert.Contains(Ui.Shown, s => s.Contains("پیدا نشد"));
            // An amount above the Int32 range reaches the reader too.
            Get<TextBox>(f, "bankPriceTXT").Text = "3000000000";
            Click(f, "buttonX46");
            Assert.Contains(Ui.Shown, s => s.Contains("3,000,000,000"));
            f.Close();
        }
    }
}
