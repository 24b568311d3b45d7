/*
 * Drives the production formula form (TolidFormule) and the production order form (TolidDastoor)
 * as a user would, then checks what they wrote to the database. Each test calls Data first, which
 * starts a new database file and resets the shared Ui state. NewFormule, SavedFormule and Order
 * build on Data to set up a formula or an order. Private controls, fields and event handlers are
 * reached by reflection through Get and Call. Every step that can raise a message box runs inside
 * Ui.Run, so the box is closed and its text lands in Ui.Shown for the asserts.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Public.DBManagement;
using Tolid;
using Xunit;

namespace Tests
{
    public class TolidTests
    {
        /// <summary>
        /// Lets GetField and GetMethod find a field or handler by name whatever its access level.
        /// If a name is not found, they return null and the read or call below throws a
        /// NullReferenceException.
        /// </summary>
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Reads a field of the form's own runtime type and casts it to T. A wrong name makes the
        /// read throw, and a wrong T throws InvalidCastException.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, All).GetValue(form);
        }

        /// <summary>
        /// Invokes a handler or method by name with the given arguments, in place of the event that
        /// would call it. An exception thrown inside comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, All).Invoke(form, args);
        }

        /// <summary>
        /// Writes straight to the test database through the program's own data layer, for the setup
        /// and cleanup rows that the forms do not create.
        /// </summary>
        static void Sql(string sql)
        {
            MainAction.PublicIUD(sql);
        }

        /// <summary>
        /// Returns the first column of the first row as a long, for count(*) queries. A query with
        /// no rows would throw on Rows[0].
        /// </summary>
        static long Count(string sql)
        {
            return Convert.ToInt64(MainAction.PublicSelect(sql).Rows[0][0]);
        }

        /// <summary>
        /// Clicks a toolbar button inside Ui.Run, so any confirmation or error box the click raises
        /// is answered with Ui.Answer and recorded instead of blocking the test.
        /// </summary>
        static void Click(object form, string button)
        {
            Ui.Run(() => Get<ToolStripButton>(form, button).PerformClick());
        }

        /// <summary>A warehouse, a unit, the final product 10 and the materials 11, 12 and 13 (13 stands in for 11), with buy prices and purchase accounts.</summary>
        static void Data()
        {
            // Each call gets a new database file, so rows and running codes never carry over from
            // one test to the next.
            TestDatabase.Start();
            // Ui's members are static and shared by every test. Resetting them here keeps an
            // answer, dialog handler or recorded message left by an earlier test from affecting
            // this one.
            Ui.Answer = DialogResult.OK;
            Ui.OnDialog = null;
            Ui.Shown.Clear();
            Sql("insert into depo (pk, code, name, fpCode) values (1, 1, 'انبار مواد', 1)");
            Sql("insert or replace into productsUnits (pk, name, fpCode) values (1, 'کیلو', 1)");
            Sql("insert or replace into productsScale (pk, name, littleUnit, littleScale, thirdUnit, thirdScale, fpCode) values (1, 'کیلو', 1, 1, 1, 1, 1)");
            // All four products use warehouse 1 and scale 1. The buy prices of 100 for 11 and 5
            // for 12 are the rates behind the voucher total checked after an order is saved.
            Sql("insert into products (pk, code, name, serialNo, type, scale, defualtDepo, buyPrice, fpCode) values (10, 10, 'میز', '', 1, 1, 1, 0, 1), (11, 11, 'چوب', '', 1, 1, 1, 100, 1), (12, 12, 'پیچ', '', 1, 1, 1, 5, 1), (13, 13, 'تخته', '', 1, 1, 1, 80, 1)");
            // Each product gets one row of purchase account codes for fpCode 1.
            Sql("insert into shCoding (productPK, fpCode, kharidKol, kharidMoeen) values (10, 1, 300, 301), (11, 1, 310, 311), (12, 1, 320, 321), (13, 1, 330, 331)");
        }

        /// <summary>Types a product code (or amount) into a grid cell as the user would, ending the edit.</summary>
        static void Cell(TolidFormule f, string grid, string column, int row, object value)
        {
            DataGridView g = Get<DataGridView>(f, grid);
            // Adds rows until the requested index exists, so a test can write to row 2 of a grid
            // that holds only two rows.
            while (g.Rows.Count <= row)
                g.Rows.Add();
            // The edited cell is made current, as it is when a user types into it, before its
            // value changes.
            g.CurrentCell = g[column, row];
            g[column, row].Value = value;
            // The grid's CellEndEdit handler is found by the grid's name and invoked with the
            // column index and row. This is where a typed code is looked up, and under Ui.Run an
            // unknown code's message is closed and recorded.
            Ui.Run(() => Call(f, grid + "_CellEndEdit", g, new DataGridViewCellEventArgs(g.Columns[column].Index, row)));
        }

        /// <summary>Formula 1 for product 10: 10 units take 4 of 11 (substitutes 13 then 12) and 20 of 12.</summary>
        static TolidFormule NewFormule(string title)
        {
            TolidFormule f = new TolidFormule();
            // The form is shown inside Ui.Run, so any message its load raises does not block.
            Ui.Run(() => f.Show());
            Get<TextBox>(f, "textBox1").Text = title;
            // The product is passed through the box's Tag, not its Text. The saved header's
            // productPK comes out as 10 from this value.
            Get<TextBox>(f, "textBox2").Tag = "10";
            // This is the formula's batch size. The order tests scale its lines by the ordered
            // quantity over this 10.
            Get<TextBox>(f, "nTextBox1").Text = "10";
            Cell(f, "grid1", "code", 0, "11");
            Cell(f, "grid1", "quan", 0, "4");
            Get<DataGridView>(f, "grid1").CurrentCell = Get<DataGridView>(f, "grid1")["code", 0];
            // Substitutes are saved with a priority by their order in grid2: 13 gets priority 1
            // and 12 gets priority 2.
            Cell(f, "grid2", "code2", 0, "13");
            Cell(f, "grid2", "quan2", 0, "5");
            Cell(f, "grid2", "code2", 1, "12");
            Cell(f, "grid2", "quan2", 1, "40");
            Cell(f, "grid1", "code", 1, "12");
            Cell(f, "grid1", "quan", 1, "20");
            return f;
        }

        /// <summary>The formula of NewFormule, saved and opened again as the formula list opens it.</summary>
        static TolidFormule SavedFormule(string title)
        {
            TolidFormule f = NewFormule(title);
            Click(f, "toolStripButton8");
            // The formula list hands the chosen formula to the form through the static sanadPK1.
            // Each test has only one header, so row 0 is that formula.
            TolidFormule.sanadPK1 = Convert.ToInt64(MainAction.PublicSelect("select pk from TolidFormuleHeader").Rows[0][0]);
            // Activated loads the header, lines and substitutes of sanadPK1 back into the form, so
            // it runs only after the static is set.
            Call(f, "TolidFormule_Activated", f, EventArgs.Empty);
            return f;
        }

        [Fact]
        public void TolidFormuleSavesTheFormulaWithItsLinesAndSubstitutesByPriority()
        {
            Data();
            TolidFormule f = NewFormule("میز ساده");
            // toolStripButton8 is the save button in every test of both forms.
            Click(f, "toolStripButton8");
            DataTable h = MainAction.PublicSelect("select * from TolidFormuleHeader");
            Assert.Equal(1, h.Rows.Count);
            Assert.Equal("میز ساده", h.Rows[0]["name"]);
            Assert.Equal(10L, Convert.ToInt64(h.Rows[0]["productPK"]));
            Assert.Equal(1L, Convert.ToInt64(h.Rows[0]["depoPK"]));
            DataTable b = MainAction.PublicSelect("select * from TolidFormuleBody order by pk");
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(11L, Convert.ToInt64(b.Rows[0]["productPK"]));
            Assert.Equal(4.0, Convert.ToDouble(b.Rows[0]["quan"]));
            Assert.Equal("واحد3", b.Rows[0]["unitType"]);
            DataTable r = MainAction.PublicSelect("select * from TolidFormuleReplace order by priority");
            Assert.Equal(2, r.Rows.Count);
            Assert.Equal(13L, Convert.ToInt64(r.Rows[0]["productPK"]));
            Assert.Equal(1L, Convert.ToInt64(r.Rows[0]["priority"]));
            // Each substitute points at its line through the body row's pk. The two values are
            // compared as text, which holds whatever numeric type each column comes back as.
            Assert.Equal(b.Rows[0]["pk"].ToString(), r.Rows[0]["bodyPK"].ToString());
            // The new formula writes exactly one history row under the source tolidFormuleNew.
            Assert.Equal(1L, Count("select count(*) from usersHistory where source = 'tolidFormuleNew'"));
            // The form is back to a new formula with the next code.
            Assert.Equal("2", Get<TextBox>(f, "nTextBox5").Text);
            f.Close();
        }

        [Fact]
        public void TolidFormuleRefusesAnEmptyTitleAndAnUnknownProductCode()
        {
            Data();
            TolidFormule f = NewFormule(string.Empty);
            // A save with an empty title stops at the title check and shows its message.
            Click(f, "toolStripButton8");
            Assert.Contains("لطفا عنوان را وارد نمائید", Ui.Shown);
            // Row 2 gets the unknown code 999. The end-edit handler shows the not-found message,
            // and the row stays in the grid with the bad code.
            Cell(f, "grid1", "code", 2, "999");
            Assert.Contains("کالا یافت نشد", Ui.Shown);
            Get<TextBox>(f, "textBox1").Text = "میز";
            // With a title now given, the save fails on the remaining bad row with the general
            // invalid-data message, and no header is written.
            Click(f, "toolStripButton8");
            Assert.Contains("اطلاعات صحیح وارد نشده اند", Ui.Shown);
            Assert.Equal(0L, Count("select count(*) from TolidFormuleHeader"));
            f.Close();
        }

        [Fact]
        public void TolidFormuleLoadsFromTheListMovesASubstituteUpAndSavesTheEdit()
        {
            Data();
            TolidFormule f = NewFormule("میز ساده");
            Click(f, "toolStripButton8");
            // toolStripButton10 opens the formula list as a modal dialog. OnDialog presses its
            // buttonX1 to take the selected formula, the only one here, and is cleared right after
            // so later dialogs are cancelled as usual.
            Ui.OnDialog = d => Get<Button>(d, "buttonX1").PerformClick();
            Click(f, "toolStripButton10");
            Ui.OnDialog = null;
            DataGridView grid2 = Get<DataGridView>(f, "grid2");
            // grid2 shows the substitutes of the current line, 11, in priority order.
            Assert.Equal("13", grid2["code2", 0].Value.ToString());
            grid2.CurrentCell = grid2["code2", 1];
            // With 12 (priority 2) current, toolStripButton5 moves it up one place.
            Click(f, "toolStripButton5");
            Get<TextBox>(f, "textBox1").Text = "میز تغییر یافته";
            Click(f, "toolStripButton8");
            Assert.Equal("میز تغییر یافته", MainAction.PublicSelect("select name from TolidFormuleHeader").Rows[0][0]);
            DataTable r = MainAction.PublicSelect("select productPK from TolidFormuleReplace order by priority");
            Assert.Equal(12L, Convert.ToInt64(r.Rows[0][0]));
            Assert.Equal(13L, Convert.ToInt64(r.Rows[1][0]));
            // There are still two rows, so the edit rewrites the priorities without duplicating
            // the substitutes.
            Assert.Equal(2L, Count("select count(*) from TolidFormuleReplace"));
            f.Close();
        }

        /// <summary>A line removed from a loaded formula stays in the database while the save is refused for an unknown product code.</summary>
        [Fact]
        public void TolidFormuleKeepsARemovedLineWhenTheSaveIsRefused()
        {
            Data();
            TolidFormule f = SavedFormule("میز ساده");
            DataGridView grid1 = Get<DataGridView>(f, "grid1");
            Ui.Run(() =>
            {
                // The deleting handler runs before RemoveAt, in the order the grid raises them
                // when a user deletes a row.
                Call(f, "grid1_UserDeletingRow", grid1, new DataGridViewRowCancelEventArgs(grid1.Rows[0]));
                grid1.Rows.RemoveAt(0);
            });
            Cell(f, "grid1", "code", 1, "999");
            Click(f, "toolStripButton8");
            Assert.Contains("اطلاعات صحیح وارد نشده اند", Ui.Shown);
            Assert.Equal(2L, Count("select count(*) from TolidFormuleBody"));
            Assert.Equal(2L, Count("select count(*) from TolidFormuleReplace"));
            // Once the code is corrected, the save removes the line and its substitutes.
            Cell(f, "grid1", "code", 1, "13");
            Cell(f, "grid1", "quan", 1, "3");
            Click(f, "toolStripButton8");
            Assert.Equal(0L, Count("select count(*) from TolidFormuleBody where productPK = 11"));
            Assert.Equal(0L, Count("select count(*) from TolidFormuleReplace"));
            f.Close();
        }

        [Fact]
        public void TolidFormuleDeleteIsRefusedWhileAnOrderUsesIt()
        {
            Data();
            TolidFormule f = SavedFormule("میز ساده");
            // An order header refers to the formula through formulePK.
            Sql("insert into TolidDastoorHeader (pk, code, formulePK, productPK, quantity, fpCode) values (50, 1, " + TolidFormule.sanadPK1 + ", 10, 1, 1)");
            // Yes is the answer given to the delete confirmation box.
            Ui.Answer = DialogResult.Yes;
            // toolStripButton3 deletes. Here it shows the refusal message, and the header stays.
            Click(f, "toolStripButton3");
            Assert.Contains("از این فرمول در دستور تولید استفاده شده و بنابراین قابل حذف نیست", Ui.Shown);
            Assert.Equal(1L, Count("select count(*) from TolidFormuleHeader"));
            Sql("delete from TolidDastoorHeader");
            // With no order left, the same delete removes the header together with its lines and
            // substitutes.
            Click(f, "toolStripButton3");
            Assert.Equal(0L, Count("select count(*) from TolidFormuleHeader"));
            Assert.Equal(0L, Count("select count(*) from TolidFormuleBody"));
            Assert.Equal(0L, Count("select count(*) from TolidFormuleReplace"));
            f.Close();
        }

        /// <summary>
        /// Saves the standard formula, then opens a new production order for product 10 with the
        /// given quantity and loads the formula into it. The order itself is not saved here.
        /// </summary>
        static TolidDastoor Order(string quantity)
        {
            TolidFormule formule = NewFormule("میز ساده");
            Click(formule, "toolStripButton8");
            formule.Close();
            TolidDastoor f = new TolidDastoor();
            Ui.Run(() => f.Show());
            // The product is handed to the form through static fields, all set before Activated is
            // invoked.
            TolidDastoor.productPK = "10";
            TolidDastoor.productCode = "10";
            TolidDastoor.productName = "میز";
            Call(f, "TolidDastoor_Activated", f, EventArgs.Empty);
            Get<TextBox>(f, "nTextBox1").Text = quantity;
            DataGridView grid2 = Get<DataGridView>(f, "grid2");
            grid2.CurrentCell = grid2["codef", 0];
            // Return on the first formula cell of grid2 fills the order from the formula. The
            // tests then find its materials in the order.
            Ui.Run(() => Call(f, "grid2_KeyDown", grid2, new KeyEventArgs(Keys.Return)));
            return f;
        }

        [Fact]
        public void TolidDastoorSavesTheOrderWithItsMaterialsAndVoucher64()
        {
            Data();
            Sql("insert into factorHeader (pk, code, factorType, date, fpCode) values (1, 1, 'avaledore', '1400/01/01', 1)");
            // An opening-period invoice puts 100 of 11 and 100 of 12 in warehouse 1, enough for
            // the 2 and 10 the order needs.
            Sql("insert into factorBody (headerCode, productPK, depoPK, quantity, fpCode) values (1, 11, 1, 100, 1), (1, 12, 1, 100, 1)");
            TolidDastoor f = Order("5");
            Click(f, "toolStripButton8");
            DataTable h = MainAction.PublicSelect("select * from TolidDastoorHeader");
            Assert.Equal(1, h.Rows.Count);
            Assert.Equal(5.0, Convert.ToDouble(h.Rows[0]["quantity"]));
            // 5 of 10 units: half the formula's 4 of 11 and 20 of 12.
            DataTable b = MainAction.PublicSelect("select productPK, quantity from TolidDastoorBody where accepted = 1 order by productPK");
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(2.0, Convert.ToDouble(b.Rows[0]["quantity"]));
            Assert.Equal(10.0, Convert.ToDouble(b.Rows[1]["quantity"]));
            // Sums the debits and credits of every voucher of type 64, which the save writes for
            // the order.
            DataTable sh = MainAction.PublicSelect("select sum(bedehkar) as bed, sum(bestankar) as bes from shBody inner join shHeader on shHeader.pk = shBody.headerPK where shHeader.type = 64");
            // 2 of 11 at its buy price of 100, plus 10 of 12 at 5, gives 250 on each side.
            Assert.Equal(2 * 100 + 10 * 5.0, Convert.ToDouble(sh.Rows[0]["bed"]));
            Assert.Equal(Convert.ToDouble(sh.Rows[0]["bed"]), Convert.ToDouble(sh.Rows[0]["bes"]));
            f.Close();
        }

        [Fact]
        public void TolidDastoorRefusesAnOrderWhoseMaterialsAreShort()
        {
            Data();
            // No stock was entered at all, so the materials check fails and nothing is stored.
            TolidDastoor f = Order("5");
            Click(f, "toolStripButton8");
            Assert.Contains("یک یا چند ماده اولیه موجودی ندارند", Ui.Shown);
            Assert.Equal(0L, Count("select count(*) from TolidDastoorHeader"));
            f.Close();
        }

        /// <summary>12 is the formula's last line and has no substitutes: short of it, the order is refused all the same.</summary>
        [Fact]
        public void TolidDastoorRefusesAnOrderShortOfAMaterialWithoutSubstitutes()
        {
            Data();
            Sql("insert into factorHeader (pk, code, factorType, date, fpCode) values (1, 1, 'avaledore', '1400/01/01', 1)");
            // Only 11 is stocked, and 12 has none.
            Sql("insert into factorBody (headerCode, productPK, depoPK, quantity, fpCode) values (1, 11, 1, 100, 1)");
            TolidDastoor f = Order("5");
            Click(f, "toolStripButton8");
            Assert.Contains("یک یا چند ماده اولیه موجودی ندارند", Ui.Shown);
            Assert.Equal(0L, Count("select count(*) from TolidDastoorHeader"));
            f.Close();
        }

        /// <summary>A formula of one line, whose material lies in another warehouse: that warehouse is in the order's shenavar with the product's.</summary>
        [Fact]
        public void TolidDastoorTagsTheWarehouseOfASingleMaterialFormula()
        {
            Data();
            Sql("insert into depo (pk, code, name, fpCode) values (2, 2, 'انبار پیچ', 1)");
            // Material 12 is moved to warehouse 2 and stocked there, while product 10 stays on
            // warehouse 1.
            Sql("update products set defualtDepo = 2 where pk = 12");
            Sql("insert into factorHeader (pk, code, factorType, date, fpCode) values (1, 1, 'avaledore', '1400/01/01', 1)");
            Sql("insert into factorBody (headerCode, productPK, depoPK, quantity, fpCode) values (1, 12, 2, 100, 1)");
            TolidFormule formule = new TolidFormule();
            Ui.Run(() => formule.Show());
            Get<TextBox>(formule, "textBox1").Text = "میز پیچی";
            Get<TextBox>(formule, "textBox2").Tag = "10";
            Get<TextBox>(formule, "nTextBox1").Text = "10";
            Cell(formule, "grid1", "code", 0, "12");
            Cell(formule, "grid1", "quan", 0, "20");
            Click(formule, "toolStripButton8");
            formule.Close();
            TolidDastoor f = new TolidDastoor();
            Ui.Run(() => f.Show());
            TolidDastoor.productPK = "10";
            TolidDastoor.productCode = "10";
            TolidDastoor.productName = "میز";
            Call(f, "TolidDastoor_Activated", f, EventArgs.Empty);
            Get<TextBox>(f, "nTextBox1").Text = "5";
            DataGridView grid2 = Get<DataGridView>(f, "grid2");
            grid2.CurrentCell = grid2["codef", 0];
            Ui.Run(() => Call(f, "grid2_KeyDown", grid2, new KeyEventArgs(Keys.Return)));
            Click(f, "toolStripButton8");
            string shenavar = MainAction.PublicSelect("select shenavar from TolidDastoorHeader").Rows[0][0].ToString();
            // shenavar is a comma-separated list, and each warehouse must appear in it as an item
            // of its own.
            Assert.Contains("factorvazn:1", shenavar.Split(','));
            Assert.Contains("factorvazn:2", shenavar.Split(','));
            f.Close();
        }

        /// <summary>The formula makes 10 units: the cost of 5 is that of the materials they take, shown alike when the order is reopened.</summary>
        [Fact]
        public void TolidDastoorCostsTheOrderedUnitsOfABatchFormula()
        {
            Data();
            Sql("insert into contacts (pk, code, haName, haFamily, hoName, type, fpCode) values (1, 1, 'رضا', '', '', 'customer', 1)");
            Sql("insert into factorHeader (pk, code, customerPK, factorType, date, time, active, fpCode) values (1, 1, 1, 'kharid', '1400/01/01', '10:00:00', 1, 1)");
            // A purchase invoice buys 100 of 11 at 100 and 100 of 12 at 5. The order's cost comes
            // out at these unit prices.
            Sql("insert into factorBody (headerCode, productPK, depoPK, depo2PK, recordType, quantity, uniqPrice, totalPrice1, totalPrice2, totalPrice3, fpCode) values (1, 11, 1, 0, 'factor', 100, 100, 10000, 10000, 10000, 1), (1, 12, 1, 0, 'factor', 100, 5, 500, 500, 500, 1)");
            Sql("update products set minForooshPriceArz = 0");
            TolidDastoor f = Order("5");
            // 10 units take 4 of 11 at 100 and 20 of 12 at 5: 50 a unit, 250 for 5.
            Assert.Equal(50.0, Convert.ToDouble(Get<Label>(f, "label7").Tag));
            Assert.Equal(250.0, Convert.ToDouble(Get<Label>(f, "label8").Tag));
            Click(f, "toolStripButton8");
            f.Close();
            TolidDastoor g = new TolidDastoor();
            Ui.Run(() => g.Show());
            // The saved order is reopened into a new form through the static sanadPK, which is set
            // before Activated runs.
            TolidDastoor.sanadPK = Convert.ToInt64(MainAction.PublicSelect("select pk from TolidDastoorHeader").Rows[0][0]);
            Ui.Run(() => Call(g, "TolidDastoor_Activated", g, EventArgs.Empty));
            Assert.Equal(50.0, Convert.ToDouble(Get<Label>(g, "label7").Tag));
            Assert.Equal(250.0, Convert.ToDouble(Get<Label>(g, "label8").Tag));
            g.Close();
        }

        [Fact]
        public void TolidDastoorStopsAtFiveOrdersWithoutALock()
        {
            Data();
            Sql("insert into factorHeader (pk, code, factorType, date, fpCode) values (1, 1, 'avaledore', '1400/01/01', 1)");
            Sql("insert into factorBody (headerCode, productPK, depoPK, quantity, fpCode) values (1, 11, 1, 100, 1), (1, 12, 1, 100, 1)");
            // Five headers already exist. The sixth save is refused with a message starting
            // ExamVersion, and the count stays at five.
            Sql("insert into TolidDastoorHeader (code, productPK, quantity, fpCode) values (101, 10, 1, 1), (102, 10, 1, 1), (103, 10, 1, 1), (104, 10, 1, 1), (105, 10, 1, 1)");
            TolidDastoor f = Order("5");
            Click(f, "toolStripButton8");
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            Assert.Equal(5L, Count("select count(*) from TolidDastoorHeader"));
            f.Close();
        }
    
        [Fact]
        public void TolidDastoorReopensASavedOrderWithoutAnError()
        {
            Data();
            Sql("insert into factorHeader (pk, code, factorType, date, fpCode) values (1, 1, 'avaledore', '1400/01/01', 1)");
            Sql("insert into factorBody (headerCode, productPK, depoPK, quantity, fpCode) values (1, 11, 1, 100, 1), (1, 12, 1, 100, 1)");
            TolidDastoor f = Order("5");
            Click(f, "toolStripButton8");
            f.Close();
            // Messages from building and saving the order are cleared, so only the ones raised
            // while reopening it count.
            Ui.Shown.Clear();
            TolidDastoor g = new TolidDastoor();
            Ui.Run(() => g.Show());
            TolidDastoor.sanadPK = Convert.ToInt64(MainAction.PublicSelect("select pk from TolidDastoorHeader").Rows[0][0]);
            Ui.Run(() => Call(g, "TolidDastoor_Activated", g, EventArgs.Empty));
            Assert.Empty(Ui.Shown);
            // The reopened form shows the stored quantity, 5.
            Assert.Equal("5", Get<TextBox>(g, "nTextBox1").Text);
            g.Close();
        }
}
}
