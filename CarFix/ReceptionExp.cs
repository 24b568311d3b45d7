/*
 * Loads one saved car reception into the Reception form, looked up by the number typed in
 * rTextBox1, and fills the form with its data. It checks that number, finds the reception's pk and
 * keeps it in rTextBox1.Tag. It then resets the checklist grids and reads the carReception row and
 * the tables keyed by that pk and fpCode. The results go into the text boxes, calendars, combos,
 * the checklist grids and shared fields such as downMS, upMS, imageTbl, vahedUsers, part and
 * status. The method ends by deciding whether toolStripButton9 and buttonX1 stay enabled, based on
 * whether an invoice exists and on the user's right to change back-dated receptions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static System.Convert;
using static Public.Class1;
using static Public.DBManagement.MainAction;
using static Public.PublicVars;
using DevComponents.DotNetBar;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;
using System.Data.SqlClient;
using System.Globalization;

namespace CarFix
{
    public partial class Reception : Form
    {
        /// <summary>
        /// Needs rTextBox1 to hold the reception number and fpCode to be set. Every query after the
        /// first one takes the reception pk from rTextBox1.Tag, which this method sets itself. Most
        /// reads use only the first row each query returns.
        /// </summary>
        private void GetInfo()
        {
            // A failure in this method is shown by the outer catch. A bad value partway through,
            // such as a short reception time, stops filling the form: the fields set before that
            // point keep the new reception's values and the rest keep the old ones.
            try
            {
                // The picture is cleared before anything else. A reception without stored images
                // therefore shows no picture instead of the previous one's, because ShowImage
                // further down runs only when images exist. The two early returns below also leave
                // the picture cleared while the other fields keep their old values.
                pictureBox1.Image = null;

                long receptionCode;

                if (IsNumber(rTextBox1.Text.Trim()) == false || long.TryParse(rTextBox1.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out receptionCode) == false)
                {
                    MessageBox.Show("لطفا شماره پذیرش را به طور صحیح وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    rTextBox1.Focus();
                    return;
                }
                DataTable rec = new DataTable();

                // The parsed number goes into the query instead of the raw text, so the query
                // holds only digits. The filter on fpCode limits the lookup to the current fpCode.
                rec = PublicSelect("select pk,pCode from carReception where pCode = " + receptionCode.ToString(CultureInfo.InvariantCulture) + " and fpCode = " + fpCode);

                // With no matching reception the method stops here. Apart from the cleared
                // picture, the form still shows whatever it held before.
                if (rec.Rows.Count < 1)
                {
                    MessageBox.Show("شماره پذیرش وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    rTextBox1.Focus();
                    return;
                }

                // The text box gets the stored pCode and its Tag gets the row's pk as a string.
                // Every later query splices this Tag into its SQL, so it must be set before them.
                rTextBox1.Text = rec.Rows[0]["pCode"].ToString();
                rTextBox1.Tag = rec.Rows[0]["pk"].ToString();

                // vahedUsers is indexed by grid7 row: entry i is filled further down only when
                // grid7 row i has units recorded for this reception. Emptying every entry here
                // keeps the previous reception's users from carrying over to unmatched rows.
                khedmatToUser.Rows.Clear();
                for (int i = 0; i < vahedUsers.Length; i++)
                {
                    vahedUsers[i] = string.Empty;
                }

                // Both buttons are enabled first. The invoice check and the back-dating check near
                // the end then decide their final state.
                toolStripButton9.Enabled = true;
                buttonX1.Enabled = true;

                bool act = true;

                DataTable tblAct = new DataTable();

                // act stays true only when no factorHeader row refers to this reception's pk. One
                // or more rows make it false, which later disables both buttons.
                tblAct = PublicSelect("select carreceptionPK from factorHeader where carreceptionPK = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                if (tblAct.Rows.Count < 1)
                {
                    act = true;
                }
                else
                {
                    act = false;
                }



                // The checklists are reset to unticked (grid7 and grid10 also to white rows), so
                // only the rows matched for this reception end up ticked. grid7 and grids 6, 1, 2,
                // 8, 3, 4 and 5 are re-ticked from their submit tables further down.
                foreach (DataGridView grid in new DataGridView[] { grid6, grid1, grid2, grid8, grid3, grid4, grid5 })
                {
                    // The tick column name comes from the grid name. For grid6, Substring(4) gives
                    // "6" and the column is "tik6". Each grid in this list must therefore have a
                    // column named tik plus its own number.
                    for (int i = 0; i < grid.Rows.Count; i++)
                    {
                        grid["tik" + grid.Name.Substring("grid".Length), i].Value = false;
                    }
                }
                // grid7 also gets its description cell and row background reset to white, so
                // colours from the previous reception do not remain.
                for (int i = 0; i < grid7.Rows.Count; i++)
                {
                    grid7["tik7", i].Value = false;
                    grid7["description7", i].Style.BackColor = Color.White;
                    grid7.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                // grid10 is unticked and whitened here, and no code in this method ticks it again.
                for (int i = 0; i < grid10.Rows.Count; i++)
                {
                    grid10["tik10", i].Value = false;
                    grid10["name10", i].Style.BackColor = Color.White;
                    grid10.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }

                DataTable tbl = new DataTable();

                tbl = PublicSelect("select * from carReception where pk = " + rTextBox1.Tag.ToString().Trim() + " and fpCode = " + fpCode);

                // If the pk has no carReception row, none of the fields below change. The grids
                // stay reset and the invoice and back-dating checks at the end still run.
                if (tbl.Rows.Count > 0)
                {
                    // Both image buffers are cleared so the previous reception's images are not
                    // reused. The reception's own images are kept only when both columns hold
                    // data.
                    downMS = null;
                    upMS = null;

                    if (tbl.Rows[0]["shematicDown"] != System.DBNull.Value && tbl.Rows[0]["shematicUP"] != System.DBNull.Value)
                    {
                        // Both columns are cast to byte arrays together. If either one is null,
                        // the brand image branch below is used instead, and upMS stays null.
                        downMS = (byte[])tbl.Rows[0]["shematicDown"];
                        upMS = (byte[])tbl.Rows[0]["shematicUP"];
                    }
                    else
                    {
                        try
                        {
                            DataTable dt = new DataTable();

                            dt = GetImage(Convert.ToInt64(tbl.Rows[0]["brandPK"]), "carbrand", fpCode);

                            // This takes the first row of the brand image table. If no row comes
                            // back or brandPK cannot be converted, the empty catch leaves downMS
                            // null and the load goes on.
                            downMS = (byte[])dt.Rows[0]["image"];
                        }
                        catch
                        {
                        }
                    }

                    // im is set to 0 only when at least one image row exists. With none, im keeps
                    // its previous value and the picture stays cleared.
                    imageTbl = GetImage(Convert.ToInt64(tbl.Rows[0]["pk"]), "reception", fpCode);

                    if (imageTbl.Rows.Count > 0)
                    {
                        ShowImage(0);
                        im = 0;
                    }

                    DataTable carOut = new DataTable();

                    carOut = PublicSelect("select * from carout where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (carOut.Rows.Count > 0)
                    {
                        // Only the first carout row is used. With no carout row, textBox21 is
                        // cleared.
                        textBox21.Text = carOut.Rows[0]["outTime"].ToString();
                    }
                    else
                    {
                        textBox21.Text = string.Empty;
                    }

                    GetGrid11Info(Convert.ToInt64(rTextBox1.Tag));

                    // nTextBox1 mirrors the reception's pk in its Tag and its number in its Text.
                    nTextBox1.Tag = rTextBox1.Tag;
                    nTextBox1.Text = rTextBox1.Text;

                    // carfixCustomerRequest1 gets the reception pk before StartGetInfo is called.
                    carfixCustomerRequest1.SetReceptionPK(Convert.ToInt64(rTextBox1.Tag));
                    carfixCustomerRequest1.StartGetInfo();

                    // status becomes "edit" here, before the remaining fields are filled. It stays
                    // "edit" even if a later step throws.
                    status = "edit";

                    // Unlike tahvilDate and getFactoryDate below, pDate is passed to SetDate
                    // without an empty check.
                    calendar2.SetDate(tbl.Rows[0]["pDate"].ToString());

                    // Empty delivery and factory dates clear calendar1 and calendar3 instead of
                    // calling SetDate with an empty string.
                    if (tbl.Rows[0]["tahvilDate"].ToString() != string.Empty)
                    {
                        calendar1.SetDate(tbl.Rows[0]["tahvilDate"].ToString());
                    }
                    else
                    {
                        calendar1.ClearDate();
                    }

                    if (tbl.Rows[0]["getFactoryDate"].ToString() != string.Empty)
                    {
                        calendar3.SetDate(tbl.Rows[0]["getFactoryDate"].ToString());
                    }
                    else
                    {
                        calendar3.ClearDate();
                    }

                    // pTime is read at fixed HH:mm:ss positions after Trim. For example,
                    // "09:30:15" gives "09", "30" and "15". There is no padding here, so the value
                    // must be at least 8 characters long.
                    maskedTextBox1.Text = tbl.Rows[0]["pTime"].ToString().Trim().Substring(0, 2);
                    maskedTextBox2.Text = tbl.Rows[0]["pTime"].ToString().Trim().Substring(3, 2);
                    maskedTextBox3.Text = tbl.Rows[0]["pTime"].ToString().Trim().Substring(6, 2);

                    // tahvilTime uses the same HH:mm:ss positions as pTime. It is padded first, so a
                    // reception with no delivery time yet leaves the three boxes blank.
                    maskedTextBox6.Text = tbl.Rows[0]["tahvilTime"].ToString().Trim().PadRight(8).Substring(0, 2);
                    maskedTextBox5.Text = tbl.Rows[0]["tahvilTime"].ToString().Trim().PadRight(8).Substring(3, 2);
                    maskedTextBox4.Text = tbl.Rows[0]["tahvilTime"].ToString().Trim().PadRight(8).Substring(6, 2);

                    // fuelStatus goes through Int16 into the NumericUpDown. A value outside the
                    // control's Minimum and Maximum throws and ends the load at the outer catch.
                    numericUpDown1.Value = Convert.ToInt16(tbl.Rows[0]["fuelStatus"]);

                    DataTable dt1 = new DataTable();

                    // The contact is looked up by customerPK alone, with no fpCode filter. If no
                    // contact row exists, FindCustomer is not called and the phone and address
                    // boxes keep their previous values.
                    dt1 = PublicSelect("select HAHomeTel,HAWorkTel,HAMobile,HAHomeAddress,HAWorkAddress from contacts where pk = " + tbl.Rows[0]["customerPK"]);

                    if (dt1.Rows.Count > 0)
                    {
                        FindCustomer(Convert.ToInt64(tbl.Rows[0]["customerPK"]));

                        textBox4.Text = dt1.Rows[0]["HAHometel"].ToString();
                        textBox16.Text = dt1.Rows[0]["HAWorkTel"].ToString();
                        textBox5.Text = dt1.Rows[0]["HAmobile"].ToString();
                        // The two addresses are joined with a space and trimmed. A home address
                        // "A" with an empty work address gives "A", with no trailing space.
                        textBox3.Text = (dt1.Rows[0]["HAHomeaddress"].ToString() + " " + dt1.Rows[0]["HAworkaddress"].ToString()).Trim();
                    }

                    // The following columns are copied straight into their boxes as text. A null
                    // column becomes an empty string.
                    nTextBox10.Text = tbl.Rows[0]["serviceNo"].ToString();
                    textBox1.Text = tbl.Rows[0]["year"].ToString();

                    textBox6.Text = tbl.Rows[0]["shasiNo"].ToString();
                    textBox7.Text = tbl.Rows[0]["motorNo"].ToString();
                    textBox8.Text = tbl.Rows[0]["pelakSayer"].ToString();
                    textBox18.Text = tbl.Rows[0]["delivery"].ToString();
                    textBox19.Text = tbl.Rows[0]["codeModel"].ToString();
                    textBox17.Text = tbl.Rows[0]["ssc"].ToString();
                    textBox15.Text = tbl.Rows[0]["vin"].ToString();
                    nTextBox5.Text = tbl.Rows[0]["karkardNow"].ToString();
                    nTextBox6.Text = tbl.Rows[0]["guaranteeNo"].ToString();
                    nTextBox2.Text = tbl.Rows[0]["pelakIran1"].ToString();
                    nTextBox3.Text = tbl.Rows[0]["pelakIran3"].ToString();
                    nTextBox4.Text = tbl.Rows[0]["pelakIran4"].ToString();
                    // Setting Text here shows the stored value even when it is not in the list.
                    // The loop further down then selects the matching item, if there is one.
                    comboBox6.Text = tbl.Rows[0]["pelakIran2"].ToString();
                    nTextBox7.Text = tbl.Rows[0]["tahvilDahandeh"].ToString();
                    textBox12.Text = tbl.Rows[0]["tahvilDahandehTel"].ToString();
                    nTextBox9.Text = tbl.Rows[0]["hodoodHazineh"].ToString();
                    nTextBox8.Text = tbl.Rows[0]["dastoorKar"].ToString();
                    nTextBox11.Text = tbl.Rows[0]["heramNo"].ToString();

                    // These four dates are passed to SetDate without the empty check used for
                    // calendar1 and calendar3.
                    calendar4.SetDate(tbl.Rows[0]["visitLastTimeDate"].ToString());

                    calendar5.SetDate(tbl.Rows[0]["orderSpecialProductDate"].ToString());

                    calendar6.SetDate(tbl.Rows[0]["productRecievedDate"].ToString());

                    calendar7.SetDate(tbl.Rows[0]["visitSubmitDate"].ToString());

                    // These time columns are read as HH:mm with no Trim. Positions 0-1 are hours
                    // and 3-4 minutes, so "14:05" gives "14" and "05"; an empty one (nothing
                    // recorded yet) is padded and leaves both boxes blank.
                    maskedTextBox9.Text = tbl.Rows[0]["visitLastTimeTime"].ToString().PadRight(5).Substring(0, 2);
                    maskedTextBox8.Text = tbl.Rows[0]["visitLastTimeTime"].ToString().PadRight(5).Substring(3, 2);

                    maskedTextBox12.Text = tbl.Rows[0]["orderSpecialProductTime"].ToString().PadRight(5).Substring(0, 2);
                    maskedTextBox11.Text = tbl.Rows[0]["orderSpecialProductTime"].ToString().PadRight(5).Substring(3, 2);

                    maskedTextBox15.Text = tbl.Rows[0]["productRecievedTime"].ToString().PadRight(5).Substring(0, 2);
                    maskedTextBox14.Text = tbl.Rows[0]["productRecievedTime"].ToString().PadRight(5).Substring(3, 2);


                    maskedTextBox10.Text = tbl.Rows[0]["visitSubmitTime"].ToString().PadRight(5).Substring(0, 2);
                    maskedTextBox7.Text = tbl.Rows[0]["visitSubmitTime"].ToString().PadRight(5).Substring(3, 2);

                    maskedTextBox17.Text = tbl.Rows[0]["lastStartTime"].ToString().PadRight(5).Substring(0, 2);
                    maskedTextBox16.Text = tbl.Rows[0]["lastStartTime"].ToString().PadRight(5).Substring(3, 2);


                    label54.Tag = tbl.Rows[0]["visitLastTimeUser"].ToString();
                    // The user is read back from the Tag as the save reads it, so an empty user
                    // column gives user 0 and an empty name.
                    label54.Text = GetUserName(UserKey(label54));

                    label55.Tag = tbl.Rows[0]["orderSpecialProductUser"].ToString();
                    label55.Text = GetUserName(UserKey(label55));

                    label59.Tag = tbl.Rows[0]["productRecievedUser"].ToString();
                    label59.Text = GetUserName(UserKey(label59));

                    label52.Tag = tbl.Rows[0]["visitSubmitUser"].ToString();
                    label52.Text = GetUserName(UserKey(label52));

                    // Parking and repair time are copied as plain text.
                    textBox13.Text = tbl.Rows[0]["ReceptionParking"].ToString();
                    textBox14.Text = tbl.Rows[0]["tamiratTime"].ToString();

                    // These four tik columns go through Convert.ToBoolean. A null value there
                    // throws and ends the load at the outer catch.
                    checkBox11.Checked = Convert.ToBoolean(tbl.Rows[0]["visitLastTimeTik"]);
                    checkBox12.Checked = Convert.ToBoolean(tbl.Rows[0]["orderSpecialProductTik"]);
                    checkBox13.Checked = Convert.ToBoolean(tbl.Rows[0]["productRecievedTik"]);
                    checkBox14.Checked = Convert.ToBoolean(tbl.Rows[0]["visitSubmitTik"]);

                    // Each flag column is compared as text with "0". "0" unticks the box, and any
                    // other value ticks it, including "1" or an empty string from a null column.
                    if (tbl.Rows[0]["customerVIP"].ToString() == "0")
                    {
                        checkBox2.Checked = false;
                    }
                    else
                    {
                        checkBox2.Checked = true;
                    }

                    if (tbl.Rows[0]["customerRR"].ToString() == "0")
                    {
                        checkBox3.Checked = false;
                    }
                    else
                    {
                        checkBox3.Checked = true;
                    }

                    if (tbl.Rows[0]["customerWaiting"].ToString() == "0")
                    {
                        checkBox4.Checked = false;
                    }
                    else
                    {
                        checkBox4.Checked = true;
                    }

                    if (tbl.Rows[0]["actionWarranty"].ToString() == "0")
                    {
                        checkBox5.Checked = false;
                    }
                    else
                    {
                        checkBox5.Checked = true;
                    }

                    if (tbl.Rows[0]["actionInternal"].ToString() == "0")
                    {
                        checkBox6.Checked = false;
                    }
                    else
                    {
                        checkBox6.Checked = true;
                    }

                    if (tbl.Rows[0]["actionMaintenance"].ToString() == "0")
                    {
                        checkBox7.Checked = false;
                    }
                    else
                    {
                        checkBox7.Checked = true;
                    }

                    if (tbl.Rows[0]["periodService"].ToString() == "0")
                    {
                        checkBox8.Checked = false;
                    }
                    else
                    {
                        checkBox8.Checked = true;
                    }

                    if (tbl.Rows[0]["keepParts"].ToString() == "0")
                    {
                        checkBox9.Checked = false;
                    }
                    else
                    {
                        checkBox9.Checked = true;
                    }

                    if (tbl.Rows[0]["carwash"].ToString() == "0")
                    {
                        checkBox10.Checked = false;
                    }
                    else
                    {
                        checkBox10.Checked = true;
                    }

                    // The drive flag changes checkBox1 only for "0" or "1". Any other value, such
                    // as an empty string from a null column, leaves the box as it was.
                    if (tbl.Rows[0]["drive"].ToString() == "0")
                    {
                        checkBox1.Checked = false;
                    }
                    else if (tbl.Rows[0]["drive"].ToString() == "1")
                    {
                        checkBox1.Checked = true;
                    }

                    // The first item whose text equals pelakIran2 is selected. With no match,
                    // SelectedIndex is left as it was and the combo keeps the text set above.
                    for (int i = 0; i < comboBox6.Items.Count; i++)
                    {
                        if (comboBox6.Items[i].ToString() == tbl.Rows[0]["pelakIran2"].ToString())
                        {
                            comboBox6.SelectedIndex = i;
                            break;
                        }
                    }

                    // Items are matched by comparing each item's Tag, as a string, with
                    // heramColorPK. The first match is selected, and with no match the current
                    // selection stays.
                    if (radDropDownList2.Items.Count > 0)
                    {
                        for (int i = 0; i < radDropDownList2.Items.Count; i++)
                        {
                            if (radDropDownList2.Items[i].Tag.ToString() == tbl.Rows[0]["heramColorPK"].ToString())
                            {
                                radDropDownList2.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    // Owner problem, expert problem and description are copied as plain text.
                    textBox9.Text = tbl.Rows[0]["malekProb"].ToString();
                    textBox10.Text = tbl.Rows[0]["karshenasProb"].ToString();
                    textBox2.Text = tbl.Rows[0]["description"].ToString();

                    DataTable tbl1 = new DataTable();

                    // Each lookup turns one pk column of the reception into a description for its
                    // combo. The same pattern follows for brand, model, class, tip, colour,
                    // guarantee type and insurance. When a lookup returns no row, that combo keeps
                    // its previous text.
                    tbl1 = PublicSelect("select description from carType where pk = " + tbl.Rows[0]["typePK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox1.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from carBrand where pk = " + tbl.Rows[0]["brandPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox2.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from carModel where pk = " + tbl.Rows[0]["modelPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox3.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from carClass where pk = " + tbl.Rows[0]["classPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox4.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from carTip where pk = " + tbl.Rows[0]["tipPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox5.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from carColor where pk = " + tbl.Rows[0]["colorPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox7.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from CarGuarantee where pk = " + tbl.Rows[0]["guaranteeTypePK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox8.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    tbl1 = PublicSelect("select description from CarBimeh where pk = " + tbl.Rows[0]["bimehPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox9.Text = tbl1.Rows[0]["description"].ToString();
                    }

                    // The expert is shown as family name, a space, then first name, taken from the
                    // first matching users row.
                    tbl1 = PublicSelect("select family,name from users where pk = " + tbl.Rows[0]["karshenasPK"] + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count > 0)
                    {
                        comboBox10.Text = tbl1.Rows[0]["family"].ToString() + " " + tbl1.Rows[0]["name"].ToString();
                    }


                    tbl1 = PublicSelect("select * from CarToolsSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Each submitted row ticks the grid6 row whose pk6 equals toolsPK. Rows
                        // with no match are ignored, and duplicates just tick the same row again.
                        // The same pattern repeats for grid1, grid2, grid8, grid3, grid4 and grid5
                        // with their own key columns. All these grids were unticked earlier in
                        // this method.
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid6.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid6["pk6", m].Value) == Convert.ToInt64(tbl1.Rows[k]["toolsPK"]))
                                {
                                    grid6["tik6", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarCheraghSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid1.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid1["pk1", m].Value) == Convert.ToInt64(tbl1.Rows[k]["cheraghPK"]))
                                {
                                    grid1["tik1", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarAyenehSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid2.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid2["pk2", m].Value) == Convert.ToInt64(tbl1.Rows[k]["ayenehPK"]))
                                {
                                    grid2["tik2", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarRoomSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid8.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid8["pk8", m].Value) == Convert.ToInt64(tbl1.Rows[k]["roomPK"]))
                                {
                                    grid8["tik8", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarBadanehSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid3.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid3["pk3", m].Value) == Convert.ToInt64(tbl1.Rows[k]["badanehPK"]))
                                {
                                    grid3["tik3", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarMotoriSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid4.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid4["pk4", m].Value) == Convert.ToInt64(tbl1.Rows[k]["motoriPK"]))
                                {
                                    grid4["tik4", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    tbl1 = PublicSelect("select * from CarLastikSubmit where receptionpk = " + rTextBox1.Tag + " and fpCode = " + fpCode);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            for (int m = 0; m < grid5.Rows.Count; m++)
                            {
                                if (Convert.ToInt64(grid5["pk5", m].Value) == Convert.ToInt64(tbl1.Rows[k]["lastikPK"]))
                                {
                                    grid5["tik5", m].Value = true;
                                    break;
                                }
                            }
                        }
                    }

                    // grid7 sends one query per row, matching on the row's pk7. A row is ticked
                    // when at least one unit row exists. Its userPK values are joined with a
                    // trailing '%' after each one, so users 5 and 9 give "5%9%" in vahedUsers at
                    // the same index.
                    for (int i = 0; i < grid7.Rows.Count; i++)
                    {
                        tbl1 = PublicSelect("select * from CarReceptionVahed where receptionpk = " + rTextBox1.Tag + " and vahedPK = " + grid7["pk7", i].Value + " and fpCode = " + fpCode);

                        if (tbl1.Rows.Count < 1)
                        {
                            // Unmatched rows stay unticked, and their vahedUsers entry stays empty
                            // from the reset above.
                            continue;
                        }
                        else
                        {
                            string val = string.Empty;

                            grid7["tik7", i].Value = true;

                            for (int k = 0; k < tbl1.Rows.Count; k++)
                            {
                                val += tbl1.Rows[k]["userPK"].ToString() + "%";
                            }

                            vahedUsers[i] = val;
                        }
                    }

                    // part is emptied first and then gets every partNo of this reception in the
                    // order the query returns them. Duplicate part numbers are kept.
                    part.Clear();
                    tbl1 = PublicSelect("select * from carPartsProblem where fpCode = " + fpCode + " and receptionPK = " + rTextBox1.Tag);

                    if (tbl1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < tbl1.Rows.Count; k++)
                        {
                            part.Add(tbl1.Rows[k]["partNo"].ToString());
                        }
                    }
                }

                // An issued invoice disables both buttons here. The block that follows keeps them
                // disabled.
                if (act == false)
                {
                    toolStripButton9.Enabled = false;
                    buttonX1.Enabled = false;
                }

                // Both buttons are enabled here before the back-dating check only when no invoice
                // was issued. If PrevDateUsers has no rows for this fpCode, no back-dating rule
                // applies and editing stays open unless invoiced. Otherwise the reception date
                // from calendar2 is converted from Shamsi to Miladi, and the current user's right
                // to modify that date decides. Any exception in this block is swallowed and leaves
                // both buttons as the invoice check set them.
                try
                {
                    buttonX1.Enabled = act;
                    toolStripButton9.Enabled = act;

                    DataTable prevDateUsers = new DataTable();

                    prevDateUsers = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);

                    if (prevDateUsers.Rows.Count == 0)
                    {
                        buttonX1.Enabled = act;
                        toolStripButton9.Enabled = act;
                    }
                    else
                    {
                        if (Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK) == false)
                        {
                            buttonX1.Enabled = false;
                            toolStripButton9.Enabled = false;
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Any exception not handled inside the method is shown only as its message. No
                // rollback follows, so the form keeps whatever was filled before the failure.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
