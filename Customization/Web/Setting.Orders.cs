/*
 * Copies ticked web-site orders from grid6 into the local accounting database. It also holds the
 * grid's tick and search helpers and the editor for the per-store import settings. For each ticked
 * row, the import button syncs the customer and reads the web order's header and lines over
 * conStringWeb. It then inserts a local sales invoice, writes the new invoice key back to the web
 * order, records a bank receipt and posts accounting documents. Every step is keyed to the store
 * selected in radDropDownList2. The import stops early unless a settingWeb row for that store
 * holds both contact groups and a warehouse, which buttonX16_Click saves. Database records are
 * built by assigning fields on the Public.DBManagement.MainDB record objects and then calling
 * their Insert.
 */
using Public;
using MainForm;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Customization.Web
{
    public partial class Setting : Form
    {

        #region Hesabdari

        /// <summary>
        /// Imports every ticked row of grid6 as a local sales invoice plus a bank receipt, after
        /// confirmation and several precondition checks, then clears the ticks.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Any exception from any step ends up in the single catch below, which only shows its
            // message. Rows processed before the failure stay written locally and on the web.
            try
            {


                // Only a Yes answer continues; No falls through to the early return in the else
                // branch.
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign)
                    == DialogResult.Yes)
                {

                }
                else
                {
                    return;
                }



                // Moving the current cell ends any pending edit, so a tick just clicked in tik6 is
                // committed before GridHasTik reads the column.
                grid6.CurrentCell = grid6["date6", grid6.CurrentCell.RowIndex];
                if (CommonHelpers.GridHasTik(grid6, "tik6") == false)
                {
                    MessageBox.Show("کاربر گرامی، فاکتورهای مورد نظر را تیک بزنید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    grid6.Focus();
                    return;
                }

                // These three stay 0 when the store has no settingWeb row, so the check below also
                // catches a missing row, not only unset columns.
                long depoPK = 0;
                long group1 = 0;
                long group2 = 0;
                DataTable spDT = new DataTable();
                // Reads the contact groups and warehouse that buttonX16_Click saved for the
                // selected store.
                spDT = Public.DBManagement.MainAction.PublicSelect("select * from settingWeb where fpCode = " + Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                if (spDT.Rows.Count > 0)
                {
                    group1 = Convert.ToInt64(spDT.Rows[0]["contactGroup1"]);
                    group2 = Convert.ToInt64(spDT.Rows[0]["contactGroup2"]);
                    depoPK = Convert.ToInt64(spDT.Rows[0]["depoPK"]);
                }

                // A zero in any of the three values stops the import before anything is written.
                if ((group1 == 0 || group2 == 0 || depoPK == 0))
                {
                    MessageBox.Show("لطفا گروه ها و انبار را مشخص نمائید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    // Switches to the tab that holds the group and warehouse selectors, so the
                    // user can save them first.
                    tabControl4.SelectedTab = tabControl4.Tabs["tabitem10"];
                    return;
                }
                DataTable sandoqDT = new DataTable();
                sandoqDT = Public.DBManagement.MainAction.PublicSelect("select * from sandoq where fpCode = " + Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                // The receipts take the store's first cash box, so nothing is written without one.
                if (sandoqDT.Rows.Count == 0)
                {
                    MessageBox.Show("لطفا صندوق را تعریف نمائید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                // Maximum equals the row count while Value only reaches Count - 1. For example,
                // with 5 rows the bar shows values 0 to 4.
                progressBar3.Visible = true;
                progressBar3.Maximum = grid6.Rows.Count;
                for (int i = 0; i < grid6.Rows.Count; i++)
                {
                    progressBar3.Value = i;
                    // Unticked rows are passed over, and so are rows hidden by the search filter
                    // but still ticked.
                    if (Convert.ToBoolean(grid6["tik6", i].Value))
                    {
                        // The web customer id comes from the Tag of the customer6 cell. The
                        // returned local contact key becomes the customer of both the invoice and
                        // the receipt. This call runs before the already-imported check below, so
                        // it also runs for orders that are then skipped.
                        long customerPK = CommonHelpers.SyncWebSiteContacts(
                            Convert.ToInt64(grid6["customer6", i].Tag)
                            , conStringWeb, group1, group2);

                        // مشخصات فاکتور از وب سایت
                        DataTable factorHeaderDT = new DataTable();
                        // Re-reads the web order by its key in pk6 rather than trusting grid
                        // values. Its hesabdariBankPK and finalPrice later feed the receipt.
                        factorHeaderDT = Public.DBManagement.MainAction.PublicSelectWithConString(
                            "select * from factorHeader where pk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);
                        // An order whose winfactorPK is already positive was imported earlier,
                        // because that column is set further down after its invoice is inserted.
                        // Skipping it keeps a second run from creating a duplicate invoice.
                        if (factorHeaderDT.Rows.Count > 0 && factorHeaderDT.Rows[0]["winfactorPK"] != DBNull.Value && Convert.ToInt64(factorHeaderDT.Rows[0]["winfactorPK"]) > 0)
                        {
                            continue;
                        }

                        // آیتمهای فاکتور از وب سایت
                        DataTable factorBodyDT = new DataTable();
                        // The join with products supplies pkHesabdari, the local product key that
                        // each invoice line uses for its product and unit.
                        factorBodyDT = Public.DBManagement.MainAction.PublicSelectWithConString(
                            "select * from factorBody inner join products " +
                            "on factorBody.productPK = products.pk where headerpk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);



                        // The local invoice number is taken from the "foroosh" sequence of the
                        // store chosen in radDropDownList2, under which the header is stored.
                        long factorCodeWin = CommonHelpers.maxNumberFactor("foroosh",Convert.ToInt64(radDropDownList2.SelectedItem.Tag));


                        // تعریف فاکتور جدید در نرم افزار ویندوزی
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_address = "";
                        // Header fields are assigned one by one on the shared FactorHeader object,
                        // and Insert below stores whatever they hold. Fields the web order has no
                        // data for are set to zero or empty strings.
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_ashkhasName = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = "0";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_carReceptionPK = 0;
                        // The local invoice number reappears later in the receipt description,
                        // which links the two records by number.
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = factorCodeWin;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_created = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_createdDate = CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = customerPK;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_dailyCode = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastCode = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_darkhastNo = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = CommonHelpers.GetCurrentDate() + " " + CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = "فاکتورانتقالی از سایت";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_edited = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_editedDate = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "foroosh";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hamlPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehDescription = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehPrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehType = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_isZayeatHazineh = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriName = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriPardakht = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_motoriTel = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_projectPK = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_servicePrice = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_shenavar = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifat = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_type = "";
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatKol = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatMoeen = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili1 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili2 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili3 = 0;
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_zayeatTafsili4 = 0;

                        // Keeps the web order's key on the local header, the reverse of the
                        // winfactorPK link written back to the web below.
                        Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_webSiteFactorPK = Convert.ToInt64(factorHeaderDT.Rows[0]["pk"]);

                        // درج فاکتور جدید در نرم افزار ویندوزی
                        // Insert returns the new header's key; the body lines below and the web
                        // update rely on this value.
                        long headerPK = Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);


                        // حلقه تعریف ای تم هائی فاکتور جدید
                        for (int j = 0; j < factorBodyDT.Rows.Count; j++)
                        {
                            // Each line starts from Reset and then gets all its fields assigned
                            // before Insert, so every web line becomes one local line under
                            // headerPK.
                            Public.DBManagement.MainDB.FactorBody.Reset();
                            Public.DBManagement.MainDB.FactorBody.FactorBody_af = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart1Percent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPart2Percent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_arzPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_btUniqPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_canSaveZeroPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixSherkatPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixTamirkarPercent = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_carFixUserPK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_created = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_createdDate = CommonHelpers.GetCurrentDate();
                            Public.DBManagement.MainDB.FactorBody.FactorBody_daghi = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_depo2PK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = depoPK;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_description = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_edited = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_editedDate = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_hazineh = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = headerPK;
                            // The web quantity fills both the small-unit quantity and the
                            // quantity, so every line is recorded in one unit only.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(factorBodyDT.Rows[j]["quantity"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_minForooshPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_mostarName = "";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_mostarPK = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(factorBodyDT.Rows[j]["pkHesabdari"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(factorBodyDT.Rows[j]["quantity"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "factor";
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifat = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifatPercent = "";

                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 0;
                            // Web totals and the unit price are converted with Convert.ToInt64,
                            // which rounds fractional amounts to the nearest whole number, with
                            // halves going to the even neighbor. For example, 1250.5 becomes 1250
                            // and 1251.5 becomes 1252.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(factorBodyDT.Rows[j]["totalPrice1"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(factorBodyDT.Rows[j]["totalPrice2"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice23 = 0;
                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice25 = 0;

                            Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(factorBodyDT.Rows[j]["totalPrice3"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(factorBodyDT.Rows[j]["uniqPrice"]);
                            Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPriceArzi = 0;
                            // The unit is looked up from the local product rather than taken from
                            // the web line.
                            Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = CommonHelpers.GetProductScale(Convert.ToInt64(factorBodyDT.Rows[j]["pkHesabdari"]));
                            Public.DBManagement.MainDB.FactorBody.FactorBody_visitors = "";

                            Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                        }

                        // آپدیت فاکتور وب سایت
                        Public.DBManagement.MainAction.PublicIUDWithConString("update factorHeader set winfactorPK = " + headerPK + " where pk = " + Convert.ToInt64(grid6["pk6", i].Value), conStringWeb);



                        // تعریف سند دریافت جدید
                        Public.DBManagement.MainDB.Daryaft.Reset();
                        // The whole web final price is booked as a bank receipt. The cash amount
                        // and discount stay 0.
                        Public.DBManagement.MainDB.Daryaft.Daryaft_asnad = 0;

                        // هر قدر واریزی ذخیره می شود
                        Public.DBManagement.MainDB.Daryaft.Daryaft_bankBank = Convert.ToInt64(factorHeaderDT.Rows[0]["hesabdariBankPK"]);
                        // The amount is the web order's finalPrice, not a sum of the imported
                        // lines. The same figure goes into the DaryaftBank row below.
                        Public.DBManagement.MainDB.Daryaft.Daryaft_bankPrice = Convert.ToDouble(factorHeaderDT.Rows[0]["finalPrice"]);

                        // Receipt codes come from their own sequence for the selected store,
                        // separate from the invoice number.
                        Public.DBManagement.MainDB.Daryaft.Daryaft_code = CommonHelpers.maxNumber("code", "daryaft", Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        Public.DBManagement.MainDB.Daryaft.Daryaft_createDate = CommonHelpers.GetCurrentDate() + " " + CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.Daryaft.Daryaft_customerPK = customerPK;
                        Public.DBManagement.MainDB.Daryaft.Daryaft_date = CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.Daryaft.Daryaft_fpCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                        Public.DBManagement.MainDB.Daryaft.Daryaft_naqd = 0;
                        Public.DBManagement.MainDB.Daryaft.Daryaft_naqdDescription = "سند دریافت از سایت؛ فاکتور شماره " + factorCodeWin;
                        Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorPK = headerPK;
                        Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorSource = "foroosh";
                        // Takes the first cash box of the selected store (checked above to exist).
                        Public.DBManagement.MainDB.Daryaft.Daryaft_sandoqPK = Convert.ToInt64(sandoqDT.Rows[0]["pk"]);
                        Public.DBManagement.MainDB.Daryaft.Daryaft_shenavar = "";
                        Public.DBManagement.MainDB.Daryaft.Daryaft_takhfifPrice = 0;
                        Public.DBManagement.MainDB.Daryaft.Daryaft_time = CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.Daryaft.Daryaft_userPKCreate = Public.PublicVars.userPK;

                        // درج سند دریافت در نرم افزار ویندوزی
                        // Insert returns the receipt's key.
                        long daryaftPK = Public.DBManagement.MainDB.Daryaft.Insert(Public.PublicVars.publicConString);

                        // تعریف بانک مربوط به سند دریافت
                        Public.DBManagement.MainDB.DaryaftBank.Reset();
                        // The bank detail row ties the bank from the web order to the receipt
                        // inserted just above through daryaftPK.
                        Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_bankPK = Convert.ToInt64(factorHeaderDT.Rows[0]["hesabdariBankPK"]);
                        Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_daryaftPK = daryaftPK;
                        Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_fpCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                        Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_price = Convert.ToDouble(factorHeaderDT.Rows[0]["finalPrice"]);

                        // درج بانک مربوط به سند دریافت
                        Public.DBManagement.MainDB.DaryaftBank.Insert(Public.PublicVars.publicConString);


                        // صدور اسناد فاکتور

                        // دی تی بی موقتی برای ارسال به تابع صادر سند
                        DataTable tt = new DataTable();




                        // Each of the five posting calls receives the new header key as a string,
                        // the same empty table and the selected store's code. They run in this
                        // fixed order for every imported invoice.
                        Public.SodooreAsnad.Foroosh(headerPK.ToString(), tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        Public.SodooreAsnad.TakhfifatForoosh(headerPK.ToString(), tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        Public.SodooreAsnad.TakhfifatForooshTotal(headerPK.ToString(), tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        Public.SodooreAsnad.AFForoosh(headerPK.ToString(), tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        Public.SodooreAsnad.HazinehFactorForoosh(headerPK.ToString(), tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));

                        // اگر دریافت از بانک باشد
                        if (Convert.ToInt64(factorHeaderDT.Rows[0]["hesabdariBankPK"]) > 0)
                        {
                            // The receipt and its bank row are inserted for every order, but their
                            // accounting document is posted only when the web order names a bank
                            // key greater than 0.
                            Public.SodooreAsnad.DaryaftBank(daryaftPK, tt, Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                        }

                    }


                }
                // Clicking the clear-ticks button unticks and whitens the visible rows after the
                // import. Rows hidden by the search filter keep their ticks.
                toolStripButton10.PerformClick();
                progressBar3.Visible = false;
                CommonHelpers.SuccessMessage();

            }
            catch (Exception e1)
            {
                // Shows only the exception message. Nothing already inserted is rolled back.
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Ticks and highlights only the visible rows, so a search filter narrows what "tick all"
        /// selects.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                if (grid6.Rows[i].Visible)
                {
                    // Yellow marks a ticked row, the same color the Space key and CellValidated
                    // use.
                    grid6["tik6", i].Value = true;
                    grid6.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Mirror of the tick-all button: unticks the visible rows and resets their color to white.
        /// The import also calls it through PerformClick.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid6.Rows.Count; i++)
            {
                if (grid6.Rows[i].Visible)
                {
                    grid6["tik6", i].Value = false;
                    grid6.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
            }
        }


        /// <summary>
        /// Filters grid6 as the user types: a row stays visible when any of five columns contains
        /// the trimmed search text.
        /// </summary>
        private void factorSearchBox_TextChanged(object sender, EventArgs e)
        {
            if (factorSearchBox.Text == string.Empty)
            {
                for (int i = 0; i < grid6.Rows.Count; i++)
                {
                    grid6.Rows[i].Visible = true;
                }
            }
            else
            {
                // Only the last typed character is checked, but Replace swaps every occurrence in
                // the box.
                if (factorSearchBox.Text.Substring(factorSearchBox.Text.Length - 1, 1) == "ی")
                {
                    // Assigning Text raises TextChanged again. The nested call sees the replaced
                    // character at the end, skips this branch and filters with the new text. The
                    // outer call then filters a second time with the same text.
                    factorSearchBox.Text = factorSearchBox.Text.Replace("ی", "ي");
                    // Puts the caret back at the end after the Text assignment, so typing
                    // continues after the last character.
                    factorSearchBox.Select(factorSearchBox.Text.Length, 1);
                }
                for (int i = 0; i < grid6.Rows.Count; i++)
                {
                    // totalPrice6 is matched on its Tag, while the other four columns use their
                    // cell Value. Any of these being null throws here, because nothing catches
                    // exceptions in this handler.
                    if (grid6["date6", i].Value.ToString().Contains(factorSearchBox.Text.Trim()) ||
                        grid6["customer6", i].Value.ToString().Contains(factorSearchBox.Text.Trim()) ||
                        grid6["totalPrice6", i].Tag.ToString().Contains(factorSearchBox.Text.Trim()) ||
                        grid6["type6", i].Value.ToString().Contains(factorSearchBox.Text.Trim()) ||
                        grid6["fish6", i].Value.ToString().Contains(factorSearchBox.Text.Trim()))
                    {
                        grid6.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid6.Rows[i].Visible = false;
                    }
                }
            }
        }

        private void factorSearchBox_Enter(object sender, EventArgs e)
        {
            factorSearchBox.BackColor = Color.Yellow;
        }

        private void factorSearchBox_Leave(object sender, EventArgs e)
        {
            factorSearchBox.BackColor = Color.White;
        }

        private void grid6_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the current row's tick and color, then moves down one row so the user
            // can tick a run of rows with repeated presses.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid6.Rows.Count > 0)
                    {
                        // A null tick value converts to false, so an unset cell is treated as
                        // unticked and becomes ticked.
                        if (Convert.ToBoolean(grid6["tik6", grid6.CurrentCell.RowIndex].Value) == false)
                        {
                            grid6["tik6", grid6.CurrentCell.RowIndex].Value = true;
                            grid6.Rows[grid6.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid6["tik6", grid6.CurrentCell.RowIndex].Value = false;
                            grid6.Rows[grid6.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;

                        }

                        // On the last row the current cell stays on that row. Otherwise it moves
                        // to the customer6 cell of the next row. A failure here, such as the next
                        // row being hidden by the filter, is swallowed and the current cell does
                        // not move.
                        try
                        {
                            if (grid6.Rows.Count - 1 == grid6.CurrentCell.RowIndex)
                            {
                                grid6.CurrentCell = grid6["customer6", grid6.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid6.CurrentCell = grid6["customer6", grid6.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch (Exception e1)
                {
                    MessageBox.Show(e1.Message);
                }
            }


        }

        /// <summary>
        /// Recolors the current row from its tik6 value after a cell is validated, keeping the
        /// color in step with ticks changed by mouse.
        /// </summary>
        private void grid6_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Uses the current cell's row rather than the row given in the event arguments.
            if (Convert.ToBoolean(grid6["tik6", grid6.CurrentCell.RowIndex].Value))
            {
                grid6.Rows[grid6.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
            }
            else
            {
                grid6.Rows[grid6.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;

            }
        }


        #endregion
        /// <summary>
        /// Refills the group-2 list with the groups that belong to the group-1 item just selected.
        /// </summary>
        private void radDropDownList6_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                try
                {
                    // Clearing first prevents items from an earlier group-1 choice from staying in
                    // the list. A failure while clearing is ignored.
                    radDropDownList7.Items.Clear();
                }
                catch
                {

                }


                DataTable dt = new DataTable();
                // The filter uses the global PublicVars.fpCode, while the settings are saved under
                // the store chosen in radDropDownList2.
                dt = Public.DBManagement.MainAction.PublicSelect("select * from ContactsGroups2 where group1PK = " + Convert.ToInt64(radDropDownList6.SelectedItem.Tag) + " and fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Telerik.WinControls.UI.RadListDataItem il = new Telerik.WinControls.UI.RadListDataItem();
                        il.Text = dt.Rows[i]["name"].ToString();
                        // Tag holds the key as a string, and buttonX16_Click converts it back with
                        // Convert.ToInt64.
                        il.Tag = dt.Rows[i]["pk"].ToString();
                        Font f = new Font("b traffic", 12, FontStyle.Bold);
                        il.Font = f;
                        radDropDownList7.Items.Add(il);
                    }
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Saves the chosen group 1, group 2 and warehouse for the selected store into settingWeb,
        /// where the import reads them.
        /// </summary>
        private void buttonX16_Click(object sender, EventArgs e)
        {
            try
            {

                // Each list must have a selection. The first empty one gets focus and the save
                // stops there.
                if (radDropDownList6.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا گروه 1 را انتخاب نمائید", "توجه", MessageBoxButtons.OK,
                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList6.Focus();
                    return;
                }

                if (radDropDownList7.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا گروه 2 را انتخاب نمائید", "توجه", MessageBoxButtons.OK,
                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList7.Focus();
                    return;
                }

                if (radDropDownList8.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا انبار را انتخاب نمائید", "توجه", MessageBoxButtons.OK,
                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList8.Focus();
                    return;
                }

                // Updates the store's existing settingWeb row when there is one and inserts a new
                // row otherwise, so the import finds one row per store.
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from settingWeb where fpCode = " + Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                if (dt.Rows.Count > 0)
                {
                    // All three values are overwritten together, and the condition covers every
                    // settingWeb row with this store code.
                    Public.DBManagement.MainAction.PublicIUD("update SettingWeb set contactGroup1 = " + Convert.ToInt64(radDropDownList6.SelectedItem.Tag) + ", contactGroup2 = " + Convert.ToInt64(radDropDownList7.SelectedItem.Tag) + ",depoPK = " + Convert.ToInt64(radDropDownList8.SelectedItem.Tag) + " where fpCode = " + Convert.ToInt64(radDropDownList2.SelectedItem.Tag));
                }
                else
                {
                    // The SettingWeb record is reset before only the four fields below are
                    // assigned and inserted.
                    Public.DBManagement.MainDB.SettingWeb.Reset();
                    Public.DBManagement.MainDB.SettingWeb.SettingWeb_fpCode = Convert.ToInt64(radDropDownList2.SelectedItem.Tag);
                    Public.DBManagement.MainDB.SettingWeb.SettingWeb_contactGroup1 = Convert.ToInt64(radDropDownList6.SelectedItem.Tag);
                    Public.DBManagement.MainDB.SettingWeb.SettingWeb_contactGroup2 = Convert.ToInt64(radDropDownList7.SelectedItem.Tag);
                    Public.DBManagement.MainDB.SettingWeb.SettingWeb_depoPK = Convert.ToInt64(radDropDownList8.SelectedItem.Tag);
                    Public.DBManagement.MainDB.SettingWeb.Insert(Public.PublicVars.publicConString);

                }
                CommonHelpers.SuccessMessage();
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }
    }
}
