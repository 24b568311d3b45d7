/*
 * Holds the invoice form's shared state and start-up. It also holds the statics that pickers and
 * dialogs write to and the form reads on activation. Load titles the form by invoice type, closing
 * it for any other type, fills the number list, starts a new invoice and opens dPK if it was
 * given. Each activation consumes the pending statics and zeroes each one, so a pick is applied
 * once: a customer, an invoice to open, a receipt or issue to build from, a purchase request, and,
 * through ApplyPicks, a product, warehouse, discount, price or repairman for the current row. The
 * save path uses CheckData, SetShenavarElements, UpdateDPOnCustomerChange and
 * CreateBforooshFactor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

namespace Kharidforoosh
{
    // The state, start and helpers of the invoice form that its other pieces use and none of them holds.
    public partial class MainFormFactor
    {
        /// <summary>The fiscal period the invoice belongs to (the static print helpers read it too).</summary>
        private static long fpCode1
        {
            // Read anew on every use, so a change of the public period shows at once in queries
            // and new rows.
            get { return PublicVars.fpCode; }
        }

        /// <summary>
        /// Voucher-posting context for the invoice. SetShenavarElements re-ticks it, and it is
        /// stored on the header and passed to the SodooreAsnad posting calls.
        /// </summary>
        private DataTable shenavarTbl = new DataTable();

        /// <summary>Lines handed over from another document (FillFromCTDT).</summary>
        private DataTable ctdt = new DataTable();

        /// <summary>
        /// Consumed by MainForm_Activated, which clears it after GetInfoDarkhastKharid runs.
        /// </summary>
        private long darkhastKharidPK = 0;
        private long darkhastKharidCustomer = 0;
        private long exPK = 0;
        private string exType = string.Empty;
        private long factorHeaderPKForSession = 0;

        /// <summary>Written by the pickers and dialogs this form opens (GetPassword, ArzSelect, CustomerSelect, DepoSearch1, ProductSearch1, GetDoubleValue, PriceList1, TamirkarList).</summary>
        public static bool hasPermitToEditFactor;
        public static long tamirkarPK;
        public static long arzPK;
        public static string arzName;
        /// <summary>
        /// A value above 0 means a customer pick is pending. MainForm_Activated puts it into
        /// comboBox1 and sets it back to 0.
        /// </summary>
        public static long customerPK;
        public static string customerName;
        public static string depoName;
        public static string serial1;
        /// <summary>
        /// Kept as text. ApplyPicks uses it only when it parses as a number above 0, then sets it
        /// to "0" rather than empty.
        /// </summary>
        public static string takhfifValue;
        /// <summary>
        /// A value above 0 means a price pick is pending. ApplyPicks writes it to uniqPrice and
        /// sets it back to 0.
        /// </summary>
        public static double uPrice;

        /// <summary>Set by the caller after the constructor: the invoice to open.</summary>
        public static long dPK1;

        private void MainForm_Load(object sender, EventArgs e)
        {
            string title;
            // Any factorType outside these eight cases closes the form before the list is filled
            // or anything else runs.
            switch (factorType)
            {
                case "foroosh": title = "فاکتور فروش"; break;
                case "kharid": title = "فاکتور خرید"; break;
                case "bforoosh": title = "فاکتور برگشت از فروش"; break;
                case "bkharid": title = "فاکتور برگشت از خرید"; break;
                case "pamani": title = "پرداخت کالای امانی"; break;
                case "damani": title = "دریافت کالای امانی"; break;
                case "pishfactorforoosh": title = "پیش فاکتور فروش"; break;
                case "bkhadamatcarfix": title = "فاکتور برگشت خدمات"; break;
                default: Close(); return;
            }
            Text = title;
            // The depoOutBtn button is shown only for foroosh and bkharid.
            if (factorType == "foroosh" || factorType == "bkharid") depoOutBtn.Visible = true;
            user.Visible = factorType == "bkhadamatcarfix";
            RefreshFactorsList();
            comboBox3.SelectedIndex = 0;
            comboBox5.SelectedIndex = 0;
            // formLoadedCompletely turns true only after the list, the two combos and
            // toolStripButton1's click handler have run.
            toolStripButton1.PerformClick();
            formLoadedCompletely = true;
            // The invoice given in dPK is opened after the form is fully set up, so it replaces
            // the empty invoice the click above prepared.
            if (dPK > 0)
                OpenFactor(dPK);
        }

        /// <summary>Applies what other screens left in this form's statics, once each.</summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            if (customerPK > 0)
            {
                comboBox1.Tag = customerPK.ToString();
                comboBox1.Text = Class1.GetCustomerName(customerPK);
                customerPK = 0;
            }
            if (dPK1 > 0)
            {
                // The pk is copied and the static is zeroed before opening. An activation raised
                // while the invoice opens, such as one after a message box, then does not open it
                // a second time.
                long pk = dPK1;
                dPK1 = 0;
                OpenFactor(pk);
            }
            if (residHavalehPK > 0)
            {
                // An invoice built from a receipt or issue is new, so status is set before
                // GetInfoResidHavaleh fills the form. residHavalehPK1 keeps the pk for that call
                // after the pending value is cleared.
                status = "new";
                residHavalehPK1 = residHavalehPK;
                residHavalehPK = 0;
                GetInfoResidHavaleh();
            }
            if (darkhastKharidPK > 0)
            {
                GetInfoDarkhastKharid();
                // Unlike the other pending values, this one is cleared only after its handler has
                // run.
                darkhastKharidPK = 0;
            }
            // Row picks are applied last, after any invoice load that could replace the grid.
            ApplyPicks();
        }

        /// <summary>Puts the product, warehouse, discount, price or repairman chosen in a picker into the current row.</summary>
        private void ApplyPicks()
        {
            // With no current cell, nothing is written and the statics are left as they are, so
            // the pick applies on a later activation.
            if (grid1.CurrentCell == null)
                return;
            int row = grid1.CurrentCell.RowIndex;
            // A code of "0" counts as no pick.
            if (wichFocus == "product" && !string.IsNullOrEmpty(productCode) && productCode != "0")
            {
                grid1["kalaCode", row].Value = productCode;
                grid1["product", row].Value = productName;
                grid1["product", row].Tag = productCode;
                grid1["kalaPK", row].Value = productPk;
                grid1["serial", row].Value = serial1;
                // The row is flagged as changed.
                grid1["edited", row].Value = "1";
                productCode = string.Empty;
                productName = string.Empty;
            }
            if (wichFocus == "depo" && !string.IsNullOrEmpty(depoCode) && depoCode != "0")
            {
                grid1["depo", row].Value = depoCode + " " + depoName;
                grid1["depo", row].Tag = depoCode;
                grid1["anbarPK", row].Value = depoPk;
                depoCode = string.Empty;
                depoName = string.Empty;
            }
            // This is computed before uPrice is reset below, because resetting it would lose the
            // fact that a price was picked.
            bool priced = uPrice > 0;
            if (!string.IsNullOrEmpty(takhfifValue) && Class1.IsNumber(takhfifValue) && Convert.ToDouble(takhfifValue) > 0)
            {
                priced = true;
                // Tag keeps the raw number for calculation, and Value shows it formatted by
                // Class1.money.
                grid1["takhfifPrice", row].Tag = takhfifValue;
                grid1["takhfifPrice", row].Value = Class1.money(takhfifValue);
                takhfifValue = "0";
            }
            if (uPrice > 0)
            {
                grid1["uniqPrice", row].Tag = uPrice;
                grid1["uniqPrice", row].Value = Class1.money(uPrice.ToString());
                uPrice = 0;
            }
            if (tamirkarPK > 0)
            {
                grid1["user", row].Tag = tamirkarPK;
                grid1["user", row].Value = Class1.GetUserName(tamirkarPK);
                tamirkarPK = 0;
            }
            // A discount or price put in the row is counted as .NET does when the cell is left; Mono's grid validates only an edited cell.
            if (priced)
                grid1_CellValidated(grid1, new DataGridViewCellEventArgs(grid1.CurrentCell.ColumnIndex, row));
        }

        /// <summary>Fills the invoice number list of this type.</summary>
        private void RefreshFactorsList()
        {
            // Single quotes in factorType are doubled so it stays one SQL text literal. Because of
            // the inner join, an invoice whose customer has no Contacts row does not appear in the
            // list.
            combo2_Refresh("SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = "
                + fpCode1 + ") AND (FactorHeader.factorType = '" + factorType.Replace("'", "''") + "') " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName");
        }

        /// <summary>Loads a saved invoice by choosing it in the number list.</summary>
        private void OpenFactor(long pk)
        {
            // An invoice missing from the loaded list, for example one saved after the list was
            // filled, gets one reload. If it is still not found, nothing is opened and status is
            // unchanged.
            int index = combo2PK.IndexOf(pk);
            if (index < 0)
            {
                RefreshFactorsList();
                index = combo2PK.IndexOf(pk);
            }
            if (index >= 0)
            {
                // status is set before the selection changes, so whatever the selection change
                // triggers already sees "edit".
                status = "edit";
                comboBox2.SelectedIndex = index;
            }
        }

        /// <summary>The checks of a new invoice: those of an edited one, and a number not used yet by this type.</summary>
        private void CheckData()
        {
            CheckDataEdit();
            if (!checkDataStatus)
                return;
            // The number only has to be unique within the same fiscal period and invoice type. An
            // edited invoice skips this check, since it goes through CheckDataEdit alone.
            if (MainAction.PublicSelectParams("select pk from factorHeader where code = @code and fpCode = @fp and factorType = @type",
                "@code", Convert.ToInt64(nTextBox1.SimpleText), "@fp", fpCode1, "@type", factorType).Rows.Count > 0)
            {
                MessageBox.Show("کاربرگرامی، این کد قبلا استفاده شده، لطفا کد دیگری را استفاده کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                nTextBox1.Focus();
                checkDataStatus = false;
            }
        }

        private void GetUnit()
        {
            ApplyPicks();
            if (grid1.CurrentCell != null)
                GetUnitWithRow(grid1.CurrentCell.RowIndex);
        }

        /// <summary>Fills the unit cells of a row from the scale of its product (product Tag holds the product code).</summary>
        private void GetUnitWithRow(int row)
        {
            // The product cell's Tag must hold a numeric product code; otherwise the unit cells
            // are left untouched.
            if (grid1.Rows[row].Cells["product"].Tag == null || !Class1.IsNumber(grid1.Rows[row].Cells["product"].Tag.ToString()))
                return;
            // The unit shown is the little unit of the product's scale. Note that vahedPK receives
            // productsScale.pk, while the unit cell's Tag receives the productsUnits pk.
            DataTable dt = MainAction.PublicSelectParams("select productsScale.pk, productsUnits.name as unitName, productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk"
                + " inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = @code and products.fpCode = @fp",
                "@code", Convert.ToInt64(grid1.Rows[row].Cells["product"].Tag), "@fp", fpCode1);
            // A product with no scale or unit row leaves the row's unit cells as they were.
            if (dt.Rows.Count == 0)
                return;
            grid1.Rows[row].Cells["unit"].Value = dt.Rows[0]["unitName"].ToString();
            grid1.Rows[row].Cells["unit"].Tag = dt.Rows[0]["unitCode"].ToString();
            grid1.Rows[row].Cells["vahedPK"].Value = dt.Rows[0]["pk"].ToString();
        }

        /// <summary>Ticks the invoice's party and warehouses in its shenavar before the vouchers are posted.</summary>
        private void SetShenavarElements()
        {
            Class1 shenc = new Class1();
            // Both groups are unticked first, so a party or warehouse removed from the invoice
            // does not stay ticked. Then the current party and each line's warehouse are added.
            // The new row has no anbarPK and is skipped.
            shenavarTbl = shenc.UnTikaShenavarGroupItems(shenavarTbl, Class1.ShenavarGroups.Ashkhas);
            shenavarTbl = shenc.UnTikaShenavarGroupItems(shenavarTbl, Class1.ShenavarGroups.Depo);
            if (comboBox1.Tag != null && Class1.IsNumber(comboBox1.Tag.ToString()))
                shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Ashkhas, comboBox1.Text, Convert.ToInt64(comboBox1.Tag));
            foreach (DataGridViewRow fRow in grid1.Rows)
                if (fRow.Cells["anbarPK"].Value != null && Class1.IsNumber(fRow.Cells["anbarPK"].Value.ToString()) && Convert.ToInt64(fRow.Cells["anbarPK"].Value) > 0)
                    shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Depo, Convert.ToString(fRow.Cells["depo"].Value), Convert.ToInt64(fRow.Cells["anbarPK"].Value));
        }

        /// <summary>Moves the receipts or payments made on this invoice to its new party and posts their vouchers again.</summary>
        private void UpdateDPOnCustomerChange(long factorPK)
        {
            // foroosh and bkharid map to daryaft, and kharid and bforoosh map to pardakht. Any
            // other type has no linked receipts or payments to move.
            string table = factorType == "foroosh" || factorType == "bkharid" ? "daryaft" : factorType == "kharid" || factorType == "bforoosh" ? "pardakht" : null;
            if (table == null)
                return;
            DataTable dt = MainAction.PublicSelectParams("select pk, shenavar from " + table + " where relatedFactorSource = @type and relatedFactorPK = @pk and fpCode = @fp",
                "@type", factorType, "@pk", factorPK, "@fp", fpCode1);
            SodooreAsnad sa = new SodooreAsnad();
            foreach (DataRow r in dt.Rows)
            {
                // Each linked document gets the new party. Its voucher is then posted again with
                // that document's own stored shenavar, not the invoice's.
                MainAction.Execute("update " + table + " set customerPK = @c where pk = @pk", PublicVars.publicConString, "@c", Convert.ToInt64(comboBox1.Tag), "@pk", r["pk"]);
                if (table == "daryaft")
                    sa.SodooreAsnadDaryaft(Convert.ToInt64(r["pk"]), Class1.MakeStringToShenavar(r["shenavar"].ToString()));
                else
                    sa.SodooreAsnadPardakht(Convert.ToInt64(r["pk"]), Class1.MakeStringToShenavar(r["shenavar"].ToString()));
            }
        }

        /// <summary>Makes a sales return of the lines of this sales invoice ticked as returned, with their returned quantity, and posts it.</summary>
        private void CreateBforooshFactor(double afPart1Percent, double afPart2Percent)
        {
            MainDB.FactorHeader.Reset();
            MainDB.FactorHeader.FACTORHEADER_factorType = "bforoosh";
            // The return gets the next bforoosh number of the period. Its date is stored as date
            // and time together, and relatedFactor points back to this sales invoice's headerPK.
            MainDB.FactorHeader.FACTORHEADER_code = Class1.maxNumberFactor("bforoosh", fpCode1);
            MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(comboBox1.Tag);
            MainDB.FactorHeader.FACTORHEADER_date = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
            MainDB.FactorHeader.FACTORHEADER_time = Class1.GetCurrentTime();
            MainDB.FactorHeader.FACTORHEADER_relatedFactor = headerPK.ToString();
            MainDB.FactorHeader.FACTORHEADER_userPK = PublicVars.userPK;
            MainDB.FactorHeader.FACTORHEADER_fpCode = fpCode1;
            MainDB.FactorHeader.FACTORHEADER_shenavar = Class1.MakeShenavarToString(shenavarTbl);
            long newPK = MainDB.FactorHeader.Insert(PublicVars.publicConString);
            // The last grid row is the new-entry row and is skipped. Lines that are not ticked, or
            // whose returned quantity is not numeric, are also skipped.
            for (int j = 0; j < grid1.Rows.Count - 1; j++)
            {
                if (!Convert.ToBoolean(grid1["bforooshM", j].Value) || !Class1.IsNumber(Convert.ToString(grid1["bforooshMQuantity", j].Value)))
                    continue;
                double quantity = Convert.ToDouble(grid1["bforooshMQuantity", j].Value);
                double price = Convert.ToDouble(grid1["uniqPrice", j].Tag);
                // The two VAT parts apply to every returned line alike. For example, parts of 6
                // and 3 give 9, and a quantity of 2 at a price of 1,000 then gives totals of 2,000
                // and an afPrice of 180.
                double afPercent = afPart1Percent + afPart2Percent;
                MainDB.FactorBody.Reset();
                MainDB.FactorBody.FactorBody_headerCode = newPK;
                MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", j].Value);
                MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", j].Value);
                MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", j].Value);
                MainDB.FactorBody.FactorBody_littleUnitQuantity = quantity;
                MainDB.FactorBody.FactorBody_quantity = quantity;
                // The price is truncated to a whole number. All three totals are the same product
                // because no discount is applied to a return line.
                MainDB.FactorBody.FactorBody_uniqPrice = (long)price;
                MainDB.FactorBody.FactorBody_totalPrice1 = MainDB.FactorBody.FactorBody_totalPrice2 = MainDB.FactorBody.FactorBody_totalPrice3 = (long)(quantity * price);
                MainDB.FactorBody.FactorBody_afPart1Percent = afPart1Percent;
                MainDB.FactorBody.FactorBody_afPart2Percent = afPart2Percent;
                MainDB.FactorBody.FactorBody_afPercent = afPercent;
                MainDB.FactorBody.FactorBody_afPrice = quantity * price * afPercent / 100;
                MainDB.FactorBody.FactorBody_af = afPercent > 0 ? 1 : 0;
                MainDB.FactorBody.FactorBody_fpCode = fpCode1;
                MainDB.FactorBody.Insert(PublicVars.publicConString);
            }
            // The two vouchers are posted only after every body line is inserted, so both see the
            // complete return.
            SodooreAsnad.BForoosh(newPK.ToString(), shenavarTbl, fpCode1);
            SodooreAsnad.AFBForoosh(newPK.ToString(), shenavarTbl, fpCode1);
        }
    }
}
