/*
 * Helper routines for the invoice form. They recompute the invoice totals from the grid rows and
 * the amount labels, compute a margin against the average purchase price, number the grid rows,
 * warn about a duplicate source number, total a customer's open cheques, and print warehouse exit
 * slips. They also read a per-user display setting, queue SMS messages when an invoice is created
 * or deleted, and move grid rows up and down. Numbers pass between these steps through the labels:
 * each Tag holds the raw value for later arithmetic and each Text holds the money-formatted string
 * shown to the user. Every database query here is built by string concatenation and filtered by
 * PublicVars.fpCode.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using NumericTextBox;
using Public;
using Public.DBManagement;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Builds the invoice totals in stages. The grid subtotal goes into label6, and label52.Tag
        /// is added to it. A discount chosen by comboBox3 and read from nTextBox2 is subtracted and
        /// kept in label7. An addition chosen by comboBox5 and read from nTextBox4 is added and
        /// kept in label25. The result goes into label9. label8 shows subtotal plus label52 minus
        /// discount, but the final figure is carried separately in finalPrice.
        /// </summary>
        private void CalculateTotalPrice()
        {
            double finalPrice = 0;
            double totalPrice = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                totalPrice += Convert.ToDouble(grid1["totalPrice3", i].Tag);
            }
            // The Tag keeps the plain number for the discount branches below to read back; only
            // the Text is money-formatted.
            label6.Tag = totalPrice.ToString();
            label6.Text = CommonHelpers.money(totalPrice.ToString());

            // finalPrice starts as subtotal plus the extra amount in label52; the discount and the
            // addition are applied to it later.
            finalPrice = totalPrice + Convert.ToDouble(label52.Tag);

            // Resetting to "0" means that discount mode 0, or a failed parse in any mode,
            // subtracts nothing at the finalPrice step below.
            label7.Tag = "0";
            if (comboBox3.SelectedIndex == 0)
            {
                label8.Tag = "0";
                label8.Text = "0";
            }
            else if (comboBox3.SelectedIndex == 1)
            {
                try
                {
                    label8.Tag = (Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag)) - Convert.ToDouble(nTextBox2.SimpleText);
                    label8.Text = CommonHelpers.money(label8.Tag.ToString());
                    // label7.Tag is set only after label8 has been computed, so a failed parse
                    // leaves the discount at "0".
                    label7.Tag = nTextBox2.SimpleText;
                }
                catch
                {
                    label8.Tag = Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag);
                    // The fallback text is the raw number, not money-formatted.
                    label8.Text = (Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag)).ToString();
                }
            }
            else if (comboBox3.SelectedIndex == 2)
            {
                if (nTextBox2.SimpleText != string.Empty)
                {
                    try
                    {
                        // Percent mode works in Int64, so the discount is truncated. For example,
                        // 1000 plus 50 at 15 percent gives 15 × 1050 / 100 = 157 (from 157.5), so
                        // label8 shows 893. A fractional subtotal string makes Convert.ToInt64
                        // throw, which drops to the catch with no discount.
                        label8.Tag = ((Convert.ToInt64(label6.Tag) + Convert.ToInt64(label52.Tag)) - ((Convert.ToInt64(nTextBox2.SimpleText) * (Convert.ToInt64(label6.Tag) + Convert.ToInt64(label52.Tag))) / 100));
                        label8.Text = CommonHelpers.money(label8.Tag.ToString());
                        // The same truncated percentage is stored as the discount amount that is
                        // subtracted from finalPrice below.
                        label7.Tag = (Convert.ToInt64(nTextBox2.SimpleText) * (Convert.ToInt64(label6.Tag) + Convert.ToInt64(label52.Tag))) / 100;
                    }
                    catch
                    {
                        label8.Tag = Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag);
                        label8.Text = (Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag)).ToString();
                    }
                }
                else
                {
                    // An empty percent field means no discount; label7.Tag stays at the "0" set
                    // above.
                    label8.Tag = Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag);
                    label8.Text = (Convert.ToDouble(label6.Tag) + Convert.ToDouble(label52.Tag)).ToString();
                }
            }

            // Only label7.Tag feeds the final price; label8 is for display only.
            finalPrice -= Convert.ToDouble(label7.Tag);

            // The addition is cleared first, so any comboBox5 index other than 1 or 2 adds
            // nothing.
            label25.Tag = "0";
            label25.Text = "0";
            // Mode 1 adds the fixed amount typed in nTextBox4.
            if (comboBox5.SelectedIndex == 1)
            {
                try
                {
                    // The emptiness test reads Text while the conversion below reads SimpleText.
                    if (nTextBox4.Text == string.Empty)
                    {
                        label25.Tag = "0";
                    }
                    else
                    {
                        label25.Tag = Convert.ToDouble(nTextBox4.SimpleText);
                    }
                    label25.Text = CommonHelpers.money(label25.Tag.ToString());
                    // label9 is set here only as an interim value; it is overwritten at the end of
                    // the method.
                    label9.Tag = finalPrice + Convert.ToDouble(label25.Tag);
                    label9.Text = label9.Tag.ToString();

                    // Only the fixed-amount mode copies the raw entry into label24.Tag; the
                    // percent mode leaves label24 as it was.
                    label24.Tag = nTextBox4.SimpleText;
                }
                catch
                {
                    label25.Tag = 0;
                    label25.Text = "0";
                }
            }
            else if (comboBox5.SelectedIndex == 2)
            {
                // Mode 2 takes a percentage of finalPrice after the discount has been subtracted.
                if (nTextBox4.SimpleText != string.Empty)
                {
                    try
                    {
                        // Unlike the discount, this percentage uses doubles, so it is not
                        // truncated. For example, 9 percent of 893 gives 80.37.
                        label25.Tag = (Convert.ToDouble(nTextBox4.SimpleText) * finalPrice) / 100;
                        label25.Text = CommonHelpers.money(label25.Tag.ToString());
                        label9.Tag = finalPrice + Convert.ToDouble(label25.Tag);
                        label9.Text = label9.Tag.ToString();
                    }
                    catch
                    {
                        // Any conversion failure cancels the addition.
                        label25.Tag = "0";
                        label25.Text = "0";
                    }
                }
                else
                {
                    label25.Tag = "0";
                    label25.Text = "0";
                }
            }

            finalPrice += Convert.ToDouble(label25.Tag);
            // label9.Tag keeps the final price as a double, and its Text is the formatted form.
            label9.Tag = finalPrice;
            label9.Text = CommonHelpers.money(label9.Tag.ToString());
        }
        /// <summary>
        /// Returns the margin of a line: (uniqPrice − average unit price) × quantity − takhfifPrice
        /// − af. The average is taken over factorBody rows of this product whose header type is
        /// 'kharid' or 'bforoosh'. For example, with uniqPrice 120, an average of 100, quantity 3,
        /// takhfifPrice 10 and af 5, the result is 60 − 10 − 5 = 45.
        /// </summary>
        private double SZCalc(long productPK, double quantity, double takhfifPrice, double af, double uniqPrice)
        {
            DataTable table2 = new DataTable();
            // The table created on the line above is replaced by the query result at once.
            table2 = MainAction.PublicSelect("select avg(uniqPrice) as avgPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where (factorHeader.factortype ='kharid' or factorHeader.factortype ='bforoosh') and factorBody.productPK = " + productPK + " and factorBody.fpCode = " + PublicVars.fpCode);
            double averagePrice = 0;

            // An aggregate avg over no matching rows returns one row holding NULL. That case is
            // treated as an average of 0, so the whole uniqPrice counts as margin.
            if (table2.Rows[0]["avgPrice"] == DBNull.Value)
            {
                averagePrice = 0;
            }
            else
            {
                averagePrice = Convert.ToDouble(table2.Rows[0]["avgPrice"]);
            }

            table2.Dispose();

            return ((uniqPrice - averagePrice) * quantity) - takhfifPrice - af;
        }
        /// <summary>
        /// Writes 1-based numbers into the row header cells. The numbers are stored values, not
        /// computed ones, so they must be refreshed after rows are moved or removed.
        /// </summary>
        private void SetRowNo()
        {
            try
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    try
                    {
                        // A failure on one row is swallowed so the remaining rows are still
                        // numbered.
                        grid1.Rows[i].HeaderCell.Value = (i + 1).ToString();
                    }
                    catch
                    { }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Warns when another invoice header in this fpCode already uses the same baseCode for the
        /// customer whose PK is in comboBox1.Tag. It only shows a message and does not stop the
        /// caller.
        /// </summary>
        private void TekrariBase()
        {
            try
            {
                // The emptiness test reads Text while the query uses SimpleText. A non-numeric
                // value or Tag throws and is silently swallowed by the outer catch.
                if (nTextBox3.Text != string.Empty)
                {
                    DataTable table3 = new DataTable();
                    table3 = MainAction.PublicSelect("select * from factorHeader where baseCode = " + Convert.ToInt64(nTextBox3.SimpleText) + " and customerPK = " + Convert.ToInt64(comboBox1.Tag) + " and fpCode = " + PublicVars.fpCode);
                    if (table3.Rows.Count >= 1)
                    {
                        MessageBox.Show("شماره مبدا قبلا ثبت شده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    table3.Dispose();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Totals the price of cheques whose dahandeh is this customer and whose state is not 3, 4
        /// or 5, and shows the sum in label23.
        /// </summary>
        private void PassNoCheque(long customerPK)
        {
            // Zeroing first means a customer with no matching cheques shows 0 rather than the
            // previous customer's total.
            label23.Tag = 0;
            label23.Text = "0";

            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select price, number from cheque where (state <> 3 and state <> 4 and state <> 5) and dahandeh = " + customerPK + " and fpCode = " + PublicVars.fpCode);
            if (table.Rows.Count < 1)
            {
            }
            else
            {
                double para = 0;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    para += Convert.ToDouble(table.Rows[i]["price"]);
                }
                label23.Tag = para;
                label23.Text = CommonHelpers.money(para.ToString());
            }

            table.Dispose();
        }
        /// <summary>
        /// Prints warehouse exit slips for the invoice lines, in A5, A4 or both, depending on which
        /// menu items are checked. Lines whose warehouse is a depo with store = 1 are left out.
        /// Each printed row carries the product name with its serial, the quantity, a description
        /// and the depo name. A combined address block lists each distinct depo once.
        /// </summary>
        private void PrintDepoOut()
        {
            // list1 collects the PKs of store = 1 depos; grid rows in any of these depos are
            // skipped below.
            ArrayList list1 = new ArrayList();

            // The address block is built by the A5 pass and cleared again before the A4 pass.
            string address = string.Empty;

            DataTable tb = new DataTable();
            tb = MainAction.PublicSelect("select pk,store from depo where fpCode = " + PublicVars.fpCode + " and store = 1");
            if (tb.Rows.Count < 1)
            {
            }
            else
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    list1.Add(tb.Rows[i]["pk"]);
                }
            }

            // The A5 format differs from the A4 one only in adding product storage places to the
            // description.
            if (depoOuta5ToolStripMenuItem.Checked == true)
            {
                try
                {
                    DataTable tb2 = new DataTable();
                    tb2.Columns.Add("name", typeof(string));
                    tb2.Columns.Add("quantity", typeof(double));
                    tb2.Columns.Add("description", typeof(string));
                    tb2.Columns.Add("depo", typeof(string));
                    tb2.Columns.Add("depoPK", typeof(double));

                    // The flag marks a row in a store depo and is cleared at the end of each row.
                    bool a = false;
                    // The Count − 1 bound leaves out the final grid row.
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        for (int j = 0; j < list1.Count; j++)
                        {
                            if (list1[j].ToString() == grid1["anbarPK", i].Value.ToString())
                            {
                                a = true;
                            }
                        }

                        if (!(a))
                        {
                            DataRow row1 = tb2.NewRow();
                            DataTable table4 = new DataTable();

                            table4 = MainAction.PublicSelect("select name from products where pk = " + Convert.ToInt64(grid1["kalapk", i].Value) + " and fpCode = " + PublicVars.fpCode);
                            // When the product is not found, the name column stays empty.
                            if (table4.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                // The name and serial are joined by a newline and trimmed, so an
                                // empty serial leaves no trailing break.
                                row1["name"] = (table4.Rows[0]["name"] + "\n" + grid1["serial", i].Value.ToString()).Trim();
                            }

                            row1["quantity"] = Convert.ToDouble(grid1["quan", i].Value);

                            ArrayList table6 = new ArrayList();
                            // Each storage place returned for this product and depo is appended on
                            // its own line after the description.
                            table6 = CommonHelpers.GetProductPlaceInDepo(Convert.ToInt64(grid1["anbarpk", i].Value), Convert.ToInt64(grid1["kalapk", i].Value), PublicVars.fpCode);
                            string place = string.Empty;
                            for (int j = 0; j < table6.Count; j++)
                            {
                                place += "\n" + table6[j];
                            }
                            row1["description"] = grid1["description", i].Value.ToString() + place;

                            DataTable table5 = new DataTable();
                            table5 = MainAction.PublicSelect("select name from depo where pk = " + Convert.ToInt64(grid1["anbarPK", i].Value) + " and fpCode = " + PublicVars.fpCode);
                            // This assumes the depo row exists. If it does not, Rows[0] throws,
                            // the catch below shows the message, and this format is not printed.
                            row1["depo"] = table5.Rows[0]["name"].ToString();
                            row1["depoPK"] = grid1["anbarPK", i].Value;

                            tb2.Rows.Add(row1);
                            table5.Dispose();
                        }
                        a = false;
                    }

                    // The second pass builds the address block. Each depo name is looked up once,
                    // and each depo gets a "name: address" line. For example, rows in depos X, Y
                    // and X give "X: addrX\nY: addrY".
                    ArrayList list2 = new ArrayList();
                    bool anbar = false;
                    for (int i = 0; i < tb2.Rows.Count; i++)
                    {
                        for (int j = 0; j < list2.Count; j++)
                        {
                            if (tb2.Rows[i]["depo"].ToString() == list2[j].ToString())
                            {
                                anbar = true;
                            }
                            else
                            {
                            }
                        }

                        if (!(anbar))
                        {
                            list2.Add(tb2.Rows[i]["depo"]);
                            DataTable tb3 = new DataTable();
                            tb3 = MainAction.PublicSelect("select address from depo where pk = " + Convert.ToInt64(tb2.Rows[i]["depoPK"]) + " and fpCode = " + PublicVars.fpCode);

                            if (address == string.Empty)
                            {
                                // The first entry starts the block without a leading newline.
                                address = (tb2.Rows[i]["depo"].ToString() + ": " + tb3.Rows[0]["address"].ToString()).Trim();
                            }
                            else
                            {
                                address = (address + "\n" + tb2.Rows[i]["depo"].ToString() + ": " + tb3.Rows[0]["address"].ToString()).Trim();
                            }
                            tb3.Dispose();
                        }
                        anbar = false;
                    }

                    var report1 = new Stimulsoft.Report.StiReport();
                    // The data is registered before the template is loaded, and the variables are
                    // assigned only after Compile, on the compiled report.
                    report1.RegData(tb2);

                    var viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                    viewer.Report = report1;

                    report1.Load(Application.StartupPath + "\\print\\kharidforoosh\\DepoOutA5.mrt");

                    report1.Compile();

                    report1["date"] = CommonHelpers.GetCurrentDate();
                    report1["depoAddress"] = address.Trim();
                    report1["factorCode"] = nTextBox1.SimpleText;
                    report1["userName"] = PublicVars.userName;

                    // Print(false) sends the report straight to the printer without showing a
                    // print dialog.
                    viewer.Report.Print(false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // This pass runs independently of the A5 one, so both slips print when both items are
            // checked.
            if (depoOuta4ToolStripMenuItem.Checked == true)
            {
                // This clears the address left by the A5 pass so depos are not listed twice.
                address = string.Empty;
                try
                {
                    DataTable tb2 = new DataTable();
                    tb2.Columns.Add("name", typeof(string));
                    tb2.Columns.Add("quantity", typeof(double));
                    tb2.Columns.Add("description", typeof(string));
                    tb2.Columns.Add("depo", typeof(string));
                    tb2.Columns.Add("depoPK", typeof(double));

                    bool a = false;
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        for (int j = 0; j < list1.Count; j++)
                        {
                            if (list1[j].ToString() == grid1["anbarPK", i].Value.ToString())
                            {
                                a = true;
                            }
                        }

                        if (!(a))
                        {
                            DataRow row1 = tb2.NewRow();
                            DataTable table4 = new DataTable();

                            table4 = MainAction.PublicSelect("select name from products where pk = " + Convert.ToInt64(grid1["kalapk", i].Value) + " and fpCode = " + PublicVars.fpCode);
                            if (table4.Rows.Count < 1)
                            {
                            }
                            else
                            {
                                row1["name"] = (table4.Rows[0]["name"] + "\n" + grid1["serial", i].Value.ToString()).Trim();
                            }

                            row1["quantity"] = Convert.ToDouble(grid1["quan", i].Value);
                            // The A4 description holds only the grid description, without storage
                            // places.
                            row1["description"] = grid1["description", i].Value.ToString();

                            DataTable table5 = new DataTable();

                            table5 = MainAction.PublicSelect("select name from depo where pk = " + Convert.ToInt64(grid1["anbarPK", i].Value) + " and fpCode = " + PublicVars.fpCode);
                            row1["depo"] = table5.Rows[0]["name"].ToString();
                            row1["depoPK"] = grid1["anbarPK", i].Value;

                            tb2.Rows.Add(row1);
                            table5.Dispose();
                        }
                        a = false;
                    }

                    ArrayList list2 = new ArrayList();
                    bool anbar = false;
                    for (int i = 0; i < tb2.Rows.Count; i++)
                    {
                        for (int j = 0; j < list2.Count; j++)
                        {
                            if (tb2.Rows[i]["depo"].ToString() == list2[j].ToString())
                            {
                                anbar = true;
                            }
                            else
                            {
                            }
                        }

                        if (!(anbar))
                        {
                            list2.Add(tb2.Rows[i]["depo"]);
                            DataTable tb3 = new DataTable();
                            tb3 = MainAction.PublicSelect("select address from depo where pk = " + Convert.ToInt64(tb2.Rows[i]["depoPK"]) + " and fpCode = " + PublicVars.fpCode);

                            if (address == string.Empty)
                            {
                                address = (tb2.Rows[i]["depo"].ToString() + ": " + tb3.Rows[0]["address"].ToString()).Trim();
                            }
                            else
                            {
                                address = (address + "\n" + tb2.Rows[i]["depo"].ToString() + ": " + tb3.Rows[0]["address"].ToString()).Trim();
                            }
                            tb3.Dispose();
                        }

                        anbar = false;
                    }

                    var report1 = new Stimulsoft.Report.StiReport();
                    report1.RegData(tb2);

                    var viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                    viewer.Report = report1;

                    report1.Load(Application.StartupPath + "\\print\\kharidforoosh\\DepoOutA4.mrt");

                    report1.Compile();

                    report1["date"] = CommonHelpers.GetCurrentDate();
                    report1["depoAddress"] = address.Trim();
                    report1["factorCode"] = nTextBox1.SimpleText;
                    report1["userName"] = PublicVars.userName;

                    viewer.Report.Print(false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // The depo list table is disposed only after both passes, since list1 was filled from
            // it.
            tb.Dispose();
        }
        /// <summary>
        /// Reads the per-user CustomVariables entry 'showCustomerNameInFactorsList'. It returns
        /// true only when the first matching row's val is exactly "1"; a missing row or any other
        /// value gives false.
        /// </summary>
        public static bool GetShowCustomerNameInFactorsList()
        {
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select val from CustomVariables where fpCode = " + PublicVars.fpCode + " and userPK = " + PublicVars.userPK + " and variable = 'showCustomerNameInFactorsList'");
            if (table.Rows.Count < 1)
            {
                return false;
            }
            else
            {
                if (table.Rows[0]["val"].ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Queues an SMS through CommonHelpers.SendSMSToBuffer when the ForooshFactorDel setting
        /// for this fpCode is "1". The message uses the 'forooshFactorDelete' pattern and goes to
        /// the number from GetModirMobile. When no settings row exists, nothing happens. When the
        /// pattern is missing, a message box is shown instead.
        /// </summary>
        private void SendSMSDelete(long sanadPK)
        {
            DataTable tb = new DataTable();
            tb = MainAction.PublicSelect("select * from SettingSMS where fpCode= " + PublicVars.fpCode);
            if (tb.Rows.Count < 1)
            {
            }
            else
            {
                if (tb.Rows[0]["ForooshFactorDel"].ToString() == "1")
                {
                    DataTable tb2 = new DataTable();
                    tb2 = MainAction.PublicSelect("select * from smsPattern where part = 'forooshFactorDelete' and fpCode = " + PublicVars.fpCode);
                    if (tb2.Rows.Count < 1)
                    {
                        MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        DataTable tb3 = new DataTable();
                        // The customer PK is read from the invoice header, so this must run while
                        // that header row still exists; otherwise Rows[0] throws.
                        tb3 = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + PublicVars.fpCode);
                        CommonHelpers m = new CommonHelpers();
                        m.SendSMSToBuffer("forooshFactorDelSM", "forooshFactorDelete", Convert.ToInt64(tb3.Rows[0]["customerPK"]), sanadPK, tb2.Rows[0]["pattern"].ToString(), CommonHelpers.GetModirMobile("forooshFactorDelete"), 0, PublicVars.fpCode);
                        tb3.Dispose();
                    }
                    tb2.Dispose();
                }
            }
            tb.Dispose();
        }
        /// <summary>
        /// Queues SMS messages for a newly saved document, chosen by factorType. A "foroosh"
        /// invoice sends the 'forooshFactorNew' pattern to the customer's mobile. A pre-invoice can
        /// send one SMS to the customer and one to the GetModirMobile number, each under its own
        /// setting.
        /// </summary>
        private void SendSMSNew(long sanadPK)
        {
            // This comparison is case-sensitive, while the pre-invoice check below lowercases
            // factorType first.
            if (factorType == "foroosh")
            {
                DataTable tb = new DataTable();
                tb = MainAction.PublicSelect("select * from SettingSMS where fpCode= " + PublicVars.fpCode);
                if (tb.Rows.Count < 1)
                {
                }
                else
                {
                    if (tb.Rows[0]["ForooshFactorNew"].ToString() == "1")
                    {
                        DataTable tb2 = new DataTable();
                        tb2 = MainAction.PublicSelect("select * from smsPattern where part = 'forooshFactorNew' and fpCode = " + PublicVars.fpCode);
                        if (tb2.Rows.Count < 1)
                        {
                            MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        }
                        else
                        {
                            DataTable tb3 = new DataTable();
                            tb3 = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + PublicVars.fpCode);
                            CommonHelpers m = new CommonHelpers();
                            m.SendSMSToBuffer("forooshFactorNewSM", "forooshFactorNew", Convert.ToInt64(tb3.Rows[0]["customerPK"]), sanadPK, tb2.Rows[0]["pattern"].ToString(), CommonHelpers.GetCustomerMobile(Convert.ToInt64(tb3.Rows[0]["customerPK"])), 0, PublicVars.fpCode);
                            tb3.Dispose();
                        }
                        tb2.Dispose();
                    }
                }
                tb.Dispose();
            }
            if (factorType.ToLower() == "pishfactorforoosh")
            {
                DataTable tb = new DataTable();
                tb = MainAction.PublicSelect("select * from SettingSMS where fpCode= " + PublicVars.fpCode);
                if (tb.Rows.Count < 1)
                {
                }
                else
                {
                    // tb2 is shared by the two pre-invoice blocks; the second block reassigns it
                    // after the first has disposed it.
                    DataTable tb2 = new DataTable();
                    if (tb.Rows[0]["PishFactorForooshNew"].ToString() == "1")
                    {
                        tb2 = MainAction.PublicSelect("select * from smsPattern where part = 'pishfactorforooshnew' and fpCode = " + PublicVars.fpCode);
                        if (tb2.Rows.Count < 1)
                        {
                            MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        }
                        else
                        {
                            DataTable tb3 = new DataTable();
                            tb3 = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + PublicVars.fpCode);
                            CommonHelpers m = new CommonHelpers();
                            m.SendSMSToBuffer("pishFactorForooshNewSM", "pishfactorforooshnew", Convert.ToInt64(tb3.Rows[0]["customerPK"]), sanadPK, tb2.Rows[0]["pattern"].ToString(), CommonHelpers.GetCustomerMobile(Convert.ToInt64(tb3.Rows[0]["customerPK"])), 0, PublicVars.fpCode);
                            tb3.Dispose();
                        }
                        tb2.Dispose();
                    }
                    // This setting is checked independently of the customer one, so both messages,
                    // either one or neither may be queued.
                    if (tb.Rows[0]["PishFactorForooshNewModir"].ToString() == "1")
                    {
                        tb2 = MainAction.PublicSelect("select * from smsPattern where part = 'pishfactorforooshnewmodir' and fpCode = " + PublicVars.fpCode);
                        if (tb2.Rows.Count < 1)
                        {
                            MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        }
                        else
                        {
                            DataTable tb3 = new DataTable();
                            tb3 = MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + PublicVars.fpCode);
                            CommonHelpers m = new CommonHelpers();
                            m.SendSMSToBuffer("pishFactorForooshNewModirSM", "pishfactorforooshnewmodir", Convert.ToInt64(tb3.Rows[0]["customerPK"]), sanadPK, tb2.Rows[0]["pattern"].ToString(), CommonHelpers.GetModirMobile("PishFactorForooshNewModir"), 0, PublicVars.fpCode);
                            tb3.Dispose();
                        }
                        tb2.Dispose();
                    }
                }
                tb.Dispose();
            }
        }
        /// <summary>
        /// Moves the row holding the first selected cell up by one. It does this by removing the
        /// row above and reinserting it at the selected row's old index. For example, with row 3
        /// selected, row 2 is removed (row 3 shifts to 2) and is inserted back at index 3. The
        /// selection is then set on index 2.
        /// </summary>
        private void moveUp()
        {
            if (grid1.RowCount > 0)
            {
                if (grid1.SelectedRows.Count > 0)
                {
                    int totalRow = grid1.Rows.Count;
                    int rowIndex = grid1.SelectedCells[0].OwningRow.Index;

                    // The top row cannot move up.
                    if (rowIndex == 0)
                    {
                        return;
                    }
                    DataGridViewRowCollection rows = grid1.Rows;
                    DataGridViewRow selectedRow = rows[rowIndex - 1];
                    rows.Remove(selectedRow);
                    // Frozen is cleared before reinserting because the grid restricts where frozen
                    // rows may sit.
                    selectedRow.Frozen = false;
                    rows.Insert(rowIndex, selectedRow);
                    // The selection is moved so it follows the row that moved; the header numbers
                    // are not refreshed here.
                    grid1.ClearSelection();
                    grid1.Rows[rowIndex - 1].Selected = true;
                }
            }
        }
        /// <summary>
        /// Moves the selected row down by one by taking the row below it and inserting it at the
        /// selected index. For example, with row 2 selected in 5 rows, row 3 is removed and
        /// inserted at 2, and the selection moves to index 3.
        /// </summary>
        private void moveDown()
        {
            if (grid1.RowCount > 0)
            {
                if (grid1.SelectedRows.Count > 0)
                {
                    int totalRow = grid1.Rows.Count;
                    int rowIndex = grid1.SelectedCells[0].OwningRow.Index;

                    // Neither of the last two rows moves down. For example, with 5 rows, index 3
                    // returns, so nothing is ever moved into the final row position.
                    if (rowIndex >= totalRow - 2)
                    {
                        return;
                    }

                    DataGridViewRowCollection rows = grid1.Rows;
                    DataGridViewRow selectedRow = rows[rowIndex + 1];
                    rows.Remove(selectedRow);
                    selectedRow.Frozen = false;
                    rows.Insert(rowIndex, selectedRow);
                    grid1.ClearSelection();
                    grid1.Rows[rowIndex + 1].Selected = true;
                }
            }
        }
    }
}
