/*
 * Part of the management report form. GetInfoKF sums sales (foroosh) invoice lines for each ticked
 * period (month, season or half-year) and lists the sums in grid9, with the grand total in
 * label46. Row i of grid6, grid7 or grid8 gives a period's tick and name, and row i of grid2,
 * grid3 or grid4 gives its start and end dates, so each pair of grids must list the periods in the
 * same order. The filters from the multi-select combo boxes and checkboxes become SQL fragments
 * that are added to every period's query. The file also holds a Space-key toggle for grid2's tick
 * column and the axis-label formatting of two charts.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using Public;
using System.Data;
using DBManagement = Public.DBManagement;



namespace Reports
{
    public partial class ManagementReport1
    {
        /// <summary>
        /// First checks that the chosen period kind has a ticked row. It then builds the filter
        /// fragments and, for each ticked period, runs one sum query and adds a grid9 row when the
        /// sum is not null.
        /// </summary>
        private void GetInfoKF()
        {
            // The total label is reset first, so a return below leaves it at 0 instead of the
            // previous run's total.
            label46.Tag = "0";
            label46.Text = "0";
            // Only the period kind whose radio button is checked is tested. A period kind with no
            // ticked row shows a message and stops before any query runs.
            if (radioButton8.Checked)
            {
                if (!Class1.GridHasTik(grid6, "tik6"))
                {
                    MessageBox.Show("هیچ ماهی انتخاب نشده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }
            if (radioButton7.Checked)
            {
                if (!Class1.GridHasTik(grid7, "tik7"))
                {
                    MessageBox.Show("هیچ فصلی انتخاب نشده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }
            if (radioButton6.Checked)
            {
                if (!Class1.GridHasTik(grid8, "tik8"))
                {
                    MessageBox.Show("بازه شش ماهه انتخاب نشده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
            }

            // Each filter block turns the ids chosen in its combo box into one OR group. For
            // example, ids 5 and 9 give " and (factorHeader.CustomerPK = 5 or
            // factorHeader.CustomerPK = 9)". With nothing ticked the fragment stays empty and that
            // filter does not apply.
            string customerCheck = string.Empty;
            if (!comboBoxPublic29.GridHasTik())
            {
                customerCheck = string.Empty;
            }
            else
            {
                List<long> l2 = new List<long>();
                l2 = comboBoxPublic29.GetSelectedItems();
                for (int i = 0; i < l2.Count; i++)
                {
                    if (i == 0)
                    {
                        customerCheck = " and (factorHeader.CustomerPK = " + l2[i];
                    }
                    else
                    {
                        customerCheck += " or factorHeader.CustomerPK = " + l2[i];
                    }
                }

                // The closing parenthesis is added only when an id opened the group, so an empty
                // list of chosen ids leaves no lone ")".
                if (customerCheck != string.Empty)
                {
                    customerCheck += ")";
                }
            }


            // Only checkBox19 checked keeps products of type 1, and only checkBox18 checked keeps
            // type 2. Both checked or neither checked leaves the type open.
            string rakm = string.Empty;
            if (checkBox19.Checked == true && checkBox18.Checked == true)
            {
                rakm = "";
            }
            if (checkBox19.Checked == false && checkBox18.Checked == false)
            {
                rakm = "";
            }
            if (checkBox19.Checked == true && checkBox18.Checked == false)
            {
                rakm = " and (products.type = 1)";
            }
            if (checkBox19.Checked == false && checkBox18.Checked == true)
            {
                rakm = " and (products.type = 2)";
            }

            // Depots are tested on the invoice line, so an invoice that spans several depots adds
            // only its lines from the chosen ones.
            string depoCheck = string.Empty;
            if (!comboBoxPublic25.GridHasTik())
            {
                depoCheck = string.Empty;
            }
            else
            {
                List<long> l3 = new List<long>();
                l3 = comboBoxPublic25.GetSelectedItems();
                for (int i = 0; i < l3.Count; i++)
                {
                    if (i == 0)
                    {
                        depoCheck = " and (factorBody.Depopk = " + l3[i];
                    }
                    else
                    {
                        depoCheck += " or factorBody.Depopk = " + l3[i];
                    }
                }

                if (depoCheck != string.Empty)
                {
                    depoCheck += ")";
                }
            }

            // Products are also tested per invoice line.
            string productCheck = string.Empty;
            if (!comboBoxPublic28.GridHasTik())
            {
                productCheck = string.Empty;
            }
            else
            {
                List<long> l4 = new List<long>();
                l4 = comboBoxPublic28.GetSelectedItems();
                for (int i = 0; i < l4.Count; i++)
                {
                    if (i == 0)
                    {
                        productCheck = " and (factorBody.ProductPK = " + l4[i];
                    }
                    else
                    {
                        productCheck += " or factorBody.ProductPK = " + l4[i];
                    }
                }

                if (productCheck != string.Empty)
                {
                    productCheck += ")";
                }
            }




            // The brand filters test columns of products, which the query reaches through a left
            // join. A line whose product row is absent has null brand columns, so any brand filter
            // drops that line.
            string brandCheck = string.Empty;
            if (!comboBoxPublic31.GridHasTik())
            {
                brandCheck = string.Empty;
            }
            else
            {
                List<long> l5 = new List<long>();
                l5 = comboBoxPublic31.GetSelectedItems();
                for (int i = 0; i < l5.Count; i++)
                {
                    if (i == 0)
                    {
                        brandCheck = " and (products.brandPK = " + l5[i];
                    }
                    else
                    {
                        brandCheck += " or products.brandPK = " + l5[i];
                    }
                }

                if (brandCheck != string.Empty)
                {
                    brandCheck += ")";
                }
            }


            string brand2Check = string.Empty;
            if (!comboBoxPublic30.GridHasTik())
            {
                brand2Check = string.Empty;
            }
            else
            {
                List<long> l6 = new List<long>();
                l6 = comboBoxPublic30.GetSelectedItems();
                for (int i = 0; i < l6.Count; i++)
                {
                    if (i == 0)
                    {
                        brand2Check = " and (products.brand2PK = " + l6[i];
                    }
                    else
                    {
                        brand2Check += " or products.brand2PK = " + l6[i];
                    }
                }

                if (brand2Check != string.Empty)
                {
                    brand2Check += ")";
                }
            }


            // The contact group filters test columns of contacts, joined from the invoice header,
            // so a whole invoice passes or fails together.
            string conGroup1Check = string.Empty;
            if (!comboBoxPublic27.GridHasTik())
            {
                conGroup1Check = string.Empty;
            }
            else
            {
                List<long> l7 = new List<long>();
                l7 = comboBoxPublic27.GetSelectedItems();
                for (int i = 0; i < l7.Count; i++)
                {
                    if (i == 0)
                    {
                        conGroup1Check = " and (contacts.group1PK = " + l7[i];
                    }
                    else
                    {
                        conGroup1Check += " or contacts.group1PK = " + l7[i];
                    }
                }

                if (conGroup1Check != string.Empty)
                {
                    conGroup1Check += ")";
                }
            }

            string conGroup2Check = string.Empty;
            if (!comboBoxPublic26.GridHasTik())
            {
                conGroup2Check = string.Empty;
            }
            else
            {
                List<long> l8 = new List<long>();
                l8 = comboBoxPublic26.GetSelectedItems();
                for (int i = 0; i < l8.Count; i++)
                {
                    if (i == 0)
                    {
                        conGroup2Check = " and (contacts.group2PK = " + l8[i];
                    }
                    else
                    {
                        conGroup2Check += " or contacts.group2PK = " + l8[i];
                    }
                }

                if (conGroup2Check != string.Empty)
                {
                    conGroup2Check += ")";
                }
            }


            // Every fragment begins with " and ", so their joined text can follow the date tests
            // directly. All fragments are AND-ed, so their order does not change the result.
            string conditions = customerCheck + depoCheck + productCheck + conGroup1Check + conGroup2Check + rakm + brandCheck + brand2Check;
            if (conditions == " and ")
            {
                conditions = string.Empty;
            }




            // grid9 is emptied before the loops, so each run lists only its own periods.
            grid9.Rows.Clear();
            DataTable dt = new DataTable();
            DBManagement.MainAction act = new DBManagement.MainAction();
            // Running grand total of the period sums, written to label46 at the end.
            double finalSale = 0;


            if (radioButton8.Checked == true || radioButton7.Checked == true || radioButton6.Checked == true)
            {
                // Months: grid6 gives the tick and the name, and grid2 at the same row index gives
                // the dates.
                if (radioButton8.Checked == true)
                {
                    label46.Tag = "0";
                    label46.Text = "0";
                    progressBar1.Maximum = grid2.Rows.Count;
                    progressBar1.Visible = true;
                    for (int i = 0; i < grid6.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        if (Convert.ToBoolean(grid6["tik6", i].Value))
                        {
                            // One query per ticked period sums totalPrice2 of foroosh lines from
                            // the start date at 00:00:00 to the end date at 23:59:59, within the
                            // current fiscal period (fpCode), with the filter fragments added. The
                            // dates are compared as text.
                            dt = act.PublicSelectThread("select sum(totalPrice2) as totalPrice from factorHeader inner join  factorBody on factorHeader.pk = factorBody.headerCode left join products on products.pk = factorBody.productPK  left join contacts on factorHeader.customerPK = contacts.pk left join brand on products.brandPK = brand.pk  left join brand2 on brand2.pk = products.brand2PK left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk  left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk where (FactorHeader.factorType = 'foroosh')  and factorHeader.date >= '" + grid2["startDate2", i].Value + " 00:00:00' and factorHeader.date <= '" + grid2["endDate2", i].Value + " 23:59:59' " + conditions + " and factorHeader.fpCode =" + PublicVars.fpCode, PublicVars.publicConString);
                            if (dt.Rows.Count > 0)
                            {
                                for (int j = 0; j < dt.Rows.Count; j++)
                                {
                                    // A sum over no rows comes back as a single row with a null
                                    // totalPrice. That row is skipped, so a period with no
                                    // matching sales gets no line in grid9.
                                    if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                    {
                                        grid9.Rows.Add(1);
                                        grid9["dateName9", grid9.Rows.Count - 1].Value = grid6["name6", i].Value.ToString();
                                        // The raw sum goes in Tag and the money text in Value, so
                                        // other code can read the number without parsing the
                                        // display text.
                                        grid9["price9", grid9.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                        grid9["price9", grid9.Rows.Count - 1].Value = Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                        finalSale += Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                    }
                                }
                            }
                        }
                    }
                }
                // Seasons: grid7 gives the tick and the name, and grid3 at the same index gives
                // the dates. The query is the same as for months.
                if (radioButton7.Checked == true)
                {
                    label46.Tag = "0";
                    label46.Text = "0";
                    progressBar1.Maximum = grid3.Rows.Count;
                    progressBar1.Visible = true;
                    for (int i = 0; i < grid7.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        if (Convert.ToBoolean(grid7["tik7", i].Value))
                        {
                            dt = act.PublicSelectThread("select sum(totalPrice2) as totalPrice from factorHeader inner join  factorBody on factorHeader.pk = factorBody.headerCode left join products on products.pk = factorBody.productPK  left join contacts on factorHeader.customerPK = contacts.pk left join brand on products.brandPK = brand.pk  left join brand2 on brand2.pk = products.brand2PK left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk  left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk where (FactorHeader.factorType = 'foroosh')  and factorHeader.date >= '" + grid3["startDate3", i].Value + " 00:00:00' and factorHeader.date <= '" + grid3["endDate3", i].Value + " 23:59:59' " + conditions + " and factorHeader.fpCode =" + PublicVars.fpCode, PublicVars.publicConString);
                            if (dt.Rows.Count > 0)
                            {
                                for (int j = 0; j < dt.Rows.Count; j++)
                                {
                                    if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                    {
                                        grid9.Rows.Add(1);
                                        grid9["dateName9", grid9.Rows.Count - 1].Value = grid7["name7", i].Value.ToString();
                                        grid9["price9", grid9.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                        grid9["price9", grid9.Rows.Count - 1].Value = Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                        finalSale += Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                    }
                                }
                            }
                        }
                    }
                }
                // Half-years: grid8 gives the tick and the name, and grid4 at the same index gives
                // the dates.
                if (radioButton6.Checked == true)
                {
                    label46.Tag = "0";
                    label46.Text = "0";
                    progressBar1.Maximum = grid4.Rows.Count;
                    progressBar1.Visible = true;
                    for (int i = 0; i < grid8.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        if (Convert.ToBoolean(grid8["tik8", i].Value))
                        {
                            dt = act.PublicSelectThread("select sum(totalPrice2) as totalPrice from factorHeader inner join  factorBody on factorHeader.pk = factorBody.headerCode left join products on products.pk = factorBody.productPK  left join contacts on factorHeader.customerPK = contacts.pk left join brand on products.brandPK = brand.pk  left join brand2 on brand2.pk = products.brand2PK left join ContactsGroups1 on contacts.group1pk = ContactsGroups1.pk  left join ContactsGroups2 on contacts.group2PK = ContactsGroups2.pk where (FactorHeader.factorType = 'foroosh') and factorHeader.date >= '" + grid4["startDate4", i].Value + " 00:00:00' and factorHeader.date <= '" + grid4["endDate4", i].Value + " 23:59:59' " + conditions + " and factorHeader.fpCode =" + PublicVars.fpCode, PublicVars.publicConString);
                            if (dt.Rows.Count > 0)
                            {
                                for (int j = 0; j < dt.Rows.Count; j++)
                                {
                                    if (dt.Rows[j]["totalPrice"] != DBNull.Value)
                                    {
                                        grid9.Rows.Add(1);
                                        grid9["dateName9", grid9.Rows.Count - 1].Value = grid8["name8", i].Value.ToString();
                                        grid9["price9", grid9.Rows.Count - 1].Tag = dt.Rows[j]["totalPrice"];
                                        grid9["price9", grid9.Rows.Count - 1].Value = Class1.money(dt.Rows[j]["totalPrice"].ToString());
                                        finalSale += Convert.ToDouble(dt.Rows[j]["totalPrice"]);
                                    }
                                }
                            }
                        }
                    }
                }

                // label46 holds the grand total both as a number in Tag and as money text. With no
                // ticked period returning a sum, it shows 0.
                progressBar1.Visible = false;
                label46.Tag = finalSale;
                label46.Text = Class1.money(finalSale.ToString());

            }


            dt.Dispose();

        }

        /// <summary>
        /// Runs the visitor report, GetInfoVisitor.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            GetInfoVisitor();
        }

        /// <summary>
        /// Space toggles the tik2 cell of the current row, colouring it yellow when ticked and
        /// white when cleared. It then moves to column 2 of the next row, or of the same row on the
        /// last row, so repeated presses tick rows one after another.
        /// </summary>
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Space)
                {
                    // A null tik2 value converts to false, so the first press on an untouched row
                    // ticks it.
                    if (Convert.ToBoolean(grid2["tik2", grid2.CurrentCell.RowIndex].Value) == true)
                    {
                        grid2["tik2", grid2.CurrentCell.RowIndex].Value = false;
                        grid2.Rows[grid2.CurrentCell.RowIndex].Cells["tik2"].Style.BackColor = Color.White;
                    }
                    else
                    {
                        grid2["tik2", grid2.CurrentCell.RowIndex].Value = true;
                        grid2.Rows[grid2.CurrentCell.RowIndex].Cells["tik2"].Style.BackColor = Color.Yellow;
                    }
                    try
                    {
                        // On the last row the current cell stays on that row, because there is no
                        // next row to move to.
                        if (grid2.Rows.Count - 1 == grid2.CurrentCell.RowIndex)
                        {
                            grid2.CurrentCell = grid2[2, grid2.CurrentCell.RowIndex];
                        }
                        else
                        {
                            grid2.CurrentCell = grid2[2, grid2.CurrentCell.RowIndex + 1];
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Y-axis labels whose format is MyAxisYCustomFormat are shown as money. Labels with
        /// MyAxisXCustomFormat, and those with any other format, keep the text the chart gave them.
        /// </summary>
        private void chart2_FormatNumber(object sender, FormatNumberEventArgs e)
        {
            if (e.ElementType == ChartElementType.AxisLabels)
            {
                switch (e.Format)
                {
                    case "MyAxisXCustomFormat":
                        break;
                    case "MyAxisYCustomFormat":
                        e.LocalizedValue = Class1.money(e.Value.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Handles chart1's axis labels the same way as chart2_FormatNumber does for chart2.
        /// </summary>
        private void chart1_FormatNumber(object sender, FormatNumberEventArgs e)
        {
            if (e.ElementType == ChartElementType.AxisLabels)
            {
                switch (e.Format)
                {
                    case "MyAxisXCustomFormat":
                        break;
                    case "MyAxisYCustomFormat":
                        e.LocalizedValue = Class1.money(e.Value.ToString());
                        break;
                }
            }
        }
    }
}
