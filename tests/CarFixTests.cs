/*
 * Integration tests of the car-workshop screens. Each test calls TestDatabase.Start, seeds rows
 * with plain SQL through Insert, then works a form as a user would: it sets the form's private
 * controls, found by name through Field, and calls its private event handlers through Handler,
 * before checking the rows written and the controls' state. Steps that can show a message or a
 * dialog run inside Ui.Run, with Ui.Answer and Ui.OnDialog set beforehand to choose the reply or
 * act on the dialog and set back right after, since both are static and stay for later steps.
 * Reception seeds the reception numbered 501 that most tests build on, and ServiceInvoice saves a
 * workshop invoice for it. The CRM tests start a Python server on free loopback ports and point
 * the app's settings at it.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Some form inputs (receptionPK, receptionCode, kolPK, kolCode, tamirkarPK) are static on the
    /// form classes, so a value set in one test stays until something sets it again.
    /// </summary>
    public class CarFixTests
    {
        static long Insert(string sql, params object[] values)
        {
            return MainAction.Execute(sql, PublicVars.publicConString, values);
        }

        /// <summary>
        /// Returns the query's single value as an object; callers pass it through Convert or
        /// ToString before comparing, so an assert does not rest on the type the column was read
        /// as.
        /// </summary>
        static object Scalar(string sql)
        {
            return MainAction.PublicScalarParams(sql);
        }

        /// <summary>
        /// Reads an instance field, public or not, so a test can reach the designer's controls; a
        /// name that no longer exists makes GetField return null and the call fail with
        /// NullReferenceException, and a field of another type fails the cast.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls a non-public instance handler with the form as sender, as its own event would;
        /// public methods are not searched, and an exception thrown inside reaches the test wrapped
        /// in TargetInvocationException.
        /// </summary>
        static void Handler(object form, string name, EventArgs e)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, e });
        }

        /// <summary>
        /// A new KeyEventArgs for Return, the same key value as Enter, on every read, so a flag a
        /// handler sets on one press does not carry into the next.
        /// </summary>
        static KeyEventArgs Enter
        {
            get { return new KeyEventArgs(Keys.Return); }
        }

        /// <summary>Opens the reception screen on a saved reception, as its list does.</summary>
        static CarFix.Reception OpenReception(long pk, long code)
        {
            CarFix.Reception form = new CarFix.Reception();
            // Reception_Activated loads whatever these static fields name, as the test that swaps
            // them on an open form shows, so they are set before the handler runs.
            CarFix.Reception.receptionPK = pk;
            CarFix.Reception.receptionCode = code;
            // Activated is raised by hand after Show so the load does not depend on the window
            // system activating the form.
            Ui.Run(() => { form.Show(); Handler(form, "Reception_Activated", EventArgs.Empty); });
            return form;
        }

        /// <summary>The dossiers a reception needs, one row each; returns the reception pk (number 501).</summary>
        static long Reception()
        {
            // Each table the reception points at gets its row first, and the returned pks feed the
            // parameters of the reception insert below.
            long type = Insert("insert into carType (description, name, fpCode) values ('sedan', 'sedan', 1)");
            long brand = Insert("insert into carBrand (description, name, fpCode) values ('peugeot', 'peugeot', 1)");
            long model = Insert("insert into carModel (description, brandPK, fpCode) values ('405', @b, 1)", "@b", brand);
            // These five tables get one row each with no pk kept, because the update below links
            // them by the literal value 1.
            foreach (string t in new[] { "carClass", "carTip", "carColor", "carGuarantee", "carBimeh" })
                Insert("insert into " + t + " (description, fpCode) values ('x', 1)");
            
            // The reception screen lists contacts as family then name, which the first test checks
            // as "rezaei ali".
            long customer = Insert("insert into contacts (HAName, HAFamily, type, fpCode) values ('ali', 'rezaei', 'customer', 1)");
            // pCode is always '501', so a test that calls this twice gives the second reception
            // another code itself, as the test with 502 does.
            long pk = Insert("insert into carreception (pCode, pdate, pTime, tahvilTime, fuelStatus, typePK, brandPK, modelPK, customerPK, shasiNo, motorNo, vin, malekProb, visitLastTimeTime, orderSpecialProductTime, productRecievedTime, visitSubmitTime, lastStartTime, visitLastTimeUser, orderSpecialProductUser, productRecievedUser, visitSubmitUser, fpCode) values ('501', '1403/02/10', '10:20:30', '12:00:00', 50, @t, @b, @m, @c, 'SH123', 'M77', 'VIN9', 'brake noise', '00:00', '00:00', '00:00', '00:00', '00:00', 1, 1, 1, 1, 1)",
                "@t", type, "@b", brand, "@m", model, "@c", customer);
            // No where clause: every reception in the table gets these links, so after a second
            // call both receptions point at pk 1 of each of the five tables.
            Insert("update carreception set classPK = 1, tipPK = 1, colorPK = 1, guaranteeTypePK = 1, bimehPK = 1, karshenasPK = 0");
            // Each tick and checkbox column named here is set to 0 on every row, so none starts
            // out ticked or null.
            foreach (string flag in new[] { "actionInternal", "actionMaintenance", "actionWarranty", "carWash", "customerRR", "customerWaiting", "delivery", "drive", "keepParts", "periodService", "visitLastTimeTik", "orderSpecialProductTik", "productRecievedTik", "visitSubmitTik" })
                Insert("update carreception set " + flag + " = 0");
            return pk;
        }

        [Fact]
        public void ReceptionShowsTheReceptionItsCallerChose()
        {
            TestDatabase.Start();
            long pk = Reception();
            // No delivery time and no visit recorded yet.
            Insert("update carreception set tahvilTime = null, visitLastTimeTime = null, visitSubmitTime = null, visitLastTimeUser = null, orderSpecialProductUser = null, productRecievedUser = null, visitSubmitUser = null");
            // With the times and users emptied above, the form loads a reception whose optional
            // fields are blank, and the asserts check only the fields that are filled.
            CarFix.Reception form = OpenReception(pk, 501);
            // The reception's pk is kept as a string in the Tag of rTextBox1.
            Assert.Equal(pk.ToString(), Field<TextBox>(form, "rTextBox1").Tag);
            Assert.Equal("SH123", Field<TextBox>(form, "textBox6").Text);
            Assert.Equal("brake noise", Field<TextBox>(form, "textBox9").Text);
            Assert.Equal("peugeot", Field<ComboBox>(form, "comboBox2").Text);
            // SelectedItem is compared with a string, so the customer list holds plain strings of
            // family and name rather than data rows.
            Assert.Equal("rezaei ali", Field<ComboBox>(form, "comboBox11").SelectedItem);
            form.Close();
        }

        [Fact]
        public void ReceptionWithAnIssuedInvoiceCannotBeSavedAgain()
        {
            TestDatabase.Start();
            long pk = Reception();
            // An invoice of type carfix naming this reception in carreceptionPK is what the form
            // must find; it still shows the reception's data, but buttonX1 and toolStripButton9,
            // the two save buttons of the later save test, are disabled.
            Insert("insert into factorHeader (code, factorType, carreceptionPK, fpCode) values (1, 'carfix', @r, 1)", "@r", pk);
            CarFix.Reception form = OpenReception(pk, 501);
            Assert.Equal("SH123", Field<TextBox>(form, "textBox6").Text);
            Assert.False(Field<Button>(form, "buttonX1").Enabled);
            Assert.False(Field<ToolStripItem>(form, "toolStripButton9").Enabled);
            form.Close();
        }

        [Fact]
        public void ReceptionLoadedAfterAnotherKeepsNoneOfItsTicksDatesOrOutTime()
        {
            TestDatabase.Start();
            long first = Reception();
            long second = Reception();
            // Both calls gave pCode '501'; the second becomes 502 so the codes tell them apart
            // when it is opened below.
            Insert("update carreception set pCode = '502' where pk = @p", "@p", second);
            long light = Insert("insert into Carcheragh (description, fpCode) values ('headlight', 1)");
            // The light is ticked for the first reception only, so row 0 of grid1 is ticked when
            // it loads and must be cleared for the second.
            Insert("insert into CarCheraghSubmit (cheraghPK, receptionpk, fpCode) values (@l, @r, 1)", "@l", light, "@r", first);
            // The first reception gets a delivery date, a factory date and an out time in carout;
            // the second has none, so each value shown for the first must be emptied on the
            // switch.
            Insert("update carreception set tahvilDate = '1403/02/12', getFactoryDate = '1403/02/11' where pk = @p", "@p", first);
            Insert("insert into carout (receptionpk, outTime, fpCode) values (@r, '16:00', 1)", "@r", first);
            CarFix.Reception form = OpenReception(first, 501);
            Assert.True(Convert.ToBoolean(Field<DataGridView>(form, "grid1")["tik1", 0].Value));
            Assert.Equal("1403/02/12", Field<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").GetDate());
            Assert.Equal("16:00", Field<TextBox>(form, "textBox21").Text);
            // The same open form is switched to the second reception by changing the static fields
            // and raising Activated again, with no new form.
            CarFix.Reception.receptionPK = second;
            CarFix.Reception.receptionCode = 502;
            Ui.Run(() => Handler(form, "Reception_Activated", EventArgs.Empty));
            Assert.Equal(second.ToString(), Field<TextBox>(form, "rTextBox1").Tag);
            Assert.False(Convert.ToBoolean(Field<DataGridView>(form, "grid1")["tik1", 0].Value));
            // The two dates and the out time are joined so that one assert checks all three are
            // empty.
            Assert.Equal("", Field<WindowsFormsControlLibrary1.Calendar>(form, "calendar1").GetDate() + Field<WindowsFormsControlLibrary1.Calendar>(form, "calendar3").GetDate() + Field<TextBox>(form, "textBox21").Text);
            form.Close();
        }

        [Fact]
        public void ReceptionClosesWithANoticeWhenNoCarTypeIsDefined()
        {
            TestDatabase.Start();
            // No car type row exists, since Reception() is not called in this test.
            CarFix.Reception form = new CarFix.Reception();
            // Earlier messages are dropped so Single counts only those shown while opening the
            // form.
            Ui.Shown.Clear();
            Ui.Run(() => form.Show());
            // After Show the form is expected to be disposed or hidden.
            Assert.True(form.IsDisposed || !form.Visible);
            Assert.Contains(Ui.Shown, s => s.Contains("نوع خودرو تعریف نشده است"));
            // Exactly one message: the notice about the missing car type and nothing after it.
            Assert.Single(Ui.Shown);
        }

        [Fact]
        public void DossierEditorAddsRenamesAndDeletesAndRefusesEmptyOrRepeatedNames()
        {
            TestDatabase.Start();
            CarFix.CarDossiers.CarColor form = new CarFix.CarDossiers.CarColor();
            // Shown outside Ui.Run, so opening this form is expected to raise no message or
            // dialog.
            form.Show();
            // Controls are found by type, not name: the first TextBox, grid and ToolStrip on the
            // form, with the strip's first item taken as add and its second as delete.
            TextBox box = form.Controls.OfType<TextBox>().First();
            DataGridView grid = form.Controls.OfType<DataGridView>().First();
            ToolStripItemCollection buttons = form.Controls.OfType<ToolStrip>().First().Items;
            // Four adds: two new names, "white" again, which must be refused with the notice
            // checked below, and an empty name, which must be refused too; the count of 2 proves
            // both refusals.
            foreach (string name in new[] { "white", "black", "white", "" })
            {
                box.Text = name;
                Ui.Run(() => buttons[0].PerformClick());
            }
            Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from carColor")));
            Assert.Contains(Ui.Shown, s => s.Contains("قبلا ثبت شده است"));
            // Row 0 is deleted and "white" must remain, so the grid has to list "black" first.
            grid.CurrentCell = grid["description", 0];
            // Yes confirms the delete; Answer goes back to OK straight after so later prompts are
            // not confirmed by accident.
            Ui.Answer = DialogResult.Yes;
            Ui.Run(() => buttons[1].PerformClick());
            Ui.Answer = DialogResult.OK;
            Assert.Equal("white", Scalar("select description from carColor"));
            form.Close();
        }

        [Fact]
        public void QCSavesEditsAndDeletesTheCheckOfAReception()
        {
            TestDatabase.Start();
            long reception = Reception();
            CarFix.QC form = new CarFix.QC();
            Ui.Run(() => form.Show());
            DataGridView list = Field<DataGridView>(form, "grid2");
            // The one seeded reception is the one row of grid2.
            Assert.Equal(1, list.Rows.Count);
            list.CurrentCell = list["code2", 0];
            // Enter on grid2 loads the current reception into the check fields; the next test
            // shows the save refusing without one.
            Ui.Run(() => Handler(form, "grid2_KeyDown", Enter));
            Field<CheckBox>(form, "checkBox7").Checked = true;
            Field<TextBox>(form, "textBox13").Text = "P4";
            Ui.Run(() => Field<Button>(form, "buttonX9").PerformClick());
            // The first save inserts the carqc row of this reception with the parking text.
            Assert.Equal("P4", Scalar("select tahvilParking from carqc where receptionPK = " + reception));

            // Loading again must bring back the saved tick, and saving P9 must update that same
            // row, as the count of 1 shows.
            Ui.Run(() => Handler(form, "grid2_KeyDown", Enter));
            Assert.True(Field<CheckBox>(form, "checkBox7").Checked);
            Field<TextBox>(form, "textBox13").Text = "P9";
            Ui.Run(() => Field<Button>(form, "buttonX9").PerformClick());
            Assert.Equal("P9", Scalar("select tahvilParking from carqc"));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from carqc")));

            // A third load, then the delete item answered Yes: the check row is gone.
            Ui.Run(() => Handler(form, "grid2_KeyDown", Enter));
            Ui.Answer = DialogResult.Yes;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton9").PerformClick());
            Ui.Answer = DialogResult.OK;
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from carqc")));
            form.Close();
        }

        [Fact]
        public void QCRefusesToSaveWithoutAReception()
        {
            TestDatabase.Start();
            CarFix.QC form = new CarFix.QC();
            Ui.Run(() => form.Show());
            // Cleared after Show, so only the messages of the save count.
            Ui.Shown.Clear();
            Ui.Run(() => Field<Button>(form, "buttonX9").PerformClick());
            Assert.Contains(Ui.Shown, s => s.Contains("سند پذیرش انتخاب نشده است"));
            // Refused: the notice is shown and no carqc row is written.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from carqc")));
            form.Close();
        }

        [Fact]
        public void PartsIssueOfAReceptionIsSavedWithItsLines()
        {
            TestDatabase.Start();
            long reception = Reception();
            // A unit, a scale with factors of 1 and a product with barcode 999 and buy price 50
            // let one scan of 999 add one line.
            long unit = Insert("insert into productsUnits (name, fpCode) values ('piece', 1)");
            long scale = Insert("insert into productsScale (littleUnit, bigScale, littleScale, fpCode) values (@u, 1, 1, 1)", "@u", unit);
            long product = Insert("insert into products (code, name, type, scale, barcode, buyPrice, fpCode) values (11, 'filter', 1, @s, '999', 50, 1)", "@s", scale);
            // The only warehouse, picked below as item 0 of comboBox1.
            Insert("insert into depo (code, name, fpCode) values (1, 'main', 1)");
            CarFix.CarResidHavaleh form = new CarFix.CarResidHavaleh("havalehcarfix");
            Ui.Run(() => form.Show());
            TextBox receptionBox = Field<TextBox>(form, "nTextBox3");
            receptionBox.Text = "501";
            // Any question asked while loading reception 501 is answered No.
            Ui.Answer = DialogResult.No;
            Ui.Run(() => Handler(form, "nTextBox3_KeyDown", Enter));
            // The reception's pk is kept as a string in the Tag of the box its number was typed
            // into.
            Assert.Equal(reception.ToString(), receptionBox.Tag);
            Field<TextBox>(form, "textBox2").Text = "999";
            // The barcode in textBox2 is read by the toolbar box's Enter handler and added as a
            // line.
            Ui.Run(() => Handler(form, "toolStripTextBox1_KeyDown", Enter));
            Field<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Ui.Answer = DialogResult.OK;
            // The saved document of type havalehcarfix keeps the reception's pk in relatedFactor.
            Assert.Equal(reception.ToString(), Scalar("select relatedFactor from factorHeader where factorType = 'havalehcarfix'").ToString());
            Assert.Equal(product, Convert.ToInt64(Scalar("select productPK from factorBody")));

            // The edit also renumbers the document; its lines are saved all the same.
            long document = Convert.ToInt64(Scalar("select pk from factorHeader"));
            // dPK is private; giving it the saved pk and raising Activated reopens that document
            // on the same form.
            FieldInfo dPK = form.GetType().GetField("dPK", BindingFlags.NonPublic | BindingFlags.Instance);
            dPK.SetValue(form, document);
            Ui.Run(() => Handler(form, "CarResidHavaleh_Activated", EventArgs.Empty));
            Field<TextBox>(form, "nTextBox1").Text = "77";
            DataGridView lines = Field<DataGridView>(form, "grid1");
            // The quantity is set in the cell and CellEndEdit is raised by hand, so the form
            // handles the edit as it would a typed 3.
            lines["littleUnitQuantity", 0].Value = "3";
            Handler(form, "grid1_CellEndEdit", new DataGridViewCellEventArgs(lines.Columns["littleUnitQuantity"].Index, 0));
            Ui.Answer = DialogResult.No;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Ui.Answer = DialogResult.OK;
            // Code 77 typed in nTextBox1 and the quantity of 3 are both saved on the same
            // document.
            Assert.Equal(77L, Convert.ToInt64(Scalar("select code from factorHeader where pk = " + document)));
            Assert.Equal(3.0, Convert.ToDouble(Scalar("select quantity from factorBody")));

            // Once an invoice is issued for it, the document opens locked.
            long invoice = Insert("insert into factorHeader (code, factorType, fpCode) values (1, 'carfix', 1)");
            // factorRH links the invoice to the document; that link is the only change before the
            // reopen, so it alone must lock the form.
            Insert("insert into factorRH (factorPK, rhPK, fpCode) values (@f, @r, 1)", "@f", invoice, "@r", document);
            dPK.SetValue(form, document);
            Ui.Run(() => Handler(form, "CarResidHavaleh_Activated", EventArgs.Empty));
            // Once opened locked, both the save item used above and toolStripButton3 are off.
            Assert.False(Field<ToolStripItem>(form, "toolStripButton2").Enabled);
            Assert.False(Field<ToolStripItem>(form, "toolStripButton3").Enabled);
            form.Close();
        }

        [Fact]
        public void ServiceIsSavedWithItsModelPriceAndTheTrialAllowsSixteen()
        {
            TestDatabase.Start();
            // Reception() is called for its one car model, the one row of the price grid.
            Reception();
            CarFix.CarDossiers.Khadamat form = new CarFix.CarDossiers.Khadamat();
            Ui.Run(() => form.Show());
            Field<TextBox>(form, "textBox1").Text = "oil change";
            Field<TextBox>(form, "nTextBox5").Text = "200000";
            // Row 0 of grid3 is the price for that model; the price goes in both its Value and its
            // Tag.
            DataGridView prices = Field<DataGridView>(form, "grid3");
            prices["price", 0].Value = "150000";
            prices["price", 0].Tag = "150000";
            // The sales account picked (the seeded kol 'فروش', pk 8) gets the service's own account under it.
            form.GetType().GetField("wichCom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "foroosh");
            CarFix.CarDossiers.Khadamat.kolPK = 8;
            CarFix.CarDossiers.Khadamat.kolCode = 62;
            Handler(form, "Khadamat_Activated", EventArgs.Empty);
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            // Services are products of type 2.
            long service = Convert.ToInt64(Scalar("select pk from products where type = 2 and name = 'oil change'"));
            Assert.Equal(150000.0, Convert.ToDouble(Scalar("select price from carfixKhadamatPrice where khedmatPK = " + service)));
            // The save created a moeen named after the service under kol 8 and linked it to the
            // product in shCoding's forooshKol and forooshMoeen.
            Assert.Equal("oil change", Scalar("select moeen.name from shCoding inner join moeen on moeen.pk = shCoding.forooshMoeen where shCoding.forooshKol = 8 and moeen.kolPK = 8 and productPK = " + service));

            // Fifteen more services, codes 100 to 114, make 16 with the one saved above.
            for (int i = 0; i < 15; i++)
                Insert("insert into products (code, name, type, fpCode) values (@c, 's', 2, 1)", "@c", 100 + i);
            // A code not yet used, so this save would add a seventeenth service.
            Field<TextBox>(form, "nTextBox1").Text = "999";
            Ui.Shown.Clear();
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            // Still 16: the save was refused and the message shown names ExamVersion.
            Assert.Equal(16L, Convert.ToInt64(Scalar("select count(*) from products where type = 2")));
            Assert.Contains(Ui.Shown, s => s.Contains("ExamVersion"));
            form.Close();
        }

        /// <summary>Types a service line (code 7, quantity, price 50000) on the invoice's services grid, as a user does.</summary>
        static void ServiceLine(CarFix.KhadamatFactor form, int row, string quantity)
        {
            DataGridView grid = Field<DataGridView>(form, "grid2");
            // The services grid is on the second tab, which is selected first.
            Field<DevComponents.DotNetBar.TabControl>(form, "tabControl1").SelectedTabIndex = 1;
            // The cells are filled in the order code, quantity, price; each is made current, given
            // its value, then validated, so the form handles each as a finished entry before the
            // next.
            foreach (string[] cell in new[] { new[] { "product1", "7" }, new[] { "littleUnitQuantity1", quantity }, new[] { "uniqPrice1", "50000" } })
            {
                grid.CurrentCell = grid[cell[0], row];
                grid[cell[0], row].Value = cell[1];
                // The event args carry the current cell's column index, the column just filled,
                // and the row passed in.
                Ui.Run(() => Handler(form, "grid2_CellValidated", new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, row)));
            }
        }

        /// <summary>A workshop invoice of reception 501 with a service line of 2 at 50000 (repairman 1), saved on the invoice form.</summary>
        static CarFix.KhadamatFactor ServiceInvoice()
        {
            // Service code 7 sells at 50000, with sahmSherkat 60 and sahmPeymankar 40 on the
            // product.
            Insert("insert into products (code, name, type, salePrice, sahmSherkat, sahmPeymankar, fpCode) values (7, 'tune up', 2, 50000, 60, 40, 1)");
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor("carfix", "new");
            Ui.Run(() => form.Show());
            // toolStripButton1 is clicked before anything is typed, as on every new invoice in
            // these tests.
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton1").PerformClick());
            Field<TextBox>(form, "nTextBox4").Text = "501";
            // Enter in nTextBox4 loads reception 501, whose customer the invoice takes.
            Ui.Run(() => Handler(form, "nTextBox4_KeyDown", Enter));
            ServiceLine(form, 0, "2");
            // The repairman picked in TamirkarList goes on the service line.
            CarFix.KhadamatFactor.tamirkarPK = 1;
            // Activated reads tamirkarPK and puts repairman 1 on the service line.
            Handler(form, "KhadamatFactor_Activated", EventArgs.Empty);
            Field<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/06/15");
            Ui.Shown.Clear();
            // Questions during the save get No; the payment dialog still opens afterwards, as
            // PaymentDialogAfterANewInvoiceIsGivenThatInvoice checks.
            Ui.Answer = DialogResult.No;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Ui.Answer = DialogResult.OK;
            // The form is returned still open; callers close it.
            return form;
        }

        [Fact]
        public void InvoiceOfAServiceIsSavedForItsCustomer()
        {
            TestDatabase.Start();
            long reception = Reception();
            long customer = Convert.ToInt64(Scalar("select customerPK from carreception"));
            CarFix.KhadamatFactor form = ServiceInvoice();
            long service = Convert.ToInt64(Scalar("select pk from products where code = 7"));
            // The invoice takes the reception's customer.
            Assert.Equal(customer, Convert.ToInt64(Scalar("select customerPK from factorHeader where factorType = 'carfix'")));
            Assert.Equal(service, Convert.ToInt64(Scalar("select productPK from factorBody where recordType = 'khadamat'")));
            // 2 × 50000 = 100000 on the line's totalPrice3.
            Assert.Equal(100000L, Convert.ToInt64(Scalar("select totalPrice3 from factorBody")));
            // Repairman 1, set through tamirkarPK, is stored on the line.
            Assert.Equal(1L, Convert.ToInt64(Scalar("select carFixUserPK from factorBody")));
            Assert.Equal(reception, Convert.ToInt64(Scalar("select receptionPK from CarFactorReceptionAssign")));
            // No message mentioning SQLite was shown during the save.
            Assert.DoesNotContain(Ui.Shown, s => s.Contains("SQLite"));
            // The save also posted voucher lines whose sourcePK is the invoice.
            Assert.True(Convert.ToInt64(Scalar("select count(*) from shBody where sourcePK = (select pk from factorHeader where factorType = 'carfix')")) > 0);
            form.Close();
        }

        [Fact]
        public void InvoiceToolbarItemsAreNotDrawnOverEachOther()
        {
            TestDatabase.Start();
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor("carfix", "new");
            Ui.Run(() => form.Show());
            // Only items on the main strip that are available and have a width; items moved to the
            // overflow menu are not on the strip to overlap.
            ToolStripItem[] items = Field<ToolStrip>(form, "toolStrip1").Items.Cast<ToolStripItem>()
                .Where(i => i.Placement == ToolStripItemPlacement.Main && i.Available && i.Width > 0).ToArray();
            // Every pair is compared, so any two items whose bounds intersect fail the test.
            foreach (ToolStripItem item in items)
                Assert.DoesNotContain(items, other => other != item && other.Bounds.IntersectsWith(item.Bounds));
            form.Close();
        }

        [Fact]
        public void InvoiceIsRefusedWhenAPartsLineHasNoWarehouseThoughItsServiceLineIsRight()
        {
            TestDatabase.Start();
            Reception();
            // One service and one part, and no warehouse row at all.
            long service = Insert("insert into products (code, name, type, fpCode) values (7, 'tune up', 2, 1)");
            long part = Insert("insert into products (code, name, type, fpCode) values (11, 'filter', 1, 1)");
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor("carfix", "new");
            Ui.Run(() => form.Show());
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton1").PerformClick());
            Field<TextBox>(form, "nTextBox4").Text = "501";
            Ui.Run(() => Handler(form, "nTextBox4_KeyDown", Enter));
            DataGridView parts = Field<DataGridView>(form, "grid1");
            // The cells are filled directly without validation, so each line has a product pk and
            // a quantity but the parts line has no warehouse.
            parts["product", 0].Value = "filter";
            parts["kalaPK", 0].Value = part;
            parts["quan", 0].Value = "1";
            DataGridView services = Field<DataGridView>(form, "grid2");
            services["product1", 0].Value = "tune up";
            services["kalaPK1", 0].Value = service;
            services["quan1", 0].Value = "1";
            Field<WindowsFormsControlLibrary1.Calendar>(form, "calendar2").SetDate("1403/06/15");
            Ui.Shown.Clear();
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Assert.Contains(Ui.Shown, s => s.Contains("انبار در خط شماره 1"));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from factorHeader")));
            form.Close();
        }

        [Fact]
        public void PartsLineTakesTheWarehousePickedInTheList()
        {
            TestDatabase.Start();
            Insert("insert into products (code, name, type, fpCode) values (11, 'filter', 1, 1)");
            long depo = Insert("insert into depo (code, name, fpCode) values (3, 'main', 1)");
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor("carfix", "new");
            Ui.Run(() => form.Show());
            DataGridView parts = Field<DataGridView>(form, "grid1");
            parts["product", 0].Value = "filter";
            // The depo cell of row 0 is current, as if the user were in it when the search opens.
            parts.CurrentCell = parts["depo", 0];
            // Accept is invoked on the dialog as it opens, taking its current row, here the only
            // warehouse.
            Ui.OnDialog = dialog => dialog.GetType().GetMethod("Accept", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
            // DepoSearch1 is given the caller's name and row 0, the row the asserts read.
            Ui.Run(() => new Public.DepoSearch1("KhadamatFactor", 0).ShowDialog());
            Ui.OnDialog = null;
            // Activated copies the pick into row 0: the pk into anbarPK and the name into depo.
            Handler(form, "KhadamatFactor_Activated", EventArgs.Empty);
            Assert.Equal(depo.ToString(), Convert.ToString(parts["anbarPK", 0].Value));
            Assert.Equal("main", parts["depo", 0].Value);
            form.Close();
        }

        [Fact]
        public void InvoiceIsRefusedInTrialModeAfterAHundred()
        {
            TestDatabase.Start();
            // Codes 1 to 100; the next save would be the 101st carfix invoice.
            for (int i = 0; i < 100; i++)
                Insert("insert into factorHeader (code, factorType, fpCode) values (@c, 'carfix', 1)", "@c", i + 1);
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor("carfix", "new");
            Ui.Run(() => form.Show());
            Ui.Shown.Clear();
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Assert.Contains(Ui.Shown, s => s.Contains("ExamVersion"));
            // Still 100: the save was refused with the ExamVersion message.
            Assert.Equal(100L, Convert.ToInt64(Scalar("select count(*) from factorHeader")));
            form.Close();
        }

        [Fact]
        public void PartsSalesReportListsTheGoodsSoldInTheRange()
        {
            TestDatabase.Start();
            // One scale with thirdScale 1, shared by both parts.
            long scale = Insert("insert into productsScale (name, thirdScale, fpCode) values ('unit', 1, 1)");
            long filter = Insert("insert into products (code, name, type, scale, fpCode) values (11, 'filter', 1, @s, 1)", "@s", scale);
            // No where clause: minForooshPrice 0 and buyPrice 80 go to filter, the only product
            // yet.
            Insert("update products set minForooshPrice = 0, buyPrice = 80");
            // Filter has a row of minimum-price history; belt, added below, has none.
            Insert("insert into ProductsMinForooshPriceHistory (date, time, price, productPK, fpCode) values ('1403/01/01', '10:00', 0, @p, 1)", "@p", filter);
            // One purchase (kharid) on 1403/02/01 and two workshop sales: 1403/03/05, inside the
            // range, and 1403/09/05, outside it.
            long buy = Insert("insert into factorHeader (code, factorType, date, time, active, fpCode) values (1, 'kharid', '1403/02/01', '10:00', 1, 1)");
            long sale = Insert("insert into factorHeader (code, factorType, date, time, active, fpCode) values (1, 'carfix', '1403/03/05', '10:00', 1, 1)");
            long late = Insert("insert into factorHeader (code, factorType, date, time, active, fpCode) values (2, 'carfix', '1403/09/05', '10:00', 1, 1)");
            Insert("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice2, totalPrice3, fpCode) values (@h, @p, 1, 10, 80, 800, 800, 1)", "@h", buy, "@p", filter);
            // Filter sells 3 on the invoice inside the range and 5 on the late one.
            Insert("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice2, totalPrice3, fpCode) values (@h, @p, 1, 3, 100, 300, 300, 1)", "@h", sale, "@p", filter);
            Insert("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice2, totalPrice3, fpCode) values (@h, @p, 1, 5, 100, 500, 500, 1)", "@h", late, "@p", filter);
            // A part whose minimum price never changed has no history.
            long belt = Insert("insert into products (code, name, type, scale, minForooshPrice, buyPrice, fpCode) values (12, 'belt', 1, @s, 0, 10, 1)", "@s", scale);
            Insert("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice2, totalPrice3, fpCode) values (@h, @p, 1, 4, 10, 40, 40, 1)", "@h", buy, "@p", belt);
            Insert("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice2, totalPrice3, fpCode) values (@h, @p, 1, 1, 20, 20, 20, 1)", "@h", sale, "@p", belt);
            // The range is all of month 03 of 1403.
            CarFix.Reports1.ForooshReport form = new CarFix.Reports1.ForooshReport("1403/03/01", "1403/03/31");
            Ui.Shown.Clear();
            Ui.Run(() => form.Show());
            DataGridView grid = Field<DataGridView>(form, "grid1");
            // No message at all, so a part without price history must not lead to an error notice.
            Assert.Empty(Ui.Shown);
            // Two rows, filter and belt; the purchase lines are not counted as sales.
            Assert.Equal(2, grid.Rows.Count);
            DataGridViewCell[][] rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().ToArray()).ToArray();
            Assert.Contains(rows, r => r.Any(c => Convert.ToString(c.Value) == "belt"));
            DataGridViewCell[] row = rows.First(r => r.Any(c => Convert.ToString(c.Value) == "filter"));
            Assert.Contains(row, c => Convert.ToString(c.Value) == "3");
            // 8 would be 3 + 5, filter's quantity had the 1403/09/05 sale been counted.
            Assert.DoesNotContain(row, c => Convert.ToString(c.Value) == "8");
            form.Close();
        }

        /// <summary>Starts the CRM stand-in (stubs/EvsaLiaCrm) on free ports and points evsaLiaServer and evsaLiaFtp at it
        /// (Mono keeps the read config in ConfigurationManager's configSystem).</summary>
        static string crmData;

        static System.Diagnostics.Process StartCrm()
        {
            // Climbs from the test output folder until one holds a stubs folder; TrimEnd drops the
            // ending separator so GetDirectoryName gives the parent: "/r/bin/Debug/" becomes
            // "/r/bin" after one step. With no stubs folder anywhere up the path, the loop ends in
            // an exception once the path runs out.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(root, "stubs")))
                root = System.IO.Path.GetDirectoryName(root.TrimEnd('/'));
            // The private configSystem and its Configuration are read so the app's loaded settings
            // can be changed in memory; nothing is saved to the config file.
            object system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var settings = ((System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system)).AppSettings.Settings;
            int[] ports = new int[2];
            // Twice, once for the server and once for FTP: a listener on port 0 gets a free port
            // from the system and is stopped at once so the CRM can bind that port.
            for (int i = 0; i < 2; i++)
            {
                var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                listener.Start();
                ports[i] = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // Removing first leaves exactly one value under each key.
                settings.Remove(i == 0 ? "evsaLiaServer" : "evsaLiaFtp");
                settings.Add(i == 0 ? "evsaLiaServer" : "evsaLiaFtp", "127.0.0.1:" + ports[i]);
            }
            // A new temp folder per start, remembered in crmData so a test can read the files the
            // CRM writes there.
            string data = crmData = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "crm-" + Guid.NewGuid().ToString("N"));
            // The Python server takes the data folder, the server port and the FTP port, in that
            // order; python3 has to be at /usr/bin.
            var crm = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/bin/python3", System.IO.Path.Combine(root, "stubs/EvsaLiaCrm/crm.py") + " " + data + " " + ports[0] + " " + ports[1]) { UseShellExecute = false });
            // Up to 50 tries 100 ms apart, about 5 seconds, until the server port accepts; if it
            // never does, the process is returned all the same.
            for (int i = 0; i < 50; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", ports[0]).Close(); break; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
            return crm;
        }

        [Fact]
        public void ReceptionSentToTheCrmComesBackWithItsNumber()
        {
            TestDatabase.Start();
            long pk = Reception();
            // The reception is given user 1 and an invoice before being sent.
            Insert("update carreception set userPK = 1");
            Insert("insert into factorHeader (code, factorType, carreceptionPK, fpCode) values (1, 'carfix', @r, 1)", "@r", pk);
            // using only disposes the Process object; the finally kills the Python server if it
            // still runs and waits for it, so it ends with the test even when an assert fails.
            using (var crm = StartCrm())
            try
            {
                Ui.Shown.Clear();
                // Sending reception 501 must show no message.
                Ui.Run(() => CarFix.EvsaLia.EvsaLiaCreate(pk));
                Assert.Empty(Ui.Shown);
                // Asked for a new id afterwards, the CRM gives 502.
                Assert.Equal(502L, CarFix.EvsaLia.GetEvsaLiaCRMNewID());
                // pCode is changed to 7; CorrectProblemPCodes must bring back 501.
                Insert("update carreception set pCode = 7");
                Ui.Run(CarFix.EvsaLia.CorrectProblemPCodes);
                Assert.Equal("501", Scalar("select pCode from carreception").ToString());
            }
            finally
            {
                if (!crm.HasExited)
                    crm.Kill();
                crm.WaitForExit();
            }
        }

        [Fact]
        public void MonthlyChartSumsGoodsAndServicesOfEachMonth()
        {
            TestDatabase.Start();
            long good = Insert("insert into products (code, name, type, fpCode) values (1, 'g', 1, 1)");
            long service = Insert("insert into products (code, name, type, fpCode) values (2, 's', 2, 1)");
            // Dates carry a time after a space; month 03 lands in index 2 and month 05 in index 4
            // of each Totals row, so the index is the month less one.
            long march = Insert("insert into factorHeader (code, factorType, date, fpCode) values (1, 'carfix', '1403/03/05 10:00', 1)");
            long may = Insert("insert into factorHeader (code, factorType, date, fpCode) values (2, 'foroosh', '1403/05/01 10:00', 1)");
            Insert("insert into factorBody (headerCode, productPK, totalPrice3, fpCode) values (@h, @p, 100, 1)", "@h", march, "@p", good);
            Insert("insert into factorBody (headerCode, productPK, totalPrice3, fpCode) values (@h, @p, 40, 1)", "@h", march, "@p", service);
            Insert("insert into factorBody (headerCode, productPK, totalPrice3, fpCode) values (@h, @p, 7, 1)", "@h", may, "@p", good);
            // Totals[0] sums goods (type 1) and Totals[1] services (type 2), over carfix and
            // foroosh invoices alike: 100 and 7 for goods, 40 and 0 for services.
            WindowsFormsControlLibrary1.Carfix.ForooshKPChart chart = new WindowsFormsControlLibrary1.Carfix.ForooshKPChart();
            // GetInfoLoad is called directly; the chart is never shown.
            chart.GetInfoLoad();
            Assert.Equal(100.0, chart.Totals[0][2]);
            Assert.Equal(7.0, chart.Totals[0][4]);
            Assert.Equal(40.0, chart.Totals[1][2]);
            Assert.Equal(0.0, chart.Totals[1][4]);
        }

        [Fact]
        public void ReceptionIsSavedWithItsTicksAndServicesAndEditedInPlace()
        {
            TestDatabase.Start();
            Reception();
            long light = Insert("insert into Carcheragh (description, fpCode) values ('headlight', 1)");
            long tool = Insert("insert into CarTools (description, fpCode) values ('jack', 1)");
            long service = Insert("insert into products (code, name, type, fpCode) values (7, 'tune up', 2, 1)");
            CarFix.Reception form = new CarFix.Reception();
            Ui.Run(() => form.Show());
            // Item 0 of every list on the form, so each list has a pick.
            foreach (string list in new[] { "comboBox11", "comboBox1", "comboBox2", "comboBox4", "comboBox5", "comboBox7", "comboBox8", "comboBox9" })
                Field<ComboBox>(form, list).SelectedIndex = 0;
            Field<TextBox>(form, "textBox6").Text = "SH777";
            // nTextBox5 is the reading saved as karkardNow: 12000 now, 15000 after the edit below.
            Field<TextBox>(form, "nTextBox5").Text = "12000";
            // Row 0 of each grid: the headlight, the jack and service 7, the only rows seeded.
            Field<DataGridView>(form, "grid1")["tik1", 0].Value = true;
            Field<DataGridView>(form, "grid6")["tik6", 0].Value = true;
            DataGridView services = Field<DataGridView>(form, "grid11");
            services["tik11", 0].Value = true;
            // The price typed for the ticked service is saved for this reception in
            // CarFixReceptionKarshenasKhadamat.
            services["price11", 0].Value = "90000";
            // buttonX1 saves a new reception.
            Ui.Run(() => Field<Button>(form, "buttonX1").PerformClick());
            form.Close();
            DataRow saved = MainAction.PublicSelect("select * from carreception where shasiNo = 'SH777'").Rows[0];
            long pk = Convert.ToInt64(saved["pk"]);
            // The new reception takes code 502, the one after the seeded 501.
            Assert.Equal("502", saved["pCode"].ToString());
            Assert.Equal(light, Convert.ToInt64(Scalar("select cheraghPK from CarCheraghSubmit where receptionpk = " + pk)));
            Assert.Equal(tool, Convert.ToInt64(Scalar("select toolsPK from CarToolsSubmit where receptionpk = " + pk)));
            Assert.Equal(90000.0, Convert.ToDouble(Scalar("select price from CarFixReceptionKarshenasKhadamat where khedmatPK = " + service + " and receptionPK = " + pk)));

            // Reopened with its pk and code.
            CarFix.Reception again = OpenReception(pk, 502);
            Assert.Equal("SH777", Field<TextBox>(again, "textBox6").Text);
            Assert.True(Convert.ToBoolean(Field<DataGridView>(again, "grid1")["tik1", 0].Value));
            Assert.True(Convert.ToBoolean(Field<DataGridView>(again, "grid11")["tik11", 0].Value));
            Field<TextBox>(again, "nTextBox5").Text = "15000";
            // toolStripButton9 saves the edit in place: still two receptions, the new reading
            // stored, and the light tick not written twice.
            Ui.Run(() => Field<ToolStripItem>(again, "toolStripButton9").PerformClick());
            again.Close();
            Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from carreception")));
            Assert.Equal(15000L, Convert.ToInt64(Scalar("select karkardNow from carreception where pk = " + pk)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from CarCheraghSubmit")));
        }

        [Fact]
        public void CarPlanMarksComeBackToTheReceptionAndAreSavedWithIt()
        {
            TestDatabase.Start();
            Reception();
            CarFix.Reception form = new CarFix.Reception();
            Ui.Run(() => form.Show());
            // Customer and brand are picked before the car plan opens.
            Field<ComboBox>(form, "comboBox11").SelectedIndex = 0;
            Field<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            // When the plan dialog opens, its private Mark handler gets a left click at 200,200 on
            // its first PictureBox, as if the user had clicked there.
            Ui.OnDialog = dialog =>
            {
                PictureBox picture = dialog.Controls.OfType<PictureBox>().First();
                dialog.GetType().GetMethod("Mark", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { picture, new MouseEventArgs(MouseButtons.Left, 1, 200, 200, 0) });
            };
            Ui.Run(() => Field<Button>(form, "buttonX6").PerformClick());
            Ui.OnDialog = null;
            // downMS holds the marked picture as bytes once the dialog closes.
            byte[] marked = Field<byte[]>(form, "downMS");
            Assert.NotNull(marked);
            Ui.Run(() => Field<Button>(form, "buttonX1").PerformClick());
            form.Close();
            // Saved as a new reception (code 502), its shematicDown column holds exactly those
            // bytes.
            Assert.Equal(marked, (byte[])Scalar("select shematicDown from carreception where pCode = '502'"));
        }

        [Fact]
        public void PartsReceiptCountsEachScanAndPostsAGoodsReceivedVoucher()
        {
            TestDatabase.Start();
            Reception();
            long unit = Insert("insert into productsUnits (name, fpCode) values ('piece', 1)");
            long scale = Insert("insert into productsScale (littleUnit, bigScale, littleScale, fpCode) values (@u, 1, 1, 1)", "@u", unit);
            Insert("insert into products (code, name, type, scale, barcode, buyPrice, fpCode) values (11, 'filter', 1, @s, '999', 50, 1)", "@s", scale);
            Insert("insert into depo (code, name, fpCode) values (1, 'main', 1)");
            // residcarfix opens the same form as a parts receipt rather than an issue.
            CarFix.CarResidHavaleh form = new CarFix.CarResidHavaleh("residcarfix");
            Ui.Run(() => form.Show());
            Field<TextBox>(form, "nTextBox3").Text = "501";
            Ui.Answer = DialogResult.No;
            Ui.Run(() => Handler(form, "nTextBox3_KeyDown", Enter));
            // Two scans of the same barcode must come to a quantity of 2 on the saved line.
            for (int scan = 0; scan < 2; scan++)
            {
                Field<TextBox>(form, "textBox2").Text = "999";
                Ui.Run(() => Handler(form, "toolStripTextBox1_KeyDown", Enter));
            }
            Field<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Ui.Answer = DialogResult.OK;
            form.Close();
            Assert.Equal(2.0, Convert.ToDouble(Scalar("select quantity from factorBody")));
            long header = Convert.ToInt64(Scalar("select pk from factorHeader where factorType = 'residcarfix'"));
            // Buy price 50 × 2 = 100 on the bedehkar side of this receipt's type 65 voucher lines.
            Assert.Equal(100.0, Convert.ToDouble(Scalar("select sum(bedehkar) from shBody where type = 65 and sourcePK = " + header)));
            // No type 66 voucher lines at all.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from shBody where type = 66")));
        }

        [Fact]
        public void InvoiceOpenedWithItsPkIsShownAndSavedAsAnEdit()
        {
            TestDatabase.Start();
            Reception();
            // A saved invoice of 2 × 50000 to start from.
            ServiceInvoice().Close();
            long invoice = Convert.ToInt64(Scalar("select pk from factorHeader where factorType = 'carfix'"));
            // The constructor with a pk and "carfix" opens the saved invoice for editing.
            CarFix.KhadamatFactor form = new CarFix.KhadamatFactor(invoice, "carfix");
            Ui.Run(() => form.Show());
            Assert.Equal("501", Field<TextBox>(form, "nTextBox4").Text);
            Assert.Equal("tune up", Field<DataGridView>(form, "grid2")["product1", 0].Value);
            ServiceLine(form, 0, "3");
            Ui.Shown.Clear();
            Ui.Answer = DialogResult.No;
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            Ui.Answer = DialogResult.OK;
            form.Close();
            Assert.DoesNotContain(Ui.Shown, s => s.Contains("SQLite"));
            // Still one header: the save edited the invoice instead of adding one.
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from factorHeader")));
            // 3 × 50000 = 150000, and the voucher carries it: the old 100000 line is gone.
            Assert.Equal(150000L, Convert.ToInt64(Scalar("select totalPrice3 from factorBody")));
            DataRow[] voucher = MainAction.PublicSelect("select bestankar from shBody where sourcePK = " + invoice).Rows.Cast<DataRow>().ToArray();
            Assert.Contains(voucher, r => Convert.ToDouble(r["bestankar"]) == 150000);
            Assert.DoesNotContain(voucher, r => Convert.ToDouble(r["bestankar"]) == 100000);
        }

        [Fact]
        public void CrmGetsTheDaysReceptionsAndTheEditedInvoiceUnderEvsaLia()
        {
            TestDatabase.Start();
            long pk = Reception();
            // Created today by user 1, so the day's send includes it.
            Insert("update carreception set userPK = 1, created = 1, createddate = @d", "@d", Class1.GetCurrentDate());
            // The evsalia customization turns on the CRM sends in the saves below.
            Insert("update settingPublic1 set customization = 1, customizationName = 'evsalia'");
            using (var crm = StartCrm())
            try
            {
                CarFix.CarResidHavaleh parts = new CarFix.CarResidHavaleh("havalehcarfix");
                Ui.Run(() => parts.Show());
                Ui.Shown.Clear();
                // buttonX2 on the parts form sends the day's receptions; afterwards the CRM's next
                // id is 502.
                Ui.Run(() => Field<Button>(parts, "buttonX2").PerformClick());
                parts.Close();
                Assert.Equal(502L, CarFix.EvsaLia.GetEvsaLiaCRMNewID());

                ServiceInvoice().Close();
                long invoice = Convert.ToInt64(Scalar("select pk from factorHeader where factorType = 'carfix'"));
                CarFix.KhadamatFactor form = new CarFix.KhadamatFactor(invoice, "carfix");
                Ui.Run(() => form.Show());
                ServiceLine(form, 0, "3");
                Ui.Answer = DialogResult.No;
                Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
                Ui.Answer = DialogResult.OK;
                form.Close();
                // The edit reaches the CRM as a file in its data folder, holding the reception's
                // code and the new total of 3 × 50000.
                string update = System.IO.File.ReadAllText(System.IO.Path.Combine(crmData, "factor/factor-update/factor-update.txt"));
                Assert.Contains("\"receptionCode\":\"501\"", update);
                Assert.Contains("\"totalPrice3\":150000", update);
            }
            finally
            {
                if (!crm.HasExited)
                    crm.Kill();
                crm.WaitForExit();
            }
        }

        [Fact]
        public void InvoiceIsDeletedWithItsLinesVouchersAndLinksAndTheCrmGetsItsDeleteFilesUnderEvsaLia()
        {
            TestDatabase.Start();
            Reception();
            Insert("update settingPublic1 set customization = 1, customizationName = 'evsalia'");
            using (var crm = StartCrm())
            try
            {
                ServiceInvoice().Close();
                long invoice = Convert.ToInt64(Scalar("select pk from factorHeader where factorType = 'carfix'"));
                // The pk of the one invoice line, the name of the delete file the CRM must get.
                long line = Convert.ToInt64(Scalar("select pk from factorBody"));
                CarFix.KhadamatFactor form = new CarFix.KhadamatFactor(invoice, "carfix");
                Ui.Run(() => form.Show());
                Ui.Shown.Clear();
                Ui.Answer = DialogResult.Yes;
                // Yes confirms the delete; the password dialog is passed by clicking its buttonX1.
                Ui.OnDialog = d => { if (d is GetPassword) Field<Button>(d, "buttonX1").PerformClick(); };
                Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton3").PerformClick());
                Ui.OnDialog = null;
                Ui.Answer = DialogResult.OK;
                form.Close();
                // An entry starting with GetPassword shows the password dialog was opened.
                Assert.Contains(Ui.Shown, s => s.StartsWith("GetPassword"));
                Assert.DoesNotContain(Ui.Shown, s => s.Contains("SQLite"));
                // Nothing is left of the invoice in any of these six tables, the voucher header
                // and lines included.
                foreach (string table in new[] { "factorHeader", "factorBody", "CarFactorReceptionAssign", "CarFactorKhadamatInfo", "shBody", "shHeader" })
                    Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from " + table)));
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(crmData, "factor/factor-delete/" + line)));
            }
            finally
            {
                if (!crm.HasExited)
                    crm.Kill();
                crm.WaitForExit();
            }
        }

        [Fact]
        public void ContactFormPicksAnAppointmentInTheWorkshopsPicker()
        {
            TestDatabase.Start();
            // One appointment row to pick.
            Insert("insert into carfixNobatdehi (haname, haFamily, mobile, nationalCode, fpCode) values ('reza', 'karimi', '0912', '123', 1)");
            Customization.CylaNo.ContactsSimple1 form = new Customization.CylaNo.ContactsSimple1();
            Ui.Run(() => form.Show());
            Form picker = null;
            // The picker that opens is kept and its private PickCurrent is called, taking its
            // current row.
            Ui.OnDialog = dialog => { picker = dialog; dialog.GetType().GetMethod("PickCurrent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null); };
            Ui.Run(() => Field<ToolStripItem>(form, "نوبتدهیتعمیرگاهخودروToolStripMenuItem").PerformClick());
            Ui.OnDialog = null;
            // Activated copies the picked appointment into the contact form.
            Handler(form, "ContactsSimple1_Activated", EventArgs.Empty);
            Assert.IsType<CarFix.CarNobatDehiSearch>(picker);
            // Family name and national code come from the appointment.
            Assert.Equal("karimi", Field<TextBox>(form, "textBox10").Text);
            Assert.Equal("123", Field<TextBox>(form, "textBox4").Text);
            form.Close();
        }
    

        /// <summary>The user picked with a reception's user button shows in that button's field when the reception is active again.</summary>
        [Fact]
        public void UserPickedWithAReceptionsUserButtonShowsInItsField()
        {
            TestDatabase.Start();
            Reception();
            CarFix.Reception form = new CarFix.Reception();
            Ui.Run(() => form.Show());
            // buttonX9 holds the focus, as it would after the user clicks it.
            Button button = Field<Button>(form, "buttonX9");
            button.Focus();
            // The picker's private buttonX1 is clicked as soon as it opens; the field is read
            // through typeof(PickerForm), so the dialog must be a PickerForm.
            Ui.OnDialog = d => ((Button)typeof(PickerForm).GetField("buttonX1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PerformClick();
            try
            {
                Ui.Run(() => button.PerformClick());
            }
            finally
            {
                // Reset even when the click throws, so later dialogs are not clicked through.
                Ui.OnDialog = null;
            }
            // Windows gives the focus back to the button when the dialog closes; Xvfb without a window manager does not.
            button.Focus();
            Handler(form, "Reception_Activated", EventArgs.Empty);
            // label55 gets user 1, its pk in Tag and its name as text; label54 keeps its designer
            // text, so only the focused button's field changed.
            Assert.Equal(1L, Convert.ToInt64(Field<Label>(form, "label55").Tag));
            Assert.Equal(Public.Class1.GetUserName(1), Field<Label>(form, "label55").Text);
            Assert.Equal("label54", Field<Label>(form, "label54").Text);
            form.Close();
        }

        /// <summary>A service typed by its code is saved on that service, whichever row of the list is selected.</summary>
        [Fact]
        public void ServiceEditedByItsCodeLeavesTheSelectedServicesPricesAlone()
        {
            TestDatabase.Start();
            Reception();
            long model = Convert.ToInt64(Scalar("select pk from carModel"));
            long selected = Insert("insert into products (code, name, type, salePrice, fpCode) values (7, 'tune up', 2, 0, 1)");
            long typed = Insert("insert into products (code, name, type, salePrice, fpCode) values (8, 'wash', 2, 0, 1)");
            Insert("insert into carfixKhadamatPrice (khedmatPK, modelPK, price, fpCode) values (@s, @m, 150000, 1)", "@s", selected, "@m", model);
            CarFix.CarDossiers.Khadamat form = new CarFix.CarDossiers.Khadamat();
            Ui.Run(() => form.Show());
            DataGridView list = Field<DataGridView>(form, "grid1");
            // The list's current row is 'tune up' (code 7), while the code typed below is 8.
            list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["pk"].Value) == selected).Cells["code"];
            Field<TextBox>(form, "nTextBox1").Text = "8";
            Field<TextBox>(form, "textBox1").Text = "wash";
            DataGridView prices = Field<DataGridView>(form, "grid3");
            // The new price for the only car model.
            prices["price", 0].Value = "90000";
            prices["price", 0].Tag = "90000";
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            form.Close();
            // 'tune up' keeps its 150000 and 'wash' gets 90000, so the save went to the service of
            // the typed code.
            Assert.Equal(150000.0, Convert.ToDouble(Scalar("select price from carfixKhadamatPrice where khedmatPK = " + selected)));
            Assert.Equal(90000.0, Convert.ToDouble(Scalar("select price from carfixKhadamatPrice where khedmatPK = " + typed)));
        }

        /// <summary>The payment dialog that follows a new invoice's save is given that invoice.</summary>
        [Fact]
        public void PaymentDialogAfterANewInvoiceIsGivenThatInvoice()
        {
            TestDatabase.Start();
            Reception();
            // -1 stays only if no payment dialog opened.
            long given = -1;
            // Records the headerPK of the payment dialog (BedehkarList) when it opens.
            Ui.OnDialog = d => { if (d is Kharidforoosh.BedehkarList) given = Field<long>(d, "headerPK"); };
            try
            {
                ServiceInvoice().Close();
            }
            finally
            {
                Ui.OnDialog = null;
            }
            // The dialog got the pk of the invoice just saved.
            Assert.Equal(Convert.ToInt64(Scalar("select pk from factorHeader where factorType = 'carfix'")), given);
        }

        /// <summary>A check whose stored times have a one-digit hour is read whole.</summary>
        [Fact]
        public void QCReadsStoredTimesWithAOneDigitHour()
        {
            TestDatabase.Start();
            Reception();
            CarFix.QC form = new CarFix.QC();
            Ui.Run(() => form.Show());
            DataGridView list = Field<DataGridView>(form, "grid2");
            list.CurrentCell = list["code2", 0];
            // Loads the reception; the save after it writes the carqc row changed below.
            Ui.Run(() => Handler(form, "grid2_KeyDown", Enter));
            Ui.Run(() => Field<Button>(form, "buttonX9").PerformClick());
            // Times written straight into the table with one-digit hours.
            Insert("update carqc set CallCustomerTime = '9:30', tahvilTime = '8:05', tahvilParking = 'P2'");
            Ui.Run(() => Handler(form, "grid2_KeyDown", Enter));
            // The minutes come out as 30 and 05 from '9:30' and '8:05', and the parking text of
            // the same row too.
            Assert.Equal("30", Field<MaskedTextBox>(form, "maskedTextBox8").Text);
            Assert.Equal("05", Field<MaskedTextBox>(form, "maskedTextBox5").Text);
            Assert.Equal("P2", Field<TextBox>(form, "textBox13").Text);
            form.Close();
        }

        /// <summary>A service whose "af" sales account (row 9) is picked at a kol gets its own moeen under that kol.</summary>
        [Fact]
        public void ServiceAfSalesAccountAtTheMoeenLevelLandsUnderItsKol()
        {
            TestDatabase.Start();
            // No Reception() here: only the service and the seeded kol 8 are needed.
            CarFix.CarDossiers.Khadamat form = new CarFix.CarDossiers.Khadamat();
            Ui.Run(() => form.Show());
            Field<TextBox>(form, "textBox1").Text = "alignment";
            // "afforoosh" in place of "foroosh" makes the pick the af sales account.
            form.GetType().GetField("wichCom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "afforoosh");
            CarFix.CarDossiers.Khadamat.kolPK = 8;
            CarFix.CarDossiers.Khadamat.kolCode = 62;
            Handler(form, "Khadamat_Activated", EventArgs.Empty);
            Ui.Run(() => Field<ToolStripItem>(form, "toolStripButton2").PerformClick());
            form.Close();
            // The new moeen named after the service sits under kol 8 and is linked through
            // shCoding's affKol and affMoeen.
            Assert.Equal("alignment", Scalar("select moeen.name from shCoding inner join moeen on moeen.pk = shCoding.affMoeen where shCoding.affKol = 8 and moeen.kolPK = 8"));
        }
    }
}
