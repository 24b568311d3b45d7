/*
 * Builds a report of 'pamani' and 'damani' factor lines, either per product or per customer, for a
 * date range. Amani_Load checks access and defines the columns of retProduct and retCustomer.
 * buttonX1_Click then reads the selections in the two comboBoxPublic controls and builds the SQL
 * filter fragments contactsQry, cQry and productQry. It fills those tables with zeroed rows and
 * refreshes grid1 and grid2. Grid1_Select and Grid2_Select read the stored fragments, so a click
 * on that button has to come before any detail load. Each detail load fills grid3 or grid4 with
 * dated lines, a running balance and four totals, while the search boxes only hide or show rows
 * already in a grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Reports.KharidForoosh
{
    public partial class Amani : Form
    {
        /// <summary>
        /// Loads grid3 with the factor lines of the product in grid1's current row, between the
        /// calendar1 and calendar2 dates. The lines are narrowed by the radio-button type filter
        /// and by the customer fragment contactsQry. It then computes a running balance per row and
        /// four totals, shown in label15, label14, label12 and label11, plus the last balance in
        /// label17.
        /// </summary>
        private void Grid1_Select()
        {
            try
            {
                // Each Tag holds the raw numeric total that the loop adds to, and Text holds its
                // formatted form. Both are reset first, so a product with no lines shows zeros
                // instead of the previous product's figures.
                label15.Tag = "0";
                label14.Tag = "0";
                label12.Tag = "0";
                label11.Tag = "0";

                label15.Text = "0";
                label14.Text = "0";
                label12.Text = "0";
                label11.Text = "0";
                // With an empty grid1 nothing is queried and grid3 keeps its old rows, though the
                // four totals have already been zeroed.
                if (grid1.Rows.Count > 0)
                {
                    label17.Text = string.Empty;
                    tabControl2.SelectedTab = tabControl2.Tabs["tabItem4"];
                    grid3.Rows.Clear();
                    string fType = string.Empty;
                    // The three checks run in order, so if several were checked the last one would
                    // win. With none checked, fType stays empty and no type condition is added to
                    // the query.
                    if (radioButton1.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'pamani' or factorHeader.factorType = 'damani') ";
                    }
                    if (radioButton2.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'damani') ";
                    }
                    if (radioButton3.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'pamani') ";
                    }
                    Public.DBManagement.MainAction conn = new Public.DBManagement.MainAction();
                    DataTable set = new DataTable();
                    // The start date gets 00:00:00 and the end date 23:59:59, so both boundary
                    // days are included whole; the same date on both calendars returns that entire
                    // day. The product key comes from the "productpk" cell of grid1's current row.
                    // Ordering by date makes the running balance below follow time order.
                    set = conn.PublicSelectThread("select factorHeader.customerPK as customerPK," +
                                      "factorHeader.pk as factorPK," +
                                      "factorHeader.code," +
                                      "factorHeader.factorType,factorHeader.date,factorBody.totalPrice3,factorBody.quantity," +
                                      "contacts.haname,contacts.honame,contacts.hafamily " +
                                      "from factorBody " +
                                      "inner join factorHeader on factorBody.headerCode = factorHeader.pk " +
                                      "inner join contacts on contacts.pk = factorHeader.customerPK" +
                                      " where factorHeader.date >='" + calendar1.GetDate() + " 00:00:00'" +
                                      " and factorHeader.date <= '" + calendar2.GetDate() + " 23:59:59'" +
                                      " and factorBody.productPK = " + grid1["productpk", grid1.CurrentCell.RowIndex].Value + fType + contactsQry + " order by date", Public.PublicVars.publicConString);
                    // With no rows, grid3 stays cleared, the totals stay zero and label17 stays
                    // empty.
                    if(set.Rows.Count > 0)
                    {
                        progressBar1.Visible = true;
                        progressBar1.Maximum = set.Rows.Count;
                        // All rows are added in one call, so grid3 row i always lines up with
                        // DataTable row i in both loops.
                        grid3.Rows.Add(set.Rows.Count);
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            // Tag keeps the raw factorType code, which other code can test, while
                            // Value gets a Persian display label. A row of any other type gets no
                            // label, and its quantity and price cells stay null.
                            grid3["type3", i].Tag = set.Rows[i]["factorType"].ToString();
                            if (set.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                grid3["type3", i].Value = "پرداختی";
                            }
                            if (set.Rows[i]["factorType"].ToString() == "damani")
                            {
                                grid3["type3", i].Value = "دریافتی";
                            }
                            // Joins haName, haFamily and hoName with single spaces. Trim only
                            // removes outer spaces, so an empty middle part leaves a double space:
                            // "A", "" and "C" give "A  C".
                            grid3["customer3", i].Value = (set.Rows[i]["haName"] + " " + set.Rows[i]["haFamily"] + " " + set.Rows[i]["hoName"]).Trim();
                            grid3["date3", i].Value = set.Rows[i]["date"];
                            grid3["factorPK3", i].Value = set.Rows[i]["factorPK"];
                            grid3["customerPK3", i].Value = set.Rows[i]["customerPK"];
                            grid3["factor3", i].Value = set.Rows[i]["code"];
                            // Each row puts its quantity and price on its own side and 0 on the
                            // other side. This lets the summing loop add both columns for every
                            // row without checking the type.
                            if (set.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                grid3["pamani3", i].Value = Convert.ToDouble(set.Rows[i]["quantity"]);
                                grid3["damani3", i].Value = 0;
                                grid3["pamaniPrice3", i].Value = Convert.ToDouble(set.Rows[i]["totalPrice3"]);
                                grid3["damaniPrice3", i].Value = 0;
                            }
                            if (set.Rows[i]["factorType"].ToString() == "damani")
                            {
                                grid3["damani3", i].Value = Convert.ToDouble(set.Rows[i]["quantity"]);
                                grid3["pamani3", i].Value = 0;
                                grid3["damaniPrice3", i].Value = Convert.ToDouble(set.Rows[i]["totalPrice3"]);
                                grid3["pamaniPrice3", i].Value = 0;
                            }
                        }
                        #region اطلاع رسانی
                        // The second pass builds a running balance in each status3 Tag, where
                        // damani quantities add and pamani quantities subtract. For example, lines
                        // damani 5, pamani 2, pamani 4 give Tags 5, 3 and -1. Their texts are "5"
                        // and "3" with the positive suffix and "1" with the negative suffix.
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                // The first row seeds the balance as damani minus pamani; since
                                // one side is always 0, this is just the signed quantity.
                                grid3["status3", 0].Tag = Convert.ToDouble(grid3["damani3", 0].Value) - Convert.ToDouble(grid3["pamani3", 0].Value);
                                if (Convert.ToDouble(grid3["status3", 0].Tag) > 0)
                                {
                                    grid3["status3", 0].Value = Math.Abs(Convert.ToDouble(grid3["status3", 0].Tag)) + "   گرفته ایم";
                                }
                                // A balance of exactly 0 matches neither branch, so that row's
                                // status text stays null.
                                if (Convert.ToDouble(grid3["status3", 0].Tag) < 0)
                                {
                                    grid3["status3", 0].Value = Math.Abs(Convert.ToDouble(grid3["status3", 0].Tag)) + "   داده ایم";
                                }
                            }
                            else
                            {
                                if (Convert.ToDouble(grid3["damani3", i].Value) > 0)
                                {
                                    grid3["status3", i].Tag = Convert.ToDouble(grid3["status3", i - 1].Tag) + Convert.ToDouble(grid3["damani3", i].Value);
                                }
                                if (Convert.ToDouble(grid3["pamani3", i].Value) > 0)
                                {
                                    grid3["status3", i].Tag = Convert.ToDouble(grid3["status3", i - 1].Tag) - Convert.ToDouble(grid3["pamani3", i].Value);
                                }
                                if (Convert.ToDouble(grid3["status3", i].Tag) > 0)
                                {
                                    grid3["status3", i].Value = Math.Abs(Convert.ToDouble(grid3["status3", i].Tag)) + "   گرفته ایم";
                                }
                                if (Convert.ToDouble(grid3["status3", i].Tag) < 0)
                                {
                                    grid3["status3", i].Value = Math.Abs(Convert.ToDouble(grid3["status3", i].Tag)) + "   داده ایم";
                                }
                            }
                            #region جمع
                            // The totals add up row by row in the label Tags as doubles. label15
                            // sums damani quantity, label14 damani price, label12 pamani quantity
                            // and label11 pamani price.
                            label15.Tag = Convert.ToDouble(label15.Tag) + Convert.ToDouble(grid3["damani3", i].Value);
                            label14.Tag = Convert.ToDouble(label14.Tag) + Convert.ToDouble(grid3["damaniPrice3", i].Value);
                            label12.Tag = Convert.ToDouble(label12.Tag) + Convert.ToDouble(grid3["pamani3", i].Value);
                            label11.Tag = Convert.ToDouble(label11.Tag) + Convert.ToDouble(grid3["pamaniPrice3", i].Value);
                            #endregion
                        }
                        #endregion

                        // Public.Class1.money receives the double's string form, which follows the
                        // current culture's number format.
                        label15.Text= Public.Class1.money(label15.Tag.ToString());
                        label14.Text= Public.Class1.money(label14.Tag.ToString());
                        label12.Text= Public.Class1.money(label12.Tag.ToString());
                        label11.Text= Public.Class1.money(label11.Tag.ToString());

                        // label17 copies the last row's status text. When the final balance is 0
                        // that text is null and label17 stays empty.
                        if (grid3["status3", grid3.Rows.Count - 1].Value != null)
                        {
                            label17.Text = grid3["status3", grid3.Rows.Count - 1].Value.ToString();
                        }

                    }
                    // The bar is hidden here whether or not any rows were loaded.
                    progressBar1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as grid1 having rows but no current cell, is shown as a
                // message. grid3 may then be left partly filled.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Works like Grid1_Select for the customer in grid2's current row: it fills grid4, filters
        /// by productQry instead of contactsQry, and writes totals to label31, label30, label28 and
        /// label27 and the last balance to label25.
        /// </summary>
        private void Grid2_Select()
        {
            try
            {
                label31.Tag = "0";
                label30.Tag = "0";
                label28.Tag = "0";
                label27.Tag = "0";
                label31.Text = "0";
                label30.Text = "0";
                label28.Text = "0";
                label27.Text = "0";
                // Unlike label17 in Grid1_Select, label25 is cleared before the empty-grid check,
                // so it is blank even when grid2 has no rows.
                label25.Text = "";
                if (grid2.Rows.Count > 0)
                {
                    tabControl2.SelectedTab = tabControl2.Tabs["tabItem5"];
                    grid4.Rows.Clear();
                    string fType = string.Empty;
                    if (radioButton1.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'pamani' or factorHeader.factorType = 'damani') ";
                    }
                    if (radioButton2.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'damani') ";
                    }
                    if (radioButton3.Checked)
                    {
                        fType = " and (factorHeader.factorType = 'pamani') ";
                    }
                    Public.DBManagement.MainAction conn = new Public.DBManagement.MainAction();
                    DataTable set = new DataTable();
                    // This query joins products instead of contacts and filters on the
                    // "customerpk" cell of grid2's current row. productQry then limits it to the
                    // products chosen in comboBoxPublic2, and the same inclusive whole-day date
                    // bounds apply.
                    set = conn.PublicSelectThread("select factorBody.productPK," +
                                      "factorHeader.pk as factorPK," +
                                      "factorHeader.code," +
                                      "factorHeader.factorType,factorHeader.date,factorBody.totalPrice3,factorBody.quantity," +
                                      "products.Name,Products.code,products.SerialNo " +
                                      "from factorBody " +
                                      "inner join factorHeader on factorBody.headerCode = factorHeader.pk " +
                                      "inner join products on products.pk = factorBody.productPK where factorHeader.date >='" + calendar1.GetDate() + " 00:00:00' and factorHeader.date <= '" + calendar2.GetDate() + " 23:59:59' and factorHeader.customerPK = " + grid2["customerpk", grid2.CurrentCell.RowIndex].Value + fType + productQry + " order by date", Public.PublicVars.publicConString);
                    if (set.Rows.Count > 0)
                    {
                        progressBar1.Visible = true;
                        progressBar1.Maximum = set.Rows.Count;
                        // As in grid3, rows are added up front so that grid4 row i matches
                        // DataTable row i.
                        grid4.Rows.Add(set.Rows.Count);
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            grid4["type4", i].Tag = set.Rows[i]["factorType"].ToString();
                            if (set.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                grid4["type4", i].Value = "پرداختی";
                            }
                            if (set.Rows[i]["factorType"].ToString() == "damani")
                            {
                                grid4["type4", i].Value = "دریافتی";
                            }
                            // Name and serial are trimmed; a null serialNo becomes an empty string
                            // through ToString.
                            grid4["product4", i].Value = set.Rows[i]["Name"].ToString().Trim();
                            grid4["serial4", i].Value = set.Rows[i]["serialNo"].ToString().Trim();
                            grid4["date4", i].Value = set.Rows[i]["date"];
                            grid4["productPK4", i].Value = set.Rows[i]["productPK"];
                            grid4["factorPK4", i].Value = set.Rows[i]["factorPK"];
                            grid4["factor4", i].Value = set.Rows[i]["code"];
                            // Only the matching side gets the quantity and price; the other side
                            // gets 0, so the totals can add both columns for every row.
                            if (set.Rows[i]["factorType"].ToString() == "pamani")
                            {
                                grid4["pamani4", i].Value = Convert.ToDouble(set.Rows[i]["quantity"]);
                                grid4["damani4", i].Value = 0;
                                grid4["pamaniP4", i].Value = Convert.ToDouble(set.Rows[i]["totalPrice3"]);
                                grid4["damaniP4", i].Value = 0;
                            }
                            if (set.Rows[i]["factorType"].ToString() == "damani")
                            {
                                grid4["damani4", i].Value = Convert.ToDouble(set.Rows[i]["quantity"]);
                                grid4["pamani4", i].Value = 0;
                                grid4["damaniP4", i].Value = Convert.ToDouble(set.Rows[i]["totalPrice3"]);
                                grid4["pamaniP4", i].Value = 0;
                            }
                        }
                        #region اطلاع رسانی
                        // The same running balance as grid3: damani adds and pamani subtracts from
                        // the previous row's Tag, and a balance of 0 leaves the status text null.
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                grid4["status4", 0].Tag = Convert.ToDouble(grid4["damani4", 0].Value) - Convert.ToDouble(grid4["pamani4", 0].Value);
                                if (Convert.ToDouble(grid4["status4", 0].Tag) > 0)
                                {
                                    grid4["status4", 0].Value = Math.Abs(Convert.ToDouble(grid4["status4", 0].Tag)) + "   گرفته ایم";
                                }
                                if (Convert.ToDouble(grid4["status4", 0].Tag) < 0)
                                {
                                    grid4["status4", 0].Value = Math.Abs(Convert.ToDouble(grid4["status4", 0].Tag)) + "   داده ایم";
                                }
                            }
                            else
                            {
                                if (Convert.ToDouble(grid4["damani4", i].Value) > 0)
                                {
                                    grid4["status4", i].Tag = Convert.ToDouble(grid4["status4", i - 1].Tag) + Convert.ToDouble(grid4["damani4", i].Value);
                                }
                                if (Convert.ToDouble(grid4["pamani4", i].Value) > 0)
                                {
                                    grid4["status4", i].Tag = Convert.ToDouble(grid4["status4", i - 1].Tag) - Convert.ToDouble(grid4["pamani4", i].Value);
                                }
                                if (Convert.ToDouble(grid4["status4", i].Tag) > 0)
                                {
                                    grid4["status4", i].Value = Math.Abs(Convert.ToDouble(grid4["status4", i].Tag)) + "   گرفته ایم";
                                }
                                if (Convert.ToDouble(grid4["status4", i].Tag) < 0)
                                {
                                    grid4["status4", i].Value = Math.Abs(Convert.ToDouble(grid4["status4", i].Tag)) + "   داده ایم";
                                }
                            }
                            #region جمع
                            // label31 sums damani quantity, label30 damani price, label28 pamani
                            // quantity and label27 pamani price.
                            label31.Tag = Convert.ToDouble(label31.Tag) + Convert.ToDouble(grid4["damani4", i].Value);
                            label30.Tag = Convert.ToDouble(label30.Tag) + Convert.ToDouble(grid4["damaniP4", i].Value);
                            label28.Tag = Convert.ToDouble(label28.Tag) + Convert.ToDouble(grid4["pamani4", i].Value);
                            label27.Tag = Convert.ToDouble(label27.Tag) + Convert.ToDouble(grid4["pamaniP4", i].Value);
                            #endregion
                        }
                        #endregion

                        label31.Text= Public.Class1.money(label31.Tag.ToString());
                        label30.Text = Public.Class1.money(label30.Tag.ToString());
                        label28.Text= Public.Class1.money(label28.Tag.ToString());
                        label27.Text= Public.Class1.money(label27.Tag.ToString());

                        // label25 shows the final running balance text, and stays blank when that
                        // balance is 0.
                        if (grid4["status4", grid4.Rows.Count - 1].Value != null)
                        {
                            label25.Text = grid4["status4", grid4.Rows.Count - 1].Value.ToString();
                        }
                    }
                    progressBar1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Appends fpName and userName to the title, then checks the "amanireport" permission.
        /// Without it the form shows a message, closes and returns before any table columns are
        /// defined.
        /// </summary>
        private void Amani_Load(object sender, EventArgs e)
        {
            this.Text += "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            #region access
            if (Public.Class1.HasAccess("amanireport"))
            {

            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }
            #endregion
            #region
            // The columns are defined once per load, and buttonX1_Click only clears and refills
            // rows. Running this block a second time on the same tables would throw a
            // DuplicateNameException.
            retProduct.Columns.Add("productCode", typeof(Int64));
            retProduct.Columns.Add("productPK", typeof(Int64));
            retProduct.Columns.Add("productName", typeof(string));
            retProduct.Columns.Add("serial", typeof(string));
            retProduct.Columns.Add("damani", typeof(double));
            retProduct.Columns.Add("priced", typeof(double));
            retProduct.Columns.Add("pamani", typeof(double));
            retProduct.Columns.Add("pricep", typeof(double));
            retCustomer.Columns.Add("customerCode", typeof(Int64));
            retCustomer.Columns.Add("customerPK", typeof(Int64));
            retCustomer.Columns.Add("customerName", typeof(string));
            retCustomer.Columns.Add("damani", typeof(double));
            retCustomer.Columns.Add("priced", typeof(double));
            retCustomer.Columns.Add("pamani", typeof(double));
            retCustomer.Columns.Add("pricep", typeof(double));
            #endregion
        }
        /// <summary>
        /// Starts loading the contact and product pick lists under the keys "contactsamani" and
        /// "productsamani" once the form is visible. Both controls are then set to a height of 125.
        /// </summary>
        private void Amani_Shown(object sender, EventArgs e)
        {
            comboBoxPublic1.startLoadInfo("contactsamani");
            comboBoxPublic1.SetControlHeight(125);
            comboBoxPublic2.startLoadInfo("productsamani");
            comboBoxPublic2.SetControlHeight(125);
        }
        /// <summary>
        /// Checks the selections and dates, stores the filter fragments in fields for the detail
        /// loaders, rebuilds retCustomer and retProduct with zeroed counters, and refreshes the
        /// grids.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                #region تعریف متغیر ها
                // retProduct is cleared on every run, but retCustomer is cleared only further
                // down, when the contact list has items.
                retProduct.Rows.Clear();
                Public.DBManagement.MainAction conn = new Public.DBManagement.MainAction();
                List<long> contactCodeSelect = new List<long>();
                contactCodeSelect = comboBoxPublic1.GetSelectedItems();
                List<long> contactCodeAll = new List<long>();
                contactCodeAll = comboBoxPublic1.GetAllItems();
                List<long> productCodeSelect = new List<long>();
                productCodeSelect = comboBoxPublic2.GetSelectedItems();
                List<long> productCodeAll = new List<long>();
                productCodeAll = comboBoxPublic2.GetAllItems();
                #endregion
                // At least one contact or one product must be selected; choosing items from just
                // one list is enough.
                if (contactCodeSelect.Count == 0 && productCodeSelect.Count == 0)
                {
                    MessageBox.Show("کالا یا مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                // An empty calendar gets a fixed default, so the check below fires only if a
                // calendar still returns empty after SetDate.
                if (calendar1.GetDate() == string.Empty)
                {
                    calendar1.SetDate("1300/01/01");
                }
                if (calendar2.GetDate() == string.Empty)
                {
                    calendar2.SetDate("1450/01/01");
                }
                if (calendar1.GetDate() == string.Empty || calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("تاریخ مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                // Builds an OR list of the selected customer keys; for example, keys 4 and 9 give
                // " and ( factorHeader.customerPK = 4 or factorHeader.customerPK = 9)".
                // Grid1_Select appends this to its query.
                if (contactCodeSelect.Count > 0)
                {
                    contactsQry = " and (";
                    for (int i = 0; i < contactCodeSelect.Count; i++)
                    {
                        if (i == 0)
                        {
                            contactsQry = contactsQry + " factorHeader.customerPK = " + contactCodeSelect[i];
                        }
                        else
                        {
                            contactsQry = contactsQry + " or factorHeader.customerPK = " + contactCodeSelect[i];
                        }
                    }
                    contactsQry += ")";
                }
                else
                {
                    contactsQry = string.Empty;
                }
                // cQry uses every contact listed in the combo, not just the selected ones, to load
                // retCustomer. Contacts are limited to the current fpCode and sorted by family
                // name, then first name.
                if (contactCodeAll.Count > 0)
                {
                    cQry = " and (";
                    for (int i = 0; i < contactCodeAll.Count; i++)
                    {
                        if (i == 0)
                        {
                            cQry = cQry + " PK = " + contactCodeAll[i];
                        }
                        else
                        {
                            cQry = cQry + " or PK = " + contactCodeAll[i];
                        }
                    }
                    cQry += ")";
                    retCustomer.Rows.Clear();
                    DataTable set = new DataTable();
                    set = conn.PublicSelectThread("select code,haname,hafamily,honame,pk from contacts where fpCode = " + Public.PublicVars.fpCode + cQry + " order by haFamily,haname,honame", Public.PublicVars.publicConString);
                    if (set.Rows.Count > 0)
                    {
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            DataRow newRaw = retCustomer.NewRow();
                            newRaw["customerCode"] = Convert.ToInt64(set.Rows[i]["code"]);
                            newRaw["customerPK"] = Convert.ToInt64(set.Rows[i]["pk"]);
                            // The name order here is family, name, other, which is not the same as
                            // the order used for grid3's customer column.
                            newRaw["customerName"] = (set.Rows[i]["haFamily"].ToString() + " " + set.Rows[i]["haName"].ToString() + " " + set.Rows[i]["hoName"].ToString()).Trim();
                            newRaw["damani"] = 0;
                            newRaw["pamani"] = 0;
                            newRaw["pricep"] = 0;
                            newRaw["priced"] = 0;
                            retCustomer.Rows.Add(newRaw);
                        }
                    }
                }
                else
                {
                    // When the combo lists no contacts, the customer filter is dropped as well.
                    contactsQry = string.Empty;
                }

                // productQryTemp has no leading "and" because the query text supplies " and "
                // before it. Unlike productQry, it tests products.PK, because it filters the
                // products table directly.
                if (productCodeAll.Count > 0)
                {
                    string productQryTemp = string.Empty;
                    productQryTemp = " (";
                    for (int i = 0; i < productCodeAll.Count; i++)
                    {
                        if (i == 0)
                        {
                            productQryTemp = productQryTemp + " products.PK = " + productCodeAll[i];
                        }
                        else
                        {
                            productQryTemp = productQryTemp + " or products.PK = " + productCodeAll[i];
                        }
                    }
                    productQryTemp += ")";
                    retProduct.Rows.Clear();
                    DataTable set = new DataTable();
                    // Loads every listed product of the current fpCode, sorted by name, into
                    // retProduct with zeroed counters.
                    set = conn.PublicSelectThread("select code,name,pk,serialNo from products where fpCode = " + Public.PublicVars.fpCode + " and " + productQryTemp + " order by name", Public.PublicVars.publicConString);
                    if (set.Rows.Count > 0)
                    {
                        for (int i = 0; i < set.Rows.Count; i++)
                        {
                            DataRow newRaw = retProduct.NewRow();
                            newRaw["productCode"] = Convert.ToInt64(set.Rows[i]["code"]);
                            newRaw["productPK"] = Convert.ToInt64(set.Rows[i]["pk"]);
                            newRaw["productName"] = set.Rows[i]["name"].ToString();
                            newRaw["serial"] = set.Rows[i]["serialNo"].ToString();
                            newRaw["damani"] = 0;
                            newRaw["pamani"] = 0;
                            newRaw["pricep"] = 0;
                            newRaw["priced"] = 0;
                            retProduct.Rows.Add(newRaw);
                        }
                    }

                }
                // Builds the OR list of selected product keys against factorBody.productPK, or an
                // empty string when nothing is selected. Grid2_Select appends this to its query.
                if (productCodeSelect.Count > 0)
                {
                    productQry = " and (";
                    for (int i = 0; i < productCodeSelect.Count; i++)
                    {
                        if (i == 0)
                        {
                            productQry = productQry + " factorBody.productPK = " + productCodeSelect[i];
                        }
                        else
                        {
                            productQry = productQry + " or factorBody.productPK = " + productCodeSelect[i];
                        }
                    }
                    productQry += ")";
                }
                else
                {
                    productQry = string.Empty;
                }

                // Both summary grids are refreshed and then both detail grids are cleared, so no
                // detail rows remain from the previous filter.
                Grid1_Refresh();
                Grid2_Refresh();
                grid3.Rows.Clear();
                grid4.Rows.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void searchBox1_Enter(object sender, EventArgs e)
        {
            searchBox1.BackColor = Color.Yellow;
        }
        private void searchBox1_Leave(object sender, EventArgs e)
        {
            searchBox1.BackColor = Color.White;
        }
        private void searchBox1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shows only the grid1 rows whose code, product or serial cell contains the trimmed search
        /// text, and shows every row when the box is empty.
        /// </summary>
        private void searchBox1_TextChanged(object sender, EventArgs e)
        {
            if (searchBox1.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is one form of the letter yeh, every such
                // character is replaced with the other form and the caret moves to the end.
                // Setting Text raises TextChanged again, which runs the filter with the converted
                // text.
                if (searchBox1.Text.Substring(searchBox1.Text.Length - 1, 1) == "ی")
                {
                    searchBox1.Text = searchBox1.Text.Replace("ی", "ي");
                    searchBox1.Select(searchBox1.Text.Length, 1);
                }
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    // Contains compares the text exactly as typed, so each of these three cells
                    // needs a non-null value, or ToString throws.
                    if (grid1["code", i].Value.ToString().Contains(searchBox1.Text.Trim()) ||
                        grid1["product", i].Value.ToString().Contains(searchBox1.Text.Trim()) ||
                        grid1["serial", i].Value.ToString().Contains(searchBox1.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Any mouse click on grid1 reloads the detail grid for the current row, even if that row
        /// did not change.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            Grid1_Select();
        }
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Works like the grid1 search, but over grid3's type label, factor code, customer name and
        /// date text.
        /// </summary>
        private void searchBox3_TextChanged(object sender, EventArgs e)
        {
            if (searchBox3.Text == string.Empty)
            {
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    grid3.Rows[i].Visible = true;
                }
            }
            else
            {
                // Applies the same yeh swap as searchBox1; the reassignment re-enters this handler
                // with the converted text.
                if (searchBox3.Text.Substring(searchBox3.Text.Length - 1, 1) == "ی")
                {
                    searchBox3.Text = searchBox3.Text.Replace("ی", "ي");
                    searchBox3.Select(searchBox3.Text.Length, 1);
                }
                for (int i = 0; i < grid3.Rows.Count; i++)
                {
                    // The type3 cell holds the display label, not the raw code, so searching
                    // matches the Persian text shown to the user.
                    if (grid3["type3", i].Value.ToString().Contains(searchBox3.Text.Trim()) ||
                        grid3["factor3", i].Value.ToString().Contains(searchBox3.Text.Trim()) ||
                        grid3["customer3", i].Value.ToString().Contains(searchBox3.Text.Trim()) || grid3["date3", i].Value.ToString().Contains(searchBox3.Text.Trim()))
                    {
                        grid3.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid3.Rows[i].Visible = false;
                    }
                }
            }
        }
        private void searchBox3_Enter(object sender, EventArgs e)
        {
            searchBox3.BackColor = Color.Yellow;
        }
        private void searchBox3_Leave(object sender, EventArgs e)
        {
            searchBox3.BackColor = Color.White;
        }
        /// <summary>
        /// Down or PageDown (Keys.Next) moves focus from the search box into grid3.
        /// </summary>
        private void searchBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
            {
                this.grid3.Focus();
            }
        }
        /// <summary>
        /// Down or PageDown moves focus from the search box into grid1.
        /// </summary>
        private void searchBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
            {
                this.grid1.Focus();
            }
        }
        /// <summary>
        /// Exports only grid3, the per-product detail grid.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            Public.Class1.ExportToExcel(this.grid3);
        }
    }
}
