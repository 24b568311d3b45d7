/*
 * xUnit tests that drive the accounting voucher form SanadHesabdari and the balance forms Tafsili2
 * and Tafsili3, plus AsnadListDate and ChangeWord, much as a user would. Reflection reaches their
 * private controls and event handlers. Every test first calls Start, which rebuilds the database,
 * resets shared statics and seeds a small chart of accounts. Most tests then call Open and fill
 * vouchers with NewVoucher or Type, and save them with Save. Load reopens a saved voucher from the
 * list grid grid2. Results are checked both on the controls and by querying shHeader, shBody and
 * related tables through MainAction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Hesabdari;
using Hesabdari.TarazSys;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class HesabdariTests
    {
        /// <summary>
        /// Covers public and non-public, instance and static members, so designer-generated private
        /// controls and private handlers can be found by name.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Reads a field by name and casts it to T. A wrong T throws InvalidCastException.
        /// </summary>
        static T Get<T>(object form, string field)
        {
            // Walks from the runtime type up through its base types, because GetField does not
            // return private fields declared on a base class even with NonPublic.
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, All);
                if (f != null)
                    return (T)f.GetValue(form);
            }
            // Reached only when no type in the chain declares the field, so a mistyped control
            // name fails loudly instead of yielding null.
            throw new MissingFieldException(field);
        }

        /// <summary>
        /// Invokes a method by name and discards any return value.
        /// </summary>
        static void Call(object form, string method, params object[] args)
        {
            // Searches only the runtime type. A missing name makes GetMethod return null and the
            // call throw NullReferenceException. An overloaded name throws
            // AmbiguousMatchException. Exceptions from the handler arrive wrapped in
            // TargetInvocationException.
            form.GetType().GetMethod(method, All).Invoke(form, args);
        }

        static DataTable Select(string sql, params object[] nameValues)
        {
            return MainAction.PublicSelectParams(sql, nameValues);
        }

        /// <summary>
        /// Runs a statement with the same alternating name/value pairs on
        /// PublicVars.publicConString.
        /// </summary>
        static void Sql(string sql, params object[] nameValues)
        {
            MainAction.Execute(sql, PublicVars.publicConString, nameValues);
        }

        /// <summary>Kol 1 (moeen 11 under it) and kol 2 (moeen 21); moeen 11 has tafsili1 111, which has tafsili2 1111 and 1112.</summary>
        static void Start()
        {
            // Must run first so the seeding below lands in a fresh database.
            TestDatabase.Start();
            // Static members keep their values across tests in the same process, so these are
            // reset here before every test.
            Ui.Shown.Clear();
            Ui.OnDialog = null;
            Ui.Answer = DialogResult.No;
            // SanadHesabdari keeps sanadCode and searchResult in statics. Without this reset, a
            // voucher code or search result from an earlier test would carry over into the next
            // form.
            SanadHesabdari.sanadCode = "-1";
            SanadHesabdari.searchResult = null;
            // insert or replace lets these kol rows overwrite any existing rows with pk 1 or 2
            // instead of failing on the key.
            Sql("insert or replace into kol (pk, code, name, fpCode) values (1, 1, 'صندوق', 1), (2, 2, 'فروش', 1)");
            // Moeen codes restart under each kol, so typing "1" in the moeen cell picks pk 11
            // under kol 1 and pk 21 under kol 2. LinesTypedByKeyboardAreSaved relies on this.
            // Moeen 12 has code 2.
            Sql("insert into moeen (pk, code, name, kolpk, fpCode) values (11, 1, 'صندوق اصلی', 1, 1), (21, 1, 'فروش کالا', 2, 1), (12, 2, 'بانک', 1, 1)");
            Sql("insert into tafsili1 (pk, code, name, fpCode) values (111, 1, 'شعبه', 1)");
            // Links tafsili1 111 to moeen 12, the account the balance tests pass to Tafsili2 and
            // Tafsili3.
            Sql("insert into tafsili1Related (tafsili1PK, moeenPK) values (111, 12)");
            Sql("insert into tafsili2 (pk, code, name, fpCode, tafsili1pk) values (1111, 1, 'حساب الف', 1, 111), (1112, 2, 'حساب ب', 1, 111)");
            Sql("insert into tafsili2Related (tafsili2PK, tafsili1PK) values (1111, 111), (1112, 111)");
        }

        static SanadHesabdari Open()
        {
            // Each test opens its own form instance. The statics reset in Start are the only state
            // shared with earlier forms.
            SanadHesabdari form = new SanadHesabdari();
            form.Show();
            // Processes the messages queued by Show, so the form is laid out and its startup work
            // has run before the test reads its controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>Starts a new voucher and types its lines: kol pk, moeen pk, description, debit, credit.</summary>
        static void NewVoucher(SanadHesabdari form, string date, params object[][] lines)
        {
            // Each line is an object array: kol pk, moeen pk, description, debit amount, credit
            // amount.
            Ui.Run(() =>
            {
                // toolStripButton1 clears the form for a new voucher before the date, text and
                // lines are set.
                Get<ToolStripButton>(form, "toolStripButton1").PerformClick();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate(date);
                Get<TextBox>(form, "textBox1").Text = "سند آزمایشی";
                DataGridView grid1 = Get<DataGridView>(form, "grid1");
                // Adds all rows in one call, so the index i below addresses each new row directly.
                grid1.Rows.Add(lines.Length);
                for (int i = 0; i < lines.Length; i++)
                {
                    // The test sets both parts of each account cell. Tag holds the pk and Value
                    // the code a user would see.
                    grid1["kol", i].Tag = lines[i][0];
                    // The shown kol code is read from the kol table. Rows[0] throws if the pk was
                    // not seeded.
                    grid1["kol", i].Value = Select("select code from kol where pk = @pk", "@pk", lines[i][0]).Rows[0]["code"];
                    grid1["moeen", i].Tag = lines[i][1];
                    // The shown moeen code is always 1, whatever pk is passed. Only the Tag tells
                    // the accounts apart, so a moeen pk of 0 still shows 1.
                    grid1["moeen", i].Value = 1;
                    foreach (string t in new[] { "tafsili1", "tafsili2", "tafsili3", "tafsili4" })
                    {
                        // Zero in both Tag and Value marks a line with no detail account at that
                        // level.
                        grid1[t, i].Tag = 0;
                        grid1[t, i].Value = 0;
                    }
                    grid1["description", i].Value = lines[i][2];
                    // ToString turns int and long amounts into plain digit strings in both Tag and
                    // Value, such as "1000". Typed entry leaves the Tag raw and the Value grouped,
                    // for example "200,000".
                    grid1["bedehkar", i].Tag = lines[i][3].ToString();
                    grid1["bedehkar", i].Value = lines[i][3].ToString();
                    grid1["bestankar", i].Tag = lines[i][4].ToString();
                    grid1["bestankar", i].Value = lines[i][4].ToString();
                }
                grid1.CurrentCell = grid1["description", 0];
            });
        }

        /// <summary>Starts a new voucher and types line 1's kol, moeen and description by keyboard, the debit cell next.</summary>
        static SanadHesabdari NewLineAtTheDebitCell()
        {
            // Calling Start here means tests using this helper need no setup of their own.
            Start();
            SanadHesabdari form = Open();
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton1").PerformClick());
            Type(form, "kol", 0, "1", "moeen");
            Type(form, "moeen", 0, "1", "description");
            Type(form, "description", 0, "دریافت", "bedehkar");
            return form;
        }

        static void Save(SanadHesabdari form)
        {
            // buttonX1 is the save button. Whether the voucher is written or refused shows up only
            // in the tables and in Ui.Shown afterwards.
            Ui.Run(() => Get<Button>(form, "buttonX1").PerformClick());
        }

        static void Load(SanadHesabdari form, long headerPK)
        {
            DataGridView grid2 = Get<DataGridView>(form, "grid2");
            // First throws InvalidOperationException when grid2 does not list the voucher. Tests
            // that insert headers with raw SQL therefore call a list menu handler, such as the one
            // for all vouchers, before loading them.
            int row = grid2.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["pk1"].Value) == headerPK).Index;
            Ui.Run(() =>
            {
                // The row must be current before the handler runs. Column 1 matches the column
                // index in the synthesized event arguments.
                grid2.CurrentCell = grid2[1, row];
                // The click handler is called directly with hand-made mouse arguments, since no
                // real mouse event reaches the form under test.
                Call(form, "grid2_CellMouseClick", grid2, new DataGridViewCellMouseEventArgs(1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            });
        }

        static long SaveBalanced(SanadHesabdari form)
        {
            // Debit 1000 on kol 1 / moeen 11 and credit 1000 on kol 2 / moeen 21, so the voucher
            // balances.
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "دریافت نقد", 1000, 0 }, new object[] { 2L, 21L, "فروش نقدی", 0, 1000 });
            Save(form);
            // Returns the highest header pk, taken as the voucher just saved. If nothing was ever
            // saved, max is null and the conversion throws.
            return Convert.ToInt64(Select("select max(pk) as pk from shHeader").Rows[0]["pk"]);
        }

        [Fact]
        public void SavingABalancedVoucherWritesItsHeaderAndLines()
        {
            Start();
            SanadHesabdari form = Open();
            long pk = SaveBalanced(form);
            DataRow header = Select("select * from shHeader where pk = @pk", "@pk", pk).Rows[0];
            // A manually entered voucher is expected to have type 1. Status 2 marks a balanced
            // voucher, while the unbalanced test expects 1.
            Assert.Equal(1L, Convert.ToInt64(header["type"]));
            Assert.Equal(2L, Convert.ToInt64(header["status"]));
            Assert.Equal("1403/02/10", header["date"].ToString());
            DataTable lines = Select("select * from shBody where headerPK = @pk order by radif", "@pk", pk);
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal(1000.0, Convert.ToDouble(lines.Rows[0]["bedehkar"]));
            Assert.Equal(1000.0, Convert.ToDouble(lines.Rows[1]["bestankar"]));
            Assert.Equal(21L, Convert.ToInt64(lines.Rows[1]["moeen"]));
            // Saving a voucher is expected to report its base number in a shown message.
            Assert.Contains(Ui.Shown, s => s.Contains("شماره مبنای این سند"));
            form.Close();
        }

        /// <summary>Types text into a cell of grid1 and leaves it, as the keyboard does; amount keys go through the editor's key-press handler.</summary>
        static void Type(SanadHesabdari form, string column, int row, string text, string next)
        {
            // Keyboard-like entry differs by column. Amount cells get one key-press call per
            // character, while other cells get their whole text followed by a key-up.
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1[column, row];
                // BeginEdit creates grid1.EditingControl, which both branches below hand to the
                // form's handlers as sender.
                grid1.BeginEdit(true);
            });
            if (column == "bedehkar" || column == "bestankar")
            {
                // Characters include control keys such as '\b', which the handler treats as
                // backspace.
                foreach (char key in text)
                    Ui.Run(() =>
                    {
                        // BeginEdit runs again before every key, so an editing control is present
                        // for each handler call.
                        grid1.BeginEdit(true);
                        Call(form, "txt_KeyPress", grid1.EditingControl, new KeyPressEventArgs(key));
                    });
            }
            else
            {
                Ui.Run(() =>
                {
                    // Text is written whole, then txt_KeyUp is fired once with an ordinary letter
                    // key so the form reacts to the new text.
                    grid1.EditingControl.Text = text;
                    Call(form, "txt_KeyUp", grid1.EditingControl, new KeyEventArgs(Keys.A));
                });
            }
            // Moving the current cell commits the pending edit, which is when the typed value
            // reaches the cell.
            Ui.Run(() => grid1.CurrentCell = grid1[next, row]);
        }

        [Fact]
        public void LinesTypedByKeyboardAreSaved()
        {
            Start();
            SanadHesabdari form = Open();
            Ui.Run(() =>
            {
                Get<ToolStripButton>(form, "toolStripButton1").PerformClick();
                Get<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/02/10");
                Get<TextBox>(form, "textBox1").Text = "سند دستی";
            });
            foreach (int row in new[] { 0, 1 })
            {
                Type(form, "kol", row, (row + 1).ToString(), "moeen");
                Type(form, "moeen", row, "1", "description");
                Type(form, "description", row, row == 0 ? "دریافت" : "فروش", "bedehkar");
                Type(form, row == 0 ? "bedehkar" : "bestankar", row, "2500", "description");
            }
            // A key released in the second line's description editor, then Escape, keeps the description.
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1["description", 1];
                grid1.BeginEdit(false);
                Call(form, "txt_KeyUp", grid1.EditingControl, new KeyEventArgs(Keys.End));
                grid1.CancelEdit();
                grid1.EndEdit();
            });
            // The cancelled edit must leave the value committed earlier by Type.
            Assert.Equal("فروش", grid1["description", 1].Value);
            // No message is expected while typing valid lines.
            Assert.Empty(Ui.Shown);
            Save(form);
            DataTable lines = Select("select * from shBody order by radif");
            Assert.Equal(2, lines.Rows.Count);
            // SQLite returns integer columns as long, so kol and moeen are compared as 1L and 11L.
            // Amounts are converted to double first.
            Assert.Equal(new object[] { 1L, 11L, "دریافت", 2500.0, 0.0 }, new object[] { lines.Rows[0]["kol"], lines.Rows[0]["moeen"], lines.Rows[0]["description"], Convert.ToDouble(lines.Rows[0]["bedehkar"]), Convert.ToDouble(lines.Rows[0]["bestankar"]) });
            Assert.Equal(new object[] { 2L, 21L, "فروش", 0.0, 2500.0 }, new object[] { lines.Rows[1]["kol"], lines.Rows[1]["moeen"], lines.Rows[1]["description"], Convert.ToDouble(lines.Rows[1]["bedehkar"]), Convert.ToDouble(lines.Rows[1]["bestankar"]) });
            // The two typed lines balance, so status 2 is expected.
            Assert.Equal(2L, Convert.ToInt64(Select("select status from shHeader").Rows[0]["status"]));
            form.Close();
        }

        /// <summary>Backspace in an amount cell drops the last digit typed, so the digit typed after it replaces it.</summary>
        [Fact]
        public void ADigitRubbedOutInTheDebitCellIsNotSaved()
        {
            SanadHesabdari form = NewLineAtTheDebitCell();
            // Keys '2', '5', backspace, '3' leave "23". With fewer than four digits there is no
            // grouping separator, so Value and Tag are equal.
            Type(form, "bedehkar", 0, "25\b3", "description");
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Assert.Equal("23", grid1["bedehkar", 0].Value);
            Assert.Equal("23", grid1["bedehkar", 0].Tag);
            form.Close();
        }

        [Fact]
        public void AnAmountTypedWholeIntoTheDebitCellIsKept()
        {
            SanadHesabdari form = NewLineAtTheDebitCell();
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                // The editor text is set without any key events, as when a whole amount is pasted.
                grid1.BeginEdit(true);
                grid1.EditingControl.Text = "200000";
            });
            Ui.Run(() => grid1.CurrentCell = grid1["description", 0]);
            // Leaving the cell formats the shown value with a thousands separator, while the Tag
            // keeps the raw digits.
            Assert.Equal("200,000", grid1["bedehkar", 0].Value);
            Assert.Equal("200000", grid1["bedehkar", 0].Tag);
            form.Close();
        }

        [Fact]
        public void AnUnbalancedVoucherIsKeptWithStatusOne()
        {
            Start();
            SanadHesabdari form = Open();
            // Debit 1000 against credit 900 leaves a difference of 100.
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "دریافت", 1000, 0 }, new object[] { 2L, 21L, "فروش", 0, 900 });
            Save(form);
            // An unbalanced voucher is still written, but with status 1 instead of 2.
            Assert.Equal(1L, Convert.ToInt64(Select("select status from shHeader").Rows[0]["status"]));
            form.Close();
        }

        [Fact]
        public void ALineWithoutDescriptionOrOnAParentAccountIsRefused()
        {
            Start();
            SanadHesabdari form = Open();
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "", 1000, 0 }, new object[] { 1L, 0L, "کل بدون معین", 0, 1000 });
            Save(form);
            // Either problem alone is expected to stop the save, so no header is written.
            Assert.Empty(Select("select pk from shHeader").Rows);
            // Each message names the offending line numbers: 1 for the missing description and 2
            // for the parent-account line.
            Assert.Contains(Ui.Shown, s => s.Contains("شرح در خط های") && s.Contains("1"));
            Assert.Contains(Ui.Shown, s => s.Contains("کدینگ حسابداری در خط های") && s.Contains("2"));
            form.Close();
        }

        [Fact]
        public void ATakenVoucherNumberAndTheTrialLimitAreRefused()
        {
            Start();
            SanadHesabdari form = Open();
            SaveBalanced(form);
            NewVoucher(form, "1403/02/11", new object[] { 1L, 11L, "الف", 5, 0 }, new object[] { 2L, 21L, "ب", 0, 5 });
            // SaveBalanced's voucher is taken to hold number 1, so typing 1 here collides with it.
            Get<TextBox>(form, "nTextBox1").Text = "1";
            Save(form);
            // The duplicate is refused, leaving only the first header.
            Assert.Single(Select("select pk from shHeader").Rows);
            Assert.Contains(Ui.Shown, s => s.Contains("کد سند قبلا ثبت شده است"));

            // Without the dongle at most 50 manual vouchers are kept.
            for (int i = 2; i <= 50; i++)
                Sql("insert into shHeader (code, hesabdariCode, mabna, date, status, type, fpCode) values (@c, @c, @c, '1403/02/12', 2, 1, 1)", "@c", i);
            // Codes 2 through 50 were inserted above, so 50 headers exist and this save would make
            // 51.
            NewVoucher(form, "1403/02/11", new object[] { 1L, 11L, "الف", 5, 0 }, new object[] { 2L, 21L, "ب", 0, 5 });
            Save(form);
            // The count stays at 50 and the refusal message starts with ExamVersion.
            Assert.Equal(50L, Convert.ToInt64(Select("select count(*) as co from shHeader").Rows[0]["co"]));
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
            form.Close();
        }

        [Fact]
        public void ALoadedVoucherIsEditedMovedAndSwapped()
        {
            Start();
            SanadHesabdari form = Open();
            long pk = SaveBalanced(form);
            Load(form, pk);
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            // Two saved lines plus the grid's empty new-row give 3 rows.
            Assert.Equal(3, grid1.Rows.Count);
            Assert.Equal("دریافت نقد", grid1["description", 0].Value);
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1["description", 1];
                grid1["description", 1].Value = "فروش اصلاح شده";
                grid1.CurrentCell = grid1["description", 0];
                Call(form, "moveDown");
                // Swapping exchanges the debit and credit of the current line. The former debit
                // 1000 on the moved line becomes credit 1000 with debit 0.
                Call(form, "جابجاییمبلغبدهکاروبستانکارToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            Assert.Equal("دریافت نقد", grid1["description", 1].Value);
            // radif is renumbered after the move, so the moved line now reads 2.
            Assert.Equal(2, grid1["radif", 1].Value);
            Save(form);
            DataTable lines = Select("select * from shBody where headerPK = @pk order by radif", "@pk", pk);
            Assert.Equal("فروش اصلاح شده", lines.Rows[0]["description"]);
            Assert.Equal(1000.0, Convert.ToDouble(lines.Rows[1]["bestankar"]));
            Assert.Equal(0.0, Convert.ToDouble(lines.Rows[1]["bedehkar"]));
            form.Close();
        }

        /// <summary>A key typed into a zero debit cell empties it; swapping the line then still moves the credit over.</summary>
        [Fact]
        public void ALineWhoseZeroCellWasTypedIntoIsSwapped()
        {
            Start();
            SanadHesabdari form = Open();
            // One line with a credit of 1500 and a debit of "0".
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "دریافت", 0, 1500 });
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1["bedehkar", 0];
                // A backspace key-press on the current debit cell empties its "0" instead of
                // leaving a leftover zero.
                Call(form, "txt_KeyPress", null, new KeyPressEventArgs('\b'));
            });
            Assert.Equal("", grid1["bedehkar", 0].Value);
            Ui.Run(() => Call(form, "جابجاییمبلغبدهکاروبستانکارToolStripMenuItem_Click", null, EventArgs.Empty));
            // Even with the debit cell empty, the swap moves 1500 into debit, formatted as
            // "1,500", and writes "0" into credit.
            Assert.Equal("1,500", grid1["bedehkar", 0].Value);
            Assert.Equal("0", grid1["bestankar", 0].Value);
            form.Close();
        }

        /// <summary>Deleting the last line makes the line above it current (not the empty new row), so its accounts are shown.</summary>
        [Fact]
        public void DeletingTheLastLineShowsTheLineAbove()
        {
            Start();
            SanadHesabdari form = Open();
            // Loading the saved voucher gives two lines and the new-row.
            Load(form, SaveBalanced(form));
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1["description", 1];
                // toolStripButton6 deletes the current line, here the last real line.
                Get<ToolStripButton>(form, "toolStripButton6").PerformClick();
            });
            // One line plus the new-row remain.
            Assert.Equal(2, grid1.Rows.Count);
            Assert.Equal(0, grid1.CurrentCell.RowIndex);
            Assert.Equal("صندوق", Get<Label>(form, "LKol").Text);
            form.Close();
        }

        [Fact]
        public void ADeletedVoucherIsKeptAndRestoredButASystemOneStays()
        {
            Start();
            SanadHesabdari form = Open();
            long pk = SaveBalanced(form);
            // Header 90 has type 4 and is inserted directly with two lines, standing for a voucher
            // the form did not create.
            Sql("insert into shHeader (pk, code, hesabdariCode, mabna, date, status, type, fpCode) values (90, 7, 7, 7, '1403/02/12', 2, 4, 1)");
            Sql("insert into shBody (headerPK, kol, moeen, description, bedehkar, bestankar, type, fpCode) values (90, 1, 11, 'فروش', 10, 0, 4, 1), (90, 2, 21, 'فروش', 0, 10, 4, 1)");
            // Refreshes grid2 so header 90, inserted by SQL, can be found by Load.
            Ui.Run(() => Call(form, "تماماسنادToolStripMenuItem_Click", null, EventArgs.Empty));
            // The delete steps below run with Ui.Answer set to Yes.
            Ui.Answer = DialogResult.Yes;
            Load(form, 90);
            // The split button's main part deletes the loaded voucher. A type-4 voucher is
            // expected to stay, with a message that it is a system voucher.
            Ui.Run(() => Get<ToolStripSplitButton>(form, "toolStripButton3").PerformButtonClick());
            Assert.Single(Select("select pk from shHeader where pk = 90").Rows);
            Assert.Contains(Ui.Shown, s => s.Contains("از نوع سیستمی است"));

            Load(form, pk);
            Ui.Run(() => Get<ToolStripSplitButton>(form, "toolStripButton3").PerformButtonClick());
            // Deleting removes the header and all of its lines.
            Assert.Empty(Select("select pk from shHeader where pk = @pk", "@pk", pk).Rows);
            Assert.Empty(Select("select pk from shBody where headerPK = @pk", "@pk", pk).Rows);
            // Exactly one entry is kept in deletedShHeader for the deleted voucher, so it can be
            // restored.
            Assert.Single(Select("select pk from deletedShHeader").Rows);

            // Handles the restore dialog by ticking its first listed voucher and confirming with
            // buttonX1.
            Ui.OnDialog = dialog =>
            {
                DataGridView list = Get<DataGridView>(dialog, "grid1");
                list["tik", 0].Value = true;
                Get<Button>(dialog, "buttonX1").PerformClick();
            };
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton20").PerformClick());
            // The filter on type 1 leaves out header 90 (type 4). The join and group count the
            // lines of each restored header.
            DataTable restored = Select("select shHeader.code, count(shBody.pk) as co from shHeader inner join shBody on shBody.headerPK = shHeader.pk where shHeader.type = 1 group by shHeader.pk");
            Assert.Single(restored.Rows);
            // The restored voucher must get back both of its lines, and its entry must leave
            // deletedShHeader.
            Assert.Equal(2L, Convert.ToInt64(restored.Rows[0]["co"]));
            Assert.Empty(Select("select pk from deletedShHeader").Rows);
            form.Close();
        }

        [Fact]
        public void TheTypeFiltersListPostedVouchersByTheirKindName()
        {
            Start();
            // Contact 1 and product 7's coding give the sales posting accounts for both sides of
            // the invoice.
            Sql("insert into contacts (pk, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 1, 1, 11, 0, 0, 0, 0)");
            Sql("insert into shCoding (productPK, fpCode, forooshKol, forooshMoeen) values (7, 1, 2, 21)");
            // Invoice header 10 has factorType 'foroosh'. The single line below sells 2 units of
            // product 7 for a total of 1000.
            Sql("insert into factorHeader (pk, code, customerPK, factorType, date, time, fpCode) values (10, 12, 1, 'foroosh', '1403/01/05 10:20:30', '10:20:30', 1)");
            Sql("insert into factorBody (headerCode, fpCode, radif, productPK, quantity, totalPrice1) values (10, 1, 1, 7, 2, 1000)");
            // Posts invoice 10 as a system voucher before the form opens. Together with
            // SaveBalanced's manual voucher, this gives two headers.
            SodooreAsnad.Foroosh("10", null, 1);
            SanadHesabdari form = Open();
            SaveBalanced(form);
            DataGridView grid2 = Get<DataGridView>(form, "grid2");
            // The sales filter lists only the posted invoice voucher.
            Ui.Run(() => Call(form, "فروشToolStripMenuItem1_Click", null, EventArgs.Empty));
            Assert.Equal(1, grid2.Rows.Count);
            Assert.Equal("فروش", grid2["type", 0].Value);
            // This filter lists only the manual voucher from SaveBalanced.
            Ui.Run(() => Call(form, "قطعیدستیToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(1, grid2.Rows.Count);
            Assert.Equal("سند حسابداری", grid2["type", 0].Value);
            // The system filter again lists only the posted voucher.
            Ui.Run(() => Call(form, "تمامسیستمیهاToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(1, grid2.Rows.Count);

            // Every kind SodooreAsnad posts has its SanadType row, so no voucher drops out of the joined list.
            Ui.Run(() => Call(form, "تماماسنادToolStripMenuItem_Click", null, EventArgs.Empty));
            // Both vouchers appear only if each voucher's type finds its SanadType row in the
            // joined list.
            Assert.Equal(2, grid2.Rows.Count);
            // Assert.Single also fails on duplicate rows, so each listed code must have exactly
            // one name.
            foreach (int kind in new[] { 2, 3, 4, 8, 12, 16, 20, 24, 25, 27, 28, 29, 30, 33, 37, 38, 39, 40, 42, 43, 46, 47, 48, 49, 52, 55, 58, 59, 60, 61, 62, 63, 64, 65, 66, 68, 69 })
                Assert.Single(Select("select name from SanadType where code = @c", "@c", kind).Rows);
            form.Close();
        }

        [Fact]
        public void TheUnbalancedListAndTheSearchFindTheirVouchers()
        {
            Start();
            SanadHesabdari form = Open();
            long balanced = SaveBalanced(form);
            // Debit 1000 against credit 900 makes this second voucher unbalanced.
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "کرایه", 1000, 0 }, new object[] { 2L, 21L, "کرایه", 0, 900 });
            Save(form);
            DataGridView grid2 = Get<DataGridView>(form, "grid2");
            Ui.Run(() => Call(form, "تماماسنادغیرترازToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(1, grid2.Rows.Count);
            // The unbalanced list must hold only the second voucher, not SaveBalanced's one.
            Assert.NotEqual(balanced, Convert.ToInt64(grid2["pk1", 0].Value));

            Ui.OnDialog = dialog =>
            {
                // The search text matches the description of SaveBalanced's credit line.
                Get<TextBox>(dialog, "textBox1").Text = "فروش نقدی";
                Get<Button>(dialog, "buttonX1").PerformClick();
            };
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton22").PerformClick());
            // The Activated handler is called directly after the search dialog. grid2 is then
            // expected to list only the voucher whose line matched.
            Ui.Run(() => Call(form, "SanadHesabdari_Activated", form, EventArgs.Empty));
            Assert.Equal(1, grid2.Rows.Count);
            Assert.Equal(balanced, Convert.ToInt64(grid2["pk1", 0].Value));
            form.Close();
        }

        [Fact]
        public void CopiesOfAVoucherAndOfALineAndAChangedWord()
        {
            Start();
            SanadHesabdari form = Open();
            long pk = SaveBalanced(form);
            // Later confirmations in this test run with Ui.Answer set to Yes.
            Ui.Answer = DialogResult.Yes;
            Load(form, pk);
            // toolStripButton16 copies the loaded voucher into a new header with its two lines.
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton16").PerformClick());
            DataTable copy = Select("select * from shHeader where pk <> @pk", "@pk", pk);
            Assert.Single(copy.Rows);
            long copyPK = Convert.ToInt64(copy.Rows[0]["pk"]);
            Assert.Equal(2, Select("select pk from shBody where headerPK = @pk", "@pk", copyPK).Rows.Count);

            // Handles the line-copy dialog by ticking the first line and targeting the copy's
            // voucher code, which adds one line to the copy.
            Ui.OnDialog = dialog =>
            {
                Get<DataGridView>(dialog, "grid1")["tik", 0].Value = true;
                Get<NumericTextBox.NTextBox>(dialog, "targetTxt").Text = copy.Rows[0]["code"].ToString();
                Get<Button>(dialog, "buttonX1").PerformClick();
            };
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton21").PerformClick());
            // The copy now has 2 + 1 = 3 lines.
            Assert.Equal(3, Select("select pk from shBody where headerPK = @pk", "@pk", copyPK).Rows.Count);

            ChangeWord change = new ChangeWord();
            change.Show();
            // The text boxes are filled outside the wrapped click and read when buttonX1 runs.
            Get<TextBox>(change, "textBox1").Text = "نقد";
            Get<TextBox>(change, "textBox2").Text = "چک";
            Ui.Run(() => Get<Button>(change, "buttonX1").PerformClick());
            // The replacement must reach every line description that contains the word.
            Assert.Empty(Select("select pk from shBody where description like '%نقد%'").Rows);
            // "دریافت نقد" and "فروش نقدی" both contain the word. Two in the original, two in the
            // copy and one copied line make 5.
            Assert.Equal(5, Select("select pk from shBody where description like '%چک%'").Rows.Count);
            change.Close();
            form.Close();
        }

        [Fact]
        public void TheTrialBalanceAtLevelTwoSumsEachAccountAndOpensItsLedger()
        {
            Start();
            // Headers 1 and 2 fall inside the range given to Tafsili2. Header 3's date lies past
            // its end, so its 999 debit must be left out.
            Sql("insert into shHeader (pk, code, date, status, type, fpCode) values (1, 1, '1403/02/01', 2, 1, 1), (2, 2, '1403/03/01', 2, 1, 1), (3, 3, '1404/01/01', 2, 1, 1)");
            // Inside the range, tafsili2 1111 has debit 300 and credit 100, and 1112 has credit
            // 50.
            Sql("insert into shBody (headerPK, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, fpCode) values "
                + "(1, 1, 12, 111, 1111, 0, 0, 'الف', 300, 0, 1), (2, 1, 12, 111, 1111, 0, 0, 'الف', 0, 100, 1), (2, 1, 12, 111, 1112, 0, 0, 'ب', 0, 50, 1), (3, 1, 12, 111, 1111, 0, 0, 'بیرون', 999, 0, 1)");
            // The arguments are the date range, kol "1", moeen "12" and tafsili1 "111". The grid
            // then lists one row per tafsili2 under them.
            Tafsili2 form = new Tafsili2("1403/01/01", "1403/12/30", "1", "12", "111", "", "");
            form.Show();
            Application.DoEvents();
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            // One row each for tafsili2 1111 and 1112.
            Assert.Equal(2, grid1.Rows.Count);
            // The row order is not fixed, so a is the index of the row whose code Tag is 1111.
            int a = grid1["code", 0].Tag.ToString() == "1111" ? 0 : 1;
            Assert.Equal(300.0, Convert.ToDouble(grid1["bedehkar", a].Value));
            Assert.Equal(100.0, Convert.ToDouble(grid1["bestankar", a].Value));
            // 1111's remainder is 300 − 100 = 200 on the debit side, giving "بد". 1112's 50 credit
            // gives "بس".
            Assert.Equal("بد", grid1["mahiat", a].Value);
            Assert.Equal("بس", grid1["mahiat", 1 - a].Value);

            string ledger = null;
            Ui.OnDialog = dialog =>
            {
                DataGridView lines = Get<DataGridView>(dialog, "grid1");
                // Records the opened dialog's type, its row count, and the remainder and side from
                // its last row.
                ledger = dialog.GetType().Name + " " + lines.Rows.Count + " " + lines["mandeh", lines.Rows.Count - 1].Value + " " + lines["mahiat", lines.Rows.Count - 1].Value;
            };
            Ui.Run(() =>
            {
                grid1.CurrentCell = grid1["code", a];
                // NextLevel opens the lines behind the current balance row.
                Call(form, "NextLevel");
            });
            // Daftar shows 1111's two lines in range. The last row's remainder is 300 − 100 = 200
            // on the debit side.
            Assert.Equal("Daftar 2 200 بد", ledger);
            form.Close();
        }

        /// <summary>The level-2 balance writes its accounts in a font taller than the row; the text is drawn all the same.</summary>
        [Fact]
        public void TheLevelTwoBalanceShowsItsAccountNames()
        {
            Start();
            Sql("insert into shHeader (pk, code, date, status, type, fpCode) values (1, 1, '1403/02/01', 2, 1, 1)");
            Sql("insert into shBody (headerPK, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, fpCode) values (1, 1, 12, 111, 1111, 0, 0, 'الف', 300, 0, 1)");
            Tafsili2 form = new Tafsili2("1403/01/01", "1403/12/30", "1", "12", "111", "", "");
            form.Show();
            Application.DoEvents();
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            // Display rectangle of row 0's name cell. Only pixels inside it are examined.
            Rectangle cell = grid1.GetCellDisplayRectangle(grid1.Columns["name"].Index, 0, false);
            using (Bitmap image = new Bitmap(grid1.Width, grid1.Height))
            {
                // DrawToBitmap renders the grid off screen, so the check does not depend on the
                // window being visible.
                grid1.DrawToBitmap(image, new Rectangle(Point.Empty, grid1.Size));
                int ink = 0;
                // A 2-pixel inset skips the cell borders, so only text can count as ink.
                for (int x = cell.Left + 2; x < cell.Right - 2; x++)
                    for (int y = cell.Top + 2; y < cell.Bottom - 2; y++)
                        if (image.GetPixel(x, y).GetBrightness() < 0.3f)
                            ink++;
                // More than 20 pixels darker than brightness 0.3 is taken as drawn text.
                Assert.True(ink > 20, "no text drawn in the account name cell");
            }
            form.Close();
        }

        [Fact]
        public void TheLevelThreeBalanceAndTheAccountsVoucherListSumTheirLines()
        {
            Start();
            Sql("insert into tafsili3 (pk, code, name, fpCode, tafsili2pk) values (5, 1, 'پروژه', 1, 1111)");
            Sql("insert into shHeader (pk, code, date, status, type, fpCode) values (1, 1, '1403/02/01', 2, 1, 1)");
            // Lines on tafsili3 5 under tafsili2 1111: debit 70 and credit 20.
            Sql("insert into shBody (headerPK, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, description, bedehkar, bestankar, fpCode) values "
                + "(1, 1, 12, 111, 1111, 5, 0, 'الف', 70, 0, 1), (1, 1, 12, 111, 1111, 5, 0, 'ب', 0, 20, 1)");
            // The form is never shown. Its table is read straight after construction.
            Tafsili3 level3 = new Tafsili3("1403/01/01", "1403/12/30", "1", "12", "111", "1111", "", "");
            DataTable rows = Get<DataTable>(level3, "table");
            Assert.Single(rows.Rows);
            // Remainder 70 − 20 = 50 on the debit side.
            Assert.Equal(50.0, Convert.ToDouble(rows.Rows[0]["mandeh"]));
            Assert.Equal("بد", rows.Rows[0]["mahiat"]);
            // Lists vouchers on the account path kol 1, moeen 12, tafsili1 111, tafsili2 1111.
            AsnadListDate list = new AsnadListDate("tafsili2", 1, 12, 111, 1111, 0, 0);
            DataTable vouchers = Get<DataTable>(list, "table");
            Assert.Single(vouchers.Rows);
            // One row for the single voucher, with its debit total of 70. The credit line adds no
            // debit.
            Assert.Equal(70.0, Convert.ToDouble(vouchers.Rows[0]["bedehkar"]));
        }

        /// <summary>Floating tags of the lines: a line's dialog closed without تائید leaves that line's tags (not the last accepted
        /// line's), and the toolbar's شناور writes only its ticked rows on each line, as the header keeps them.</summary>
        [Fact]
        public void FloatingTagsOfALineAndOfTheToolbarKeepOnlyWhatIsTicked()
        {
            Start();
            Sql("insert into contacts (pk, haname, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (1, 'الف', 1, 11, 0, 0, 0, 0, 1), (2, 'ب', 2, 21, 0, 0, 0, 0, 1)");
            SanadHesabdari form = Open();
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "الف", 1000, 0 }, new object[] { 2L, 21L, "ب", 0, 600 }, new object[] { 3L, 0L, "صندوق", 0, 400 });
            DataGridView grid1 = Get<DataGridView>(form, "grid1");
            for (int i = 0; i < 3; i++)
                Call(form, "SetShenavarElementsRow", i);
            Assert.Equal("sandoq:1", grid1["shenavarText", 2].Value);
            // Handles the tag dialog by unticking the ashkhas row for pk 2 in its bound table and
            // confirming with buttonX1.
            Action<Form> untick = d =>
            {
                DataTable tags = (DataTable)Get<DataGridView>(d, "grid1").DataSource;
                tags.Select("group = 'ashkhas' and pk = 2")[0]["tik"] = false;
                Get<Button>(d, "buttonX1").PerformClick();
            };
            Ui.OnDialog = untick;
            Ui.Run(() => Call(form, "grid1_CellContentClick", grid1, new DataGridViewCellEventArgs(grid1.Columns["shenavar"].Index, 1)));
            Ui.OnDialog = null;
            Ui.Run(() => Call(form, "grid1_CellContentClick", grid1, new DataGridViewCellEventArgs(grid1.Columns["shenavar"].Index, 2)));
            Assert.Equal("", grid1["shenavarText", 1].Value);
            Assert.Equal("sandoq:1", grid1["shenavarText", 2].Value);
            Ui.OnDialog = untick;
            // The toolbar dialog gets the same untick before confirming.
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton30").PerformClick());
            Ui.OnDialog = null;
            Save(form);
            long pk = Convert.ToInt64(Select("select max(pk) as pk from shHeader").Rows[0]["pk"]);
            // The header keeps the ticked tags: ashkhas 1 and sandoq 1.
            Assert.Equal("ashkhas:1,sandoq:1", Select("select shenavar from shHeader where pk = @pk", "@pk", pk).Rows[0]["shenavar"]);
            DataTable lines = Select("select shenavar from shBody where headerPK = @pk order by radif", "@pk", pk);
            Assert.Equal(new[] { "ashkhas:1,sandoq:1", "ashkhas:1,sandoq:1", "sandoq:1,ashkhas:1" }, lines.Rows.Cast<DataRow>().Select(r => r["shenavar"].ToString()));
            form.Close();
        }

        /// <summary>A picture attached to a voucher through تصاویر is still there after the voucher is opened and saved again.</summary>
        [Fact]
        public void PicturesOfAVoucherSurviveAnEdit()
        {
            Start();
            SanadHesabdari form = Open();
            NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "دریافت نقد", 1000, 0 }, new object[] { 2L, 21L, "فروش نقدی", 0, 1000 });
            // Four arbitrary bytes, compared element by element after the round trip.
            byte[] picture = { 1, 2, 3, 250 };
            Ui.OnDialog = d =>
            {
                // Adds the picture to Public.ImageList.tbl while the images dialog of
                // toolStripButton24 is open.
                DataRow row = Public.ImageList.tbl.NewRow();
                row["image"] = picture;
                Public.ImageList.tbl.Rows.Add(row);
            };
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton24").PerformClick());
            Ui.OnDialog = null;
            Save(form);
            long pk = Convert.ToInt64(Select("select max(pk) as pk from shHeader").Rows[0]["pk"]);
            // Reopening and saving again must not drop or duplicate the stored picture.
            Load(form, pk);
            Save(form);
            // Reads the pictures stored for this voucher pk under the key "sanadhesabdari".
            DataTable images = Class1.GetImage(pk, "sanadhesabdari", PublicVars.fpCode);
            Assert.Single(images.Rows);
            Assert.Equal(picture, images.Rows[0]["image"]);
            form.Close();
        }

        /// <summary>A voucher number typed a second time (the list checks the voucher code, which is the next one) keeps each voucher's own lines.</summary>
        [Fact]
        public void AVoucherNumberTypedTwiceKeepsEachVouchersLines()
        {
            Start();
            SanadHesabdari form = Open();
            for (int i = 0; i < 2; i++)
            {
                // The amounts differ by i, giving 1000 and 1001, so each voucher's lines can be
                // told apart.
                NewVoucher(form, "1403/02/10", new object[] { 1L, 11L, "دریافت", 1000 + i, 0 }, new object[] { 2L, 21L, "فروش", 0, 1000 + i });
                // Both saves are given the same number, 10.
                Get<TextBox>(form, "nTextBox1").Text = "10";
                Save(form);
            }
            // The left join keeps a header with no lines, which would show a count of 0 and fail
            // the check. total() returns 0.0 rather than null for such a header.
            DataTable vouchers = Select("select count(shBody.pk) as co, total(bedehkar) as bed, total(bestankar) as bes from shHeader left join shBody on shBody.headerPK = shHeader.pk group by shHeader.pk order by shHeader.pk");
            // Each header must hold exactly its own two lines, with totals 1000 and 1001.
            Assert.Equal(new[] { "2 1000 1000", "2 1001 1001" }, vouchers.Rows.Cast<DataRow>().Select(r => r["co"] + " " + Convert.ToDouble(r["bed"]) + " " + Convert.ToDouble(r["bes"])));
            form.Close();
        }

        /// <summary>The toolbar's شناور reaches lines that have no tag text yet; the voucher is saved balanced, on its accounts, with the tag on each line.</summary>
        [Fact]
        public void TheToolbarTagsReachLinesWithoutTagText()
        {
            Start();
            Sql("insert into contacts (pk, haname, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, fpCode) values (1, 'الف', 1, 11, 0, 0, 0, 0, 1)");
            SanadHesabdari form = Open();
            // Credit 700 on kol 2 comes first and debit 700 on kol 1 second. The amounts balance.
            NewVoucher(form, "1403/02/10", new object[] { 2L, 21L, "فروش", 0, 700 }, new object[] { 1L, 11L, "الف", 700, 0 });
            // Confirms the tag dialog without changing any ticks.
            Ui.OnDialog = d => Get<Button>(d, "buttonX1").PerformClick();
            Ui.Run(() => Get<ToolStripButton>(form, "toolStripButton30").PerformClick());
            Ui.OnDialog = null;
            // Any message shown must start with "Shenavar". No messages at all also passes.
            Assert.All(Ui.Shown, shown => Assert.StartsWith("Shenavar", shown));
            Save(form);
            DataTable lines = Select("select kol, moeen, bedehkar, bestankar, shenavar from shBody order by radif");
            // Both lines keep their accounts and amounts and get the "ashkhas:1" tag, although
            // neither had tag text before.
            Assert.Equal(new[] { "2 21 0 700 ashkhas:1", "1 11 700 0 ashkhas:1" }, lines.Rows.Cast<DataRow>().Select(r => r["kol"] + " " + r["moeen"] + " " + Convert.ToDouble(r["bedehkar"]) + " " + Convert.ToDouble(r["bestankar"]) + " " + r["shenavar"]));
            form.Close();
        }

        /// <summary>A voucher without lines opens with zero totals, and a level-2 balance without rows takes the Up and Enter keys.</summary>
        [Fact]
        public void AVoucherWithoutLinesAndABalanceWithoutRowsOpenEmpty()
        {
            Start();
            SanadHesabdari form = Open();
            long pk = SaveBalanced(form);
            // Header 90 is unbalanced (status 1) and has no lines in shBody.
            Sql("insert into shHeader (pk, code, hesabdariCode, mabna, date, status, type, fpCode) values (90, 7, 7, 7, '1403/02/12', 1, 1, 1)");
            Ui.Run(() => Call(form, "تماماسنادToolStripMenuItem_Click", null, EventArgs.Empty));
            // Loading the balanced voucher first puts non-zero totals on screen, which the empty
            // voucher must then clear.
            Load(form, pk);
            Load(form, 90);
            // The debit total falls back to "0" for a voucher without lines.
            Assert.Equal("0", Get<Label>(form, "totalBedLBL").Text);
            form.Close();

            // No shBody rows exist in this test, so the balance grid opens empty.
            Tafsili2 balance = new Tafsili2("1403/01/01", "1403/12/30", "1", "12", "111", "", "");
            balance.Show();
            Application.DoEvents();
            Ui.Run(() =>
            {
                // Key handling on the empty grid is called with a null sender. The test passes as
                // long as neither key throws.
                Call(balance, "grid1_KeyDown", null, new KeyEventArgs(Keys.Up));
                Call(balance, "grid1_KeyDown", null, new KeyEventArgs(Keys.Return));
            });
            balance.Close();
        }
    }
}
