/*
 * Saves the product shown on the products form when its toolbar button is clicked. The handler
 * first validates the form and fills in defaults, then branches on the form field status. "new"
 * inserts a products row plus side rows keyed by the pk that insert returns. "edit" rewrites the
 * side rows of grid1's current product and updates its products row with one SQL statement. Both
 * paths then rebuild the cylanoSize rows from grid5, refresh grid1 and move back to the product.
 * Each table is written through a shared record object in Public.DBManagement.MainDB, which is
 * Reset, filled and then Inserted.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Data.OleDb;
using Stimulsoft.Report;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using NumericTextBox;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using Excel = Microsoft.Office.Interop.Excel;


namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        #region Save
        /// <summary>
        /// Runs the whole save in one pass and reads form state set elsewhere: status,
        /// revisionStatus, groupCode, afterSelect, oldCode and firstName. It also reads the
        /// parallel pk arrays combo1FormTypePK, combo2PK, combo3PK, combo4PK, combo6PK and
        /// combo7PK, each indexed by its combo box's SelectedIndex. status must be "new" or "edit"
        /// before the click, and it is cleared at the end. Each save therefore needs the mode
        /// chosen again before it writes a product.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            // Any exception not caught by an inner try ends the save here and its message is
            // shown. Writes that already ran are separate calls and this method does not undo
            // them. A failure part-way through can therefore leave, for example, cylanoProducts
            // rewritten while the products row is unchanged.
            try
            {
                #region check
                // Holds the product pk used to reselect the product at the end. The new branch
                // sets it from the products insert, and the edit path sets it from grid1 after the
                // branches. It stays 0 if neither runs.
                long pk = 0;
                // When hasLock is false, the number of products already stored for this fpCode
                // caps the save. The check runs before status is looked at, so it blocks edits as
                // well as new products.
                if (Public.PublicVars.hasLock == false)
                {
                    DataTable dt1 = new DataTable();
                    // A count with no grouping returns one row, so the empty branch below is
                    // reached only when PublicSelect hands back an empty table.
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from products where fpCode = " + Public.PublicVars.fpCode);
                    if (dt1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // The cap is checked with a strict less-than. With 15 products stored the
                        // save goes on; with 16 or more it takes the other branch.
                        if (System.Convert.ToInt64(dt1.Rows[0]["co"]) < 16)
                        {

                        }
                        else
                        {
                            // The ExamVersion dialog is shown modally. The method then returns
                            // before any validation or write.
                            Public.ExamVersion ex = new Public.ExamVersion();
                            ex.ShowDialog();
                            return;
                        }
                    }
                }
                // Changing CurrentCell ends the edit of the cell that was current, so a tick still
                // pending in the tik7 column is committed before the customer loops read it. grid7
                // needs a current cell here: when it has none, CurrentCell is null and the outer
                // catch shows the error.
                grid7.CurrentCell = grid7["name7", grid7.CurrentCell.RowIndex];
                radGridView3.Visible = false;
                // Every grid3 row gets 0 in both Value and Tag for a missing quantity or price. A
                // cell that already holds something, even text, is left as it is.
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    if (grid3["quantity", i].Value == null)
                    {
                        grid3["quantity", i].Value = 0;
                        grid3["quantity", i].Tag = 0;
                    }
                    if (grid3["price", i].Value == null)
                    {
                        grid3["price", i].Value = 0;
                        grid3["price", i].Tag = 0;
                    }
                }
                // As with grid7, this ends any pending edit in grid3 by moving to the depo column
                // of the current row. grid3 also needs a current cell.
                grid3.CurrentCell = grid3["depo", grid3.CurrentCell.RowIndex];
                // result is reused, first for the code check and then for the settings lookup.
                // Each PublicSelect replaces the previous table.
                DataTable result = new DataTable();
                // Code uniqueness is checked only in edit mode. When the code still equals oldCode
                // no query runs, so a product keeping its code is not reported as a duplicate of
                // itself.
                if (status == "edit")
                {

                    // A blank or non-numeric code makes Convert.ToInt64 throw. The outer catch
                    // reports it, and the save stops before anything is written.
                    if (Convert.ToInt64(nTextBox1.SimpleText) == oldCode)
                    {

                    }
                    else
                    {
                        // The lookup is scoped to fpCode, so the same code may exist under another
                        // fpCode. Example: changing code 12 to 15 while 15 already exists for this
                        // fpCode shows the message, focuses the code box and returns.
                        result = Public.DBManagement.MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpcode = " + Public.PublicVars.fpCode);
                        if (result.Rows.Count > 0)
                        {
                            MessageBox.Show("این کد قبلا تعریف شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            nTextBox1.Focus();
                            return;
                        }
                    }
                }
                // settingkharidForoosh decides whether a duplicate name needs confirmation. Only
                // the first row's tekrariProduct is read. The text "1" turns the check on; any
                // other value, or no row at all, skips it.
                result = Public.DBManagement.MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                if (result.Rows.Count < 1)
                {
                }
                else
                {
                    if (result.Rows[0]["tekrariProduct"].ToString() == "1")
                    {
                        DataTable result4 = new DataTable();
                        // The name is trimmed and single quotes are doubled so it can sit inside
                        // the SQL string. A name typed as a'b is searched as 'a''b', within this
                        // fpCode only.
                        result4 = Public.DBManagement.MainAction.PublicSelect("select name from products where name  = '" + textBox1.Text.Trim().Replace("'", "''") + "' and fpCode = " + Public.PublicVars.fpCode);
                        if (result4.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            // Any returned row means a product with this name exists. In edit mode
                            // that row may be the product being edited, so the prompt depends on
                            // whether the name was changed.
                            if (status == "edit")
                            {
                                // Both sides are lowered and the box is trimmed, so a change of
                                // letter case or surrounding spaces alone does not prompt.
                                // Example: firstName "Pump" and a box holding " pump " count as
                                // unchanged.
                                if (firstName.ToLower() == textBox1.Text.Trim().ToLower())
                                {
                                }
                                else
                                {
                                    // Yes carries on to the remaining checks and the save. Any
                                    // other answer returns with nothing written.
                                    if (MessageBox.Show("این کالا قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                    {
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // A new product always gets the prompt when the name already
                                // exists, since there is no earlier name to match.
                                if (MessageBox.Show("این کالا قبلا ثبت شده است آیا می خواهید ادامه دهید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
                // This check comes after the duplicate-name lookup. For an empty name, that
                // lookup, and possibly its prompt, run before this message.
                if (textBox1.Text == string.Empty)
                {
                    MessageBox.Show("لطفا نام کالا را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    textBox1.Focus();
                    return;
                }
                // comboBox1 needs at least one form type because combo1FormTypePK is read at its
                // index in both branches. When items exist but none is chosen, the first one is
                // taken without asking.
                if (comboBox1.Items.Count == 0)
                {
                    MessageBox.Show("لطفا انواع فرم را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBox1.Focus();
                    return;
                }
                if (comboBox1.SelectedIndex == -1)
                {
                    comboBox1.SelectedIndex = 0;
                }
                // Scale, brand 1 and brand 2 have no default, since combo2PK, combo3PK and
                // combo6PK are read at the chosen index in both branches. The first unset box is
                // reported and focused, and the save stops there.
                if (comboBox2.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا واحد سنجش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBox2.Focus();
                    return;
                }
                if (comboBox3.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا برند1 را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBox3.Focus();
                    return;
                }
                if (comboBox6.SelectedIndex == -1)
                {
                    MessageBox.Show("لطفا برند2 را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBox6.Focus();
                    return;
                }
                if (nTextBox6.Text == string.Empty)
                {
                    nTextBox6.Text = "0";
                }
                if (nTextBox7.Text == string.Empty)
                {
                    nTextBox7.Text = "0";
                }
                if (nTextBox10.Text == string.Empty)
                {
                    nTextBox10.Text = "0";
                }
                if (nTextBox13.Text == string.Empty)
                {
                    nTextBox13.Text = "0";
                }
                if (nTextBox17.Text == string.Empty)
                {
                    nTextBox17.Text = "0";
                }
                if (nTextBox19.Text == string.Empty)
                {
                    nTextBox19.Text = "0";
                }

                if (nTextBox23.Text == string.Empty)
                {
                    nTextBox23.Text = "0";
                }
                // comboBox7 falls back to its first item when nothing is chosen. With no items the
                // index stays -1 and reading combo7PK throws. For a new product that happens
                // inside a try that shows nothing; when editing it happens outside any inner try.
                if (comboBox7.Items.Count > 0)
                {
                    if (comboBox7.SelectedIndex == -1)
                    {
                        comboBox7.SelectedIndex = 0;
                    }
                }
                // nTextBox3 and nTextBox2 feed ns and minforooshPrice in the edit update through
                // SqlNumber, which cannot parse an empty string. That is why they default to
                // "0.0".
                if (nTextBox3.Text == string.Empty)
                {
                    nTextBox3.Text = "0.0";
                }
                if (nTextBox2.Text == string.Empty)
                {
                    nTextBox2.Text = "0.0";
                }
                #endregion
                // From here status picks the path. Each branch checks its own permission and only
                // shows a message when it is missing. The size-grid step after both branches runs
                // either way.
                if (status == "new")
                {
                    #region new
                    if (Public.CommonHelpers.HasAccessIUD("productsnew"))
                    {
                        DataTable res = new DataTable();
                        // If the typed code is already taken, the code box is refilled from
                        // maxNumber. The stored code is taken from maxNumber again below in every
                        // case, so it is that value, not the typed code, that reaches the products
                        // row.
                        res = Public.DBManagement.MainAction.PublicSelect("select code from products where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode);
                        if (res.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            nTextBox1.Text = Public.CommonHelpers.maxNumber("Code", "products", Public.PublicVars.fpCode).ToString();
                        }
                        // For a new product the history row is written before the product insert.
                        // It therefore exists even when that insert throws.
                        Public.DBManagement.MainDB.UsersHistory.Reset();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد کالا " + textBox1.Text.Trim();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "products";
                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                        // maxNumber supplies the new code within this fpCode. Putting it in the
                        // box lets the final message and the later pk lookup by code use the same
                        // value.
                        long maxProduct = Public.CommonHelpers.maxNumber("code", "products", Public.PublicVars.fpCode);
                        nTextBox1.Text = maxProduct.ToString();

                        // The insert sets only the fields below. salePrice, barCode, ns,
                        // minforooshPrice, af, isGuarantee and canSaveZeroPrice are set only by
                        // the edit update's SQL.
                        Public.DBManagement.MainDB.Products.Reset();
                        Public.DBManagement.MainDB.Products.Products_code = maxProduct;
                        // groupCode is used as it stands. The tree lookup that the edit branch may
                        // run is not done for new products.
                        Public.DBManagement.MainDB.Products.Products_group = groupCode;
                        Public.DBManagement.MainDB.Products.Products_name = textBox1.Text.Trim();
                        Public.DBManagement.MainDB.Products.Products_serialNo = textBox2.Text.Trim();
                        // The combo boxes show text while the arrays hold pks, matched by
                        // position: the third scale in comboBox2 stores combo2PK[2]. comboBox4 is
                        // not checked above, so it must have a selection or its index lookup
                        // throws.
                        Public.DBManagement.MainDB.Products.Products_scale = combo2PK[comboBox2.SelectedIndex];
                        Public.DBManagement.MainDB.Products.Products_brandPK = combo3PK[comboBox3.SelectedIndex];
                        Public.DBManagement.MainDB.Products.Products_brand2PK = combo6PK[comboBox6.SelectedIndex];
                        Public.DBManagement.MainDB.Products.Products_FPCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.Products.Products_defualtDepo = combo4PK[comboBox4.SelectedIndex];
                        Public.DBManagement.MainDB.Products.Products_buyPrice = Convert.ToDouble(nTextBox4.SimpleText);
                        Public.DBManagement.MainDB.Products.Products_description = textBox5.Text.Trim();
                        Public.DBManagement.MainDB.Products.Products_type = 1;
                        // The new product's pk is the one its insert returns. The child rows below
                        // and the pk used for reselection all rely on this value.
                        pk = Public.DBManagement.MainDB.Products.Insert(Public.PublicVars.publicConString);

                        // This block swallows every exception, so on a new product this side row
                        // can be silently missing while the product row itself exists. The
                        // estimate and tab blocks below show theirs.
                        try
                        {
                            #region motor products
                            // One cylanoProducts row is attempted per new product. It carries the
                            // first tab's dimensions and prices and is keyed by the new pk and
                            // fpCode.
                            Public.DBManagement.MainDB.CylaNoProducts.Reset();
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fabrication_m2 = Convert.ToDouble(nTextBox13.SimpleText);
                            // This read relies on comboBox7 having been defaulted above. With no
                            // items, it ends this block without a message.
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fabricPriceEuroPK = combo7PK[comboBox7.SelectedIndex];
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_iron1 = Convert.ToDouble(nTextBox17.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_length = Convert.ToDouble(nTextBox6.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_price2 = Convert.ToDouble(nTextBox23.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_priceAccessories = Convert.ToDouble(nTextBox19.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_productPK = pk;
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_surfaceFactor = Convert.ToDouble(nTextBox10.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_width = Convert.ToDouble(nTextBox7.SimpleText);
                            // comboBox1 was forced to a valid index above, so this read never sees
                            // -1.
                            Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_formTypePK = combo1FormTypePK[comboBox1.SelectedIndex];
                            // If any parse above throws, this insert is skipped. Because the catch
                            // is empty, the product then has no cylanoProducts row and the user is
                            // not told.
                            Public.DBManagement.MainDB.CylaNoProducts.Insert(Public.PublicVars.publicConString);
                            #endregion
                        }
                        catch
                        {
                        }
                        try
                        {
                            #region norvofenOrder
                            // A cost-estimate revision is written for a new product only when
                            // width, length or area is positive. With all three at zero, no
                            // revision row exists, and radDropDownList1 is left empty rather than
                            // holding another product's revisions.
                            radDropDownList1.Items.Clear();
                            if ((Convert.ToDouble(nTextBox25.SimpleText) > 0 || Convert.ToDouble(nTextBox26.SimpleText) > 0) || Convert.ToDouble(nTextBox28.SimpleText) > 0)
                            {
                                Public.DBManagement.MainDB.CylaNoProductsOrders.Reset();
                                // The revision date is one string: the current date and time
                                // joined by a space. The dropdown shows this string after the
                                // code.
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionDate = Public.CommonHelpers.GetCurrentDate() + " " + Public.CommonHelpers.GetCurrentTime();
                                // GetMaxRevisionCode receives the new pk, and its result becomes
                                // the number of the product's first revision.
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionCode = GetMaxRevisionCode(pk);

                                // Each estimate field comes from one box. None of these boxes is
                                // defaulted when blank, so an empty one throws and the message
                                // below is shown with no revision stored.
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_AccessoriesWeightKilooSQ = Convert.ToDouble(nTextBox53.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_area = Convert.ToDouble(nTextBox28.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_circumambient = Convert.ToDouble(nTextBox29.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_acfdae = Convert.ToDouble(nTextBox77.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_additionalCosts = Convert.ToDouble(nTextBox78.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Crane = Convert.ToDouble(nTextBox68.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_day = Convert.ToDouble(nTextBox64.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_else1 = Convert.ToDouble(nTextBox61.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringEuro = Convert.ToDouble(nTextBox57.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringInsurance = Convert.ToDouble(nTextBox60.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_euro = Convert.ToDouble(nTextBox81.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricationM2 = Convert.ToDouble(nTextBox38.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricPriceEuro = Convert.ToDouble(nTextBox37.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_HotelAndFood = Convert.ToDouble(nTextBox66.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironRaw = Convert.ToDouble(nTextBox46.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironWeightKilooSQ = Convert.ToDouble(nTextBox44.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_length = Convert.ToDouble(nTextBox26.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_manufacturingWages = Convert.ToDouble(nTextBox47.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_paint = Convert.ToDouble(nTextBox49.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_people = Convert.ToDouble(nTextBox63.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PerliminaryDesign = Convert.ToDouble(nTextBox62.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PersonalCommuting = Convert.ToDouble(nTextBox65.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_productPK = pk;
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_supervision = Convert.ToDouble(nTextBox48.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_surfaceFactor = Convert.ToDouble(nTextBox27.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Surveying = Convert.ToDouble(nTextBox59.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_transportation = Convert.ToDouble(nTextBox67.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wage = Convert.ToDouble(nTextBox69.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wastageFactor = Convert.ToDouble(nTextBox33.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_width = Convert.ToDouble(nTextBox25.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribBenefit = Convert.ToDouble(nTextBox79.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribTotalTDiscount = Convert.ToDouble(nTextBox80.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.Insert(Public.PublicVars.publicConString);

                                DataTable revision1 = new DataTable();
                                // Revisions are read back newest first by code. Each row becomes
                                // one dropdown item "code - date", and rad1Code holds the codes at
                                // the same positions.
                                revision1 = Public.DBManagement.MainAction.PublicSelect("select distinct revisionDate,revisionCode from CylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + pk + " order by revisionCode desc");
                                if (revision1.Rows.Count > 0)
                                {
                                    // rad1Code is replaced, not extended. Example: codes 3, 2 and
                                    // 1 give rad1Code {3, 2, 1} and items "3 - …", "2 - …", "1 -
                                    // …".
                                    rad1Code = new long[revision1.Rows.Count];
                                    for (int i = 0; i < revision1.Rows.Count; i++)
                                    {
                                        rad1Code[i] = Convert.ToInt64(revision1.Rows[i]["revisionCode"]);
                                        radDropDownList1.Items.Add(revision1.Rows[i]["revisionCode"].ToString() + " - " + revision1.Rows[i]["revisionDate"].ToString());
                                    }
                                    // Index 0, the highest revision code, is selected, and the
                                    // customer links below take their revision text from it.
                                    radDropDownList1.SelectedIndex = 0;
                                }
                            }

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // An estimate failure is reported, but the save goes on with
                            // customers, tab, arm and size grid. The product then exists without a
                            // revision.
                            MessageBox.Show(ex.Message);
                        }
                        #region Customers
                        // Only ticked rows are linked. Convert.ToBoolean gives false for a null
                        // cell, so untouched rows are skipped rather than throwing.
                        for (int i = 0; i < grid7.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid7["tik7", i].Value))
                            {
                                Public.DBManagement.MainDB.NorvofenProductCustomer.Reset();
                                // pk7 holds the customer's pk for the row. A null value becomes 0
                                // through Convert.ToInt64.
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_customerPK = Convert.ToInt64(grid7["pk7", i].Value);
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_productPK = pk;
                                // Each checked customer is linked to the selected revision text,
                                // "code - date". If no revision was written above, SelectedItem
                                // is null and the link is stored with an empty revision, which an
                                // edit later fills from the selected revision.
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_revision = Convert.ToString(radDropDownList1.SelectedItem);
                                Public.DBManagement.MainDB.NorvofenProductCustomer.Insert(Public.PublicVars.publicConString);
                            }
                        }
                        #endregion
                        #region norvofenProductsTab
                        // The tab row is always attempted for a new product and keyed by pk. A
                        // parse failure is shown and the save continues without it.
                        try
                        {
                            Public.DBManagement.MainDB.CylaNoProductsTab.Reset();
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_anker = Convert.ToDouble(nTextBox157.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_engineer = Convert.ToDouble(nTextBox159.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_etesalat = Convert.ToDouble(nTextBox154.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_haml = Convert.ToDouble(nTextBox158.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_height = Convert.ToDouble(nTextBox148.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_jooshkari = Convert.ToDouble(nTextBox153.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_kabl = Convert.ToDouble(nTextBox156.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_kablQuantity = Convert.ToDouble(nTextBox149.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_peres = Convert.ToDouble(nTextBox155.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_productPK = pk;
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_separi = Convert.ToDouble(nTextBox151.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_sood = Convert.ToDouble(nTextBox161.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_soorakhkari = Convert.ToDouble(nTextBox152.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_width = Convert.ToDouble(nTextBox150.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.Insert(Public.PublicVars.publicConString);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        #endregion
                        #region norvofenBazoo
                        // An arm row is written only when nTextBox169, stored as sazahScalePrice,
                        // is above zero. Example: 0 or -5 writes nothing for the arm, while 0.5
                        // writes the row.
                        if (Convert.ToDouble(nTextBox169.SimpleText) > 0)
                        {

                            try
                            {
                                Public.DBManagement.MainDB.NorvofenBazoo.Reset();
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_boxPrice = Convert.ToDouble(nTextBox178.SimpleText);
                                // The component product pks come from the Tag of label209,
                                // label208 and label207. Convert.ToInt64 turns a null Tag into 0,
                                // so an unset component is stored as pk 0.
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_boxProductPK = Convert.ToInt64(label209.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_hamlPrice = Convert.ToDouble(nTextBox173.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_hamlProductPK = Convert.ToInt64(label208.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_motorPrice = Convert.ToDouble(nTextBox172.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_motorProductPK = Convert.ToInt64(label207.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parchePrice = Convert.ToDouble(nTextBox174.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parcheScalePrice = Convert.ToDouble(nTextBox175.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parcheTotalPrice = Convert.ToDouble(nTextBox176.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_productPK = pk;
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazahScalePrice = Convert.ToDouble(nTextBox169.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazehPrice = Convert.ToDouble(nTextBox170.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazehTotalPrice = Convert.ToDouble(nTextBox171.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_totalPrice = Convert.ToDouble(nTextBox177.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.NorvofenBazoo.Insert(Public.PublicVars.publicConString);
                            }
                            catch (Exception ex)
                            {
                                // Arm failures get their own message prefix. As with the other
                                // side rows, the save still continues.
                                MessageBox.Show("در ثبت اطلاعات بازو مشکلی پیش آمده" + Environment.NewLine + ex.Message);
                            }
                        }
                        #endregion
                        #region Unit
                        DataTable resultUnit = new DataTable();
                        resultUnit = Public.DBManagement.MainAction.PublicSelect("select productsUnits.pk as unitPK,* from productsScale inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsScale.pk = " + combo2PK[comboBox2.SelectedIndex] + " and productsUnits.fpCode = " + Public.PublicVars.fpCode);
                        #endregion
                        // The order image is saved against the new pk.
                        SaveOrderImage(pk);
                        // The message shows the code from maxNumber, not the database pk.
                        MessageBox.Show("کالا با شماره " + maxProduct + " ثبت شد ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // radGridView1 is hidden whether or not the user had permission.
                    radGridView1.Visible = false;
                    #endregion
                }

                if (status == "edit")
                {
                    #region edit
                    // Editing needs the "productsEdit" permission. Without it only the message is
                    // shown, but the size-grid step and reselection after this branch still run
                    // for grid1's current row.
                    if (Public.CommonHelpers.HasAccessIUD("productsEdit"))
                    {
                        // pkProduct1 is not read after this. TakeHighlightedGroupCodeInTree is still run when no
                        // tree node was just selected, and groupCode as it stands afterwards is
                        // written as the product group in 673.
                        long pkProduct1 = 0;
                        if (afterSelect)
                        {
                            pkProduct1 = groupCode;
                        }
                        else
                        {
                            TakeHighlightedGroupCodeInTree(treeView1);
                            pkProduct1 = groupCode;
                        }

                        // The checkboxes become numbers for the update. checkBox1 gives
                        // isGuarantee 1 or 2, checkBox2 gives af 1 or 2, and checkBox3 gives
                        // canSaveZeroPrice 1 or 0. Unchecked is 2 for the first two but 0 for the
                        // third.
                        int af1 = 0;
                        if (checkBox1.Checked)
                        {
                            af1 = 1;
                        }
                        else
                        {
                            af1 = 2;
                        }
                        int af = 0;
                        if (checkBox2.Checked)
                        {
                            af = 1;
                        }
                        else
                        {
                            af = 2;
                        }
                        int ch = 0;


                        if (checkBox3.Checked)
                        {
                            ch = 1;
                        }
                        else
                        {
                            ch = 0;
                        }

                        // cylanoProducts holds one row per product. Edit deletes that row, once
                        // every field has been read, and inserts it again from the form. This
                        // insert has no try, so a parse error here stops the save before the
                        // revision, tab, arm and product-row updates, with the old row kept.
                        #region motor products
                        Public.DBManagement.MainDB.CylaNoProducts.Reset();
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fabrication_m2 = Convert.ToDouble(nTextBox13.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fabricPriceEuroPK = combo7PK[comboBox7.SelectedIndex];
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_iron1 = Convert.ToDouble(nTextBox17.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_length = Convert.ToDouble(nTextBox6.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_price2 = Convert.ToDouble(nTextBox23.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_priceAccessories = Convert.ToDouble(nTextBox19.SimpleText);
                        // The edited product is always grid1's current row, read from its pk cell.
                        // Every side table and the final reselection in edit mode are keyed the
                        // same way, so that row must still be current when Save is clicked.
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_surfaceFactor = Convert.ToDouble(nTextBox10.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_width = Convert.ToDouble(nTextBox7.SimpleText);
                        Public.DBManagement.MainDB.CylaNoProducts.CylaNoProducts_formTypePK = combo1FormTypePK[comboBox1.SelectedIndex];
                        Public.DBManagement.MainAction.PublicIUD("delete from cylanoProducts where productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode =  " + Public.PublicVars.fpCode);
                        Public.DBManagement.MainDB.CylaNoProducts.Insert(Public.PublicVars.publicConString);
                        #endregion

                        // revisionStatus decides what happens to the cost estimate. Empty means
                        // rewrite the latest revision. "new" means append a new revision. Any
                        // other value leaves CylaNoProductsOrders untouched.
                        if (revisionStatus == string.Empty)
                        {
                            try
                            {
                                #region norvofenOrder

                                DataTable revisionDataTable = new DataTable();
                                // When editing without starting a new revision, the latest
                                // revision is overwritten in place. The revision number is
                                // GetMaxRevisionCode minus one. That matches 289 and 551, which
                                // use GetMaxRevisionCode itself as the number for a new row. The
                                // date and code of the old row are read first so the rewritten row
                                // keeps them. A product without any revision gets its first one,
                                // numbered and dated as a new revision. The old row is deleted
                                // only once every field has been read, just before the insert, so
                                // a field that does not parse leaves it in place and is reported.
                                revisionDataTable = Public.DBManagement.MainAction.PublicSelect("select revisionDate,revisionCode from cylanoProductsOrders where revisionCode = " + (GetMaxRevisionCode(Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value)) - 1) + " and  productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode = " + Public.PublicVars.fpCode);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.Reset();
                                // Example: if GetMaxRevisionCode returns 4, revision 3 is looked
                                // up. When it is found, its date and code 3 are kept and the row
                                // is replaced in place. When it is not found, the row is numbered
                                // 4 and dated now.
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionDate = revisionDataTable.Rows.Count > 0 ? revisionDataTable.Rows[0]["revisionDate"].ToString() : Public.CommonHelpers.GetCurrentDate() + " " + Public.CommonHelpers.GetCurrentTime();
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionCode = revisionDataTable.Rows.Count > 0 ? Convert.ToInt64(revisionDataTable.Rows[0]["revisionCode"]) : GetMaxRevisionCode(Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value));

                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_AccessoriesWeightKilooSQ = Convert.ToDouble(nTextBox53.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_area = Convert.ToDouble(nTextBox28.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_circumambient = Convert.ToDouble(nTextBox29.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_acfdae = Convert.ToDouble(nTextBox77.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_additionalCosts = Convert.ToDouble(nTextBox78.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Crane = Convert.ToDouble(nTextBox68.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_day = Convert.ToDouble(nTextBox64.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_else1 = Convert.ToDouble(nTextBox61.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringEuro = Convert.ToDouble(nTextBox57.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringInsurance = Convert.ToDouble(nTextBox60.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_euro = Convert.ToDouble(nTextBox81.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricationM2 = Convert.ToDouble(nTextBox38.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricPriceEuro = Convert.ToDouble(nTextBox37.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_HotelAndFood = Convert.ToDouble(nTextBox66.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironRaw = Convert.ToDouble(nTextBox46.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironWeightKilooSQ = Convert.ToDouble(nTextBox44.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_length = Convert.ToDouble(nTextBox26.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_manufacturingWages = Convert.ToDouble(nTextBox47.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_paint = Convert.ToDouble(nTextBox49.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_people = Convert.ToDouble(nTextBox63.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PerliminaryDesign = Convert.ToDouble(nTextBox62.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PersonalCommuting = Convert.ToDouble(nTextBox65.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_supervision = Convert.ToDouble(nTextBox48.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_surfaceFactor = Convert.ToDouble(nTextBox27.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Surveying = Convert.ToDouble(nTextBox59.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_transportation = Convert.ToDouble(nTextBox67.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wage = Convert.ToDouble(nTextBox69.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wastageFactor = Convert.ToDouble(nTextBox33.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_width = Convert.ToDouble(nTextBox25.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribBenefit = Convert.ToDouble(nTextBox79.SimpleText);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribTotalTDiscount = Convert.ToDouble(nTextBox80.SimpleText);
                                Public.DBManagement.MainAction.PublicIUD("delete from cylanoProductsOrders where revisionCode = " + (GetMaxRevisionCode(Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value)) - 1) + " and  productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode =  " + Public.PublicVars.fpCode);
                                Public.DBManagement.MainDB.CylaNoProductsOrders.Insert(Public.PublicVars.publicConString);
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // A failure here leaves the latest revision as it was and is only
                                // reported. The save then continues.
                                MessageBox.Show(ex.Message);
                            }
                        }
                        // This branch has no try of its own. A bad number here aborts the save
                        // after cylanoProducts has already been rewritten. The later side
                        // tables, the ledger renames and the size grid are then not processed.
                        if (revisionStatus == "new")
                        {
                            #region norvofenOrder
                            Public.DBManagement.MainDB.CylaNoProductsOrders.Reset();
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionDate = Public.CommonHelpers.GetCurrentDate() + " " + Public.CommonHelpers.GetCurrentTime();
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_revisionCode = GetMaxRevisionCode(Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value));
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_AccessoriesWeightKilooSQ = Convert.ToDouble(nTextBox53.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_area = Convert.ToDouble(nTextBox28.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_circumambient = Convert.ToDouble(nTextBox29.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_acfdae = Convert.ToDouble(nTextBox77.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_additionalCosts = Convert.ToDouble(nTextBox78.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Crane = Convert.ToDouble(nTextBox68.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_day = Convert.ToDouble(nTextBox64.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_else1 = Convert.ToDouble(nTextBox61.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringEuro = Convert.ToDouble(nTextBox57.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_EngineeringInsurance = Convert.ToDouble(nTextBox60.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_euro = Convert.ToDouble(nTextBox81.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricationM2 = Convert.ToDouble(nTextBox38.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fabricPriceEuro = Convert.ToDouble(nTextBox37.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_HotelAndFood = Convert.ToDouble(nTextBox66.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironRaw = Convert.ToDouble(nTextBox46.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_ironWeightKilooSQ = Convert.ToDouble(nTextBox44.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_length = Convert.ToDouble(nTextBox26.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_manufacturingWages = Convert.ToDouble(nTextBox47.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_paint = Convert.ToDouble(nTextBox49.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_people = Convert.ToDouble(nTextBox63.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PerliminaryDesign = Convert.ToDouble(nTextBox62.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_PersonalCommuting = Convert.ToDouble(nTextBox65.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_supervision = Convert.ToDouble(nTextBox48.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_surfaceFactor = Convert.ToDouble(nTextBox27.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_Surveying = Convert.ToDouble(nTextBox59.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_transportation = Convert.ToDouble(nTextBox67.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wage = Convert.ToDouble(nTextBox69.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_wastageFactor = Convert.ToDouble(nTextBox33.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_width = Convert.ToDouble(nTextBox25.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribBenefit = Convert.ToDouble(nTextBox79.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.CylaNoProductsOrders_zaribTotalTDiscount = Convert.ToDouble(nTextBox80.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsOrders.Insert(Public.PublicVars.publicConString);

                            // The dropdown and rad1Code are rebuilt from the database after the
                            // insert, so the new revision is first and selected. The customer loop
                            // below fills empty revision cells from this selection.
                            radDropDownList1.Items.Clear();
                            DataTable revision1 = new DataTable();
                            revision1 = Public.DBManagement.MainAction.PublicSelect("select distinct revisionDate,revisionCode from CylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " order by revisionCode desc");
                            if (revision1.Rows.Count > 0)
                            {
                                rad1Code = new long[revision1.Rows.Count];
                                for (int i = 0; i < revision1.Rows.Count; i++)
                                {
                                    rad1Code[i] = Convert.ToInt64(revision1.Rows[i]["revisionCode"]);
                                    radDropDownList1.Items.Add(revision1.Rows[i]["revisionCode"].ToString() + " - " + revision1.Rows[i]["revisionDate"].ToString());
                                }
                                radDropDownList1.SelectedIndex = 0;
                            }
                            // Resetting revisionStatus makes the next save of this product rewrite
                            // the latest revision instead of appending another.
                            revisionStatus = string.Empty;
                            label187.Visible = false;
                            #endregion
                        }
                        #region norvofenProductsTab
                        // The old tab row is deleted only once every field has been read, just
                        // before the insert. A field that does not parse leaves it in place and
                        // is reported.
                        try
                        {
                            Public.DBManagement.MainDB.CylaNoProductsTab.Reset();
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_anker = Convert.ToDouble(nTextBox157.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_engineer = Convert.ToDouble(nTextBox159.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_etesalat = Convert.ToDouble(nTextBox154.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_haml = Convert.ToDouble(nTextBox158.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_height = Convert.ToDouble(nTextBox148.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_jooshkari = Convert.ToDouble(nTextBox153.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_kabl = Convert.ToDouble(nTextBox156.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_kablQuantity = Convert.ToDouble(nTextBox149.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_peres = Convert.ToDouble(nTextBox155.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_separi = Convert.ToDouble(nTextBox151.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_sood = Convert.ToDouble(nTextBox161.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_soorakhkari = Convert.ToDouble(nTextBox152.SimpleText);
                            Public.DBManagement.MainDB.CylaNoProductsTab.CylaNoProductsTab_width = Convert.ToDouble(nTextBox150.SimpleText);
                            Public.DBManagement.MainAction.PublicIUD("delete from cylanoProductsTab where productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode =  " + Public.PublicVars.fpCode);
                            Public.DBManagement.MainDB.CylaNoProductsTab.Insert(Public.PublicVars.publicConString);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        #endregion
                        #region norvofenBazoo
                        // The arm row is deleted before the value is checked and before any field
                        // is read. A value of zero or less removes the arm. A failing insert below
                        // leaves the product with no arm row until the next save.
                        Public.DBManagement.MainAction.PublicIUD("delete from NorvofenBazoo where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                        if (Convert.ToDouble(nTextBox169.SimpleText) > 0)
                        {

                            try
                            {
                                Public.DBManagement.MainDB.NorvofenBazoo.Reset();
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_boxPrice = Convert.ToDouble(nTextBox178.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_boxProductPK = Convert.ToInt64(label209.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_hamlPrice = Convert.ToDouble(nTextBox173.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_hamlProductPK = Convert.ToInt64(label208.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_motorPrice = Convert.ToDouble(nTextBox172.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_motorProductPK = Convert.ToInt64(label207.Tag);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parchePrice = Convert.ToDouble(nTextBox174.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parcheScalePrice = Convert.ToDouble(nTextBox175.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_parcheTotalPrice = Convert.ToDouble(nTextBox176.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazahScalePrice = Convert.ToDouble(nTextBox169.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazehPrice = Convert.ToDouble(nTextBox170.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_sazehTotalPrice = Convert.ToDouble(nTextBox171.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_totalPrice = Convert.ToDouble(nTextBox177.SimpleText);
                                Public.DBManagement.MainDB.NorvofenBazoo.NorvofenBazoo_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.NorvofenBazoo.Insert(Public.PublicVars.publicConString);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("در ثبت اطلاعات بازو مشکلی پیش آمده" + Environment.NewLine + ex.Message);
                            }
                        }
                        #endregion

                        // In edit mode the history row is written after the side tables. Any
                        // uncaught failure in an earlier step skips it.
                        Public.DBManagement.MainDB.UsersHistory.Reset();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.CommonHelpers.GetCurrentDate();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح کالا " + textBox1.Text.Trim();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.CommonHelpers.GetCurrentTime();
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                        Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "products";
                        Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);


                        // Every products field shown on the form is set in one statement. Text is
                        // trimmed with quotes doubled, most numbers go through SqlNumber, and the
                        // row is matched by fpCode and the code parsed from nTextBox1.Text with
                        // the invariant culture. Example: a buy price of 1250.5 is written as
                        // 1250.5 whatever the machine's culture.
                        Public.DBManagement.MainAction.PublicIUD("update products set name ='" + textBox1.Text.Trim().Replace("'", "''") + "',serialNo = '" + textBox2.Text.Trim().Replace("'", "''") + "',ns = " + SqlNumber(nTextBox3.SimpleText) + " , brand2PK = " + combo6PK[comboBox6.SelectedIndex] + " ,brandPK = " + combo3PK[comboBox3.SelectedIndex] + " ,scale = " + combo2PK[comboBox2.SelectedIndex] + ",[group] = " + groupCode + ",af =  " + af + " ,defualtdepo = " + combo4PK[comboBox4.SelectedIndex] + ",buyPrice = " + SqlNumber(nTextBox4.SimpleText) + " , salePrice = " + SqlNumber(nTextBox5.SimpleText) + ",canSaveZeroPrice = " + ch + " , barCode = '" + textBox3.Text.Trim().Replace("'", "''") + "' ,minforooshPrice = " + SqlNumber(nTextBox2.SimpleText) + ", description = '" + textBox5.Text.Trim().Replace("'", "''") + "',isGuarantee = " + af1 + " where fpCode = " + Public.PublicVars.fpCode + " and code = " + Convert.ToInt64(nTextBox1.Text.Trim(), CultureInfo.InvariantCulture));

                        // Every customer link for this product pk is deleted and then rebuilt from
                        // the ticked rows, so unticked rows end with no link. The delete filters
                        // by productPK alone.
                        Public.DBManagement.MainAction.PublicIUD("delete from norvofenProductCustomer where productPK = " + Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value));
                        #region Customers
                        for (int i = 0; i < grid7.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid7["tik7", i].Value))
                            {
                                Public.DBManagement.MainDB.NorvofenProductCustomer.Reset();
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_customerPK = Convert.ToInt64(grid7["pk7", i].Value);
                                // In edit mode a checked customer keeps its own revision text.
                                // Only a null or empty revision is filled with the currently
                                // selected revision, or left empty when the list holds none. This
                                // also fills the grid cell itself, so the screen shows what was
                                // stored.
                                if (grid7["revision", i].Value != null)
                                {
                                    if (grid7["revision", i].Value.ToString() == "")
                                    {
                                        grid7["revision", i].Value = Convert.ToString(radDropDownList1.SelectedItem);
                                    }
                                }
                                else
                                {
                                    grid7["revision", i].Value = Convert.ToString(radDropDownList1.SelectedItem);
                                }
                                if (grid7["revision", i].Value != null)
                                {
                                    // By this point the cell holds text, since Convert.ToString
                                    // gives an empty string for a null SelectedItem. The stored
                                    // revision therefore matches what the grid shows.
                                    Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_revision = grid7["revision", i].Value.ToString();
                                }
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.NorvofenProductCustomer.NorvofenProductCustomer_productPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                                Public.DBManagement.MainDB.NorvofenProductCustomer.Insert(Public.PublicVars.publicConString);

                            }
                        }
                        #endregion
                        #region Codes
                        // shcoding holds sets of six codes for the product: Kol, moeen and
                        // tafsili1 to tafsili4. When a row exists, RenameCodes is called once per
                        // set, twelve times in all, each with the code and name now on the form.
                        // Only the first row is used, and no row means nothing is renamed.
                        DataTable codingResult = new DataTable();
                        codingResult = Public.DBManagement.MainAction.PublicSelect("select * from shcoding where productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode = " + Public.PublicVars.fpCode);
                        if (codingResult.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            //sell
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["forooshKol"]), Convert.ToInt64(codingResult.Rows[0]["forooshmoeen"]), Convert.ToInt64(codingResult.Rows[0]["forooshtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["forooshtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["forooshtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["forooshtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //buy
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["kharidKol"]), Convert.ToInt64(codingResult.Rows[0]["kharidmoeen"]), Convert.ToInt64(codingResult.Rows[0]["kharidtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["kharidtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["kharidtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["kharidtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //backBuy
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["bkharidKol"]), Convert.ToInt64(codingResult.Rows[0]["bkharidmoeen"]), Convert.ToInt64(codingResult.Rows[0]["bkharidtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["bkharidtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["bkharidtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["bkharidtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //BackSell
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["bforooshKol"]), Convert.ToInt64(codingResult.Rows[0]["bforooshmoeen"]), Convert.ToInt64(codingResult.Rows[0]["bforooshtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["bforooshtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["bforooshtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["bforooshtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //temporarySell
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["tforooshKol"]), Convert.ToInt64(codingResult.Rows[0]["tforooshmoeen"]), Convert.ToInt64(codingResult.Rows[0]["tforooshtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["tforooshtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["tforooshtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["tforooshtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //temporaryBackSell
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["tbforooshKol"]), Convert.ToInt64(codingResult.Rows[0]["tbforooshmoeen"]), Convert.ToInt64(codingResult.Rows[0]["tbforooshtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["tbforooshtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["tbforooshtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["tbforooshtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //temporayBuy
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["tkharidKol"]), Convert.ToInt64(codingResult.Rows[0]["tkharidmoeen"]), Convert.ToInt64(codingResult.Rows[0]["tkharidtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["tkharidtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["tkharidtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["tkharidtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //temporaryBackBuy
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["tbkharidKol"]), Convert.ToInt64(codingResult.Rows[0]["tbkharidmoeen"]), Convert.ToInt64(codingResult.Rows[0]["tbkharidtafsili1"]), Convert.ToInt64(codingResult.Rows[0]["tbkharidtafsili2"]), Convert.ToInt64(codingResult.Rows[0]["tbkharidtafsili3"]), Convert.ToInt64(codingResult.Rows[0]["tbkharidtafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //foroosh faktori
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["affKol"]), Convert.ToInt64(codingResult.Rows[0]["affmoeen"]), Convert.ToInt64(codingResult.Rows[0]["afftafsili1"]), Convert.ToInt64(codingResult.Rows[0]["afftafsili2"]), Convert.ToInt64(codingResult.Rows[0]["afftafsili3"]), Convert.ToInt64(codingResult.Rows[0]["afftafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //foroosh bargashti faktori
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["afbfKol"]), Convert.ToInt64(codingResult.Rows[0]["afbfmoeen"]), Convert.ToInt64(codingResult.Rows[0]["afbftafsili1"]), Convert.ToInt64(codingResult.Rows[0]["afbftafsili2"]), Convert.ToInt64(codingResult.Rows[0]["afbftafsili3"]), Convert.ToInt64(codingResult.Rows[0]["afbftafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //kharid faktori
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["afkKol"]), Convert.ToInt64(codingResult.Rows[0]["afkmoeen"]), Convert.ToInt64(codingResult.Rows[0]["afktafsili1"]), Convert.ToInt64(codingResult.Rows[0]["afktafsili2"]), Convert.ToInt64(codingResult.Rows[0]["afktafsili3"]), Convert.ToInt64(codingResult.Rows[0]["afktafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());

                            //kharid bargashti faktori
                            Public.CommonHelpers.RenameCodes(Convert.ToInt64(codingResult.Rows[0]["afbkKol"]), Convert.ToInt64(codingResult.Rows[0]["afbkmoeen"]), Convert.ToInt64(codingResult.Rows[0]["afbktafsili1"]), Convert.ToInt64(codingResult.Rows[0]["afbktafsili2"]), Convert.ToInt64(codingResult.Rows[0]["afbktafsili3"]), Convert.ToInt64(codingResult.Rows[0]["afbktafsili4"]), nTextBox1.SimpleText.Trim(), textBox1.Text.Trim());
                        }
                        #endregion
                        #region Unit
                        DataTable resultUnit = new DataTable();
                        resultUnit = Public.DBManagement.MainAction.PublicSelect("select productsUnits.pk as unitPK,* from productsScale inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsScale.pk = " + combo2PK[comboBox2.SelectedIndex] + " and productsscale.fpCode = " + Public.PublicVars.fpCode);
                        #endregion
                        // The order image is saved against the edited product's pk before the
                        // success message appears.
                        SaveOrderImage(Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value));
                        Public.CommonHelpers.SuccessMessage();
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    #endregion
                }
                // tempPK keys the size rows. In edit mode it is grid1's current pk. For a new
                // product it is looked up by the code now in nTextBox1, which is maxProduct after
                // a successful insert.
                long tempPK = 0;

                if (status == "edit")
                {
                    tempPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                    // pk is set as well, so the reselection below returns to the edited product.
                    pk = tempPK;
                }
                if (status == "new")
                {
                    DataTable maxDT = new DataTable();
                    // Rows[0] expects the code to exist for this fpCode. When no row matches, the
                    // indexer throws and the outer catch reports it before the size grid is
                    // touched.
                    maxDT = Public.DBManagement.MainAction.PublicSelect("select pk from products where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode);
                    tempPK = Convert.ToInt64(maxDT.Rows[0]["pk"]);
                }
                // The size grid is saved by deleting every cylanoSize row for the product and
                // inserting one row per cell with a positive value. Cells that are zero or blank
                // are simply not stored.
                Public.DBManagement.MainAction.PublicIUD("delete from cylanoSize where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + tempPK);
                // grid5 is a length-by-width table: each column's Name is a length pk and each
                // row's Tag a width pk. Example: a column named 12, a row with Tag 5 and the cell
                // "1,250" insert lengthPK 12, widthPK 5, val 1250.
                for (int i = 0; i < grid5.Columns.Count; i++)
                {
                    for (int j = 0; j < grid5.Rows.Count; j++)
                    {
                        if (grid5[i, j].Value == null)
                        {
                            // A null cell is shown as 0 and no row is stored for it.
                            grid5[i, j].Value = 0;
                        }
                        else
                        {
                            // Commas are removed before parsing, so grouped numbers are accepted.
                            // A cell that is not a whole number throws here, after the old rows
                            // were deleted, and the outer catch reports it.
                            if (Convert.ToInt64(grid5[i, j].Value.ToString().Replace(",", "")) > 0)
                            {
                                Public.DBManagement.MainDB.CylaNoSize.Reset();
                                Public.DBManagement.MainDB.CylaNoSize.CylaNoSize_fpCode = Public.PublicVars.fpCode;
                                Public.DBManagement.MainDB.CylaNoSize.CylaNoSize_lengthPK = Convert.ToInt64(grid5.Columns[i].Name);
                                Public.DBManagement.MainDB.CylaNoSize.CylaNoSize_productPK = tempPK;
                                Public.DBManagement.MainDB.CylaNoSize.CylaNoSize_val = Convert.ToInt64(grid5[i, j].Value.ToString().Replace(",", ""));
                                Public.DBManagement.MainDB.CylaNoSize.CylaNoSize_widthPK = Convert.ToInt64(grid5.Rows[j].Tag);
                                Public.DBManagement.MainDB.CylaNoSize.Insert(Public.PublicVars.publicConString);
                            }
                        }
                    }
                }
                if (status == "edit")
                {
                    // grid1 is refreshed before GotoSpecificProduct, so a product just inserted is
                    // already in the list when it is sought by pk. getInfo runs once the selection
                    // has moved.
                    grid1_Refresh();
                    GotoSpecificProduct(pk);
                    getInfo();
                }
                if (status == "new")
                {
                    // For a new product pk is the value the products insert returned. The same
                    // three calls run as for an edit.
                    grid1_Refresh();
                    GotoSpecificProduct(pk);
                    getInfo();
                }
                // Clearing status makes a second click without choosing new or edit skip both
                // branches. tempPK is then 0, so the cylanoSize delete and insert at 777 still
                // run for product pk 0. The grid refresh at 801 is skipped.
                status = string.Empty;
                // label7 shows the saved name, trimmed.
                label7.Text = textBox1.Text.Trim();
                // afterSelect is cleared, so the next edit takes groupCode from the tree again
                // unless afterSelect is set first.
                afterSelect = false;
            }
            catch (Exception E)
            {
                // Shows the message of any exception that no inner try handled. Nothing already
                // written is undone.
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Turns a number typed in a box into the literal text placed in the edit update's SQL. It
        /// parses with the invariant culture, so '.' is the decimal point, and writes back with the
        /// round-trip format. Example: "12.50" gives "12.5". A null string gives "0", while an
        /// empty string throws FormatException and ends the save in the outer catch.
        /// </summary>
        private static string SqlNumber(string text)
        {
            return Convert.ToDouble(text, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
        }
        #endregion

    }
}
