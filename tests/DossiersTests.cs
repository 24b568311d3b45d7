/*
 * xUnit tests that open the dossier screens (contacts, goods and services, account codes, list
 * screens, a chart, receipts and payments) against a fresh test database, fill their private
 * controls through reflection, press their buttons and then check the saved rows with SQL. Most
 * tests start from TestDatabase.Start, either directly or through ContactLists or NewProduct, then
 * seed rows with MainAction.PublicIUD before driving a form. Get, Click, Run and Count are the
 * shared helpers. Tests change the static Ui.Answer and Ui.OnDialog around the steps that need
 * them and set them back to OK and null afterwards. Ui.Shown is cleared just before the step under
 * test.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dossiers;
using Dossiers.Contacts;
using Dossiers.Product;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test shares the static Ui hooks and the one test database. A test that sets Ui.Answer
    /// or Ui.OnDialog has to restore it, or the next test's dialogs would be answered the same way.
    /// </summary>
    public class DossiersTests
    {
        [Fact]
        public void ContactsScreensWriteNothingOnTheLastContactWhenANewOneFailsTheFieldCheck()
        {
            ContactLists();
            // A first contact is saved and closed beforehand, so a refused save that wrote onto
            // the last saved contact would show up in the debt-user count below.
            Run(() => NewContact("First", "One", "").Close());
            // The same steps run on the full screen and on the simple customer screen. The two
            // name their boxes differently, so `full` chooses between the names.
            foreach (Form form in new Form[] { new Contacts(), new ContactsSimple1("customer") })
            {
                Run(() => form.Show());
                Click(form, "toolStripButton1");
                bool full = form is Contacts;
                // Index 0 picks the single group 1, group 2 and VIP row that ContactLists seeds.
                // The third box differs between the two screens.
                foreach (string box in new[] { "comboBoxEx1", "comboBoxEx2", full ? "comboBoxEx4" : "comboBoxEx5" })
                    Get<ComboBox>(form, box).SelectedIndex = 0;
                Get<TextBox>(form, full ? "TXTHAName" : "textBox1").Text = "Second";
                // The national code here is only three digits long. With it and the ticked grid2
                // row below, the save must leave the database unchanged.
                Get<TextBox>(form, full ? "TXTHANationalCode" : "textBox4").Text = "123";
                // Ticks row 0 of grid2 in its tik2 column, so the refused save also has a ticked
                // row it could have written.
                Get<DataGridView>(form, "grid2")["tik2", 0].Value = true;
                Run(() => Click(form, "buttonX1"));
                Run(() => form.Close());
            }
            // Neither screen may have written a contact named Second.
            Assert.Equal(0, Count("select count(*) from contacts where haName = 'Second'"));
            // The one debt user row is the first contact's own (its saving user).
            Assert.Equal(1, Count("select count(*) from customersMotalebat"));
        }

        [Fact]
        public void ContactsSavesAnEditedTrainingRow()
        {
            ContactLists();
            Contacts form = NewContact("Ali", "Rezaei", "");
            long pk = Count("select pk from contacts where haName = 'Ali'");
            // The training row goes straight into the database after the form has saved the
            // contact. Only a reload through Grid11_Select brings it into the form.
            MainAction.PublicIUD("insert into contactsHAAmoozesh (fpCode, contactPK, haAmoozeshName) values (1, " + pk + ", 'welding')");
            DataGridView list = Get<DataGridView>(form, "grid11");
            // Column 1 of row 0 becomes current rather than column 0. Grid11_Select reads the
            // contact from the current row.
            list.CurrentCell = list[1, 0];
            // Grid11_Select is private and takes no arguments. It is invoked as a row click would
            // run it, loading the contact's fields and detail grids.
            form.GetType().GetMethod("Grid11_Select", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // Renames the loaded training row in the form's training grid. The save must update
            // that row rather than drop it or add a second one.
            Get<DataGridView>(form, "dataGridViewX2")["grdAmoozeshNAME", 0].Value = "welding 2";
            // Emptied before the save, so the joined messages given as the assertion text below
            // come only from that save.
            Ui.Shown.Clear();
            Run(() => Click(form, "buttonX1"));
            // Exactly one row with the new name must remain under this contact.
            Assert.True(Count("select count(*) from contactsHAAmoozesh where haAmoozeshName = 'welding 2' and contactPK = " + pk) == 1, string.Join(" | ", Ui.Shown));
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsScreensResolveEachTypedAccountCode()
        {
            ContactLists();
            // Two account codes are seeded so that a second typed code can be told apart from the
            // first.
            MainAction.PublicIUD("insert into kol (fpCode, code, name) values (1, 901, 'k901'), (1, 902, 'k902')");
            foreach (Form form in new Form[] { new Contacts(), new ContactsSimple1("customer") })
            {
                Run(() => form.Show());
                TextBox kol = Get<TextBox>(form, "kolTextBox");
                // 901 is typed and then replaced by 902. The label must follow the last code,
                // k902, and not keep the first lookup.
                kol.Text = "901";
                kol.Text = "902";
                Assert.Equal("k902", Get<Label>(form, "lKol").Text);
                // 999 has no kol row. The moeen and tafsili1 codes typed under it cannot resolve,
                // so the tafsili1 box must turn red.
                kol.Text = "999";
                Get<TextBox>(form, "moeenTextBox").Text = "1";
                Get<TextBox>(form, "tafsili1TextBox").Text = "1";
                Assert.Equal(System.Drawing.Color.Red, Get<TextBox>(form, "tafsili1TextBox").ForeColor);
                // A non-numeric code. The Return key handler on the kol box has to respond by
                // showing something whose text starts with KolSelect.
                kol.Text = "abc";
                Ui.Shown.Clear();
                // The two screens name the private key handler differently. It is called with the
                // kol box as sender and a Return key press.
                Run(() => form.GetType().GetMethod(form is Contacts ? "kolTextBox_KeyDown" : "kolTextBox1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { kol, new KeyEventArgs(Keys.Return) }));
                Assert.Contains(Ui.Shown, s => s.StartsWith("KolSelect"));
                Run(() => form.Close());
            }
        }

        [Fact]
        public void HesabMngAsksForTheCodeWhenAnEditClearsIt()
        {
            TestDatabase.Start();
            // Opens kol row pk 3 for editing. The group argument is 0 because an edit needs only
            // the row's pk.
            Dossiers.Mali.HesabMng form = new Dossiers.Mali.HesabMng("edit", "kol", 0, 3);
            Run(() => form.Show());
            // The code box is emptied, so the save must ask for a code instead of writing an empty
            // one.
            Get<NumericTextBox.NTextBox>(form, "textBox1").Text = string.Empty;
            Ui.Shown.Clear();
            Run(() => Click(form, "buttonX1"));
            // The Persian message string must appear among the shown texts.
            Assert.Contains(Ui.Shown, s => s.Contains("لطفا کد را وارد نمائید"));
            // After the refused save, row 3 must still hold code 11.
            Assert.Equal(11, Count("select code from kol where pk = 3"));
            form.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of the form by its designer name. The lookup uses the
        /// runtime type only, so a private field declared in a base class is not found. A misspelt
        /// name makes GetValue run on null and throw, and a wrong T throws on the cast.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Presses either kind of control the screens use. A tool-strip item and a button each get
        /// PerformClick; any other control type throws on the Button cast.
        /// </summary>
        static void Click(object form, string name)
        {
            object c = Get<object>(form, name);
            if (c is ToolStripItem)
                ((ToolStripItem)c).PerformClick();
            else
                ((Button)c).PerformClick();
        }

        /// <summary>Ui.Run, then disposes the dialogs it closed (Mono crashes finalizing a shown form left undisposed).</summary>
        static void Run(Action step)
        {
            // Collects every form that Ui reports through OnDialog while the step runs, so each
            // can be disposed afterwards.
            System.Collections.Generic.List<Form> dialogs = new System.Collections.Generic.List<Form>();
            // This replaces any OnDialog set before the call. Tests that need their own dialog
            // handler therefore call Ui.Run directly instead of Run.
            Ui.OnDialog = dialogs.Add;
            Ui.Run(step);
            // Cleared before the disposal, so a handler left in place cannot catch dialogs of
            // later steps.
            Ui.OnDialog = null;
            dialogs.ForEach(d => d.Dispose());
        }

        static long Count(string sql)
        {
            // Returns the first column of the first row as a long. It is used both for counts and
            // for single pk or code lookups. A query that returns no row throws, and so does one
            // whose value is DBNull.
            return Convert.ToInt64(MainAction.PublicSelect(sql).Rows[0][0]);
        }

        /// <summary>A fresh database with the lists a contact is saved with: a group 1 and 2, a VIP level.</summary>
        static void ContactLists()
        {
            // Each call starts from a fresh database, so counts asserted by a test include only
            // what that test wrote.
            TestDatabase.Start();
            MainAction.PublicIUD("insert into contactsGroups1 (fpCode, name) values (1, 'g1')");
            // group1PK 1 relies on the group inserted just above getting pk 1 in the fresh
            // database.
            MainAction.PublicIUD("insert into contactsGroups2 (fpCode, group1PK, name) values (1, 1, 'g2')");
            MainAction.PublicIUD("insert into contactsVIP (fpCode, name) values (1, 'vip')");
        }

        static Contacts NewContact(string name, string family, string nationalCode)
        {
            // The form is returned still open. Callers either close it or keep using it to select,
            // edit or delete the saved contact.
            Contacts form = new Contacts();
            Run(() => form.Show());
            // The new-record button has to come first. The boxes filled after it are the ones the
            // save reads for the new contact.
            Click(form, "toolStripButton1");
            Get<ComboBox>(form, "comboBoxEx1").SelectedIndex = 0;
            Get<ComboBox>(form, "comboBoxEx2").SelectedIndex = 0;
            Get<ComboBox>(form, "comboBoxEx4").SelectedIndex = 0;
            Get<TextBox>(form, "TXTHAName").Text = name;
            Get<TextBox>(form, "TXTHAFamily").Text = family;
            Get<TextBox>(form, "TXTHANationalCode").Text = nationalCode;
            // The save runs inside Run, so any message dialog it opens is disposed once it has
            // closed.
            Run(() => Click(form, "buttonX1"));
            return form;
        }

        [Fact]
        public void ContactsSavesAPersonAndShowsItAgain()
        {
            ContactLists();
            Ui.Shown.Clear();
            Contacts form = NewContact("Ali", "Rezaei", "0012345678");
            Assert.True(Count("select count(*) from contacts where haName = 'Ali' and haFamily = 'Rezaei' and haNationalCode = '0012345678'") == 1, string.Join(" | ", Ui.Shown));
            DataGridView list = Get<DataGridView>(form, "grid11");
            // The save has to refresh the list. The one saved contact is its only row.
            Assert.Equal(1, list.Rows.Count);
            // The name box is emptied first, so the assertion below proves that Grid11_Select
            // filled it again from the saved row.
            Get<TextBox>(form, "TXTHAName").Text = string.Empty;
            list.CurrentCell = list[1, 0];
            form.GetType().GetMethod("Grid11_Select", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Assert.Equal("Ali", Get<TextBox>(form, "TXTHAName").Text);
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsShowsTheSavedDetailRowsAndKeepsThemOnAnEdit()
        {
            ContactLists();
            Contacts form = NewContact("Ali", "Rezaei", "");
            long pk = Count("select pk from contacts where haName = 'Ali'");
            // A child row and a production-site row are inserted directly for the contact. An edit
            // must keep both.
            MainAction.PublicIUD("insert into contactsHAChild (fpCode, contactPK, haChildName, haChildGender) values (1, " + pk + ", 'Sina', 'm')");
            MainAction.PublicIUD("insert into contactsHOTolidi (fpCode, contactPK, hoTolidiName, hoTolidiKargahAddress) values (1, " + pk + ", 'plant', 'road 1')");
            DataGridView list = Get<DataGridView>(form, "grid11");
            list.CurrentCell = list[1, 0];
            form.GetType().GetMethod("Grid11_Select", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // Selecting the contact loads its children into dataGridViewX4, with Sina in row 0.
            Assert.Equal("Sina", Get<DataGridView>(form, "dataGridViewX4")["grdChildName", 0].Value);
            Get<TextBox>(form, "TXTHAFamily").Text = "Rezaee";
            Ui.Shown.Clear();
            // Saving a changed family name must not delete or duplicate the detail rows loaded
            // above. Each of the asserts below expects exactly one row.
            Run(() => Click(form, "buttonX1"));
            Assert.True(Count("select count(*) from contacts where haFamily = 'Rezaee'") == 1, string.Join(" | ", Ui.Shown));
            Assert.Equal(1, Count("select count(*) from contactsHAChild where haChildName = 'Sina' and contactPK = " + pk));
            Assert.Equal(1, Count("select count(*) from contactsHOTolidi where hoTolidiKargahAddress = 'road 1' and contactPK = " + pk));
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsExcelExportTakesTheColumnsOfTheContactsTable()
        {
            ContactLists();
            Contacts form = NewContact("Ali", "Rezaei", "");
            Ui.Shown.Clear();
            // toolStripButton10 fills radGridView1 for the export. Its column count must equal
            // that of a select * on contacts, with HAName among the columns.
            Run(() => Click(form, "toolStripButton10"));
            var columns = Get<Telerik.WinControls.UI.RadGridView>(form, "radGridView1").Columns;
            Assert.Equal(MainAction.PublicSelect("select * from contacts").Columns.Count, columns.Count);
            Assert.Equal("HAName", columns["HAName"].Name);
            // The export must show exactly one message.
            Assert.Single(Ui.Shown);
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsRefusesTheSeventeenthContactWithoutALock()
        {
            ContactLists();
            // Sixteen contacts with codes 1 to 16 and names c0 to c15 fill the count that is
            // allowed without a lock. The contact NewContact then tries to save is the
            // seventeenth.
            for (int i = 0; i < 16; i++)
                MainAction.PublicIUD("insert into contacts (fpCode, code, haName) values (1, " + (i + 1) + ", 'c" + i + "')");
            Ui.Shown.Clear();
            Form f = NewContact("Over", "Limit", "");
            Run(() => f.Close());
            Assert.Equal(16, Count("select count(*) from contacts"));
            // The refusal is seen as a shown text beginning with ExamVersion, and the table count
            // stays at 16.
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
        }

        [Fact]
        public void ContactsRefusesADuplicateNationalCodeWhenTheSettingAsks()
        {
            ContactLists();
            // Turns on the setting that refuses a national code already in use. The second
            // contact's save must then be refused.
            MainAction.PublicIUD("update settingAshkhasNoUser set nationalCodeTekrari = 1");
            Form a = NewContact("A", "One", "0012345678");
            Run(() => a.Close());
            Form b = NewContact("B", "Two", "0012345678");
            Run(() => b.Close());
            Assert.Equal(1, Count("select count(*) from contacts where haNationalCode = '0012345678'"));
        }

        [Fact]
        public void ContactsDeletesAContactButNotOneWithAnInvoice()
        {
            ContactLists();
            Form f = NewContact("Keep", "Invoice", "");
            Run(() => f.Close());
            Contacts form = NewContact("Drop", "Me", "");
            long keep = Count("select pk from contacts where haName = 'Keep'");
            // An invoice header that names Keep as its customer. This ties Keep to an invoice, so
            // its delete must be refused.
            MainAction.PublicIUD("insert into factorHeader (fpCode, customerPK, factorType) values (1, " + keep + ", 'foroosh')");
            DataGridView list = Get<DataGridView>(form, "grid11");
            Ui.Answer = DialogResult.Yes;
            // Every tik11 box is cleared, so each click of toolStripButton5 below is made with
            // exactly one row current.
            foreach (DataGridViewRow row in list.Rows)
                row.Cells["tik11"].Value = false;
            // Rows.Count is read again on every pass. If deleting Drop from row 0 refreshes the
            // list, the loop stops after one row, and Keep still has to be present.
            for (int i = 0; i < list.Rows.Count; i++)
            {
                list.CurrentCell = list[1, i];
                Run(() => Click(form, "toolStripButton5"));
            }
            Ui.Answer = DialogResult.OK;
            Assert.Equal(0, Count("select count(*) from contacts where haName = 'Drop'"));
            Assert.Equal(1, Count("select count(*) from contacts where haName = 'Keep'"));
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsSimple1SavesACustomerAndListsIt()
        {
            ContactLists();
            // The simple screen is opened for the customer type. The saved row must carry type
            // customer.
            ContactsSimple1 form = new ContactsSimple1("customer");
            Run(() => form.Show());
            Click(form, "toolStripButton1");
            Get<TextBox>(form, "textBox1").Text = "Sara";
            Get<TextBox>(form, "textBox10").Text = "Karimi";
            Get<TextBox>(form, "textBox7").Text = "09121234567";
            Ui.Shown.Clear();
            Run(() => Click(form, "buttonX1"));
            Assert.True(Count("select count(*) from contacts where haName = 'Sara' and type = 'customer'") == 1, string.Join(" | ", Ui.Shown));
            // The list shows family then name, so Karimi and Sara appear as Karimi Sara.
            Assert.Equal("Karimi Sara", Get<DataGridView>(form, "grid1")["name", 0].Value);
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsSimple1GivesEachNewCustomerTheNextMoeenUnderTheDefaultKol()
        {
            ContactLists();
            ContactsSimple1 form = new ContactsSimple1("customer");
            Run(() => form.Show());
            // Two customers are saved in turn on the same open form, each after its own new-record
            // click.
            foreach (string name in new[] { "Ali", "Sara" })
            {
                Click(form, "toolStripButton1");
                Get<TextBox>(form, "textBox1").Text = name;
                Run(() => Click(form, "buttonX1"));
            }
            // Joins each contact to its moeen row under the kol that contactsDefCodes names as the
            // default, ordered by contact code.
            DataTable moeen = MainAction.PublicSelect("select moeen.code, moeen.name from contacts join moeen on moeen.pk = contacts.moeen and moeen.kolPK = contacts.kol where contacts.kol = (select kol from contactsDefCodes) order by contacts.code");
            // Each new customer gets the next moeen code under that kol, named after it: Ali gets
            // 1 and Sara gets 2.
            Assert.Equal(new[] { "1 Ali", "2 Sara" }, moeen.Rows.Cast<DataRow>().Select(r => r["code"] + " " + r["name"]).ToArray());
            Run(() => form.Close());
        }

        [Fact]
        public void ContactsSimple1EditsAChosenCustomer()
        {
            ContactLists();
            // The customer is inserted directly with code 1, so the edit below has to update that
            // row rather than add one with a new code.
            MainAction.PublicIUD("insert into contacts (fpCode, code, publicCode, haName, haFamily, type, group1PK, group2PK, avaleDorePrice, saqfForoosh) values (1, 1, 7, 'Reza', 'Ahmadi', 'customer', 1, 1, 0, 0)");
            ContactsSimple1 form = new ContactsSimple1("customer");
            Run(() => form.Show());
            DataGridView list = Get<DataGridView>(form, "grid1");
            list.CurrentCell = list[1, 0];
            // grid1_Select is the simple screen's private handler for a row choice. It loads the
            // row at the current cell.
            form.GetType().GetMethod("grid1_Select", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Get<TextBox>(form, "textBox10").Text = "Ahmadian";
            Get<ComboBox>(form, "comboBoxEx5").SelectedIndex = 0;
            Ui.Shown.Clear();
            Run(() => Click(form, "buttonX1"));
            Assert.True(Count("select count(*) from contacts where haFamily = 'Ahmadian' and code = 1") == 1, string.Join(" | ", Ui.Shown));
            Run(() => form.Close());
        }

        [Fact]
        public void AshnaeeChartCountsTheContactsOfEachWay()
        {
            TestDatabase.Start();
            MainAction.PublicIUD("insert into contactsAshnaee (name) values ('web')");
            // Three contacts came through the same way. Two creation dates fall within the range
            // given to the chart, and the third is a year earlier.
            MainAction.PublicIUD("insert into contacts (fpCode, code, ashnaeePK, createDate) values (1, 1, 1, '1402/05/01 10:00'), (1, 2, 1, '1402/06/01 10:00'), (1, 3, 1, '1401/01/01 10:00')");
            AshnaeeChart1 form = new AshnaeeChart1("1402/01/01", "1402/12/29");
            form.Show();
            var chart = Get<WindowsFormsControlLibrary1.Carfix.ContactsAshnaeeChart>(form, "contactsAshnaeeChart1");
            // Only the two contacts inside the range are counted, so the single way's bar shows 2.
            Assert.Equal(2, chart.Bars[0].Value);
            Run(() => form.Close());
        }

        [Fact]
        public void HesabMngAddsAKolUnderAGroupAndHandsItsPkBack()
        {
            TestDatabase.Start();
            // Class1 creates the account group the new kol is placed under, and returns its pk.
            long group = new Class1().CreateHesabGroup(1, "assets");
            Dossiers.Mali.HesabMng form = new Dossiers.Mali.HesabMng("new", "kol", group, 0);
            Run(() => form.Show());
            Get<NumericTextBox.NTextBox>(form, "textBox1").Text = "17";
            Get<TextBox>(form, "textBox2").Text = "cash";
            Run(() => Click(form, "buttonX1"));
            // After the save, Derakhtvareh.retPK must hold the pk of the kol just written under
            // that group.
            Assert.Equal(Count("select pk from kol where name = 'cash' and groupPK = " + group), Dossiers.Mali.Derakhtvareh.retPK);
            form.Dispose();
        }

        /// <summary>A fresh database with a warehouse, a unit, two brands, a group and a price type of the type, and a new good named name saved on form at price (the price type's).</summary>
        /// <summary>Opens the first good of the list in the form, as a click on its row does.</summary>
        static void OpenFirstGood(Form form)
        {
            // The first good in grid1 is made current at column 1, and the private getInfo then
            // loads it into the form's fields.
            DataGridView list = Get<DataGridView>(form, "grid1");
            list.CurrentCell = list[1, 0];
            form.GetType().GetMethod("getInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        /// <summary>The goods screen (type 1) and the services screen (type 4).</summary>
        static readonly Tuple<Func<Form>, int>[] ProductScreens = { Tuple.Create<Func<Form>, int>(() => new Products(), 1), Tuple.Create<Func<Form>, int>(() => new Khadamat(), 4) };

        /// <summary>
        /// Starts a fresh database and seeds one price type of the given type, `existing` products
        /// with codes 1 onward, a group level, a warehouse, two brands, a unit and its scale. It
        /// then saves a new product on the form that `create` returns. The form is returned open,
        /// and Ui.Shown holds only the save's messages.
        /// </summary>
        static Form NewProduct(Func<Form> create, int type, string name, int existing = 0, string price = "0")
        {
            TestDatabase.Start();
            // The single price type gives the price grid one row, row 0, which SetPrice fills.
            MainAction.PublicIUD("insert into priceType (fpCode, code, name, type) values (1, 1, 'retail', " + type + ")");
            for (int i = 0; i < existing; i++)
                MainAction.PublicIUD("insert into products (fpCode, code, name, type) values (1, " + (i + 1) + ", 'p" + i + "', " + type + ")");
            MainAction.PublicIUD("insert into productGroupLevel (fpCode, name, parent, type) values (1, 'group', 0, " + type + ")");
            MainAction.PublicIUD("insert into depo (fpCode, code, name) values (1, 1, 'main')");
            MainAction.PublicIUD("insert into brand (fpCode, code, name) values (1, 1, 'b1')");
            MainAction.PublicIUD("insert into brand2 (fpCode, code, name) values (1, 1, 'b2')");
            MainAction.PublicIUD("insert into productsUnits (fpCode, name) values (1, 'unit')");
            MainAction.PublicIUD("insert into productsScale (fpCode, bigUnit, littleUnit, thirdUnit, bigScale, littleScale, thirdScale) values (1, 1, 1, 1, 1, 1, 1)");
            Form form = create();
            Run(() => form.Show());
            // Unlike in NewContact, the new-record click runs inside Run, so a dialog it opens
            // gets disposed.
            Run(() => Click(form, "toolStripButton1"));
            Get<Control>(form, "textBox1").Text = name;
            Get<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            // Only the goods screen (type 1) has the two brand boxes. The services screen is saved
            // without them.
            if (type == 1)
            {
                Get<ComboBox>(form, "comboBox3").SelectedIndex = 0;
                Get<ComboBox>(form, "comboBox6").SelectedIndex = 0;
            }
            // With the default price of 0, the tests that pass no price still save a price row.
            SetPrice(form, price);
            Ui.Shown.Clear();
            Run(() => Click(form, "toolStripButton2"));
            return form;
        }

        static void SetPrice(Form form, string price)
        {
            // Row 0 of grid2 is the single seeded price type. Its price2 cell gets the text in
            // both Value and Tag.
            DataGridView prices = Get<DataGridView>(form, "grid2");
            prices["price2", 0].Value = price;
            prices["price2", 0].Tag = price;
        }

        [Fact]
        public void ProductsSavesAGoodUnderAGroup()
        {
            Form f = NewProduct(() => new Products(), 1, "hammer");
            Run(() => f.Close());
            Assert.True(Count("select count(*) from products where name = 'hammer'") == 1, string.Join(" | ", Ui.Shown));
        }

        [Fact]
        public void ProductsSavesThePriceOfANewGood()
        {
            Form f = NewProduct(() => new Products(), 1, "saw", 0, "250");
            Run(() => f.Close());
            // The typed price of 250 must be stored against price type 1 for the new good's code.
            Assert.Equal(250, Count("select price from ProductToPriceType where priceTypeCode = 1 and productCode = (select code from products where name = 'saw')"));
        }

        [Fact]
        public void ProductsAddsToTheOpeningStockThroughItsPanel()
        {
            Form form = NewProduct(() => new Products(), 1, "nail");
            OpenFirstGood(form);
            // grid3 holds the good's opening stock rows, one per warehouse. Row 0 is the single
            // seeded warehouse.
            var stock = Get<Telerik.WinControls.UI.RadGridView>(form, "grid3");
            stock.CurrentRow = stock.Rows[0];
            Click(form, "toolStripDropDownButton1");
            Get<Control>(form, "nTextBox9").Text = "5";
            TextBox description = Get<TextBox>(form, "textBox8");
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(description, new object[] { new KeyEventArgs(Keys.Return) });
            // The applied quantity ends up in the cell's Tag, as 5.
            Assert.Equal(5.0, Convert.ToDouble(stock.Rows[0].Cells["quantity"].Tag));
            Run(() => form.Close());
        }

        [Fact]
        public void ProductsSavesAnOpeningStockTypedAtTwoHundredThousandAUnit()
        {
            Form form = NewProduct(() => new Products(), 1, "pump");
            OpenFirstGood(form);
            var stock = Get<Telerik.WinControls.UI.RadGridView>(form, "grid3");
            // Typed as a user types: the cell's editor gets the text and the next cell is entered.
            foreach (string[] cell in new[] { new[] { "price", "200000", "quantity" }, new[] { "quantity", "3", "arz" } })
                Run(() =>
                {
                    // Each entry gives the cell to edit, the text to type into its editor, and the
                    // cell to move to afterwards. Moving on commits the edit. Price is typed
                    // first, then quantity.
                    stock.CurrentCell = stock[cell[0], 0];
                    stock.BeginEdit(true);
                    stock.EditingControl.Text = cell[1];
                    stock.NotifyCurrentCellDirty(true);
                    stock.CurrentCell = stock[cell[2], 0];
                });
            Ui.Shown.Clear();
            Run(() => Click(form, "toolStripButton2"));
            // The save must write one opening-stock row for the good, carrying both typed values.
            DataTable saved = MainAction.PublicSelect("select price, quantity from productsAvvaleDore where productPK = " + Count("select pk from products where name = 'pump'"));
            Assert.True(saved.Rows.Count == 1, string.Join(" | ", Ui.Shown));
            Assert.Equal(200000.0, Convert.ToDouble(saved.Rows[0]["price"]));
            Assert.Equal(3.0, Convert.ToDouble(saved.Rows[0]["quantity"]));
            Run(() => form.Close());
        }

        [Fact]
        public void ProductsListsTheFeaturesOfItsFeaturesDialogAndSavesATickedCombinationOnAGood()
        {
            Form form = NewProduct(() => new Products(), 1, "shirt");
            OpenFirstGood(form);
            // Answers the features dialog the way a user would: it adds three rows to the dialog's
            // first control, a grid, filling the feature name and then its group, and presses its
            // second control. Ui.Run is called directly so this handler is not replaced.
            Ui.OnDialog = dialog =>
            {
                DataGridView grid = (DataGridView)dialog.Controls[0];
                foreach (string[] row in new[] { new[] { "Red", "Color" }, new[] { "Blue", "Color" }, new[] { "XL", "Size" } })
                    grid.Rows.Add(null, row[0], row[1]);
                ((Button)dialog.Controls[1]).PerformClick();
            };
            Ui.Run(() => Click(form, "toolStripDropDownButton2"));
            Ui.OnDialog = null;
            DataGridView features = Get<DataGridView>(form, "grid7");
            // grid7 lists the entered features ordered by group, then by feature. Red was entered
            // before Blue, yet Color Blue comes first.
            Assert.Equal(new[] { "Color Blue", "Color Red", "Size XL" }, features.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["group7"].Value + " " + r.Cells["feature7"].Value).ToArray());
            // Ticks Color Red and Size XL, which are rows 1 and 2 after the ordering.
            features["tik7", 1].Value = features["tik7", 2].Value = true;
            Get<Control>(form, "nTextBox16").Text = "1000";
            // Selects tabItem1 before buttonX7 adds the ticked combination with its amount of
            // 1000.
            Get<DevComponents.DotNetBar.TabControl>(form, "tabControl2").SelectedTab = Get<DevComponents.DotNetBar.TabItem>(form, "tabItem1");
            Run(() => Click(form, "buttonX7"));
            Run(() => Click(form, "toolStripButton2"));
            // The combination is stored as a dash before each ticked feature's pk. Pks 5 and 7,
            // for example, would give -5-7.
            Assert.Equal("-" + features["pk7", 1].Value + "-" + features["pk7", 2].Value, MainAction.PublicSelect("select featurePK from ProductFeatures").Rows[0][0]);
            Run(() => form.Close());
        }

        [Fact]
        public void ProductsRefusesTheSeventeenthGoodWithoutALock()
        {
            // Sixteen goods are seeded, so the good NewProduct saves is the seventeenth and must
            // be refused.
            Form f = NewProduct(() => new Products(), 1, "over", 16);
            Run(() => f.Close());
            Assert.Equal(16, Count("select count(*) from products"));
            Assert.Contains(Ui.Shown, s => s.StartsWith("ExamVersion"));
        }

        [Fact]
        public void ProductsDeletesAGoodButNotOneInAnInvoice()
        {
            Form form = NewProduct(() => new Products(), 1, "sold");
            Run(() => Click(form, "toolStripButton1"));
            Get<Control>(form, "textBox1").Text = "unsold";
            Get<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            Get<ComboBox>(form, "comboBox3").SelectedIndex = 0;
            Get<ComboBox>(form, "comboBox6").SelectedIndex = 0;
            Run(() => Click(form, "toolStripButton2"));
            MainAction.PublicIUD("insert into factorHeader (fpCode, factorType) values (1, 'foroosh')");
            // Adds an invoice line for the good named sold to the newest invoice header. The
            // header's pk is read back with max(pk).
            MainAction.PublicIUD("insert into factorBody (fpCode, headerCode, productPK) values (1, " + Count("select max(pk) from factorHeader") + ", " + Count("select pk from products where name = 'sold'") + ")");
            DataGridView list = Get<DataGridView>(form, "grid1");
            // Every listed good is ticked, so one delete click covers both. Only the unsold one
            // may go.
            foreach (DataGridViewRow row in list.Rows)
                row.Cells["tik1"].Value = true;
            Ui.Answer = DialogResult.Yes;
            Ui.Shown.Clear();
            Run(() => Click(form, "toolStripButton3"));
            Ui.Answer = DialogResult.OK;
            Assert.True(Count("select count(*) from products where name = 'unsold'") == 0, string.Join(" | ", Ui.Shown));
            Assert.Equal(1, Count("select count(*) from products where name = 'sold'"));
            Run(() => form.Close());
        }

        [Fact]
        public void KhadamatSavesAServiceOfType4()
        {
            Form f = NewProduct(() => new Khadamat(), 4, "tuning");
            Run(() => f.Close());
            Assert.Equal(1, Count("select count(*) from products where name = 'tuning' and type = 4"));
        }

        /// <summary>Types rows into a list screen (Group1, Depo, Bank1 ...) and saves them.</summary>
        static void List(NameList form, params string[] cells)
        {
            // The list screen's first control is its grid and its second is its save button. The
            // cells are written from column 1 onwards, leaving column 0 untouched.
            form.Show();
            DataGridView grid = (DataGridView)form.Controls[0];
            int row = grid.Rows.Add();
            for (int i = 0; i < cells.Length; i++)
                grid[i + 1, row].Value = cells[i];
            ((Button)form.Controls[1]).PerformClick();
            Run(() => form.Close());
        }

        /// <summary>A new good or service on its screen: its name, the seeded unit, the first brands.</summary>
        static Form SaveProduct(Form form, string name, Action<Form> stock = null)
        {
            // Seeds nothing itself. The warehouse, unit and brands it picks must already exist.
            Run(() => form.Show());
            Run(() => Click(form, "toolStripButton1"));
            Get<Control>(form, "textBox1").Text = name;
            Get<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            // The brand boxes exist only on the goods screen, as in NewProduct.
            if (form is Products)
            {
                Get<ComboBox>(form, "comboBox3").SelectedIndex = 0;
                Get<ComboBox>(form, "comboBox6").SelectedIndex = 0;
            }
            // An optional step that runs after the fields are filled and before the save, used to
            // type opening stock.
            if (stock != null)
                stock(form);
            Run(() => Click(form, "toolStripButton2"));
            return form;
        }

        [Fact]
        public void ContactBankGoodAndServiceMadeOnTheirScreensPostEveryVoucherLineToAnAccount()
        {
            TestDatabase.Start();
            // Each list is made on its own screen, in dependency order: the group 2 row names
            // group 1 by its code 1, and the warehouse, brands and bank follow.
            List(new Group1(), "g1");
            List(new Group2(), "g2", "1");
            List(new ContactsVIP(), "vip");
            List(new Dossiers.Depo.Depo(), "main", "1");
            List(new Brand(), "b1", "1");
            List(new Brand2(), "b2", "1");
            List(new Dossiers.Khazaneh.Bank1(), "ملت", "1234", "5678", "شرکت");
            // A contact to receive the invoice, receipt and payment below.
            Run(() => NewContact("Ali", "Rezaei", "").Close());
            // The opening stock goes into the warehouse's cells as their validation leaves them (2 at 200,000).
            Run(() => SaveProduct(new Products(), "hammer", form =>
            {
                var stock = Get<Telerik.WinControls.UI.RadGridView>(form, "grid3");
                // Each cell's Value holds the displayed text and its Tag holds the number.
                stock.Rows[0].Cells["quantity"].Value = "2";
                stock.Rows[0].Cells["quantity"].Tag = 2;
                stock.Rows[0].Cells["price"].Value = "200,000";
                stock.Rows[0].Cells["price"].Tag = 200000;
            }).Close());
            Run(() => SaveProduct(new Khadamat(), "tuning").Close());
            // Saving the good with opening stock has to write one invoice line of 2 at 200,000.
            Assert.True(Count("select count(*) from factorBody where quantity = 2 and uniqPrice = 200000") == 1, string.Join(" | ", Ui.Shown));
            long contact = Count("select pk from contacts where haName = 'Ali'");

            Ui.Answer = DialogResult.Yes;
            // Yes answers the invoice's confirmations and Accept handles its dialogs. Both are
            // reset before the receipt is made.
            Ui.OnDialog = KharidforooshTests.Accept;
            Kharidforoosh.MainFormFactor invoice = KharidforooshTests.NewInvoice("foroosh", 1, 1, 300000, 2, 1, 50000);
            KharidforooshTests.Click(invoice, "toolStripButton2");
            invoice.Close();
            Ui.OnDialog = null;
            Ui.Answer = DialogResult.OK;

            Khazaneh.Daryaft receipt = new Khazaneh.Daryaft();
            Run(() => receipt.Show());
            // The payer box gets the contact's pk in Tag and its display name in Text.
            Get<TextBox>(receipt, "textBox5").Tag = contact;
            Get<TextBox>(receipt, "textBox5").Text = "Rezaei Ali";
            Get<WindowsFormsControlLibrary1.Calendar>(receipt, "calendar1").SetDate("1403/06/15");
            Get<TextBox>(receipt, "textBox2").Text = "1001";
            Get<TextBox>(receipt, "textBox3").Text = "555";
            Get<WindowsFormsControlLibrary1.Calendar>(receipt, "calendar2").SetDate("1403/08/01");
            Get<ComboBox>(receipt, "comboBox1").SelectedIndex = 0;
            Get<TextBox>(receipt, "nTextBox4").Text = "250000";
            // A private handler gets the Enter key press on the amount box, as typing would send
            // it. The receipt is then saved.
            Run(() => receipt.GetType().GetMethod("nTextBox4_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(receipt, new object[] { receipt, new KeyPressEventArgs('\r') }));
            Run(() => Click(receipt, "buttonX1"));
            Run(() => receipt.Close());

            Khazaneh.Pardakht payment = new Khazaneh.Pardakht();
            Run(() => payment.Show());
            Get<TextBox>(payment, "textBox5").Tag = contact;
            Get<TextBox>(payment, "textBox5").Text = "Rezaei Ali";
            Get<WindowsFormsControlLibrary1.Calendar>(payment, "calendar1").SetDate("1403/06/15");
            var tabs = Get<DevComponents.DotNetBar.TabControl>(payment, "tabControl1");
            tabs.SelectedTab = tabs.Tabs["bank"];
            Get<ComboBox>(payment, "comboBox2").SelectedIndex = 0;
            Get<TextBox>(payment, "nTextBox9").Text = "40000";
            // buttonX14 adds the bank line, then buttonX1 saves the payment.
            Run(() => Click(payment, "buttonX14"));
            Run(() => Click(payment, "buttonX1"));
            Run(() => payment.Close());

            // Groups the voucher lines by type. For each type it sums debits and credits and
            // counts the lines whose kol is not a pk in kol.
            DataTable lines = MainAction.PublicSelect("select type, sum(bedehkar) as bed, sum(bestankar) as bes, sum(kol not in (select pk from kol)) as noAccount from shBody group by type order by type");
            // Exactly three voucher types must have been posted, with no others.
            Assert.Equal(new[] { "2", "4", "28" }, lines.Rows.Cast<DataRow>().Select(r => r["type"].ToString()).ToArray());
            foreach (DataRow r in lines.Rows)
            {
                // Every line must name an existing kol, and within each type the debits must equal
                // the credits.
                Assert.Equal(0L, Convert.ToInt64(r["noAccount"]));
                Assert.Equal(Convert.ToDouble(r["bed"]), Convert.ToDouble(r["bes"]));
            }
        }

        [Fact]
        public void KhadamatSavesAChangedPriceOnAnEdit()
        {
            Form form = NewProduct(() => new Khadamat(), 4, "wash", 0, "100");
            OpenFirstGood(form);
            // The changed price is written into the reopened service's price grid. The edit's save
            // must then replace 100 with 120.
            SetPrice(form, "120");
            Run(() => Click(form, "toolStripButton2"));
            Run(() => form.Close());
            Assert.Equal(120, Count("select price from ProductToPriceType where priceTypeCode = 1"));
        }

        [Fact]
        public void ProductsAndKhadamatSaveAChangedCodeOnAnEdit()
        {
            // NewProduct restarts the database on each pass, so the goods screen and the services
            // screen are checked separately.
            foreach (Tuple<Func<Form>, int> screen in ProductScreens)
            {
                Form form = NewProduct(screen.Item1, screen.Item2, "wash", 0, "100");
                OpenFirstGood(form);
                Get<Control>(form, "nTextBox1").Text = "7";
                Run(() => Click(form, "toolStripButton2"));
                Run(() => form.Close());
                Assert.Equal(7, Count("select code from products where name = 'wash'"));
                // The price row must follow the good to its new code 7.
                Assert.Equal(100, Count("select price from ProductToPriceType where productCode = 7"));
            }
        }

        [Fact]
        public void ProductsAndKhadamatSaveAFractionalMinimumForeignPriceUnderACommaCulture()
        {
            foreach (Tuple<Func<Form>, int> screen in ProductScreens)
            {
                Form form = NewProduct(screen.Item1, screen.Item2, "wash");
                OpenFirstGood(form);
                // The minimum foreign price is typed with a point as its separator.
                Get<Control>(form, "nTextBox10").Text = "1.5";
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // de-DE uses a comma as the decimal separator. The save must still store the typed
                // value as 1.5.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // The culture is restored in finally, so a failing save cannot leave it changed
                // for the tests that follow.
                try { Run(() => Click(form, "toolStripButton2")); }
                finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
                Run(() => form.Close());
                Assert.Equal(1.5, Convert.ToDouble(MainAction.PublicSelect("select minForooshPriceArz from products where name = 'wash'").Rows[0][0]));
            }
        }

        [Fact]
        public void ProductsAndKhadamatOpenAGoodMadeOnTheQuickPreInvoice()
        {
            foreach (Tuple<Func<Form>, int> screen in ProductScreens)
            {
                Form form = NewProduct(screen.Item1, screen.Item2, "wash");
                // As PishFactorQuick adds a good; the goods screen's menu turns one into a service.
                new Class1().SubmitProduct("zinc", "", "", "", "", 0, "", 0, 0, 0, 1, 1, 0, 1);
                MainAction.PublicIUD("update products set type = " + screen.Item2 + " where name = 'zinc'");
                // The private refresh is given an empty filter, so the list shows both wash and
                // zinc.
                form.GetType().GetMethod("grid1_Refresh", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "" });
                OpenFirstGood(form);
                DataGridView list = Get<DataGridView>(form, "grid1");
                // Row 1 of the refreshed list is zinc. Loading it must show zinc's own code in
                // nTextBox1.
                list.CurrentCell = list[1, 1];
                form.GetType().GetMethod("getInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.Equal(Count("select code from products where name = 'zinc'").ToString(), Get<Control>(form, "nTextBox1").Text);
                Run(() => form.Close());
            }
        }

        [Fact]
        public void KhadamatKeepsANewServiceWhenItsEmptySearchListIsClicked()
        {
            Form form = NewProduct(() => new Khadamat(), 4, "wash");
            Run(() => Click(form, "toolStripButton1"));
            Get<Control>(form, "textBox1").Text = "dry";
            Get<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            // A search that matches nothing, followed by a row-load call on the empty list. The
            // new service's typed fields must survive it.
            Get<Control>(form, "textBox4").Text = "no such";
            form.GetType().GetMethod("getInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Ui.Shown.Clear();
            Run(() => Click(form, "toolStripButton2"));
            Run(() => form.Close());
            // The service named dry must still be saved after the empty list was clicked.
            Assert.True(Count("select count(*) from products where name = 'dry'") == 1, string.Join(" | ", Ui.Shown));
        }

        [Fact]
        public void DepoSavesAWarehouse()
        {
            TestDatabase.Start();
            Dossiers.Depo.Depo form = new Dossiers.Depo.Depo();
            form.Show();
            DataGridView grid = (DataGridView)form.Controls[0];
            grid.Rows.Add();
            // The warehouse grid's name column takes the warehouse name. The save must stamp it
            // with fpCode 1.
            grid["name", 0].Value = "main";
            ((Button)form.Controls[1]).PerformClick();
            Assert.Equal(1, Count("select count(*) from depo where name = 'main' and fpCode = 1"));
            Run(() => form.Close());
        }

        [Fact]
        public void ProductsImportsTheOpeningStockWorkbookIntoTheCurrentPeriod()
        {
            Form form = NewProduct(() => new Products(), 1, "bolt");
            // The workbook as the Excel stand-in reads it: a header, then name (column 2), two quantities (4, 5), price (7).
            string file = System.IO.Path.GetTempFileName();
            // One header line and one data line, tab separated. The data line's two quantities, 2
            // and 3, are each to become an opening-stock row at 500.
            System.IO.File.WriteAllText(file, "h\tname\t\tq\tq\t\tprice\n1\tbolt\t\t2\t3\t\t500\n");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The file dialog gets the workbook's name typed and its Open button clicked.
            Ui.OnDialog = dialog =>
            {
                // Gathers the dialog's controls and their direct children. This reaches the
                // file-name combo box when it sits one level down.
                Control[] all = dialog.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToArray();
                all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            // Ui.Run is called directly so the file-dialog handler set just above is kept.
            Ui.Run(() => Click(form, "toolStripButton11"));
            Ui.OnDialog = null;
            System.IO.File.Delete(file);
            // The two quantities must be saved as two rows in the current period, the one
            // PublicVars.fpCode names.
            Assert.Equal(2, Count("select count(*) from productsAvvaleDore where price = 500 and quantity in (2, 3) and fpCode = " + PublicVars.fpCode));
            // The import must leave the thread's culture as it found it.
            Assert.Equal(culture, System.Threading.Thread.CurrentThread.CurrentCulture);
            Run(() => form.Close());
        }

        [Fact]
        public void ProductsRefusesAUserWithoutTheRightBeforeAskingForAWarehouse()
        {
            TestDatabase.Start();
            // Takes away the products right from every user.
            MainAction.PublicIUD("delete from usersAccess where lower(name) = 'products'");
            // With no warehouse the screen opens the warehouse form until one is made: one is made there.
            Ui.OnDialog = dialog => MainAction.PublicIUD("insert into depo (fpCode, code, name) values (1, 1, 'main')");
            Form form = new Products();
            Ui.Shown.Clear();
            Ui.Run(() => form.Show());
            Ui.OnDialog = null;
            // No shown text may start with Depo. The screen has to refuse before asking for a
            // warehouse.
            Assert.DoesNotContain(Ui.Shown, s => s.StartsWith("Depo"));
            form.Dispose();
        }
    }
}
