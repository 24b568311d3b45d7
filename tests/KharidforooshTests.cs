/*
 * Exercises the invoice, ResidHavaleh, AnbarToAnbar and ChangeFactorDateTime forms end to end
 * against the database that TestDatabase.Start prepares, checking both what the forms show and the
 * rows they write. Each test calls Data first to seed a customer, two depos, a unit, a scale and
 * products 101 and 102. It then opens a form, reaches its private controls and handlers by name
 * through Get and Call, and drives it with Enter, Click, NewInvoice or ResidLine. Dialogs are
 * answered by handlers assigned to Ui.OnDialog, Accept by default. Results are read back with
 * MainAction.PublicSelect or Count and compared with totals worked from the entered lines.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Kharidforoosh;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit creates a new instance for every test and calls Dispose after it, but the statics the
    /// tests assign (Ui.OnDialog, Ui.Answer, MainFormFactor.customerPK, ResidHavaleh.openPK) are
    /// not tied to the instance. Only the Ui pair is reset in Dispose.
    /// </summary>
    public class KharidforooshTests : IDisposable
    {
        /// <summary>The dialog answers a test sets stay with it.</summary>
        public void Dispose()
        {
            // Data assigns Yes and Accept; these are put back to null and OK after the test,
            // including a test that swapped in its own handler.
            Ui.OnDialog = null;
            Ui.Answer = DialogResult.OK;
        }

        /// <summary>
        /// Looks a field up by name on the object's runtime type, public or not, instance or
        /// static, and casts its value to T. GetField does not return private fields declared on a
        /// base class, so a misspelt or inherited private name gives null and a
        /// NullReferenceException, and a wrong T gives an InvalidCastException.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(form);
        }

        /// <summary>
        /// Invokes a non-public instance method by name on the form's runtime type. A public method
        /// is not found by these flags, and an exception inside the handler reaches the test
        /// wrapped in a TargetInvocationException.
        /// </summary>
        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Returns the first column of the first row as a long, so it serves both for counts and
        /// sums and for fetching a single pk or code. An empty result throws on Rows[0], and a NULL
        /// such as a sum over no rows cannot be converted and throws.
        /// </summary>
        static long Count(string sql)
        {
            return Convert.ToInt64(MainAction.PublicSelect(sql).Rows[0][0]);
        }

        /// <summary>A customer, two depos and two products (codes 101, 102) with a unit.</summary>
        internal static void Data()
        {
            // The database is started before any insert; every row below is written with the
            // current fiscal period code.
            TestDatabase.Start();
            long fp = PublicVars.fpCode;
            // The customer's accounts are kol 1, moeen 1, tafsili1 1; CostTakenBackCountsNoMore
            // sums the voucher rows on exactly these.
            MainAction.PublicIUD("insert into contacts (code, HAName, HAFamily, type, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (1, 'علی', 'رضایی', 'customer', 1, 1, 1, 0, 0, 0, " + fp + ")");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار مرکزی', " + fp + "), (2, 'انبار دوم', " + fp + ")");
            MainAction.PublicIUD("insert into productsUnits (name, fpCode) values ('عدد', " + fp + ")");
            MainAction.PublicIUD("insert into productsScale (bigUnit, littleUnit, bigScale, littleScale, fpCode) values (1, 1, 1, 1, " + fp + ")");
            // Products 101 and 102 get names built from their code, which the picker tests compare
            // with the cell values.
            for (int code = 101; code <= 102; code++)
                MainAction.PublicIUD("insert into products (code, name, type, scale, defualtDepo, canSaveZeroPrice, buyPrice, price, avaleDoreQuantity, avaleDoreUniqPrice, fpCode) values (" + code + ", 'کالا " + code + "', 1, 1, 1, 1, 0, 0, 0, 0, " + fp + ")");
            // Assigned after the seed rows are in, so dialogs opened from here on are answered
            // with Yes and handled by Accept until a test replaces them.
            Ui.Answer = DialogResult.Yes;
            Ui.OnDialog = Accept;
        }

        /// <summary>Each picker a step opens takes its current (first) row; the password dialog gets the admin's (empty) password.</summary>
        internal static void Accept(Form dialog)
        {
            // Only PickerForm and GetPassword are handled: both have a private buttonX1 read
            // through their own type.
            FieldInfo ok = dialog is PickerForm ? typeof(PickerForm).GetField("buttonX1", BindingFlags.NonPublic | BindingFlags.Instance)
                : dialog is GetPassword ? typeof(GetPassword).GetField("buttonX1", BindingFlags.NonPublic | BindingFlags.Instance) : null;
            // Any other dialog gets ok as null and is left alone. PerformClick is found on the
            // control's runtime type and invoked by reflection.
            if (ok != null)
                ((Control)ok.GetValue(dialog)).GetType().GetMethod("PerformClick").Invoke(ok.GetValue(dialog), null);
        }

        /// <summary>Types a value into a cell of the grid and leaves it, as the user does; the window is activated again when a picker it opened closes.</summary>
        static void Enter(Form form, string column, int row, object value)
        {
            DataGridView grid = Get<DataGridView>(form, "grid1");
            // The grid's trailing new row holds no real line. Adding a row puts a real row at that
            // index, so on an empty grid row 0 becomes a line and the new row moves to 1.
            if (grid.Rows[row].IsNewRow)
                grid.Rows.Add();
            // The cell is made current before the value is set and before its validated handler is
            // invoked, so the handler runs with this cell current.
            grid.CurrentCell = grid[column, row];
            grid[column, row].Value = value;
            // The event args carry the column's index looked up by name, and the row, as the grid
            // would pass them.
            Ui.Run(() => Call(form, "grid1_CellValidated", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row)));
            // MainForm_Activated is called by name, so Enter only works on a form that has that
            // non-public method, as MainFormFactor does.
            Call(form, "MainForm_Activated", form, EventArgs.Empty);
        }

        /// <summary>An invoice of the type for the customer, lines of (product code, quantity, price), in the fiscal period.</summary>
        internal static MainFormFactor NewInvoice(string type, params int[] lines)
        {
            MainFormFactor f = new MainFormFactor(type, "");
            Ui.Run(() => f.Show());
            // The customer is the contact with code 1 from Data; its pk goes into the static
            // customerPK before MainForm_Activated is called.
            MainFormFactor.customerPK = Convert.ToInt64(MainAction.PublicSelect("select pk from contacts where code = 1").Rows[0]["pk"]);
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            // Every invoice built here carries the same date.
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            // lines is read in threes, so (101, 2, 1000, 102, 1, 500) gives row 0 as product 101,
            // quantity 2, price 1000, and row 1 as product 102, quantity 1, price 500. A length
            // that is not a multiple of three throws on lines[i + 1] or lines[i + 2].
            for (int i = 0; i < lines.Length; i += 3)
            {
                Enter(f, "product", i / 3, lines[i].ToString());
                // Each line is put in depo 1, the first depo from Data.
                Enter(f, "depo", i / 3, "1");
                Enter(f, "littleUnitQuantity", i / 3, lines[i + 1].ToString());
                Enter(f, "uniqPrice", i / 3, lines[i + 2].ToString());
            }
            return f;
        }

        internal static void Click(Form form, string button)
        {
            // Ui.Shown is cleared first, so a later assertion on it only sees what was added
            // during this click.
            Ui.Shown.Clear();
            // The item is found by its field name, such as toolStripButton2, which the tests click
            // before reading the saved rows.
            Ui.Run(() => Get<ToolStripItem>(form, button).PerformClick());
        }

        /// <summary>An unknown code typed in the product cell opens the picker; its choice replaces what was typed.</summary>
        [Fact]
        public void InvoiceToolbarItemsAreNotDrawnOverEachOther()
        {
            Data();
            MainFormFactor f = new MainFormFactor("foroosh", "");
            Ui.Run(() => f.Show());
            // Only items laid out on the strip itself, available and with a width, are compared;
            // overflow items and hidden ones are left out.
            ToolStripItem[] items = Get<ToolStrip>(f, "toolStrip1").Items.Cast<ToolStripItem>()
                .Where(i => i.Placement == ToolStripItemPlacement.Main && i.Available && i.Width > 0).ToArray();
            foreach (ToolStripItem item in items)
                Assert.DoesNotContain(items, other => other != item && other.Bounds.IntersectsWith(item.Bounds));
            f.Close();
        }

        [Fact]
        public void ProductPickedInThePickerFillsTheLine()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // The grid's Enter handler is run before editing, as when the user moves into the
            // grid.
            Call(f, "grid1_Enter", grid, EventArgs.Empty);
            grid.CurrentCell = grid["product", 0];
            // The code 999 is typed into the editing control and marked dirty, so leaving the cell
            // commits text that matches neither product.
            grid.BeginEdit(true);
            grid.EditingControl.Text = "999";
            grid.NotifyCurrentCellDirty(true);
            // Moving to the depo cell ends the edit; the picker that opens is answered by Accept,
            // which takes its first row.
            Ui.Run(() => grid.CurrentCell = grid["depo", 0]);
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            // The name Data gave product 101 shows that the picker's choice replaced the typed
            // 999.
            Assert.Equal("کالا 101", grid["product", 0].Value);
            f.Close();
        }

        [Fact]
        public void SalesInvoiceIsSavedWithItsLinesVoucherAndSettlement()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            Form settlement = null, receipt = null;
            // Captures the settlement and receipt forms as they open, so the test can act on them
            // after the save.
            Ui.OnDialog = d =>
            {
                if (d is BedehkarList)
                    settlement = d;
                if (d is Khazaneh.Daryaft)
                    receipt = d;
            };
            Click(f, "toolStripButton2");
            // The settlement's receipt button opens a receipt linked to a sales invoice (not a loan), whose Activated takes the invoice's party.
            Ui.Run(() => typeof(BedehkarList).GetMethod("Settle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settlement, null));
            Assert.Equal(0, Get<ComboBox>(receipt, "comboBox4").SelectedIndex);
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'foroosh'");
            Assert.Equal(1, h.Rows.Count);
            // Lines are read in radif order, so row 0 is the first line entered, product 101 with
            // quantity 2.
            DataTable b = MainAction.PublicSelect("select * from factorBody where headerCode = " + h.Rows[0]["pk"] + " order by radif");
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(2.0, Convert.ToDouble(b.Rows[0]["quantity"]));
            // The debit on voucher type 4 is the sum of the lines: 2 × 1000 + 1 × 500 = 2500.
            Assert.Equal(2500.0, Convert.ToDouble(MainAction.PublicSelect("select sum(bedehkar) from shBody where type = 4 and sourcePK = " + h.Rows[0]["pk"]).Rows[0][0]));
            Assert.Contains(Ui.Shown, s => s.StartsWith("BedehkarList"));
            f.Close();
        }

        /// <summary>A cost typed after the lines, as the last step before the save, is priced and posted with the invoice.</summary>
        [Fact]
        public void CostTypedLastIsSavedAndPosted()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            // Index 1 of comboBox5 with 50 in nTextBox4 is the cost that is expected back as
            // hazinehPrice 50 and as 50 credited on voucher type 49.
            Get<ComboBox>(f, "comboBox5").SelectedIndex = 1;
            Get<TextBox>(f, "nTextBox4").Text = "50";
            Click(f, "toolStripButton2");
            Assert.Equal(50.0, Convert.ToDouble(MainAction.PublicSelect("select hazinehPrice from factorHeader where factorType = 'foroosh'").Rows[0][0]));
            Assert.Equal(50, Count("select sum(bestankar) from shBody where type = 49"));
            f.Close();
        }

        [Fact]
        public void PurchaseSettlementPaysTheInvoiceAsAPurchase()
        {
            Data();
            // A bank1 row is inserted for the payment dialog to work with; it is the only row in
            // that table.
            MainAction.PublicIUD("insert into bank1 (name, priority, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values ('bank', 1, 1, 0, 0, 0, 0, 0, 0)");
            MainFormFactor f = NewInvoice("kharid", 101, 2, 1000);
            Form settlement = null;
            // The first handler only keeps the BestankarList that opens during the save.
            Ui.OnDialog = d => { if (d is BestankarList) settlement = d; };
            Click(f, "toolStripButton2");
            bool paid = false;
            // paid lets the handler act on the first Pardakht only; clicking its buttonX1 inside
            // the handler can open further dialogs, which then pass through.
            Ui.OnDialog = d =>
            {
                if (!(d is Khazaneh.Pardakht) || paid)
                    return;
                paid = true;
                // Pardakht_Activated is run before the fields are filled, so what it sets does not
                // overwrite the amount, index and date chosen here.
                d.GetType().GetMethod("Pardakht_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { d, EventArgs.Empty });
                // 2000 is the invoice total, 2 × 1000.
                Get<TextBox>(d, "nTextBox1").Text = "2000";
                Get<ComboBox>(d, "comboBox4").SelectedIndex = 0;
                Get<WindowsFormsControlLibrary1.Calendar>(d, "calendar1").SetDate("1403/06/15");
                Ui.Run(() => Get<Button>(d, "buttonX1").PerformClick());
            };
            Ui.Run(() => typeof(BestankarList).GetMethod("Settle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settlement, null));
            DataTable p = MainAction.PublicSelect("select relatedFactorSource, relatedFactorPK from pardakht");
            // On failure the message lists what was gathered in Ui.Shown, to show why no payment
            // row was written.
            Assert.True(p.Rows.Count == 1, string.Join(" | ", Ui.Shown));
            Assert.Equal("kharid", p.Rows[0]["relatedFactorSource"]);
            // The payment must point at the only kharid header, whose pk Count fetches.
            Assert.Equal(Count("select pk from factorHeader where factorType = 'kharid'"), Convert.ToInt64(p.Rows[0]["relatedFactorPK"]));
            f.Close();
        }

        [Fact]
        public void InvoiceWithoutCustomerIsRefused()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 1, 1000);
            // Clearing the Tag of the customer box (a TextBox field named comboBox1) leaves the
            // invoice without a customer after NewInvoice set one.
            Get<TextBox>(f, "comboBox1").Tag = null;
            Click(f, "toolStripButton2");
            Assert.Contains("مشتری انتخاب نشده است", Ui.Shown);
            // The refusal leaves factorHeader empty.
            Assert.Equal(0, Count("select count(*) from factorHeader"));
            f.Close();
        }

        [Fact]
        public void InvoiceNumberUsedAlreadyIsRefused()
        {
            Data();
            // The first invoice is saved so that its number is taken; the second is then given
            // number 1 by hand, which the test expects to be the one already used.
            MainFormFactor f = NewInvoice("kharid", 101, 5, 800);
            Click(f, "toolStripButton2");
            f.Close();
            f = NewInvoice("kharid", 102, 1, 800);
            Get<NumericTextBox.NTextBox>(f, "nTextBox1").Text = "1";
            Click(f, "toolStripButton2");
            Assert.Contains(Ui.Shown, s => s.Contains("این کد قبلا استفاده شده"));
            // Only the first kharid header is in the table after the refused save.
            Assert.Equal(1, Count("select count(*) from factorHeader where factorType = 'kharid'"));
            f.Close();
        }

        [Fact]
        public void TrialVersionStopsAtTheHundredthInvoiceOfAType()
        {
            Data();
            // Codes 1 to 100 of type bforoosh are inserted directly, so the invoice built next
            // would be the 101st of that type.
            for (int i = 1; i <= 100; i++)
                MainAction.PublicIUD("insert into factorHeader (code, factorType, customerPK, date, fpCode) values (" + i + ", 'bforoosh', 1, '1403/01/01', " + PublicVars.fpCode + ")");
            MainFormFactor f = NewInvoice("bforoosh", 101, 1, 1000);
            Click(f, "toolStripButton2");
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            // The count stays at 100: the 101st was not written.
            Assert.Equal(100, Count("select count(*) from factorHeader where factorType = 'bforoosh'"));
            f.Close();
        }

        [Fact]
        public void SavedInvoiceOpensEditsAndDeletesBehindThePassword()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            Click(f, "toolStripButton2");
            f.Close();
            long pk = Count("select pk from factorHeader where factorType = 'foroosh'");

            // Opening by pk loads the saved invoice into the form instead of starting a new one.
            f = new MainFormFactor(pk, "foroosh");
            Ui.Run(() => f.Show());
            // Two saved lines plus the grid's trailing new row make three rows.
            Assert.Equal(3, Get<DataGridView>(f, "grid1").Rows.Count);
            // Quantity of the first line is changed from 2 to 3 and saved over the same pk.
            Enter(f, "littleUnitQuantity", 0, "3");
            Click(f, "toolStripButton2");
            Assert.Equal(3.0, Convert.ToDouble(MainAction.PublicSelect("select quantity from factorBody where headerCode = " + pk + " order by radif").Rows[0][0]));

            // comboBox2 index 0 is set before each of the toolbar clicks that follow; the copy and
            // print tests do the same.
            Ui.Run(() => Get<ComboBox>(f, "comboBox2").SelectedIndex = 0);
            // With no dialog handler the password dialog is not accepted, so the first
            // toolStripButton3 click leaves the header in place.
            Ui.OnDialog = null;
            Click(f, "toolStripButton3");
            Assert.Equal(1, Count("select count(*) from factorHeader where pk = " + pk));
            // With Accept back, the password dialog is confirmed and the second click removes the
            // header and its type 4 voucher rows.
            Ui.OnDialog = Accept;
            Click(f, "toolStripButton3");
            Assert.Equal(0, Count("select count(*) from factorHeader where pk = " + pk));
            Assert.Equal(0, Count("select count(*) from shBody where type = 4 and sourcePK = " + pk));
            f.Close();
        }

        [Fact]
        public void InvoiceIsCopiedAsAPurchase()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            Click(f, "toolStripButton2");
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            // ConvertToKharidBtn makes a kharid copy of the saved foroosh invoice, with its one
            // line.
            Click(f, "ConvertToKharidBtn");
            DataTable h = MainAction.PublicSelect("select pk from factorHeader where factorType = 'kharid'");
            Assert.Equal(1, h.Rows.Count);
            Assert.Equal(1, Count("select count(*) from factorBody where headerCode = " + h.Rows[0]["pk"]));
            // The copy gets the voucher that saving a purchase posts.
            Assert.Equal(2000, Count("select sum(bestankar) from shBody where type = 5 and sourcePK = " + h.Rows[0]["pk"]));
            f.Close();
        }

        [Fact]
        public void SimpleA4LandscapeItemPrintsThatLayoutAndKeepsItAsTheDefault()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            Click(f, "toolStripButton2");
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            // The print item Simplea4LandscapePrint2 is clicked, while the item expected to be
            // checked afterwards is the separate field Simplea4Landscape2.
            Click(f, "Simplea4LandscapePrint2");
            Form preview = null;
            // The preview is found by the end of its window text; if several match, the last one
            // in OpenForms is kept.
            foreach (Form o in Application.OpenForms)
                if (o.Text.EndsWith("simplea4Landscape2.mrt"))
                    preview = o;
            Assert.NotNull(preview);
            preview.Close();
            // The chosen layout is written as printType in settingKharidForoosh.
            Assert.Equal("simplea4Landscape2", MainAction.PublicSelect("select printType from settingKharidForoosh").Rows[0][0]);
            Assert.True(Get<ToolStripMenuItem>(f, "Simplea4Landscape2").Checked);
            f.Close();
        }

        [Fact]
        public void DebtorMenuShowsThePartysBalance()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            Click(f, "toolStripButton2");
            // customerPK is set to 1 and MainForm_Activated called, in the same order NewInvoice
            // uses, before the debtor menu item is clicked.
            MainFormFactor.customerPK = 1;
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            Click(f, "وضعیتبدهکارییابستانکاریشخصToolStripMenuItem");
            Assert.Contains(Ui.Shown, s => s.Contains("بدهکار"));
            f.Close();
        }

        /// <summary>Fills line <paramref name="row"/> of a resid from the product and warehouse pickers (F5) with the given quantity.</summary>
        static void ResidLine(ResidHavaleh f, int row, string quantity)
        {
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // F5 on the product cell and then on the depo cell opens a picker each time; with
            // Accept set, each takes its first row.
            grid.CurrentCell = grid["product", row];
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            grid.CurrentCell = grid["depo", row];
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            // ResidHavaleh_Activated is called after both pickers so their choices reach the line.
            Call(f, "ResidHavaleh_Activated", f, EventArgs.Empty);
            // The quantity is set straight into the cell, with no validated handler run.
            grid["quan", row].Value = quantity;
        }

        [Fact]
        public void ResidIsSavedWithItsStockVoucherAndDeleted()
        {
            Data();
            ResidHavaleh f = new ResidHavaleh("resid");
            Ui.Run(() => f.Show());
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            ResidLine(f, 0, "4");

            // Ui.Answer is No during the save and Yes during the delete.
            Ui.Answer = DialogResult.No;
            Click(f, "toolStripButton2");
            DataTable h = MainAction.PublicSelect("select pk from factorHeader where factorType = 'resid'");
            Assert.Equal(1, h.Rows.Count);
            long pk = Convert.ToInt64(h.Rows[0]["pk"]);
            Assert.Equal(4.0, Convert.ToDouble(MainAction.PublicSelect("select quantity from factorBody where headerCode = " + pk).Rows[0][0]));

            // openPK is static; setting it and calling ResidHavaleh_Activated loads the saved
            // resid into the same window.
            ResidHavaleh.openPK = pk;
            Call(f, "ResidHavaleh_Activated", f, EventArgs.Empty);
            Assert.Equal("4", Convert.ToString(grid["quan", 0].Value));
            Ui.Answer = DialogResult.Yes;
            Click(f, "toolStripButton3");
            Assert.Equal(0, Count("select count(*) from factorHeader where factorType = 'resid'"));
            // Deleting the resid removes its voucher rows of type 65 as well.
            Assert.Equal(0, Count("select count(*) from shBody where type = 65 and sourcePK = " + pk));
            f.Close();
        }

        [Fact]
        public void HavalehLineWithoutQuantityIsRefused()
        {
            Data();
            ResidHavaleh f = new ResidHavaleh("havaleh");
            Ui.Run(() => f.Show());
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Only the product is picked, so the line has no depo and no quantity when the save is
            // clicked.
            grid.CurrentCell = grid["product", 0];
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            Click(f, "toolStripButton2");
            // The save stops with a message about the line's depo and writes no header.
            Assert.Contains(Ui.Shown, s => s.StartsWith("انبار در خط شماره"));
            Assert.Equal(0, Count("select count(*) from factorHeader"));
            f.Close();
        }

        /// <summary>A transfer is saved under one number; opened again, a changed product and date reach its saved line.</summary>
        [Fact]
        public void TransferBetweenDeposIsSavedUnderOneNumber()
        {
            Data();
            // A kharid of 5 units of product 101 at 1000 is saved first, so depo 1 holds the
            // product and its price is 1000.
            MainFormFactor k = NewInvoice("kharid", 101, 5, 1000);
            Click(k, "toolStripButton2");
            k.Close();
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/07/01");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.Rows.Add();
            // Each cell pairs a Tag holding a code with a displayed Value, and the PK columns hold
            // the pks, as set directly here in place of the pickers.
            grid["depoSource", 0].Tag = "1";
            grid["depoSource", 0].Value = "1 انبار مرکزی";
            grid["depoDestination", 0].Value = "2 انبار دوم";
            grid["Product", 0].Value = "کالا 101";
            grid["depoSourcePK", 0].Value = 1;
            grid["depoDestination", 0].Tag = "2";
            grid["depoDestinationPK", 0].Value = 2;
            grid["Product", 0].Tag = "101";
            grid["kalaPK", 0].Value = 1;
            grid["quantity", 0].Tag = "2";
            grid["quantity", 0].Value = "2";
            // The transfer's one line reaches anbarToAnbar with source 1, destination 2, quantity
            // 2 and the unit price 1000 of the earlier kharid.
            Click(f, "toolStripButton2");
            DataTable t = MainAction.PublicSelect("select * from anbarToAnbar");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal(1L, Convert.ToInt64(t.Rows[0]["depoSource"]));
            Assert.Equal(2L, Convert.ToInt64(t.Rows[0]["depoDestination"]));
            Assert.Equal(2.0, Convert.ToDouble(t.Rows[0]["quantity"]));
            Assert.Equal(1000.0, Convert.ToDouble(t.Rows[0]["uniqPrice"]));
            // Opened again (saving reloads it): its line turned to a product never moved before, then its date changed.
            grid["Product", 0].Tag = "102";
            // Only the Tag and kalaPK are changed to product 102; the saved line must follow
            // kalaPK.
            grid["kalaPK", 0].Value = 2;
            Click(f, "toolStripButton2");
            Assert.Equal(2L, Count("select productPK from anbarToAnbar"));
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/07/05");
            Click(f, "toolStripButton2");
            Assert.StartsWith("1403/07/05", MainAction.PublicSelect("select date from anbarToAnbar").Rows[0][0].ToString());
            f.Close();
        }

        /// <summary>F5 on the product cell of a transfer opens the picker; its choice fills the line when the window is activated again.</summary>
        [Fact]
        public void ProductPickedForATransferFillsTheLine()
        {
            Data();
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.Rows.Add();
            grid.CurrentCell = grid["Product", 0];
            // F5 on the Product cell opens the product picker, which Accept answers with its first
            // row, product 101.
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            Call(f, "AnbarToAnbar_Activated", f, EventArgs.Empty);
            // The cell shows code and name joined by a space, while kalaPK holds the product's pk.
            Assert.Equal("101 کالا 101", grid["Product", 0].Value);
            Assert.Equal(1L, Convert.ToInt64(grid["kalaPK", 0].Value));
            f.Close();
        }

        /// <summary>The choice picked on the empty last row of a transfer makes that row a line.</summary>
        [Fact]
        public void ProductPickedOnTheNewRowOfATransferMakesALine()
        {
            Data();
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // The current cell is on the grid's trailing new row before the picker opens.
            grid.CurrentCell = grid["Product", grid.NewRowIndex];
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            Call(f, "AnbarToAnbar_Activated", f, EventArgs.Empty);
            Assert.Equal("101 کالا 101", grid["Product", 0].Value);
            Assert.Equal("101", grid["Product", 0].Tag);
            Assert.Equal(1L, Convert.ToInt64(grid["kalaPK", 0].Value));
            // After the pick, row 0 is a line and the new row has moved to index 1.
            Assert.True(grid.Rows[1].IsNewRow);
            f.Close();
        }

        /// <summary>A transfer's second line, validated under a first line without depos, is left without them, to be picked.</summary>
        [Fact]
        public void SecondTransferLineUnderALineWithoutDeposIsValidated()
        {
            Data();
            // showDepo is switched off in settings before the form is opened.
            MainAction.PublicIUD("update settingKharidForoosh set showDepo = 0");
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // Two empty rows are added, so row 0 has no depos above row 1.
            grid.Rows.Add(2);
            grid.CurrentCell = grid["quantity", 1];
            // Validating row 1's quantity with no depos on row 0 leaves depoSourcePK of row 1
            // null.
            Ui.Run(() => Call(f, "grid1_CellValidated", grid, new DataGridViewCellEventArgs(grid.Columns["quantity"].Index, 1)));
            Assert.Null(grid["depoSourcePK", 1].Value);
            f.Close();
        }

        /// <summary>The transfer's search box shows the lines that hold the text, whatever cells a line leaves empty.</summary>
        [Fact]
        public void TransferSearchBoxShowsTheLinesThatHoldTheText()
        {
            Data();
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.Rows.Add(2);
            grid["Product", 0].Value = "101 کالا 101";
            grid["Product", 1].Value = "102 کالا 102";
            // Setting the search text alone filters the rows; no other step runs before the
            // assertions.
            Get<ToolStripTextBox>(f, "toolStripButton10").Text = "102";
            // Row 0 holds code 101, which does not contain 102, so it is hidden; row 1 holds 102
            // and stays visible.
            Assert.False(grid.Rows[0].Visible);
            Assert.True(grid.Rows[1].Visible);
            f.Close();
        }

        /// <summary>Lines imported from a workbook into a transfer that has lines already are added after them, the lines there kept.</summary>
        [Fact]
        public void WorkbookLinesAreAddedAfterTheTransfersLines()
        {
            Data();
            string file = System.IO.Path.GetTempFileName();
            // A tab-separated file with a header row and one line: code 102 from the first depo to
            // the second, quantity 3.
            System.IO.File.WriteAllText(file, "code\tdepoSource\tdepoDestination\tquantity\n102\tانبار مرکزی\tانبار دوم\t3\n");
            AnbarToAnbar f = new AnbarToAnbar();
            Ui.Run(() => f.Show());
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.Rows.Add();
            grid["Product", 0].Tag = "101";
            grid["kalaPK", 0].Value = 1;
            // When DataImport opens, its textBox1 gets the file path and buttonX2 is clicked.
            Ui.OnDialog = d =>
            {
                if (d is DataImport)
                {
                    Get<TextBox>(d, "textBox1").Text = file;
                    Get<Button>(d, "buttonX2").PerformClick();
                }
            };
            Click(f, "ورودییکسندToolStripMenuItem");
            // Row 0 keeps product 101 and the imported line is added as row 1.
            Assert.Equal("101", grid["Product", 0].Tag);
            Assert.Equal("102", grid["Product", 1].Tag);
            Assert.Equal("3", grid["quantity", 1].Tag);
            f.Close();
        }

        [Fact]
        public void DateOfASavedInvoiceChangesUnlessItIsLocked()
        {
            Data();
            MainFormFactor k = NewInvoice("kharid", 101, 5, 1000);
            Click(k, "toolStripButton2");
            k.Close();
            long pk = Count("select pk from factorHeader");
            ChangeFactorDateTime f = new ChangeFactorDateTime(pk, "kharid");
            Ui.Run(() => f.Show());
            // The new date is set in calendar2 and applied with buttonX1.
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/08/20");
            Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(f, "buttonX1").PerformClick());
            Assert.StartsWith("1403/08/20", MainAction.PublicSelect("select date from factorHeader where pk = " + pk).Rows[0][0].ToString());
            f.Close();

            // A sanadLock row with source factor and the header's pk is inserted before the form
            // is opened again.
            MainAction.PublicIUD("insert into sanadLock (source, sourcePK) values ('factor', " + pk + ")");
            f = new ChangeFactorDateTime(pk, "kharid");
            // Ui.Shown is cleared by hand, since this step shows the form rather than using Click.
            Ui.Shown.Clear();
            Ui.Run(() => f.Show());
            Assert.Contains("این سند قفل است و قابل تغییر نیست", Ui.Shown);
            // With the lock, the message appears when the form is shown and buttonX1 is disabled.
            Assert.False(Get<DevComponents.DotNetBar.ButtonX>(f, "buttonX1").Enabled);
            f.Close();
        }

        /// <summary>The watermark and the font saved from the sales invoice's print menu (A5 portrait) are on the print made after a save.</summary>
        [Fact]
        public void FontAndWatermarkSavedFromThePrintMenuReachTheInvoicesPrint()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            Click(f, "toolStripButton2");
            long pk = Count("select pk from factorHeader where factorType = 'foroosh'");
            Ui.OnDialog = d =>
            {
                if (d is SettingPrintWatermark)
                {
                    // textBox1 holds the watermark text; a 4 × 4 bitmap saved as PNG is put
                    // straight into the dialog's private picture field as bytes.
                    Get<TextBox>(d, "textBox1").Text = "رونوشت";
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4))
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        d.GetType().GetField("picture", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(d, ms.ToArray());
                    }
                    // buttonX3 is clicked once both text and picture are set.
                    Get<Button>(d, "buttonX3").PerformClick();
                }
                if (d is SettingPrintFonts)
                {
                    // Font size 14 is set in numericUpDown1 and saved with buttonX1.
                    Get<NumericUpDown>(d, "numericUpDown1").Value = 14;
                    Get<Button>(d, "buttonX1").PerformClick();
                }
            };
            Click(f, "تنظیمپسزمینهToolStripMenuItem");
            Click(f, "تنظیمقلمToolStripMenuItem");
            // printOnTime is called with the saved invoice's pk after both settings are saved.
            MainFormFactor.printOnTime(pk, "", 1);
            Form print = null;
            foreach (Form open in Application.OpenForms)
                if (open is Stimulsoft.Report.Preview.StiPreviewForm)
                    print = open;
            // The test reads the text of the control three levels into the preview form's first
            // controls, and looks in it for the watermark and font values.
            string listing = print.Controls[0].Controls[0].Controls[0].Text;
            Assert.Contains("wmText = رونوشت", listing);
            Assert.Contains("wmPicture = System.Drawing.Bitmap", listing);
            Assert.Contains("font = [Font: ", listing);
            Assert.Contains("Size=14", listing);
            print.Close();
            f.Close();
        }

        /// <summary>The repairman picked with F5 on a service return's line is kept on the line, and his share of it goes back on voucher 61.</summary>
        [Fact]
        public void RepairmanPickedOnAServiceReturnTakesBackHisShare()
        {
            Data();
            long fp = PublicVars.fpCode;
            // Service product 7 has type 2 with shares sahmSherkat 60 and sahmPeymankar 40.
            MainAction.PublicIUD("insert into products (code, name, type, scale, sahmSherkat, sahmPeymankar, fpCode) values (7, 'تعمیر موتور', 2, 1, 60, 40, " + fp + ")");
            // Contact code 2 has kol 3 and moeen 31; the share row is expected on moeen 31.
            MainAction.PublicIUD("insert into contacts (code, HAName, HAFamily, type, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (2, 'مدیر', 'سیستم', 'personel', 3, 31, 0, 0, 0, 0, " + fp + ")");
            MainFormFactor f = new MainFormFactor("bkhadamatcarfix", "");
            Ui.Run(() => f.Show());
            MainFormFactor.customerPK = 1;
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            Enter(f, "product", 0, "7");
            Enter(f, "littleUnitQuantity", 0, "2");
            Enter(f, "uniqPrice", 0, "50000");
            DataGridView grid = Get<DataGridView>(f, "grid1");
            Assert.True(grid.Columns["user"].Visible);
            grid.CurrentCell = grid["user", 0];
            // Every dialog opened while F5 runs on the user cell is treated as a CarListForm and
            // its current row picked with PickCurrent.
            Ui.OnDialog = d => typeof(CarFix.CarListForm).GetMethod("PickCurrent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, null);
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            // Accept is put back before the save so its dialogs are handled as in the other tests.
            Ui.OnDialog = Accept;
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            Assert.Equal(1L, Convert.ToInt64(grid["user", 0].Tag));
            Click(f, "toolStripButton2");
            long pk = Count("select pk from factorHeader where factorType = 'bkhadamatcarfix'");
            Assert.Equal(1L, Count("select carFixUserPK from factorBody where headerCode = " + pk));
            DataTable share = MainAction.PublicSelect("select * from shBody where type = 61 and sourcePK = " + pk + " and bedehkar > 0");
            Assert.Equal(1, share.Rows.Count);
            // The line is 2 × 50000 = 100000, and 40 percent of it is 40000, the debit expected on
            // voucher type 61.
            Assert.Equal(40000.0, Convert.ToDouble(share.Rows[0]["bedehkar"]));
            Assert.Equal(31L, Convert.ToInt64(share.Rows[0]["moeen"]));
            f.Close();
        }

        /// <summary>An opened sale shows the line-return tick; a ticked line with its quantity makes a sales return on save and stays ticked.</summary>
        [Fact]
        public void LineTickedAsReturnedOnAnOpenedSaleMakesASalesReturn()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 3, 1000);
            DataGridView grid = Get<DataGridView>(f, "grid1");
            // On a new invoice the return tick column is hidden.
            Assert.False(grid.Columns["bforooshM"].Visible);
            Click(f, "toolStripButton2");
            f.Close();
            long pk = Count("select pk from factorHeader where factorType = 'foroosh'");
            f = new MainFormFactor(pk, "foroosh");
            Ui.Run(() => f.Show());
            grid = Get<DataGridView>(f, "grid1");
            Assert.True(grid.Columns["bforooshM"].Visible && grid.Columns["bforooshMQuantity"].Visible);
            // The tick is entered as a bool, then 1 as the quantity to return out of the line's 3.
            Enter(f, "bforooshM", 0, true);
            Enter(f, "bforooshMQuantity", 0, "1");
            Click(f, "toolStripButton2");
            Assert.Equal(1L, Count("select bforooshM from factorBody where headerCode = " + pk));
            // The return is found as a bforoosh header whose relatedFactor holds the sale's pk as
            // text.
            long back = Count("select pk from factorHeader where factorType = 'bforoosh' and relatedFactor = '" + pk + "'");
            Assert.Equal(1.0, Convert.ToDouble(MainAction.PublicSelect("select quantity from factorBody where headerCode = " + back).Rows[0][0]));
            f.Close();
        }

        /// <summary>The discount-type picker F5 opens on a line takes the keys: its Return is not taken for the grid.</summary>
        [Fact]
        public void DiscountTypePickerTakesItsReturn()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            DataGridView grid = Get<DataGridView>(f, "grid1");
            Ui.Run(() => grid.Focus());
            grid.CurrentCell = grid["takhfifPrice", 0];
            Ui.Run(() => Call(f, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            ComboBox picker = Get<ComboBox>(f, "comboBoxEx1");
            // A key message for Return is built on the picker's own handle, to check how the
            // picker treats it before it reaches the grid.
            Message key = Message.Create(picker.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero);
            Assert.True(picker.Focused);
            // PreProcessMessage returning false leaves the key to the picker.
            Assert.False(picker.PreProcessMessage(ref key));
            // The second Return on amount asks the amount; the line counts it at once.
            picker.SelectedIndex = 1;
            // The first Return with index 1 is sent without a dialog handler; the handler is set
            // only before the second Return, which fills 200 in textBox1 and confirms it.
            Ui.Run(() => Call(f, "comboBoxEx1_KeyDown", picker, new KeyEventArgs(Keys.Return)));
            Ui.OnDialog = d => { Get<TextBox>(d, "textBox1").Text = "200"; Get<Button>(d, "buttonX1").PerformClick(); };
            Ui.Run(() => Call(f, "comboBoxEx1_KeyDown", picker, new KeyEventArgs(Keys.Return)));
            Ui.OnDialog = null;
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            // The line is 2 × 1000 = 2000, less the 200 discount, so 1800.
            Assert.Equal(1800.0, Convert.ToDouble(grid["totalPrice2", 0].Tag));
            f.Close();
        }

        /// <summary>VAT chosen in a line's box counts in the line as the user leaves the box.</summary>
        [Fact]
        public void VatChosenOnALineCountsAtOnce()
        {
            Data();
            // Every product gets afMaliat 9 and afAvarez 0.
            MainAction.PublicIUD("update products set afMaliat = 9, afAvarez = 0");
            MainFormFactor f = NewInvoice("foroosh", 101, 3, 500);
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.CurrentCell = grid["af", 0];
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).SelectedIndex = 0;
            Ui.Run(() => grid.CurrentCell = grid["afPrice", 0]);
            // 3 × 500 = 1500 plus 9 percent, 135, makes 1635 once the user leaves the af cell.
            Assert.Equal(1635.0, Convert.ToDouble(grid["totalPrice3", 0].Tag));
            f.Close();
        }

        /// <summary>A discount typed as an amount on a line counts in the line's amount at once, and the line is saved with it.</summary>
        [Fact]
        public void LineDiscountTypedAsAnAmountCountsAtOnce()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            DataGridView grid = Get<DataGridView>(f, "grid1");
            grid.CurrentCell = grid["takhfifPrice", 0];
            // combo1ExShow shows the picker, index 1 is chosen and its double-click handler is
            // called with null sender and args.
            Call(f, "combo1ExShow");
            Get<ComboBox>(f, "comboBoxEx1").SelectedIndex = 1;
            Call(f, "comboBoxEx1_MouseDoubleClick", null, null);
            Enter(f, "takhfifPrice", 0, "200");
            Assert.Equal(1800.0, Convert.ToDouble(grid["totalPrice2", 0].Tag));
            Click(f, "toolStripButton2");
            DataRow b = MainAction.PublicSelect("select * from factorBody").Rows[0];
            Assert.Equal(200.0, Convert.ToDouble(b["takhfifPrice"]));
            // The discount is saved with takhfifType 1, amount 200, and both totals at 1800 from 2
            // × 1000 − 200.
            Assert.Equal(1L, Convert.ToInt64(b["takhfifType"]));
            Assert.Equal(1800.0, Convert.ToDouble(b["totalPrice2"]));
            Assert.Equal(1800.0, Convert.ToDouble(b["totalPrice3"]));
            f.Close();
        }

        /// <summary>A cost taken back before the save counts no more: the customer is debited the lines alone, on a balanced voucher.</summary>
        [Fact]
        public void CostTakenBackCountsNoMore()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000);
            Get<ComboBox>(f, "comboBox5").SelectedIndex = 1;
            Get<TextBox>(f, "nTextBox4").Text = "50";
            // The price is entered again while the cost stands, so the line is validated with the
            // cost in it before the cost is taken back.
            Enter(f, "uniqPrice", 0, "1000");
            Get<ComboBox>(f, "comboBox5").SelectedIndex = 0;
            Click(f, "toolStripButton2");
            Assert.Equal(0, Count("select hazinehPrice from factorHeader"));
            // The customer's accounts from Data, kol 1, moeen 1, tafsili1 1, are debited the line
            // alone, 2 × 1000 = 2000.
            Assert.Equal(2000, Count("select sum(bedehkar) from shBody where kol = 1 and moeen = 1 and tafsili1 = 1"));
            // Debits less credits over all voucher rows is 0.
            Assert.Equal(0, Count("select sum(bedehkar) - sum(bestankar) from shBody"));
            f.Close();
        }

        /// <summary>A sale opened again, given a new number and saved, with the sales ceiling checked, takes the number and the edit.</summary>
        [Fact]
        public void SaleRenumberedUnderTheSalesCeilingIsSaved()
        {
            Data();
            // saqfForooshMSG is on in settings and every contact has saqfForoosh set to 1.
            MainAction.PublicIUD("update settingKharidForoosh set saqfForooshMSG = 1");
            MainAction.PublicIUD("update contacts set saqfForoosh = 1");
            // A kharid of 5 units is saved before the sale of 2, which is then reopened with
            // number 7 and quantity 3.
            MainFormFactor f = NewInvoice("kharid", 101, 5, 1000);
            Click(f, "toolStripButton2");
            f.Close();
            f = NewInvoice("foroosh", 101, 2, 1000);
            Click(f, "toolStripButton2");
            f.Close();
            long pk = Count("select pk from factorHeader where factorType = 'foroosh'");
            f = new MainFormFactor(pk, "foroosh");
            Ui.Run(() => f.Show());
            Get<NumericTextBox.NTextBox>(f, "nTextBox1").Text = "7";
            Enter(f, "littleUnitQuantity", 0, "3");
            Click(f, "toolStripButton2");
            Assert.Equal(7, Count("select code from factorHeader where pk = " + pk));
            Assert.Equal(3, Count("select quantity from factorBody where headerCode = " + pk));
            f.Close();
        }

        /// <summary>A saved service return opens with its lines whole, each on its saved line.</summary>
        [Fact]
        public void SavedServiceReturnOpensWithItsLines()
        {
            Data();
            MainAction.PublicIUD("insert into products (code, name, type, scale, fpCode) values (7, 'تعمیر موتور', 2, 1, " + PublicVars.fpCode + ")");
            MainFormFactor f = new MainFormFactor("bkhadamatcarfix", "");
            Ui.Run(() => f.Show());
            MainFormFactor.customerPK = 1;
            Call(f, "MainForm_Activated", f, EventArgs.Empty);
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            Enter(f, "product", 0, "7");
            Enter(f, "littleUnitQuantity", 0, "2");
            Enter(f, "uniqPrice", 0, "50000");
            Click(f, "toolStripButton2");
            f.Close();
            // The form is opened by the service return's pk, found with Count.
            f = new MainFormFactor(Count("select pk from factorHeader where factorType = 'bkhadamatcarfix'"), "bkhadamatcarfix");
            Ui.Shown.Clear();
            Ui.Run(() => f.Show());
            // Ui.Shown is cleared before Show and must stay empty while the saved return opens.
            Assert.Empty(Ui.Shown);
            // The first row's pk cell must hold the pk of the only factorBody row.
            Assert.Equal(Count("select pk from factorBody"), Convert.ToInt64(Get<DataGridView>(f, "grid1")["pk", 0].Value));
            f.Close();
        }

        /// <summary>A document whose date holds the day alone keeps its stored time when its date is changed.</summary>
        [Fact]
        public void DateChangeKeepsTheStoredTime()
        {
            Data();
            // The header is inserted with the day alone in date and 10:20:30 in time.
            MainAction.PublicIUD("insert into factorHeader (code, factorType, customerPK, date, time, fpCode) values (1, 'resid', 1, '1403/06/15', '10:20:30', " + PublicVars.fpCode + ")");
            long pk = Count("select pk from factorHeader");
            ChangeFactorDateTime f = new ChangeFactorDateTime(pk, "resid");
            Ui.Run(() => f.Show());
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/08/20");
            Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(f, "buttonX1").PerformClick());
            // After the date changes, the time column still holds 10:20:30.
            Assert.Equal("10:20:30", MainAction.PublicSelect("select time from factorHeader where pk = " + pk).Rows[0][0]);
            f.Close();
        }

        /// <summary>A resid opened again and given a new number and a line with a fractional quantity is saved with both.</summary>
        [Fact]
        public void ResidRenumberedWithANewFractionalLineIsSaved()
        {
            Data();
            ResidHavaleh f = new ResidHavaleh("resid");
            Ui.Run(() => f.Show());
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            ResidLine(f, 0, "4");
            Ui.Answer = DialogResult.No;
            Click(f, "toolStripButton2");
            // openPK takes the only header's pk, and ResidHavaleh_Activated loads it before the
            // number and a second line are set.
            ResidHavaleh.openPK = Count("select pk from factorHeader");
            Call(f, "ResidHavaleh_Activated", f, EventArgs.Empty);
            Get<NumericTextBox.NTextBox>(f, "nTextBox1").Text = "7";
            // ResidLine fills row 1 from the pickers with a quantity of 1.5.
            ResidLine(f, 1, "1.5");
            Click(f, "toolStripButton2");
            long pk = Count("select pk from factorHeader");
            Assert.Equal(7, Count("select code from factorHeader"));
            DataTable b = MainAction.PublicSelect("select quantity from factorBody where headerCode = " + pk + " order by radif");
            Assert.Equal(2, b.Rows.Count);
            // In radif order, the added line is row 1 and keeps 1.5.
            Assert.Equal(1.5, Convert.ToDouble(b.Rows[1]["quantity"]));
            f.Close();
        }

        /// <summary>The search box of an invoice and of a resid shows the lines that hold the text, whatever cells a line leaves empty.</summary>
        [Fact]
        public void SearchBoxShowsTheLinesThatHoldTheText()
        {
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            // The invoice has product 101 on row 0 and 102 on row 1; the search text 102 hides row
            // 0 only.
            Get<ToolStripTextBox>(f, "toolStripButton10").Text = "102";
            DataGridView grid = Get<DataGridView>(f, "grid1");
            Assert.False(grid.Rows[0].Visible);
            Assert.True(grid.Rows[1].Visible);
            f.Close();
            ResidHavaleh r = new ResidHavaleh("resid");
            Ui.Run(() => r.Show());
            grid = Get<DataGridView>(r, "grid1");
            grid.CurrentCell = grid["product", 0];
            // On the resid, only row 0 is filled, from the picker's first row, product 101.
            Ui.Run(() => Call(r, "grid1_KeyDown", grid, new KeyEventArgs(Keys.F5)));
            Call(r, "ResidHavaleh_Activated", r, EventArgs.Empty);
            Get<ToolStripTextBox>(r, "toolStripButton10").Text = "102";
            // Row 0 holds product 101 and other cells left empty, and is hidden for the search
            // text 102.
            Assert.False(grid.Rows[0].Visible);
            r.Close();
        }
    }
}
