/*
 * Prints a sales receipt from the form's item grid, opens the print watermark and font dialogs,
 * adds products by barcode, and splits a payment between bank terminals and cash. Printing copies
 * each grid2 row into a new DataTable, registers it with the report st, loads and compiles the
 * template, then fills report variables from the totals text boxes and the first row of the
 * settings table. In "posinterface" mode, picking a shop in radDropDownList5 rebuilds bankPrices
 * and radDropDownList1 with one row per bank, each starting at zero. Edits to bankPriceTXT are
 * stored in the selected bank's bankPrices row. Changes to either amount box call
 * CalcTotalDaryaftiPrice.
 */
namespace Sandoq
{
    using Stimulsoft.Report;
    using Stimulsoft.Report.Viewer;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using Public.DBManagement;
    using Public;

    public partial class SandoqMain : Form
    {
        /// <summary>
        /// Prints only when both grid2 and grid1 have rows. An empty grid2 shows a message, but an
        /// empty grid1 with a filled grid2 does nothing at all.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid2.Rows.Count > 0)
                {
                    DataTable sett = new DataTable();
                    // Row 0 of this result is read for the footer strings below, so a missing
                    // settings row throws and ends up in the catch.
                    sett = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
                    if (grid1.Rows.Count > 0)
                    {
                        DataTable dt = new DataTable();

                        dt.Columns.Add("name", typeof(String));
                        dt.Columns.Add("quantity", typeof(double));
                        dt.Columns.Add("uniqPrice", typeof(double));
                        dt.Columns.Add("totalPrice", typeof(double));

                        for (int i = 0; i < grid2.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["name"] = grid2["name2", i].Value.ToString();
                            // The quantity and the prices come from the cells' Tag values, not
                            // their displayed text; the typed DataRow columns convert them to
                            // double.
                            dr["quantity"] = grid2["quantity2", i].Tag.ToString();
                            dr["totalPrice"] = Convert.ToDouble(grid2["totalPrice2", i].Tag);
                            // Convert.ToInt64 is applied before storing in the double column, so
                            // the printed unit price has no fractional part.
                            dr["uniqPrice"] = Convert.ToInt64(grid2["uniqPrice2", i].Tag);
                            dt.Rows.Add(dr);
                        }


                        DataTable it = new DataTable();
                        it = MainAction.PublicSelect("select * from us where fpCode = " + PublicVars.fpCode);

                        // The data is registered and the viewer bound before the template is
                        // loaded. Variables are assigned only after Compile and SetPrintFont.
                        st.RegData(dt);
                        vi.Report = st;
                        st.Load(Application.StartupPath + @"\print\sandoq\sandoq2.mrt");
                        SetWM(st, "form2");
                        st.Compile();
                        Class1.SetPrintFont("SandoqMain", "form2", st, true);
                        st["companyName"] = it.Rows[0]["name"].ToString();
                        st["kharidar"] = Class1.GetCustomerName(Convert.ToInt64(combo1PK[comboBox1.SelectedIndex]));
                        // An unsaved invoice (headerPK 0) shows the next number from
                        // maxNumberFactor; a saved one shows the code stored on its factorHeader
                        // row.
                        st["factorNo"] = headerPK == 0 ? Class1.maxNumberFactor("sandoq", PublicVars.fpCode) : MainAction.PublicScalarParams("select code from factorHeader where pk = @pk", "@pk", headerPK);
                        st["code"] = dailyCode;
                        st["totalPriceWithTakhfif"] = Convert.ToDouble(nTextBox1.SimpleText);
                        st["dailyCode"] = dailyCode;
                        st["date"] = calendar2.GetDate();
                        // Hour and minute are not zero-padded, so 9:05 prints as "9:5".
                        st["time"] = System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute;
                        st["forooshandeh"] = PublicVars.userPK;
                        st["takhfifTotalFactor"] = Number(nTextBox2.SimpleText);
                        st["service"] = Number(nTextBox3.SimpleText);
                        st["haml"] = Number(nTextBox4.SimpleText);
                        st["af"] = Convert.ToDouble(nTextBox5.SimpleText);
                        st["finalPrice"] = Convert.ToDouble(nTextBox6.SimpleText);

                        // The three print footer texts come from the first settings row for the
                        // current fpCode.
                        st["str1"] = sett.Rows[0]["printpanevis1"];
                        st["str2"] = sett.Rows[0]["printpanevis2"];
                        st["str3"] = sett.Rows[0]["printpanevis3"];

                        vi.Report.Show(this);
                    }
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing settings or us row, unparsable totals or a
                // template load error, is shown as a message and no report appears.
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Uses the form's Name and the "form2" key, the same key the print handler passes to
            // SetWM.
            SettingPrintWatermark SP = new SettingPrintWatermark(this.Name,"form2");
            SP.ShowDialog();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the "SandoqMain" and "form2" keys that the print handler passes to
                // Class1.SetPrintFont.
                SettingPrintFonts SPF = new SettingPrintFonts("SandoqMain","form2");
                SPF.ShowDialog();
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.Message);
            }
        }

        /// <summary>
        /// Highlights the barcode box while it has focus and switches the input language to English
        /// before input starts.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
            Class1.SetLanguageToEnglish();
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Acts only on Return with non-empty text. The text is cleared and focus returned whether
        /// or not a product is found, so the next scan starts in an empty box.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (textBox1.Text != string.Empty)
                {
                    DataTable p = new DataTable();
                    // The scan must equal one of the product's barcodes, which are stored joined
                    // by '%' (e.g. "6260001%6260002").
                    p = MainAction.PublicSelectParams("select pk from products where instr('%' || barcode || '%', '%' || @b || '%') > 0 and fpCode = @fp", "@b", textBox1.Text.Trim(), "@fp", PublicVars.fpCode);
                    if (p.Rows.Count > 0)
                    {
                        // If several products match, only the first row's pk is passed to
                        // PutProduct.
                        PutProduct(Convert.ToInt64(p.Rows[0]["pk"]));
                        textBox1.Text = string.Empty;
                        textBox1.Focus();
                    }
                    else
                    {
                        MessageBox.Show("کالا یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        textBox1.Text = string.Empty;
                        textBox1.Focus();
                    }
                }

            }
        }

        private void radDropDownList5_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Banks are loaded only in "posinterface" mode. bankPrices and radDropDownList1 are
            // cleared first, so each selection lists only the banks of the chosen shop.
            if (sandoqMode.ToLower() == "posinterface")
            {
                bankPrices.Rows.Clear();
                radDropDownList1.Items.Clear();
                DataTable get = new DataTable();
                // Each SettingPosInterface row for the chosen shop is joined to its bank, with the
                // bank's name and pk aliased for the loop below.
                get = MainAction.PublicSelect("select bank1.name as bankName,bank1.pk as bankPK, * from SettingPosInterface inner join bank1 on bank1.pk = SettingPosInterface.bankPK where sandoqPK = " + radDropDownList5.SelectedItem.Tag + " and fpCode = " + PublicVars.fpCode);
                if (get.Rows.Count > 0)
                {
                    for (int i = 0; i < get.Rows.Count; i++)
                    {
                        DataRow dr = bankPrices.NewRow();
                        // Each bank starts with an amount of 0. bankPrices is the per-bank store
                        // that the bank list and the amount box handlers read and write.
                        dr["bankPK"] = Convert.ToInt64(get.Rows[i]["bankpk"]);
                        dr["price"] = 0;
                        bankPrices.Rows.Add(dr);
                        Telerik.WinControls.UI.RadListDataItem r = new Telerik.WinControls.UI.RadListDataItem();
                        // The bank pk is kept in Tag and compared with bankPrices.bankPK as
                        // strings.
                        r.Tag = get.Rows[i]["bankpk"];
                        r.Value = get.Rows[i]["bankname"];
                        r.Text = get.Rows[i]["bankname"].ToString();
                        radDropDownList1.Items.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// Return moves focus from shop to bank (radDropDownList1), then to the bank amount, then
        /// to the cash amount.
        /// </summary>
        private void radDropDownList5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList1.Focus();
            }
        }

        private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                bankPriceTXT.Focus();
            }
        }

        private void bankPriceTXT_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                naqdPriceTXT.Focus();
            }
        }

        /// <summary>
        /// The amount boxes turn yellow on Enter and back to white on Leave, like the barcode box.
        /// </summary>
        private void bankPriceTXT_Enter(object sender, EventArgs e)
        {
            bankPriceTXT.BackColor = Color.Yellow;
        }

        private void naqdPriceTXT_Enter(object sender, EventArgs e)
        {
            naqdPriceTXT.BackColor = Color.Yellow;
        }

        private void naqdPriceTXT_Leave(object sender, EventArgs e)
        {
            naqdPriceTXT.BackColor = Color.White;
        }

        private void bankPriceTXT_Leave(object sender, EventArgs e)
        {
            bankPriceTXT.BackColor = Color.White;
        }

        /// <summary>
        /// Shows the stored amount of the newly selected bank. Setting Text fires
        /// bankPriceTXT_TextChanged, which writes the same value back and recalculates the total.
        /// </summary>
        private void radDropDownList1_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            for (int i = 0; i < bankPrices.Rows.Count; i++)
            {
                if (bankPrices.Rows[i]["bankPK"].ToString() == radDropDownList1.SelectedItem.Tag.ToString())
                {
                    bankPriceTXT.Text = bankPrices.Rows[i]["Price"].ToString();
                }
            }
        }

        /// <summary>
        /// Stores the typed amount in the selected bank's row only. For example, with 500 entered
        /// for bank A, switching to bank B shows 0, and typing 300 gives B 300 while A stays 500.
        /// </summary>
        private void bankPriceTXT_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < bankPrices.Rows.Count; i++)
            {
                if (radDropDownList1.SelectedItem != null && bankPrices.Rows[i]["bankPK"].ToString() == radDropDownList1.SelectedItem.Tag.ToString())
                {
                    bankPrices.Rows[i]["price"] = bankPriceTXT.SimpleText;
                }
            }
            // Runs even when no bank is selected, so the total is refreshed on every edit.
            CalcTotalDaryaftiPrice();
        }

        private void buttonX46_Click(object sender, EventArgs e)
        {
            // The amount is parsed from SimpleText (Text without its separators) as Int64.
            if (radDropDownList1.SelectedItem == null)
            {
                MessageBox.Show("بانک انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                radDropDownList1.Focus();
                return;
            }
            // Sends the selected bank's pk, the amount and comboBox1's displayed text to
            // Class1.SendToPos; none of the other banks' stored amounts are sent.
            Class1.SendToPos(Convert.ToInt64(radDropDownList1.SelectedItem.Tag), Convert.ToInt64(bankPriceTXT.SimpleText), comboBox1.Text);
        }

        private void naqdPriceTXT_TextChanged(object sender, EventArgs e)
        {
            // Cash edits also recalculate, so the received total follows both the bank and the
            // cash amounts.
            CalcTotalDaryaftiPrice();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose; base.Dispose runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
