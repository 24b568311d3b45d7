/*
 * Runs the report code against a database seeded per test. Each test calls TestDatabase.Start, or
 * KharidforooshTests.Data when invoices are saved through the invoice screen. Rows are inserted
 * with small helpers over MainAction.Execute. The test then either calls a static report method
 * and checks the returned number or DataView, or opens a report form and reads its private
 * controls by reflection through Get and Call. Trade builds the shared fixture of one purchase and
 * three sales. Ui.Run wraps form work, Ui.Shown is cleared and checked for shown messages, and
 * Ui.OnDialog is a static hook that tests set and then reset in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    /// <summary>Part 009 (Reports): stock card, stock ledger, day-book, price lists, consignment, dashboard, liquidity, profit and loss.</summary>
    public class ReportsTests
    {
        /// <summary>
        /// Walks from the runtime type up through each base type, because GetField with
        /// BindingFlags.Instance does not return private fields declared on a base class. The first
        /// type that declares the name wins, so a derived field hides a base field of the same
        /// name. It also works on any object, such as the grid inside a ComboBoxPublic. The cast to
        /// T throws if the field holds another type.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(form);
            }
            // Reached only when no type in the chain declares the name, so a renamed designer
            // field fails the test here rather than as a null later.
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Looks only on the object's own runtime type, for a non-public instance method, and
        /// passes no arguments. The method must therefore be declared on that class and take no
        /// parameters, as the grid-selection handlers used below do.
        /// </summary>
        static void Call(object form, string method)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        /// <summary>
        /// Sends the SQL and the alternating name/value pairs to MainAction.Execute on the public
        /// connection string. Callers use the returned long as the key of the inserted row; for
        /// example, Factor passes it on as the body's headerCode. Update statements also go through
        /// here, and their result is ignored.
        /// </summary>
        static long Insert(string sql, params object[] nameValues)
        {
            return MainAction.Execute(sql, PublicVars.publicConString, nameValues);
        }

        /// <summary>
        /// Creates one product row with a fresh scale row and returns the product's key. The code
        /// is a random number from 1000 to 9998.
        /// </summary>
        static long Product(string name)
        {
            // Depot 1 is created only if it is missing, so several products in one test share it
            // without a duplicate key. It is the depoPK that Factor and Production write on every
            // line.
            if (MainAction.PublicSelect("select pk from depo where pk = 1").Rows.Count == 0)
                Insert("insert into depo (pk, name, code, fpCode) values (1, 'انبار مرکزی', 1, @fp)", "@fp", PublicVars.fpCode);
            // A new scale row is made for each product, with thirdScale 1, and its key goes into
            // products.scale.
            long scale = Insert("insert into productsScale (name, thirdScale, fpCode) values ('عدد', 1, @fp)", "@fp", PublicVars.fpCode);
            return Insert("insert into products (name, code, fpCode, scale, type, buyPrice, minForooshPriceArz, serialNo) values (@n, @c, @fp, @s, 1, 0, 0, '')",
                "@n", name, "@c", new Random().Next(1000, 9999), "@fp", PublicVars.fpCode, "@s", scale);
        }

        /// <summary>
        /// Creates a contact of type 'customer' with all account codes at 0 and a random code, and
        /// returns its key. The party-balance test later sets kol, moeen and tafsili1 on it.
        /// </summary>
        static long Contact(string family)
        {
            return Insert("insert into contacts (HAFamily, HAName, HOName, code, fpCode, type, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (@f, '', '', @c, @fp, 'customer', 0, 0, 0, 0, 0, 0)",
                "@f", family, "@c", new Random().Next(1000, 9999), "@fp", PublicVars.fpCode);
        }

        /// <summary>
        /// Writes one invoice header and a single body line, and returns the header key. The date
        /// goes into both date and tasviyehDate, and it may carry a time (today + " 09:00:00"). All
        /// three totals are quantity times price, for example 4 * 150 = 600. The line sits in depot
        /// 1 with depo2PK 0. The type string picks the document kind: kharid, foroosh, pamani or
        /// damani in these tests.
        /// </summary>
        static long Factor(string type, long customer, string date, long product, double quantity, double price)
        {
            long header = Insert("insert into factorHeader (code, customerPK, date, time, factorType, fpCode, tasviyehDate, active) values (@code, @c, @d, '10:00:00', @t, @fp, @d, 1)",
                "@code", new Random().Next(1, 99999), "@c", customer, "@d", date, "@t", type, "@fp", PublicVars.fpCode);
            Insert("insert into factorBody (headerCode, productPK, quantity, uniqPrice, totalPrice1, totalPrice2, totalPrice3, fpCode, recordType, depoPK, depo2PK) values (@h, @p, @q, @u, @tp, @tp, @tp, @fp, 'factor', 1, 0)",
                "@h", header, "@p", product, "@q", quantity, "@u", price, "@tp", quantity * price, "@fp", PublicVars.fpCode);
            return header;
        }

        /// <summary>Ten bought at 100, four sold at 150 and one sold at 120 (in the range 1403/02/01 - 1403/02/30), and one sold at 200 outside it.</summary>
        static long Trade(out long customer)
        {
            // Worked totals for the range 1403/02/01–1403/02/30: stock is 10 - 4 - 1 = 5, sales
            // are 4 * 150 + 1 * 120 = 720 and purchases are 10 * 100 = 1000. The 1403/04/01 sale
            // brings the year-end stock to 4, and most tests below check against these numbers.
            long product = Product("پیچ");
            customer = Contact("احمدی");
            Factor("kharid", customer, "1403/02/01", product, 10, 100);
            Factor("foroosh", customer, "1403/02/05", product, 4, 150);
            Factor("foroosh", customer, "1403/02/06", product, 1, 120);
            Factor("foroosh", customer, "1403/04/01", product, 1, 200);
            return product;
        }

        [Fact]
        public void CardexQuickGivesTheStockInTheRange()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // The range ending 1403/02/30 leaves out the 1403/04/01 sale, giving 10 - 4 - 1 = 5.
            // Running the range to the year's last day takes it in, giving 4.
            Assert.Equal(5, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/02/30", PublicVars.fpCode));
            Assert.Equal(4, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/12/29", PublicVars.fpCode));
            // Consignments given out leave the stock too.
            Factor("pamani", customer, "1403/02/10", product, 2, 100);
            // The pamani of two on 1403/02/10 falls inside the range, so 5 - 2 = 3.
            Assert.Equal(3, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/02/30", PublicVars.fpCode));
        }

        [Fact]
        public void BTSCalcCostsSalesAtTheMovingAverage()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // A second purchase of ten at 200 on 1403/02/02, before the first sale on 1403/02/05,
            // is what moves the average off 100.
            Factor("kharid", customer, "1403/02/02", product, 10, 200);
            // BTSCalc takes its work list as a table: one row per product and depot with the
            // costing type. Here that is the product in depot 1 with "average".
            DataTable list = new DataTable();
            list.Columns.Add("productPK", typeof(long));
            list.Columns.Add("depoPK", typeof(long));
            list.Columns.Add("btsType", typeof(string));
            list.Rows.Add(product, 1L, "average");
            DataTable ledger = new Reports.BTS.BTS().BTSCalc(list, "1403/01/01", "1403/02/30", PublicVars.fpCode, "average");
            // Sorting by date and taking the first foroosh row picks the 1403/02/05 sale of four,
            // the first one valued after both purchases.
            DataRow sale = ledger.Select("factorType = 'foroosh'", "date")[0];
            // 20 in stock at an average of (1000 + 2000) / 20 = 150: the four go out at that unit cost.
            Assert.Equal(150m, Convert.ToDecimal(sale["outPrice"]));
        }

        [Fact]
        public void CardexADateGridListsTheDocumentsOfTheRange()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            // The range 1403/02/05–1403/02/06 holds only Trade's two sales. The purchase on 02/01
            // and the sale on 04/01 fall outside it.
            using (Reports.CardexADateGrid form = new Reports.CardexADateGrid("1403/02/05", "1403/02/06"))
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                DataGridView grid = Get<DataGridView>(form, "grid1");
                Assert.Equal(2, grid.Rows.Count);
                // The first row's description carries the contact's family name, so the party of
                // each document is read from the contacts table.
                Assert.Contains("احمدی", grid["description", 0].Value.ToString());
                // Typing a date in the toolbar box narrows what the grid shows. The test counts
                // visible rows and expects one, the 1403/02/06 sale.
                Get<ToolStripTextBox>(form, "textBox1").Text = "1403/02/06";
                Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
            }
        }

        /// <summary>A production of six of the product (1403/05/01) and an order of another product that uses two of it (1403/05/02).</summary>
        static void Production(long product)
        {
            // Header code 1 makes six of the product in depot 1 on 1403/05/01. The date carries a
            // time, as production dates do here.
            Insert("insert into TolidDastoorHeader (code, date, depoPK, productPK, quantity, fpCode) values (1, '1403/05/01 10:00:00', 1, @p, 6, @fp)", "@p", product, "@fp", PublicVars.fpCode);
            long other = Product("میز");
            // Order code 2 makes one of a second product. Its body line, inserted next with
            // accepted 1, uses two of the first product. Over the year the first product's stock
            // becomes 4 + 6 - 2 = 8.
            long order = Insert("insert into TolidDastoorHeader (code, date, depoPK, productPK, quantity, fpCode) values (2, '1403/05/02 10:00:00', 1, @p, 1, @fp)", "@p", other, "@fp", PublicVars.fpCode);
            Insert("insert into TolidDastoorBody (headerPK, depoPK, productPK, quantity, accepted, fpCode) values (@h, 1, @p, 2, 1, @fp)", "@h", order, "@p", product, "@fp", PublicVars.fpCode);
        }

        static double[] Column(System.Data.DataView card, string column)
        {
            return card.Cast<DataRowView>().Select(r => Convert.ToDouble(r[column])).ToArray();
        }

        [Fact]
        public void StockCardsCountTheDocumentsOfTheFirstDay()
        {
            TestDatabase.Start();
            long customer;
            // The purchase of ten is dated 1403/02/01 without a time.
            long product = Trade(out customer);
            // The range starts on the purchase's own date, and all four card methods must take
            // that day in. The quick counts give 5. The running balance in mandehQuantity goes 10,
            // then 6 after the four sold, then 5.
            Assert.Equal(5, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/02/01", "1403/02/30", PublicVars.fpCode));
            Assert.Equal(5, Reports.Cardex.Cardex.CardexQuick(1, product, "1403/02/01", "1403/02/30", PublicVars.fpCode));
            // proccess is the depot-level card (depot 1), given two empty tables. proccessNoDepo
            // covers all depots, and both must give the same lines here.
            Assert.Equal(new[] { 10.0, 6, 5 }, Column(Reports.Cardex.Cardex.proccess(1, product, "1403/02/01", "1403/02/30", new DataTable(), new DataTable(), PublicVars.fpCode, 0), "mandehQuantity"));
            Assert.Equal(new[] { 10.0, 6, 5 }, Column(Reports.Cardex.Cardex.proccessNoDepo(product, "1403/02/01", "1403/02/30", PublicVars.fpCode, 0), "mandehQuantity"));
        }

        [Fact]
        public void StockCardsValueEachLineAtItsQuantity()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // The invoice screen stores a foreign-currency price of 0 on lines in rials.
            Insert("update factorBody set uniqPriceArzi = 0");
            // Ten in at 100, four out at 150 and one at 120.
            Assert.Equal(new[] { 1000.0, 400, 280 }, Column(Reports.Cardex.Cardex.proccessNoDepo(product, "1403/01/01", "1403/02/30", PublicVars.fpCode, 0), "mandehRemain"));
            // An empty ArrayList of contacts gives the same three values as the card without
            // contacts.
            Assert.Equal(new[] { 1000.0, 400, 280 }, Column(Reports.Cardex.Cardex.proccessWithContactNoDepo(new ArrayList(), product, "1403/01/01", "1403/02/30", PublicVars.fpCode, 0), "mandehRemain"));
            // A sale made while the stock is at zero goes out at no value, and later lines keep a value.
            long other = Product("مهره");
            Factor("kharid", customer, "1403/02/01", other, 2, 100);
            Factor("foroosh", customer, "1403/02/02", other, 2, 150);
            Factor("foroosh", customer, "1403/02/03", other, 1, 150);
            Factor("kharid", customer, "1403/02/04", other, 5, 100);
            // Traced for the second product: 2 * 100 = 200; selling the two leaves 0; the sale of
            // one made with nothing in stock adds no value, so 0 stays; the purchase of five at
            // 100 gives 500.
            Assert.Equal(new[] { 200.0, 0, 0, 500 }, Column(Reports.Cardex.Cardex.proccess(1, other, "1403/01/01", "1403/02/30", new DataTable(), new DataTable(), PublicVars.fpCode, 0), "mandehRemain"));
        }

        [Fact]
        public void StockCardsCountTheProductionOfTheRange()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            Production(product);
            // Every factorBody line in the database gets the zero foreign-currency price,
            // including the production test's data.
            Insert("update factorBody set uniqPriceArzi = 0");
            // Production after the range is left out; over the year the six made and the two used count.
            Assert.Equal(5, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/02/30", PublicVars.fpCode));
            // Over the year: 4 left from Trade, plus six made, minus two used, gives 8. The
            // earlier range ending 1403/02/30 gives 5 because both production dates fall in month
            // 05.
            Assert.Equal(8, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/12/29", PublicVars.fpCode));
            // These two calls pass 1 as the last argument where other tests pass 0. The final
            // running balance must still match the quick count of 8.
            Assert.Equal(8, Column(Reports.Cardex.Cardex.proccessNoDepo(product, "1403/01/01", "1403/12/29", PublicVars.fpCode, 1), "mandehQuantity").Last());
            Assert.Equal(8, Column(Reports.Cardex.Cardex.proccessWithContactNoDepo(new ArrayList(), product, "1403/01/01", "1403/12/29", PublicVars.fpCode, 1), "mandehQuantity").Last());
        }

        [Fact]
        public void AllDepotStockCardsNetOutMovesBetweenDepots()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // Three moved from depot 1 to depot 2, and a transfer of another fiscal period on the same day.
            foreach (long fp in new[] { PublicVars.fpCode, PublicVars.fpCode + 1 })
                Insert("insert into anbarToAnbar (date, time, depoSource, depoDestination, fpCode, productPK, quantity, sanadNo, uniqPrice, totalPrice) values ('1403/02/10 10:00:00', '10:00:00', 1, 2, @fp, @p, 3, 1, 0, 0)", "@fp", fp, "@p", product);
            // A waste document that moves two to depot 2.
            long waste = Insert("insert into factorHeader (code, customerPK, date, time, factorType, fpCode, active, iszayeatHazineh) values (9, 0, '1403/02/11', '10:00:00', 'zayeat', @fp, 1, 0)", "@fp", PublicVars.fpCode);
            Insert("insert into factorBody (headerCode, productPK, quantity, uniqPrice, totalPrice1, fpCode, recordType, depoPK, depo2PK) values (@h, @p, 2, 0, 0, @fp, 'factor', 1, 2)", "@h", waste, "@p", product, "@fp", PublicVars.fpCode);
            // The static proccessNoDepo and the instance proccessNoDepoThread are checked against
            // the same expectations, so the two must stay in step.
            foreach (DataView card in new[] { Reports.Cardex.Cardex.proccessNoDepo(product, "1403/01/01", "1403/02/30", PublicVars.fpCode, 0),
                new Reports.Cardex.Cardex().proccessNoDepoThread(product, "1403/01/01", "1403/02/30", PublicVars.fpCode, 0) })
            {
                // Across all depots, the transfer and the waste move stock between depots and net
                // to zero, so the last balance stays Trade's 10 - 4 - 1 = 5.
                Assert.Equal(5, Column(card, "mandehQuantity").Last());
                // Two anbartoanbar rows are expected on the all-depot card, against a single one
                // on depot 2's own card below.
                Assert.Equal(2, card.Cast<DataRowView>().Count(r => r["factorType"].ToString() == "anbartoanbar"));
            }
            // Depot 2's own card takes the transfer of this fiscal period alone.
            Assert.Single(Reports.Cardex.Cardex.proccess(2, product, "1403/01/01", "1403/02/30", new DataTable(), new DataTable(), PublicVars.fpCode, 0).Cast<DataRowView>(), r => r["factorType"].ToString() == "anbartoanbar");
        }

        [Fact]
        public void DayBookListsEveryChequeOfAReceiptOrPayment()
        {
            TestDatabase.Start();
            long customer = Contact("احمدی");
            // Makes a cheque with the given number and price, due 1403/03/01, given by the
            // customer (dahandeh) with state 1, and returns its key. Each call inserts a new row,
            // so the same numbers used twice make separate cheques.
            Func<string, double, long> cheque = (number, price) => Insert("insert into cheque (number, price, sarresidDate, dahandeh, girandeh, state, fpCode) values (@n, @p, '1403/03/01', @c, 0, 1, @fp)", "@n", number, "@p", price, "@c", customer, "@fp", PublicVars.fpCode);
            // The receipt's asnad of 12000 equals the two cheques linked to it next: 5000 + 7000.
            long daryaft = Insert("insert into daryaft (code, customerPK, fpCode, date, time, naqd, asnad, bankPrice, takhfifPrice) values (1, @c, @fp, '1403/02/10', '10:00:00', 0, 12000, 0, 0)", "@c", customer, "@fp", PublicVars.fpCode);
            foreach (long c in new[] { cheque("101", 5000), cheque("102", 7000) })
                Insert("insert into daryaftCheque (chequePK, daryaftPK, fpCode) values (@ch, @d, @fp)", "@ch", c, "@d", daryaft, "@fp", PublicVars.fpCode);
            // asnad1 12000 matches the two customer cheques linked through pardakhtChequeCustomer
            // (5000 + 7000). asnad2 900 matches the two cheques linked through pardakhtChequeUS
            // (400 + 500).
            long pardakht = Insert("insert into pardakht (code, customerPK, fpCode, date, time, naqd, asnad1, asnad2, bankPrice, takhfifPrice) values (1, @c, @fp, '1403/02/11', '10:00:00', 0, 12000, 900, 0, 0)", "@c", customer, "@fp", PublicVars.fpCode);
            foreach (long c in new[] { cheque("101", 5000), cheque("102", 7000) })
                Insert("insert into pardakhtChequeCustomer (chequePK, pardakhtPK, fpCode) values (@ch, @p, @fp)", "@ch", c, "@p", pardakht, "@fp", PublicVars.fpCode);
            foreach (long c in new[] { cheque("201", 400), cheque("202", 500) })
                Insert("insert into pardakhtChequeUS (chequePK, pardakhtPK, fpCode) values (@ch, @p, @fp)", "@ch", c, "@p", pardakht, "@fp", PublicVars.fpCode);
            // A sale invoice saved without lines is listed at 0.
            Insert("insert into factorHeader (code, customerPK, date, time, factorType, fpCode, active) values (7, @c, '1403/02/12', '10:00:00', 'foroosh', @fp, 1)", "@c", customer, "@fp", PublicVars.fpCode);
            using (Reports.CardexADateGrid form = new Reports.CardexADateGrid("1403/02/01", "1403/02/30"))
            {
                // Cleared just before the form loads, so the empty check after it covers only this
                // form's load.
                Ui.Shown.Clear();
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                Assert.Empty(Ui.Shown);
                DataGridView grid = Get<DataGridView>(form, "grid1");
                // Prices are read from each price cell's Tag, not its shown text, and sorted.
                // There is one row for each of the six linked cheques, plus the invoice without
                // lines at 0: seven rows in all.
                Assert.Equal(new[] { 0.0, 400, 500, 5000, 5000, 7000, 7000 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToDouble(r.Cells["price"].Tag)).OrderBy(p => p).ToArray());
            }
        }

        [Fact]
        public void FactorsListShowsTheInvoicesAtTheHighestAndLowestSalePrice()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // "maxForoosh" with no text filter looks over every date. The highest sale price of
            // the product is the 1403/04/01 sale at 200, a single invoice.
            using (Reports.FactorsList form = new Reports.FactorsList("", "maxForoosh", product))
            {
                form.Show();
                Application.DoEvents();
                DataGridView grid = Get<DataGridView>(form, "grid1");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(200.0, Convert.ToDouble(grid["price", 0].Value));
            }
            // "minForoosh" gives the 1403/02/06 sale at 120.
            using (Reports.FactorsList form = new Reports.FactorsList("", "minForoosh", product))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(120.0, Convert.ToDouble(Get<DataGridView>(form, "grid1")["price", 0].Value));
            }
        }

        [Fact]
        public void AmaniBalancesConsignmentsByProductAndListsTheirInvoices()
        {
            TestDatabase.Start();
            long product = Product("کالای امانی");
            long customer = Contact("رضایی");
            // Five received as damani, then two sent back as pamani, leave the customer holding 3
            // of the product.
            Factor("damani", customer, "1403/02/01", product, 5, 100);
            Factor("pamani", customer, "1403/02/03", product, 2, 100);
            using (Reports.KharidForoosh.Amani form = new Reports.KharidForoosh.Amani())
            {
                form.Show();
                Application.DoEvents();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").SetDate("1403/01/01");
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/12/29");
                // Tick the product in the products list.
                DataGridView products = Get<DataGridView>(Get<WindowsFormsControlLibrary1.ComboBoxPublic>(form, "comboBoxPublic2"), "grid1");
                products.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["pk"].Value) == product).Cells["tik"].Value = true;
                // buttonX1 runs the report for the chosen product over the two calendar dates set
                // above.
                Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
                DataGridView grid1 = Get<DataGridView>(form, "grid1");
                Assert.Equal(1, grid1.Rows.Count);
                Assert.Equal(5.0, Convert.ToDouble(grid1["damani", 0].Value));
                Assert.Equal(2.0, Convert.ToDouble(grid1["pamani", 0].Value));
                // The status text starts with the balance 5 - 2 = 3.
                Assert.StartsWith("3", grid1["status", 0].Value.ToString());
                DataGridView grid2 = Get<DataGridView>(form, "grid2");
                Assert.Equal(1, grid2.Rows.Count);
                Assert.Equal(customer, Convert.ToInt64(grid2["customerpk", 0].Value));
                // The current cell is set to column 1 of the only row. Grid1_Select is then
                // invoked by reflection, and it must fill grid3 with that product's two invoices
                // and label17 with the balance.
                grid1.CurrentCell = grid1[1, 0];
                Call(form, "Grid1_Select");
                Assert.Equal(2, Get<DataGridView>(form, "grid3").Rows.Count);
                Assert.StartsWith("3", Get<Label>(form, "label17").Text);
            }
        }

        [Fact]
        public void AmaniRefusesARunWithNothingChosen()
        {
            TestDatabase.Start();
            using (Reports.KharidForoosh.Amani form = new Reports.KharidForoosh.Amani())
            {
                // No product or customer is ticked, and Ui.Shown is cleared after the form shows,
                // so the only message expected is the form's refusal when buttonX1 is pressed.
                form.Show();
                Ui.Shown.Clear();
                Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
                Assert.Contains("کالا یا مشتری انتخاب نشده است", Ui.Shown);
            }
        }

        [Fact]
        public void DashboardTilesSumTheRange()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            // Bounds carry times from 00:00:00 to 23:59:59, so whole days are covered. Sales are 4
            // * 150 + 1 * 120 = 720 and purchases are 10 * 100 = 1000. The sale on 1403/04/01 is
            // outside the range.
            Assert.Equal(720.0, WindowsFormsControlLibrary1.KF.Reports1.MngRep1.GetInfo("foroosh", "1403/02/01 00:00:00", "1403/02/30 23:59:59"));
            Assert.Equal(1000.0, WindowsFormsControlLibrary1.KF.Reports1.MngRep1.GetInfo("kharid", "1403/02/01 00:00:00", "1403/02/30 23:59:59"));
            // Four left in stock at the average purchase price of 100.
            Assert.Equal(400.0, WindowsFormsControlLibrary1.KF.Reports1.MngRep1.GetInfo("anbarprice", "1403/01/01 00:00:00", "1403/12/29 23:59:59"));
        }

        [Fact]
        public void ManagementReportOpensWithItsTiles()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                Control tiles = Get<Control>(form, "panelEx7");
                // Controls.OfType counts only the direct children of panelEx7. Thirteen MngRep1
                // tiles must sit there once the form has shown.
                Assert.Equal(13, tiles.Controls.OfType<WindowsFormsControlLibrary1.KF.Reports1.MngRep1>().Count());
            }
        }

        [Fact]
        public void NaqdinegiNetsWhatPartiesOweAgainstTheChequesInHand()
        {
            TestDatabase.Start();
            long customer = Contact("کریمی");
            // The party's account (kol 1, moeen 2, tafsili1 7) is debited 3000 by a journal voucher.
            Insert("update contacts set kol = 1, moeen = 2, tafsili1 = 7 where pk = @c", "@c", customer);
            long sanad = Insert("insert into shheader (code, date, time, fpCode) values (1, '1403/02/01', '10:00:00', @fp)", "@fp", PublicVars.fpCode);
            Insert("insert into shbody (headerPK, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, bedehkar, bestankar, fpCode) values (@h, 1, 2, 7, 0, 0, 0, 3000, 0, @fp)", "@h", sanad, "@fp", PublicVars.fpCode);
            // Three cheques: 111 for 5000 given by the party with state 1, 112 for 7000 with state
            // 3, and 222 for 2000 received by the party (girandeh) with state 1.
            Insert("insert into cheque (number, price, sarresidDate, dahandeh, girandeh, state, fpCode) values ('111', 5000, '1403/03/01', @c, 0, 1, @fp)", "@c", customer, "@fp", PublicVars.fpCode);
            Insert("insert into cheque (number, price, sarresidDate, dahandeh, girandeh, state, fpCode) values ('112', 7000, '1403/03/02', @c, 0, 3, @fp)", "@c", customer, "@fp", PublicVars.fpCode);
            Insert("insert into cheque (number, price, sarresidDate, dahandeh, girandeh, state, fpCode) values ('222', 2000, '1403/03/05', 0, @c, 1, @fp)", "@c", customer, "@fp", PublicVars.fpCode);
            using (Reports.Naqdinegi form = new Reports.Naqdinegi())
            {
                // The dates are set after Show and before the button press, so the run reads the
                // full year.
                form.Show();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").SetDate("1403/01/01");
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/12/29");
                Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
                // The cashed cheque (state 3) is left out.
                Assert.Equal(1, Get<DataGridView>(form, "grid2").Rows.Count);
                // label5 holds 5000, cheque 111 alone. label11 holds 2000, cheque 222.
                Assert.Equal(5000.0, Convert.ToDouble(Get<Label>(form, "label5").Tag));
                Assert.Equal(2000.0, Convert.ToDouble(Get<Label>(form, "label11").Tag));
                Assert.Equal(1, Get<DataGridView>(form, "grid5").Rows.Count);
                // label22 carries the 3000 debit of the voucher on the party's account.
                Assert.Equal(3000.0, Convert.ToDouble(Get<Label>(form, "label22").Tag));
                // label19 is expected at 5000 + 3000 = 8000, and label9 at 2000 - 8000 = -6000.
                // All values are read from Tag rather than the shown text.
                Assert.Equal(8000.0, Convert.ToDouble(Get<Label>(form, "label19").Tag));
                Assert.Equal(2000.0 - 8000.0, Convert.ToDouble(Get<Label>(form, "label9").Tag));
            }
        }

        [Fact]
        public void SoodoZianCalcWorksOutTheProfitOfThePeriod()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            Form shown = null;
            // The hook keeps whatever dialog form the calculation opens. It is a static shared by
            // all tests, which is why the finally block sets it back to null.
            Ui.OnDialog = f => shown = f;
            try
            {
                // The range 1403/01/01–1403/02/30 takes in the purchase and the two sales of
                // Trade. The 1 and "all" arguments are passed as they stand.
                using (Reports.SoodoZian.SoodoZianCalc form = new Reports.SoodoZian.SoodoZianCalc("1403/01/01", "1403/02/30", 1, "all"))
                {
                    Ui.Run(() => { form.Show(); Application.DoEvents(); });
                }
            }
            finally
            {
                Ui.OnDialog = null;
            }
            Assert.IsType<Reports.SoodoZian.SoodoZianShow>(shown);
            // The results are read from static fields of SoodoZianShow after the form is disposed.
            // Sales are 600 + 120 = 720, and profit is 720 - 500 = 220.
            Assert.Equal(720.0, Reports.SoodoZian.SoodoZianShow.forooshNaKhales);
            // Five left at 100 at the end of the period, so the five sold cost 500.
            Assert.Equal(500.0, Reports.SoodoZian.SoodoZianShow.payaneDoreh);
            Assert.Equal(220.0, Reports.SoodoZian.SoodoZianShow.SZNaKhales);
        }

        [Fact]
        public void SZKalaGridGivesEachProductsProfit()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // The grid takes its products as a table with a pk column, here holding the one
            // product.
            DataTable products = MainAction.PublicSelect("select pk from products where pk = " + product);
            using (Reports.SoodoZian.SZKalaGrid form = new Reports.SoodoZian.SZKalaGrid("1403/01/01", "1403/02/30", "1403/01/01", products, "standard"))
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                DataGridView grid = Get<DataGridView>(form, "grid1");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(product, Convert.ToInt64(grid["pk", 0].Value));
            }
        }

        [Fact]
        public void SZDateRangeOpensTheProfitOfEachInvoiceInTheRange()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            using (Reports.SoodoZian.SZDateRange.SZDateRange form = new Reports.SoodoZian.SZDateRange.SZDateRange())
            {
                form.Show();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").SetDate("1403/02/01");
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/02/30");
                // The click opens SZDateRangeDetail outside the using block. The test finds it as
                // the last open form of that type and closes it itself.
                Get<Button>(form, "buttonX1").PerformClick();
                Reports.SoodoZian.SZDateRange.SZDateRangeDetail detail = Application.OpenForms.OfType<Reports.SoodoZian.SZDateRange.SZDateRangeDetail>().Last();
                // "table" is the detail form's private DataTable. Its last row is the total line.
                DataTable rows = Get<DataTable>(detail, "table");
                // Two sales in the range and the total row: 4 * (150 - 100) + (120 - 100).
                Assert.Equal(3, rows.Rows.Count);
                Assert.Equal(220.0, Convert.ToDouble(rows.Rows[2]["sz"]));
                detail.Close();
            }
        }

        /// <summary>A purchase and a sale of two goods saved through the invoice screen, listed line by line with their profit.</summary>
        [Fact]
        public void ManagementReportListsInvoicesSavedOnTheInvoiceScreen()
        {
            // KharidforooshTests.Data prepares the database in place of TestDatabase.Start.
            // NewInvoice takes the type and then triples of product code, quantity and price, as
            // the query on code 101 below relies on.
            KharidforooshTests.Data();
            Form k = KharidforooshTests.NewInvoice("kharid", 101, 10, 1000, 102, 5, 400);
            // toolStripButton2 saves the invoice, and the screen is closed before the next one
            // opens.
            KharidforooshTests.Click(k, "toolStripButton2");
            k.Close();
            Form f = KharidforooshTests.NewInvoice("foroosh", 101, 2, 1500, 102, 1, 600);
            KharidforooshTests.Click(f, "toolStripButton2");
            f.Close();
            // The dialog hook is cleared and Ui.Answer set to OK before the report opens.
            Ui.OnDialog = null;
            Ui.Answer = DialogResult.OK;
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                // Tab 1 with radioButton5 lists invoices line by line when buttonX4 runs. Four
                // lines are expected: two purchase lines and two sale lines.
                Get<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 1;
                Get<RadioButton>(form, "radioButton5").Checked = true;
                Ui.Shown.Clear();
                Ui.Run(() => Get<Button>(form, "buttonX4").PerformClick());
                Assert.Empty(Ui.Shown);
                Assert.Equal(4, Get<DataGridView>(form, "grid1").Rows.Count);
                Ui.Run(() => Get<ToolStripItem>(form, "toolStripButton4").PerformClick());
                // 2 * (1500 - 1000) + 1 * (600 - 400) = 1200, shown with a group separator.
                Assert.Equal("1,200", Get<Label>(form, "totalSZLbl").Text);
            }
            // The scale the product got has no third unit: its stock is counted in its own units.
            long product = Convert.ToInt64(MainAction.PublicSelect("select pk from products where code = 101").Rows[0]["pk"]);
            // The product with code 101 had ten bought and two sold, so 10 - 2 = 8.
            Assert.Equal(8, Reports.Cardex.Cardex.CardexQuickNoDepo(product, "1403/01/01", "1403/12/29", PublicVars.fpCode));
        }

        /// <summary>The chart button of the periods tab charts the month's sales saved on the invoice screen.</summary>
        [Fact]
        public void ManagementReportChartsTheSalesOfEachPeriod()
        {
            KharidforooshTests.Data();
            Form k = KharidforooshTests.NewInvoice("kharid", 101, 10, 1000);
            KharidforooshTests.Click(k, "toolStripButton2");
            k.Close();
            // Both sale lines are of product 101: 2 * 1500 + 1 * 600 = 3600.
            Form f = KharidforooshTests.NewInvoice("foroosh", 101, 2, 1500, 101, 1, 600);
            KharidforooshTests.Click(f, "toolStripButton2");
            f.Close();
            Ui.OnDialog = null;
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                // Tab 3 is the periods tab. The month row starting 1403/06/01 is ticked in grid6,
                // and radioButton8, checkBox23 and the first entry of radDropDownList2 pick the
                // chart drawn by buttonX10.
                Get<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 3;
                DataGridView months = Get<DataGridView>(form, "grid6");
                months.Rows.Cast<DataGridViewRow>().First(r => r.Cells["startdate6"].Value.ToString() == "1403/06/01").Cells["tik6"].Value = true;
                Get<RadioButton>(form, "radioButton8").Checked = true;
                Get<CheckBox>(form, "checkBox23").Checked = true;
                Get<Telerik.WinControls.UI.RadDropDownList>(form, "radDropDownList2").SelectedIndex = 0;
                Ui.Shown.Clear();
                Ui.Run(() => { Get<Button>(form, "buttonX10").PerformClick(); Application.DoEvents(); });
                Assert.Empty(Ui.Shown);
                var chart = Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart2");
                // The title carries the 3600 total with a group separator. The single series is
                // named after the month and year, and its one point is labelled with the same
                // total.
                Assert.Equal("کل فروش : 3,600", chart.Titles[0].Text);
                Assert.Equal(" شهریور  1403", chart.Series[0].Name);
                Assert.Equal("3,600", chart.Series[0].Points.Single().Label);
            }
        }

        /// <summary>The time button beside the end date opens on the end date and time, so confirming it keeps the end date.</summary>
        [Fact]
        public void ManagementReportEndTimeButtonEditsTheEndOfTheRange()
        {
            TestDatabase.Start();
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                WindowsFormsControlLibrary1.Calendar start = Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1");
                WindowsFormsControlLibrary1.Calendar end = Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2");
                // Start and end are set to different dates, so the checks at the end show which
                // calendar the time dialog edited.
                start.SetDate("1403/01/01");
                end.SetDate("1403/06/31");
                string offered = null;
                // The hook reads the date the dialog offers in its calendar1, sets the time
                // 18:30:00 and confirms with buttonX1. It is reset in the finally block below.
                Ui.OnDialog = d =>
                {
                    offered = Get<WindowsFormsControlLibrary1.Calendar>(d, "calendar1").GetDate();
                    Get<WindowsFormsControlLibrary1.Time>(d, "time1").SetTime("18:30:00");
                    Get<Button>(d, "buttonX1").PerformClick();
                };
                try
                {
                    Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
                }
                finally
                {
                    Ui.OnDialog = null;
                }
                Assert.Equal("1403/06/31", offered);
                Assert.Equal("1403/06/31", end.GetDate());
                // The end calendar keeps its date and holds the chosen time as its Tag. The start
                // calendar is left as it was.
                Assert.Equal("18:30:00", end.Tag.ToString());
                Assert.Equal("1403/01/01", start.GetDate());
            }
        }

        /// <summary>An invoice discount of 10 percent entered on the invoice screen is listed line by line as "10 %".</summary>
        [Fact]
        public void ManagementReportShowsAPercentInvoiceDiscountAsAPercent()
        {
            KharidforooshTests.Data();
            Form f = KharidforooshTests.NewInvoice("foroosh", 101, 2, 1500);
            // comboBox3 index 2 selects the discount kind, and nTextBox2 holds the discount of 10,
            // set before the invoice is saved.
            Get<ComboBox>(f, "comboBox3").SelectedIndex = 2;
            Get<Control>(f, "nTextBox2").Text = "10";
            KharidforooshTests.Click(f, "toolStripButton2");
            f.Close();
            Ui.OnDialog = null;
            Ui.Answer = DialogResult.OK;
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                Get<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 1;
                Get<RadioButton>(form, "radioButton5").Checked = true;
                Ui.Shown.Clear();
                Ui.Run(() => Get<Button>(form, "buttonX4").PerformClick());
                Assert.Empty(Ui.Shown);
                DataGridView grid = Get<DataGridView>(form, "grid1");
                Assert.Equal(1, grid.Rows.Count);
                // The cell holds the text "10 %", not a rial amount.
                Assert.Equal("10 %", grid["takhfifTotal", 0].Value);
            }
        }

        /// <summary>The visitor chart and the period chart drawn as area charts: one series each, of that type, with the month's sales.</summary>
        [Fact]
        public void ManagementReportDrawsTheSalesChartsAsAreaCharts()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            // The sales lines were made by the admin (user 1) as visitor.
            Insert("update factorBody set visitors = '1-0' where headerCode in (select pk from factorHeader where factorType = 'foroosh')");
            using (Reports.ManagementReport1 form = new Reports.ManagementReport1())
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                System.Windows.Forms.DataVisualization.Charting.SeriesChartType area = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;

                // Tab 2 is the visitor chart. User 1 is ticked in the grid inside
                // comboBoxPublic17, the month starting 1403/02/01 is ticked in grid2, and
                // radDropDownList1 index 2 picks the area type for buttonX6.
                Get<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 2;
                DataGridView visitors = Get<DataGridView>(Get<WindowsFormsControlLibrary1.ComboBoxPublic>(form, "comboBoxPublic17"), "grid1");
                visitors.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["pk"].Value) == 1).Cells["tik"].Value = true;
                Get<DataGridView>(form, "grid2").Rows.Cast<DataGridViewRow>().First(r => r.Cells["startdate2"].Value.ToString() == "1403/02/01").Cells["tik2"].Value = true;
                Get<RadioButton>(form, "radioButton1").Checked = true;
                Get<CheckBox>(form, "checkBox20").Checked = true;
                Get<Telerik.WinControls.UI.RadDropDownList>(form, "radDropDownList1").SelectedIndex = 2;
                Ui.Shown.Clear();
                Ui.Run(() => { Get<Button>(form, "buttonX6").PerformClick(); Application.DoEvents(); });
                Assert.Empty(Ui.Shown);
                var chart1 = Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart1");
                // The single series is named after user 1's display name. Its one point is 720,
                // the two Trade sales in that month; the 1403/04/01 sale falls in another month.
                Assert.Equal("مدیر سیستم", chart1.Series.Single().Name);
                Assert.Equal(area, chart1.Series[0].ChartType);
                Assert.Equal("720", chart1.Series[0].Points.Single().Label);

                // The periods tab is driven the same way, with index 2 of radDropDownList2.
                Get<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 3;
                Get<DataGridView>(form, "grid6").Rows.Cast<DataGridViewRow>().First(r => r.Cells["startdate6"].Value.ToString() == "1403/02/01").Cells["tik6"].Value = true;
                Get<RadioButton>(form, "radioButton8").Checked = true;
                Get<CheckBox>(form, "checkBox23").Checked = true;
                Get<Telerik.WinControls.UI.RadDropDownList>(form, "radDropDownList2").SelectedIndex = 2;
                Ui.Run(() => { Get<Button>(form, "buttonX10").PerformClick(); Application.DoEvents(); });
                // Ui.Shown is not cleared between the two runs, so a message from either one fails
                // this check.
                Assert.Empty(Ui.Shown);
                var chart2 = Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart2");
                Assert.Equal("کل فروش : 720", chart2.Titles[0].Text);
                Assert.Equal(area, chart2.Series.Single().ChartType);
                Assert.Equal("720", chart2.Series[0].Points.Single().Label);
            }
        }

        /// <summary>A customer's consignments listed from the customer grid are those of the chosen products only, as in the balance beside them.</summary>
        [Fact]
        public void AmaniListsACustomersConsignmentsOfTheChosenProductsOnly()
        {
            TestDatabase.Start();
            long product = Product("کالای امانی");
            long other = Product("کالای دیگر");
            long customer = Contact("رضایی");
            Factor("damani", customer, "1403/02/01", product, 5, 100);
            Factor("pamani", customer, "1403/02/03", product, 2, 100);
            // A damani of seven of a product that is not ticked. It must not reach the customer's
            // balance or invoice list.
            Factor("damani", customer, "1403/02/04", other, 7, 300);
            using (Reports.KharidForoosh.Amani form = new Reports.KharidForoosh.Amani())
            {
                form.Show();
                Application.DoEvents();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").SetDate("1403/01/01");
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/12/29");
                DataGridView products = Get<DataGridView>(Get<WindowsFormsControlLibrary1.ComboBoxPublic>(form, "comboBoxPublic2"), "grid1");
                products.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["pk"].Value) == product).Cells["tik"].Value = true;
                Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
                DataGridView grid2 = Get<DataGridView>(form, "grid2");
                Assert.Equal(1, grid2.Rows.Count);
                // damani2 shows 5, the chosen product's quantity only, not 5 + 7.
                Assert.Equal(5.0, Convert.ToDouble(grid2["damani2", 0].Value));
                grid2.CurrentCell = grid2[1, 0];
                // Grid2_Select, invoked by reflection after the current cell is set, fills grid4
                // with the customer's invoices. Each of its rows must carry the chosen product's
                // key.
                Call(form, "Grid2_Select");
                DataGridView grid4 = Get<DataGridView>(form, "grid4");
                Assert.Equal(2, grid4.Rows.Count);
                Assert.All(grid4.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(product, Convert.ToInt64(r.Cells["productPK4"].Value)));
                // label31 holds 5 received, label30 holds 5 * 100 = 500 and label28 holds 2
                // returned. label25 starts with the balance 3.
                Assert.Equal(5.0, Convert.ToDouble(Get<Label>(form, "label31").Tag));
                Assert.Equal(500.0, Convert.ToDouble(Get<Label>(form, "label30").Tag));
                Assert.Equal(2.0, Convert.ToDouble(Get<Label>(form, "label28").Tag));
                Assert.StartsWith("3", Get<Label>(form, "label25").Text);
            }
        }

        /// <summary>A period starting on the 30th of the second month (a day the Gregorian February lacks): stock at its start is what was left the day before.</summary>
        [Fact]
        public void SoodoZianCalcWorksOutAPeriodStartingOnTheThirtiethOfOrdibehesht()
        {
            TestDatabase.Start();
            long customer;
            Trade(out customer);
            Form shown = null;
            Ui.OnDialog = f => shown = f;
            try
            {
                // The range runs from 1403/02/30 to 1403/04/31. The opening stock is therefore the
                // stock at the end of 1403/02/29: 10 - 4 - 1 = 5 at 100.
                using (Reports.SoodoZian.SoodoZianCalc form = new Reports.SoodoZian.SoodoZianCalc("1403/02/30", "1403/04/31", 1, "all"))
                {
                    Ui.Run(() => { form.Show(); Application.DoEvents(); });
                }
            }
            finally
            {
                Ui.OnDialog = null;
            }
            Assert.IsType<Reports.SoodoZian.SoodoZianShow>(shown);
            // Five at 100 at the start, four at the end: the one sold at 200 cost 100.
            Assert.Equal(500.0, Reports.SoodoZian.SoodoZianShow.avaleDore);
            Assert.Equal(400.0, Reports.SoodoZian.SoodoZianShow.payaneDoreh);
            // Only the 1403/04/01 sale at 200 falls in the range, so the profit is 200 - 100 =
            // 100.
            Assert.Equal(200.0, Reports.SoodoZian.SoodoZianShow.forooshNaKhales);
            Assert.Equal(100.0, Reports.SoodoZian.SoodoZianShow.SZNaKhales);
        }

        /// <summary>The menu item asking from whom most of the product was bought names the supplier of the largest purchase.</summary>
        [Fact]
        public void SZKalaGridNamesTheSupplierOfTheLargestPurchase()
        {
            TestDatabase.Start();
            long customer;
            long product = Trade(out customer);
            // The product is moved onto scale 1.
            Insert("update products set scale = 1 where pk = @p", "@p", product);
            long supplier = Contact("کریمی");
            // A purchase of 25 at 90 from a second contact. It is larger than Trade's ten, so this
            // supplier must be named.
            Factor("kharid", supplier, "1403/02/03", product, 25, 90);
            DataTable products = MainAction.PublicSelect("select pk from products where pk = " + product);
            using (Reports.SoodoZian.SZKalaGrid form = new Reports.SoodoZian.SZKalaGrid("1403/01/01", "1403/02/30", "1403/01/01", products, "standard"))
            {
                Ui.Run(() => { form.Show(); Application.DoEvents(); });
                DataGridView grid = Get<DataGridView>(form, "grid1");
                // The current cell must be a visible one, because WinForms refuses a hidden cell
                // as the current cell. The first visible cell of row 0 is chosen.
                grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                Ui.Shown.Clear();
                // The menu item is found by its designer field name. It must show exactly one
                // message, which names the supplier and the quantity 25.
                Ui.Run(() => Get<ToolStripMenuItem>(form, "ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1").PerformClick());
                Assert.Equal("از کریمی  بیشترین خرید این کالا را به میزان  25 عدد   داشته ایم ", Ui.Shown.Single());
            }
        }

        [Fact]
        public void DayBookFromTheMenuListsTodaysInvoicesSavedWithTheirTime()
        {
            TestDatabase.Start();
            long product = Product("پیچ");
            long customer = Contact("احمدی");
            // Both invoices are dated today, from Class1.GetCurrentDate, with times appended, so
            // the day book opened from the menu must match dates that carry a time.
            string today = Class1.GetCurrentDate();
            Factor("kharid", customer, today + " 09:00:00", product, 10, 100);
            Factor("foroosh", customer, today + " 17:30:00", product, 4, 150);
            // The main form is built but not shown. The menu item is found under menuReports by
            // its text and clicked.
            using (MainForm.MainForm main = new MainForm.MainForm())
            {
                ToolStripMenuItem reports = Get<ToolStripMenuItem>(main, "menuReports");
                Ui.Run(() => reports.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "دفتر روزانه اسناد").PerformClick());
                // The day book opens outside the using block, so it is fetched as the last open
                // CardexADateGrid and closed by the test.
                Reports.CardexADateGrid form = Application.OpenForms.OfType<Reports.CardexADateGrid>().Last();
                // The admin may see purchase prices, so the purchase is listed too.
                Assert.Equal(2, Get<DataGridView>(form, "grid1").Rows.Count);
                form.Close();
            }
        }
    }
}
