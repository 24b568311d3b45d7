/*
 * Runs the cash-box sale form. On load it reads afPercent, the mode, the cash boxes, the banks and
 * the contacts into lists, then starts a new sale and, when dPK is set, opens that saved invoice.
 * Invoice lines sit in grid2, with numbers in cell Tags and formatted text in cell Values.
 * CalcTotalPrice sums those Tags with the header amounts, then CalcTotalDaryaftiPrice compares the
 * result with cash plus the per-bank amounts in bankPrices.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Sandoq
{
    /// <summary>The sale's lists, totals and the invoice opened through dPK.</summary>
    public partial class SandoqMain
    {
        /// <summary>
        /// SQL expression for a contact's display name: HAFamily, HAName and HOName joined by
        /// single spaces, with null parts read as empty and the ends trimmed; e.g. null, 'A', null
        /// gives ' A ' and then 'A'.
        /// </summary>
        const string ContactName = "trim(ifnull(HAFamily, '') || ' ' || ifnull(HAName, '') || ' ' || ifnull(HOName, ''))";

        private void SandoqMain_Load(object sender, EventArgs e)
        {
            DataTable af = MainAction.PublicSelectParams("select part1, part2 from af where fpCode = @fp", "@fp", PublicVars.fpCode);
            // afPercent is part1 plus part2 of the first af row for this fpCode, e.g. 6 and 3 give
            // 9; with no row it is 0, and Number reads null parts as 0.
            afPercent = af.Rows.Count > 0 ? Number(af.Rows[0]["part1"]) + Number(af.Rows[0]["part2"]) : 0;
            // Any row at all in SettingPosInterface switches the form to "posinterface" mode.
            sandoqMode = MainAction.PublicSelectParams("select pk from SettingPosInterface").Rows.Count > 0 ? "posinterface" : "normal";
            DataTable dt = MainAction.PublicSelectParams("select pk, name from sandoq where fpCode = @fp order by priority, pk", "@fp", PublicVars.fpCode);
            foreach (DataRow r in dt.Rows)
            {
                radDropDownList5.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = r["name"].ToString(), Value = r["name"], Tag = r["pk"] });
            }
            // Outside "posinterface" mode every bank takes card amounts; in it, the cash box's banks are added when it is chosen.
            if (sandoqMode != "posinterface")
            {
                dt = MainAction.PublicSelectParams("select pk, name from bank1 where fpCode = @fp order by priority, pk", "@fp", PublicVars.fpCode);
                foreach (DataRow r in dt.Rows)
                {
                    // Each bank gets one bankPrices row, bankPK then price as the text "0";
                    // CalcTotalDaryaftiPrice sums these rows and GetInfo fills them from a saved
                    // payment.
                    bankPrices.Rows.Add(Convert.ToInt64(r["pk"]), "0");
                    radDropDownList1.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = r["name"].ToString(), Value = r["name"], Tag = r["pk"] });
                }
            }
            dt = MainAction.PublicSelectParams("select pk, " + ContactName + " as name from contacts where fpCode = @fp order by pk", "@fp", PublicVars.fpCode);
            foreach (DataRow r in dt.Rows)
            {
                // combo1PK and comboBox1 grow together, so a contact pk's index in combo1PK is its
                // index in comboBox1.
                combo1PK.Add(Convert.ToInt64(r["pk"]));
                comboBox1.Items.Add(r["name"].ToString());
            }
            // Hooked only after the lists are filled; any cell edit or row removal in grid2
            // recomputes the totals.
            grid2.CellValueChanged += delegate { CalcTotalPrice(); };
            grid2.RowsRemoved += delegate { CalcTotalPrice(); };
            // The reset to a new sale comes first because GetInfo adds lines to grid2 without
            // clearing it and relies on the zeroed amounts.
            toolStripButton1_Click(this, EventArgs.Empty);
            if (dPK != 0)
            {
                GetInfo(dPK);
                dPK = 0;
            }
        }

        /// <summary>A new sale: empty lines and amounts, today's date and the cash register's default customer.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            headerPK = 0;
            grid2.Rows.Clear();
            nTextBox2.Text = "0";
            nTextBox3.Text = "0";
            nTextBox4.Text = "0";
            naqdPriceTXT.Text = "0";
            // Each bank's amount is zeroed but the rows are kept, so the bank list built on load
            // survives.
            foreach (DataRow r in bankPrices.Rows)
            {
                r["price"] = "0";
            }
            bankPriceTXT.Text = "0";
            calendar2.SetDate(Class1.GetCurrentDate());
            // The daily code is taken from factorHeader for the date just set.
            dailyCode = Class1.maxNumberDailyCode("dailyCode", "factorHeader", calendar2.GetDate());
            object customer = MainAction.PublicScalarParams("select customerPK from settingSandoqMale where fpCode = @fp", "@fp", PublicVars.fpCode);
            // With no default customer (no row or null), or a pk not among the loaded contacts,
            // the index is -1 and nothing is selected.
            comboBox1.SelectedIndex = customer == null || customer == DBNull.Value ? -1 : combo1PK.IndexOf(Convert.ToInt64(customer));
            CalcTotalPrice();
            textBox1.Focus();
        }

        /// <summary>Opens a saved sandoq invoice for editing: its lines, amounts and payment.</summary>
        private void GetInfo(long pk)
        {
            // Only headers of factorType 'sandoq' open; any other pk returns at once and leaves
            // the form unchanged.
            DataTable h = MainAction.PublicSelectParams("select * from factorHeader where pk = @pk and factorType = 'sandoq'", "@pk", pk);
            if (h.Rows.Count < 1)
            {
                return;
            }
            status = "edit";
            headerPK = pk;
            comboBox1.SelectedIndex = combo1PK.IndexOf(Convert.ToInt64(h.Rows[0]["customerPK"]));
            calendar2.SetDate(h.Rows[0]["date"].ToString().Substring(0, 10));
            dailyCode = Convert.ToInt64(Number(h.Rows[0]["dailyCode"]));
            nTextBox2.Text = Number(h.Rows[0]["takhfifPriceAll"]).ToString();
            nTextBox3.Text = Number(h.Rows[0]["servicePrice"]).ToString();
            nTextBox4.Text = Number(h.Rows[0]["hamlPrice"]).ToString();
            DataTable b = MainAction.PublicSelectParams("select factorBody.*, products.name from factorBody left join products on products.pk = factorBody.productPK where factorBody.headerCode = @pk order by factorBody.pk", "@pk", pk);
            foreach (DataRow r in b.Rows)
            {
                int i = grid2.Rows.Add();
                grid2["pk2", i].Value = r["productPK"];
                grid2["name2", i].Value = r["name"].ToString();
                // Numeric cells keep the raw number in Tag and the shown text in Value;
                // CalcTotalPrice reads totalPrice2's Tag because its Value is formatted by
                // Class1.money.
                grid2["quantity2", i].Tag = Number(r["quantity"]);
                grid2["quantity2", i].Value = grid2["quantity2", i].Tag;
                grid2["uniqPrice2", i].Tag = Number(r["uniqPrice"]);
                grid2["uniqPrice2", i].Value = Class1.money(grid2["uniqPrice2", i].Tag.ToString());
                grid2["uniqpriceWOutTakhfif", i].Value = Number(r["uniqPrice"]);
                // takhfifType 2 puts the line's takhfifPrice into takhfifPercent2 and 1 into
                // takhfifPrice2; any other value leaves both discount cells empty.
                string takhfif = Convert.ToInt64(Number(r["takhfifType"])) == 2 ? "takhfifPercent2" : Convert.ToInt64(Number(r["takhfifType"])) == 1 ? "takhfifPrice2" : null;
                if (takhfif != null)
                {
                    grid2[takhfif, i].Tag = Number(r["takhfifPrice"]);
                    grid2[takhfif, i].Value = grid2[takhfif, i].Tag;
                }
                grid2["totalPrice1_2", i].Tag = Number(r["totalPrice1"]);
                grid2["totalPrice1_2", i].Value = Class1.money(grid2["totalPrice1_2", i].Tag.ToString());
                // The grid's totalPrice2 column takes the stored totalPrice3.
                grid2["totalPrice2", i].Tag = Number(r["totalPrice3"]);
                grid2["totalPrice2", i].Value = Class1.money(grid2["totalPrice2", i].Tag.ToString());
            }
            // Only the first daryaft row linked to this invoice supplies the payment.
            DataTable d = MainAction.PublicSelectParams("select pk, naqd from daryaft where relatedFactorSource = 'sandoq' and relatedFactorPK = @pk", "@pk", pk);
            if (d.Rows.Count > 0)
            {
                naqdPriceTXT.Text = Number(d.Rows[0]["naqd"]).ToString();
                DataTable banks = MainAction.PublicSelectParams("select bankPK, price from DaryaftBank where daryaftPK = @pk", "@pk", d.Rows[0]["pk"]);
                foreach (DataRow bank in banks.Rows)
                {
                    // Saved bank amounts are matched to bankPrices by bankPK compared as text; a
                    // bank without a row in bankPrices is skipped.
                    foreach (DataRow r in bankPrices.Rows)
                    {
                        if (r["bankPK"].ToString() == bank["bankPK"].ToString())
                        {
                            r["price"] = Number(bank["price"]).ToString();
                        }
                    }
                }
            }
            CalcTotalPrice();
        }

        static double Number(object value)
        {
            return value == null || value == DBNull.Value || value.ToString().Trim() == string.Empty ? 0 : Convert.ToDouble(value);
        }

        private void Grid1_Refresh()
        {
            grid1.Rows.Clear();
            DataTable dt = MainAction.PublicSelect(productQuery);
            foreach (DataRow r in dt.Rows)
            {
                grid1.Rows.Add(r["pk"], r["name"], r["serialNo"]);
            }
        }

        private void Grid3_Refresh()
        {
            grid3.Rows.Clear();
            DataTable dt = MainAction.PublicSelectParams("select pk, name from productGroupLevel where fpCode = @fp order by name", "@fp", PublicVars.fpCode);
            foreach (DataRow r in dt.Rows)
            {
                grid3.Rows.Add(r["pk"], r["name"]);
            }
        }

        private void grid3_SelectionChanged(object sender, EventArgs e)
        {
            // Only selection changes made while grid3 has focus reload the buttons, so the rows
            // that Grid3_Refresh adds do not.
            if (grid3.Focused)
            {
                GetInfoButtons();
            }
        }

        /// <summary>Empties the quick product buttons before a group's buttons are shown.</summary>
        private void clearBtns()
        {
            foreach (Control c in panelButtons.Controls)
            {
                // A null Tag makes quickButton_Click ignore the button until a new Tag is set.
                c.Tag = null;
                c.Text = string.Empty;
            }
        }

        /// <summary>A quick product button puts its product (its Tag) on the invoice.</summary>
        private void quickButton_Click(object sender, EventArgs e)
        {
            object productPK = ((Control)sender).Tag;
            if (productPK != null && productPK != DBNull.Value)
            {
                PutProduct(Convert.ToInt64(productPK));
            }
        }

        private void amounts_TextChanged(object sender, EventArgs e)
        {
            CalcTotalPrice();
        }

        /// <summary>Lines' total in nTextBox1; VAT on the total less the discount in nTextBox5; with service and transport, the amount due in nTextBox6.</summary>
        private void CalcTotalPrice()
        {
            double total = 0;
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                total += Number(grid2["totalPrice2", i].Tag);
            }
            double takhfif = Number(nTextBox2.SimpleText);
            double af = Math.Round((total - takhfif) * afPercent / 100);
            nTextBox1.Text = total.ToString();
            nTextBox5.Text = af.ToString();
            nTextBox6.Text = (total - takhfif + Number(nTextBox3.SimpleText) + Number(nTextBox4.SimpleText) + af).ToString();
            CalcTotalDaryaftiPrice();
        }

        /// <summary>What is received (cash plus every bank's card amount) against the amount due.</summary>
        private void CalcTotalDaryaftiPrice()
        {
            double received = Number(naqdPriceTXT.SimpleText);
            foreach (DataRow r in bankPrices.Rows)
            {
                received += Number(r["price"]);
            }
            // The amount due is read back from nTextBox6; e.g. due 1596 with cash 1000 and one
            // bank at 500 shows 1500 received and 96 left, which goes negative when more is
            // received.
            label1.Text = "دریافتی: " + Class1.money(received) + "   مانده: " + Class1.money(Number(nTextBox6.SimpleText) - received);
        }

        private void SetWM(Stimulsoft.Report.StiReport sti, string layout)
        {
            Class1.SetWMText(this.Name, layout, sti);
            Class1.SetWMPic(this.Name, layout, sti);
        }
    }
}
